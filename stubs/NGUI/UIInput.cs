// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: the input field holds its text and whether it has the focus.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	[SerializeField] string mText = "";
	bool mSelected;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public bool selected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}
}
