/*
 * Drives the awards window, in which twelve infoIAwards entries each track one player statistic,
 * either as a one-step award or as a counter with three star thresholds. UpdateStateAwards copies
 * the current Player counters into the entries. updateAwards pushes one new value and, when that
 * value newly earns an award or star level, plays the award effect, sound and arrow. Enabling and
 * disabling the component shows or hides listActiveObj and the current one of three pages;
 * LeftDown and RightDown cycle the pages with wrap-around.
 */
using UnityEngine;

public class iAwards : MonoBehaviour
{
	static string starOn = "Upgrade_star";
	static string starNo = "Upgrade_star_na";
	public int currentPage = 0;
	Vector3 startPosArrow = new Vector3(328, 173, -350);
	[SerializeField] infoIAwards[] myShowAwards = null;
	[SerializeField, HideInInspector] UILabel panelTitle = null;
	[SerializeField,HideInInspector] UILabel panelButton = null;
	
	bool isLocalize = false;
	
	public void UpdateStateAwards(bool isReset)
	{
		if(isReset)
			ResetPanel();
		
		// The entry order is fixed: each index maps to one Player statistic, and updateAwards
		// takes the same index.
		myShowAwards[0].SetCurrentValue = Player.CountKitchenUseRecipe;
		myShowAwards[1].SetCurrentValue = Player.CountBuilding;
		myShowAwards[2].SetCurrentValue = Player.awRescuer;
		myShowAwards[3].SetCurrentValue = Player.awTraveler;
		myShowAwards[4].SetCurrentValue = Player.CountFishCatch;
		myShowAwards[5].SetCurrentValue = Player.CountProductFromWood;
		myShowAwards[6].SetCurrentValue = Player.awMotorist;
		myShowAwards[7].SetCurrentValue = Player.awPioneer;
		myShowAwards[8].SetCurrentValue = Player.DestrBoxMine;
		myShowAwards[9].SetCurrentValue = Player.SellActionProduct;
		myShowAwards[10].SetCurrentValue = Player.awWinner;
		myShowAwards[11].SetCurrentValue = Player.awHealer;
	}
	
	public void updateAwards(int numberAwards, int Value)
	{
		if(numberAwards > -1 && numberAwards < 12)
		{
			// The effect fires only when this value turns GetAwards from false to true.
			bool isState = myShowAwards[numberAwards].GetAwards;
			myShowAwards[numberAwards].SetCurrentValue = Value;
			if(!isState)
				if(myShowAwards[numberAwards].GetAwards)
			{
				// For counters below three stars GetAwards is cleared again, so each later star
				// level can trigger the effect once more.
				myShowAwards[numberAwards].CorrectGetAwards();
				Transform instance = (Transform)Instantiate(Init.GetEffects(EffPosition.AwardParticle));
				instance.parent = Camera.main.transform;
				instance.SendMessage("StartAward", numberAwards + 7, SendMessageOptions.DontRequireReceiver);
				SoundManager.PlayGUI = msTrack.GetNewAward;
				AwardsClickControl.StartArrow(4, 7, startPosArrow);		
			}
		}
	}
	
	public void ResetPanel()
	{
		currentPage = 0;
		for(int indexReset = 0; indexReset < 12; indexReset++)
		{
			myShowAwards[indexReset].Reset();
		}
	}
	
	public void LocalizedPanel()
	{
		// The labels are localized on the first call only.
		if(!isLocalize)
		{
			isLocalize = true;
			panelTitle.text = LangXML.Label(386);
			panelButton.text = LangXML.Label(387);
			int count = myShowAwards.Length;
			for(int indexAwards = 0; indexAwards < count; indexAwards++)
			{
				myShowAwards[indexAwards].Localize();
			}
		}
	}
	
	#region Buttons and Pages
	[SerializeField] GameObject[] listActiveObj = null;
	[SerializeField,HideInInspector] ListPage[] myPageActive = null;
	public GameObject[] pageList = new GameObject[3];
	
	void OnDisable()
	{
		StateCurrentPanel = false;
	}
	
	void OnEnable()
	{
		StateCurrentPanel = true;
	}
	
	public bool StateCurrentPanel
	{
		set
		{
			ActiveObj = value;
			// Hiding uses currentPage before any change; showing refreshes the values without
			// resetting them first.
			if(!value)
				HidePage = currentPage;
			else
			{
				UpdateStateAwards(false);
				ShowPage = currentPage;
				SoundManager.PlayGUI = msTrack.winOpenAwards;
			}
		}
	}
	
	public int ShowPage
	{
		set
		{
			// Only pages 0 to 2 exist; any other value does nothing.
			if(value > -1 && value < 3)
			{
				int count = myPageActive[value].pageList.Length;
				for(int indexActive = 0; indexActive < count; indexActive++)
					myPageActive[value].pageList[indexActive].active = true;
			}
		}
	}
	
	public int HidePage
	{
		set
		{
			if(value > -1 && value < 3)
			{
				int count = myPageActive[value].pageList.Length;
				for(int indexActive = 0; indexActive < count; indexActive++)
					myPageActive[value].pageList[indexActive].active = false;
			}
		}
	}
	
	bool ActiveObj
	{
		set
		{
			int count = listActiveObj.Length;
			for(int indexActive = 0; indexActive < count; indexActive++)
				listActiveObj[indexActive].active = value;
		}
	}
	
	#region buttons
	public void LeftDown()
	{
		HidePage = currentPage;
		currentPage--;
		// Wraps from page 0 around to page 2.
		if(currentPage < 0)
			currentPage = 2;
		ShowPage = currentPage;
	}
	
	public void RightDown()
	{
		HidePage = currentPage;
		currentPage++;
		// Wraps from page 2 around to page 0.
		if(currentPage > 2)
			currentPage = 0;
		ShowPage = currentPage;
	}
	#endregion
	
	[ContextMenu("Очистить лейблы")]
	void ClearLabels()
	{
		for(int indexClear = 0; indexClear < myShowAwards.Length; indexClear++)
		{
			myShowAwards[indexClear].description.text = string.Empty;
			myShowAwards[indexClear].title.text = string.Empty;
		}
	}
	
	[System.Serializable]
	class ListPage
	{
		[HideInInspector]
		public GameObject[] pageList = null;
	}
	#endregion
	
	/// <summary>
	/// One award entry. A non-counter award has two star sprites that are toggled together; a
	/// counter award uses three sprites and valueCounter thresholds, which need at least three
	/// entries.
	/// </summary>
	[System.Serializable]
	class infoIAwards
	{
		public string strTitle = string.Empty;
		public bool theCounter = false;
		public bool GetAwards = false;
		public int indexTitlexml = 0;
		public int indexDescrpxml = 0; 
		public int[] valueCounter = null;
		[HideInInspector]
		public int currentValue = 0;
		[HideInInspector]
		public int currentLevelStar = 0;
		[HideInInspector]
		public UILabel title = null;
		[HideInInspector]
		public UILabel description = null;
		[HideInInspector]
		public UISprite[] starAwards = null;
		[HideInInspector]
		public UILabel curLabelValue = null;
		
		private infoIAwards()
		{
		}
		
		public void Reset()
		{
			// Clears progress; for counters the label shows 0 against the first threshold.
			currentValue = 0;
			currentLevelStar = 0;
			GetAwards = false;
			if(!theCounter)
			{
				starAwards[0].enabled = (false);
				starAwards[1].enabled = (false);
			}
			else
			{
				for(int starAwardsR = 0; starAwardsR < 3; starAwardsR++)
					starAwards[starAwardsR].spriteName = starNo;
				curLabelValue.text = 0 + "/" + valueCounter[0];
			}
		}
		
		public void CorrectGetAwards()
		{
			if(theCounter && (currentLevelStar < 3))
				GetAwards = false;
		}
		
		public int SetCurrentValue
		{
			set
			{
				// Values not above the stored one are ignored, so progress only goes down through
				// Reset.
				if(value > currentValue)
				{
					currentValue = value;
					if(!theCounter)
					{
						starAwards[0].enabled = true;
						starAwards[1].enabled = true;
						GetAwards = true;
					}
					else
					{
						if(currentLevelStar < 3)
						{
							int lastState = currentLevelStar;
							// Scans the remaining thresholds and keeps the highest one reached.
							// Example: thresholds 10, 50 and 100 with value 60, starting from
							// level 0, give level 2.
							for(int nextLevelStarAwards = currentLevelStar; nextLevelStarAwards < 3; nextLevelStarAwards ++)
							{
								if(currentValue >= valueCounter[nextLevelStarAwards])
									currentLevelStar = nextLevelStarAwards + 1;
							}
							// Stars up to the new level are lit, and GetAwards is set, only when
							// the level rises.
							if(currentLevelStar > lastState)
							{
								for(int onStarAward = 0; onStarAward < currentLevelStar; onStarAward++)
									starAwards[onStarAward].spriteName = starOn;
								GetAwards = true;
							}
							// Shows the next threshold, or the last one once all three are reached.
							// Example: 60 shows "60/100".
							curLabelValue.text = currentValue + "/" + valueCounter[Mathf.Min(currentLevelStar, 2)];
						}
					}
				}
			}
		}
		
		public void Localize()
		{
			title.text = LangXML.Label(indexTitlexml);
			description.text = LangXML.Label(indexDescrpxml);
		}
	}
}
