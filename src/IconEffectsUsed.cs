/*
 * Times one active effect or bonus icon and shows its info panel on hover. InitStart sets the
 * sprites through SetInfoInit, then Init starts a timer. Effects poll an end time scaled by
 * Skill.specialKnowledge, while bonuses schedule SendOnDestroy after their lifetime. Either path
 * asks SaleEffectsControl.use to remove the icon by this object's name.
 */
using UnityEngine;
using System.Collections;

public class IconEffectsUsed : MonoBehaviour {
	private float endedTime = 0f;
	private float timeStatOver;
	private bool startShowInfoPanel;
	private bool startInitOver;
	[SerializeField]
	[HideInInspector]
	private UISprite myIcon;
	[SerializeField]
	[HideInInspector]
	private UISprite infoIcon;
	public float timeLifeEffect = 120f;
	public float timeLifeBonus = 120f;
	public TypeIcon myType = TypeIcon.None;
	private string nameType = string.Empty;
	public bool InformationWorkPanel = true;
	private float timeCorrectOver = 0.25f;
	
	float timeLifeIcon { get { return myType == TypeIcon.Effects ? timeLifeEffect : timeLifeBonus; } }
	
	void InitStart(SendIcon sendInfo) {
		SetInfoInit = sendInfo;
		Init();
	}
	
	void Init() {
		if (myType == TypeIcon.Effects) {
			// Example: with timeLifeEffect 120 and specialKnowledge 1.5, the effect ends 180 s
			// from now.
			endedTime = (timeLifeIcon * Skill.specialKnowledge) + Time.time;
			StartCoroutine(StartTimeEffects());
		} else {
			Invoke("SendOnDestroy", timeLifeIcon);
		}
	}
	
	void SendOnDestroy() {
		SaleEffectsControl.use.DestroySaleAction(nameType, base.name);
	}
		
	public SendIcon SetInfoInit {
		set {
			// An empty icon name falls back to "Tea", which is also the type name passed on when
			// the icon is removed or its panel is shown.
			nameType = !string.IsNullOrEmpty(value.nameIcon) ? value.nameIcon : "Tea";
			myType = value.typeSend;
			infoIcon.spriteName = myType == TypeIcon.Effects ? "Effect" : "2x";
			myIcon.spriteName = nameType;
		}
	}
	
	/// <summary>
	/// Extends endedTime, but only effects are polled against it; a bonus keeps the removal time
	/// its Invoke already scheduled.
	/// </summary>
	void AddTimeProcessing() {
		if (myType == TypeIcon.Effects) {
			endedTime += timeLifeIcon * Skill.specialKnowledge;
		} else {
			endedTime += timeLifeIcon;
		}
	}
	
	IEnumerator StartTimeEffects() {
		// Checking twice a second means removal can lag the end time by up to 0.5 s.
		while (Time.time < endedTime) {
			yield return new WaitForSeconds(0.5f);
		}
		SaleEffectsControl.use.DestroyEffectsAction(base.name);
	}

	bool TrueOver {
		get {
			return InformationWorkPanel && !ControlTouch.ModeHand;
		}
	}

	void CloseInformationPanel() {
		SaleEffectsControl.use.DisablePanel();
		startInitOver = false;
		startShowInfoPanel = false;
	}

	void OnMouseOver() {
		if (!TrueOver || ControlStorage.Show || ControlKitchen.Show) { return; }
		// The panel opens only after the pointer has stayed 0.25 s of real time, so brief passes
		// show nothing.
		if (!startInitOver) { 
			timeStatOver = Time.realtimeSinceStartup + timeCorrectOver; 
			startInitOver = true; 
		}
		if (!startShowInfoPanel && startInitOver && Time.realtimeSinceStartup > timeStatOver) {
			SaleEffectsControl.use.EnableSalePanel(nameType, base.name, myType);
			startShowInfoPanel = true;
		}
	}
	
	void OnMouseExit() {
		if (!TrueOver) { return; }
		CloseInformationPanel();
	}
}
