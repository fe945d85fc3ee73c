/*
 * Internal enemy states: Zero is -1, then Walk 0, Stay 1, Attack 2.
 */
using UnityEngine;

internal enum EnemyStatus {Zero=-1,Walk=0,Stay,Attack}
