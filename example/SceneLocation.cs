using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The first scene's award managers with their prefabs, Init's effects and materials, StaticValues
/// with the prefabs it loads, and location 1's objects (one of each kind that a part of the game
/// starts from), under Init's location data that ControlLevel.StartLocation switches on.
/// </summary>
public static partial class Scene
{
	// the cells of location 1's objects (free walkable cells near the start camera; BoxCell a free one for the box container)
	public const int BushCell = 5138, TreeCell = 4836, MineCell = 4343, QuestCell = 4646, BoxCell = 5328, ForestCell = 4328, SpawnCell = 3440,
		WoundedCell = 4337, CrashCell = 5034, DetectorCell = 4940, BoatCell = 4645;
	public static Baloon Balloon;
	public static Car LocationCar;
	public static Copter RampCopter;
	public static readonly Vector3 CarHome = new Vector3(980.5f, 0, 690.5f);

	/// <summary>
	/// pCor, the award managers with the floating number and the pickup, Init's effects
	/// (Init.GetEffects up to 24) and materials (matGame up to 18: award 11 + 7), StaticValues and
	/// location 1's objects.
	/// </summary>
	static void Location(Init init)
	{
		new GameObject("pCor").AddComponent<pCor>();
		new GameObject("Moved").AddComponent<MovedObject>();
		Transform[] effects = new Transform[25];
		for (int i = 0; i < effects.Length; i++) effects[i] = Prefab("Effect" + i).transform;
		Set(init, "myEffects", effects);
		init.matGame = new Material[19];
		for (int i = 0; i < init.matGame.Length; i++) init.matGame[i] = new Material();

		GameObject number = Prefab("Number");
		myBonus bonus = number.AddComponent<myBonus>();
		Transform[] places = new Transform[7];
		pSprite[] digits = new pSprite[6];
		for (int i = 0; i < 7; i++)
		{
			places[i] = Child(number, "Digit" + i, true).transform;
			if (i < 6) digits[i] = places[i].gameObject.AddComponent<pSprite>();
		}
		Set(bonus, "myNumInit", digits);
		Set(bonus, "transNUm", places);
		Set(bonus, "iconBonus", places[6].gameObject.AddComponent<pSprite>());
		Set(bonus, "myTrans", number.transform);
		Set(bonus, "myLink", number);
		GameObject icon = Prefab("IconGame");
		IconGame pickup = icon.AddComponent<IconGame>();
		Set(pickup, "iconBonus", Child(icon, "Icon", true).AddComponent<pSprite>());
		Set(pickup, "timeDelay", 0.5f);
		Fill(pickup, 1);
		GameObject arrow = Prefab("Arrow");
		ArrowHelpsQuest help = arrow.AddComponent<ArrowHelpsQuest>();
		help.timeMoved = 1f;
		Set(help, "myTrans", arrow.transform);
		GameObject awards = Child(null, "Awards", false);
		AwardsClickControl click = awards.AddComponent<AwardsClickControl>();
		click.numberPrefab = bonus;
		Set(click, "GUIPanel", Child(GameObject.Find("CameraGUI"), "Arrows", true).transform);
		Set(click, "ArrowGUI", help);
		EnvirAwardsControl envir = awards.AddComponent<EnvirAwardsControl>();
		envir.numberPrefab = bonus;
		envir.myIconGame = envir.myIconQuestGame = pickup;
		awards.active = true;

		// StaticValues loads the sleep effect and the fishing lake 2 s after the start
		EngineHost.Register("Prefab/FX_Zzzzz", new GameObject("FX_Zzzzz"));
		Sea();
		new GameObject("StaticValues").AddComponent<StaticValues>();

		GameObject loc = Child(null, "Location1", false);
		Set(init, "locationData", new GameObject[] { loc, null, null, Location4() });
		Bush(loc);
		Tree(loc);
		// the growth of bushes (one like location 1's) on free cells of the played location
		GameObject bushes = Child(null, "Bushes", false);
		Bush(bushes);
		EngineHost.Register("Scene/Bushes", bushes);
		GrowthEnvir growth = new GameObject("Growth").AddComponent<GrowthEnvir>();
		Set(growth, "LeftLocationEnvir", new int[4]);
		Set(growth, "RightLocationEnvir", new int[] { 1, 1, 1, 1 });
		Set(growth, "EnvirGrowth", new myEnvir[] { bushes.transform.Find("BerryBush").GetComponent<myEnvir>() });
		myWood wood = Place<myWood>(loc, "Forest", 17, Centre(ForestCell), ForestCell);
		Set(wood, "myPlace", Child(wood.gameObject, "Place", true));
		Set(wood, "iconMy", Child(wood.gameObject, "Icon", true).AddComponent<pSprite>());
		Renderer[] trees = { Add<MeshRenderer>(wood.gameObject, "Tree0"), Add<MeshRenderer>(wood.gameObject, "Tree1") };	// its trees sway, shine under the mouse
		Set(wood, "myRendAnimation", trees);
		Set(wood, "myAnimation", Array.ConvertAll(trees, t => t.gameObject.AddComponent<Animation>()));
		wood.animated = true;
		StateObject(loc, "Mine", MineCell, true, -1);
		StateObject(loc, "PierBroken", QuestCell, false, (int)IdentifierQuest.RepairPierBroken);
		LocationCar = Car(loc);
		Boat(loc);
		PrefabList(init.GetComponent<InfoPrefabs>(), bushes);
		Finish(loc);
		Copter(loc);
		myContainObject spawner = Place<myContainObject>(loc, "EnemyPlace", 0, Centre(SpawnCell), SpawnCell);
		ScrEnemy snake = Snake();
		Set(spawner, "EnemyLoc_1", snake);
		Set(spawner, "EnemyLoc_3", snake);
		spawner.nameInstant = "Snake_0";
		Baloon(loc);
		Wounded(loc);
		Wreck(loc);
	}

	// the wounded man of quest 0 (inspectMansWounded): his icon (layer 9) shows while the quest is
	// in process; a doctor heals him in 2 s and he joins the village. A placed object of the list:
	// healed, he is not saved, so he doesn't come back
	static GameObject Wounded(GameObject loc)
	{
		GameObject wounded = Place<myDecor>(loc, "Wounded", 0, Centre(WoundedCell), WoundedCell).gameObject;
		wounded.collider.enabled = false;	// his icon takes the click
		GameObject go = Child(wounded, "IconHelp", true);
		go.layer = 9;
		go.transform.localPosition = new Vector3(0, 1, 0);
		go.AddComponent<BoxCollider>();
		IconOnOther icon = go.AddComponent<IconOnOther>();
		Set(icon, "myIdQuest", IdentifierQuest.inspectMansWounded);
		Set(icon, "mySlider", go.AddComponent<pFilledS>());
		Set(icon, "_IconFon", go.AddComponent<pSprite>());
		Set(icon, "Parent", wounded.transform);
		icon.fixStartPos = new Vector3(985, 0, 704);
		icon.DelaySlider = 2f;
		return wounded;
	}

	// the wreckage of quest 10 (a quest object: once its quest is accepted, each of 3 clicks counts it)
	// and the wave detector that quests 11 and 12 build in two steps of 2 s work each (layer 16)
	static void Wreck(GameObject loc)
	{
		myDecor crash = Place<myDecor>(loc, "Crash", 16, Centre(CrashCell), CrashCell);
		crash.collider.enabled = false;
		crash.countClick = 3;
		Set(crash, "nameObjectTask", "Crash");
		Set(crash, "myIdQuest", IdentifierQuest.collectedCrash);
		Fill(crash, 1);
		myComplexObj detector = Place<myComplexObj>(loc, "Detector", 16, Centre(DetectorCell), DetectorCell);
		detector.collider.enabled = false;
		Set(detector, "myCol", detector.collider);
		Set(detector, "myFilter", detector.gameObject.AddComponent<MeshFilter>());
		Array steps = Many(typeof(myComplexObj), "complexSettings", 2);
		for (int i = 0; i < 2; i++)
		{
			InitializeActionPanel action = new InitializeActionPanel();
			Set(action, "timeAction", 2f);
			Set(steps.GetValue(i), "nameStep", i == 0 ? "Set up" : "Repair");
			Set(steps.GetValue(i), "myInfoTask", i == 0 ? IdentifierQuest.instalWaveDetectorCrash : IdentifierQuest.repairWaveDetector);
			Set(steps.GetValue(i), "IdQuest", (int)IdentifierQuest.instalWaveDetectorCrash + i);
			Set(steps.GetValue(i), "QuestNameFinish", i == 0 ? "DetectorSet" : "DetectorRepair");
			Set(steps.GetValue(i), "myInitAction", action);
			Set(steps.GetValue(i), "changeMesh", new Mesh());
		}
		Set(detector, "mySettingsObject", steps);
		Fill(detector, 1);
	}

	// location 4 (Init's location data 4): the evil copter of quest 122
	static GameObject Location4()
	{
		GameObject loc = Child(null, "Location4", false);
		EvilCopter(loc);
		return loc;
	}

	// the evil copter: its guns fire once quest 121's balloon is bought, and the gun panel's Sg_4-Sg_6
	// shoot it down (30 health: 10 a hit, 20 on a quick aim); its laser and health bar are off until it
	// attacks. A placed object of the list, 8 above its cell: shot down, it is not saved, so it doesn't come back
	static GameObject EvilCopter(GameObject loc)
	{
		Vector3 pos = new Vector3(985, 8, 700);
		int cell = Cell(pos);
		GameObject go = Place<myDecor>(loc, "CopterEvil", 0, pos, cell).gameObject;
		go.collider.enabled = false;	// nothing to click
		GameObject place = Child(go, "Place", true);
		place.transform.position = Centre(cell);
		Set(go.GetComponent<myDecor>(), "startPlane", place.transform);
		CopterEvil copter = go.AddComponent<CopterEvil>();
		copter.Health = 30;
		Renderer[] parts = { Add<MeshRenderer>(go, "myLazer"), Add<MeshRenderer>(go, "HealtchBar0"), Add<MeshRenderer>(go, "HealtchBar1") };
		foreach (Renderer r in parts) r.enabled = false;
		Set(copter, "myLazer", parts[0]);
		Set(copter, "HealtchBar", new[] { parts[1], parts[2] });
		Fill(copter, 4);	// the smoke, its guns, the shots on targets 0..2 and a miss
		return go;
	}

	// a one-time bush on layer 10 with its model: 5 food, 4 blueberries; its villager stands a cell below it
	static void Bush(GameObject loc)
	{
		myEnvir bush = Place<myEnvir>(loc, "BerryBush", 10, Centre(BushCell), BushCell);
		GameObject go = bush.gameObject;
		IconOnResources icon = go.AddComponent<IconOnResources>();
		GameObject fly = Child(go, "Icon", true);
		Set(icon, "mySlider", Child(fly, "Slider", true).AddComponent<pFilledS>());
		Set(icon, "_IconFon", Child(fly, "Fon", true).AddComponent<pSprite>());
		icon.DelaySlider = 1f;
		icon.CostFood = -5;
		Set(icon, "parentLink", bush);
		Set(bush, "myIconEnvir", icon);
		Set(bush, "myMat", Child(go, "model", true).AddComponent<MeshRenderer>());
		Set(bush, "myAwardsGetBonus", new AwardsClick[] { new AwardsClick(GameResources.BlueBerry, 4) });
		Set(bush, "IdConditionNameQuest", "Bush");	// a gathered bush counts for the quest that waits for bushes
		Set(bush, "mySubInfo", new InitializeSubInformation());	// no tooltip
	}

	// a tree on layer 9 (its icon takes the click): 5 food, 3 wood, cut in 1 s, back after 100 s
	static GameObject Tree(GameObject loc)
	{
		NotCollected place = Place<NotCollected>(loc, "Tree", 9, Centre(TreeCell), TreeCell);
		GameObject go = place.gameObject;
		SkinnedMeshRenderer model = Child(go, "model", true).AddComponent<SkinnedMeshRenderer>();
		Set(place, "myMat", model);
		IconOnTree icon = go.AddComponent<IconOnTree>();
		GameObject fly = Child(go, "Icon", true);
		Set(icon, "_mySlider", Child(fly, "Slider", true).AddComponent<pFilledS>());
		Set(icon, "_myIcon", Child(fly, "Axe", true).AddComponent<pSprite>());
		Set(icon, "myRender", model);
		Set(icon, "myAudio", go.AddComponent<AudioSource>());
		Set(icon, "parentLink", place);
		Set(place, "myIconTree", icon);
		Set(icon, "mySubInfo", new InitializeSubInformation());	// no tooltip
		Set(icon, "myAwardsGetBonus", new AwardsClick[] { new AwardsClick(GameResources.Wood, 3) });
		Set(icon, "statusGetResources", ManStatus.CutTree);
		icon.TimeProcessing = 1f;
		icon.TimeRestartAwards = 100f;
		Set(place, "myAnim", go.AddComponent<Animation>());	// it sways after a random delay
		place.animated = true;
		return go;
	}

	// a state object on layer 17: the mine entrance (finished, a click goes down the mine of its
	// name) or a quest object whose work counts its name for its quest, opened by that quest's accept
	static void StateObject(GameObject loc, string name, int cell, bool mine, int quest)
	{
		myStateObjects state = Place<myStateObjects>(loc, name, 17, Centre(cell), cell);
		GameObject go = state.gameObject;
		state.StartFinishGood = mine;
		Set(state, "myCol", go.GetComponent<Collider>());
		Set(state, "myMat", Child(go, "Model", true).AddComponent<MeshRenderer>());
		Set(state, "myInitAction", new InitializeActionPanel());
		Set(state, "myInfoTask", new InfoRegisterTask { ActiveName = name, GoToMine = mine, myId = quest, Register = quest > -1 });
	}

	// the car on its cell with its icon above it, and the place it drives to
	static Car Car(GameObject loc)
	{
		Car car = Place<Car>(loc, "Car", 11, CarHome, Cell(CarHome));
		GameObject go = car.gameObject;
		Set(car, "myMesh", new Mesh[] { new Mesh(), new Mesh() });
		Set(car, "myInfoMoved", new InfoMoved { value = 2, myDragUp = new InfoDragUp() });
		GameObject end = Child(loc, "CarEnd", true);
		end.transform.position = new Vector3(1000, 0, 690);
		Set(car, "myEnd", end.transform);
		GameObject icon = Child(go, "IconDrive", true);
		icon.layer = 9;
		icon.transform.localPosition = new Vector3(0, 2, 0);
		icon.AddComponent<BoxCollider>();
		IconOnDrive drive = icon.AddComponent<IconOnDrive>();
		Set(drive, "myParent", car);
		Set(car, "myIconActive", drive);
		Set(car, "myIcon", icon.AddComponent<pSprite>());
		Array looks = Many(typeof(Car), "SettingVehicle", 2);	// the first car and the shop's variant 1
		Set(looks.GetValue(1), "matVehicle", new Material("Car1"));
		Set(car, "setVehicle", looks);
		Fill(car, 2);
		return car;
	}

	// the boat on the cell beside its pier, hidden until the pier's quest condition is done: 3 fish a trip;
	// a placed object of the list, so each location start makes it anew from the save
	static GameObject Boat(GameObject loc)
	{
		Boat boat = Place<Boat>(loc, "Boat", 11, Centre(BoatCell), BoatCell);
		GameObject go = boat.gameObject;
		boat.myCol = go.GetComponent<Collider>();
		boat.myCol.enabled = false;
		Renderer rend = go.AddComponent<MeshRenderer>();
		rend.enabled = false;
		Set(boat, "myMat", rend);
		Set(boat, "meshfilterBoat", go.AddComponent<MeshFilter>());
		Set(boat, "myInfoMoved", new InfoMoved { myTrans = go.transform, value = 2, myDragUp = new InfoDragUp() });
		Set(boat, "myAwardsGetBonus", new AwardsClick[] { new AwardsClick(GameResources.Fish, 3) });
		Fill(boat, 1);
		return go;
	}

	/// <summary>
	/// Location 1's prefab list (InfoPrefabs, a list per TypeInstPrefabs), from which SaveLoad
	/// restores and ControlLevel clears the objects: the shop's buildings, the boat, the
	/// growth's bush and a tree; the box container (GetLink.BoxContainer) that the box storage opens
	/// into, the wounded man, the evil copter, and that box storage, taken from the storage
	/// (GetLink.Container) or bought in the shop.
	/// GetLink's other places hold no prefab in location 1.
	/// </summary>
	static void PrefabList(InfoPrefabs info, GameObject bushes)
	{
		GameObject prefabs = Child(null, "Prefabs", false);
		info.ListInstant = new[] { List(Resources.Load("Prefab/Tent"), Resources.Load("Prefab/Kitchen"), Resources.Load("Prefab/Storage"), Resources.Load("Prefab/Production")), List(Boat(prefabs)),
			List(bushes.transform.Find("BerryBush").gameObject, Tree(prefabs)), List(), List(Container(prefabs), null, Wounded(prefabs), EvilCopter(prefabs)),
			List(null, null, null, Resources.Load("Prefab/BoxStorage")) };
		EngineHost.Register("Scene/Prefabs", prefabs);
	}

	static InfoPrefabs.myInstantingPrefabs List(params UnityEngine.Object[] prefabs)
	{
		return new InfoPrefabs.myInstantingPrefabs { ListPrefabs = Array.ConvertAll(prefabs, p => new InfoPrefabs.InfoObject { prefab = (GameObject)p }) };
	}

	// the box storage of a quest: a quest object of one cell that, set down from the hand, opens
	// into the box container
	static GameObject BoxStorage(GameObject prefabs)
	{
		myTent box = Place<myTent>(prefabs, "BoxStorage", 8, Vector3.zero, 0);
		Set(box, "mySubType", TypeHouse.QuestObject);
		Set(box, "offsetToCentr", new Vector3(0, -2.5f, 0));	// 2.5 above its cell, as the shop's buildings
		Set(box, "rendCellPlace", new Renderer[] { Add<MeshRenderer>(box.gameObject, "Cell0") });
		Set(box, "myMat", Add<MeshRenderer>(box.gameObject, "Model"));
		Set(box, "myAwardsTouch", new AwardsClick[0]);
		Set(box, "structMy", new pSprite[0]);
		Set(box, "myInitAction", new InitializeActionPanel());
		Set(box, "myInitUpgrade", new InitializeUpgradePanel());
		Set(box, "myInfoPanel", new InitializeInformationPanel());
		return box.gameObject;
	}

	// the box container with two boxes, its icon and the copter that takes it away
	static GameObject Container(GameObject loc)
	{
		myContainer box = Place<myContainer>(loc, "CargoContainer", 11, Centre(BoxCell), BoxCell);
		GameObject go = box.gameObject;
		box.Count = 2;
		box.TimeRestore = 1;
		Set(box, "boxMat", new Material("BoxUsed"));
		Set(box, "myCol", go.GetComponent<Collider>());
		GameObject icon = Child(go, "Icon", true);
		icon.layer = 9;
		icon.transform.localPosition = new Vector3(0, 2, 0);
		Set(box, "ColIcon", icon.AddComponent<BoxCollider>());
		Set(box, "myIcon", icon.AddComponent<pSprite>());
		Set(box, "myTransIcon", icon.transform);
		Set(icon.AddComponent<IconOnSite>(), "myParent", go);
		GameObject copter = Child(null, "Copter", false);	// switched on when it comes
		copter.transform.position = new Vector3(940, 10, 720);
		Child(copter, "Container", true).AddComponent<MeshRenderer>().enabled = false;
		Set(box, "copter", copter.transform);
		Fill(box, box.Count);
		Set(box, "myMat", box.GetType().GetField("myRend", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
		return go;
	}

	// the container of finished goods: it shows while finished goods wait (Player.CountFinishRes),
	// a click offers to send them by copter
	static void Finish(GameObject loc)
	{
		Vector3 pos = new Vector3(975.5f, 0, 700.5f);
		ContainerFinish goods = Place<ContainerFinish>(loc, "ContainerFinish", 11, pos, Cell(pos));
		GameObject go = goods.gameObject;
		Set(goods, "myCol", go.GetComponent<Collider>());
		Set(goods, "myLink", goods);
		Set(goods, "myMat", Child(go, "Model", true).AddComponent<MeshRenderer>());
		Set(goods, "myTransP", go.transform);	// hung under the copter
		GameObject icon = Child(go, "Icon", true);
		Set(goods, "myIconRes", icon.AddComponent<pSprite>());
		Set(goods, "myTransIcon", icon.transform);
		Set(goods, "myUnderlay", Child(go, "Underlay", true).AddComponent<pSprite>());
		Fill(goods, 1);
	}

	// the copter of the location's ramp: it flies in as the location starts, takes its load and flies off
	static void Copter(GameObject loc)
	{
		GameObject go = Child(loc, "CopterRamp", true);
		go.transform.position = new Vector3(930, 2.5f, 690);
		Copter copter = RampCopter = go.AddComponent<Copter>();
		GameObject ramp = Child(null, "Ramp", true);
		ramp.transform.position = new Vector3(970, 2.5f, 700);
		Set(copter, "myEnd", ramp.transform);
		Set(copter, "myInfoMoved", new InfoMoved { value = 2, myDragUp = new InfoDragUp() });
		Set(copter, "firstActive", Child(go, "Empty", true));
		Set(copter, "twoActive", Child(go, "Loaded", true));
	}

	// the balloon: switched on with the location, it flies to its start point there with the
	// arrows locked, then through the two checkpoints of its flight
	static void Baloon(GameObject loc)
	{
		GameObject go = Child(loc, "Baloon", true);
		go.transform.position = new Vector3(1000, 2.5f, 690);
		Baloon baloon = Balloon = go.AddComponent<Baloon>();
		Vector3 start = new Vector3(1000, 2.5f, 700);
		Set(baloon, "posToEnd", new Vector3[] { start, start, start, start, start });
		Set(baloon, "myInfoMoved", new InfoMoved { moveType = MoveType.Time, value = 2f, timeBoost = 0.5f,
			myDragUp = new InfoDragUp { maxHeight = 0.5f, speedUp = 1f, minTime = 0.5f, maxTime = 1f } });
		GameObject points = Child(null, "BaloonPoints", true);
		Transform[] to = { Child(points, "P0", true).transform, Child(points, "P1", true).transform };
		to[0].position = start + new Vector3(0, 0, 10);
		to[1].position = start + new Vector3(-10, 0, 10);
		Set(baloon, "toPoint", to);
		Set(baloon, "parentDestroy", points);
		Fill(baloon, 0);
	}

	// the snake that the spawner sends out: its collider, health bar and animation
	static ScrEnemy Snake()
	{
		GameObject go = Prefab("Snake");
		go.AddComponent<BoxCollider>();
		ScrEnemy snake = go.AddComponent<ScrEnemy>();
		snake.myTrans = go.transform;
		snake.scrAnim = go.AddComponent<pControlAnim>();
		snake.myAwardsGetBonus = new AwardsClick[0];
		Fill(snake, 1);
		return snake;
	}

	/// <summary>
	/// The fishing lake that StaticValues loads (Prefab/SeaPlane): its camera, the float under
	/// FloatPar with its effects and hook, and the five tension indicators; the fish and the hook
	/// material it loads.
	/// </summary>
	public static void Sea()
	{
		EngineHost.Register("Prefab/Fishing/ChangeMaterials/FX_FishHook", new Material("FX_FishHook"));
		GameObject fish = new GameObject("Fish");
		fish.tag = "Fish";
		Child(fish, "Sprite", true).AddComponent<MeshRenderer>();
		fish.AddComponent<ScrFish>();
		EngineHost.Register("Prefabs/BrameRoPrefabs/Fish", fish);

		GameObject sea = new GameObject("SeaPlane");
		sea.AddComponent<FishControl>().myCamera = Child(sea, "SeaCamera", true).AddComponent<Camera>();
		GameObject par = Child(sea, "FloatPar", true);
		par.transform.position = new Vector3(1953, -11, 715);
		GameObject goFloat = Child(par, "Float", true);
		goFloat.transform.localPosition = Vector3.zero;
		ScrFloat scrFloat = goFloat.AddComponent<ScrFloat>();
		scrFloat.myTrans = scrFloat.Par = goFloat.transform;
		scrFloat.FX_FloatWaves = Child(goFloat, "FX_FloatWaves", true).AddComponent<ParticleSystem>();
		scrFloat.FX_FloatSplash = Child(goFloat, "FX_FloatSplash", true).AddComponent<ParticleSystem>();
		scrFloat.FX_FloatSplashConst = Child(goFloat, "FX_FloatSplashConst", true).AddComponent<ParticleSystem>();
		scrFloat.renHook = Child(goFloat, "Hook", true).AddComponent<MeshRenderer>();
		ScrFishIndicator indic = Child(sea, "FishIndicator", true).AddComponent<ScrFishIndicator>();
		for (int i = 0; i < 5; i++)
		{
			GameObject bar = Child(indic.gameObject, "Indicator" + i, true);
			bar.AddComponent<MeshRenderer>();
			indic.arPrControl[i] = bar.AddComponent<ScrProgressControl>();
			indic.arPrControl[i].tFishIndic = Child(bar, "Fish", true).transform;
			indic.arGo[i] = bar;
			indic.arRenderers[i] = Child(bar, "Back", true).AddComponent<MeshRenderer>();
		}
		scrFloat.scrFishIndicator = indic;
		EngineHost.Register("Prefab/SeaPlane", sea);
	}

	// an object of the location with its script, on a layer at a point, with its collider; a
	// Fabric stands on its cell (1 x 1)
	static T Place<T>(GameObject loc, string name, int layer, Vector3 pos, int cell) where T : Component
	{
		GameObject go = Child(loc, name, true);
		go.layer = layer;
		go.transform.position = pos;
		go.AddComponent<BoxCollider>();
		T script = go.AddComponent<T>();
		if (script is Fabric)
		{
			Set(script, "myTrans", go.transform);
			Set(script, "startPlane", go.transform);
			Set(script, "_Index", cell);
			Set(script, "_Count", 1);
			Set(script, "countW", 1);
			Set(script, "countH", 1);
		}
		return script;
	}

	// a prefab (an asset, not in the scene) that the scene's objects instantiate
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		EngineHost.Register("Scene/" + name, go);
		return go;
	}

	// the centre of a cell of the grid (see Grid), and the cell of a point
	static Vector3 Centre(int cell) { return new Vector3(947.5f + cell % 100, 0, 748.5f - cell / 100); }

	public static int Cell(Vector3 pos) { return (int)(748.5f - pos.z) * 100 + (int)(pos.x - 947.5f); }
}
