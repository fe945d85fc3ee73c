using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State of a building's current action (construction, research, repair). The action needs
/// TimeForAction seconds of work; every man working at it adds one second of work per second,
/// so a second man halves the time left: the men at work share it and leave together. Men are
/// sent by StaticMethods.StartAction and tell the action when they start (StartEnableAction) and
/// leave (EndedAction). The action finishes when a man leaves and no work is left; a myTent then
/// loses its foundation, other objects get ActionEnded.
/// </summary>
[System.Serializable]
public class InitializeActionPanel {
	#region inspector
	[SerializeField] float timeAction = 30.0f;		// секунд работы одного человека
	[SerializeField] int costFood = 5;				// еда за каждого посланного человека
	[SerializeField] int maxMan = 2;				// сколько человек могут работать вместе
	public int indexXMLTitle = 0;
	#endregion
	#region system variable
	Fabric myLink = null;
	ScrMan firstMan = null;
	List<ScrMan> men = new List<ScrMan>();
	bool finish, stateWaiting;
	int countMan, workMan, inputAction, lastCost;
	float doneWork, lastTime;
	#endregion

	/// <summary>
	/// The object the action belongs to.
	/// </summary>
	public Fabric InitActionType {
		set { myLink = value; }
	}

	/// <summary>
	/// Adds the work of the men at work since the last call.
	/// </summary>
	void CorrectWork() {
		if (workMan > 0) {
			doneWork += (Time.time - lastTime) * workMan;
		}
		lastTime = Time.time;
	}

	float Remain {
		get {
			CorrectWork();
			return doneWork < timeAction ? timeAction - doneWork : 0;
		}
	}

	public bool GetFinish {
		get { return finish; }
		set { finish = value; }
	}

	public float TimeForAction {
		get { return timeAction; }
	}

	/// <summary>
	/// Seconds left with the men sent so far, e.g. 20 s of work left with 2 men gives 10.
	/// </summary>
	public float GetBalance {
		get { return Remain / (countMan > 1 ? countMan : 1); }
	}

	/// <summary>
	/// How long a man just sent works: his share of the work left.
	/// </summary>
	public float WorkTime {
		get { return GetBalance; }
	}

	/// <summary>
	/// Restores the work left (in seconds of one man) from a save.
	/// </summary>
	public int ContinueActionBuild {
		set {
			doneWork = value < timeAction ? timeAction - value : 0;
		}
	}

	public int CountMan {
		get { return countMan; }
	}

	/// <summary>
	/// Men are sent and the action is not finished.
	/// </summary>
	public bool GetModeHand {
		get { return countMan > 0 && !finish; }
	}

	/// <summary>
	/// One more man may be sent from the action window.
	/// </summary>
	public bool GetInput {
		get { return !finish && countMan < maxMan; }
	}

	public int CostFood {
		get { return costFood; }
	}

	/// <summary>
	/// Food of the last man sent from the action window; the man pays it on his way.
	/// </summary>
	public int lastCostFood {
		get { return lastCost; }
	}

	/// <summary>
	/// Number of men sent from the window or restored; each raise notes the food cost.
	/// </summary>
	public int InputAction {
		get { return inputAction; }
		set {
			if (value > inputAction) {
				lastCost = costFood;
			}
			inputAction = value;
		}
	}

	public bool GetStateWaiting {
		get { return stateWaiting; }
		set { stateWaiting = value; }
	}

	/// <summary>
	/// Set once the building is placed and its first man is asked for.
	/// </summary>
	public bool CorrectingStateAction {
		set { stateWaiting = value; }
	}

	public ScrMan FirstMan {
		get { return firstMan; }
		set { firstMan = value; }
	}

	/// <summary>
	/// A man is sent to the action.
	/// </summary>
	public ScrMan ManAction {
		set {
			CorrectWork();
			if (firstMan == null) {
				firstMan = value;
			}
			countMan++;
			men.Add(value);
		}
	}

	public Vector3 GetPosition {
		get { return myLink.transform.position; }
	}

	public string GetTitle {
		get { return LangXML.Label(indexXMLTitle); }
	}

	/// <summary>
	/// A man has come and starts working.
	/// </summary>
	public void StartEnableAction() {
		CorrectWork();
		workMan++;
		foreach (ScrMan m in men) {
			if (m.myActionObject == this) { m.TimeEndStructureAction = Time.time + Remain / workMan; }
		}
	}

	/// <summary>
	/// A man leaves. With no work left the action finishes and its owner is told.
	/// </summary>
	public void EndedAction() {
		CorrectWork();
		if (workMan > 0) { workMan--; }
		if (countMan > 0) { countMan--; }
		if (!finish && doneWork >= timeAction) {
			finish = true;
			stateWaiting = false;
			myTent tent = myLink as myTent;
			if (tent != null) {
				tent.StateFoundation = false;
			}
			myLink.ActionEnded = true;
		}
	}
}
