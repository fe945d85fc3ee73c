// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: the UI event camera; switched on and off through enabled.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}

/// <summary>
/// Camera that scrolls over a panel sideways: Scroll moves its own (the camera's) transform by delta along x.
/// </summary>
public class UIDraggableCamera : MonoBehaviour
{
	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.active) return;
		Vector3 pos = transform.localPosition;
		pos.x += delta;
		transform.localPosition = pos;
	}
}
