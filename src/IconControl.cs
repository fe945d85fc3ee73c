/*
 * A clickable icon whose click reports true and does nothing else.
 */
using UnityEngine;

public class IconControl : myIcon {
	
	public override bool OnClickIcon() {
		return true;
	}
}
