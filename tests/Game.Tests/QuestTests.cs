using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

// Quests (job 10): EditorJobs with its quest windows (InitQuts in ControlWindow's panels 4 and 5),
// counted by the game's own events, paid through Player, and the quest objects that follow the state.
public class QuestTests
{
	// The scene part: ControlWindow with its window panels, the quest and award windows on panels 4
	// and 5, the radio mini-game icon, and the EditorJobs object.
	static EditorJobs Scene(params EditorJobs.myTasksGame[] quests)
	{
		ControlWindow cw = new GameObject("ControlWindow").AddComponent<ControlWindow>();
		Type ss = typeof(ControlWindow).GetNestedType("StructSystems", BindingFlags.NonPublic);
		Array panels = Array.CreateInstance(ss, 19);
		for (int i = 0; i < 19; i++)
		{
			object s = Activator.CreateInstance(ss, true);
			GameObject p = new GameObject("Window" + i);
			p.SetActiveRecursively(false);
			Set(s, "myParent", p);
			panels.SetValue(s, i);
		}
		Set(cw, "myWindowGameProcessing", panels);
		Set(cw, "offsetLeftPanelQuest", new GameObject("LeftPanel").transform);
		Set(cw, "offsetRightPanelSale", new GameObject("RightPanel").transform);
		cw.IconLabelRadioGame = new GameObject("IconRadio");
		ControlWindow.use = cw;
		PanelResourcGUI hud = new GameObject("HUD").AddComponent<PanelResourcGUI>();	// counters, not started: shows nothing
		typeof(PanelResourcGUI).GetField("use", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, hud);

		EditorJobs jobs = new GameObject("EditorJobs").AddComponent<EditorJobs>();
		jobs.myTasks = quests;
		Set(jobs, "WindowTask", QuestWindow(Panel(panels, 4), true));
		Set(jobs, "WindowFinish", QuestWindow(Panel(panels, 5), false));
		return jobs;
	}

	static GameObject Panel(Array panels, int i)
	{
		object s = panels.GetValue(i);
		return (GameObject)s.GetType().GetField("myParent").GetValue(s);
	}

	/// <summary>
	/// The first scene's EditorJobs on Scene.Build's scene: the list of Scene.Quests, the quest and
	/// award windows on the window slots 4 and 5.
	/// </summary>
	internal static EditorJobs SceneJobs()
	{
		Transform win = GameObject.Find("Windows").transform;
		EditorJobs jobs = new GameObject("EditorJobs").AddComponent<EditorJobs>();
		jobs.myTasks = global::Scene.Quests();
		Set(jobs, "WindowTask", QuestWindow(win.Find("Window_4").gameObject, true));
		Set(jobs, "WindowFinish", QuestWindow(win.Find("Window_5").gameObject, false));
		return jobs;
	}

	/// <summary>
	/// The first scene's radio quest, given and accepted with the window's button, shows the
	/// mini-game icon on the HUD; a tap on the icon starts the radio.
	/// </summary>
	[Fact]
	public void AnAcceptedRadioQuestShowsTheMiniGameIconThatStartsTheRadio()
	{
		EngineHost.Reset();
		global::Scene.Build();
		EditorJobs jobs = SceneJobs();
		GameObject icon = HudButton("Ag_0", new Vector3(4, -3, 10));
		icon.active = false;
		GameObject.Find("Windows").GetComponent<ControlWindow>().IconLabelRadioGame = icon;
		HudButton("Dp_10", new Vector3(-4, -3, 10));
		Village.Touch.PrefixTouch.ActiveGame = "Ag";
		EngineHost.Register("Prefab/RadioRepair/RadioMain", MiniHost.Radio());
		EngineHost.Frames(2);
		global::Scene.Play();

		jobs.FromStoryRunQuest(Array.FindIndex(jobs.myTasks, q => q.ListCondition[0].idCondition == "RadioMG"));
		global::Scene.ClickGUI("Dp_10");			// the accept button
		Assert.True(icon.active);
		global::Scene.ClickGUI("Ag_0");

		Assert.True(StaticValues.RadioOn);
		Assert.NotNull(StaticValues.Radio.GetComponent<ScrRadioMain>());
	}

	static InitQuts QuestWindow(GameObject panel, bool start)
	{
		InitQuts w = panel.AddComponent<InitQuts>();
		w.StartQuestWindow = start;
		Set(w, "ActiveAccept", global::Scene.Child(panel, "Accept", true));
		Set(w, "CloseOk", global::Scene.Child(panel, "Ok", true));
		Set(w, "Title", Part<UILabel>(panel, "Title"));
		Set(w, "Description", Part<UILabel>(panel, "Description"));
		Type ci = typeof(InitQuts).GetNestedType("ConditionInit", BindingFlags.NonPublic);
		Array cond = Array.CreateInstance(ci, 3);
		InitQuts.AwardsInit[] awards = new InitQuts.AwardsInit[3];
		for (int i = 0; i < 3; i++)
		{
			object c = Activator.CreateInstance(ci, true);
			GameObject line = global::Scene.Child(panel, "Condition" + i, true);
			Set(c, "Parent", line);
			Set(c, "IconDone", Part<UISprite>(line, "Done"));
			Set(c, "textCondit", Part<UILabel>(line, "Text"));
			Set(c, "currentTextNum", Part<UILabel>(line, "Current"));
			Set(c, "maxTextNum", Part<UILabel>(line, "Max"));
			Set(c, "activeCounter", global::Scene.Child(line, "Counter", true));
			Set(c, "ButtonShow", global::Scene.Child(line, "Help", true));
			cond.SetValue(c, i);
			GameObject aw = global::Scene.Child(panel, "Award" + i, true);
			awards[i] = new InitQuts.AwardsInit();
			Set(awards[i], "Parent", aw);
			awards[i].icon = Part<UISprite>(aw, "Icon");
			awards[i].countAward = Part<UILabel>(aw, "Count");
		}
		Set(w, "ConditionText", cond);
		Set(w, "iAwards", awards);
		w.localizeLabel = new UILabel[6];
		for (int i = 0; i < 6; i++) w.localizeLabel[i] = Part<UILabel>(panel, "Label" + i);
		ArrowMoved arrow = new GameObject("ArrowQuest").AddComponent<ArrowMoved>();
		arrow.gameObject.AddComponent<UISlicedSprite>();
		arrow.InitStart = true;
		arrow.timeMoved = 1f;
		Set(w, "ArrowQuest", arrow);
		return w;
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
		EditorJobs jobs = Scene(Quest("Repair the radio", EditorJobs.typeCondition.PerformAction, "RadioMG", 1, GameResources.Money, 100));
		// the quest icon on the left panel blinks its arrow until the quest is accepted
		GameObject icon = new GameObject("Ts_0");
		ArrowMoved iconArrow = Part<ArrowMoved>(icon, "Arrow");
		iconArrow.gameObject.AddComponent<UISlicedSprite>();
		iconArrow.timeMoved = 1f;
		ArrowQuestControl blink = icon.AddComponent<ArrowQuestControl>();
		blink.intervalTimeShow = 0.1f;
		EngineHost.Frame();

		jobs.FromStoryRunQuest(0);		// a story ends and gives the quest
		Assert.Equal(StateTask.Start, EditorJobs.idActiveState(0));
		Assert.True(Panel(ControlWindowPanels(), 4).active);
		Assert.Equal("Repair the radio", ((UILabel)Field(jobs, "WindowTask", "Title")).text);

		EditorJobs.AcceptTrue();		// the accept button
		Assert.True(EditorJobs.idProcessing(0));
		EngineHost.Frames(250);
		Assert.Null(icon.GetComponent<ArrowQuestControl>());
		Assert.True(iconArrow == null);

		ControlWindow.StateRadioGame = false;	// the radio mini-game closes
		Assert.True(EditorJobs.idFinishCondition(0, 0));
		Assert.Equal(StateTask.Finish, EditorJobs.idActiveState(0));

		int money = Player.GetCount(GameResources.Money);
		ControlWindow.ShowQuest(0);			// the icon of a finished quest opens the award window
		Assert.True(Panel(ControlWindowPanels(), 5).active);
		ControlWindow.HideFinishQuest();	// "get the award"
		Assert.Equal(money + 100, Player.GetCount(GameResources.Money));
		Assert.True(EditorJobs.idFinishQuest(0));
		Assert.False(Panel(ControlWindowPanels(), 5).active);
	}

	[Fact]
	public void QuestObjectOpensOnAcceptAndItsClicksCountTheQuest()
	{
		EngineHost.Reset();
		EditorJobs.myTasksGame q = Quest("Collect", EditorJobs.typeCondition.CounterObject, "Stone", 2, GameResources.Food, 10);
		q.myState = StateTask.Start;
		EditorJobs jobs = Scene(Fill(q));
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
		EditorJobs jobs = Scene(q);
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
		EditorJobs jobs = Scene(q);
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

	static Array ControlWindowPanels()
	{
		return (Array)typeof(ControlWindow).GetField("myWindowGameProcessing", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ControlWindow.use);
	}

	static object Field(object o, string a, string b)
	{
		object x = o.GetType().GetField(a, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		return x.GetType().GetField(b, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(x);
	}
}
