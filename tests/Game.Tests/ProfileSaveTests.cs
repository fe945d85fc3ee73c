using System.IO;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Jobs 24 and 25: profiles made, chosen and removed through the main menu's clicks; a location
/// left through the HUD's back button and started again.
/// </summary>
public class ProfileSaveTests
{
	/// <summary>
	/// A first start: no profiles and no saved games on the disk.
	/// </summary>
	static void FirstInstall()
	{
		if (Directory.Exists(SaveLoad.SavePath)) Directory.Delete(SaveLoad.SavePath, true);
		PreviewLabs.PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// First start: the name window asks for a name, which becomes the player; the last profile
	/// cannot be removed (warning); a taken name is refused (warning); a second profile is made and
	/// chosen; removing it falls back to the first, and the list on the disk keeps only that one.
	/// The options' music slider sets the music's volume where it is pressed; the achievements show.
	/// </summary>
	[Fact]
	public void ProfilesAreMadeChosenAndRemovedInTheMenu()
	{
		EngineHost.Reset();
		FirstInstall();
		Scene.Build();
		EngineHost.Frames(2);
		ScrMainMenu_GUI menu = StaticValues.MainMenu_GUI.GetComponent<ScrMainMenu_GUI>();
		Assert.Equal(ScrMainMenu_GUI.eWindow.Enter_name, ScrMainMenu_GUI.curWindow);

		menu.uiEnterName.text = "Anna";				// typed into the name field
		Scene.ClickMenu("OkEn");
		Assert.Equal("Anna", Player.Name);
		Assert.Equal("Anna", menu.lblCurPlayer.text);

		Scene.ClickMenu("BtnCurPlayer");
		Scene.ClickMenu("BtnDel");
		Assert.Equal(ScrMainMenu_GUI.eWindow.Attention, ScrMainMenu_GUI.curWindow);
		Assert.Equal(LangXML.Label(199), menu.uiAttention.text);
		Scene.ClickMenu("OkAt");

		Scene.ClickMenu("BtnNP");
		menu.uiEnterName.text = "Anna";
		Scene.ClickMenu("OkEn");
		Assert.Equal(LangXML.Label(198), menu.uiAttention.text);	// taken
		Scene.ClickMenu("OkAt");
		menu.uiEnterName.text = "Boris";
		Scene.ClickMenu("OkEn");
		Scene.ClickMenu("BtnChoice");
		Assert.Equal("Boris", Player.Name);
		Player.Money = 75;

		Scene.ClickMenu("BtnCurPlayer");
		Scene.ClickMenu("Pl_1");
		Scene.ClickMenu("BtnDel");
		Assert.Contains("Boris", menu.uiQuestion.text);
		Scene.ClickMenu("OkQ");

		Assert.Equal("Anna", Player.Name);
		Assert.Equal(0, Player.Money);
		Scene.ClickMenu("BtnChoice");				// back to the main menu
		Scene.ClickMenu("BtnOptions");
		EngineHost.Frames(15);
		Transform music = StaticValues.MainMenu_GUI.transform.Find("Options/Sl_Music");	// 3 wide
		Scene.Click(menu.myCamera.WorldToScreenPoint(music.position - new Vector3(0.6f, 0, 0)));
		Assert.Equal(30, Control.volumeMusic);
		Scene.ClickMenu("OkO");
		Player.CountBuilding = 12;					// 12 houses built: the first star is at 10
		Scene.ClickMenu("BtnAwards");
		Assert.Equal("Upgrade_star", StaticValues.MainMenu_GUI.transform.Find("GameAwards/Award1/Star0").GetComponent<UISprite>().spriteName);
		Assert.False(StaticValues.MainMenu_GUI.transform.Find("GameAwards/Award4").gameObject.active);	// one page at a time
		Assert.Empty(EngineHost.Exceptions);
		Player.ClearProfiles();						// the program starts again
		Assert.Equal(1, Player.CountProfiles);
		Assert.Equal("Anna", Player.Name);
	}

	/// <summary>
	/// Mended fault: the name field never showed its default name, so OK on a first start without
	/// typing asked for a name.
	/// </summary>
	[Fact]
	public void OkOnAFirstStartWithoutTypingTakesTheDefaultName()
	{
		EngineHost.Reset();
		FirstInstall();
		Scene.Build();
		EngineHost.Frames(2);

		Scene.ClickMenu("OkEn");

		Assert.Equal(LangXML.Label(344), Player.Name);
	}

	/// <summary>
	/// An object of the scene's prefab list (InfoPrefabs) put in the location: named as its prefab
	/// when bought (the shop does so), else named as made ("(Clone)").
	/// </summary>
	static T Place<T>(string name, bool bought = true) where T : Fabric
	{
		foreach (InfoPrefabs.myInstantingPrefabs l in InfoPrefabs.use.ListInstant)
			foreach (InfoPrefabs.InfoObject o in l.ListPrefabs)
				if (o.prefab != null && o.prefab.name == name)
				{
					T f = ((GameObject)Object.Instantiate(o.prefab)).GetComponent<T>();
					if (bought) f.name = name;
					return f;
				}
		return null;
	}

	// the bush on a cell (the scene's and the growth's are named alike)
	static myEnvir BushAt(int cell)
	{
		return (myEnvir)System.Array.Find(Object.FindObjectsOfType(typeof(myEnvir)), b => ((myEnvir)b).pIndex == cell);
	}

	/// <summary>
	/// In a location the player has the scene's tree cut, an income tent 4 s into its 20 s, a
	/// kitchen cooking, a box container (made, not bought) with one box bought, a shop purchase and
	/// a grown mirrored bush; the HUD's back button leaves it for the menu and the program ends.
	/// Started again, Play restores the location: the tree once and still cut, the tent's timer
	/// goes on from 4 s, the kitchen finishes its dish, the container holds two boxes, the shop
	/// counts its purchase, the bush is mirrored, and the money is kept.
	/// </summary>
	[Fact]
	public void ALocationLeftAndStartedAgainIsRestored()
	{
		EngineHost.Reset();
		FirstInstall();
		Village.Start();
		Player.Food = 5;
		Village.ClickWorld(GameObject.Find("Tree").transform.position);
		EngineHost.Frames(250);						// a man walks there and cuts it
		Assert.Equal("FixTree", Object.FindObjectsOfType(typeof(NotCollected))[0].name);	// cut
		myTent tent = Place<myTent>("Tent");
		tent.InitStartSettings(2525);
		Place<myTent>("Kitchen").InitStartSettings(2530);
		myContainer box = Place<myContainer>("CargoContainer", false);	// as a quest's box storage makes it
		box.InitStartInstant(2535);
		Place<myEnvir>("BerryBush", false).InitStartSettings(-2540);	// as GrowthEnvir grows it
		ControlShop.use.SetCurrentSell = "0,0,0,0,0,1,0,";	// a tent bought
		Player.Money = 500;
		Player.Water = Player.Herbs = 1;
		ControlWindow.StartingShowKitchen();
		Assert.True(ControlKitchen.use.GetWorkingRecipe(2));	// tea
		box.ClickCurrentIcon();
		EngineHost.Frames(200);						// 4 s
		Assert.Equal(200, Player.Money);
		EditorJobs.use.ShowWindowTask(0);			// the first quest: accepted, done and paid (50$)
		EditorJobs.AcceptTrue();
		EditorJobs.RegisterPerformAction(myGameIDs.indHelpMan);
		ControlWindow.ShowQuest(0);
		ControlWindow.HideFinishQuest();
		EditorJobs.use.ShowWindowTask(1);			// the next one, given by it: one of two tents
		EditorJobs.AcceptTrue();
		EditorJobs.RegisterInstanceObject("Tent");

		Scene.ClickGUI("Dp_15");
		Assert.Null(GameObject.Find("Tent"));

		EngineHost.Reset();							// the program starts again
		Village.Start();

		tent = GameObject.Find("Tent").GetComponent<myTent>();
		Assert.Equal(2525, tent.pIndex);
		Assert.InRange(tent.BalanceBonus, 14f, 16f);	// 4 or 5 of its 20 s were saved
		box = GameObject.Find("CargoContainer").GetComponent<myContainer>();
		Assert.Same((Material)Get(box, "boxMat"), ((Renderer[])Get(box, "boxLink"))[1].material);
		Assert.Equal("0,0,0,0,0,1,0,", ControlShop.use.GetCurrentSell);
		Assert.True(BushAt(2540).transform.Find("model").localScale.x < 0f);
		Assert.Equal(250, Player.Money);
		Assert.Equal(StateTask.confirmFinish, EditorJobs.use.myTasks[0].myState);	// paid: not given again
		Assert.True(EditorJobs.idProcessing(1));
		Assert.Equal(1, EditorJobs.use.myTasks[1].ListCondition[0].countCurrentAction);
		Object[] trees = Object.FindObjectsOfType(typeof(NotCollected));
		Assert.Single(trees);						// the scene's tree, once, and still cut
		Assert.False(((Component)trees[0]).collider.enabled);
		EngineHost.Frames(850);						// 17 s: the dish (1 + 2 s late) and the income are ready
		Assert.Equal(1, Player.GetCount(GameResources.Tea));
		Assert.True((bool)Get(tent, "ReadyBonus"));
	}

	/// <summary>
	/// A mirrored bush is saved with a negative cell: leaving for the menu and playing again in the
	/// same run puts it back mirrored on its cell (the saved line was read as no cell at all).
	/// </summary>
	[Fact]
	public void AMirroredBushComesBackMirrored()
	{
		EngineHost.Reset();
		FirstInstall();
		Village.Start();
		Place<myEnvir>("BerryBush").InitStartSettings(-2540);

		Scene.ClickGUI("Dp_15");
		Scene.Play();

		myEnvir bush = BushAt(2540);
		Assert.Equal(2540, bush.pIndex);
		Assert.Equal("-2540", bush.RetSaveInfo());
	}

	/// <summary>
	/// The kitchen's saved line ("recipe,seconds,") handed back at a start, with the kitchen window
	/// closed: the dish goes on and ends as food (it read past the list's end, could not start on
	/// the closed window, and credited resource 0).
	/// </summary>
	[Fact]
	public void ADishResumedAtTheStartEndsAsFood()
	{
		EngineHost.Reset();
		FirstInstall();
		Village.Start();
		Place<myTent>("Kitchen").InitStartSettings(2530);

		ControlKitchen.use.SetStateRecipe = "2,6,";
		EngineHost.Frames(500);						// 1 + 2 s, then the 6 s left

		Assert.Equal(1, Player.GetCount(GameResources.Tea));
		Assert.Equal(0, Player.GetCount(0));
	}

	/// <summary>
	/// A shop line saved when the shop had one cell fewer is handed back at a start: the cells it
	/// holds get their purchases (it read past the line's end and threw).
	/// </summary>
	[Fact]
	public void AShopLineWithFewerCellsIsRead()
	{
		EngineHost.Reset();
		FirstInstall();
		Village.Start();

		ControlShop.use.SetCurrentSell = "0,0,0,0,0,1,";

		Assert.Equal("0,0,0,0,0,1,0,", ControlShop.use.GetCurrentSell);
	}

	/// <summary>
	/// A finished building comes back at a start without its foundation (removed as it is
	/// placed); its Start no longer looks for it and runs to the end.
	/// </summary>
	[Fact]
	public void ARestoredBuildingStartsWithoutItsFoundation()
	{
		EngineHost.Reset();
		FirstInstall();
		Village.Start();
		Place<myTent>("Tent").InitStartSettings(2525);
		Scene.ClickGUI("Dp_15");
		EngineHost.Exceptions.Clear();

		Scene.Play();
		EngineHost.Frame();

		Assert.Empty(EngineHost.Exceptions);
		Assert.False(GameObject.Find("Tent").GetComponent<myTent>().StateFoundation);
	}
}
