using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Small helpers for the status icons (pSprite) over houses, cars and the scenery.
/// </summary>
public class Ut {

	static List<pSprite> iconsHouse = new List<pSprite>();	// every icon switched here

	/// <summary>
	/// Shows or hides a status icon.
	/// </summary>
	public static void ActivepSriteIcon(ref pSprite icon, bool flag)
	{
		if(icon == null) return;
		if(!iconsHouse.Contains(icon)) iconsHouse.Add(icon);
		icon.enabled = flag;
		if(flag) icon.UpdateUVs(true);
	}

	/// <summary>
	/// True when the array holds no icon.
	/// </summary>
	public static bool Empty(pSprite[] icons)
	{
		for(int i = 0; i < icons.Length; i++)
		{
			if(icons[i] != null) return false;
		}
		return true;
	}

	/// <summary>
	/// false hides the drawn icons while a house is placed or moved, true brings them back.
	/// </summary>
	public static void HideIconHouse(bool show)
	{
		iconsHouse.RemoveAll(delegate(pSprite icon) { return icon == null; });
		foreach(pSprite icon in iconsHouse)
		{
			if(icon.enabled && icon.renderer != null) icon.renderer.enabled = show;
		}
	}
}
