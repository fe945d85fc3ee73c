using UnityEngine;
using Xunit;

/// <summary>
/// Job 20, the deep-dive mine: a click on the scene's mine entrance and the confirm panel's button
/// start it (StaticMethods.ActivatedDeepDive), the player clicks and drags tiles through the mine
/// camera, ScrMainBox.Update runs the board.
/// </summary>
public class MineTests
{
	[Fact]
	public void SwapThatMakesALineScoresAndRefills()
	{
		MineHost.Start();

		MineHost.SwapHint();
		MineHost.Settle();

		Assert.True(ClsBox.Score >= 30);
		Assert.True(ClsBox.CountDeadBoxes >= 3);
		Assert.Equal("" + ClsBox.Score, ScrMyGui.myThis.lblScores.text);
		int water = (int)ClsBox.WaterCount;					// the timer's digit sprites: minutes and seconds of water
		string shown = "";
		foreach (pSprite digit in ScrMyGui.myThis.transform.Find("Timer").GetComponentsInChildren<pSprite>()) shown += digit.spriteName;
		Assert.Equal((water / 60).ToString("00") + "-" + (water % 60).ToString("00"), shown);
		MineHost.AssertBoardFull();
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TouchedDynamiteBlastsItsNeighbours()
	{
		MineHost.Start();
		ScrBox scrBox = ClsBox.arClsBoxes[19].scrBox;		// row 2, column 3: the bonus roll gave dynamite
		scrBox.MyGroup = ClsBox.arClsBoxes[19].MyGroup = eGroupBoxes.BoxBonus20_Dynamite;
		scrBox.SetMaterial();

		MineHost.Click(19);
		Assert.True(scrBox == null);
		Assert.True(ClsBox.CountDeadBoxes >= 9);
		Assert.True(ClsBox.Score > 0);
		MineHost.Settle();
		MineHost.AssertBoardFull();
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// The quest panel slides out at every tenth match with the block quest's line, its mark hidden
	/// below the target; the blocks reach the quest's 50 while it is out and the line shows its mark
	/// (it stayed hidden). With no move left, the player touches a bonus tile.
	/// </summary>
	[Fact]
	public void QuestLineShowsItsMarkOnceItsTargetIsReached()
	{
		MineHost.Start(myGameIDs.indBlockDestroyMine);
		GameObject mark = ScrMyGui.LinesPanel.arPanels[0].goQwestComplete;
		bool hidden = false;
		for (int i = 0; i < 100 && ClsBox.CountDeadBoxes < 50; i++)
		{
			for (int j = 0; j < 500 && ClsBox.GetScrBoxHint() == null; j++) { EngineHost.Frame(); }
			if (ClsBox.GetScrBoxHint() != null) MineHost.SwapHint(); else MineHost.Click(ClsBox.GetScrBonus().MyNum);
			MineHost.Settle();
			hidden |= !ScrMyGui.bWalkLblQuest_windowOut && !mark.active;
		}
		Assert.True(hidden);
		Assert.False(ScrMyGui.bWalkLblQuest_windowOut);		// still out at the target
		Assert.True(mark.active);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WaterRunningOutEndsTheMineAndCreditsTheResults()
	{
		EditorJobs.myTasksGame rocks = MineHost.Start(myGameIDs.indBlockDestroyMine);	// with a quest that counts the blocks broken
		int money = Player.GetCount(GameResources.Money);
		int gold = Player.GetCount(GameResources.GoldOre);
		int iron = Player.GetCount(GameResources.IronOre);
		MineHost.SwapHint();
		MineHost.Settle();

		for (int i = 0; i < 3000 && !ClsBox.bTimeEnd; i++) { EngineHost.Frame(0.06f); }	// the water drains, 0.05 a step
		Assert.True(ClsBox.bTimeEnd);
		EngineHost.Frames(25);			// the final window comes down
		MineHost.Click(0);				// the player taps the final window

		Assert.False(ScrMainBox.DeepDiveOn);
		Assert.True(MineHost.goVillage.active);
		Assert.True(ClsBox.Score >= 30);
		Assert.Equal(money + ClsBox.Score / 24, Player.GetCount(GameResources.Money));
		Assert.Equal(gold + ClsBox.CountGoldOre, Player.GetCount(GameResources.GoldOre));
		Assert.Equal(iron + ClsBox.CountIronOre, Player.GetCount(GameResources.IronOre));
		Assert.True(MineHost.goResult.active);
		Assert.Equal("AmbientLocation1", ToolsTests.Sound("ambientSource").clip.name);	// the village's sound again
		Scene.ClickGUI("Aa_5");			// the results are taken: the blocks count for the quest
		Assert.False(MineHost.goResult.active);
		Assert.Equal(ClsBox.CountDeadBoxes, rocks.ListCondition[0].countCurrentAction);
		Assert.Empty(EngineHost.Exceptions);
	}
}

/// <summary>
/// The way into the scene's mine: the player clicks the entrance, confirms (100 food) and starts
/// from the help window; the mine's camera and the board's cells.
/// </summary>
static class MineHost
{
	public static Camera camMine;
	public static GameObject goResult;
	public static GameObject goVillage;

	public static EditorJobs.myTasksGame Start(string quest = null)
	{
		EditorJobs.myTasksGame accepted = Enter(quest);
		ClickGui("btnPlay");								// a first entry opens the help
		Assert.False(ScrMyGui.myThis.goHelpWindow.active);
		return accepted;
	}

	/// <summary>
	/// A start of the program, the quest that waits for an event accepted, into the mine: the help,
	/// if it opens, is left open.
	/// </summary>
	public static EditorJobs.myTasksGame Enter(string quest = null)
	{
		EngineHost.Reset();
		Village.Start();
		EditorJobs.myTasksGame accepted = quest != null ? EnemyTests.Accept(quest) : null;
		goVillage = GameObject.Find("Location1");
		goResult = Scene.Panel(ControlWindow.use, 13);
		Player.Food = 100;									// the entrance's price
		EngineHost.Frames(150);								// LoadValues waits 3 s
		Village.ClickWorld(goVillage.transform.Find("Mine").position);
		Scene.ClickGUI("Aa_3");
		Assert.False(goVillage.active);
		EngineHost.Frame();
		camMine = ScrMainBox.myThis.myCamera;
		return accepted;
	}

	/// <summary>
	/// A button of the mine's GUI, through its camera.
	/// </summary>
	public static void ClickGui(string name)
	{
		Scene.Click(ScrMyGui.myThis.myCamera.WorldToScreenPoint(GameObject.Find(name).transform.position));
	}

	/// <summary>
	/// Drags the tile that the game's hint names onto the neighbour that makes a line.
	/// </summary>
	public static void SwapHint()
	{
		ScrBox scrBox = ClsBox.GetScrBoxHint();
		int num = scrBox.MyNum;
		Drag(num, ClsBox.SteepLeft(num, scrBox.MyGroup) ? num - 1 : ClsBox.SteepUp(num, scrBox.MyGroup) ? num - 8 :
			ClsBox.SteepRight(num, scrBox.MyGroup) ? num + 1 : num + 8);
	}

	/// <summary>
	/// Press on the tile of cell a, drag to cell b, release.
	/// </summary>
	public static void Drag(int a, int b)
	{
		EngineHost.SetMouse(Screen(a));
		EngineHost.SetButton(0, true);
		EngineHost.Frame();
		EngineHost.SetMouse(Screen(b));
		EngineHost.Frame();
		EngineHost.SetButton(0, false);
		EngineHost.Frame();
	}

	public static void Click(int a)
	{
		Scene.Click(Screen(a));
	}

	static Vector3 Screen(int num)
	{
		return camMine.WorldToScreenPoint(ClsBox.arClsBoxes[num].myPos);
	}

	public static void Settle()
	{
		for (int i = 0; i < 1500 && ClsBox.iCountBoxesInFly > 0; i++) { EngineHost.Frame(); }
		Assert.Equal(0, ClsBox.iCountBoxesInFly);
	}

	public static void AssertBoardFull()
	{
		for (int i = 0; i < 64; i++)
		{
			ClsBox clsBox = ClsBox.arClsBoxes[i];
			Assert.True(clsBox.scrBox != null, "cell " + i);
			Assert.Equal(i, clsBox.scrBox.MyNum);
			Assert.Equal(clsBox.MyGroup, clsBox.scrBox.MyGroup);
			Assert.True(clsBox.myPos == clsBox.scrBox.transform.position, "cell " + i);
		}
	}
}
