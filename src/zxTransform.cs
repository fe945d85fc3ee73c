using UnityEngine;

/// <summary>
/// Transform helpers: one local coordinate at a time, and the set-up of objects put under a new
/// parent.
/// </summary>
public class zxTransform {

	/// <summary>
	/// Puts the object on its parent's origin (position, angles and scale reset) and sets it
	/// active or not.
	/// </summary>
	public static GameObject Reset(Transform tr, bool active)
	{
		tr.localPosition = Vector3.zero;
		tr.localEulerAngles = Vector3.zero;
		tr.localScale = Vector3.one;
		tr.gameObject.SetActiveRecursively(active);
		return tr.gameObject;
	}

	/// <summary>
	/// The prefab's own position becomes its offset from the new parent. The object starts
	/// inactive until it is switched on.
	/// </summary>
	public static GameObject LocalPosCorrect(Transform tr)
	{
		tr.localPosition = tr.position;
		tr.gameObject.SetActiveRecursively(false);
		return tr.gameObject;
	}

	public static void LSetX(Transform tr, float x)
	{
		Vector3 pos = tr.localPosition;
		pos.x = x;
		tr.localPosition = pos;
	}

	public static void LSetY(Transform tr, float y)
	{
		Vector3 pos = tr.localPosition;
		pos.y = y;
		tr.localPosition = pos;
	}

	/// <summary>
	/// Sets the local x scale, e.g. the length of a beam drawn along x.
	/// </summary>
	public static void LScaleOrthoSetX(Transform tr, float x)
	{
		Vector3 scale = tr.localScale;
		scale.x = x;
		tr.localScale = scale;
	}
}
