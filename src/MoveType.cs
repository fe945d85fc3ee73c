using UnityEngine;

/// <summary>
/// Selects whether a move is measured by duration or by speed.
/// Distanse is another name for Time: the value is the duration in seconds.
/// </summary>
public enum MoveType {Time, Speed, Distanse = Time}
