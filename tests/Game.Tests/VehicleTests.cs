using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 14: the car delivers what the player orders in its command window, a bought car variant
/// comes with the car's return, the boat's trip, the box container and the copter that takes
/// the finished goods.
/// </summary>
public class VehicleTests
{
	[Fact]
	public void TheCarBringsTheOrderedResources()
	{
		EngineHost.Reset();
		Car car = Depot.Start();
		Player.Money = 100;
		Player.AddCount((int)GameResources.Stones, 5);

		Village.ClickWorld(car.transform.Find("IconDrive").position);	// the car's icon opens its commands
		Assert.True(CommandCar.use.Show);
		Scene.ClickGUI("Cc_2");										// the first resource cell: 10 stones for 50

		Assert.Equal(50, Player.Money);
		Assert.True(Car.StateMoved);
		EngineHost.Frames(1300);									// away 2 s, waits 20 s, back 2 s
		Depot.NoExceptions();
		Assert.Equal(15, Player.GetCount(GameResources.Stones));
		Assert.False(Car.StateMoved);
		Assert.Equal(Scene.CarHome, car.transform.position);
		Assert.Equal(1, Player.CountCarUse);
	}

	[Fact]
	public void TheCellsSliderOrdersSeveralLoads()
	{
		EngineHost.Reset();
		Car car = Depot.Start();
		Player.Money = 200;
		Player.AddCount((int)GameResources.Stones, 5);
		Village.ClickWorld(car.transform.Find("IconDrive").position);
		CommandCar.myComCar stones = (CommandCar.myComCar)((Array)Village.Get(CommandCar.use, "CarCommand")).GetValue(1);
		GameObject thumb = Village.HudButton("Cc_11", new Vector3(3, -3, 10));

		EngineHost.SetMouse(GameObject.Find("CameraGUI").GetComponent<Camera>().WorldToScreenPoint(thumb.transform.position));
		EngineHost.SetButton(0, true);
		EngineHost.Frame();
		((UISlider)Village.Get(stones, "sellSlider")).sliderValue = 0.5f;	// dragged to the middle: 3 loads
		EngineHost.Frame();
		EngineHost.SetButton(0, false);
		EngineHost.Frame();
		Assert.Equal("150", ((UILabel)Village.Get(stones, "countBuy")).text);
		Scene.ClickGUI("Cc_2");

		Assert.Equal(50, Player.Money);
		EngineHost.Frames(1300);
		Depot.NoExceptions();
		Assert.Equal(35, Player.GetCount(GameResources.Stones));
	}

	[Fact]
	public void ABoughtCarVariantComesWithTheCarsReturn()
	{
		EngineHost.Reset();
		Car car = Depot.Start();
		Material variant = Depot.Variant(car, 2);
		Player.Money = 500;
		GameObject buy = Depot.ShopCell(2, 300);

		Scene.Click(buy.transform.parent.parent.GetComponent<Camera>().WorldToScreenPoint(buy.transform.position));	// the car cell's buy button

		Assert.Equal(200, Player.Money);
		Assert.Equal(2, Init.carShop);
		Assert.True(Car.StateMoved);								// the old car drives off
		EngineHost.Frames(1300);
		Depot.NoExceptions();
		Assert.Equal(2, Init.currentMeshCar);
		Assert.Same(variant, ((Renderer)Village.Get(car, "myRend")).material);
		Assert.Equal(0, Init.carShop);
		Assert.False(Car.StateMoved);
	}

	[Fact]
	public void TheBoatSailsOutAndBringsTheCatch()
	{
		EngineHost.Reset();
		EditorJobs.myTaskCondition trip = null;
		Depot.Location(level => trip = Depot.Quest(IdentifierQuest.RepairPierBroken, "BoatQ"));
		Boat boat = Village.Find<Boat>("Boat");						// 3 fish a trip
		Assert.True(boat.myCol.enabled);							// the pier is repaired: the boat shows

		Village.ClickWorld(boat.transform.position);

		Assert.Equal(Car.StateObjectMoved.Moved, boat.myState);
		EngineHost.Frames(100);
		Assert.Equal(new Vector3(935, 2.5f, 702), boat.transform.position);	// out at sea, fishing 10 s
		EngineHost.Frames(700);
		Depot.NoExceptions();
		Assert.Equal(Car.StateObjectMoved.Start, boat.myState);
		Assert.Equal(new Vector3(945.5f, 0, 702.5f), boat.transform.position);		// back at the pier
		Assert.Equal(3, Player.GetCount(GameResources.Fish));
		Assert.Equal(1, Player.CountFishCatch);
		Assert.True(trip.GetCorrect);
	}

	[Fact]
	public void TheBoxContainerSellsItsBoxesThenTheCopterTakesIt()
	{
		EngineHost.Reset();
		Depot.Location();
		EditorJobs.myTaskCondition used = Depot.Quest(0, "BoxUseAL");
		Player.Money = 700;
		int cell = Scene.BoxCell;
		myContainer box = Village.Find<myContainer>("CargoContainer");	// two boxes
		box.InitStartInstant(cell);								// opened from its quest box
		Vector3 icon = box.transform.Find("Icon").position;
		Assert.True(_MatrixCell.mC[cell].Free);

		Village.ClickWorld(icon);								// buys a box with the resource the player has most of
		Assert.Equal(400, Player.Money);
		Village.ClickWorld(icon);								// not before the box is restored
		Assert.Equal(400, Player.Money);
		EngineHost.Frames(200);
		Village.ClickWorld(icon);								// the last box
		Assert.Equal(100, Player.Money);
		EngineHost.Frames(1200);								// the copter comes, picks it up and leaves
		Depot.NoExceptions();
		Assert.True(box == null);
		Assert.False(_MatrixCell.mC[cell].Free);
		Assert.True(used.GetCorrect);
	}

	[Fact]
	public void TheCopterTakesTheFinishedGoodsToTheBase()
	{
		EngineHost.Reset();
		Depot.Location();
		EditorJobs.myTaskCondition carried = Depot.Quest(0, "TransBox");
		Player.Money = 100;
		Player.CountFinishRes = new int[] { (int)GameResources.Metal, 5 };
		ContainerFinish goods = Depot.NewFinish(new Vector3(975.5f, 0, 700.5f));

		Village.ClickWorld(goods.transform.position);			// asks to send 5 metal for 50
		Assert.True(InitActionHouse.use.Show);
		Scene.ClickGUI("Aa_3");									// confirms

		Assert.Equal(50, Player.Money);
		Assert.True(ContainerFinish.processTransit);
		Assert.Equal(0, Player.CountFinishRes[1]);
		EngineHost.Frames(1300);								// the copter comes in 14 s, loads 3 s, leaves 7 s
		Assert.True(goods == null);
		Assert.Equal(0, Player.GetCount(GameResources.Metal));
		EngineHost.Frames(300);									// the goods reach the base after 30 s
		Depot.NoExceptions();
		Assert.Equal(5, Player.GetCount(GameResources.Metal));
		Assert.False(ContainerFinish.processTransit);
		Assert.True(carried.GetCorrect);
	}

	[Fact]
	public void TheCopterLandsOnTheRampTakesItsLoadAndFliesOff()
	{
		EngineHost.Reset();
		Depot.Location();
		GameObject go = Village.Inactive("Copter");
		go.transform.position = new Vector3(930, 2.5f, 690);
		Copter copter = go.AddComponent<Copter>();
		GameObject end = new GameObject("Ramp");
		end.transform.position = new Vector3(970, 2.5f, 700);
		GameObject empty = Village.Part<MeshRenderer>(go, "Empty").gameObject;
		GameObject loaded = Village.Part<MeshRenderer>(go, "Loaded").gameObject;
		Village.Set(copter, "myEnd", end.transform);
		Village.Set(copter, "myInfoMoved", new InfoMoved { value = 2, myDragUp = new InfoDragUp() });
		Village.Set(copter, "firstActive", empty);
		Village.Set(copter, "twoActive", loaded);
		go.active = true;

		EngineHost.Frames(110);									// flies in 2 s
		Assert.Equal(new Vector3(970, 2.5f, 700), go.transform.position);
		Assert.True(empty == null);
		Assert.True(loaded.active);
		EngineHost.Frames(300);									// takes off after 3 s, flies out 2 s, the camera shakes
		Depot.NoExceptions();
		Assert.True(copter == null);
	}
}

/// <summary>
/// The host's part of job 14 beyond Village.Start: the car's command window's cells and buttons.
/// </summary>
static class Depot
{
	public static Car Start()
	{
		Init.currentMeshCar = Init.carShop = 0;
		Location();
		Car car = Scene.LocationCar;
		ControlTouch touch = (ControlTouch)UnityEngine.Object.FindObjectsOfType(typeof(ControlTouch))[0];
		touch.PrefixTouch.CarCommands = "Cc";
		GameObject gui = GameObject.Find("CameraGUI");
		CommandCar.myComCar stones = Parts(new CommandCar.myComCar { indexAr = 1, ShowCell = true });
		Village.Set(stones, "Cost", 50);
		Village.Set(stones, "DeliveryCount", 10);
		Village.Set(stones, "myTypeResoutces", GameResources.Stones);
		Village.Set(CommandCar.use, "CarCommand", new CommandCar.myComCar[] { Parts(new CommandCar.myComCar()), stones });
		for (int i = 1; i <= 2; i++)
		{
			GameObject b = new GameObject("Cc_" + i);
			b.transform.parent = gui.transform;
			b.transform.localPosition = new Vector3(-4 + i, -3, 10);
			b.AddComponent<BoxCollider>();
		}
		EngineHost.Frame();
		return car;
	}

	/// <summary>
	/// Location 1 started with its skills (all off).
	/// </summary>
	public static void Location(Action<ControlLevel> scene = null)
	{
		Village.Start(scene);
		object skill = typeof(Skill).GetField("use", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		Type ds = typeof(Skill).GetNestedType("descrpSkill", BindingFlags.NonPublic);
		Array skills = Array.CreateInstance(ds, 13);
		for (int i = 0; i < 13; i++) skills.SetValue(Activator.CreateInstance(ds, true), i);
		Village.Set(skill, "mySkill", skills);
		MessageControl toast = (MessageControl)GameObject.Find("Messages").GetComponent(typeof(MessageControl));
		GameObject[] panel = new GameObject[4];								// the toast's four panel parts
		for (int i = 0; i < 4; i++) panel[i] = new GameObject("Panel" + i);
		Village.Set(toast, "objPanel", panel);
		EngineHost.Frame();
	}

	// the quest manager: quest `id` in process, its first condition counting `action`, its second (the repair) done
	public static EditorJobs.myTaskCondition Quest(IdentifierQuest id, string action)
	{
		EditorJobs jobs = new GameObject("EditorJobs").AddComponent<EditorJobs>();
		jobs.myTasks = new EditorJobs.myTasksGame[(int)id + 1];
		for (int i = 0; i <= (int)id; i++) jobs.myTasks[i] = new EditorJobs.myTasksGame();
		EditorJobs.myTaskCondition count = new EditorJobs.myTaskCondition { idCondition = action };
		jobs.myTasks[(int)id].myState = StateTask.Accept;
		jobs.myTasks[(int)id].ListCondition = new EditorJobs.myTaskCondition[] { count, new EditorJobs.myTaskCondition { GetCorrect = true } };
		return count;
	}

	// the container of finished goods with its icon, and the confirm panel's button
	public static ContainerFinish NewFinish(Vector3 pos)
	{
		Village.Touch.PrefixTouch.ActiveAction = "Aa";
		Village.HudButton("Aa_3", new Vector3(0, -3, 10));
		InitActionHouse panel = InitActionHouse.use;
		InitActionHouse.IndexLine[] forms = { new InitActionHouse.IndexLine(), new InitActionHouse.IndexLine(), new InitActionHouse.IndexLine() };
		panel.myInitLine = forms;
		Village.Set(panel, "CountForm", forms.Length);
		Village.Set(panel, "OneRequest", Parts(new InitQuts.AwardsInit()));
		GameObject go = Village.Inactive("ContainerFinish");
		go.layer = 11;
		go.transform.position = pos;
		ContainerFinish goods = go.AddComponent<ContainerFinish>();
		Village.Set(goods, "myCol", go.AddComponent<BoxCollider>());
		Village.Set(goods, "myLink", goods);
		Village.Set(goods, "myTrans", go.transform);
		MeshRenderer model = Village.Part<MeshRenderer>(go, "Model");
		Village.Set(goods, "myMat", model);
		Village.Set(goods, "myTransP", go.transform);			// hung under the copter
		pSprite icon = Village.Part<pSprite>(go, "Icon");
		Village.Set(goods, "myIconRes", icon);
		Village.Set(goods, "myTransIcon", icon.transform);
		Village.Set(goods, "myUnderlay", Village.Part<pSprite>(go, "Underlay"));
		Scene.Fill(goods, 1);
		go.active = true;
		return goods;
	}

	// the car's looks: variant `index` of the car settings gets its own material
	public static Material Variant(Car car, int index)
	{
		Type st = typeof(Car).GetNestedType("SettingVehicle", BindingFlags.NonPublic);
		Array set = Array.CreateInstance(st, index + 1);
		for (int i = 0; i <= index; i++) set.SetValue(Activator.CreateInstance(st), i);
		Material mat = new Material();
		st.GetField("matVehicle").SetValue(set.GetValue(index), mat);
		Village.Set(car, "setVehicle", set);
		return mat;
	}

	// the shop's car cell for the variant, seen by the shop camera behind a window backdrop; returns its buy button
	public static GameObject ShopCell(int variant, int price)
	{
		ControlTouch touch = (ControlTouch)UnityEngine.Object.FindObjectsOfType(typeof(ControlTouch))[0];
		touch.PrefixTouch.InputShop = "Sb";
		GameObject[] tabs = new GameObject[5];					// the shop window's tabs
		for (int i = 0; i < 5; i++) tabs[i] = new GameObject("Tab" + i);
		Village.Set(ControlWindow.use, "tileShopPanel", tabs);
		GameObject back = new GameObject("FonShop");
		back.transform.parent = GameObject.Find("CameraGUI").transform;
		back.transform.localPosition = new Vector3(0, 0, 20);
		back.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		GameObject shop = GameObject.Find("CameraShop");
		GameObject go = Village.Inactive("CellCar");
		go.transform.parent = shop.transform;
		go.transform.localPosition = new Vector3(0, 0, 10);
		ControlCellShop cell = go.AddComponent<ControlCellShop>();
		cell.myCellShop = Parts(new CellShop { TrueUse = true, IndexMeshChange = variant,
			myRequired = new RequiredDescription[] { new RequiredDescription { myTypeRes = GameResources.Money, countRes = price } } });
		Scene.Fill(cell, 1);
		GameObject button = new GameObject("Sb_0");
		button.transform.parent = go.transform;
		button.transform.localPosition = Vector3.zero;
		button.AddComponent<BoxCollider>();
		go.active = true;
		EngineHost.Frame();
		return button;
	}

	// what an inspector holds for the NGUI parts of a serialized class
	static T Parts<T>(T o)
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
		{
			if (f.FieldType == typeof(GameObject)) { if (!f.IsPublic) f.SetValue(o, new GameObject(f.Name)); }
			else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(o, new GameObject(f.Name).AddComponent(f.FieldType));
		}
		return o;
	}

	public static void NoExceptions()
	{
		Assert.True(EngineHost.Exceptions.Count == 0, EngineHost.Exceptions.Count > 0 ? EngineHost.Exceptions[0].ToString() : "");
	}
}
