/*
 * Items, resources and player values share one numbering; None is -1 and BlueBerry starts the
 * implicit count at 0.
 */
using UnityEngine;

[System.Serializable]
public enum GameResources {
	None=-1,
	BlueBerry=0,
	Broat,
	Cement,
	CookedMeat,
	Dinamite,
	DriedFood,
	Fish,
	FishSoup,
	GoldBars,
	GoldOre,
	Herbs,
	IronOre,
	Meat,
	Metal,
	Medical,
	Microchips,
	Microscope,
	Mushrooms,
	Nuts,
	Pick,
	PickHummer,
	PickOld,
	Potato,
	Powder,
	Spices,
	Stones,
    /// <summary>
    /// Each number comes from position alone, so inserting or moving a name renumbers every later
    /// entry.
    /// </summary>
    SignalGun,
    SignalLights,
	Tea,
	Wood,
	Water,
	Money,
	Food,
    LevelPlayer,
    ManGame,
    HousingSpacePlayer,
	Practice,
	WaveDetector,
    Coal,
    CarCrashParts,
    Trout,
    Pike,
    RiverTrout,
    Malek,
    ClimbingGear,
    CampFire,
    Books,
    BoxStorage,
    SignalFireWork,
    VideoEquipment,
    Seif,
    GasGuns,
    CraneEngine
}
