// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: the button knows the object it tints and its normal color.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	Color mColor;
	bool mInit;

	void Awake()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}

	/// <summary>
	/// The target's color when the button is first asked (its widget's color, else white).
	/// </summary>
	public Color defaultColor
	{
		get
		{
			if (!mInit)
			{
				mInit = true;
				if (tweenTarget == null) tweenTarget = gameObject;
				UIWidget w = tweenTarget.GetComponent<UIWidget>();
				mColor = (w != null) ? w.color : Color.white;
			}
			return mColor;
		}
	}
}
