// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: widgets hold their state, nothing is drawn.
using UnityEngine;

/// <summary>
/// Base of every widget: color (alpha is its a), depth and a cached transform.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;
	[SerializeField] int mDepth = 0;
	Transform mTrans;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Transform cachedTransform
	{
		get { if (mTrans == null) mTrans = transform; return mTrans; }
	}

	/// <summary>
	/// Snaps the widget to whole pixels: integer local position and scale (at least 1).
	/// </summary>
	public void MakePixelPerfect()
	{
		Vector3 pos = cachedTransform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		cachedTransform.localPosition = pos;

		Vector3 scale = cachedTransform.localScale;
		cachedTransform.localScale = new Vector3(Mathf.Max(1f, Mathf.Round(scale.x)), Mathf.Max(1f, Mathf.Round(scale.y)), 1f);
	}

	/// <summary>
	/// Asks the panel to rebuild the widget; nothing is drawn here, so there is nothing to rebuild.
	/// </summary>
	public void MarkAsChanged()
	{
	}
}
