using UnityEngine;

/// <summary>
/// Scene loading settings. LightQulity is the low quality mode for weak machines: the scenery
/// and icon animations are skipped.
/// </summary>
public class LoadScene {
	public static bool LightQulity = false;
}
