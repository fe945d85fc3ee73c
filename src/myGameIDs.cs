using UnityEngine;

/// <summary>
/// Fixed ids and names of the game: counter and action ids for EditorJobs, bonus icon names (the
/// GameResources names), names of scene objects, and amounts for the storage.
/// </summary>
public class myGameIDs {

	// ids of the EditorJobs conditions
	public static string indAxesTree = "AxesTree";
	public static string indBlockDestroyMine = "BlockDestroyMine";
	public static string indCountFishCatch = "CountFishCatch";
	public static string indDepthMine = "DepthMine";
	public static string indEnterMine = "EnterMine";
	public static string indHelpMan = "HelpMan";

	// icon names of the bonus numbers
	public static string IconFood = GameResources.Food.ToString();
	public static string IconMoney = GameResources.Money.ToString();
	public static string IconPractice = GameResources.Practice.ToString();

	// names of the state objects in the scene, by their old subtype number (6 is the lab)
	public static string NameMineGoldOre = "GoldMine";
	public static string[] FindObjectGame = new string[] {"None", "Mine", "GoldMine", "GoldPlant", "MineLoc2", "OBMine", "Lab", "IceCrack", "IceRock", "Gates", "MineLoc3"};

	// food from a storage item that has no amount of its own
	public static int AddFoodInputUseStorage = 3;
	// items sold at once with Shift held
	public static int GetCountInputShift = 10;
}
