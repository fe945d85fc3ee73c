using UnityEngine;
using System.Collections;

/// <summary>
/// Action window of an unfinished building, registered as panel 0. It shows the title, the food
/// for one more man, the men at work and the time left; its button sends one more man. While
/// Show is set, StartEnablePanel ignores new requests.
/// </summary>
public class ActionPanelHouse : MonoBehaviour {
	
	public static ActionPanelHouse use = null;
	[SerializeField]
	myActionPanel PanelAction = null;
	bool Show = false;
	InitializeActionPanel myAction = null;
	
	public void StartInit()
	{
		use = this;
	}
	
	public void StartEnablePanel(InitializeActionPanel myInputAction)
	{
		if(!Show)
		{
			Show = true;
			ControlWindow.ActivatedPanel(0);
			myAction = myInputAction;
			PanelAction.StartEnable(myAction);
			if(myAction.GetModeHand)
				StartCoroutine(TimerActivate());
			
			ControlTouch.myWindow = TypeWindowCurrent.ActiveAction;
		}
	}
	
	/// <summary>
	/// The button: one more man is sent if one is free; he pays the food on his way, and works
	/// slowly without it.
	/// </summary>
	public void GetWorkingActionPanel()
	{
		if(StaticMethods.GetFreeMan())
		{
			if(myAction.GetInput)
			{
				myAction.InputAction++;
				StaticMethods.StartAction(myAction, ManStatus.Build);
				PanelAction.ActionButton();
				ControlWindow.DisablePanel(0);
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
	}
	
	/// <summary>
	/// Counts the time left down while the window is open.
	/// </summary>
	IEnumerator TimerActivate()
	{
		while(myAction != null && !myAction.GetFinish)
		{
			PanelAction.CorrectTime(myAction);
			yield return null;
		}
	}
	
	[System.Serializable]
	public class myActionPanel
	{
		[HideInInspector][SerializeField] UILabel TitleWindow = null;
		[HideInInspector][SerializeField] UILabel CostFood = null;
		[HideInInspector][SerializeField] UILabel CountMan = null;
		[HideInInspector][SerializeField] GameObject ButtonAction = null;
		[HideInInspector][SerializeField] UISprite myBackGroundButton = null;
		[HideInInspector][SerializeField] UpgradePanelHouse.myUpgradePanel.TimeBuild[] myTimeCloak = null;
		[HideInInspector][SerializeField] UISlider mySliderProgress = null;
		
		public void StartEnable(InitializeActionPanel myActionInit)
		{
			TitleWindow.text = myActionInit.GetTitle;
			CostFood.text = myActionInit.CostFood.ToString();
			CountMan.text = myActionInit.CountMan.ToString();
			EnableStateButton(myActionInit.GetInput);
			for(int i = 0; i < myTimeCloak.Length; i++)
				myTimeCloak[i].Clear();
			CorrectTime(myActionInit);
		}
		
		public void ActionButton()
		{
			EnableStateButton(false);
		}
		
		void EnableStateButton(bool flag)
		{
			ButtonAction.collider.enabled = flag;
			myBackGroundButton.alpha = (!flag) ? (0.5f) : (1.0f);
		}
		
		public void CorrectTime(InitializeActionPanel myActionInit)
		{
			float ostatok = myActionInit.GetBalance;
			int remSeconds = Mathf.CeilToInt(ostatok);
			myTimeCloak[0].SetValue = remSeconds/3600;
			myTimeCloak[1].SetValue = (remSeconds%3600)/60;
			myTimeCloak[2].SetValue = remSeconds%60;
			mySliderProgress.sliderValue = 1 - (ostatok * (myActionInit.CountMan > 1 ? myActionInit.CountMan : 1))/myActionInit.TimeForAction;
		}
	}
}
