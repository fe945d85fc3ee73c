/*
 * Updates the top resource bar: number labels, a short scale pulse on the matching icon, and the
 * experience bar. The experience bar also raises Player.Level when experience passes a threshold
 * in PracticeTable. Indices below the label count go to labels, and the index equal to that count
 * goes to experience. One particle effect marks level-ups, and a second is started through
 * StartEffectTaskFinish. StartInit has to run before any update takes effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class PanelResourcGUI : MonoBehaviour {
	private static PanelResourcGUI use; 
	private const int countTable = 33;
	public float[] PracticeTable;
	[SerializeField][HideInInspector]
	private ParticleSystem[] effectsRunIsPlayingGame;
	[HideInInspector]
	public UILabel[] myNumsStruct;
	[HideInInspector]
	public UISlider myLevelValue;
	[SerializeField][HideInInspector]
	private Transform[] myIconUpPanel;
	[SerializeField][HideInInspector]
	private Vector3[] startScale = new Vector3[3];
	private bool[]startSc = new bool[6];
	private bool start = false;
	private int CountLabel = 0;
	private int CountChangeTrans = 0;
	private float scaleChange = 0.35f;

	/// <summary>
	/// Each argument's position is used as its index, so the values must follow label order.
	/// </summary>
	public static void UpdateShowAllData(params int[] valSet)
	{
		int i = 0 ,length = valSet.Length;
		for(;i<length;i++)
		{
			use.CorrectShow(i,valSet[i]);			
		}				
	}
	public static void UpdateShowData(int IndexUpdate,int SetValue)
	{
		use.CorrectShow(IndexUpdate,SetValue);
		RepeatQuest.ControlRepeatQuest(RepeatQuest.TypeUpdateParametr.BasicParameters);
	}
	public static int CorrectFreeMan
	{
		set{
			use.myNumsStruct[5].text = value.ToString();
			use.myNumsStruct[5].color = (value>0)?Color.white:Color.red;
		}
	}
	public static int ClearShowInfoman
	{
		set{
			use.myNumsStruct[4].text = "0";
			use.myNumsStruct[5].text = "0";
			use.myNumsStruct[5].color = Color.white;
		}
	}
	/// <summary>
	/// Index 5 is skipped for both the label and the pulse; its text is set through CorrectFreeMan.
	/// </summary>
	private void CorrectShow(int IndexUpdate,int SetValue)
	{
		if(start)
		{
			if(IndexUpdate < CountLabel)
			{
				if(IndexUpdate!=5)
				myNumsStruct[IndexUpdate].text = SetValue.ToString();
			}
			else
			if(IndexUpdate == CountLabel)
			{
				ChangePractic = SetValue;
			}			
			if(((IndexUpdate<CountChangeTrans)&&(IndexUpdate != 5)))
			{
				ChangeResourcesUpPanel(IndexUpdate);
			}	
		}		
	}
	private int CountTable = -1;
	/// <summary>
	/// Returns the first level at or after curLevel whose threshold is above value, or the table's
	/// last entry if there is none.
	/// </summary>
	private int minLevel(int curLevel,int value)
	{
		if(CountTable<0)
		{
			CountTable = PracticeTable.Length;
		}
		for(int i = curLevel;i<CountTable;i++)
		{
			if(value<PracticeTable[i])
			{
				return i;
			}
		}
		return CountTable-1;
	}
	/// <summary>
	/// Shows how far experience has moved from the current level's threshold to the next. With
	/// thresholds 100 and 250 at level 1, a value of 175 gives 1 − 75/150 = 0.5. At 300 the result
	/// passes 1, so minLevel(3, 300) returns 3 for the next threshold of 450. The level becomes 2,
	/// and the bar shows 1 − 150/200 = 0.25.
	/// </summary>
	private int ChangePractic{
		set{
			int curLevel = Player.Level;
			float leftValue = PracticeTable[curLevel+1];
			float minusValue = (leftValue - value);
			float CurProtion = (leftValue - PracticeTable[curLevel]);			
			float resultLevel = 1 - (minusValue/CurProtion);			
			if(resultLevel>=1)
			{
				
				// On reaching the threshold, jumps past any number of levels at once. If value is
				// beyond the table, the level stops one below the table's last entry with a full bar.
				curLevel = minLevel(curLevel+2,value)-1;			
				leftValue = PracticeTable[curLevel+1];
				minusValue = (leftValue - value);
				CurProtion = (leftValue - PracticeTable[curLevel]);			
				resultLevel = 1 - (minusValue/CurProtion);				
				Player.Level = curLevel;
				StartEffect();						
			}
			myLevelValue.sliderValue = resultLevel;			
		}
	}
	public static string balanceNextLevel{
		get{
			int curLevel = Player.Level;
			if(curLevel<countTable)
			{
				// Returns the remaining experience as text; from level 33 up it returns "Last
				// Level".
				return (use.PracticeTable[curLevel+1] - Player.Practice).ToString();
			}
			return "Last Level";
		}
	}
	private IEnumerator BreakEffects(float timeDelay,int indexStoppedEffect)
	{
		yield return new WaitForSeconds(timeDelay);
		effectsRunIsPlayingGame[indexStoppedEffect].Stop(true);
	}
	private void startEffects()
	{
		if(!effectsRunIsPlayingGame[1].isPlaying)
		{
			effectsRunIsPlayingGame[1].Play(true);
			StartCoroutine(BreakEffects(3f,1));
		}
	}
	public static void StartEffectTaskFinish()
	{
		use.startEffects();
	}
	public void StartEffect()
	{
		if(!effectsRunIsPlayingGame[0].isPlaying)
		{
			// The level-up effect plays only after more than 10 seconds at the location and is
			// stopped 5 seconds later.
			if((Time.realtimeSinceStartup-ControlLevel.TimeStartGameLocation)>10)
			{
				effectsRunIsPlayingGame[0].Play(true);
				StartCoroutine(BreakEffects(5f,0));
			}						
		}		
	}
	public void StartInit()
	{
		use = this;
		start = true;
		CountLabel = startScale.Length;
		CountChangeTrans = myIconUpPanel.Length; 
	}
	public void ChangeResourcesUpPanel(int index)
	{
		if(!startSc[index])
		{
			if(start)
			{
				startSc[index] = true;
				StartCoroutine(upScale(myIconUpPanel[index],index));				
			}		
		}		
	}
	/// <summary>
	/// Grows from startScale to 1.35 times its size over about a third of a second at speed 3, then
	/// swaps the ends and shrinks back. It then sets the final scale and clears the flag, so the
	/// icon can pulse again. The grown scale always has z set to 1.
	/// </summary>
	private IEnumerator upScale(Transform linkTrans, int flagIndex)
	{
		Vector3 fromV = startScale[flagIndex],toV = fromV*(scaleChange+1);
		toV.z = 1;
		float factor = 0;
		float speed = 3;
		bool stop = false;
		while(true)
		{
			while(factor<1)
			{
				linkTrans.localScale = fromV*(1-factor)+toV*factor;
				factor+= Time.deltaTime*speed;
				yield return null;
			}
			if(!stop)
			{
				stop = true;
				factor = 0;
				Vector3 buf = fromV;
				fromV = toV;
				toV = buf;
				continue;
			}
			linkTrans.localScale = toV;
			startSc[flagIndex] = false;			
			yield return null;
			yield break;
		}	
	}	
}
