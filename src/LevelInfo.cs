/*
 * Fills the player's level window with the rank name, level, experience, the amount left to the
 * next level, and the latest unlocked skill. A rank is found from level thresholds. Its names are
 * replaced by localized labels the first time a rank or the window is needed. Static wrappers
 * forward to the instance that StartInit registers.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {

	private const int countRanks = 5;
	private const int countSkills = 13;
	private static LevelInfo use;
	
	public static bool CompareRanks(string nameRanks, string lastRanks)
	{
		return use._CompareRanks(nameRanks,lastRanks);
	}
	/// <summary>
	/// Returns true only when nameRanks sits later in Ranks than lastRanks. A name not in the list
	/// counts as -1, and null or empty input returns false.
	/// </summary>
	private bool _CompareRanks(string nameRanks, string lastRanks)
	{
		if(string.IsNullOrEmpty(nameRanks)||string.IsNullOrEmpty(lastRanks))
		{
			return false;
		}
		int indexR1 = -1,indexR2 = -1;
		for(int i = 0;i<countRanks;i++)
		{
			if(Ranks[i].Equals(nameRanks))
			{
				indexR1 = i;
			}
			if(Ranks[i].Equals(lastRanks))
			{
				indexR2 = i;
			}
		}		
		return (indexR1>indexR2);
	}	
	[HideInInspector][SerializeField]
	private UILabel[] infoLevelPlayer;
	[SerializeField][HideInInspector]
	private GameObject[] SkillIcon;
	[SerializeField][HideInInspector]
	private GameObject parentSkill;
	[HideInInspector]
	public UILabel[] localizeText;
	private string curRanksName = "Novice";
	private string[] Ranks = new string[]{"Novice","Scout","Roadster", "Explorer", "Survivor"};
	private int[] LevelRanks = new int[]{1, 5, 10, 15, 20};
	
	public static string GetRanks(int curLevel)
	{
		return use._GetRanks(curLevel);
	}
	
	public static void ClearRanks()
	{
		use.infoLevelPlayer[0].text = use.Ranks[0];
	}		
	
	/// <summary>
	/// Walks down from the highest threshold to the first one not above curLevel. Level 12 skips 20
	/// and 15 and stops at 10, giving the third rank. Levels below 1 give an empty string.
	/// </summary>
	private string _GetRanks(int curLevel)
	{
		if(!isLocalize)
		{
			isLocalize = true;
			Localize();		
		}
		int indexRanks = countRanks-1;
		while(indexRanks>-1)
		{
			if(curLevel< LevelRanks[indexRanks])
			{
				indexRanks--;
				continue;
			}				
			break;
		}
		return (indexRanks>-1?Ranks[indexRanks]:string.Empty);
	}
	private static int _currentShowSkill = -1;
	/// <summary>
	/// Indices outside 0..12 leave the labels unchanged.
	/// </summary>
	private int SetInfoSkill{
		set{
			if(value>-1&&value<countSkills)
			{
				_currentShowSkill = value;
				infoLevelPlayer[4].text = Skill.GetTitleSkill(value);
				infoLevelPlayer[5].text = Skill.GetDescriptionSkill(value);
			}
		}
	}
	public static int currentShowSkill{
		get{ return _currentShowSkill;}
		set {use.SetInfoSkill = value;}
	}
	
	private bool isLocalize = false;
	private void Localize()
	{
		localizeText[0].text = LangXML.Label(414);
		localizeText[1].text = LangXML.Label(415);
		localizeText[2].text = LangXML.Label(416);
		localizeText[3].text = LangXML.Label(1109);
		localizeText[4].text = LangXML.Label(417);
		localizeText[5].text = LangXML.Label(418);
		localizeText[6].text = LangXML.Label(419);
		Ranks[0] = LangXML.Label(409);
		Ranks[1] = LangXML.Label(410);
		Ranks[2] = LangXML.Label(411);
		Ranks[3] = LangXML.Label(412);
		Ranks[4] = LangXML.Label(413);
	}
	private void InitData()
	{
		if(!isLocalize)
		{
			isLocalize = true;
			Localize();		
		}		
		int curLevel = Player.Level;
		infoLevelPlayer[0].text = _GetRanks(curLevel);
		infoLevelPlayer[1].text = curLevel.ToString();
		infoLevelPlayer[2].text = Player.Practice.ToString();
		infoLevelPlayer[3].text = PanelResourcGUI.balanceNextLevel;
		int LastSkill = Skill.lastStartSkill;
		if(LastSkill>-1)
		{
			// Hides every skill icon after the last unlocked skill. When no skill is unlocked, the
			// whole skill group is hidden instead.
			for (int i = LastSkill+1;i<countSkills;i++)
			{
				SkillIcon[i].active = false;
			}
			SetInfoSkill = LastSkill;			
		}
		else
		{
			parentSkill.SetActiveRecursively(false);
		}
	}
	public static void ShowWindow()
	{
		ControlWindow.ActivatedPanel(17);
		use.InitData();
	}
	public void StartInit()
	{
		use = this;
	}
}
