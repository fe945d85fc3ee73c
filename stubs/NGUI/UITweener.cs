// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: tweeners here are set directly, they do not animate by themselves.
using UnityEngine;

/// <summary>
/// Color of the widget on the same object (else of its renderer's material).
/// </summary>
public class TweenColor : MonoBehaviour
{
	public Color color
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.color;
			Renderer r = renderer;
			return (r != null) ? r.material.color : Color.black;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.color = value; return; }
			Renderer r = renderer;
			if (r != null) r.material.color = value;
		}
	}
}
