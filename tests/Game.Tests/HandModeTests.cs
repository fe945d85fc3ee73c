using UnityEngine;
using Xunit;

/// <summary>
/// Job 4: a bought building in the hand follows the mouse over the grid, its cells turn red over
/// occupied cells and green over free ones, and a click places it as a foundation that blocks
/// the villagers' walk grid.
/// </summary>
public class HandModeTests
{
	[Fact]
	public void BoughtBuildingIsDraggedAndPlacedOnFreeCells()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		ControlCellShop cell;
		myTent tent = StorageShopTests.BuyTent(out cell);
		Renderer[] cells = (Renderer[])Village.Get(tent, "rendCellPlace");

		Village.DragTo(tent, 5630 - 101);					// over the rock
		Assert.Equal(5630 - 101, tent.pIndex);
		Assert.True(tent.RedCount > 0);
		Assert.Same(Init.use.matGame[1], cells[4].material);

		int free = Village.FreeBlock(5529);
		Village.DragTo(tent, free);
		Assert.Equal(0, tent.RedCount);
		Assert.Same(Init.use.matGame[0], cells[4].material);
		Scene.Click(Input.mousePosition);					// any tap with no red cell places it

		Assert.False(ControlTouch.ModeHand);
		Assert.True(tent.StateFoundation);
		Assert.Equal(70, Player.Money);
		Assert.Equal(1, cell.myCellShop.CountBuyPrefabs);
		Assert.True(_MatrixCell.mC[free + 101].Free);
		Vector3 centre = _MatrixCell.mC[free].posCell + new Vector3(0.5f, 0, -0.5f);
		Assert.Equal(-2, Village.Walk(centre));				// the villagers walk round it
	}

	/// <summary>
	/// In hand mode (HUD "Dp_1") a tap picks up a built tent, which follows the mouse; a second tap
	/// sets it down and its "Ok" icon places it: the cells it left are free again (a tent bought and
	/// dropped before, as the options left hand mode, doesn't keep the tap from picking). Picked up once
	/// more, its "ToStore" icon and the confirm panel's button sell it back to the shop.
	/// </summary>
	[Fact]
	public void BuiltTentIsMovedAndSold()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		Player.Money = 100;
		myTent tent = Village.Build("Tent");				// bought for 30 and built
		ControlCellShop cell = Village.ShopCell("Tent");
		int from = tent.pIndex;
		int to = from - 303;								// 3 cells left on the screen
		Vector3 left = _MatrixCell.mC[from].posCell + new Vector3(0.5f, 0, -0.5f);
		Vector3 taken = _MatrixCell.mC[to].posCell + new Vector3(0.5f, 0, -0.5f);
		EngineHost.Frame();
		Scene.ClickGUI("Dp_0");								// a second tent in the hand, dropped as the options leave hand mode
		EngineHost.Frames(3);
		Scene.Click(GameObject.Find("CameraShop").GetComponent<Camera>().WorldToScreenPoint(cell.buttonOk.transform.position));
		Scene.ClickGUI("Dp_14");
		Scene.ClickGUI("Cl_18");

		Scene.ClickGUI("Dp_1");
		Village.ClickWorld(tent.transform.position);
		Village.DragTo(tent, to);
		Village.ClickWorld(tent.transform.position);		// a second tap sets it down
		Assert.True(tent.transform.Find("Ok").renderer.enabled);	// its icons are drawn
		Village.ClickWorld(tent.transform.Find("Ok").position);

		Assert.False(ControlTouch.ModeHand);
		Assert.Equal(to, tent.pIndex);
		Assert.False(_MatrixCell.mC[from + 101].Free);
		Assert.True(_MatrixCell.mC[to + 101].Free);
		Assert.Equal(-1, Village.Walk(left));
		Assert.Equal(-2, Village.Walk(taken));

		Scene.ClickGUI("Dp_1");
		Village.ClickWorld(tent.transform.position);
		Village.ClickWorld(tent.transform.position);
		Village.ClickWorld(tent.transform.Find("ToStore").position);
		Assert.True(InitActionHouse.use.Show);
		Scene.ClickGUI("Aa_3");

		Assert.True(tent == null);
		Assert.Equal(110, Player.Money);					// sold back for 40
		Assert.Equal(0, cell.myCellShop.CountBuyPrefabs);
		Assert.False(_MatrixCell.mC[to + 101].Free);
		Assert.Equal(-1, Village.Walk(taken));
		Assert.False(ControlTouch.ModeHand);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// A built tent picked up and moved seven rows down the screen stays under the cursor: a tap
	/// there sets it down and its "Ok" icon places it on that cell.
	/// </summary>
	[Fact]
	public void TentMovedFarDownTheScreenIsSetDownAtTheCursor()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		Player.Money = 100;
		myTent tent = Village.Build("Tent");
		int from = tent.pIndex, to = Village.FreeBlock(from + 696);	// 7 rows down, 4 cells left
		Assert.True(to / 100 - from / 100 >= 7);
		EngineHost.Frame();

		Scene.ClickGUI("Dp_1");
		Village.ClickSeen(tent.transform.position);
		Vector3 cursor = Input.mousePosition + Camera.main.WorldToScreenPoint(_MatrixCell.mC[to].posCell) - Camera.main.WorldToScreenPoint(_MatrixCell.mC[from].posCell);
		EngineHost.SetMouse(cursor);
		EngineHost.Frame();
		Assert.InRange(cursor.y, 0, Screen.height);
		Scene.Click(cursor);								// a tap at the cursor sets it down
		Assert.True(tent.transform.Find("Ok").renderer.enabled);
		Assert.Equal(to, tent.pIndex);
		Village.ClickSeen(tent.transform.Find("Ok").position);

		Assert.False(ControlTouch.ModeHand);
		Assert.Equal(to, tent.pIndex);
		Assert.True(_MatrixCell.mC[to + 101].Free);
	}

	/// <summary>
	/// A built tent picked up goes back to its place, with its sleeping places, when another
	/// building is tapped (which is picked up and frees its own).
	/// </summary>
	[Fact]
	public void PickedUpTentGoesBackWithItsSleepingPlacesWhenAnotherIsTapped()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		Player.Money = 100;
		myTent first = Village.Build("Tent"), second = Village.Build("Tent");
		int from = first.pIndex;
		Vector3 enter = StaticValues.lstTents[0].PosEnter;	// the first one's
		EngineHost.Frame();

		Scene.ClickGUI("Dp_1");
		Village.ClickWorld(first.transform.position);
		Assert.Single(StaticValues.lstTents);
		Village.ClickWorld(second.transform.position);

		Assert.Equal(from, first.pIndex);
		Assert.Same(second, Village.Held);
		Assert.Equal(enter, Assert.Single(StaticValues.lstTents).PosEnter);
	}
}
