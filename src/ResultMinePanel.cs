/*
 * Shows the result panel after a mine run. StartEnableResult stores the destroyed-box count and
 * depth for a later SendDataRegisterTask and opens the resultMine panel. It then calls
 * startInitdata on the instance registered by StartInit, which credits ores and money, fills the
 * labels and starts a coroutine that counts points down into coins on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultMinePanel : MonoBehaviour {
	
	[SerializeField][HideInInspector] UILabel[] linkLabel;
	
	[SerializeField][HideInInspector] UILabel[] locLabel;

	bool isLocalize = false;
	
	private static ResultMinePanel use = null;
	
	
	/// <summary>
	/// Points per coin: startInitdata credits pointsCount / kef money with integer division, so 100
	/// points give 4.
	/// </summary>
	int kef = 24;
	
	public void StartInit()
	{
		use = this;
	}
	
	IEnumerator startCounter(int startPoints)
	{
		int coins = 0;
		
		yield return new WaitForSeconds(1);
		
		float geology = Skill.geology;
		
		// Example: geology 1.5 gives a step of ceil(36) = 36, so 100 points count down to 2 coins
		// with 28 left; the credited money still uses the unscaled kef.
		int _kef = geology > 1 ? Mathf.CeilToInt(kef * geology) : kef;
		
		// A remainder below one step is not counted as a coin; the label is then forced to
		// 0.
		while(startPoints >= _kef)
		{
			startPoints -= _kef;
			coins ++;
			
			linkLabel[0].text = startPoints.ToString();
			linkLabel[3].text = coins.ToString();
			
			yield return new WaitForSeconds(0.019f);
		}
		
		linkLabel[0].text = "0";
	}
	
	void Localize()
	{
		locLabel[0].text = LangXML.Label(459);
		locLabel[1].text = LangXML.Label(460);
		locLabel[2].text = LangXML.Label(461);
		locLabel[5].text = LangXML.Label(462);
		locLabel[3].text = LangXML.Label(463);
		locLabel[4].text = LangXML.Label(464);
		locLabel[6].text = LangXML.Label(465);
		locLabel[7].text = LangXML.Label(419);
	}
	
	void startInitdata(int pointsCount, int countIron, int countGolds, int currentDepth, int killBox)
	{
		Player.AddCount(GameResources.GoldOre, countGolds);
		Player.AddCount(GameResources.IronOre, countIron);
		
		Player.AddCount(GameResources.Money, pointsCount / kef);
		
		if(!isLocalize)
		{
			isLocalize = true;
			
			Localize();
		}
		
		// linkLabel[6] keeps the total while linkLabel[0] is counted down by startCounter, and
		// linkLabel[3] is the coin counter that starts at 0.
		linkLabel[6].text = linkLabel[0].text = pointsCount.ToString();
		
		linkLabel[1].text = countIron.ToString();
		linkLabel[2].text = countGolds.ToString();
		linkLabel[3].text = "0";
		linkLabel[4].text = currentDepth.ToString();
		linkLabel[5].text = killBox.ToString();
		
		StartCoroutine(startCounter(pointsCount));
	}
	
	
	static int send_CountBoxes = 0;
	static int send_DepthToDown = 0;
	
	public static void SendDataRegisterTask()
	{
		if(send_CountBoxes > 0)
		{
			EditorJobs.use.CorrectInstantiateObject(myGameIDs.indBlockDestroyMine, EditorJobs.typeCondition.CounterObject, send_CountBoxes);
			Player.DestrBoxMine += send_CountBoxes;
		}
		
		if(send_DepthToDown > 0)
		EditorJobs.use.CorrectInstantiateObject(myGameIDs.indDepthMine, EditorJobs.typeCondition.CounterObject, send_DepthToDown);
	
		// The stored counts are cleared after reporting, so a second call sends nothing until
		// StartEnableResult runs again.
		send_CountBoxes = 0;	
		send_DepthToDown = 0;
	}
	
	public static void StartEnableResult(int pointsCount, int countIron, int countGolds, int depthCur, int countDeadBoxes)
	{
		send_CountBoxes = countDeadBoxes;
		send_DepthToDown = depthCur;
		
		ControlWindow.CloseCurrentWindow();
		
		ControlWindow.ActivatedPanel((int)WindowType.resultMine);
		
		use.startInitdata(pointsCount, countIron, countGolds, depthCur, countDeadBoxes);
		
		ControlTouch.myWindow = TypeWindowCurrent.ActiveAction;
	}
}
