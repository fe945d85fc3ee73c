/*
 * Forwards a click to its myWood parent and reports false.
 */
using UnityEngine;

public class IconOnWood : myIcon {
	[SerializeField]
	private myWood myParent;
	
	public override bool OnClickIcon() {
		myParent.ClickCurrentIcon();
		return false;
	}
}
