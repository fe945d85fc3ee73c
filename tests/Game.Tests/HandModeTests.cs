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
		Assert.True(tent.RedCounr > 0);
		Assert.Same(Init.use.matGame[1], cells[4].material);

		int free = Village.FreeBlock(5529);
		Village.DragTo(tent, free);
		Assert.Equal(0, tent.RedCounr);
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
}
