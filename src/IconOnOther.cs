/*
 * Icon for a person waiting for help. Start shows it only if its quest has been accepted, and
 * counts it in Init.countHelpMan. A click asks StaticMethods.SearchDoctor for a helper. When that
 * helper later calls StartHelping, a slider drains over DelaySlider seconds and an effect appears
 * near the end. Then a person is added, counters are updated, the helper is sent off and the
 * parent object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class IconOnOther : myIcon {

	[HideInInspector]
	[SerializeField]
	private pFilledS mySlider;
	[SerializeField]
	[HideInInspector]
	private pSprite _IconFon;
	[SerializeField]
	[HideInInspector]
	private Transform Parent;
	[SerializeField]
	private IdentifierQuest myIdQuest = IdentifierQuest.None;
	public float DelaySlider;
	/// <summary>
	/// Set once a helper is found, and it gates StartHelping; a call without it, or with a null
	/// helper, just clears the flag.
	/// </summary>
	private bool getRet = false;
	public Vector3 fixStartPos = Vector3.zero;
	public bool AddManCounter = true;
	public int controlSum = 1;
	public bool EffectLocalPosReset;
	
	void StateStructureIcon(bool flag) {
		Ut.ActivepSriteIcon(ref _IconFon, flag);
		collider.enabled = flag;
	}
	
	void ActiveStructure() {
		StateStructureIcon(true);
		StartCoroutine(pCor.use.FlyIcon(transform.parent));
	}
	
	void Start() {
		if (myIdQuest != IdentifierQuest.None && EditorJobs.idAcceptingQuest(myIdQuest)) {
			ActiveStructure();
		} else { 
			StateStructureIcon(false);
		}
		Init.countHelpMan ++;
	}
	
	IEnumerator myStart(ScrMan myDoctor) {
		// Example: DelaySlider 4 gives a rate of 0.25, so the slider empties in about 4 s and the
		// effect spawns near 3.6 s.
		float rate = 1f / DelaySlider;
		float t = 0f;
		bool startEffect = false;
		while (t < 1f) {
			t += rate * Time.deltaTime;
			mySlider.fillAmount = 1f - t;
			yield return null;
			if (!startEffect && t > 0.9f) {
				startEffect = true;
				Transform inst = Instantiate(Init.GetEffects(10)) as Transform;
				inst.parent = Parent;
				// EffectLocalPosReset centres the effect on Parent; otherwise the effect's world
				// position after reparenting is written as its local position.
				inst.localPosition = EffectLocalPosReset ? Vector3.zero : inst.position;
			}
		}
		SoundManager.PlayGUI = msTrack.ManHealed;
		StaticMethods.AddMan(fixStartPos);
		if (AddManCounter) {
			Player.CountManGame ++;
		}
		EditorJobs.use.CorrectInstantiateObject(myGameIDs.indHelpMan, EditorJobs.typeCondition.PerformAction, 1);
		if (controlSum > 0) {
			Init.sumControlHelpsMan += controlSum;
		}
		myDoctor.SetRandomDestination();
		// Balances the increment made in Start.
		Init.countHelpMan --;
		Destroy(Parent.gameObject);
		yield return null;
	}
	
	public override void StartHelping(ScrMan myDoctor) {
		if ((myDoctor != null) && (getRet)) {	
			mySlider.enabled = true;
			mySlider.UpdateUVs(true);
			StartCoroutine(myStart(myDoctor));
		} else {
			getRet = false;
		}
	}
	
	public override bool OnClickIcon() {
		if (!getRet) {
			if (StaticMethods.SearchDoctor(this, fixStartPos)) {
				getRet = true;
				if (_IconFon != null) {
					_IconFon.spriteName = "Action_Cure_Go";
					_IconFon.transform.localScale = new Vector3(1.8f, 1.8f, 1f);
				}
				SoundManager.PlayGUI = msTrack.GetEnvir;
			} else {
				// Reached when SearchDoctor fails; getRet stays false, so the icon can be clicked
				// again.
				MessageControl.Show(0);
			}
		}
		return false;
	}
}
