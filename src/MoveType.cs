/*
 * Picks whether motion is set by duration or by speed; Time is 0.
 */
using UnityEngine;

public enum MoveType {Time, Speed}
