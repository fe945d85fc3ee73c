using UnityEngine;
using Xunit;

/// <summary>
/// Job 7: a production building turns its two inputs into its product; a kitchen recipe turns its
/// ingredients into a dish.
/// </summary>
public class ProductionTests
{
	/// <summary>
	/// A built production building: a click takes its inputs, and once its 3 s have passed a
	/// second click gives its product.
	/// </summary>
	[Fact]
	public void ProductionBuildingTakesItsInputsAndGivesItsProduct()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		myTent smoke = Village.TentPrefab(2f).GetComponent<myTent>();
		Village.Set(smoke, "myType", TypeHouse.Production);
		InitializeInformationPanel info = (InitializeInformationPanel)Village.Get(smoke, "myInfoPanel");
		Village.Set(info, "FirstProduct", GameResources.Fish);
		Village.Set(info, "TwoProduct", GameResources.Water);
		info.countFirstProduct = 2;
		info.countTwoProduct = 1;
		Village.Set(smoke, "myAwardsTouch", new AwardsClick[] { new AwardsClick(GameResources.FishSoup, 1) });
		smoke.CurrentTimeRestoreBonus = 3f;
		smoke.InitStartSettings(Village.FreeBlock(5529));	// placed as built, as a saved location restores it
		Player.SetCount((int)GameResources.Fish, 3);
		Player.Water = 1;
		EngineHost.Frame();

		Village.ClickWorld(smoke.transform.position);
		EngineHost.Frames(30);								// the second input goes after 0.5 s
		Assert.Equal(1, Player.GetCount(GameResources.Fish));
		Assert.Equal(0, Player.Water);
		Village.ClickWorld(smoke.transform.position);		// not ready yet: nothing
		Assert.Equal(0, Player.GetCount(GameResources.FishSoup));
		EngineHost.Frames(150);								// 3 s
		Village.ClickWorld(smoke.transform.position);

		Assert.Equal(1, Player.GetCount(GameResources.FishSoup));
		Assert.Equal(1, Player.GetCount(GameResources.Fish));	// not started again
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// A click on the built kitchen opens its window; the first recipe's button ("Kt_0") takes fish
	/// and water, and after the recipe's 10 s the fish soup is counted.
	/// </summary>
	[Fact]
	public void KitchenRecipeTurnsIngredientsIntoADish()
	{
		ControlKitchen.myRecipe recipe;
		myTent kitchen = Kitchen(out recipe);

		Village.ClickWorld(kitchen.transform.position);
		Assert.True(ControlKitchen.Show);
		Scene.ClickGUI("Kt_0");
		Assert.Equal(1, Player.Water);
		Assert.Equal(0, Player.GetCount(GameResources.Fish));
		Scene.ClickGUI("Kt_0");								// no fish left: nothing taken
		Assert.Equal(1, Player.Water);
		EngineHost.Frames(520);								// 10 s and the 0.2 s of the finish

		Assert.Equal(1, Player.GetCount(GameResources.FishSoup));
		Assert.Equal(1, Player.CountKitchenUseRecipe);
		Assert.False(recipe.Finish);						// the recipe can be cooked again
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// A dish cooks on while the kitchen window is closed ("Cl_6"), and its recipe is free again.
	/// </summary>
	[Fact]
	public void KitchenDishIsCookedWithTheWindowClosed()
	{
		ControlKitchen.myRecipe recipe;
		myTent kitchen = Kitchen(out recipe);

		Village.ClickWorld(kitchen.transform.position);
		Scene.ClickGUI("Kt_0");
		Scene.ClickGUI("Cl_6");
		Assert.False(ControlKitchen.Show);
		EngineHost.Frames(520);

		Assert.Equal(1, Player.GetCount(GameResources.FishSoup));
		Assert.False(recipe.Finish);
		Assert.Empty(EngineHost.Exceptions);
	}

	// a started location with a built kitchen and the stock for the scene's first recipe
	static myTent Kitchen(out ControlKitchen.myRecipe recipe)
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		recipe = ((ControlKitchen.myRecipe[])Village.Get(ControlKitchen.use, "KitchenRecipe"))[0];
		myTent kitchen = Village.TentPrefab(2f).GetComponent<myTent>();
		Village.Set(kitchen, "myType", TypeHouse.Kitchen);
		kitchen.InitStartSettings(Village.FreeBlock(5529));
		Player.Water = 2;
		Player.SetCount((int)GameResources.Fish, 1);
		EngineHost.Frame();
		return kitchen;
	}
}
