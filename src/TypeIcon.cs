/*
 * Icon kinds; None is last at 3, after Sale, Effects and IconTask.
 */
using UnityEngine;

public enum TypeIcon {Sale,Effects,IconTask, None}
