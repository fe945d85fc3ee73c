using UnityEngine;

/// <summary>
/// Управление приложением: главное меню, опции, комиксы, переход меню - локация. Sits on the
/// managers' object of the first scene with ControlLevel and Init. Start hands the cameras to
/// msCamera and opens the main menu; BtnPlay (ScrMainMenu_GUI) calls InstantLocation.
/// </summary>
public class Control : MonoBehaviour
{
	static Control use;
	
	[SerializeField] Camera gameCamera;			// главная камера игры (DragCamera)
	[SerializeField] Camera guiGameCamera;		// камера игрового GUI
	[SerializeField] UICamera guiGameInput;
	[SerializeField] Camera shopCamera;
	[SerializeField] iAwards gameAwards;		// панель наград в игре
	[SerializeField] UISlider[] gameOptions;	// опции в игре: 0 музыка, 1 звук
	
	ScrMainMenu_GUI myMenu;
	iAwards menuAwards;
	UISlider[] menuOptions = new UISlider[2];
	int stateComics;
	
	/// <summary>
	/// True while the main menu shows (no location is played).
	/// </summary>
	public static bool MainMenu = true;
	
	// Options kept for the profile-less settings: volumes in percent, full screen, own cursor.
	public static int volumeMusic = 100, volumeSound = 100;
	static bool customCursor;
	static bool hover;
	
	void Awake()
	{
		use = this;
	}
	
	void Start()
	{
		msCamera.SetGameControl = gameCamera;
		msCamera.SetGameGUI(guiGameCamera, guiGameInput);
		msCamera.SetShop = shopCamera;
		volumeMusic = PreviewLabs.PlayerPrefs.GetInt("OptionsMusic", volumeMusic);
		volumeSound = PreviewLabs.PlayerPrefs.GetInt("OptionsSound", volumeSound);
		customCursor = PreviewLabs.PlayerPrefs.GetInt("OptionsCursor", 0) == 1;
		LoadMainMenu();
	}
	
	void Update()
	{
		// Comics are switched here, outside the comics' own click handlers.
		if(stateComics == 1) {
			stateComics = 0;
			StaticMethods.ActivComics(true);
		}else if(stateComics == -1) {
			stateComics = 0;
			if(StaticValues.Comics != null) {
				Destroy(StaticValues.Comics);
				StaticValues.Comics = null;
			}
			StaticValues.ComicsOn = false;
			msCamera.StateGameGUI = true;
			SoundManager.PlayAmbient = msTrack.GameAmbient;
		}
	}
	
	/// <summary>
	/// Leaves the location (its state is saved) and shows the main menu. The menu is made once
	/// (StaticMethods.ActivMainMenu_GUI) and then only switched on.
	/// </summary>
	public static void LoadMainMenu()
	{
		if(Player.currentLocation > 0) {
			ControlWindow.CloseCurrentWindow();
			SaveLoad.AdditionalData(ModeInfo.Save, SaveLoad.DataLocation);
			ControlLevel.ClearLocation();
		}
		MainMenu = true;
		msCamera.StateGameControl = false;
		StaticMethods.ActivMainMenu_GUI();
		StaticValues.MainMenu_GUI.active = true;	// its own parts keep their state (the achievements show one page)
		use.InitMenu();
		msCamera.StateGameGUI = false;
		msCamera.StateMainMenuGUI = true;
		use.myMenu.LocalizeMainMenu();
		use.myMenu.SetDataProfieles();
		SoundManager.PlayAmbient = msTrack.None;
		SoundManager.PlayMusik = msTrack.MainMenu;
	}
	
	void InitMenu()
	{
		if(myMenu != null) { return; }
		GameObject menu = StaticValues.MainMenu_GUI;
		myMenu = menu.GetComponentsInChildren<ScrMainMenu_GUI>(true)[0];
		// The menu's own camera takes the clicks; a second camera in the menu draws its background.
		Camera back = myMenu.myCamera;
		foreach(Camera c in menu.GetComponentsInChildren<Camera>(true)) {
			if(c != myMenu.myCamera) { back = c; }
		}
		msCamera.SetMainMenuGUI(myMenu.myCamera, back, myMenu.myCamera.GetComponent<UICamera>());
		iAwards[] aw = menu.GetComponentsInChildren<iAwards>(true);
		if(aw.Length > 0) { menuAwards = aw[0]; }
		foreach(UISlider s in menu.GetComponentsInChildren<UISlider>(true)) {
			if(s.name == "Sl_Music") { menuOptions[0] = s; }
			else if(s.name == "Sl_Sound") { menuOptions[1] = s; }
		}
	}
	
	/// <summary>
	/// Starts the location the player entered last (1 on a new profile).
	/// </summary>
	public static void InstantLocation()
	{
		MainMenu = false;
		msCamera.StateMainMenuGUI = false;
		// the menu takes no clicks while a location is played
		StaticValues.MainMenu_GUI.active = false;
		msCamera.StateGameControl = true;
		msCamera.StateGameGUI = true;
		SoundManager.PlayMusik = msTrack.None;
		ControlLevel.StartLocation(Player.lastLocationInputGame);
	}
	
	/// <summary>
	/// 1 shows the last comics (end of the story), -1 closes the comics.
	/// </summary>
	public static int StateComics {
		set { use.stateComics = value; }
	}
	
	/// <summary>
	/// The options panel (menu window Options or game panel 18) opens: its sliders show the
	/// current values. Closing keeps them.
	/// </summary>
	public static bool StatePanelOptions {
		set {
			UISlider[] sl = use.CurrentOptions;
			if(value) {
				if(sl[0] != null) { sl[0].sliderValue = volumeMusic * 0.01f; }
				if(sl[1] != null) { sl[1].sliderValue = volumeSound * 0.01f; }
			}else{
				PreviewLabs.PlayerPrefs.SetInt("OptionsMusic", volumeMusic);
				PreviewLabs.PlayerPrefs.SetInt("OptionsSound", volumeSound);
				PreviewLabs.PlayerPrefs.SetInt("OptionsCursor", customCursor ? 1 : 0);
			}
		}
	}
	
	UISlider[] CurrentOptions {
		get { return MainMenu || gameOptions == null || gameOptions.Length < 2 ? menuOptions : gameOptions; }
	}
	
	/// <summary>
	/// 1 music slider, 2 sound slider, 3 full screen, 4 own cursor.
	/// </summary>
	public static int UpdateInfoOptions {
		set {
			UISlider[] sl = use.CurrentOptions;
			switch(value) {
				case 1: if(sl[0] != null) { volumeMusic = Mathf.RoundToInt(sl[0].sliderValue * 100); } break;
				case 2: if(sl[1] != null) { volumeSound = Mathf.RoundToInt(sl[1].sliderValue * 100); } break;
				case 3: Screen.fullScreen = !Screen.fullScreen; break;
				case 4: customCursor = !customCursor; break;
			}
		}
	}
	
	/// <summary>
	/// The options of the game panel after a click on it: 1..4 as UpdateInfoOptions, 100 reads both
	/// sliders.
	/// </summary>
	public static void UpdateOptions(int index)
	{
		if(index == 100) {
			UpdateInfoOptions = 1;
			UpdateInfoOptions = 2;
		}else{
			UpdateInfoOptions = index;
		}
	}
	
	/// <summary>
	/// The pointer is over a clickable icon (shown with the own cursor).
	/// </summary>
	public static bool cursorHover {
		set { hover = value; }
		get { return hover && customCursor; }
	}
	
	public static iAwards gameAwardPanel {
		get { return use.gameAwards; }
	}
	
	public static iAwards menuAwardsPanel {
		get { return use.menuAwards; }
	}
}
