using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

// Quests (job 10): the scene's EditorJobs with its quest windows (InitQuts in ControlWindow's panels 4
// and 5), counted by the game's own events, paid through Player, and the quest objects that follow the state.
public class QuestTests
{
	// location 1 started from the scene, its EditorJobs holding the given quests
	static EditorJobs Jobs(params EditorJobs.myTasksGame[] quests)
	{
		Village.Start();
		EditorJobs.use.myTasks = quests;
		return EditorJobs.use;
	}

	static GameObject Panel(int i)
	{
		return global::Scene.Panel(ControlWindow.use, i);
	}

	static EditorJobs.myTasksGame Quest(string title, EditorJobs.typeCondition type, string id, int count, GameResources award, int awardCount)
	{
		EditorJobs.myTasksGame q = new EditorJobs.myTasksGame();
		q.strTitle = title;
		EditorJobs.myTaskCondition c = new EditorJobs.myTaskCondition();
		c.strConditionTitle = title;
		c.myType = type;
		c.idCondition = id;
		c.countFormalAction = count;
		c.CounterNum = true;
		q.ListCondition = new EditorJobs.myTaskCondition[] { c };
		RequiredDescription r = new RequiredDescription();
		r.formalName = award.ToString();
		r.countRes = awardCount;
		r.myTypeRes = award;
		q.ListFinishAwards = new RequiredDescription[] { r };
		return q;
	}

	[Fact]
	public void QuestIsShownAcceptedCountedByTheRadioGameAndPaid()
	{
		EngineHost.Reset();
		EditorJobs jobs = Jobs(Quest("Repair the radio", EditorJobs.typeCondition.PerformAction, "RadioMG", 1, GameResources.Money, 100));

		jobs.FromStoryRunQuest(0);		// a story ends and gives the quest
		Assert.Equal(StateTask.Start, EditorJobs.idActiveState(0));
		Assert.True(Panel(4).active);
		Assert.Equal("Repair the radio", ((UILabel)Field(jobs, "WindowTask", "Title")).text);
		GameObject icon = GameObject.Find("Ts_0");	// the quest's icon on the left panel blinks its arrow
		Transform iconArrow = icon.transform.Find("Arrow");

		global::Scene.ClickGUI("Dp_10");	// the accept button
		Assert.True(EditorJobs.idProcessing(0));
		EngineHost.Frames(400);
		Assert.Null(icon.GetComponent<ArrowQuestControl>());
		Assert.True(iconArrow == null);

		ControlWindow.StateRadioGame = false;	// the radio mini-game closes
		Assert.True(EditorJobs.idFinishCondition(0, 0));
		Assert.Equal(StateTask.Finish, EditorJobs.idActiveState(0));

		int money = Player.GetCount(GameResources.Money);
		ControlWindow.ShowQuest(0);			// the icon of a finished quest opens the award window
		Assert.True(Panel(5).active);
		ControlWindow.HideFinishQuest();	// "get the award"
		Assert.Equal(money + 100, Player.GetCount(GameResources.Money));
		Assert.True(EditorJobs.idFinishQuest(0));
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
		EditorJobs jobs = EditorJobs.use;

		jobs.FromStoryRunQuest(Array.FindIndex(jobs.myTasks, q => q.ListCondition[0].idCondition == "RadioMG"));
		global::Scene.ClickGUI("Dp_10");			// the accept button
		Assert.True(ControlWindow.use.IconLabelRadioGame.active);
		global::Scene.ClickGUI("Mg_2");

		Assert.True(StaticValues.RadioOn);
		Assert.NotNull(StaticValues.Radio.GetComponent<ScrRadioMain>());
	}

	[Fact]
	public void QuestObjectOpensOnAcceptAndItsClicksCountTheQuest()
	{
		EngineHost.Reset();
		EditorJobs.myTasksGame q = Quest("Collect", EditorJobs.typeCondition.CounterObject, "Stone", 2, GameResources.Food, 10);
		q.myState = StateTask.Start;
		EditorJobs jobs = Jobs(Fill(q));
		myDecor stone = new GameObject("Stone").AddComponent<myDecor>();
		stone.gameObject.AddComponent<BoxCollider>().enabled = false;
		stone.countClick = 5;
		Set(stone, "nameObjectTask", "Stone");
		Set(stone, "myIdQuest", IdentifierQuest.collectedCrash);
		EngineHost.Frame();

		stone.touchClick();				// clicks before the accept count nothing
		Assert.False(stone.collider.enabled);
		Assert.Equal(2, EditorJobs.idBalanceCondition(IdentifierQuest.collectedCrash, 0));

		jobs.ShowWindowTask((int)IdentifierQuest.collectedCrash);
		EditorJobs.AcceptTrue();
		Assert.True(stone.collider.enabled);
		stone.touchClick();
		stone.touchClick();
		Assert.Equal(0, EditorJobs.idBalanceCondition(IdentifierQuest.collectedCrash, 0));
		Assert.True(EditorJobs.idFinishQuest(IdentifierQuest.collectedCrash));
	}

	[Fact]
	public void StateObjectFollowsItsQuest()
	{
		EngineHost.Reset();
		EditorJobs.myTasksGame q = Quest("Clear the altar", EditorJobs.typeCondition.InputButton, "Altar", 1, GameResources.Practice, 5);
		q.myState = StateTask.Start;
		EditorJobs jobs = Jobs(q);
		myStateObjects altar = StateObject("Altar", 0);
		EngineHost.Frame();
		Assert.False(altar.collider.enabled);		// given, not accepted: not clickable

		jobs.ShowWindowTask(0);
		EditorJobs.AcceptTrue();
		Assert.True(altar.collider.enabled);		// the accept opens it

		Action(altar).GetFinish = true;
		altar.ActionEnded = true;					// its work is done: the quest's condition
		Assert.Equal(StateTask.Finish, EditorJobs.idActiveState(0));

		myStateObjects next = StateObject("Altar2", 0);	// an object of a finished quest starts finished
		EngineHost.Frame();
		Assert.True(next.collider.enabled);
		Assert.True(Action(next).GetFinish);
	}

	static InitializeActionPanel Action(myStateObjects obj)
	{
		return (InitializeActionPanel)typeof(myStateObjects).GetField("myInitAction", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
	}

	static myStateObjects StateObject(string name, int idQuest)
	{
		GameObject go = new GameObject(name);
		BoxCollider col = go.AddComponent<BoxCollider>();
		myStateObjects obj = go.AddComponent<myStateObjects>();
		InfoRegisterTask info = new InfoRegisterTask();
		info.myId = idQuest;
		info.Register = true;
		info.ActiveName = "Altar";
		Set(obj, "myInfoTask", info);
		Set(obj, "myInitAction", new InitializeActionPanel());
		Set(obj, "myCol", col);
		return obj;
	}

	[Fact]
	public void RepeatQuestCountsMoneyPaysByLocationAndComesBack()
	{
		EngineHost.Reset();
		EditorJobs.myTasksGame q = Quest("Save money", EditorJobs.typeCondition.CounterObject, "Money", Player.Money + 50, GameResources.Food, 1);
		q.QuestRepeat = true;
		q.myState = StateTask.Start;
		RequiredDescription third = new RequiredDescription();
		third.countRes = 10;
		third.myTypeRes = GameResources.Water;
		q.ListFinishAwards = new RequiredDescription[] { q.ListFinishAwards[0], q.ListFinishAwards[0], third };
		EditorJobs jobs = Jobs(q);
		RepeatQuest repeat = new GameObject("RepeatQuest").AddComponent<RepeatQuest>();
		RepeatQuest.RepeatInfo info = new RepeatQuest.RepeatInfo();
		info.IdQuest = 0;
		info.ResCondition = new GameResources[] { GameResources.Money };
		repeat.myRepeat = new RepeatQuest.RepeatInfo[] { info };
		repeat.StartInit();
		jobs.ShowWindowTask(0);
		EditorJobs.AcceptTrue();

		Player.AddCount(GameResources.Money, 50);	// the HUD update checks the repeat quests
		Assert.Equal(StateTask.Finish, EditorJobs.idActiveState(0));

		Player.lastLocationInputGame = 3;
		int water = Player.Water;
		jobs.ShowWindowTask(0);
		jobs.AcceptFinishQuest();
		Player.lastLocationInputGame = 1;
		Assert.Equal(water + 30, Player.Water);		// the third award times the location
		Assert.Equal(StateTask.Start, EditorJobs.idActiveState(0));	// given again
		Assert.False(EditorJobs.AcceptingQuest(0));
	}

	static EditorJobs.myTasksGame[] Fill(EditorJobs.myTasksGame q)
	{
		EditorJobs.myTasksGame[] quests = new EditorJobs.myTasksGame[(int)IdentifierQuest.collectedCrash + 1];
		for (int i = 0; i < quests.Length; i++) quests[i] = new EditorJobs.myTasksGame();
		quests[(int)IdentifierQuest.collectedCrash] = q;
		return quests;
	}

	static object Field(object o, string a, string b)
	{
		object x = o.GetType().GetField(a, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		return x.GetType().GetField(b, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(x);
	}
}
