/*
 * Runs the single upgrade window, reached through the static use that StartInit sets.
 * StartEnablePanel opens it for one InitializeUpgradePanel, fills the nested myUpgradePanel view,
 * and starts the countdown when an action is already running. GetWorkingActionPanel charges the
 * level cost and starts the upgrade when a worker is free. SliderTimerActivate advances the
 * progress slider and the hours, minutes and seconds labels until the time left runs out, then
 * closes panel 10. OnDisable clears the open state and the current identifier.
 */
using UnityEngine;
using System.Collections;

public class UpgradePanelHouse : MonoBehaviour {
	
	public static UpgradePanelHouse use = null;
	[SerializeField]
	myUpgradePanel PanelBuild = null;
	public bool Show = false;
	InitializeUpgradePanel myAction = null;
	
	float rateSpeed, curRate;
	float tCorrect;
	
	public static string CurrentUniqueIdentifier = string.Empty;
	
	public void StartInit()
	{
		use = this;
	}
	
	public void StartEnablePanel(InitializeUpgradePanel myInputAction)
	{
		// The Show flag keeps a second open request from replacing the action of a window that is
		// already open.
		if(!Show)
		{
			Show = true;
			ControlWindow.ActivatedPanel(10);
			myAction = myInputAction;
			CurrentUniqueIdentifier = myInputAction.GetIdentifier;
			PanelBuild.StartEnable(myAction);
			if(myAction.GetStateAction)
				StartTimer();
			
			ControlTouch.myWindow = TypeWindowCurrent.ActiveAction;
		}
	}
	
	public void GetWorkingActionPanel()
	{
		if(StaticMethods.GetFreeMan())
		{			
			if(myAction.GetInput)
			{
				// The cost is CellCurrentLevel; a shortfall only shows a message and changes
				// nothing.
				if(myAction.CellCurrentLevel <= Player.Money)
				{
					Player.Money -= myAction.CellCurrentLevel;
					myAction.GetInput = true;
					PanelBuild.ActionButton();
					SoundManager.PlayGUI = msTrack.clickStartUpgrade;
					ControlWindow.DisablePanel(10);
				}
				else 
				{
					MessageControl.Show(MessageType.moreGold);
				}
			}
		}
		else
		{
			MessageControl.Show(LangXML.Label(343), 2.5f);
		}
	}
	
	void OnDisable()
	{
		Show = false;
		myAction = null;
		CurrentUniqueIdentifier = string.Empty;
	}
	
	public void StartTimer()
	{
		StartCoroutine(SliderTimerActivate(PanelBuild.Balance));
	}
	
	/// <summary>
	/// Uses two clocks. t fills the slider from its current value to 1 over ostatok seconds, while
	/// tCorrect runs over ostatok+1 seconds and drives the time labels and the end of the loop.
	/// Example: ostatok 10 gives a curRate of 0.1 and a rateSpeed of 1/11.
	/// </summary>
	IEnumerator SliderTimerActivate(float ostatok)
	{
		curRate = 1.0f / ostatok;
		rateSpeed = 1.0f / (ostatok + 1);
		tCorrect = 0;
		
		float current = PanelBuild.GetValueSlider;
		
		float t = 0.0f;
		// The large start value makes the first pass always update the labels.
		float lastT = 1000000;
		while(tCorrect < 1.0f)
		{
			tCorrect += Time.deltaTime*rateSpeed;
			t += Time.deltaTime*curRate;
			PanelBuild.GetValueSlider = Mathf.Lerp(current, 1, t);
			// The labels update only when the remaining time, computed as ostatok times (1 -
			// tCorrect), has dropped by at least one second since the last update.
			if((lastT - ostatok*(1-tCorrect)) >= 1.0f)
			{
				lastT = ostatok*(1-tCorrect);
				PanelBuild.CorrectTime(lastT);
			}
			// Near the end the loop is forced to finish and the slider is pinned to 1.
			if(tCorrect >= 9.9e-1)
			{
				tCorrect = 1;
				PanelBuild.GetValueSlider = 1;
			}
			yield return null;
		}
		// A short pause before closing panel 10.
		yield return new WaitForSeconds(0.1f);
		ControlWindow.DisablePanel(10);
	}
	
	#region Work Input Upgrade Panel
	/// <summary>
	/// Serialized view of the panel's labels, slider, button and stars; Balance holds the remaining
	/// time in seconds that CorrectTime formats.
	/// </summary>
	[System.Serializable]
	public class myUpgradePanel
	{
		[HideInInspector][SerializeField]private UILabel TitleWindow = null;
		[HideInInspector]
		public UILabel myTextButton = null;
		[HideInInspector]
		public UILabel myTextLevel = null;
		[HideInInspector]
		public UILabel myTextCellInfo = null;
		public float Balance = 0.0f;
		[HideInInspector][SerializeField] GameObject ButtonAction = null;
		[HideInInspector][SerializeField] TimeBuild[] myTimeCloak = null;
		[HideInInspector][SerializeField] UISlider mySliderProgress = null;
		[HideInInspector][SerializeField] UISprite myBackGroundButton = null;
		[HideInInspector][SerializeField] UILabel CellInfoLevel = null;
		[HideInInspector][SerializeField] UILabel CurLevel = null;
		[HideInInspector][SerializeField] UISprite[] myStarLevel = null;
		[HideInInspector][SerializeField] int indexTextButton = 0;
		[HideInInspector][SerializeField] int indexTextLevel  = 0;
		[HideInInspector][SerializeField] int indexTextCellInfo = 0;
		bool isLocalize = false;
		
		public void StartEnable(InitializeUpgradePanel myActionInit)
		{
			// The fixed label texts are localized once, on the first open.
			if(!isLocalize)
			{
				isLocalize = true;
				Localize();
			}
			SetTitle = myActionInit.GetTitle;
			Balance = myActionInit.GetBalance;
			NumberLevel = myActionInit.NumberLevel;
			CellUpgrade = myActionInit.CellCurrentLevel;
			EnableStateButton(myActionInit.GetInput);
			
			myTimeCloak[0].Clear();
			myTimeCloak[1].Clear();
			myTimeCloak[2].Clear();
			CorrectTime(Balance);
			// With no continuing upgrade, the slider starts at the elapsed fraction only if the
			// action is running, and otherwise at 0. Example: Balance 30 of TimeForAction 120
			// gives 0.75.
			if(myActionInit.ContinueActionUpgrade == 0)
				GetValueSlider = (myActionInit.GetStateAction) ? (1 - (Balance/myActionInit.TimeForAction)) : 0;
			else
				GetValueSlider = 1 - (Balance/myActionInit.TimeForAction);
		}
		
		public void ActionButton()
		{
			EnableStateButton(false);
		}
		
		void EnableStateButton(bool flag)
		{
			// A disabled button also loses its collider and is drawn at half alpha.
			ButtonAction.collider.enabled = flag;
			myBackGroundButton.alpha = (!flag) ? (0.5f) : (1.0f);
		}
		
		/// <summary>
		/// Splits whole seconds into hours, minutes and seconds: 3725.9 floors to 3725, giving 1, 2
		/// and 5.
		/// </summary>
		public void CorrectTime(float ostatok)
		{
			int remSeconds = Mathf.FloorToInt(ostatok);
			myTimeCloak[0].SetValue = remSeconds/3600;
			myTimeCloak[1].SetValue = (remSeconds%3600)/60;
			myTimeCloak[2].SetValue = remSeconds%60;
		}
		
		public float GetValueSlider
		{
			get
			{
				return mySliderProgress.sliderValue;
			}
			set
			{
				// Values outside 0 to 1 are ignored rather than clamped.
				if(value >= 0 && value <= 1)
					mySliderProgress.sliderValue = value;
			}
		}
		
		public string SetTitle
		{
			set
			{
				// An empty or null title falls back to a fixed placeholder text.
				TitleWindow.text = (!string.IsNullOrEmpty(value)) ? (value) : ("Постая падатка,апгрейд");
			}
		}
		
		public int NumberLevel
		{
			set
			{
				// The value is the zero-based level: the label shows value+1, the first value
				// stars are lit and the rest are dimmed. Example: value 2 with five stars shows 3,
				// with two stars lit and three dimmed.
				CurLevel.text = (value + 1).ToString();
				int count = myStarLevel.Length;
				for(int indexStar = 0; indexStar < value && indexStar < count; indexStar++)
				{
					myStarLevel[indexStar].spriteName = "Upgrade_star";
				}
				if((count - value) > 0)
					for(int indexStarColor = value; indexStarColor < count; indexStarColor++)
						myStarLevel[indexStarColor].spriteName = "Upgrade_star_na";
			}
		}
		
		public int CellUpgrade
		{
			set
			{
				CellInfoLevel.text = value.ToString();
			}
		}
		
		public bool GetCorrect
		{
			get
			{
				// Reports whether every reference is assigned and all three text indices are
				// non-zero.
				if(ButtonAction == null || myTimeCloak == null || 
					mySliderProgress == null || myBackGroundButton == null || CellInfoLevel == null ||
					CurLevel == null || myTextButton == null || myTextLevel == null ||
					myTextCellInfo == null || indexTextButton == 0 || indexTextLevel == 0 || indexTextCellInfo == 0 || 
					TitleWindow == null)
				{
					return false;
				}
				else
					return true;
			}
		}
		
		public void Localize()
		{
			myTextButton.text = LangXML.Label(indexTextButton);
			myTextLevel.text = LangXML.Label(indexTextLevel);
			myTextCellInfo.text = LangXML.Label(indexTextCellInfo);
		}
		
		[System.Serializable]
		public class TimeBuild
		{
			[SerializeField] private UILabel myTextValue = null;
			[SerializeField] private int ValueInt = 0;
			
			public void Clear()
			{
				myTextValue.text = "00";
				ValueInt = 0;
			}
			
			public int SetValue
			{
				set
				{
					// Unchanged and negative values are ignored, and single digits get a leading
					// zero, so 7 shows 07. Clear resets ValueInt along with the text, so a later 0
					// leaves the shown 00.
					if(ValueInt != value)
					{
						if(value > -1)
						{
							ValueInt = value;
							myTextValue.text = (value > 9) ? (value.ToString()) : ("0" + value.ToString());
						}
					}
				}
			}
		}
	}
	#endregion
}
