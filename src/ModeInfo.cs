/*
 * Two modes, Save at 0 and Load at 1.
 */
using UnityEngine;


public enum ModeInfo {Save, Load}
