/*
 * Track identifiers, each numbered by hand: negatives cover None and two background entries, and 0
 * through 147 are each used once.
 */
using UnityEngine;

/// <summary>
/// None at -10 leaves -9 to -3 free; GameAmbient and GameMusik take -2 and -1.
/// </summary>
public enum msTrack {None=-10,GameAmbient=-2,GameMusik=-1,
	/// <summary>
	/// Values are explicit, so moving lines keeps them, but a Unity-serialized field of this type
	/// stores the number, so renumbering changes what saved data means.
	/// </summary>
	MainMenu=0,
	Credits=1,
	Fishing=2,
	Map=3,
	Mine=4,
	
	StartBuild=5,
	Builded=6,
	
	GetMoney=7,
	GetFood=8,
	GetWater=9,
	GetOtherResources=10,
	
	MovedHouse=11,

	winOpenUpgrade=12, 
	clickStartUpgrade=13,
	
	winOpenKitchen=14, 
	winOpenCar=15, 
	winOpenStorage=16,
	
	winOpenWood=17, 
	clickGoWood=18, 
	
	winOpen=19,
	winClose=20, 
	
	winOpenShop=21, 
	clickPanelDownMoved=22,
	
	winOpenMap=23, 
	winOpenAwards=24, 

	GetEnvir=25, 

	FellResources=26, 
	DroppedResources=27, 
	
	winOpenHelp=28,	

	NewLevel=29,
	DrinkTea=30,
	EatMeat=31,
	AddFoodStorage=32,
	
	clickStartRecipeKitchen=33, 
	clickFinishRecipeKicthen=34, 

	BoomDinamite=35, 
	CutTree=36,
	EatFishSoup=37, 

	winOpenQuest=38, 
	QuestAccept=39,
	QuestConfirm=40,
	QuestAdd=41,

	FishingWindow=42,
	FishingSplash=43,
	FishingPull=44, 
	FishingEmpty=45, 
	FishingCatch=46,
	FishingBigFish=47,
	
	NoBroat=48,

	MineOpen=49, 
	MineBlockSelect=50, 
	MineBlockMove=51, 
	MineMatch3=52, 
	MineMatch4=53, 
	MineMatch5=54, 
	MineGetBonus=55, 
	
	MineShootBolt=56, 
	MineBoomDinamite=57, 
	MineBoomRocket=58, 
	MineWorkDrill=59, 
	MineWorkDisk=60,
	MineDeeper=61, 
	MineRocketFly=62,

	AddSaleAction=63,
	
	clickButton=64,
	clickNoneButton=65,
	
	NoneFreeMan=66,

	ShootSignalRocket=67,
	
	CarOut=68,
	CarIn=69,
	CarCopterIn=70, CarCopterOut=71,
	CarPlaneIn=72, CarPlaneOut=73,
	CarArrive=74,
	CarStartMove=75,
	
	MineGetGold=76,
	MineGetOre=77,
	MineFinish=78,

	ManGathering=79,
	ManAxing=80,
	ManStones=81,
	/// <summary>
	/// ManTalk is 83 because 82 belongs to ProcessGold further down; C# accepts a repeated number
	/// silently, and two names would then be equal.
	/// </summary>
	ManTalk=83,
	ManAttak=84,
	ManHit=85,
	ManDie=86,
	ManHealed=87,
	ManHeal=88,
	ManBuild=89,
	ManUpgrade=90,
	ManResearch=91,
	ManDrift=92,
	/// <summary>
	/// ManRepair takes 99, after HouseSell at 98, so it sits out of order here.
	/// </summary>
	ManRepair=99,

	clickHouse=93,

	StartProcessGold=94, StartProcessMetal=95, StartProcessMicro=96, StartProcessBarbequ=97,
	ProcessGold=82,
	/// <summary>
	/// ProcessKitchen holds 137, which is why the later block skips from 136 to 138.
	/// </summary>
	ProcessMetal=125, ProcessMicro=126, ProcessFood=127, ProcessKitchen=137,
	HouseSell=98,

	SnakeAttacs=100, SnakeHit=101, SnakeDie=102,

	MGRadioSwitch=103, MGRadioSuccess=104,
	MGPuzzleTurn=105, MGPuzzleSuccess=106,
	MGObeliskMove=107, MGObeliskSuccess1=108, MGObeliskSuccess2=109, MGObeliskFinal=110,
	MGProductGood=111, MGProductWrong=112, MGProductMixFinal=113,

	SellFromStorage=114,
	MGAmbientRadio=115,
	MGAmbientPuzzle=116,
	MGAmbientObelisk=117,
	MGEvilBlow=118,
	MGEvilShoot1=119,
	MGEvilShoot2=120,

	CopterFly=121, CopterEvilShooting=122,
	CarBoatOut=123, CarBoatIn=124,

	/// <summary>
	/// From here on the numbers run on in order. A new track takes the next free number, 148.
	/// </summary>
	ToStateOtherQuestObject=128,
	MapCloudOut=129,
	MapGoToIsland=130,
	AmbientLocation1=131,
	AmbientLocation2=132,
	AmbientLocation3=133,
	AmbientLocation4=134,
	
	QuestFinish=135,
	GetNewAward=136,

	MineSuperOn=138, MineSuperOff=139,
	Moped1=140, Transit=141, MedKit=142,
	Moped2=143, Transit2=144, MedKit2=145,
	GetBarbequ=146, GetMetall=147
}
