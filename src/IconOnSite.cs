/*
 * Forwards a click as a ClickCurrentIcon message to its parent object, using the hierarchy root
 * when none is assigned.
 */
using UnityEngine;

public class IconOnSite : myIcon {
	[SerializeField]
	private GameObject myParent;
	
	public GameObject getObj {
		get {
			if (!myParent) {
				myParent = transform.root.gameObject;
			}
			return myParent;
		}
	}
	
	public override bool OnClickIcon() {
		getObj.SendMessage("ClickCurrentIcon", SendMessageOptions.DontRequireReceiver);
		return false;
	}
}
