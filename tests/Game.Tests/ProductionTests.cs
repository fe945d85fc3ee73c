using UnityEngine;
using Xunit;

/// <summary>
/// Job 7: a production building turns its two inputs into its product; a kitchen recipe turns its
/// ingredients into a dish.
/// </summary>
public class ProductionTests
{
	/// <summary>
	/// The shop's production building, built: a click takes its inputs, 2 fish and 1 wood, and once
	/// its 20 s have passed a second click gives its product, dried fish.
	/// </summary>
	[Fact]
	public void ProductionBuildingTakesItsInputsAndGivesItsProduct()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		Player.Money = 30;
		myTent smoke = Village.Build("Production");
		Player.SetCount((int)GameResources.Fish, 3);
		Player.SetCount((int)GameResources.Wood, 1);

		Village.ClickWorld(smoke.transform.position);
		EngineHost.Frames(30);								// the second input goes after 0.5 s
		Assert.Equal(1, Player.GetCount(GameResources.Fish));
		Assert.Equal(0, Player.GetCount(GameResources.Wood));
		Village.ClickWorld(smoke.transform.position);		// not ready yet: nothing
		Assert.Equal(0, Player.GetCount(GameResources.DriedFood));
		EngineHost.Frames(1000);							// 20 s
		Village.ClickWorld(smoke.transform.position);

		Assert.Equal(1, Player.GetCount(GameResources.DriedFood));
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

	// a started location with the shop's kitchen, built, and the stock for the scene's first recipe
	static myTent Kitchen(out ControlKitchen.myRecipe recipe)
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		recipe = ((ControlKitchen.myRecipe[])Village.Get(ControlKitchen.use, "KitchenRecipe"))[0];
		Player.Money = 30;
		myTent kitchen = Village.Build("Kitchen");
		Player.Water = 2;
		Player.SetCount((int)GameResources.Fish, 1);
		EngineHost.Frame();
		return kitchen;
	}
}
