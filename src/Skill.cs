/*
 * Tracks which skills the player has unlocked and shows the level-up window. Each level indexes
 * LevellinkSkill to pick a skill in mySkill, and reaching that level marks the skill started. The
 * static properties turn started skills into gameplay values. Skill 0 can be gained several times,
 * and countFirstSkill counts how often. The window also flashes the rank name when LevelInfo
 * reports a higher rank than before, and UpdateInfoSkill rebuilds this state from Player.Level.
 */
using UnityEngine;
using System.Collections;
public class Skill : MonoBehaviour {

	[System.Serializable]
	private class descrpSkill
	{	
		public string nameSkill = string.Empty;	
		public int indexName;
		public int indexDescript;
		public string iconSkill = string.Empty;
		public bool startSkill = false;	
		public string strName{
			get{
				return LangXML.Label(indexName);
			}
		}
		public string strDescription{
			get{
				return LangXML.Label(indexDescript);
			}
		}
	}
	private static Skill use;
	public bool GetTextXML = false;
	private int countLevel = 0;
	[SerializeField]
	private int[] LevellinkSkill;
	[SerializeField]
	private UILabel curLevel;
	[SerializeField]
	private UILabel titleSkill;
	[SerializeField]
	private UILabel dSkill;
	[SerializeField]
	private UILabel _ButtonText;
	[SerializeField]
	private UILabel _TitleWin;
	[SerializeField]
	private UILabel _centrLabel;
	[SerializeField]
	private UILabel _leftLabelSkill;	
	[HideInInspector][SerializeField]
	private UISprite myIcon;
	[SerializeField]
	private descrpSkill[] mySkill;	
	public static int lastStartSkill = -1;
	private static int countFirstSkill = 0;
	private static int lastShowLevel = -1;
	private static string lastRanks = string.Empty;
	public static bool Show = false;
	private static bool state(int indexSkill)
	{
		return use.mySkill[indexSkill].startSkill;
	}
	/// <summary>
	/// Casts the enum to an index; negative values return false.
	/// </summary>
	public static bool state(TypeSkill mySkill)
	{
		int indexSkill = (int)mySkill;
		return (indexSkill>-1)?state(indexSkill):false;
	}
	/// <summary>
	/// Returns how many times skill 0 was gained, or 0 when it is not started.
	/// </summary>
	public static int thrift
	{
		get{
			return (state(0))?countFirstSkill:0;
		}
	}
	public static int onCollector{
		get{
			return 0;
		}
	}
	public static int naturalist{
		get{
			return (state(2))?1:0;
		}
	}
	/// <summary>
	/// Returns 0 when the skill is started and 1 otherwise. The float properties below return 1
	/// when their skill is not started.
	/// </summary>
	public static int fishery{
		get{
			return (state(3))?0:1;
		}
	}
	public static float geology{
		get{
			return (state(4))?1.2f:1;
		}
	}
	public static int specialKnowledge{
		get{
			return (state(5))?2:1;
		}
	}
	public static int inventor{
		get{
			return (state(6))?5:0;

		}
	}
	public static int culinar{
		get{
			return (state(7))?5:0;
		}
	}
	public static float driver{
		get{
			return (state(8))?0.8f:1;
		}
	}
	public static float tradeOperations{
		get{
			return (state(9))?1.2f:1;
		}
	}
	public static bool accountant{
		get{
			return (state(10));
		}
	}
	public static float botanist{
		get{
			return (state(11))?0.7f:1;
		}
	}
	public static float strategist{
		get{
			return (state(12))?0.8f:1;
		}
	}
	public void StartInit()
	{
		use = this;
		countLevel = LevellinkSkill.Length;
	}
	private string _GetTitleSkill(int indexSkill)
	{
		string localName = mySkill[indexSkill].strName;
		if(indexSkill==0)
		{
			localName += " +"+countFirstSkill.ToString();
		}
		return localName;
	}
	public static string GetTitleSkill(int indexSkill)
	{
		return use._GetTitleSkill(indexSkill);
	}
	public static string GetDescriptionSkill(int indexSkill)
	{
		return use.mySkill[indexSkill].strDescription;
	}
	/// <summary>
	/// Switches the centre label and the level text between the rank and the level every 2 seconds;
	/// the loop has no exit of its own.
	/// </summary>
	private IEnumerator changeRepeatLabel(string curL,string ranksName)
	{
		while(true)
		{
			yield return new WaitForSeconds(2f);
			_centrLabel.text = LangXML.Label(1110);
			curLevel.text = ranksName;
			yield return new WaitForSeconds(2f);
			_centrLabel.text = LangXML.Label(447);
			curLevel.text = curL;
		}
	}
	
	private void Localize()
	{
		_ButtonText.text = LangXML.Label(419);
		_TitleWin.text = LangXML.Label(446);
		_leftLabelSkill.text = LangXML.Label(448);
	}	
	private int SetLevel{
		set{
			// Only levels from 1 to LevellinkSkill.Length-1 are shown; any other value leaves the
			// window unchanged.
			if((value>0)&&(value<countLevel))
			{				
				if(!isLocalize)
				{
					isLocalize = true;
					Localize();
				}
				_centrLabel.text = LangXML.Label(447);
				curLevel.text = value.ToString();
				lastShowLevel = value;
				int ind = LevellinkSkill[value];   
				titleSkill.text = mySkill[ind].strName;
				if(ind == 0) // Экономия - ресурсы тратятсяв меньшем количестве
				{
					countFirstSkill++;
					titleSkill.text += " +"+countFirstSkill.ToString();
				}
				dSkill.text = mySkill[ind].strDescription;
				myIcon.spriteName =	mySkill[ind].iconSkill;		
				mySkill[ind].startSkill = true;
				if(ind>lastStartSkill)
				{
					lastStartSkill = ind;
				}
				string ranksName = LevelInfo.GetRanks(value);
				// The rank animation starts only when the rank rises. While lastRanks is empty, as
				// it is after ClearInfo, CompareRanks returns false and nothing starts.
				if(LevelInfo.CompareRanks(ranksName,lastRanks))
				{
					StartCoroutine(changeRepeatLabel(value.ToString(),ranksName));
				}
				lastRanks = ranksName;				
			}
		}
	}	
	public static void ShowWindow(int newLevel)
	{
		// Showing the same level twice in a row does nothing.
		if(lastShowLevel!=newLevel)
		{
			SoundManager.PlayGUI = msTrack.NewLevel;
			ControlWindow.CloseCurrentWindow();	// closing a level-up window shown before clears Show
			Show = true;
			ControlWindow.ActivatedPanel(16);
			use.SetLevel = newLevel;	
		}		
	}
	private bool isLocalize = false;
	private void OnDisable() {
		Show = false;		
	}
	/// <summary>
	/// Applies the same unlock as SetLevel without touching the window.
	/// </summary>
	private int startSkill{
		set{
			int ind = LevellinkSkill[value];
			mySkill[ind].startSkill = true;
			if(ind>lastStartSkill)
			{
				lastStartSkill = ind;
			}
			if(ind == 0) // Экономия - ресурсы тратятсяв меньшем количестве
			{
				countFirstSkill++;
			}			 
		}
	}
	public static void ClearInfo()
	{		
		countFirstSkill = 0;		
		LevelInfo.ClearRanks();
		lastStartSkill = -1;
		lastShowLevel = -1;
		lastRanks = string.Empty;	
	}
	/// <summary>
	/// Replays the unlocks for levels 2 up to Player.Level. At level 4, the skills linked to levels
	/// 2, 3 and 4 are started. lastShowLevel is set to the current level, so ShowWindow skips that
	/// level.
	/// </summary>
	public static void UpdateInfoSkill()
	{
		ClearInfo();
		int curLevel = Player.Level + 1;
		lastShowLevel = curLevel-1;
		lastRanks = LevelInfo.GetRanks(lastShowLevel);
		for (int indexSkill = 2;indexSkill<curLevel;indexSkill++)
		{			
			use.startSkill = indexSkill;
		}
	}
	
	/// <summary>
	/// Editor menu action that removes the skill at index 11 from mySkill.
	/// </summary>
	[ContextMenu("Поменять местами")]
	private void Change()
	{
		System.Collections.Generic.List<descrpSkill> Buf = new System.Collections.Generic.List<descrpSkill>(mySkill);
		Buf.RemoveAt(11);
		mySkill = Buf.ToArray();
	}
}
