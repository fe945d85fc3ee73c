/*
 * Task stages from Start at 0; None comes last, at 4.
 */
using UnityEngine;

public enum StateTask {Start, Finish, Accept, confirmFinish, None}
