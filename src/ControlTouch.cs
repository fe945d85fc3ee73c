/*
 * Turns left mouse presses and releases into game actions. Each press is first ray-cast through
 * the GUI camera, and only when that ray hits nothing is it ray-cast into the world, where the
 * touched object kind is recorded in myType. GUI colliders are routed by name: a two-character
 * prefix is matched against the PrefixTouch strings, and a number read after the third character
 * selects the button within windows, shop, storage, mini-games and panels. A world touch acts only
 * on a release within maximumPeriodTouch seconds, after which EndedTouch clears the per-touch
 * targets. Building placement ("hand mode") spans touches: ShopTapBuyGUI or EnterModeObjects start
 * it, taps and drags move myHouseActivate, and ToStartPosHouse confirms or cancels it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlTouch : MonoBehaviour
{
	public static TypeWindowCurrent myWindow;
	public static bool MovedHouse;
	public static bool ModeHand;
	public static bool BuyMode;
	
	/// <summary>
	/// Decoded form of a collider name. For "ab_12", Prefix is "ab", and Suffix is whatever
	/// myTools.IntNoCorrect returns for "12"; the character at index 2 is skipped.
	/// </summary>
	public struct pTouch
	{
		public string Prefix;
		public int Suffix;
		
		/// <summary>
		/// Names of three characters or fewer keep the cleared state (empty Prefix, Suffix -1), so
		/// Compare then fails for every prefix.
		/// </summary>
		public void Add (string colliderName)
		{
			int j = colliderName.Length;
			Clear ();
			if (j > 3) {
				Prefix = colliderName.Substring (0, 2);
				Suffix = myTools.IntNoCorrect (colliderName.Substring (3, j - 3));
			}
		}
		
		void Clear ()
		{
			Prefix = string.Empty;
			Suffix = -1;
		}
		
		/// <summary>
		/// A match needs both the exact prefix and a suffix of 0 or more, so a name whose number
		/// part yields -1 matches nothing.
		/// </summary>
		public bool Compare (string prefix)
		{
			return Prefix.Equals (prefix) && Suffix > -1;
		}
		
	}
	
	/// <summary>
	/// Two-character prefixes set in the inspector. Each one is compared with the start of a hit
	/// GUI collider's name to pick the handler branch in InputGUIElements.
	/// </summary>
	[System.Serializable]public class PrefixWindowGame
	{
		public string CloseWindow;
		public string TaskShow;
		public string InputDownPanel;
		public string InputShop;
		public string InputTabShop;
		
		public string Training;
		
		public string UseStorage;
		public string BuyStorage;
		public string ActiveAction;
		public string ActiveGame;
		public string ActiveGameElements;
		public string Kitchen;
		
		public string ManCommands;
		public string CarCommands;
		public string SignalGun;
		
		public string InputArrow;
	}
	
	/// <summary>
	/// Ray masks for world touches: TouchInitBegun uses myBuildMask while ModeHand is set and
	/// myMask otherwise.
	/// </summary>
	private LayerMask myBuildMask			= 00524544;
	private LayerMask myMask				= 00216832;
	/// <summary>
	/// Longest press, in real-time seconds, that still counts as a tap on release.
	/// </summary>
	private float maximumPeriodTouch		= 0.3f;
			
	/// <summary>
	/// Scroll amounts passed to myDragCameraShop by the shop arrow buttons, suffix 0 and 1 of
	/// InputArrow.
	/// </summary>
	private float ArrowShopLeft				= 0.12f;
	private float ArrowShopRight			= -0.124f;
	
	/// <summary>
	/// Index of the production mini-game element being held, or -1. While it is set,
	/// GameControlDraggedObject moves currentElementsGUI to the pointer each frame.
	/// </summary>
	private int MGclickElem					= -1;
	private bool startDragMGEl;
	private bool ExitMGElements;
	private float startTimeMgEl;
	
	public static int lastTab;
	/// <summary>
	/// Per-tab shop camera positions; SetTabShop uses only the y of the chosen entry and ignores
	/// tab indices past the array's end.
	/// </summary>
	[SerializeField]private Vector2[] posTabsCamera;
	
	public	PrefixWindowGame PrefixTouch;
	
	/// <summary>
	/// Car window slider index held while the button is down, or -1. It is set from a CarCommands
	/// suffix of 10 or more.
	/// </summary>
	private int indexThumbDownWindowCar 	= -1;
	
	/// <summary>
	/// Set to 0 by the options button (down-panel suffix 16) so that the release calls
	/// Control.UpdateOptions once.
	/// </summary>
	private int indexClicklOptions			= -1;
	private bool DragMgElements;
	
	private pTouch MyInfo;
	
	private Vector3 lastMousePos			= Vector3.zero;
	private Vector3 screenGUIPoint			= Vector3.zero;
	private Vector3 currentMousePos			= Vector3.zero;
	
	private Transform currentElementsGUI;
	
	private RaycastHit outNGUI;
	
	/// <summary>
	/// Required tap count per signal gun, compared entry by entry with testLineGun in
	/// EqualsGunLine.
	/// </summary>
	private int[] ControlLineGun 			= new int[] { 2, 3, 4, 2 };
	private int[] testLineGun				= new int[4];

	/// <summary>
	/// Training id to start on the next world tap on an icon or environment object; it is reset to
	/// -1 once used.
	/// </summary>
	public static int startShowTraining 	= -1;
	
	/// <summary>
	/// Real-time deadline set on press; a release before it counts as a tap.
	/// </summary>
	private float timeLast;
	
	private CellShop myTapCellShop;
	private GameObject TouchObject;
	private myIcon tapIconGame;
	
	[SerializeField][HideInInspector]private GameObject cellRedGame;
	private bool ShowRedCell;
	
	[HideInInspector]public UIDraggableCamera myDragCameraShop;
	
	private myEnvir tapEnvir;
	private Fabric tapFabricObj;
	private myStateObjects tapStateObject;
	private myWood tapWoodTrees;
	private myFixingTent tapStateTent;
	
	
	public enum TypeEvents {
		TapHouse 		= 0,
		TapGUIGame		= 1,
		TapGUIMenu		= 2,
		None			= 3,
		TapMoveObject 	= 4,
		Envir			= 5,
		ManTap			= 6,
		Decor			= 7,
		StateObject		= 8
	}
	private TypeEvents myType 				= TypeEvents.None;
	private Touch myT;
	private Ray bufRay;
	
	private Vector3 touchIn;
	private RaycastHit outInfoHit;
	
	private int nLayer;
	
	private bool ActivateHouse;
	private myTent myHouseActivate;
	private myTent myHouse;
	
	/// <summary>
	/// Per-frame input: a press picks a GUI or world target, drags are applied every frame, and a
	/// release fires the target and resets touch state.
	/// </summary>
	private static Dictionary<string, int> fb;
	
	void Update ()
	{
		MouseTouchWindow ();
	}

	void MouseTouchWindow ()
	{
		// Presses are ignored while ControlLevel.stoppedInput is set or a mini-game is running.
		// Releases and drags are still processed, so a touch started earlier can finish.
		if (Input.GetMouseButtonDown (0) && !ControlLevel.stoppedInput && !StaticMethods.MiniGameIsOn ()) {
			myType = TypeEvents.None;
			
			if (!ControlTouchGUI (Input.mousePosition)) {
				// World targets are looked up only when the GUI ray hit nothing.
				myType = TouchInitBegun (Input.mousePosition);
				
			}
			
			// Example: a press at 10.0 s gives a deadline of 10.3 s, so a release at 10.25 s fires
			// TouchActiveControl and one at 10.4 s does not.
			timeLast = Time.realtimeSinceStartup + maximumPeriodTouch;
		}
		
		GameControlDraggedObject ();
		
		// Order on release: fire the world target, flush the car slider and options, then clear
		// everything in EndedTouch.
		if (Input.GetMouseButtonUp (0)) {
			if (Time.realtimeSinceStartup < timeLast)
				TouchActiveControl (myType);
			
			if (indexThumbDownWindowCar > -1) {
				// The slider index is written one last time before it is cleared.
				CommandCar.UpdateSellSlider = indexThumbDownWindowCar;
				indexThumbDownWindowCar = -1;
			}
			
			if (indexClicklOptions > -1) {
				Control.UpdateOptions (100);
				indexClicklOptions = -1;
			}
			
			EndedTouch ();
			
		} else {
			// Runs only on frames without a left release, so a right click never cancels a
			// purchase on the same frame as a left release.
			GetMouseOtherAction ();
		}
	}

	/// <summary>
	/// Applies the current drag once per frame. An active building takes precedence over a held
	/// mini-game element, and that takes precedence over the car slider.
	/// </summary>
	void GameControlDraggedObject ()
	{
		if (ActivateHouse) {
			currentMousePos = Input.mousePosition;
			
			if (lastMousePos != currentMousePos) {
				lastMousePos = currentMousePos;
				// The building follows the pointer only while MovedHouse is set, which a hand-mode
				// tap on it or a fresh purchase sets.
				if (MovedHouse)
					myHouseActivate.touchDragObject ();
			}
		} else if (MGclickElem > -1 && currentElementsGUI != null) {
			currentMousePos = Input.mousePosition;
			
			if (lastMousePos != currentMousePos) {
				
				lastMousePos = currentMousePos;
				screenGUIPoint = msCamera.WorldPoint (currentMousePos);
				
				currentElementsGUI.position = screenGUIPoint;
				
				
				// DragMgElements becomes true only if the pointer is still moving more than 0.3 s
				// after its first movement and no release has set ExitMGElements. EndedTouch drops
				// the element only when that flag is true; otherwise the element stays held until
				// the next tap.
				if (!DragMgElements) {
					if (!startDragMGEl) {
						startTimeMgEl = Time.time;
						startDragMGEl = true;
					}
					
					if (Time.time > startTimeMgEl + 0.3f && !ExitMGElements)
						DragMgElements = true;
				}
			}
		} else if (indexThumbDownWindowCar > -1) {
			// Keeps pushing the held slider index to the car window while the button is down.
			CommandCar.UpdateSellSlider = indexThumbDownWindowCar;
		}
	}
	
	/// <summary>
	/// Returns true when the GUI ray hits any collider, whether or not a handler reacted, so the
	/// world is then not ray-cast. If no GUI handler reacted and the shop is open, a second ray
	/// through the shop camera is tried for shop cell buttons.
	/// </summary>
	bool ControlTouchGUI (Vector2 myPos)
	{
		bufRay = msCamera.GetRay (myPos);
		bool nextTouch = false;
		bool isGUI = false;
		
		if (Physics.Raycast (bufRay, out outNGUI, 4096f)) {
			MyInfo.Add (outNGUI.collider.name);
			nextTouch = true;
			isGUI = InputGUIElements (MyInfo);
		}
		
		if (nextTouch && !isGUI && msCamera.ActiveShop) {
			
			bufRay = msCamera.GetRayShop (myPos);
			
			if (Physics.Raycast (bufRay, out outNGUI, 4096f)) {
				MyInfo.Add (outNGUI.collider.name);
				// A shop cell button is identified by its collider name, but its ControlCellShop
				// component is read from the collider's parent transform.
				if (MyInfo.Compare (PrefixTouch.InputShop)) {
					SoundManager.PlayGUI = msTrack.clickButton;
					InputShopButton (outNGUI.transform.parent);
					return true;
				}
			}
		}
		
		return nextTouch;
	}
	
	/// <summary>
	/// Dispatches a decoded GUI name through an ordered chain in which the first matching prefix
	/// wins, so CloseWindow is checked before every other prefix. Returns true when a handler
	/// consumed the touch; unmatched names, the training branch and several mini-game branches
	/// return false.
	/// </summary>
	bool InputGUIElements (pTouch infoTouch)
	{
		bool nextTouchMiniGames = true;
		
		// если сенсорная кнопка
		if (infoTouch.Compare (PrefixTouch.CloseWindow)) {
			
			// Closing panel 12 first drops any mini-game element still held, so it does not stay
			// attached to the pointer.
			if (infoTouch.Suffix == 12) {
				breakElementsProductionMiniGame ();
			}
			
			ControlWindow.DisablePanel (infoTouch.Suffix);
			nextTouchMiniGames = false;
			
			return true;
		} else if (myWindow == TypeWindowCurrent.ActiveAction && infoTouch.Compare (PrefixTouch.ActiveAction)) {
			
			switch (infoTouch.Suffix) {
			case 0 :				// действие кнопки дома
				ActionPanelHouse.use.GetWorkingActionPanel ();
				if (nextTouchMiniGames)
					SoundManager.PlayGUI = msTrack.clickButton;
				return true;
			case 1 :				// дейсвтие кнопки развития дома
				UpgradePanelHouse.use.GetWorkingActionPanel ();
				nextTouchMiniGames = false;
				return true;
			case 2 :				// действие кнопки следующего сообщения
				ControlWindow.NextMessageStore ();
				if (nextTouchMiniGames)
					SoundManager.PlayGUI = msTrack.clickButton;
				return true;
			case 3 :				// действие кнопки просмотра квестов
				InitActionHouse.use.InputButtonActionPanel ();
				// Leaves hand mode through StateModeHand, which also hides the red cells and
				// cancels house moving.
				if (StateModeHand) {
					StateModeHand = false;
				}
				if (nextTouchMiniGames)
					SoundManager.PlayGUI = msTrack.clickButton;
				return true;
			case 4 :				// действие кнопки завершения квеста
				ControlWindow.HideFinishQuest ();
				nextTouchMiniGames = false;
				return true;
			case 5 :				// действия кнопки регистарции заработка
				// Closes panel 13 before the task data is sent.
				ControlWindow.DisablePanel (13);
				ResultMinePanel.SendDataRegisterTask ();
				nextTouchMiniGames = false;
				return true;
			case 6 :
				if (nextTouchMiniGames)
					SoundManager.PlayGUI = msTrack.clickButton;
				return true;
			case 7 :
				msMap.Show = false;
				nextTouchMiniGames = false;
				return true;
			default :
				return true;
			}
		
		// если сенсорная кнопка квеста
		} else if (infoTouch.Compare (PrefixTouch.TaskShow)) {
			ControlWindow.ShowQuest (infoTouch.Suffix);
			nextTouchMiniGames = false;
			return true;
		
		// если тапнули кнопку нижней панели
		} else if (infoTouch.Compare (PrefixTouch.InputDownPanel)) {
			
			switch (infoTouch.Suffix) {
			case 0 :	// кнопка вызова окна магазина
				if (Player.LocationCurrent)
					ControlWindow.ActivatedPanel (8);
				nextTouchMiniGames = false;
				break;
			case 1 :	// кнопка перемещения внутри объекта
				if (Player.LocationCurrent) {
					SoundManager.PlayGUI = msTrack.clickPanelDownMoved;
					EnterModeObjects ();
				}
				nextTouchMiniGames = false;
				break;
			case 13 :	// кнопка информации об уровне
				LevelInfo.ShowWindow ();
				if (StateModeHand)
					ExitModeObjects ();
				nextTouchMiniGames = false;
				break;
			case 14 :	// кнопка вызова панели помощи
				ControlWindow.ActivatedPanel (18);
				if (StateModeHand)
					ExitModeObjects ();
				nextTouchMiniGames = false;
				break;
			case 15 :	// кнопка возвращения в окно выбора локации
				ControlWindow.DisablePanel (18);
				if (StateModeHand)
					ExitModeObjects ();
				nextTouchMiniGames = false;
				Control.LoadMainMenu ();
				break;
			case 16 :	// кнопка входа в опции
				indexClicklOptions = 0;
				nextTouchMiniGames = false;
				break;
			case 2 :	// кнопка показа инвентаря
				ControlWindow.StartingShowStorage ();
				nextTouchMiniGames = false;
				break;
			case 3 :	// кнопка карта
				SoundManager.PlayGUI = msTrack.winOpenMap;
				
				nextTouchMiniGames = false;
				msMap.Show = true;
				break;
			case 4 :	// кнопка комп
				ControlWindow.ActivatedPanel (15);
				nextTouchMiniGames = false;
				break;
			case 6 :
				ExitModeObjects ();
				break;
			case 5 :
				StaticMethods.DeActivatedFishing ();
				ControlWindow.StateFishingPanel = false;
				Player.CountFishCatch += FishControl.countFishCatch;
				EditorJobs.use.CorrectInstantiateObject (myGameIDs.indCountFishCatch, EditorJobs.typeCondition.CounterObject, FishControl.countFishCatch);
				FishControl.countFishCatch = 0;
				nextTouchMiniGames = false;
				break;
			default :
				// Suffixes 7 to 9 map to help arrows 0 to 2; for example, 9 gives 2.
				if (infoTouch.Suffix >= 7 && infoTouch.Suffix <= 9)
					EditorJobs.ShowHelpsArrow = infoTouch.Suffix - 7;
				else if (infoTouch.Suffix == 10) {
					EditorJobs.AcceptTrue ();
					nextTouchMiniGames = false;
				} else if (infoTouch.Suffix == 11)
					ControlWindow.StartPlayGameFish ();
				else if (infoTouch.Suffix == 12)
					ControlWindow.StartShowHelpGameFish ();
				break;
			}
			
			if (nextTouchMiniGames)
				SoundManager.PlayGUI = msTrack.clickButton;
			return true;
			
		} else if (infoTouch.Compare (PrefixTouch.UseStorage)) {
			
			myTapCellShop = null;
			// The storage item is placed like a shop purchase. myTapCellShop is cleared first so
			// that confirming the placement does not charge or count a shop cell.
			GameObject obj = ControlStorage.use.GetUseInputButton (infoTouch.Suffix, true);
			if (obj)
				ShopTapBuyGUI (obj);
			nextTouchMiniGames = false;
			return true;
			
		} else if (infoTouch.Compare (PrefixTouch.BuyStorage)) {
			
			ControlStorage.use.GetUseInputButton (infoTouch.Suffix, false);
			if (nextTouchMiniGames)
				SoundManager.PlayGUI = msTrack.clickButton;
			return true;
			
		} else if (infoTouch.Compare (PrefixTouch.Kitchen)) {
			
			if (!ControlKitchen.use.GetWorkingRecipe (infoTouch.Suffix))
				MessageControl.Show (1);
			nextTouchMiniGames = false;
			return true;
			
		} else if (infoTouch.Compare (PrefixTouch.ManCommands)) {
			CommandMan.use.GetWorkingMan (infoTouch.Suffix);
			nextTouchMiniGames = false;
			return true;
		} else if (infoTouch.Compare (PrefixTouch.CarCommands)) {
			// Suffixes of 10 and above are slider thumbs: 12 holds slider 2 until release. Lower
			// suffixes run a car command, and a failed command shows message 2.
			if (infoTouch.Suffix >= 10) {
				indexThumbDownWindowCar = infoTouch.Suffix - 10;
				return true;
			} else if (!CommandCar.use.GetWorkingCar (infoTouch.Suffix))
				MessageControl.Show (2);
			nextTouchMiniGames = false;
			return true;
		} else if (infoTouch.Compare (PrefixTouch.SignalGun)) {
			int indGun = infoTouch.Suffix;
			
			// Suffixes 0 to 3 fire signal guns; 4 and above set a balloon shot index, so suffix 5
			// gives 1.
			if (indGun < 4) {
				InputSignalRocket (indGun);
				SoundManager.PlayGUI = msTrack.ShootSignalRocket;
				nextTouchMiniGames = false;
			} else {
				CopterEvil.startShootingBaloon = indGun - 4;	
			}
			
			if (nextTouchMiniGames)
				SoundManager.PlayGUI = msTrack.clickButton;
			return true;
		
		} else if (infoTouch.Compare (PrefixTouch.InputArrow)) {
			switch (infoTouch.Suffix) {
			case 0:
				if (myDragCameraShop != null)
					myDragCameraShop.Scroll (ArrowShopLeft);
				break;
			case 1:
				if (myDragCameraShop != null)
					myDragCameraShop.Scroll (ArrowShopRight);
				break;
			case 2:
				SaleEffectsControl.use.UpIconSystem ();
				break;
			case 3:
				SaleEffectsControl.use.DownIconSystem ();
				break;
				
			case 4:
				EditorJobs.use.DownIconSystem ();
				break;
			case 5:
				EditorJobs.use.UpIconSystem ();
				break;
			case 10:
				ControlStorage.use.DownIconSystem ();
				break;
			case 11:
				ControlStorage.use.UpIconSystem ();
				break;
			case 12:
				Control.gameAwardPanel.LeftDown ();
				break;
			case 13:
				Control.gameAwardPanel.RightDown ();
				break;
			default:
				// Suffixes 6 to 9 become balloon arrows 0 to 3.
				if (infoTouch.Suffix >= 6 && infoTouch.Suffix <= 9) {
					GUIControlBaloon.InputArrow = infoTouch.Suffix - 6;
				}
				break;
			}
			
			if (nextTouchMiniGames)
				SoundManager.PlayGUI = msTrack.clickButton;
			return true;
			
		} else if (MyInfo.Compare (PrefixTouch.InputTabShop)) {
			
			// SetTabShop repeats this tab check; tapping the current tab only plays the click.
			if (lastTab != MyInfo.Suffix)
				SetTabShop (MyInfo.Suffix);
			
			if (nextTouchMiniGames)
				SoundManager.PlayGUI = msTrack.clickButton;
			return true;
			
		} else if (MyInfo.Compare (PrefixTouch.Training)) {
			
			TrainingGamePlay.InputButton (MyInfo.Suffix);
			
		} else if (GUIProductionMini.StartingMiniGame) {
			
			// ====== панель производства / игра с баннерами ====== //
			
			if (nextTouchMiniGames) {
				SoundManager.PlayGUI = msTrack.clickButton;
			}
			
			// While an element is held, any GUI tap during the mini-game drops it and clears the
			// registration, whatever was hit.
			if (MGclickElem > -1) {
				
				MGclickElem = -1;
				currentElementsGUI = null;
				DragMgElements = false;
				startDragMGEl = false;
				ExitMGElements = false;
				
				GUIProductionMini.Register = -1;
				
				return true;
			} else if (GUIProductionMini.ShowPanel && infoTouch.Compare (PrefixTouch.ActiveGameElements)) {
				
				// Picks up an element; GameControlDraggedObject moves it from the next frame on.
				MGclickElem = infoTouch.Suffix;
				currentElementsGUI = GUIProductionMini.GetElements (MGclickElem);
				
			} else if (infoTouch.Compare (PrefixTouch.ActiveGame)) {
				
				GUIProductionMini.StatePanel = true;
				return true;
			}
			
		} else if (ControlWindow.StateRadioGame && infoTouch.Compare (PrefixTouch.ActiveGame)) {
			
			SoundManager.PlayGUI			= msTrack.winOpen;
			SoundManager.offsetListener	= true;
			
			SoundManager.PlayAmbient = msTrack.MGAmbientRadio;
			StaticMethods.ActivRadioRepair ();
			
			nextTouchMiniGames = false;
			
		} else if (ControlWindow.StatePuzzleGame && infoTouch.Compare (PrefixTouch.ActiveGame)) {
			
			StaticMethods.ActivatedPuzzles ();
			
		} else if (ControlWindow.StateObeliskGame && infoTouch.Compare (PrefixTouch.ActiveGame)) {
			
			StaticMethods.ActivObelisk ();
			
		}
		
		if (nextTouchMiniGames)
			SoundManager.PlayGUI = msTrack.clickButton;
		
		return false;
	}
	
	/// <summary>
	/// Switches the shop to a tab by moving the shop camera's local Y to that tab's stored y.
	/// Nothing happens if the tab is already current or the index is at or past
	/// posTabsCamera.Length.
	/// </summary>
	public void SetTabShop (int setIndexTab)
	{
		if (lastTab != setIndexTab && setIndexTab < posTabsCamera.Length) {
			
			ControlWindow.ChangeTab (lastTab, setIndexTab);
			lastTab = setIndexTab;
			
			zxTransform.LSetY (
				msCamera.transformShop,
				posTabsCamera [setIndexTab].y
				);
			
			msCamera.StateUIShopCamera = false;
		}
	}
	
	/// <summary>
	/// Counts a tap on gun _val, checks the sequence, then spawns effect 6 + _val (gun 2 uses
	/// effect 8) 1.25 units above the man nearest to the world point under the screen centre. No
	/// effect is spawned when GetNearestManPos returns Vector3.zero.
	/// </summary>
	void InputSignalRocket (int _val)
	{
		if (_val < testLineGun.Length) {
			testLineGun [_val]++;
			
			EqualsGunLine ();
			
			Vector3 p = _MatrixCell.PosWorld (new Vector2 (
				Screen.width * 0.5f,
				Screen.height * 0.5f
			));
			Vector3 pNear = StaticMethods.GetNearestManPos (p);
			
			if (pNear != Vector3.zero) {
				pNear.y += 1.25f;
				Instantiate (
					Init.GetEffects (6 + _val),
					pNear,
					Quaternion.Euler (Random.Range (225f, 290f), 0f, 0f)
				);
			}
		}
	}
	
	/// <summary>
	/// Success needs every count to equal ControlLineGun, for example 2, 3, 4 and 2 taps. As soon
	/// as any gun passes its target, as with a third tap on gun 0, the error message is shown and
	/// all counts restart. Counts still below target cause neither.
	/// </summary>
	void EqualsGunLine ()
	{
		int len = testLineGun.Length;
		int cL = 0;
		bool err = false;
		for (int i = 0; i < len; i++) {
			if (testLineGun [i] == ControlLineGun [i]) {
				cL++;
			} else if (testLineGun [i] > ControlLineGun [i]) {
				err = true;
				break;	
			}
		}
		
		if (cL == len) {
			MessageControl.Show (LangXML.Label (350), 1.5f);
			ControlWindow.StateGunPanel = false;
			EditorJobs.use.CorrectInstantiateObject ("GunSignalTrue", EditorJobs.typeCondition.PerformAction, 1);
			
		} else if (err) {	
			MessageControl.Show (LangXML.Label (351), 2f);
			testLineGun = new int[4];
		}
	}
	
	/// <summary>
	/// Writing this turns hand mode on or off together with the red-cell overlay, the house icons
	/// and Init's moving state, and always clears MovedHouse.
	/// </summary>
	bool StateModeHand {
		get { return ModeHand;}
		set { 
			ModeHand				= value;
			ShowRedCell				= value;
			
			cellRedGame.SetActiveRecursively (value);
			
			Ut.HideIconHouse (!value);
			
			if (value) {
				Init.MovedOnClick ();	
			} else {
				Init.CancelMovedHouse ();
			}
			
			MovedHouse = false;
		}
	}
	
	void EnterModeObjects ()
	{
		StateModeHand = true;
	}
	
	/// <summary>
	/// Leaving hand mode drops the active building: a building still being bought is destroyed
	/// after 0.05 s, and an existing one goes back through the "No" path to its start position.
	/// </summary>
	void ExitModeObjects ()
	{
		StateModeHand = false;
		
		if (myHouseActivate) {
			if (BuyMode) {
				BuyMode = false;
				Destroy (myHouseActivate.gameObject, 0.05f);
				myTapCellShop = null;
			} else {
				ControlTapElementsInGame ("No");
			}
			myHouseActivate = null;
		}
		ActivateHouse = false;
	}
	
	void GetMouseOtherAction ()
	{
		// A right-button release during a purchase cancels it.
		if (BuyMode && Input.GetMouseButtonUp (1))
			ControlTapElementsInGame ("No");
	}
	
	/// <summary>
	/// A shop cell with a prefab starts placement but needs a free man, otherwise message 5 is
	/// shown. Its cell stays in myTapCellShop so ToStartPosHouse can charge it on confirm. Cells
	/// without a prefab are bought at once and the shop closes.
	/// </summary>
	void InputShopButton (Transform myTransformButton)
	{
		ControlCellShop cm = myTransformButton.GetComponent<ControlCellShop> ();
		if (cm != null) {
			myTapCellShop = cm.myCellShop;
			if (myTapCellShop.prefabCell != null) {
				if (StaticMethods.GetFreeMan ()) {
					ShopTapBuyGUI (myTapCellShop.prefabCell);
				} else {
					MessageControl.Show (5);
				}
			} else {
				
				if (myTapCellShop.TrueUse) {
					
					if (Car.enableVehicle) {
						// The vehicle's requirements are charged and its purchase registered only
						// the first time.
						if (!myTapCellShop.SetUseBuy) {
							myTapCellShop.SetUseBuy = true;
							Player.awMotorist = 1;
							
							Player.CorrectRequiredShop (myTapCellShop.myRequired);
							EditorJobs.RegisterInstanceObject ("Car_" + myTapCellShop.IndexMeshChange);
						}
						
						ControlWindow.DisablePanel (8);
						if (Init.carShop == 0) {
							
							int newInd = myTapCellShop.IndexMeshChange;
							
							// Out-of-range mesh indices fall back to 0: 3 stays 3, while 7 or -1
							// become 0. The car starts only when Init.carShop was 0.
							Init.carShop = (newInd > -1 && newInd < 6) ? newInd : 0;
							
							Car.use.StartCarMoved (-1, 0, 0, GameResources.None);
						}
					}
					
				} else {
					if (myTapCellShop != null) {
						myTapCellShop.CountBuyPrefabs++;
						Player.CorrectRequiredShop (myTapCellShop.myRequired);
					}
					
					ControlWindow.DisablePanel (8);
					
					EditorJobs.QuestProccessingSet (cm.IdQuest);
				}
				myTapCellShop = null;
			}
		}
	}
	
	void ControlTapHouse ()
	{
		{			
			if (ModeHand) {
				// Picking a different building in hand mode first returns the previous one to its
				// start position, with the sleeping places its pick-up released (as ToStartPosHouse).
				if (this.myHouse != myHouseActivate) {
					if (myHouseActivate != null) {
						myHouseActivate.touchStartPos ();
						if (!myHouseActivate.GetCreateShop)
							StaticMethods.HouseUpDownPlaceForSleep (true, myHouseActivate.pIndex, myHouseActivate.CountMansComfort);
					}
					// The newly picked building is set up for moving and becomes the active one.
					this.myHouse.touchClick ();
					
					this.myHouse.CalculateInputHouse ();
					myHouseActivate = this.myHouse;
				}
				
				// The red-cell overlay is switched on here if placement started without it.
				ActivateHouse = true;
				if (!ShowRedCell) {
					ShowRedCell = true;
					cellRedGame.SetActiveRecursively (ShowRedCell);
				}
			} else {
				// Outside hand mode a tap on a building triggers its current icon instead.
				this.myHouse.ClickCurrentIcon ();
			}
		}
	}
	
	/// <summary>
	/// This property has a side effect: reading it while buying confirms placement as soon as the
	/// new building has no red cells (RedCount is 0). TouchInitBegun reads it first, so any world
	/// tap then confirms, wherever it lands.
	/// </summary>
	bool InputBuildObject {
		get {
			
			if (ModeHand && BuyMode && myHouseActivate && myHouseActivate.RedCount == 0) {
				ControlTapElementsInGame ("Ok");
				return true;
			}
			return false;
		}
	}
	
	/// <summary>
	/// Classifies the world object under the press by its layer and stores the matching component
	/// for TouchActiveControl to use on release. Confirming a purchase here returns None, so the
	/// release does nothing more.
	/// </summary>
	TypeEvents TouchInitBegun (Vector2 inputT)
	{
		if (InputBuildObject)
			return TypeEvents.None;
		
		TypeEvents _Return = TypeEvents.None;
		
		touchIn = inputT;
		bufRay	= Camera.main.ScreenPointToRay (touchIn);
		
		// The ray reaches 150 units, and its mask depends on hand mode.
		if (Physics.Raycast (bufRay, out outInfoHit, 150.0f, (ModeHand) ? myBuildMask : myMask)) {
			
			nLayer = outInfoHit.collider.gameObject.layer;
			switch (nLayer) {
			case 8 :
				this.myHouse = outInfoHit.collider.GetComponent<myTent> ();
				if (ModeHand) {
					// In hand mode, buildings that are running an action or an upgrade cannot be
					// picked up.
					if (this.myHouse.StateAction || this.myHouse.StateUpgrade) {
						this.myHouse = null;
						return TypeEvents.None;
					}
				}
				
				_Return = TypeEvents.TapHouse;
				if (ModeHand) {
					// Marking the touch as moving keeps ActivateHouse alive through EndedTouch and
					// lets the drag follow the pointer.
					MovedHouse = true;
					
					// A second tap on the active building when it has no red cells either
					// recalculates it or, while buying, confirms the purchase; the drag then
					// stops.
					if (ActivateHouse && this.myHouse == myHouseActivate && myHouseActivate.RedCount == 0) {
						
						if (!BuyMode) {
							this.myHouse.CalculateInputHouse ();
						} else {
							_Return = TypeEvents.None;
							ControlTapElementsInGame ("Ok");
						}
						
						MovedHouse = false;
					} else if (BuyMode) {
						// While buying, taps on other buildings produce no release action.
						_Return = TypeEvents.None;
					}
					
					SoundManager.PlayGUI = msTrack.clickHouse;
				}
				break;
			case 9 :
			case 19 :
				if (Player.LocationCurrent) {
					TouchObject = outInfoHit.collider.gameObject;
					_Return = TypeEvents.TapGUIGame;
					tapIconGame = TouchObject.GetComponent<myIcon> ();
					
					if (startShowTraining > -1) {
						EditorJobs.use.StartTraining (0.5f, startShowTraining);
						startShowTraining = -1;
					}
				}
				break;
			case 10 :
				if (Player.LocationCurrent) {
					tapEnvir = outInfoHit.collider.GetComponent<myEnvir> ();
					_Return = TypeEvents.Envir;
					
					if (startShowTraining > -1) {
						EditorJobs.use.StartTraining (0.5f, startShowTraining);
						startShowTraining = -1;
					}
				}
				break;
			case 11 :
				tapFabricObj = outInfoHit.collider.GetComponent<Fabric> ();
				_Return = TypeEvents.TapMoveObject;
				break;
			case 14 :
				TouchObject = outInfoHit.collider.gameObject;
				_Return = TypeEvents.ManTap;
				break;
			case 16 :
				tapFabricObj = outInfoHit.collider.GetComponent<Fabric> ();
				_Return = TypeEvents.Decor;
				break;
			case 17 :
				tapStateObject = outInfoHit.collider.GetComponent<myStateObjects> ();
				// Trees are looked up only when there is no state object and LocationCurrent is
				// set; the tap counts only if one of the two was found.
				if (!tapStateObject && Player.LocationCurrent) {
					tapWoodTrees = outInfoHit.collider.GetComponent<myWood> ();
				}
				
				_Return = (tapStateObject != null || tapWoodTrees != null) ? TypeEvents.StateObject : TypeEvents.None;
				break;
			}
		}
		return _Return;
	}
	
	/// <summary>
	/// Drops a held mini-game element and clears its registration; it does nothing when none is
	/// held.
	/// </summary>
	void breakElementsProductionMiniGame ()
	{
		if (MGclickElem > -1) {
			ExitMGElements = true;
			MGclickElem = -1;
			DragMgElements = false;
			startDragMGEl = false;
			ExitMGElements = false;
			currentElementsGUI = null;
			GUIProductionMini.Register = -1;
		}
	}
	
	/// <summary>
	/// Runs after every release. The active building is released unless a hand-mode move is in
	/// progress, and all per-touch targets are cleared.
	/// </summary>
	void EndedTouch ()
	{
		if (!MovedHouse) {
			if (myHouseActivate != null) {
				myHouseActivate.touchReset ();
			}
			ActivateHouse = false;
		}
		
		myType = TypeEvents.None;
		
		this.myHouse = null;
		tapEnvir = null;
		tapFabricObj = null;
		tapWoodTrees = null;
		tapStateObject = null;
		tapIconGame = null;
		TouchObject = null;
		
		if (indexThumbDownWindowCar > -1)
			indexThumbDownWindowCar = -1;
		
		if (indexClicklOptions > -1)
			indexClicklOptions = -1;
		
		if (MGclickElem > -1) {
			// Blocks DragMgElements from becoming true later, so an element picked up by a plain
			// tap stays held until the next GUI tap drops it.
			ExitMGElements = true;
			
			if (DragMgElements) {
				MGclickElem = -1;
				DragMgElements = false;
				startDragMGEl = false;
				ExitMGElements = false;
				
				currentElementsGUI = null;
				GUIProductionMini.Register = -1;
			}
		}
	}
	
	/// <summary>
	/// Starts placing a purchase: closes the shop, spawns the prefab and, when it has a myTent,
	/// enters buy and hand mode with the building already active and moving.
	/// </summary>
	void ShopTapBuyGUI (GameObject prefab)
	{			
		ControlWindow.DisablePanel (8);
			
		myHouseActivate = this.myHouse = (Instantiate (prefab, ControlLevel.instTr, Quaternion.identity) as GameObject).GetComponent<myTent> ();
		if (this.myHouse != null) {
			BuyMode		= true;
			
			this.myHouse.InitStartSettings ();
			
			Init.MovedOnClick ();
			
			Ut.HideIconHouse (false);
			
			if (!ShowRedCell) {
				ShowRedCell = true;
				cellRedGame.SetActiveRecursively (ShowRedCell);
			}
			ModeHand = true;
			
			
			this.myHouse.CalculateInputHouse ();
			ActivateHouse = true;
			MovedHouse = true;
			// Gives the copy the prefab's name instead of the "(Clone)" suffix Unity adds to
			// instantiated objects.
			this.myHouse.name = prefab.name;
		}
	}
	
	/// <summary>
	/// Like ShopTapBuyGUI, but it does not set BuyMode or MovedHouse and does not call
	/// CalculateInputHouse.
	/// </summary>
	void InstantiateGameObject (GameObject prefab)
	{			
		ControlWindow.DisablePanel (8);
			
		myHouseActivate = this.myHouse = (Instantiate (prefab, ControlLevel.instTr, Quaternion.identity) as GameObject).GetComponent<myFixingTent> ();
		if (this.myHouse != null) {

			this.myHouse.InitStartSettings ();
			
			Init.MovedOnClick ();
			
			Ut.HideIconHouse (false);
			
			if (!ShowRedCell) {
				ShowRedCell = true;
				cellRedGame.SetActiveRecursively (ShowRedCell);
			}
			ModeHand = true;
			
			ActivateHouse = true;
			
			this.myHouse.name = prefab.name;
		}
	}
	
	void StartControlSessionTap (Touch myT)
	{

	}
	
	/// <summary>
	/// Fires the target chosen at press time. Each case checks its stored component, since
	/// TouchInitBegun may not have found one.
	/// </summary>
	void TouchActiveControl (TypeEvents myEv)
	{
		switch (myEv) {
		case TypeEvents.TapHouse :
			if (this.myHouse) {
				ControlTapHouse ();
			}
			break;
		case TypeEvents.Envir :
			if (tapEnvir != null) {
				tapEnvir.touchClick ();
			}
			break;
		case TypeEvents.StateObject :
			if (tapStateObject) {
				tapStateObject.touchClick ();
			} else if (tapWoodTrees) {
				tapWoodTrees.ClickCurrentIcon ();
			}
			break;
		case TypeEvents.TapMoveObject :
		case TypeEvents.Decor :
			if (tapFabricObj != null) {
				tapFabricObj.touchClick ();
			}
			break;
		case TypeEvents.TapGUIGame :
			// In hand mode, the tapped icon's name becomes a command, so icons named "Ok", "No" or
			// "ToStore" confirm, cancel or sell.
			if (tapIconGame != null && tapIconGame.OnClickIcon () && ModeHand) {
				SoundManager.PlayGUI = msTrack.clickButton;
				ControlTapElementsInGame (tapIconGame.name);
			}
			break;
		case TypeEvents.ManTap :
			TouchObject.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
	
	/// <summary>
	/// A null value is ignored, so the current overlay object is kept.
	/// </summary>
	public GameObject SetUnFreeCellCoverage { set {if (value != null) cellRedGame = value;} }
	
	/// <summary>
	/// flag true confirms and false cancels the active building. A new purchase is kept as a
	/// foundation, with its shop cell and any instant resource charged, or else destroyed. An
	/// existing building is set down at its new place or returned to its start position, and in
	/// both cases its sleeping places are restored. Hand mode and the red cells are torn down
	/// afterwards if still shown.
	/// </summary>
	void ToStartPosHouse (bool flag)
	{
		if (myHouseActivate != null) {
			
			BuyMode = false;
			
			bool getNewCreateObj = myHouseActivate.GetCreateShop;
			if (!flag) {
				if (!getNewCreateObj) {
					myHouseActivate.touchStartPos ();
				}
			} else {
				myHouseActivate.touchUpHouse ();
				StaticMethods.HouseUpDown (true, myHouseActivate.pIndex, myHouseActivate.pWidth, myHouseActivate.pHeight);
			}
			if (getNewCreateObj) {
				
				Init.CancelMovedHouse ();
				
				if (flag) {
					
					myHouseActivate.GetCreateShop	= false;
					myHouseActivate.StateFoundation	= true;
					
					if (myTapCellShop != null) {
						myTapCellShop.CountBuyPrefabs++;
						Player.CorrectRequiredShop (myTapCellShop.myRequired);
					}
					// если найден флаг ускоренной покупки
					if (ControlStorage.indexInstantResources > -1) {
						Player.AddCount (ControlStorage.indexInstantResources, -1);
						EditorJobs.RegisterInputButton ("Us_" + ControlStorage.indexInstantResources);
						ControlStorage.use.CorrectNullExtendedResources = ControlStorage.indexInstantResources;
						// The instant-resource flag is used only once.
						ControlStorage.indexInstantResources			= -1;
					}
					
					if (!myHouseActivate.StateFoundation)
						Ut.HideIconHouse (true);
					
				} else {
					Destroy (myHouseActivate.gameObject);
				}
			} else {
				StaticMethods.HouseUpDownPlaceForSleep (true, myHouseActivate.pIndex, myHouseActivate.CountMansComfort);
			}
			myHouseActivate = null;
			ActivateHouse	= false;
			MovedHouse		= false;
		}
		
		if (ShowRedCell) {
			ShowRedCell = false;
			ModeHand = false;
			Init.CancelMovedHouse ();
			cellRedGame.SetActiveRecursively (ShowRedCell);
			
			Ut.HideIconHouse (true);
		}

		myTapCellShop = null;
	}
	
	/// <summary>
	/// Commands from in-game icons and placement logic: "Ok" confirms, "No" cancels, "ToStore"
	/// sells the active building; any other name is ignored.
	/// </summary>
	void ControlTapElementsInGame (string tapName)
	{
		switch (tapName) {
		case "Ok" :
			ToStartPosHouse (true);
			break;
		case "No" :
			ToStartPosHouse (false);
			break;
		case "ToStore" :
			if (myHouseActivate) {
				ControlWindow.SaleGameObject (myHouseActivate.gameObject, myHouseActivate.Cost, myHouseActivate.AddHousingSpace);
				MovedHouse = false;
			}
			break;
		}
	}
}
