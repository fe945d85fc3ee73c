/*
 * Drives one element icon in a mini-game panel. StartInit places and names it. Mouse-over reports
 * its description to GUIProductionMini and grows it toward the hover scale while
 * GUIProductionMini.inputElements is set. Mouse-exit restores the scale and clears the shown name.
 * ActiveInput turns hovering on or off by switching the collider and the sprite depth.
 */
using UnityEngine;
using System.Collections;

public class ElementsMiniGame : MonoBehaviour {
	[HideInInspector]
	public string descriptName = string.Empty;
	/// <summary>
	/// Set while the grow animation may run; ScaleHover stops as soon as BreakElements clears it.
	/// </summary>
	private bool Hover;
	private bool fixName;
	[HideInInspector]
	[SerializeField]
	private UISprite myIconSp;
	[HideInInspector]
	[SerializeField]
	private Transform myTrans;
	[HideInInspector]
	[SerializeField]
	private Collider myCol;
	[HideInInspector]
	[SerializeField]
	private GameObject linkMy;
	
	public Transform cachedTransform { get { return myTrans; } }
	
	public bool State { set { linkMy.active = value; } }
	public Vector3 PosGet { get { return myTrans.localPosition; } }
	public Vector3 SetPos { set { myTrans.localPosition = value; } }
	
	public void ElementsDestroy() {
		Destroy(linkMy);
	}
	
	/// <summary>
	/// t advances 5 per second, so the lerp reaches hoverScale in about 0.2 s; past 0.99 it snaps
	/// to the exact target, which ends the loop.
	/// </summary>
	IEnumerator ScaleHover() {
		float t = 0f;
		float rate = 5f;
		while (t < 1f && Hover) {
			t += Time.deltaTime * rate;
			myTrans.localScale = Vector2.Lerp(GUIProductionMini.standartScale, GUIProductionMini.hoverScale, t);
			if (t > 0.99f) {
				t = 1f;
				myTrans.localScale = GUIProductionMini.hoverScale;
			}
			yield return null;
		}
	}
	
	void BreakElements() {
		Hover = false;
		myTrans.localScale = GUIProductionMini.standartScale;
	}
	
	void OnMouseOver() {
		// fixName stops the name being rewritten on every frame the pointer rests here;
		// OnMouseExit clears it.
		if (!fixName) {
			fixName = true;
			GUIProductionMini.SetNameElement = descriptName;
		}
		// If input is switched off while hovered, the icon shrinks back at once; otherwise the
		// grow animation is started only once per hover.
		if (Hover && !GUIProductionMini.inputElements) {
			BreakElements();
		} else if (!Hover && GUIProductionMini.inputElements) {
			Hover = true;
			StartCoroutine("ScaleHover");
		}
	}
	
	void OnMouseExit() {
		if (Hover) {
			BreakElements();
		}
		fixName = false;
		GUIProductionMini.SetNameElement = string.Empty;
	}
	
	public bool ActiveInput { set { myIconSp.depth = value ? 2 : 20; myCol.enabled = value; } }
	
	public void StartInit(string nameElements, string nameIcon, Vector3 pos, string nameProduct) {
		myTrans.localScale = GUIProductionMini.standartScale;
		myTrans.localPosition = pos;
		myIconSp.spriteName = nameIcon;
		myTrans.name = nameElements;
		descriptName = nameProduct;
	}
}
