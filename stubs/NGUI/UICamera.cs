// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: the UI event camera; switched on and off through enabled.
using UnityEngine;

public class UICamera : MonoBehaviour
{
}

/// <summary>
/// Camera that scrolls over a panel: Scroll moves its own (the camera's) transform by scale * delta * scrollWheelFactor.
/// </summary>
public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = new Vector2(1f, 0f);
	public float scrollWheelFactor = 1f;

	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.active) return;
		Vector3 pos = transform.localPosition;
		pos.x += scale.x * delta * scrollWheelFactor;
		pos.y += scale.y * delta * scrollWheelFactor;
		transform.localPosition = pos;
	}
}
