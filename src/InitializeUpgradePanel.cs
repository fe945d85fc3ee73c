using UnityEngine;

/// <summary>
/// Upgrade levels of a myTent. myLevels[i] is the step from level i to i+1: its money cost, its
/// work time and the reward the building gives once it is reached. Paying in UpgradePanelHouse
/// sets GetInput, which sends a man; when he leaves with the time used up the level rises and
/// the building's rewards take the new count.
/// </summary>
[System.Serializable]
public class InitializeUpgradePanel {
	[System.Serializable]
	public class LevelUpgrade {
		public int Cost = 100;
		public float Time = 30.0f;
		public int Bonus = 1;
	}
	#region inspector
	[SerializeField] LevelUpgrade[] myLevels = new LevelUpgrade[0];
	public int indexXMLTitle = 0;
	#endregion
	#region system variable
	myTent myLink = null;
	int level;
	bool processing, work, sendMan;
	float doneWork, lastTime;
	int continueUpgrade;
	#endregion

	public myTent InitActionType {
		set { myLink = value; }
	}

	int CountLevel {
		get { return myLevels.Length; }
	}

	public int UpgradeLevel {
		get { return level; }
		set { level = value; }
	}

	public int NumberLevel {
		get { return level; }
	}

	/// <summary>
	/// Money for the next level.
	/// </summary>
	public int CellCurrentLevel {
		get { return level < CountLevel ? myLevels[level].Cost : 0; }
	}

	/// <summary>
	/// Reward count of the level reached; level 0 keeps the building's own count.
	/// </summary>
	public int CurrentBonus {
		get { return level > 0 && level <= CountLevel ? myLevels[level - 1].Bonus : 0; }
	}

	public float TimeForAction {
		get { return level < CountLevel ? myLevels[level].Time : 0; }
	}

	void CorrectWork() {
		if (work) {
			doneWork += UnityEngine.Time.time - lastTime;
		}
		lastTime = UnityEngine.Time.time;
	}

	public float GetBalance {
		get {
			CorrectWork();
			return doneWork < TimeForAction ? TimeForAction - doneWork : 0;
		}
	}

	public float WorkTime {
		get { return GetBalance; }
	}

	/// <summary>
	/// An upgrade is paid and not yet done.
	/// </summary>
	public bool Processing {
		get { return processing; }
	}

	public bool GetStateAction {
		get { return processing; }
	}

	public bool GetFinish {
		get { return !processing; }
	}

	/// <summary>
	/// A man is sent to the upgrade.
	/// </summary>
	public bool GetModeHand {
		get { return processing && sendMan; }
	}

	/// <summary>
	/// Restores the time left of a running upgrade from a save.
	/// </summary>
	public int ContinueActionUpgrade {
		get { return continueUpgrade; }
		set {
			continueUpgrade = value;
			processing = true;
			doneWork = value < TimeForAction ? TimeForAction - value : 0;
		}
	}

	/// <summary>
	/// The window can be opened: an upgrade runs or a level is left.
	/// </summary>
	public bool CorrectUpgradeStart {
		get { return processing || level < CountLevel; }
	}

	/// <summary>
	/// Get: the next level can be paid. Set true: the paid upgrade starts and a man is sent.
	/// </summary>
	public bool GetInput {
		get { return !processing && level < CountLevel; }
		set {
			if (value && !processing) {
				processing = true;
				doneWork = 0;
				continueUpgrade = 0;
				myLink.StoppedBonus = true;
				StaticMethods.StartAction(this, ManStatus.UpGradeBuild);
			}
		}
	}

	/// <summary>
	/// Sends the given man to a restored upgrade.
	/// </summary>
	public ScrMan StartUpgrade {
		set { StaticMethods.initStartAction(this, ManStatus.UpGradeBuild, value); }
	}

	public ScrMan ManAction {
		set { sendMan = true; }
	}

	public Vector3 GetPosition {
		get { return myLink.transform.position; }
	}

	public string GetIdentifier {
		get { return myLink.UniqueIdentifier; }
	}

	public string GetTitle {
		get { return LangXML.Label(indexXMLTitle); }
	}

	public void StartEnableAction() {
		CorrectWork();
		work = true;
	}

	/// <summary>
	/// The man leaves. With the time used up the level rises, its work starts from nothing and the
	/// rewards restart with the new count.
	/// </summary>
	public void EndedAction() {
		CorrectWork();
		work = false;
		sendMan = false;
		if (processing && doneWork >= TimeForAction) {
			processing = false;
			continueUpgrade = 0;
			doneWork = 0;
			level++;
			myLink.BonusCorrect = CurrentBonus;
		}
	}
}
