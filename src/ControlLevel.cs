using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Управление локацией: запуск и очистка локации, жители, камера, машина. StartLocation starts a
/// location: windows and grid (once), the occupied cells and the walk grid of the location, the
/// camera, the car, the saved objects and the villagers that Player counts.
/// </summary>
public class ControlLevel : MonoBehaviour
{
	static ControlLevel use;
	
	// Разделители строк сохранения: lW after the cell index, tW between fields, qW between the
	// values of a list (shop, kitchen), nW a line break (cell-map file).
	public const string lW = "|";
	public const string tW = "-";
	public const string qW = ",";
	public const string nW = "\n";
	
	[SerializeField] ControlWindow myWindows;
	[SerializeField] _MatrixCell myMatrix;
	[SerializeField] Transform gameCamera;
	[SerializeField] Vector3[] startCamera = new Vector3[4];	// позиция камеры на локации 1..4
	[SerializeField] Car[] locationCar = new Car[4];			// машина локации (или нет)
	[SerializeField] int[] carCell = new int[4];				// клетка машины
	[SerializeField] int startCountMan = 3;					// жители новой игры
	[SerializeField] Vector3 instantPos = new Vector3(0, -100, 0);
	
	bool startInit;
	static List<myTent> listTents = new List<myTent>();
	static bool allClick;
	
	/// <summary>
	/// Time (real) at which the current location was started.
	/// </summary>
	public static float TimeStartGameLocation;
	
	void Awake()
	{
		use = this;
	}
	
	public static void StartLocation(int number)
	{
		use._StartLocation(number);
	}
	
	void _StartLocation(int number)
	{
		TimeStartGameLocation = Time.realtimeSinceStartup;
		if(!startInit) {
			startInit = true;
			myWindows.StartInit();
			myMatrix.StartInit();
		}
		myWindows.DeactiveAllWindows();
		Player.currentLocation = number;
		Player.lastLocationInputGame = number;
		Init.use.StateDataPrefabsOptimization(number, true);
		// Occupied cells of the location, then the walk grid (MyMatrix.LoadLevelValues).
		_MatrixCell.SetLocationData = number;
		
		gameCamera.position = startCamera[number - 1];
		DragCamera.CorrectPosDargCamera();
		
		if(locationCar[number - 1] != null) {
			locationCar[number - 1].InitStartSettings(carCell[number - 1]);
		}
		SaveLoad.AdditionalData(ModeInfo.Load, SaveLoad.DataLocation);
		// A new game starts with its villagers and the houses for them, and its intro, the first comics.
		if(Player.CountManGame == 0) {
			Player.CountManGame = startCountMan;
			Player.HousingSpace = startCountMan;
			StaticMethods.ActivComics(false);
		}
		for(int i = 0; i < Player.CountManGame; i++) {
			StaticMethods.AddMan(MyMatrix.GetFreePosition());
		}
		Player.UpdateShowAll();
		StaticMethods.SetCountFreeMan();
		SoundManager.PlayAmbient = msTrack.GameAmbient;
		// the quests' icons, and the games that the accepted quests still wait for
		EditorJobs.StartLocation();
	}
	
	/// <summary>
	/// Removes the villagers and the objects placed from InfoPrefabs (they are saved and come back
	/// with the next start), and hides the panels of the location left.
	/// </summary>
	public static void ClearLocation()
	{
		StaticMethods.ClearLocation();
		HashSet<string> names = new HashSet<string>();
		foreach(InfoPrefabs.myInstantingPrefabs l in InfoPrefabs.use.ListInstant) {
			foreach(InfoPrefabs.InfoObject o in l.ListPrefabs) {
				if(o.prefab != null) { names.Add(o.prefab.name); }
			}
		}
		foreach(Object o in Object.FindObjectsOfType(typeof(Fabric))) {
			Fabric f = o as Fabric;
			if(names.Contains(SaveLoad.PrefabName(f))) { Destroy(f.gameObject); }
		}
		listTents.Clear();
		ControlWindow.HideAdditionalPanel();
		Player.currentLocation = 0;
	}
	
	/// <summary>
	/// A location chosen on the map: the open ones are 1 up to the last finished.
	/// </summary>
	public static int InputLocationFromMap {
		set {
			if(value > 0 && value <= Mathf.Max(1, Player.lastLocationGameFinish) && value != Player.currentLocation) {
				msMap.Show = false;
				SaveLoad.AdditionalData(ModeInfo.Save, SaveLoad.DataLocation);
				ClearLocation();
				StartLocation(value);
			}
		}
	}
	
	/// <summary>
	/// A free villager (the first one), or null.
	/// </summary>
	public static ScrMan GetMan {
		get {
			for(int i = 0; i < StaticValues.lstScrMans.Count; i++) {
				if(StaticValues.lstScrMans[i].bAutoControl) { return StaticValues.lstScrMans[i]; }
			}
			return null;
		}
	}
	
	public static Vector3 instTr {
		get { return use.instantPos; }
	}
	
	/// <summary>
	/// No touches on the world while the main menu shows.
	/// </summary>
	public static bool stoppedInput {
		get { return Control.MainMenu; }
	}
	
	/// <summary>
	/// Registers an income house for AllClick.
	/// </summary>
	public static myTent ToList {
		set {
			listTents.RemoveAll(t => t == null);
			if(!listTents.Contains(value)) { listTents.Add(value); }
		}
	}
	
	/// <summary>
	/// Skill accountant: collecting one income gathers the ready income of every finished house.
	/// </summary>
	public static void AllClick()
	{
		if(allClick) { return; }
		allClick = true;
		foreach(myTent t in listTents.ToArray()) {
			if(t != null && !t.StateFoundation) {
				bool running = t.GetBonusClick;
			}
		}
		allClick = false;
	}
}
