using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

// Quests (job 10): the scene's EditorJobs with its quest windows (InitQuts in ControlWindow's panels 4
// and 5), counted by the game's own events, paid through Player, and the scene's quest objects that follow the state.
public class QuestTests
{
	static GameObject Panel(int i)
	{
		return global::Scene.Panel(ControlWindow.use, i);
	}

	[Fact]
	public void QuestIsShownAcceptedCountedByTheRadioGameAndPaid()
	{
		EngineHost.Reset();
		Village.Start();
		EditorJobs jobs = EditorJobs.use;
		int radio = (int)IdentifierQuest.minigameRepairRadio;

		jobs.FromStoryRunQuest(radio);		// a story ends and gives the quest
		Assert.Equal(StateTask.Start, EditorJobs.idActiveState(radio));
		Assert.True(Panel(4).active);
		Assert.Equal("Repair the radio", ((UILabel)Field(jobs, "WindowTask", "Title")).text);
		GameObject icon = GameObject.Find("Ts_" + radio);	// the quest's icon on the left panel blinks its arrow
		Transform iconArrow = icon.transform.Find("Arrow");

		global::Scene.ClickGUI("Dp_10");	// the accept button
		Assert.True(EditorJobs.idProcessing(radio));
		EngineHost.Frames(400);
		Assert.Null(icon.GetComponent<ArrowQuestControl>());
		Assert.True(iconArrow == null);

		ControlWindow.StateRadioGame = false;	// the radio mini-game closes
		Assert.True(EditorJobs.idFinishCondition(radio, 0));
		Assert.Equal(StateTask.Finish, EditorJobs.idActiveState(radio));

		int money = Player.GetCount(GameResources.Money);
		global::Scene.ClickGUI("Ts_" + radio);	// the icon of a finished quest opens the award window
		Assert.True(Panel(5).active);
		global::Scene.ClickGUI("Aa_4");		// "get the award"
		Assert.Equal(money + 100, Player.GetCount(GameResources.Money));
		Assert.True(EditorJobs.idFinishQuest(radio));
		Assert.False(Panel(5).active);
	}

	/// <summary>
	/// The first scene's radio quest, given and accepted with the window's button, shows the
	/// mini-game icon on the HUD; a tap on the icon starts the radio.
	/// </summary>
	[Fact]
	public void AnAcceptedRadioQuestShowsTheMiniGameIconThatStartsTheRadio()
	{
		EngineHost.Reset();
		Village.Start();

		EditorJobs.use.FromStoryRunQuest((int)IdentifierQuest.minigameRepairRadio);
		global::Scene.ClickGUI("Dp_10");			// the accept button
		Assert.True(ControlWindow.use.IconLabelRadioGame.active);
		global::Scene.ClickGUI("Mg_2");

		Assert.True(StaticValues.RadioOn);
		Assert.NotNull(StaticValues.Radio.GetComponent<ScrRadioMain>());
	}

	/// <summary>
	/// Location 1's wreckage opens to clicks at its quest's accept; each click counts it.
	/// </summary>
	[Fact]
	public void QuestObjectOpensOnAcceptAndItsClicksCountTheQuest()
	{
		EngineHost.Reset();
		Village.Start();
		myDecor crash = Find<myDecor>("Crash");
		ClickWorld(crash.transform.position);	// its quest not given: no click
		Assert.False(crash.collider.enabled);

		EnemyTests.Accept("Crash");
		Assert.True(crash.collider.enabled);
		for (int i = 0; i < 3; i++) ClickWorld(crash.transform.position);
		Assert.Equal(0, EditorJobs.idBalanceCondition(IdentifierQuest.collectedCrash, 0));
		Assert.True(EditorJobs.idFinishQuest(IdentifierQuest.collectedCrash));
		Assert.False(crash.collider.enabled);
	}

	/// <summary>
	/// Location 1's wave detector is built in two steps, each opened by its quest's accept: a man
	/// works each step, which finishes its quest and changes the model.
	/// </summary>
	[Fact]
	public void MultiStepObjectIsBuiltStepByStepByItsQuests()
	{
		EngineHost.Reset();
		Village.Start();
		myComplexObj detector = Find<myComplexObj>("Detector");
		MeshFilter model = detector.GetComponent<MeshFilter>();
		Assert.False(detector.collider.enabled);
		for (int step = 0; step < 2; step++)
		{
			int id = (int)IdentifierQuest.instalWaveDetectorCrash + step;
			Mesh before = model.mesh;
			EditorJobs.use.FromStoryRunQuest(id);
			global::Scene.ClickGUI("Dp_10");
			Assert.True(detector.collider.enabled);
			ClickWorld(detector.transform.position);
			global::Scene.ClickGUI("Aa_0");		// a man goes to work
			Until(() => EditorJobs.idFinishQuest(id), 3000);
			Assert.True(EditorJobs.idFinishQuest(id));
			Assert.False(detector.collider.enabled);
			Assert.NotSame(before, model.mesh);
		}
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// The pier opens to work at its quest's accept; mended, the boat shows at the next start of the
	/// location in the same run (the menu, then Play).
	/// </summary>
	[Fact]
	public void MendedPierShowsTheBoatAtTheNextLocationStart()
	{
		EngineHost.Reset();
		Village.Start();
		myStateObjects pier = Find<myStateObjects>("PierBroken");
		Assert.False(pier.collider.enabled);		// given, not accepted: not clickable

		EnemyTests.Accept("BoatQ");
		Assert.True(pier.collider.enabled);			// the accept opens it
		ClickWorld(pier.transform.position);
		global::Scene.ClickGUI("Aa_0");
		Until(() => EditorJobs.idFinishCondition(IdentifierQuest.RepairPierBroken, 1), 3000);
		Assert.True(EditorJobs.idFinishCondition(IdentifierQuest.RepairPierBroken, 1));
		Assert.False(Find<Boat>("Boat").myCol.enabled);

		global::Scene.ClickGUI("Dp_15");
		global::Scene.Play();
		EngineHost.Frame();
		Boat boat = Find<Boat>("Boat");
		Assert.True(boat.myCol.enabled);
		Assert.Equal(new Vector3(992.5f, 0, 702.5f), boat.transform.position);
	}

	/// <summary>
	/// The scene's repeatable quest: RepeatQuest counts the gold, the third award is scaled by the
	/// location, and paid it is given again.
	/// </summary>
	[Fact]
	public void RepeatQuestCountsMoneyPaysByLocationAndComesBack()
	{
		EngineHost.Reset();
		Village.Start();
		int id = global::Scene.Savings;
		EditorJobs.use.FromStoryRunQuest(id);
		global::Scene.ClickGUI("Dp_10");
		Player.Money = 0;

		Player.AddCount(GameResources.Money, 500);	// the HUD update checks the repeat quests
		Assert.Equal(StateTask.Finish, EditorJobs.idActiveState(id));

		Player.lastLocationInputGame = 3;
		int food = Player.Food;
		global::Scene.ClickGUI("Ts_" + id);
		global::Scene.ClickGUI("Aa_4");
		Player.lastLocationInputGame = 1;
		Assert.Equal(food + 30, Player.Food);		// the third award times the location
		Assert.Equal(StateTask.Start, EditorJobs.idActiveState(id));	// given again
		Assert.False(EditorJobs.AcceptingQuest(id));
	}

	static object Field(object o, string a, string b)
	{
		object x = o.GetType().GetField(a, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		return x.GetType().GetField(b, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(x);
	}
}
