using UnityEngine;

/// <summary>
/// The player's state. Every count (goods, money, food, level, men, housing, practice) sits in one
/// array indexed by GameResources; Money, Food and the others are views of the same entries.
/// Water..Practice are the HUD counters: PanelResourcGUI shows entry (index - Water).
/// </summary>
public static class Player
{
	/// <summary>
	/// Length of the enum: the last entry plus one.
	/// </summary>
	public static readonly int CountResources = (int)GameResources.CraneEngine + 1;
	static int[] myResources = NewResources();
	static int[] NewResources()
	{
		int[] res = new int[CountResources];
		res[(int)GameResources.LevelPlayer] = 1;
		return res;
	}

	#region Ресурсы
	public static int GetCount(int index)
	{
		return myResources[index];
	}
	public static int GetCount(GameResources typeRes)
	{
		return myResources[(int)typeRes];
	}
	public static void SetCount(int index, int value)
	{
		myResources[index] = value;
		UpdateShow(index);
	}
	public static void AddCount(int index, int count)
	{
		SetCount(index, myResources[index] + count);
	}
	public static void AddCount(GameResources typeRes, int count)
	{
		AddCount((int)typeRes, count);
	}
	/// <summary>
	/// Writes a count without touching the HUD (used while loading, before the windows are up).
	/// </summary>
	public static void SetCountSilent(int index, int value)
	{
		myResources[index] = value;
	}
	/// <summary>
	/// Shows the new count on the HUD (once the windows are up) and in an open storage window.
	/// </summary>
	static void UpdateShow(int index)
	{
		int hud = index - (int)GameResources.Water;
		if(hud > -1 && index <= (int)GameResources.Practice && ControlWindow.use != null)
			PanelResourcGUI.UpdateShowData(hud, myResources[index]);
		ControlStorage.StorageCellUpdate = index;
	}
	/// <summary>
	/// Refreshes every HUD counter from the stored counts, e.g. after a location is loaded.
	/// </summary>
	public static void UpdateShowAll()
	{
		int first = (int)GameResources.Water, count = (int)GameResources.Practice - first + 1;
		int[] val = new int[count];
		for(int i = 0; i < count; i++)
			val[i] = myResources[first + i];
		PanelResourcGUI.UpdateShowAllData(val);
	}
	/// <summary>
	/// Pays a shop purchase: each required resource is taken in its count.
	/// </summary>
	public static void CorrectRequiredShop(RequiredDescription[] myRequired)
	{
		for(int i = 0; i < myRequired.Length; i++)
			if(myRequired[i].myTypeRes != GameResources.None)
				AddCount(myRequired[i].myTypeRes, -myRequired[i].countRes);
	}

	public static int Money { get { return GetCount(GameResources.Money); } set { SetCount((int)GameResources.Money, value); } }
	public static int Food { get { return GetCount(GameResources.Food); } set { SetCount((int)GameResources.Food, value); } }
	public static int Water { get { return GetCount(GameResources.Water); } set { SetCount((int)GameResources.Water, value); } }
	public static int Herbs { get { return GetCount(GameResources.Herbs); } set { SetCount((int)GameResources.Herbs, value); } }
	public static int CountManGame { get { return GetCount(GameResources.ManGame); } set { SetCount((int)GameResources.ManGame, value); } }
	public static int HousingSpace { get { return GetCount(GameResources.HousingSpacePlayer); } set { SetCount((int)GameResources.HousingSpacePlayer, value); } }
	/// <summary>
	/// Experience. The HUD (PanelResourcGUI.ChangePractic) turns it into levels by its PracticeTable
	/// and sets Level.
	/// </summary>
	public static int Practice { get { return GetCount(GameResources.Practice); } set { SetCount((int)GameResources.Practice, value); } }
	/// <summary>
	/// A higher level opens the level-up window (panel 16) for each level passed, turning on its skill.
	/// </summary>
	public static int Level
	{
		get { return GetCount(GameResources.LevelPlayer); }
		set {
			int last = Level;
			SetCount((int)GameResources.LevelPlayer, value);
			for(int l = last + 1; l <= value && ControlWindow.use != null; l++)
				Skill.ShowWindow(l);
		}
	}
	/// <summary>
	/// Villagers without an order; shown in HUD slot 5.
	/// </summary>
	public static int FreeMan
	{
		set {
			if(ControlWindow.use != null) PanelResourcGUI.CorrectFreeMan = value;
		}
	}
	/// <summary>
	/// Eating meat: every award gives 3 more (AwardsClick.Count).
	/// </summary>
	public static bool EfFood = false;
	#endregion

	#region Локации
	public static int currentLocation = 0;
	public static int lastLocationInputGame = 1;
	/// <summary>
	/// The highest location open on the map, as msMap (clouds, markers), the map's bound and myEnvir
	/// read it; paying a location's last quest raises it.
	/// </summary>
	public static int lastLocationGameFinish = 1;
	/// <summary>
	/// True while the loaded location is the one the player plays (not the main menu).
	/// </summary>
	public static bool LocationCurrent
	{
		get { return currentLocation > 0 && currentLocation == lastLocationInputGame; }
	}
	/// <summary>
	/// The world may act on its own (growth of plants): in the played location, not while a
	/// building is carried.
	/// </summary>
	public static bool AllowedPerformInGame
	{
		get { return LocationCurrent && !ControlTouch.ModeHand; }
	}
	#endregion

	#region Счетчики и награды
	public static int CountCarUse, CountGoToMine, CounCritDestroy;
	/// <summary>
	/// The achievements' counters in the order of iAwards' slots: a rise in the played location
	/// shows on its panel (iAwards.updateAwards: the effect and the arrow of an award reached).
	/// </summary>
	static int[] awards = new int[12];
	static void Award(int slot, int value)
	{
		awards[slot] = value;
		if(LocationCurrent) Control.gameAwardPanel.updateAwards(slot, value);
	}
	public static int CountKitchenUseRecipe { get { return awards[0]; } set { Award(0, value); } }
	public static int CountBuilding { get { return awards[1]; } set { Award(1, value); } }
	public static int awRescuer { get { return awards[2]; } set { Award(2, value); } }
	public static int awTraveler { get { return awards[3]; } set { Award(3, value); } }
	public static int CountFishCatch { get { return awards[4]; } set { Award(4, value); } }
	public static int CountProductFromWood { get { return awards[5]; } set { Award(5, value); } }
	public static int awMotorist { get { return awards[6]; } set { Award(6, value); } }
	public static int awPioneer { get { return awards[7]; } set { Award(7, value); } }
	public static int DestrBoxMine { get { return awards[8]; } set { Award(8, value); } }
	public static int SellActionProduct { get { return awards[9]; } set { Award(9, value); } }
	public static int awWinner { get { return awards[10]; } set { Award(10, value); } }
	public static int awHealer { get { return awards[11]; } set { Award(11, value); } }
	/// <summary>
	/// Finished goods waiting in the ContainerFinish: [0] the resource, [1] the count.
	/// </summary>
	public static int[] CountFinishRes = new int[2];
	/// <summary>
	/// Goods carried by the copter: credited on arrival, or on the next load if the game was left
	/// on the way.
	/// </summary>
	public static int transitCountRes = 0;
	public static GameResources transitRes = GameResources.None;
	/// <summary>
	/// The finished goods of this resource leave the container (the copter takes them).
	/// </summary>
	public static int ClearValue
	{
		set {
			if(CountFinishRes[0] == value)
				CountFinishRes[1] = 0;
		}
	}
	#endregion

	#region Профили
	public const int AllCountProfieles = 6;
	public static string Name = string.Empty;
	public static string[] Profieles = new string[AllCountProfieles];
	static bool loadProfiles = false;
	/// <summary>
	/// Number of profiles; the first read loads the list kept by SaveStartInfo.
	/// </summary>
	public static int CountProfiles
	{
		get {
			if(!loadProfiles)
			{
				loadProfiles = true;
				SaveLoad.LoadStartInfo();
			}
			int count = 0;
			for(int i = 0; i < AllCountProfieles; i++)
				if(!string.IsNullOrEmpty(Profieles[i])) count++;
			return count;
		}
	}
	/// <summary>
	/// Keeps the profile list and the current player.
	/// </summary>
	public static void SaveStartInfo()
	{
		loadProfiles = true;
		SaveLoad.SaveStartInfo();
	}
	#endregion

	/// <summary>
	/// A new game: every count and counter back to zero (the profile list stays).
	/// </summary>
	public static void ClearAll()
	{
		myResources = NewResources();
		CountCarUse = CountGoToMine = CounCritDestroy = 0;
		awards = new int[12];
		CountFinishRes = new int[2];
		transitCountRes = 0; transitRes = GameResources.None;
		EfFood = false;
		lastLocationInputGame = 1; lastLocationGameFinish = 1;
	}
	/// <summary>
	/// Forgets the profile list, so the next CountProfiles reads it again.
	/// </summary>
	public static void ClearProfiles()
	{
		Name = string.Empty;
		Profieles = new string[AllCountProfieles];
		loadProfiles = false;
	}
}
