/*
 * Routes clicks by num: 0, 2 and 3 act on mouse release for the comics, 1 acts on press, and other
 * values do nothing.
 */
using UnityEngine;

public class OnMouseUpBtn : MonoBehaviour {

	public int num;
	void OnMouseUp() {
		switch( num ) {
			case 0: // Skip
				StaticMethods.DeActivComics();
			break;
			case 2: // To Left
				ScrComics.ChangeList(false);
			break;
			case 3: // To Right
				ScrComics.ChangeList(true);
			break;
		}
	}
	
	void OnMouseDown() {
		if( num == 1 ) {
			FishControl.HitBtn();
		}
	}
}
