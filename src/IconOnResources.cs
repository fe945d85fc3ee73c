/*
 * Icon for gathering a resource from an environment or decor object. A click sends a free person
 * through GoToResources and marks the icon as taken. When that person arrives and calls
 * StartHelping, a slider drains over DelaySlider seconds and the owning object is told that
 * gathering has finished. ClearData resets the icon for reuse.
 */
using UnityEngine;
using System.Collections;

public class IconOnResources : myIcon {
	[SerializeField]
	private pFilledS mySlider;
	[SerializeField]
	private pSprite _IconFon;
	public int CostFood = 0;
	public float DelaySlider;
	private bool getRet = false;
	private bool startFlyGetIcon;
	[SerializeField]
	private myEnvir parentLink;
	private myDecor linkParent;
	[SerializeField]
	private ManStatus statusGetResources = ManStatus.GetResourcesGrass;
	
	void Start() {
		mySlider.enabled = false;
		_IconFon.enabled = false;
	}
	
	public bool GetCorrectClick {
		get {
			return getRet;
		}
	}
	
	IEnumerator myStart(ScrMan myMan) {
		// With the tea effect the work takes a quarter of the time, so DelaySlider 8 becomes 2 s.
		float rate = !ScrMan.bEfTea ? 1f / DelaySlider : 1f / (DelaySlider * 0.25f);
		float t = 0f;
		while (t < 1f) {
			t += rate * Time.deltaTime;
			mySlider.fillAmount = 1f - t;
			yield return null;
		}
		myMan.SetRandomDestination();
		// A decor owner set by the last OnClickIcon(myDecor) takes precedence over the serialized
		// environment owner.
		if (linkParent != null) {
			linkParent.GetResourcesFinish();
		} else if (parentLink != null) {
			parentLink.GetResourcesFinish();
		}
		yield return null;
	}
	
	public override void StartHelping(ScrMan myMan) {
		if ((myMan != null) && getRet) {
			mySlider.enabled = true;
			mySlider.UpdateUVs(true);
			StartCoroutine(myStart(myMan));
		} else {
			getRet = false;
		}
	}
	
	public void ClearData() {
		getRet = false;
		mySlider.enabled = false;
		_IconFon.enabled = false;
		mySlider.fillAmount = 1f;
	}
	
	void ClickIcon(int startIndex, int heightPlace) {
		if (!getRet) {
			ScrMan myRab = StaticMethods.GetFreeman(this.transform.position);
			if (myRab != null) {
				getRet = true;
				myRab.SetCountNeedFood = CostFood;
				myRab.GoToResources(this, startIndex, heightPlace, statusGetResources);
				if (parentLink != null) {
					parentLink.StateIconGet = false;
				}
				_IconFon.enabled = true;
				_IconFon.UpdateUVs(true);
				// The fly animation is started only on the first successful click.
				if (!startFlyGetIcon) {
					startFlyGetIcon = true;
					StartCoroutine(pCor.use.FlyIcon(_IconFon.transform.parent));
				}
				SoundManager.PlayGUI = msTrack.GetEnvir;
			} else {
				MessageControl.Show(0);
			}
		}
	}
	
	public override void OnClickIcon(myDecor comp) {
		ClickIcon(comp.pIndex, comp.pHeight);
		linkParent = comp;
	}
	
	/// <summary>
	/// Returns true whether or not a parentLink exists to click through.
	/// </summary>
	public override bool OnClickIcon() {
		if (parentLink) {
			ClickIcon(parentLink.pIndex, parentLink.pHeight);
		}
		return true;
	}
}
