using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 7, 8 and 9: production and kitchen recipes, the storage window, the shop window.
/// </summary>
public class StorageShopTests
{
	static Transform Scene_ShopCamera { get { return GameObject.Find("CameraShop").transform; } }

	static GameObject[] Tiles() { return (GameObject[])Village.Get(ControlWindow.use, "tileShopPanel"); }

	// the scene's shop cell by name
	static ControlCellShop Cell(string name)
	{
		foreach (object l in (System.Array)Village.Get(ControlShop.use, "myLinkShopCell"))
			if ((string)Village.Get(l, "nameInstant") == name) return (ControlCellShop)Village.Get(l, "linkStruct");
		return null;
	}

	static void Buy(ControlCellShop cell)
	{
		Scene.Click(Scene_ShopCamera.GetComponent<Camera>().WorldToScreenPoint(cell.buttonOk.transform.position));
	}

	/// <summary>
	/// The HUD's shop button opens the shop with the scene's tent bought.
	/// </summary>
	public static myTent BuyTent(out ControlCellShop cell)
	{
		Player.Money = 100;
		Scene.ClickGUI("Dp_0");
		EngineHost.Frames(3);
		cell = Cell("Tent");
		Buy(cell);
		return Village.Held;
	}

	/// <summary>
	/// The HUD's shop button opens the shop; a cell lacking resources, one at its limit and one
	/// of a quest not accepted lose their buy button; buying the free one puts the building in
	/// the hand.
	/// </summary>
	[Fact]
	public void ShopBlocksCellsAndBuysABuilding()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		Player.Money = 20;
		Cell("BoxContainer").myCellShop.CountBuyPrefabs = 1;	// bought before: at its limit
		Village.Set(Cell("Car"), "myIdQuest", IdentifierQuest.instalUpTents);

		Scene.ClickGUI("Dp_0");
		EngineHost.Frames(3);
		Assert.True(Tiles()[0].active);
		Assert.False(Cell("BoxContainer").buttonOk.active);
		ControlCellShop poor = Cell("Tent");
		Assert.False(poor.buttonOk.active);
		Assert.Equal(Color.red, poor.myUICell.myTextRequired[0].CountText.color);
		Scene.ClickGUI("Tb_1");								// the vehicles' tab
		EngineHost.Frames(3);
		Assert.False(Cell("Car").buttonOk.active);
		Scene.ClickGUI("Tb_0");
		Scene.ClickGUI("Cl_8");
		Assert.Null(GameObject.Find("Tb_1"));					// the tab buttons close with the shop
		Player.Money = 100;
		Scene.ClickGUI("Dp_0");								// opened again: each cell checked again
		EngineHost.Frames(3);
		Assert.False(Cell("BoxContainer").buttonOk.active);
		Assert.Equal(Color.white, poor.myUICell.myTextRequired[0].CountText.color);
		Scene.ClickGUI("Cl_8");

		myTent held = BuyTent(out poor);

		Assert.False(((GameObject)Village.Get(ControlWindow.use, "FonShop")).active);
		Assert.True(ControlTouch.ModeHand);
		Assert.True(ControlTouch.BuyMode);
		Assert.True(held.GetCreateShop);
		Assert.True(held.gameObject.active);
	}

	/// <summary>
	/// The box container's cell sells the boxes quest's box storage once that quest is accepted: set
	/// down, it is paid (30) and opens into the box container; the quest waits for its boxes to be sold.
	/// </summary>
	[Fact]
	public void ShopCellOfTheBoxesQuestSetsDownItsBoxContainer()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		Player.Money = 100;
		EditorJobs.myTasksGame boxes = EnemyTests.Accept("BoxUseAL");

		Scene.ClickGUI("Dp_0");
		EngineHost.Frames(3);
		Buy(Cell("BoxContainer"));
		Assert.False(ControlShop.use.gameObject.active);
		Village.DragTo(Village.Held, Scene.BoxCell);
		Scene.Click(Input.mousePosition);
		EngineHost.Frame();

		Assert.Equal(70, Player.Money);
		Assert.Equal(Scene.BoxCell, ((myContainer)Object.FindObjectsOfType(typeof(myContainer))[0]).pIndex);
		Assert.False(boxes.ListCondition[0].GetCorrect);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// The HUD's storage button opens the storage; "By_i" sells one berry for its price, "Us_i"
	/// eats one for its food.
	/// </summary>
	[Fact]
	public void StorageSellsAndUsesItems()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		Player.SetCount((int)GameResources.BlueBerry, 5);
		Player.AddCount((int)GameResources.Pike, 1);		// quests' awards while the storage is closed
		Player.AddCount((int)GameResources.Malek, 1);
		Player.Food = 0;
		Player.Money = 0;
		Car.enableVehicle = true;						// goods are sold by car
		ControlCellStorage cell = ControlStorage.use.myCellStorage[(int)GameResources.BlueBerry];

		Scene.ClickGUI("Dp_2");
		EngineHost.Frames(3);
		Assert.True(ControlStorage.Show);
		Assert.Equal("5", ((UILabel)Village.Get(cell, "myCounter")).text);
		Scene.ClickGUI("By_0");
		Scene.ClickGUI("Us_0");
		Scene.ClickGUI("Us_" + (int)GameResources.Pike);	// the awards' storage icons: a pike gives 30 food,
		Scene.ClickGUI("Us_" + (int)GameResources.Malek);	// a malek 2

		Assert.Equal(3, Player.GetCount(GameResources.BlueBerry));
		Assert.Equal(cell.myTypeStorage.GetCost, Player.Money);
		Assert.Equal(37, Player.Food);						// a berry gives 5 food
		Assert.Equal(0, Player.GetCount(GameResources.Pike));
		Player.SetCount((int)GameResources.FishSoup, 1);
		Scene.ClickGUI("Dp_2");
		EngineHost.Frames(3);
		Scene.ClickGUI("Us_" + (int)GameResources.FishSoup);	// its effect: an icon on the right panel while it lasts
		Assert.True(StaticValues.lstScrMans[0].bEfFishSoup);
		Assert.Single(SaleEffectsControl.use.GetComponentsInChildren<IconEffectsUsed>());
		Assert.Empty(EngineHost.Exceptions);
	}
}
