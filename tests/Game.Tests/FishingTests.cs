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
		Assert.Equal(3, Player.CountFishCatch);
		Assert.Equal(1, FishHost.quest.countCurrentAction);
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
/// The host's part of fishing: the village windows it touches (ControlWindow's fishing panel with its
/// bait and catch icons, storage, skills, messages, the quest keeper), the catch button seen by the
/// main camera, and StaticValues that loads the scene's sea (Scene.Sea).
/// </summary>
static class FishHost
{
	public static Camera cam;
	public static Transform button;
	public static EditorJobs.myTaskCondition quest;
	static GameObject[] icons;

	public static void Start()
	{
		EngineHost.Reset();
		Player.CountFishCatch = 2;								// a returning fisher: no help window
		Village();
		Scene.Sea();
		new GameObject("StaticValues").AddComponent<StaticValues>();
		EngineHost.Frames(110);									// the sea loads after 2 s
		StaticMethods.ActivatedFishing();
		EngineHost.Frame();
	}

	public static void ClickButton()
	{
		Scene.Click(cam.WorldToScreenPoint(button.position));
	}

	/// <summary>
	/// Runs frames until the catch button reads "catch" (true when it did).
	/// </summary>
	public static bool WaitGreen(int frames)
	{
		UILabel label = button.FindChild("Label").GetComponent<UILabel>();
		for (int i = 0; i < frames; i++)
		{
			if (label.text == LangXML.Label(203)) return true;
			EngineHost.Frame();
		}
		return false;
	}

	public static GameObject CatchIcon() { return icons[0]; }

	public static int FishInStorage()
	{
		return Player.GetCount(GameResources.Malek) + Player.GetCount(GameResources.Fish) + Player.GetCount(GameResources.RiverTrout)
			+ Player.GetCount(GameResources.Pike) + Player.GetCount(GameResources.Trout);
	}

	static void Village()
	{
		GameObject goCam = new GameObject("Main Camera");
		goCam.tag = "MainCamera";
		cam = goCam.AddComponent<Camera>();
		GameObject goButton = new GameObject("ButtonCatch");
		goButton.transform.position = new Vector3(0, 0, 10);
		goButton.AddComponent<BoxCollider>().size = new Vector3(2, 1, 0.1f);
		goButton.AddComponent<OnMouseUpBtn>().num = 1;
		MineHost.Child<UILabel>(goButton, "Label");
		MineHost.Child<UISlicedSprite>(goButton, "Background");
		button = goButton.transform;

		ControlWindow window = new GameObject("ControlWindow").AddComponent<ControlWindow>();
		window.PanelFishing = new GameObject("PanelFishing");
		GameObject[] bites = new GameObject[2];
		for (int i = 0; i < bites.Length; i++) { bites[i] = MineHost.Child<Transform>(window.PanelFishing, "Bite" + i).gameObject; }
		icons = new GameObject[5];
		UISprite[] sprites = new UISprite[5];
		for (int i = 0; i < icons.Length; i++)
		{
			icons[i] = MineHost.Child<Transform>(window.PanelFishing, "Catch" + i).gameObject;
			sprites[i] = MineHost.Child<UISprite>(icons[i], "Icon");
		}
		Set(window, "biteForFishing", bites);
		Set(window, "iconFishGoodCatch", icons);
		Set(window, "iconFishCatch", sprites);
		Set(window, "offsetHelpFish", MineHost.Child<Transform>(window.PanelFishing, "Help"));
		Set(window, "offsetWinShowFish", MineHost.Child<Transform>(window.PanelFishing, "Show"));
		Set(window, "offsetLeftPanelQuest", new GameObject("LeftPanel").transform);
		Set(window, "offsetRightPanelSale", new GameObject("RightPanel").transform);
		window.PanelFishing.SetActiveRecursively(false);
		ControlWindow.use = window;

		BuildingTests.Skills();		// skills off: one bait

		GameObject goStorage = new GameObject("Storage");
		goStorage.active = false;
		ControlStorage storage = goStorage.AddComponent<ControlStorage>();
		storage.myCellStorage = new ControlCellStorage[Enum.GetValues(typeof(GameResources)).Length];
		foreach (GameResources res in new[] { GameResources.Malek, GameResources.Fish, GameResources.RiverTrout, GameResources.Pike, GameResources.Trout })
		{
			storage.myCellStorage[(int)res] = MineHost.Child<ControlCellStorage>(goStorage, res.ToString());
		}
		storage.StartInit();

		GameObject goMessage = new GameObject("Message");
		MessageControl message = goMessage.AddComponent<MessageControl>();
		Set(message, "messageTransPanel", MineHost.Child<Transform>(goMessage, "Panel"));
		Set(message, "IconMessage", MineHost.Child<UISprite>(goMessage, "Icon"));
		Set(message, "TextMessage", MineHost.Child<UILabel>(goMessage, "Text"));
		GameObject[] panels = new GameObject[4];
		for (int i = 0; i < 4; i++) { panels[i] = MineHost.Child<Transform>(goMessage, "Back" + i).gameObject; }
		Set(message, "objPanel", panels);
		Set(message, "myMessage", new MessageControl.OneMessage[0]);

		EditorJobs jobs = new GameObject("EditorJobs").AddComponent<EditorJobs>();
		quest = new EditorJobs.myTaskCondition();
		quest.myType = EditorJobs.typeCondition.CounterObject;
		quest.idCondition = myGameIDs.indCountFishCatch;
		quest.countFormalAction = 3;
		EditorJobs.myTasksGame task = new EditorJobs.myTasksGame();
		task.myState = StateTask.Accept;
		task.AcceptQuest = true;
		task.ListCondition = new EditorJobs.myTaskCondition[] { quest };
		jobs.myTasks = new EditorJobs.myTasksGame[] { task };
	}

}
