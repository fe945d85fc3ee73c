// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: the input field holds its text, shows it in its label, and whether it has the focus.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	[SerializeField] string mText = "";
	bool mSelected;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; if (label != null) label.text = mText; }
	}

	public bool selected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}
}
