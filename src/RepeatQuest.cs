using UnityEngine;

/// <summary>
/// Repeatable quests on the basic parameters: each condition of such a quest is a resource amount
/// to reach (money, food, water...), read from Player whenever the HUD counters change. EditorJobs
/// gives the quest again after its award is paid.
/// </summary>
public class RepeatQuest : MonoBehaviour
{
	public enum TypeUpdateParametr
	{
		BasicParameters
	}

	[System.Serializable]
	public class RepeatInfo
	{
		public int IdQuest = -1;
		public GameResources[] ResCondition = new GameResources[0];		// ресурс для каждого условия квеста
	}

	public RepeatInfo[] myRepeat = new RepeatInfo[0];

	static RepeatQuest use = null;

	public void StartInit()
	{
		use = this;
	}

	public static void ControlRepeatQuest(TypeUpdateParametr typeUpdate)
	{
		if (use != null)
		{
			use.ControlBasicParameters();
		}
	}

	/// <summary>
	/// Only quests in process count; a resource that drops again before the quest is done undoes
	/// its condition.
	/// </summary>
	void ControlBasicParameters()
	{
		for (int i = 0; i < myRepeat.Length; i++)
		{
			int id = myRepeat[i].IdQuest;
			if (!EditorJobs.idProcessing(id)) continue;
			for (int j = 0; j < myRepeat[i].ResCondition.Length; j++)
			{
				EditorJobs.SetCountCondition(id, j, Player.GetCount(myRepeat[i].ResCondition[j]));
			}
		}
	}
}
