using UnityEngine;
using System.Collections;

/// <summary>
/// Production of a state object (a plant or workshop), the same cycle as a production myTent: a
/// click takes the inputs of myInfoPanel and starts the timer of CurrentTimeRestoreBonus
/// seconds; when it runs out the icon shows, and the next click pays myAwardsTouch.
/// </summary>
public class AddProduction : Fabric {
	public float CurrentTimeRestoreBonus = 20.0f;
	[SerializeField]
	private AwardsClick[] myAwardsTouch;
	[SerializeField]
	private InitializeInformationPanel myInfoPanel;
	[HideInInspector, SerializeField]
	private pSprite iconMy;
	[HideInInspector, SerializeField]
	private GameObject EffectObject;		// анимация работающего производства
	private Vector3 offsetBonus = new Vector3(-1.4f, 0.5f, 0f);
	private bool startBonus, ReadyBonus;
	private float startBonusTime;

	/// <summary>
	/// The object has a working effect to show.
	/// </summary>
	public bool TrueAnim {
		get { return EffectObject != null; }
	}

	public bool StartEffectObject {
		set { EffectObject.SetActiveRecursively(value); }
	}

	public float StartRestartBonus {
		get {
			return startBonus && Time.time - startBonusTime > 0 ? (Time.time - startBonusTime) + myInfoPanel.ContinueGetBonus : 0;
		}
	}

	public float BalanceBonus {
		get {
			return StartRestartBonus <= CurrentTimeRestoreBonus ? CurrentTimeRestoreBonus - StartRestartBonus : 0;
		}
	}

	/// <summary>
	/// Elapsed seconds of a running cycle for the save, "0" for a product waiting, else empty.
	/// </summary>
	public string InfoStateCurrentBonus {
		get {
			string _info = string.Empty;
			if (startBonus && BalanceBonus > 2) {
				_info = Mathf.CeilToInt(CurrentTimeRestoreBonus - BalanceBonus).ToString();
			}
			else if (ReadyBonus) {
				_info = "0";
			}
			return _info;
		}
	}

	/// <summary>
	/// Restores a cycle from a save: the elapsed seconds, or 0 for a product waiting.
	/// </summary>
	public int SetTimeContinue {
		set {
			if (value > 0) {
				myInfoPanel.ContinueGetBonus = value;
				StartCoroutine(RestoreGetBonus(CurrentTimeRestoreBonus - value));
			}
			else {
				ReadyBonus = true;
				Ut.ActivepSriteIcon(ref iconMy, true);
			}
		}
	}

	Vector3 PosBonus {
		get {
			Vector3 vec = transform.position;
			vec.y = 2.5f;
			return vec + offsetBonus;
		}
	}

	public override void ClickCurrentIcon() {
		if (ReadyBonus) {
			Ut.ActivepSriteIcon(ref iconMy, false);
			AwardsClickControl.use.DeductBonus(myAwardsTouch, PosBonus);
			ReadyBonus = false;
		}
		else if (!startBonus) {
			if (GetInputCorrect(myInfoPanel.TypeFirstProduct, myInfoPanel.countFirstProduct) &&
				GetInputCorrect(myInfoPanel.TypeTwoProduct, myInfoPanel.countTwoProduct)) {
				if (myInfoPanel.countFirstProduct > 0) {
					AwardsClickControl.use.GetShortBonus(-myInfoPanel.countFirstProduct, PosBonus, myInfoPanel.TypeFirstProduct);
				}
				if (myInfoPanel.countTwoProduct > 0) {
					AwardsClickControl.use.GetShortBonus(0.5f, -myInfoPanel.countTwoProduct, PosBonus, myInfoPanel.TypeTwoProduct);
				}
				StartCoroutine(RestoreGetBonus(CurrentTimeRestoreBonus));
			}
			else {
				MessageControl.Show(1);
			}
		}
	}

	bool GetInputCorrect(GameResources typeRes, int count) {
		return count < 1 || Player.GetCount(typeRes) >= count;
	}

	IEnumerator RestoreGetBonus(float restore) {
		startBonusTime = Time.time;
		startBonus = true;
		yield return new WaitForSeconds(restore);
		ReadyBonus = true;
		myInfoPanel.ContinueGetBonus = 0;
		Ut.ActivepSriteIcon(ref iconMy, true);
		startBonus = false;
	}
}
