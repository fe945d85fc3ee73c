using System;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Job 21, fishing: the game opens the lake (StaticMethods.ActivatedFishing), the player presses the
/// catch button (OnMouseUpBtn -> FishControl.HitBtn) to cast, again when it turns green on a bite,
/// then reels in by pressing and releasing the mouse while ScrProgressControl keeps the tension.
/// </summary>
public class FishingTests
{
	[Fact]
	public void CastBiteAndReelLandsAFishCountedByPlayerAndQuest()
	{
		FishHost.Start();
		int stock = FishHost.FishInStorage();

		FishHost.ClickButton();									// cast
		Assert.True(FishHost.WaitGreen(3000));					// the float flies in, bites come
		FishHost.ClickButton();									// hook the fish
		Assert.Equal(FishControl.FloatStatus.Catch, FishControl.CurStatus);

		GameObject icon = FishHost.CatchIcon();
		for (int i = 0; i < 3000 && !icon.active; i += 8)		// reel: press and release in turn
		{
			EngineHost.SetButton(0, true);
			EngineHost.Frames(4);
			EngineHost.SetButton(0, false);
			EngineHost.Frames(4);
		}
		Assert.True(icon.active);								// the caught fish shows on the panel
		Assert.Equal(1, FishControl.countFishCatch);
		Assert.Equal(stock + 1, FishHost.FishInStorage());

		EngineHost.Frames(150);									// the only bait is gone: the lake closes after 2 s
		Assert.False(StaticValues.Sea.active);
		Assert.False(ControlWindow.StateFishingPanel);
		Assert.Equal(1, Player.CountFishCatch);
		Assert.Equal(1, FishHost.quest.countCurrentAction);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AnAcceptedFishingQuestOpensTheLakeOnceItLoadsInTheNextRun()
	{
		FishHost.Start();
		Scene.ClickGUI("Dp_5");									// leave the lake
		Assert.False(StaticValues.Sea.active);
		Scene.ClickGUI("Dp_15");								// to the menu: the quest is kept

		EngineHost.Reset();
		Village.Start();										// the location starts before the lake is loaded
		EngineHost.Frames(110);
		Assert.True(StaticValues.Sea.active);
		Assert.True(ControlWindow.StateFishingPanel);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void FloatRestsAtTheEndOfASidewaysRun()
	{
		FishHost.Start();
		FishHost.ClickButton();									// cast, then leave the bites alone
		ScrFloat scrFloat = StaticValues.ScrFloat;
		bool found = false;
		for (int i = 0; i < 6000 && !found; i++)
		{
			EngineHost.Frame();
			found = Get(scrFloat, "GroupPecks").ToString() == "Big" && Get(scrFloat, "ChoiseRun").ToString() == "LeftRight"
				&& (float)Get(scrFloat, "EndPause") != 0;
		}
		Assert.True(found);										// the float reached the end of its run
		float endPause = (float)Get(scrFloat, "EndPause");
		Vector3 pos = scrFloat.myTrans.position;
		float yaw = scrFloat.myTrans.localEulerAngles.y;

		EngineHost.Frames(70);									// 1.4 s: it rests there
		Assert.Equal(endPause, (float)Get(scrFloat, "EndPause"));
		Assert.Equal(yaw, scrFloat.myTrans.localEulerAngles.y, 3);
		Assert.True(pos == scrFloat.myTrans.position);

		for (int i = 0; i < 200 && (float)Get(scrFloat, "EndPause") == endPause; i++) { EngineHost.Frame(); }
		Assert.NotEqual(endPause, (float)Get(scrFloat, "EndPause"));	// then it turns back and bites on
		Assert.Empty(EngineHost.Exceptions);
	}
}

/// <summary>
/// The way to the scene's lake: the scene's fishing quest is given and accepted with the quest
/// window's button, which opens the lake; a first fisher reads the help and plays ("Dp_11"). The
/// catch button and the icons are the fishing panel's.
/// </summary>
static class FishHost
{
	public static EditorJobs.myTaskCondition quest;

	public static void Start()
	{
		EngineHost.Reset();
		Village.Start();
		EngineHost.Frames(110);									// the lake loads 2 s after the start
		EditorJobs jobs = EditorJobs.use;
		int id = Array.FindIndex(jobs.myTasks, q => q.countCondition > 0 && q.ListCondition[0].idCondition == myGameIDs.indCountFishCatch);
		quest = jobs.myTasks[id].ListCondition[0];
		jobs.FromStoryRunQuest(id);								// a story gives the quest
		Scene.ClickGUI("Dp_10");								// accepted: the lake opens
		Assert.True(StaticValues.Sea.active);
		Scene.ClickGUI("Dp_11");								// the help's play
	}

	public static void ClickButton()
	{
		Scene.ClickGUI("ButtonCatch");
	}

	/// <summary>
	/// Runs frames until the catch button reads "catch" (true when it did).
	/// </summary>
	public static bool WaitGreen(int frames)
	{
		UILabel label = GameObject.Find("ButtonCatch").transform.FindChild("Label").GetComponent<UILabel>();
		for (int i = 0; i < frames; i++)
		{
			if (label.text == LangXML.Label(203)) return true;
			EngineHost.Frame();
		}
		return false;
	}

	public static GameObject CatchIcon() { return ((GameObject[])Get(ControlWindow.use, "iconFishGoodCatch"))[0]; }

	public static int FishInStorage()
	{
		return Player.GetCount(GameResources.Malek) + Player.GetCount(GameResources.Fish) + Player.GetCount(GameResources.RiverTrout)
			+ Player.GetCount(GameResources.Pike) + Player.GetCount(GameResources.Trout);
	}
}
