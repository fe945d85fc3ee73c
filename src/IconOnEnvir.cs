/*
 * Forwards a click to its Fabric, if one is assigned, and reports false.
 */
using UnityEngine;

public class IconOnEnvir : myIcon {
	[SerializeField]
	private Fabric myControl;
	
	public override bool OnClickIcon() {
		if (myControl != null) {
			myControl.touchClick();
		}
		return false;
	}
}
