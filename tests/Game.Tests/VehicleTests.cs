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
		Village.Start();
		Car car = Scene.LocationCar;
		Player.Money = 100;
		Player.AddCount((int)GameResources.Stones, 5);

		Village.ClickWorld(car.transform.Find("IconDrive").position);	// the car's icon opens its commands
		Assert.True(CommandCar.use.Show);
		Scene.ClickGUI("Cc_2");										// the stones' cell: 10 stones for 50

		Assert.Equal(50, Player.Money);
		Assert.True(Car.StateMoved);
		EngineHost.Frames(1300);									// away 2 s, waits 20 s, back 2 s
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal(15, Player.GetCount(GameResources.Stones));
		Assert.False(Car.StateMoved);
		Assert.Equal(Scene.CarHome, car.transform.position);
		Assert.Equal(1, Player.CountCarUse);
	}

	[Fact]
	public void TheCellsSliderOrdersSeveralLoads()
	{
		EngineHost.Reset();
		Village.Start();
		Player.Money = 150;
		Player.AddCount((int)GameResources.Stones, 5);
		Village.ClickWorld(Scene.LocationCar.transform.Find("IconDrive").position);
		CommandCar.myComCar stones = (CommandCar.myComCar)((Array)Village.Get(CommandCar.use, "CarCommand")).GetValue(1);

		Camera gui = GameObject.Find("CameraGUI").GetComponent<Camera>();
		Transform track = GameObject.Find("Cc_11").transform;		// the stones' slider, 3 wide
		EngineHost.SetMouse(gui.WorldToScreenPoint(track.position + new Vector3(1.2f, 0, 0)));
		EngineHost.SetButton(0, true);								// pressed at nine tenths along: 4 loads
		EngineHost.Frames(2);
		Assert.Equal("200", ((UILabel)Village.Get(stones, "countBuy")).text);
		EngineHost.SetButton(0, false);
		EngineHost.Frame();
		Scene.ClickGUI("Cc_2");										// 200 of 150: refused with toast 2
		UILabel toast = (UILabel)Village.Get(Village.Find<MessageControl>("Messages"), "TextMessage");
		Village.Until(() => toast.text != "", 100);
		Assert.Equal(LangXML.Label(357), toast.text);
		Assert.False(Car.StateMoved);
		EngineHost.SetMouse(gui.WorldToScreenPoint(track.position + new Vector3(1.2f, 0, 0)));
		EngineHost.SetButton(0, true);
		EngineHost.Frame();
		EngineHost.SetMouse(gui.WorldToScreenPoint(track.position + new Vector3(0.3f, 0, 0)));
		EngineHost.Frame();											// dragged back to three fifths: 3 loads
		EngineHost.SetButton(0, false);
		EngineHost.Frame();
		Assert.Equal("150", ((UILabel)Village.Get(stones, "countBuy")).text);
		Scene.ClickGUI("Cc_2");

		Assert.Equal(0, Player.Money);
		EngineHost.Frames(1300);
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal(35, Player.GetCount(GameResources.Stones));
	}

	[Fact]
	public void ABoughtCarVariantComesWithTheCarsReturn()
	{
		EngineHost.Reset();
		Village.Start();
		Car car = Scene.LocationCar;
		Player.Money = 500;

		Scene.ClickGUI("Dp_0");									// the shop ...
		EngineHost.Frames(3);
		Scene.ClickGUI("Tb_1");									// ... its vehicles' tab: variant 1 for 30
		EngineHost.Frames(3);
		ControlCellShop cell = GameObject.Find("CellCar").GetComponent<ControlCellShop>();
		Vector3 buy = GameObject.Find("CameraShop").GetComponent<Camera>().WorldToScreenPoint(cell.buttonOk.transform.position);
		Assert.InRange(buy.y, 0, Screen.height);					// the tab is in the shop camera's view
		Scene.Click(buy);

		Assert.Equal(470, Player.Money);
		Assert.Equal(1, Init.carShop);
		Assert.True(Car.StateMoved);								// the old car drives off
		EngineHost.Frames(1300);
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal(1, Init.currentMeshCar);
		Assert.Equal("Car1", ((Renderer)Village.Get(car, "myRend")).material.name);
		Assert.Equal(0, Init.carShop);
		Assert.False(Car.StateMoved);

		Scene.ClickGUI("Dp_15");								// to the menu: kept with the player's data
		EngineHost.Reset();
		Village.Start();										// the next run: the variant bought
		Assert.Equal(1, Init.currentMeshCar);
		Assert.Equal("Car1", ((Renderer)Village.Get(Scene.LocationCar, "myRend")).material.name);
	}

	[Fact]
	public void TheBoatSailsOutAndBringsTheCatch()
	{
		EngineHost.Reset();
		EditorJobs.myTasksGame pier = null;
		Village.Start(level =>
		{
			pier = EditorJobs.use.myTasks[(int)IdentifierQuest.RepairPierBroken];
			pier.myState = StateTask.Accept;						// a saved game: the pier's quest accepted, the pier mended
			pier.AcceptQuest = pier.ListCondition[1].GetCorrect = true;
		});
		Boat boat = Village.Find<Boat>("Boat");						// 3 fish a trip
		Assert.True(boat.myCol.enabled);							// the pier is repaired: the boat shows

		Village.DragCamera(new Vector2(-35, -35));					// the pier is above the start view
		Village.ClickSeen(boat.transform.position);

		Assert.Equal(Car.StateObjectMoved.Moved, boat.myState);
		EngineHost.Frames(100);
		Assert.Equal(new Vector3(935, 2.5f, 702), boat.transform.position);	// out at sea, fishing 10 s
		EngineHost.Frames(700);
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal(Car.StateObjectMoved.Start, boat.myState);
		Assert.Equal(new Vector3(992.5f, 0, 702.5f), boat.transform.position);		// back at the pier
		Assert.Equal(3, Player.GetCount(GameResources.Fish));
		Assert.Equal(1, Player.CountFishCatch);
		Assert.True(pier.ListCondition[0].GetCorrect);
	}

	[Fact]
	public void TheBoxContainerSellsItsBoxesThenTheCopterTakesIt()
	{
		EngineHost.Reset();
		Village.Start();
		EditorJobs.myTaskCondition used = EnemyTests.Accept("BoxUseAL").ListCondition[0];
		Player.Money = 750;
		Village.ClickWorld(Scene.LocationCar.transform.Find("IconDrive").position);
		Scene.ClickGUI("Cc_1");									// the quest's cell: the car brings a box storage for 50
		Scene.ClickGUI("Dp_2");									// it arrives while the storage is open: shown as a storage icon
		EngineHost.Frames(1300);
		Assert.Equal(700, Player.Money);
		Scene.ClickGUI("Us_" + (int)GameResources.BoxStorage);	// taken into the hand
		myTent storage = Village.Held;
		int cell = Scene.BoxCell;
		Village.DragTo(storage, cell);
		Scene.Click(Input.mousePosition);						// set down: it opens into the container
		EngineHost.Frame();
		myContainer box = (myContainer)UnityEngine.Object.FindObjectsOfType(typeof(myContainer))[0];	// two boxes
		Assert.True(storage == null);
		Assert.Equal(cell, box.pIndex);
		Assert.Equal(0, Player.GetCount(GameResources.BoxStorage));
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
		Assert.Empty(EngineHost.Exceptions);
		Assert.True(box == null);
		Assert.False(_MatrixCell.mC[cell].Free);
		Assert.True(used.GetCorrect);
	}

	[Fact]
	public void TheCopterTakesTheFinishedGoodsToTheBase()
	{
		EngineHost.Reset();
		Village.Start();
		Player.CountFinishRes = new int[] { (int)GameResources.Metal, 5 };	// 5 metal made, waiting
		Scene.ClickGUI("Dp_15");								// to the menu: kept with the player's data
		EngineHost.Reset();
		Village.Start();										// the next run: the container shows them
		EditorJobs.myTaskCondition carried = EnemyTests.Accept("TransBox").ListCondition[0];
		Player.Money = 100;
		ContainerFinish goods = Village.Find<ContainerFinish>("ContainerFinish");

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
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal(5, Player.GetCount(GameResources.Metal));
		Assert.False(ContainerFinish.processTransit);
		Assert.True(carried.GetCorrect);
	}

	[Fact]
	public void TheCopterLandsOnTheRampTakesItsLoadAndFliesOff()
	{
		EngineHost.Reset();
		Village.Start();
		Transform copter = Scene.RampCopter.transform;
		GameObject empty = copter.Find("Empty").gameObject, loaded = copter.Find("Loaded").gameObject;

		Village.Until(() => empty == null, 200);				// started with the location, it lands after 2 s
		Assert.Equal(new Vector3(970, 2.5f, 700), copter.position);
		Assert.True(loaded.active);
		EngineHost.Frames(300);									// takes off after 3 s, flies out 2 s, the camera shakes
		Assert.Empty(EngineHost.Exceptions);
		Assert.True(copter == null);
	}
}
