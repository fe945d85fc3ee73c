using UnityEngine;

/// <summary>
/// Quest settings of a state object: myId is its quest in EditorJobs (-1 for none), and with
/// Register its collider is handed to EditorJobs to be enabled when that quest moves on;
/// AdditionalIdQuest is a side quest that changes the object once finished; ActiveName is the
/// name the quest conditions count, and with GoToMine a click on the finished object opens the
/// mine of that name.
/// </summary>
[System.Serializable]
public class InfoRegisterTask {
	public int myId = -1;
	public int AdditionalIdQuest = -1;
	public string ActiveName = string.Empty;
	public bool GoToMine = false;
	public bool Register = false;
}
