using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Profiles and saved games. The profile list and the current player are kept in a file
/// (SaveStartInfo); the player's counts and counters as ints under "name_key" in
/// PreviewLabs.PlayerPrefs; a location's objects, shop and kitchen as lines of a file per profile
/// and location. Each object line holds the InfoPrefabs type and prefab index and the object's own
/// RetSaveInfo, which InitStartSubInfo (or InitStartSettings) reads back.
/// </summary>
public class SaveLoad : MonoBehaviour
{
	const string fileProfiles = "Profiles.txt";
	/// <summary>
	/// Parts of the profile for AdditionalData.
	/// </summary>
	public const int DataPlayer = 1, DataLocation = 2;

	public static string SavePath { get { return Application.dataPath + "/Save/"; } }

	public void StartInit()
	{
	}

	#region Профили
	/// <summary>
	/// Writes the current player and the profile list: one name a line, the current one first.
	/// </summary>
	public static void SaveStartInfo()
	{
		string data = Player.Name;
		for(int i = 0; i < Player.AllCountProfieles; i++)
			data += "\n" + Player.Profieles[i];
		FileDataTools.SaveFile(SavePath + fileProfiles, data, false);
	}

	/// <summary>
	/// Reads the profile list and loads the current player's counts.
	/// </summary>
	public static void LoadStartInfo()
	{
		string data = FileDataTools.ReadFile(SavePath + fileProfiles);
		if(string.IsNullOrEmpty(data)) return;
		string[] lines = data.Replace("\r", string.Empty).Split('\n');
		Player.Name = lines[0];
		for(int i = 0; i < Player.AllCountProfieles; i++)
			Player.Profieles[i] = i + 1 < lines.Length ? lines[i + 1] : string.Empty;
		if(!string.IsNullOrEmpty(Player.Name))
			AdditionalData(ModeInfo.Load, DataPlayer);
	}

	/// <summary>
	/// Deletes everything kept for a profile (already taken out of Player.Profieles).
	/// </summary>
	public static void RemoveProfieles(string nameProfile)
	{
		string lastName = Player.Name;
		Player.Name = nameProfile;
		PlayerData(ModeInfo.Save, true);
		for(int loc = 1; loc < 5; loc++)
		{
			FileDataTools.SaveFile(LocationFile(loc), string.Empty, false);
			PreviewLabs.PlayerPrefs.DeleteKey(nameProfile + "_Container" + loc);
		}
		Player.Name = lastName;
		if(Player.Name == nameProfile)
		{
			Player.Name = Player.Profieles[0];
			AdditionalData(ModeInfo.Load, DataPlayer);
		}
		SaveStartInfo();
	}
	#endregion

	/// <summary>
	/// Saves or loads a part of the current profile: DataPlayer (counts, counters, awards,
	/// locations, quests) or DataLocation (the objects, container, shop and kitchen of
	/// Player.currentLocation). Load tells whether anything was kept.
	/// </summary>
	public static bool AdditionalData(ModeInfo mode, int numberData)
	{
		if(numberData == DataPlayer)
			return PlayerData(mode, false);
		if(numberData == DataLocation)
			return mode == ModeInfo.Save ? SaveLocation() : LoadLocation();
		return false;
	}

	#region Игрок
	static string[] nameCounters = {"CountBuilding", "CountCarUse", "CountFishCatch", "CountGoToMine", "CountKitchenUseRecipe",
		"CountProductFromWood", "CounCritDestroy", "DestrBoxMine", "SellActionProduct",
		"awHealer", "awMotorist", "awPioneer", "awRescuer", "awTraveler", "awWinner",
		"lastLocationInputGame", "lastLocationGameFinish", "transitCountRes", "transitRes", "FinishRes0", "FinishRes1", "currentMeshCar"};

	/// <summary>
	/// The player's ints under "name_r&lt;resource&gt;" and "name_&lt;counter&gt;"; remove deletes them.
	/// </summary>
	static bool PlayerData(ModeInfo mode, bool remove)
	{
		string pref = Player.Name + "_";
		if(remove)
		{
			for(int i = 0; i < Player.CountResources; i++) PreviewLabs.PlayerPrefs.DeleteKey(pref + "r" + i);
			foreach(string n in nameCounters) PreviewLabs.PlayerPrefs.DeleteKey(pref + n);
			PreviewLabs.PlayerPrefs.DeleteKey(pref + "Saved");
			return true;
		}
		if(mode == ModeInfo.Save)
		{
			PreviewLabs.PlayerPrefs.SetInt(pref + "Saved", 1);
			for(int i = 0; i < Player.CountResources; i++) PreviewLabs.PlayerPrefs.SetInt(pref + "r" + i, Player.GetCount(i));
			int[] val = Counters;
			for(int i = 0; i < nameCounters.Length; i++) PreviewLabs.PlayerPrefs.SetInt(pref + nameCounters[i], val[i]);
			EditorJobs.PlayerData(mode, pref);
			return true;
		}
		// a profile never saved starts a new game
		Player.ClearAll();
		if(PreviewLabs.PlayerPrefs.GetInt(pref + "Saved", 0) == 0) return false;
		for(int i = 0; i < Player.CountResources; i++)
			Player.SetCountSilent(i, PreviewLabs.PlayerPrefs.GetInt(pref + "r" + i, Player.GetCount(i)));
		int[] cur = Counters;
		for(int i = 0; i < nameCounters.Length; i++) cur[i] = PreviewLabs.PlayerPrefs.GetInt(pref + nameCounters[i], cur[i]);
		Counters = cur;
		EditorJobs.PlayerData(mode, pref);
		// goods left on the way arrive now
		if(Player.transitCountRes > 0 && Player.transitRes != GameResources.None)
			Player.SetCountSilent((int)Player.transitRes, Player.GetCount(Player.transitRes) + Player.transitCountRes);
		Player.transitCountRes = 0;
		Player.transitRes = GameResources.None;
		return true;
	}

	static int[] Counters
	{
		get {
			return new int[] {Player.CountBuilding, Player.CountCarUse, Player.CountFishCatch, Player.CountGoToMine, Player.CountKitchenUseRecipe,
				Player.CountProductFromWood, Player.CounCritDestroy, Player.DestrBoxMine, Player.SellActionProduct,
				Player.awHealer, Player.awMotorist, Player.awPioneer, Player.awRescuer, Player.awTraveler, Player.awWinner,
				Player.lastLocationInputGame, Player.lastLocationGameFinish, Player.transitCountRes, (int)Player.transitRes,
				Player.CountFinishRes[0], Player.CountFinishRes[1], Init.currentMeshCar};
		}
		set {
			int i = 0;
			Player.CountBuilding = value[i++]; Player.CountCarUse = value[i++]; Player.CountFishCatch = value[i++];
			Player.CountGoToMine = value[i++]; Player.CountKitchenUseRecipe = value[i++]; Player.CountProductFromWood = value[i++];
			Player.CounCritDestroy = value[i++]; Player.DestrBoxMine = value[i++]; Player.SellActionProduct = value[i++];
			Player.awHealer = value[i++]; Player.awMotorist = value[i++]; Player.awPioneer = value[i++];
			Player.awRescuer = value[i++]; Player.awTraveler = value[i++]; Player.awWinner = value[i++];
			Player.lastLocationInputGame = value[i++]; Player.lastLocationGameFinish = value[i++];
			Player.transitCountRes = value[i++]; Player.transitRes = (GameResources)value[i++];
			Player.CountFinishRes[0] = value[i++]; Player.CountFinishRes[1] = value[i++]; Init.currentMeshCar = value[i++];
		}
	}
	#endregion

	#region Локация
	/// <summary>
	/// Key of the box container's count in the current location.
	/// </summary>
	public static string InfoContainer
	{
		get { return Player.Name + "_Container" + Player.currentLocation; }
	}

	static string LocationFile(int location)
	{
		return SavePath + Player.Name + "_L" + location + ".txt";
	}

	/// <summary>
	/// Lines: "O&lt;type&gt;;&lt;prefab&gt;;&lt;RetSaveInfo&gt;" per object made from an InfoPrefabs prefab, then
	/// "S&lt;shop purchases&gt;" and "K&lt;kitchen recipes&gt;".
	/// </summary>
	static bool SaveLocation()
	{
		Dictionary<string, int[]> links = PrefabLinks();
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach(Object o in Object.FindObjectsOfType(typeof(Fabric)))
		{
			Fabric f = o as Fabric;
			int[] link;
			if(!links.TryGetValue(PrefabName(f), out link)) continue;
			string info = f.RetSaveInfo();
			if(string.IsNullOrEmpty(info)) continue;
			sb.Append("O").Append(link[0]).Append(';').Append(link[1]).Append(';').Append(info).Append('\n');
		}
		if(ControlShop.use != null) sb.Append("S").Append(ControlShop.use.GetCurrentSell).Append('\n');
		if(ControlKitchen.use != null) sb.Append("K").Append(ControlKitchen.use.GetStateKitchen).Append('\n');
		FileDataTools.SaveFile(LocationFile(Player.currentLocation), sb.ToString(), false);
		PlayerData(ModeInfo.Save, false);
		return true;
	}

	/// <summary>
	/// Places the saved objects of the current location, in place of those the scene holds, and
	/// resumes their timers, the shop and the kitchen; then shows the counts and rebuilds the
	/// skills. False: nothing was saved (the location starts as new).
	/// </summary>
	static bool LoadLocation()
	{
		string data = FileDataTools.ReadFile(LocationFile(Player.currentLocation));
		bool saved = !string.IsNullOrEmpty(data);
		string shop = string.Empty, kitchen = string.Empty;
		if(saved)
		{
			// the scene's objects of the list give way to the saved ones
			Dictionary<string, int[]> links = PrefabLinks();
			foreach(Object o in Object.FindObjectsOfType(typeof(Fabric)))
				if(links.ContainsKey(PrefabName(o as Fabric))) Destroy((o as Fabric).gameObject);
			foreach(string line in data.Replace("\r", string.Empty).Split('\n'))
			{
				if(line.Length == 0) continue;
				if(line[0] == 'S') shop = line.Substring(1);
				else if(line[0] == 'K') kitchen = line.Substring(1);
				else if(line[0] == 'O')
				{
					int a = line.IndexOf(';'), b = line.IndexOf(';', a + 1);
					InstantObject(int.Parse(line.Substring(1, a - 1)), int.Parse(line.Substring(a + 1, b - a - 1)), line.Substring(b + 1));
				}
			}
		}
		if(ControlShop.use != null) ControlShop.use.SetCurrentSell = shop;
		if(ControlKitchen.use != null) ControlKitchen.use.SetStateRecipe = kitchen;
		if(ControlWindow.use != null)
		{
			Player.UpdateShowAll();
			Skill.UpdateInfoSkill();
		}
		return saved;
	}

	/// <summary>
	/// The name of the prefab an object was made from: its name less the "(Clone)" that making it
	/// added; a cut tree (named "FixTree") goes by its own name.
	/// </summary>
	public static string PrefabName(Fabric f)
	{
		IconOnTree tree = f.GetComponent<IconOnTree>();
		return (tree != null ? tree.StartName : f.name).Replace("(Clone)", string.Empty);
	}

	static Dictionary<string, int[]> PrefabLinks()
	{
		Dictionary<string, int[]> links = new Dictionary<string, int[]>();
		InfoPrefabs.myInstantingPrefabs[] list = InfoPrefabs.use.ListInstant;
		for(int t = 0; t < list.Length; t++)
			for(int a = 0; a < list[t].ListPrefabs.Length; a++)
			{
				GameObject prefab = list[t].ListPrefabs[a].prefab;
				if(prefab != null && !links.ContainsKey(prefab.name))
					links[prefab.name] = new int[] {t, a};
			}
		return links;
	}

	static void InstantObject(int typeIndex, int arrayIndex, string info)
	{
		GameObject prefab = InfoPrefabs.use.ListInstant[typeIndex].ListPrefabs[arrayIndex].prefab;
		GameObject go = Instantiate(prefab, ControlLevel.instTr, Quaternion.identity) as GameObject;
		go.name = prefab.name;
		InfoLine line = ToInfoLine(info);
		if(line.SubInfo)
			go.SendMessage("InitStartSubInfo", line, SendMessageOptions.DontRequireReceiver);
		else
			go.GetComponent<Fabric>().InitStartSettings(line.indexToPos.Value);
	}

	/// <summary>
	/// "index lW a tW b tW ..." gives info {index, a, b, ...} (at least 6 entries; an empty field is
	/// null) and SubInfo when lW is there.
	/// </summary>
	static InfoLine ToInfoLine(string info)
	{
		InfoLine line = new InfoLine();
		line.SubInfo = info.Contains(ControlLevel.lW);
		string[] parts = info.Split(new string[] {ControlLevel.lW, ControlLevel.tW}, System.StringSplitOptions.None);
		line.info = new int?[Mathf.Max(6, parts.Length)];
		for(int i = 0; i < parts.Length; i++)
			line.info[i] = ToInt(parts[i]);
		line.info[0] = line.indexToPos = ToInt(info);	// a mirrored object's index is negative
		return line;
	}

	/// <summary>
	/// The leading number of a field ("12---" gives 12); null for an empty field.
	/// </summary>
	static int? ToInt(string s)
	{
		int end = 0;
		if(end < s.Length && s[end] == '-') end++;
		while(end < s.Length && char.IsDigit(s[end])) end++;
		int val;
		if(int.TryParse(s.Substring(0, end), out val)) return val;
		return null;
	}
	#endregion
}
