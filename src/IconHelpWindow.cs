/*
 * Shows a set of help objects after the pointer rests on this icon for 0.25 s of real time, and
 * hides them on exit. The four labels are filled from LangXML on the first hover only.
 */
using UnityEngine;

public class IconHelpWindow : MonoBehaviour {
	private bool isLocalize;
	[SerializeField]
	private GameObject[] activeObject;
	[SerializeField]
	private UILabel[] locLabel;
	float timeStatOver;
	private bool startShowInfoPanel;
	private bool startInitOver;
	float timeCorrectOver = 0.25f;
	
	void Localize() {
		locLabel[0].text = LangXML.Label(1125);
		locLabel[1].text = LangXML.Label(1126);
		locLabel[2].text = LangXML.Label(1127);
		locLabel[3].text = LangXML.Label(1128);
	}
	
	void OnMouseOver() {
		if (!startInitOver) { 
			timeStatOver = Time.realtimeSinceStartup + timeCorrectOver; 
			startInitOver = true;
			if (!isLocalize) {
				Localize();
				isLocalize = true;
			}
		}
		if (!startShowInfoPanel && startInitOver && Time.realtimeSinceStartup > timeStatOver) {
			for (int a = 0; a < activeObject.Length; a++) {
				activeObject[a].active = true;
			}
			startShowInfoPanel = true;
		}
	}
	
	void OnMouseExit() {
		// Clearing the flags and the timer makes the next hover wait the full delay again.
		startInitOver = false;
		for (int a = 0; a < activeObject.Length; a++) {
			activeObject[a].active = false;
		}
		startShowInfoPanel = false;
		timeStatOver = 0f;
	}
}
