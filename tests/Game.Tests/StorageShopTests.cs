using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 7, 8 and 9: production and kitchen recipes, the storage window, the shop window.
/// </summary>
public class StorageShopTests
{
	/// <summary>
	/// A shop cell on tab 0: its buy button (collider "Sh_i") in front of the shop camera.
	/// </summary>
	static ControlCellShop Cell(int i, GameObject prefab, int max, IdentifierQuest quest, params RequiredDescription[] required)
	{
		GameObject go = new GameObject("Cell" + i);
		go.transform.parent = Tiles()[0].transform;
		ControlCellShop cell = go.AddComponent<ControlCellShop>();
		CellShop c = new CellShop();
		c.prefabCell = prefab;
		c.maxCountBuy = max;
		c.myRequired = required;
		Village.Set(c, "curBuyCount", Village.Part<UILabel>(go, "Count"));
		c.ButtonLabel = Village.Part<UILabel>(go, "ButtonLabel");
		cell.myCellShop = c;
		DescriptionUINGUI ui = (DescriptionUINGUI)Activator.CreateInstance(typeof(DescriptionUINGUI), true);
		ui.myTextRequired = new TextRequired[required.Length];
		for (int r = 0; r < required.Length; r++)
		{
			ui.myTextRequired[r] = (TextRequired)Activator.CreateInstance(typeof(TextRequired), true);
			ui.myTextRequired[r].CountText = Village.Part<UILabel>(go, "Req" + r);
		}
		cell.myUICell = ui;
		cell.buttonOk = new GameObject("Sh_" + i);
		cell.buttonOk.transform.parent = go.transform;
		cell.buttonOk.transform.position = Scene_ShopCamera.position + new Vector3(-3 + 2 * i, 0, 10);
		cell.buttonOk.AddComponent<BoxCollider>();
		cell.myBackFon = Village.Part<UISlicedSprite>(go, "Back");
		cell.ShowTextButton = Village.Part<UILabel>(go, "Text");
		Village.Set(cell, "myIdQuest", quest);
		return cell;
	}

	static Transform Scene_ShopCamera { get { return GameObject.Find("CameraShop").transform; } }

	static GameObject[] Tiles() { return (GameObject[])Village.Get(ControlWindow.use, "tileShopPanel"); }

	/// <summary>
	/// The shop window of the started location: five tab panels, its background (a collider in
	/// front of the GUI camera) and the HUD's shop button.
	/// </summary>
	static void Shop()
	{
		GameObject[] tiles = new GameObject[5];
		for (int i = 0; i < 5; i++) { tiles[i] = Village.Inactive("Tab" + i); }
		Village.Set(ControlWindow.use, "tileShopPanel", tiles);
		GameObject fon = Village.HudButton("FonShop", new Vector3(0, 0, 20));
		fon.GetComponent<BoxCollider>().size = new Vector3(1000, 1000, 1);
		fon.active = false;
		Village.Set(ControlWindow.use, "FonShop", fon);
		Village.HudButton("Dp_0", new Vector3(-4, 3, 10));
	}

	public static myTent BuyTent(out ControlCellShop cell)
	{
		Shop();
		cell = Cell(0, Village.TentPrefab(2f), 2, IdentifierQuest.None, new RequiredDescription { myTypeRes = GameResources.Money, countRes = 30 });
		Player.Money = 100;
		Scene.ClickGUI("Dp_0");
		EngineHost.Frames(3);
		Scene.Click(Scene_ShopCamera.GetComponent<Camera>().WorldToScreenPoint(cell.buttonOk.transform.position));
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
		Shop();
		RequiredDescription money = new RequiredDescription { myTypeRes = GameResources.Money, countRes = 30 };
		ControlCellShop free = Cell(0, Village.TentPrefab(2f), 2, IdentifierQuest.None, money);
		ControlCellShop poor = Cell(1, Village.TentPrefab(2f), 2, IdentifierQuest.None, new RequiredDescription { myTypeRes = GameResources.Wood, countRes = 5 });
		ControlCellShop limit = Cell(2, Village.TentPrefab(2f), 1, IdentifierQuest.None, money);
		ControlCellShop quest = Cell(3, Village.TentPrefab(2f), 2, IdentifierQuest.instalUpTents, money);
		limit.myCellShop.CountBuyPrefabs = 1;
		Player.Money = 100;

		Scene.ClickGUI("Dp_0");
		EngineHost.Frames(3);

		Assert.True(Tiles()[0].active);
		Assert.True(free.buttonOk.active);
		Assert.False(poor.buttonOk.active);
		Assert.Equal(Color.red, poor.myUICell.myTextRequired[0].CountText.color);
		Assert.False(limit.buttonOk.active);
		Assert.False(quest.buttonOk.active);

		Scene.Click(Scene_ShopCamera.GetComponent<Camera>().WorldToScreenPoint(free.buttonOk.transform.position));

		Assert.False(((GameObject)Village.Get(ControlWindow.use, "FonShop")).active);
		Assert.True(ControlTouch.ModeHand);
		Assert.True(ControlTouch.BuyMode);
		Assert.True(Village.Held.GetCreateShop);
		Assert.True(Village.Held.gameObject.active);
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
		ControlStorage storage = ControlStorage.use;
		int berry = (int)GameResources.BlueBerry;
		Type mt = typeof(ControlStorage).GetNestedType("MappingTable", System.Reflection.BindingFlags.NonPublic);
		Array table = Array.CreateInstance(mt, Player.CountResources);
		for (int i = 0; i < table.Length; i++) table.SetValue(Activator.CreateInstance(mt), i);
		Village.Set(table.GetValue(berry), "myType", Enum.ToObject(mt.GetField("myType").FieldType, 0));
		Village.Set(storage, "myTable", table);
		storage.myCellStorage = new ControlCellStorage[Player.CountResources];
		storage.StartInit();
		GameObject go = new GameObject("Berry");
		go.transform.parent = storage.transform;
		ControlCellStorage cell = go.AddComponent<ControlCellStorage>();
		cell.myTypeStorage = new ControlStorage.StorageCell();
		cell.myTypeStorage.myTypeCell = GameResources.BlueBerry;
		cell.myTypeStorage.SetCost = 12;
		Scene.Fill(cell, 2);
		Collider[] buttons = (Collider[])Village.Get(cell, "myColBut");
		buttons[0].transform.position = new Vector3(-2, 5001, 10);
		buttons[1].transform.position = new Vector3(2, 5001, 10);
		cell.CorrectingStorageCell(5);
		Village.HudButton("Dp_2", new Vector3(0, -3, 10));
		Player.Food = 0;
		Player.Money = 0;
		Car.enableVehicle = true;						// goods are sold by car

		Scene.ClickGUI("Dp_2");
		EngineHost.Frames(3);
		Assert.True(ControlStorage.Show);
		Assert.Equal("5", ((UILabel)Village.Get(cell, "myCounter")).text);
		Camera gui = GameObject.Find("CameraGUI").GetComponent<Camera>();
		Scene.Click(gui.WorldToScreenPoint(buttons[0].transform.position));	// By_
		Scene.Click(gui.WorldToScreenPoint(buttons[1].transform.position));	// Us_

		Assert.Equal(3, Player.GetCount(GameResources.BlueBerry));
		Assert.Equal(12, Player.Money);
		Assert.Equal(5, Player.Food);						// a berry gives 5 food
	}
}
