using UnityEngine;

/// <summary>
/// Base of the NGUI windows that ControlWindow starts and fills: the quest window (InitQuts) and
/// the story window (InitStore).
/// </summary>
public class InitNGUIObject : MonoBehaviour {

	public virtual void StartInit() {
	}

	/// <summary>
	/// Next line or page of the window.
	/// </summary>
	public virtual void Next() {
	}

	/// <summary>
	/// Shows a quest of the quest engine.
	/// </summary>
	public virtual void InitObject(EditorJobs.myTasksGame myTask) {
	}

	/// <summary>
	/// Shows a finished quest's rewards.
	/// </summary>
	public virtual void InitObject(RequiredDescription[] myCurrentTask, string title, string description, bool QuestRepeat) {
	}
}
