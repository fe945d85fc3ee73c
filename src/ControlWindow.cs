/*
 * Central controller for the game's UI windows. StartInit stores the singleton `use` and starts
 * each window script listed in two serialized StructSystems arrays: indexed windows and fixed
 * panels. It must run before any static member here is used. ActivatedPanel, DisablePanel and
 * CloseCurrentWindow all go through SetStatePanel, which toggles a window, applies that window's
 * side effects and picks its sound. AdditionalRunWindow moves the side panels away and pauses the
 * training panel while a large window is open. The radio, obelisk and puzzle mini-game states live
 * in StaticMethods flags and share one icon, and the fishing panel tracks bite and catch icons.
 */
using UnityEngine;
using System.Collections;

public class ControlWindow : MonoBehaviour 
{
	/// <summary>
	/// Windows addressed by the index passed to ActivatedPanel and DisablePanel; SetStatePanel
	/// gives several indices their own sounds and layout changes.
	/// </summary>
	[SerializeField]
	private StructSystems[] myWindowGameProcessing;
	
	/// <summary>
	/// Panels outside the CountPanel loops: slot 2 is the training panel hidden by
	/// AdditionalRunWindow, and slot 4 is the map background toggled by MapGUIBackGroundEnable.
	/// </summary>
	[SerializeField]
	private StructSystems[] myFixingWindowPanel;
	public GameObject PanelGunSignal;
	public GameObject PanelBaloonControl;
	public GameObject PanelFishing;
	public GameObject IconLabelRadioGame;
	public GameObject IconLabelMiniProduction;
	
	/// <summary>
	/// Button group shown through StateEvilPanel and locked for a moment by BlockedEvilButtons.
	/// </summary>
	[SerializeField] private structButtonPanel EvilGunPanel; 	
	[HideInInspector][SerializeField] private RepeatQuest QuestRepeat;
	[HideInInspector][SerializeField] private SaveLoad _SaveLoad;
	[HideInInspector][SerializeField] private UILabel[] labelFishing;
	[HideInInspector][SerializeField] private UILabel[] labelMap;
	
	/// <summary>
	/// Stays 0 until StartInit finishes, so CloseCurrentWindow and atLeastOneShow check no windows
	/// before then.
	/// </summary>
	private static int CountPanel;

	
	/// <summary>
	/// Shop tab roots; ChangeTab swaps two of them, and opening the shop activates the last used
	/// tab plus entries 2 to 4.
	/// </summary>
	[SerializeField] private GameObject[] tileShopPanel = new GameObject[3];
	
	/// <summary>
	/// Bite indicators; entries below index Skill.fishery are skipped when bites are counted or
	/// changed.
	/// </summary>
	[HideInInspector][SerializeField] private GameObject[] biteForFishing;
	/// <summary>
	/// Paired by index with iconFishCatch: slot i shows the sprite set on iconFishCatch[i].
	/// </summary>
	[HideInInspector][SerializeField] private GameObject[] iconFishGoodCatch;
	[HideInInspector][SerializeField] private UISprite[] iconFishCatch;
	[SerializeField] private Transform offsetLeftPanelQuest;
	[SerializeField] private Transform offsetRightPanelSale;
	[SerializeField] private Transform offsetHelpFish;
	[SerializeField] private Transform offsetWinShowFish;
	/// <summary>
	/// Set when a window hides a visible training panel, so closing that window can bring the panel
	/// back with TrainingGamePlay.LastShow.
	/// </summary>
	private bool restartTrainingPanel;
	/// <summary>
	/// Labels are filled from LangXML only on the first show, and this flag records that.
	/// </summary>
	private bool isLocalizeFishingHelp;
	private static bool stateFishingPlay;
	private static bool stateMapsPanel;
	
	
	private static bool isLocalizeMap;
	/// <summary>
	/// Static members dereference this, so calling them before StartInit throws
	/// NullReferenceException.
	/// </summary>
	public static ControlWindow use = null;

	[HideInInspector][SerializeField] private GameObject FonShop;
	
	public static bool ShowStory = false;
	
	/// <summary>
	/// Each slot is cast with `as` to the type expected at that index. A wrong component gives null
	/// and its StartInit call throws, so the inspector order of both arrays must match these casts.
	/// </summary>
	public void  StartInit() 
	{
		use = this;
		this._SaveLoad.StartInit();
		this.GetActionPanel.StartInit();
		(this.myWindowGameProcessing[1].myScript as CommandMan).StartInit();
		this.GetStoreWindow.StartInit();
		(this.myWindowGameProcessing[3].myScript as CommandCar).StartInit();
		(this.myWindowGameProcessing[6].myScript as ControlKitchen).StartInit();
		(this.myWindowGameProcessing[7].myScript as ControlStorage).StartInit();
		(this.myWindowGameProcessing[8].myScript as ControlShop).StartInit();
		(this.myWindowGameProcessing[9].myScript as InitActionHouse).StartInit();
		(this.myWindowGameProcessing[10].myScript as UpgradePanelHouse).StartInit();
		(this.myWindowGameProcessing[11].myScript as InformationActionPanel).StartInit();
		(this.myWindowGameProcessing[12].myScript as GUIProductionMini).StartInit();
		(this.myWindowGameProcessing[(int)WindowType.resultMine].myScript as ResultMinePanel).StartInit();
		(this.myWindowGameProcessing[14].myScript as SubInformation).StartInit();
		(this.myWindowGameProcessing[16].myScript as Skill).StartInit();
		(this.myWindowGameProcessing[17].myScript as LevelInfo).StartInit();
		
		(this.myFixingWindowPanel[0].myScript as PanelResourcGUI).StartInit();
		(this.myFixingWindowPanel[1].myScript as GUIControlBaloon).StartInit();
		(this.myFixingWindowPanel[2].myScript as TrainingGamePlay).StartInit();
		(this.myFixingWindowPanel[3].myScript as msMap).StartInit();
		
		
		
		QuestRepeat.StartInit();
		// Set last, so the window loops only cover windows that were started above.
		ControlWindow.CountPanel = this.myWindowGameProcessing.Length;
	}
	
	/// <summary>
	/// Setting true re-enables every button at full alpha before the parent is shown (see
	/// structButtonPanel.State).
	/// </summary>
	public static bool StateEvilPanel {
		get {
			return use.EvilGunPanel.State;			
		}
		set {
			use.EvilGunPanel.State = value;			
		}
	}
	
	public static void HideIconProductionMiniGame() {
		// Hides the icon only when the last location is above 1 and the icon is active.
		if (Player.lastLocationInputGame > 1 && use.IconLabelMiniProduction.active) {
			use.IconLabelMiniProduction.active = false;
		}
	}
	
	/// <summary>
	/// Each location clears only its own panels. For locations 2 and 3 the icon and StaticMethods
	/// flags are cleared directly instead of through the State setters, so the close sound, ambient
	/// reset and RegisterPerformAction are not run.
	/// </summary>
	public static void HideAdditionalPanel() {
		if(Player.lastLocationInputGame == 1) {
            if(StateGunPanel) { StateGunPanel = false; }
            if(StateBaloonPanel) { StateBaloonPanel = false; }
        }else if(Player.lastLocationInputGame == 2) {
			if(StateRadioGame) { 
				use.IconLabelRadioGame.active = false;
				StaticMethods.startingRepairRadio = false;
			}
		}else if(Player.lastLocationInputGame == 3) {
			if(StateObeliskGame) { 
				use.IconLabelRadioGame.active = false;
				StaticMethods.startingObeliskMG = false;
			}
			if(StatePuzzleGame) { 
				use.IconLabelRadioGame.active = false;
				StaticMethods.startingPuzzleMG = false;
			}
		}else if(Player.lastLocationInputGame == 4) {
			if(StateEvilPanel) { StateEvilPanel = false; }
			 
		}
		
	}
	
	
	public static void BlockedEvilButtons()
	{
		// The coroutine runs on the singleton, so Unity stops it if that object is disabled or
		// destroyed.
		use.StartCoroutine(ControlWindow.stateEvilButtons());
	}
	
	/// <summary>
	/// Buttons stay locked for 1.5 s. StateButtons only loops over countButtons, which is set when State is
	/// switched on.
	/// </summary>
	private static IEnumerator stateEvilButtons()
	{
		use.EvilGunPanel.StateButtons = false;
		yield return new WaitForSeconds(1.5f);
		use.EvilGunPanel.StateButtons = true;
	}
	
	public static bool StateObeliskGame {
		get {
			return use._stateObeliskGame;
		}
		set {
			use._stateObeliskGame = value;
		}
	}
	
	/// <summary>
	/// The state lives in StaticMethods.startingObeliskMG and the shared icon follows it. Inside
	/// the close branch value is false, so the ternaries always give winClose, GameAmbient and
	/// false.
	/// </summary>
	private bool _stateObeliskGame {
	get {
			return StaticMethods.startingObeliskMG;
		}
		set {
			IconLabelRadioGame.active = value;
			StaticMethods.startingObeliskMG = value;
			if(!value) {
				EditorJobs.RegisterPerformAction("ObeliskMG");
				SoundManager.PlayGUI = value ? msTrack.clickButton : msTrack.winClose;
				SoundManager.PlayAmbient = value ? msTrack.MGAmbientObelisk : msTrack.GameAmbient;
				SoundManager.offsetListener = value;
			}
		}
	}
	
	public static bool StatePuzzleGame {
		get {
			return use._statePuzzleGame;
		}
		set {
			use._statePuzzleGame = value;
		}
	}
	
	/// <summary>
	/// Same pattern as the obelisk state, backed by StaticMethods.startingPuzzleMG and registering
	/// "PuzzleMG" on close.
	/// </summary>
	private bool _statePuzzleGame {
	get {
			return StaticMethods.startingPuzzleMG;
		}
		set {
			IconLabelRadioGame.active = value;
			StaticMethods.startingPuzzleMG = value;
			if(!value) {
				EditorJobs.RegisterPerformAction("PuzzleMG");
				SoundManager.PlayGUI = value ? msTrack.clickButton : msTrack.winClose;
				SoundManager.PlayAmbient = value ? msTrack.MGAmbientPuzzle : msTrack.GameAmbient;
				SoundManager.offsetListener = value;
			}
		}
	}
	
	public static bool StateRadioGame {
		get {
			return use._stateRadioGame;
		}
		set {
			use._stateRadioGame = value;
		}
	}
	
	
	/// <summary>
	/// Closing also sends StateIconQuest(true) to the object named by myGameIDs.FindObjectGame[6];
	/// if that object is absent, Find returns null and nothing is sent.
	/// </summary>
	private bool _stateRadioGame {
	get {
			return StaticMethods.startingRepairRadio;
		}	
		set {
			IconLabelRadioGame.active = value;
			StaticMethods.startingRepairRadio = value;
			if(!value) {
				EditorJobs.RegisterPerformAction("RadioMG");
				SoundManager.PlayGUI = msTrack.winClose;
				SoundManager.offsetListener = false;
				SoundManager.PlayAmbient = msTrack.GameAmbient;
				GameObject mGuid = GameObject.Find(myGameIDs.FindObjectGame[6]);
				if (mGuid) { mGuid.SendMessage("StateIconQuest",true,SendMessageOptions.DontRequireReceiver); }				
			}
		}
	}
	
	public static void ActivatedPanel(int indexPanel)
	{
		use.SetStatePanel(indexPanel, true);
	}
	
	public static void DisablePanel(int indexPanel)
	{
		// Clearing ControlTouch.myWindow after every close means touch input is no longer routed
		// to a window.
		use.SetStatePanel(indexPanel,false);
		ControlTouch.myWindow = TypeWindowCurrent.None;
	}
	
	/// <summary>
	/// Waits 45 seconds before showing the text through MessageControl.
	/// </summary>
	private IEnumerator ShowDelayMessage(string Text) {
		 yield return new WaitForSeconds(45);
		MessageControl.Show(Text, 3.00f);
	}
	
	/// <summary>
	/// Index 12 is not toggled here: it only closes through GUIProductionMini.StatePanel, and
	/// opening it changes no panel. Closing always plays winClose. Opening plays winOpen unless a
	/// case cleared soundSet; for example, index 4 plays winOpenQuest and skips winOpen.
	/// </summary>
	private void SetStatePanel(int index, bool flag)
	{
		bool soundSet = true;
		if(index != 12) {
			myWindowGameProcessing[index].Actived = flag;
			switch(index) {
				case 4://QuestPanel
					if (flag) { 
						SoundManager.PlayGUI = msTrack.winOpenQuest;
						soundSet = false;
					} 
					AdditionalRunWindow(flag);
					break;
				// soundSet is cleared without any sound being set, so opening index 15 makes no
				// GUI sound.
				case 15: AdditionalRunWindow(flag); soundSet = false; break;
				case 17: AdditionalRunWindow(flag); break;
				case 6:
					AdditionalRunWindow(flag);
					if (flag) { 
						SoundManager.PlayGUI = msTrack.winOpenKitchen;
						soundSet = false;
					} 
					break;
				case 16://Выход с навыков
					AdditionalRunWindow(flag); 
					if(!flag) {
						// Closing skills below level 4 brings back a tutorial arrow, and a story
						// with a deferred index of 0 or more is shown.
						if(Player.Level < 4) { TrainingGamePlay.ArrowStart(ArrowHelpsQuest.typeMoved.DownToUp,new Vector3(130,780,-350),10); }
						if (InitStore.defferedStory > -1) { InitStore.use.StartingShow(InitStore.defferedStory); }
					}
				break;
				case 7: 
					AdditionalRunWindow(flag);
					// Only while the player is below level 5 and the replenishmentFood quest is in
					// progress. A zero position means no target was found, so no arrow is placed;
					// otherwise the arrow is offset by (112,37).
					if(flag && Player.Level < 5 &&
						EditorJobs.idProcessing(IdentifierQuest.replenishmentFood)){
							Vector3 posArrow = ControlStorage.LocalGUIPosition(17);
							if(posArrow != Vector3.zero) {
								EditorJobs.use.InstArrowGUI(0, (posArrow + new Vector3(112,37,0)),true, 10, true);
							}
					}
					if (flag)
					{
						SoundManager.PlayGUI = msTrack.winOpenStorage;
						soundSet = false;
					}
					break;
				case 8: 
					// Opening reactivates the last used tab and entries 2 to 4; closing
					// deactivates only entry 4 and its children.
					if(flag){
						tileShopPanel[ControlTouch.lastTab].SetActiveRecursively(true);
						tileShopPanel[2].active = true;
						tileShopPanel[3].active = true;
						tileShopPanel[4].active = true;
					}else{
						tileShopPanel[4].SetActiveRecursively(false);
					}
				
					if (flag) { 
						SoundManager.PlayGUI = msTrack.winOpenShop;
						soundSet = false;
					} 
					AdditionalRunWindow(flag);
					FonShop.SetActiveRecursively(flag);
					break;
				case 10: if(flag) { SoundManager.PlayGUI = msTrack.winOpenUpgrade; soundSet = false; } break;
				case 3: if(flag) { SoundManager.PlayGUI = msTrack.winOpenCar; soundSet = false; } break;
				case 1: if(flag) { SoundManager.PlayGUI = msTrack.winOpenWood; soundSet = false; } break;
				case 18: Control.StatePanelOptions =  flag; break;
				default: break;
			}
		}else{
			if(!flag) { GUIProductionMini.StatePanel = false; }
		}
		// Runs for every index, including 12, so camera dragging follows the last opened or closed
		// window.
		DragCamera.ShowWindow = flag;
		
		if (!flag) {
			SoundManager.PlayGUI = msTrack.winClose;
		}else if(soundSet){
			SoundManager.PlayGUI = msTrack.winOpen;
		}
	}
	
	/// <summary>
	/// The new tab is activated before the old one is turned off, so when lastTab equals newTab
	/// that tab ends up inactive.
	/// </summary>
	public static void ChangeTab(int lastTab,int newTab)
	{
		use.tileShopPanel[newTab].SetActiveRecursively(true);
		use.tileShopPanel[lastTab].SetActiveRecursively(false);	
	}
	
	/// <summary>
	/// Opening pushes the quest panel to local x -500 and the sale panel to +500; closing returns
	/// both to 0. Calls are not counted, so one close after two opens restores the layout while the
	/// other window is still open.
	/// </summary>
	private void AdditionalRunWindow(bool stateWindow)
	{
		if(stateWindow)
		{
			if(TrainingGamePlay.Show) { 
				myFixingWindowPanel[2].Actived  = false;
				restartTrainingPanel = true;
			}
			zxTransform.LSetX(offsetLeftPanelQuest,-500);
			zxTransform.LSetX(offsetRightPanelSale,500);
		}else if(!stateWindow){
			if(restartTrainingPanel) {
				restartTrainingPanel = false;
				TrainingGamePlay.LastShow();
			}
			zxTransform.LSetX(offsetLeftPanelQuest,0);
			zxTransform.LSetX(offsetRightPanelSale,0);
		}
	}
	
	public static void MessageToCell(string nameFunction, int indexParent)
	{
		// Broadcasts to the window's parent and all of its children; a missing receiver raises no
		// error.
		use.myWindowGameProcessing[indexParent].myParent.BroadcastMessage(nameFunction,SendMessageOptions.DontRequireReceiver);	
	}
	
	
    public static void CloseCurrentWindow()
    {
		// Each open window goes through DisablePanel, so each one plays its close sound and resets
		// ControlTouch.myWindow.
		for(int i=0;i<CountPanel;i++)
		{
			if(use.GetStatePanel(i)) { DisablePanel(i); }
        }
		
		if(MapGUIBackGroundEnable) { msMap.Show = false; }
    }
	
	private bool GetStatePanel(int index)
	{
		return myWindowGameProcessing[index].Actived;
	}
	
	/// <summary>
	/// Returns true at the first open window among the given indices; with no arguments it returns
	/// false.
	/// </summary>
	public static bool atLeastOneActive(params int[] stateControl)
	{
		for(int i=0, ln = stateControl.Length;i<ln;i++) {	
			if(use.myWindowGameProcessing[stateControl[i]].Actived) {return true;}
		}
		return false;
	}
	
	public static void HideCurrentTraining()
	{
		// Unlike AdditionalRunWindow, this does not set restartTrainingPanel, so the panel is not
		// restored later.
		if(TrainingGamePlay.Show) { use.myFixingWindowPanel[2].Actived = false; }
	}
	
	public static void StartingShowStore(int indexStore)
	{
		// A negative index is ignored.
		if(indexStore > -1) { InitStore.use.StartingShow(indexStore); }
	}
    
    /// <summary>
    /// These methods hand off to the static `use` instance of each window script.
    /// </summary>
    public static void StartingShowStorage()
    {
     ControlStorage.use.StartEnablePanel();   
    }
    
    public static void StartingShowKitchen()
    {
     ControlKitchen.use.StartEnablePanel();       
    }

    public static void StartingShowCommandCar(IconOnDrive myIconRun)
    {
          CommandCar.use.StartEnableCar(myIconRun);
    }

    public static void StartingShowCommandMans(ScrMan curMan)
    {
         CommandMan.use.StartEnableMan(curMan);
    }

    public static void StartingShowAction(InitializeActionPanel myInputAction)
    {
     ActionPanelHouse.use.StartEnablePanel(myInputAction);   
    }
    
    public static void StartingShowUpgrade(InitializeUpgradePanel myInitUpgrade)
    {
     UpgradePanelHouse.use.StartEnablePanel(myInitUpgrade);   
    }

    /// <summary>
    /// Both calls use InitActionHouse: a mine visit passes 1 and the mine name, and a sale passes 0
    /// with the object, price and housing flag.
    /// </summary>
    public static void GoToMine(string nameMine)
    {
        InitActionHouse.use.StartEnablePanel(1, nameMine);
    }

    
    public static void SaleGameObject(GameObject obj,int Price, bool depriveHousing)
    {
        InitActionHouse.use.StartEnablePanel(0, obj, Price, depriveHousing);
    }
	
	public static void EnableInformation(InitializeInformationPanel myInfo)
	{
		InformationActionPanel.use.StartEnablePanel(myInfo);
	}
	
	public static void DisableInformation()
	{
		// Closes only when the panel reports it is shown.
		if(InformationActionPanel.Show) { InformationActionPanel.use.DisablePanel(); }
	}
	
	public static void EnableSubInformation(InitializeSubInformation myInfo)
	{
		SubInformation.use.StartEnablePanel(myInfo);	
	}
	
	public static void DisableSubInformation()
	{
		if(SubInformation.Show) { SubInformation.use.DisablePanel(); }
	}
	
	
	public static void ShowQuest(int indexPanel)
	{
		EditorJobs.use.ShowWindowTask(indexPanel);
	}
	
	public static void HideFinishQuest()
	{
		EditorJobs.use.AcceptFinishQuest();
	}
    
    
	/// <summary>
	/// Sets Actived directly across the whole array, so no sounds, side panel moves, DragCamera or
	/// ControlTouch updates happen, unlike CloseCurrentWindow.
	/// </summary>
	public void DeactiveAllWindows()
	{
		for (int i = 0, n = this.myWindowGameProcessing.Length; i < n; i++)
		{
			this.myWindowGameProcessing[i].Actived = false;
		}
		
		if(stateMapsPanel) { msMap.Show = false; }
    }
	
	
	
	public static void StartPlayGameFish()
	{
		use.stateHelpFishingPanel = false;
	}
	
	public static void StartShowHelpGameFish()
	{
		use.stateHelpFishingPanel = true;
	}
	
	/// <summary>
	/// Write-only. It swaps the help and catch panels by moving them between local y 0 and -1500.
	/// The fish camera is off while help shows and back on when play starts.
	/// </summary>
	private bool stateHelpFishingPanel {
	set {
		if(value) {
			FishControl.StateFishCamera = false;
			if(!isLocalizeFishingHelp) {
				isLocalizeFishingHelp = true;
				labelFishing[0].text = LangXML.Label(233);
				labelFishing[1].text = LangXML.Label(456);
				labelFishing[2].text = LangXML.Label(457);
				labelFishing[3].text = LangXML.Label(458);	
				labelFishing[4].text = LangXML.Label(201);	
				labelFishing[5].text = LangXML.Label(203);	
				labelFishing[6].text = LangXML.Label(204);	
				labelFishing[7].text = LangXML.Label(170);
			}
			zxTransform.LSetY(offsetWinShowFish, -1500); 
			zxTransform.LSetY(offsetHelpFish, 0);
		}else{
			zxTransform.LSetY(offsetWinShowFish, 0);
			zxTransform.LSetY(offsetHelpFish, -1500);
			FishControl.StateFishCamera = true;
		}
	}
}
	
	
	/// <summary>
	/// On open, every catch icon is hidden, and help appears only when Player.CountFishCatch is 0.
	/// The FishingWindow sound plays on both open and close.
	/// </summary>
	public static bool StateFishingPanel { 
		get { return stateFishingPlay; }
		set { stateFishingPlay = value;
			DragCamera.ShowWindow = value;
			
			
			use.PanelFishing.SetActiveRecursively(value);
			
			// With fishery at 1 the first bite indicator is hidden, matching the counters that
			// start at index Skill.fishery.
			if(Skill.fishery == 1) { use.biteForFishing[0].active = false; }

			if(value) { 
				use.StateGroupIconFish(false);
				
				if(Player.CountFishCatch == 0) { use.stateHelpFishingPanel = true; }else { use.stateHelpFishingPanel = false; }
				
				SoundManager.PlayAmbient = msTrack.Fishing;
			}else{
				SoundManager.PlayAmbient = msTrack.GameAmbient;
			}
			SoundManager.PlayGUI = msTrack.FishingWindow;
			
			use.AdditionalRunWindow(value);
		}
	}
	
	public static bool StateBaloonPanel { 
	get {
			return use.PanelBaloonControl.active;
		}
		set {
			use.PanelBaloonControl.SetActiveRecursively(value);
		}
	}
	
	
	public static bool StateGunPanel { 
	get {
			return use.PanelGunSignal.active;
		}
		set {
			use.PanelGunSignal.SetActiveRecursively(value);
		}
	}
	
	/// <summary>
	/// Closing plays winClose first. The map labels are localized only on the first open. Layout,
	/// camera, touch routing and ambient sound all follow the same value.
	/// </summary>
	public static bool MapGUIBackGroundEnable{
		
		get {
			return stateMapsPanel;
		}
		
		set {
			if(!value) { SoundManager.PlayGUI = msTrack.winClose; }
				use.myFixingWindowPanel[4].Actived = value;
				if(value && !isLocalizeMap) {
				isLocalizeMap = true;
				use.labelMap[0].text = LangXML.Label(466);
				use.labelMap[1].text = LangXML.Label(170);
			}
			
			stateMapsPanel = value;
			DragCamera.ShowWindow = value;
			// ActiveAction while the map shows, so its close button (ActiveAction 7) is taken; None once it closes.
			ControlTouch.myWindow = value ? TypeWindowCurrent.ActiveAction : TypeWindowCurrent.None;
			
			use.AdditionalRunWindow(value);
			
			SoundManager.PlayAmbient = value ? msTrack.Map : msTrack.GameAmbient;
		}
	}
	
	public static bool NextStateBite{
		set {
			use._nextStateFishBite = value;
		}
	}
	
	public static GameResources SetNextFish {
		set {
			// The enum's name is used as the sprite name, and one unit of that resource is added
			// to storage.
			use._SetNextFish = value.ToString();
			ControlStorage.AddResources(value,1);
		}
	}
	
	/// <summary>
	/// Fills the first inactive catch slot; when all slots are active the fish is not shown.
	/// </summary>
	private string _SetNextFish {
		set {
			for(int i =0, ln = this.iconFishGoodCatch.Length; i< ln;i++) {
				if(!iconFishGoodCatch[i].active) {
					iconFishCatch[i].spriteName = value;
					iconFishGoodCatch[i].active = true;
					i = ln;
					break;
				}
			}
		}
	}
	
	public static int CountBite {
		get {
			return use._getActiveFishBite;
		}
	}
	
	/// <summary>
	/// False scans upward from Skill.fishery and turns off the first active indicator. True scans
	/// downward from ln-1-fishery and turns on the first inactive one. For example, with 5
	/// indicators and fishery 0 all on, false turns index 0 off.
	/// </summary>
	private bool _nextStateFishBite {
	set {
		for(int i =Skill.fishery, ln = this.biteForFishing.Length; i< ln;i++) {
				if(biteForFishing[!value ? i :  ln - i - 1].active != value) {
					biteForFishing[!value ? i : ln - i - 1].active  = value;
					break;
				}
			}
		}
	}	
	
	private void StateGroupIconFish(bool state, int count)
	{
		for(int i = 0;i < count; i++) {
			this.iconFishGoodCatch[i].active = state;	
		}
	}
	
	
	private void StateGroupIconFish(bool state)
	{
		for(int i = 0, ln = iconFishGoodCatch.Length; i< ln;i++) {
			iconFishGoodCatch[i].active = state;
		}
	}
	
	
	/// <summary>
	/// Counts from the first active index to the end, assuming active indicators are contiguous.
	/// For example, with 5 indicators where index 0 is off and 1 to 4 are on, i=1 gives 5-1=4; none
	/// active gives 0.
	/// </summary>
	private int _getActiveFishBite {
		get { 
		for(int i = Skill.fishery, ln = this.biteForFishing.Length; i< ln;i++) {
				if(biteForFishing[i].active) {
					return ln - i;
				}
			}
			return 0;
		}
	}
	
	
	/// <summary>
	/// The fishing and map states are checked first, then each window within CountPanel.
	/// </summary>
	public bool atLeastOneShow {
		get {
			if(stateFishingPlay || stateMapsPanel) { return true; }
				for(int i=0;i<CountPanel;i++)
				{
					
					if(this.GetStatePanel(i)) { return true; }
				}
			return false;
		}
	}
	
	public ActionPanelHouse GetActionPanel {
		get { return this.myWindowGameProcessing[0].myScript as ActionPanelHouse; }
	}
	
	public InitStore GetStoreWindow {
		// The slot is chosen by WindowType.story rather than a fixed number.
		get { return this.myWindowGameProcessing[(int)WindowType.story].myScript as InitStore; }
	}

    
    
    public static void NextMessageStore()
    {
        use.GetStoreWindow.Next();
    }
    
    /// <summary>
    /// myCol and myIcon are paired by index, so myIcon must be at least as long as myCol. countButtons
    /// stays 0 until State is set true, and StateButtons does nothing before that.
    /// </summary>
    [System.Serializable]
    private class structButtonPanel{
        public Collider[] myCol;
		public UISprite[] myIcon;
		public GameObject parent;
		private int countButtons;
		public structButtonPanel(){}
		public bool StateButtons
		{
			set {
			for(int i=0;i<countButtons;i++)
			{
				myCol[i].enabled = value;
				myIcon[i].alpha = value ? 1 : 0.5f;
			}
		  }
		}
		
		public bool State
		{
			get {
			return parent.active;
		}
		set {
		 if(value) {
			// The count is taken from myCol each time the panel is shown, so later StateButtons
			// calls cover every collider.
			countButtons = myCol.Length;
			for(int i=0;i<countButtons;i++)
			{
				myCol[i].enabled = true;
				myIcon[i].alpha = 1f;
			}
		 }
		 // Recursive activation also hides or shows every button under the parent.
		 parent.SetActiveRecursively(value);
		}
	  }
  }
    
    [System.Serializable]
    private class StructSystems{
        [SerializeField]
        private string nameWindow;
        public MonoBehaviour myScript;
        public GameObject myParent;
		
		public StructSystems(){}
			
		/// <summary>
		/// With no parent assigned, the window reads as closed and setting it does nothing.
		/// </summary>
		public bool Actived
			{
				get {
					if(this.myParent != null) { return this.myParent.active; }
					return false;
				}
				set {
				if(this.myParent) { this.myParent.SetActiveRecursively(value); }
				}
			}
    }
}
