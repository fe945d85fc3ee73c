using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Jobs 11 to 13: a story dialog clicked through to its tutorial hint; a level-up that picks its skill
/// and names the new rank, the rank window and an achievement; the toasts. Clicks go through
/// ControlTouch and the GUI camera.
/// </summary>
public class StoryHudTests
{
	static Camera cam;

	[Fact]
	public void StoryIsClickedThroughAndStartsItsTrainingHint()
	{
		GameObject[] win = Windows(), fix = Fixing();
		InitStore story = Story(win[2]);
		TrainingGamePlay training = Training(fix[2]);
		GameObject tent = new GameObject("Tent");

		ControlWindow.StartingShowStore(0);		// a finished quest's story (EditorJobs)
		EngineHost.Frame();
		UILabel text = (UILabel)Get(story, "Description");
		UILabel name = (UILabel)Get(Get(story, "currentGUIPersona"), "nameHero");
		Assert.True(win[2].active);
		Assert.Equal("Our ship was wrecked in a storm", text.text);
		Assert.Equal("Airis", name.text);
		Assert.Equal("OK", ((UILabel)Get(story, "button")).text);

		Click("Aa_2");							// "next" within 0.2 s of a line: dropped
		Assert.Equal("Our ship was wrecked in a storm", text.text);
		EngineHost.Frames(10);
		Click("Aa_2");
		Assert.Equal("We reached an unknown island", text.text);
		Assert.Equal("Bat", name.text);
		Click("Aa_2");							// after the last line the story ends ...
		Assert.False(win[2].active);
		Assert.False(ControlWindow.ShowStory);
		Assert.True(TrainingGamePlay.Show);		// ... and shows its training hint
		Assert.True(fix[2].active);
		Assert.Equal("Lost? Open the help", training.myText.text);
		Click("Ed_0");							// the hint's pointer: an arrow over the tent
		Transform arrow = tent.transform.Find("Arrow");
		Assert.NotNull(arrow);
		EngineHost.Frames(760);
		Assert.True(arrow == null);				// gone after 15 s

		Click("Ed_19");							// the hint's close button: never shown again
		Assert.False(fix[2].active);
		Assert.False(TrainingGamePlay.Show);
		TrainingGamePlay.StartShow(0);
		Assert.False(fix[2].active);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LevelUpPicksItsSkillNamesTheRankAndFillsRankAndAwardWindows()
	{
		GameObject[] win = Windows(), fix = Fixing();
		Skill skill = Skills(win[16]);
		LevelInfo info = Ranks(win[17]);
		Hud(fix[0]);
		iAwards awards = Awards();
		Player.ClearAll();
		Skill.UpdateInfoSkill();				// a profile at level 1 is loaded
		EngineHost.Frame();

		Player.Practice += 450;					// a quest award: levels 2..5 at once
		Assert.Equal(5, Player.Level);
		Assert.True(win[16].active);
		Assert.Equal("5", ((UILabel)Get(skill, "curLevel")).text);
		Assert.Equal("Bonus", ((UILabel)Get(skill, "titleSkill")).text);	// LevellinkSkill[5]: tradeOperations
		Assert.Equal("Trade", ((UISprite)Get(skill, "myIcon")).spriteName);
		Assert.Equal(1.2f, Skill.tradeOperations);
		Assert.Equal(1, Skill.naturalist);		// the levels passed turn on their skills too
		Assert.Equal(1, Skill.thrift);
		EngineHost.Frames(110);					// the level and the new rank take turns
		Assert.Equal("Scout", ((UILabel)Get(skill, "curLevel")).text);
		Assert.Equal("Rank", ((UILabel)Get(skill, "_centrLabel")).text);

		Click("Cw_16");
		Assert.False(win[16].active);
		Assert.False(Skill.Show);
		Click("Dp_13");							// the HUD's level button: the rank window
		Assert.True(win[17].active);
		UILabel[] rank = (UILabel[])Get(info, "infoLevelPlayer");
		Assert.Equal(new[] { "Scout", "5", "450", "50", "Bonus", "Points" }, Array.ConvertAll(rank, l => l.text));
		GameObject[] icons = (GameObject[])Get(info, "SkillIcon");
		Assert.True(icons[9].active);
		Assert.False(icons[10].active);			// skills not reached yet

		Player.CountBuilding = 12;				// built 12 houses, the first star is at 10
		awards.gameObject.active = true;		// the award panel opens
		UISprite[] stars = (UISprite[])Get(((Array)Get(awards, "myShowAwards")).GetValue(1), "starAwards");
		Assert.Equal(new[] { "Upgrade_star", "Upgrade_star_na", "Upgrade_star_na" }, Array.ConvertAll(stars, s => s.spriteName));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ToastsSlideInOneAtATimeWithoutRepeats()
	{
		EngineHost.Reset();
		GameObject go = new GameObject("Messages");
		MessageControl toast = go.AddComponent<MessageControl>();
		Transform panel = Scene.Child(go, "Panel", true).transform;
		UISprite icon = Part<UISprite>(go, "Icon");
		UILabel text = Part<UILabel>(go, "Text");
		Set(toast, "messageTransPanel", panel);
		Set(toast, "IconMessage", icon);
		Set(toast, "TextMessage", text);
		Set(toast, "objPanel", new GameObject[] { Scene.Child(go, "Back0", true), Scene.Child(go, "Back1", true), Scene.Child(go, "Back2", true), Scene.Child(go, "Back3", true) });
		MessageControl.OneMessage noMan = (MessageControl.OneMessage)Activator.CreateInstance(typeof(MessageControl.OneMessage), true);
		noMan.indexXML = 343;
		noMan.nameSpriteIcon = "Man";
		noMan.delayMessage = 1.5f;
		Set(toast, "myMessage", new MessageControl.OneMessage[] { noMan });
		EngineHost.Frame();
		Assert.Equal(-66f, panel.localPosition.y);

		MessageControl.Show(0);					// a bush clicked with no free villager (IconOnResources)
		MessageControl.Show(0);					// clicked again: not queued twice
		MessageControl.Show(LangXML.Label(208), 2f);
		EngineHost.Frames(200);
		Assert.Equal("No free villagers", text.text);
		Assert.True(icon.enabled);
		Assert.Equal("Man", icon.spriteName);
		Assert.Equal(52f, panel.localPosition.y);

		EngineHost.Frames(250);					// it stays 1.5 s and slides out; the next one comes
		Assert.Equal("Not enough food: the villager works slowly", text.text);
		Assert.False(icon.enabled);
		EngineHost.Frames(500);
		Assert.Equal("", text.text);
		Assert.Equal(-66f, panel.localPosition.y);
		Assert.False(go.transform.Find("Back0").gameObject.active);
		Assert.Empty(EngineHost.Exceptions);
	}

	// ---- the host's part ----

	/// <summary>
	/// The GUI camera, ControlTouch with its collider prefixes and ControlWindow with its 19 window
	/// panels (closed), as a location leaves them.
	/// </summary>
	static GameObject[] Windows()
	{
		EngineHost.Reset();
		Control.MainMenu = false;								// a location is played
		ControlTouch touch = ProductionHost.Gui(out cam);
		touch.PrefixTouch.CloseWindow = "Cw";
		touch.PrefixTouch.ActiveAction = "Aa";
		touch.PrefixTouch.InputDownPanel = "Dp";
		touch.PrefixTouch.Training = "Ed";		// the hint's buttons: TrainingGamePlay names its pointer Ed_<hint>

		ControlWindow cw = new GameObject("Windows").AddComponent<ControlWindow>();
		Set(cw, "offsetLeftPanelQuest", new GameObject("LeftPanel").transform);
		Set(cw, "offsetRightPanelSale", new GameObject("RightPanel").transform);
		ControlWindow.use = cw;
		return Slots("myWindowGameProcessing", 19, false);
	}

	/// <summary>
	/// The always-shown panels (HUD, balloon, training, map, map background); training starts hidden.
	/// </summary>
	static GameObject[] Fixing()
	{
		GameObject[] fix = Slots("myFixingWindowPanel", 5, true);
		fix[2].active = false;
		return fix;
	}

	static GameObject[] Slots(string field, int n, bool active)
	{
		Type ss = typeof(ControlWindow).GetNestedType("StructSystems", BindingFlags.NonPublic);
		Array slots = Array.CreateInstance(ss, n);
		GameObject[] panels = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			object s = Activator.CreateInstance(ss, true);
			panels[i] = new GameObject(field + i);
			panels[i].active = active;
			Set(s, "myParent", panels[i]);
			slots.SetValue(s, i);
		}
		Set(ControlWindow.use, field, slots);
		return panels;
	}

	/// <summary>
	/// The story window with its "next" button and one dialog: Airis, then the bat, then training 0.
	/// </summary>
	static InitStore Story(GameObject panel)
	{
		InitStore story = panel.AddComponent<InitStore>();
		Set(((Array)Get(ControlWindow.use, "myWindowGameProcessing")).GetValue(2), "myScript", story);
		Button(panel, "Aa_2", new Vector3(0, -200, 0));
		Set(story, "Description", Part<UILabel>(panel, "Text"));
		Set(story, "button", Part<UILabel>(panel, "ButtonText"));
		Set(story, "posOrienGUI", new Vector3[3]);
		Set(story, "transPersona", Scene.Child(panel, "Persona", true).transform);
		Set(story, "transIcon", Scene.Child(panel, "Icon", true).transform);
		object gui = New(typeof(InitStore), "GUIPersona");
		Set(gui, "nameHero", Part<UILabel>(panel, "Name"));
		Set(gui, "rendHero", Part<MeshRenderer>(panel, "Hero"));
		Set(story, "currentGUIPersona", gui);
		Array persona = Array.CreateInstance(typeof(InitStore).GetNestedType("PersonaType", BindingFlags.NonPublic), 2);
		for (int i = 0; i < 2; i++)
		{
			persona.SetValue(New(typeof(InitStore), "PersonaType"), i);
			Set(persona.GetValue(i), "namePersona", i == 0 ? "Airis" : "Bat");
		}
		Set(story, "myPersona", persona);
		object info = New(typeof(InitStore), "InfoStore");
		Array lines = Array.CreateInstance(typeof(InitStore).GetNestedType("TypeMessageStory", BindingFlags.NonPublic), 2);
		for (int i = 0; i < 2; i++)
		{
			lines.SetValue(New(typeof(InitStore), "TypeMessageStory"), i);
			Set(lines.GetValue(i), "standartPersona", i);
			Set(lines.GetValue(i), "IndexMessage", 175 + i);
		}
		Set(info, "message", lines);
		Set(info, "TrainingToStartEndedStore", 0);
		Array stories = Array.CreateInstance(info.GetType(), 1);
		stories.SetValue(info, 0);
		Set(story, "myStoreGame", stories);
		story.StartInit();
		return story;
	}

	static TrainingGamePlay Training(GameObject panel)
	{
		TrainingGamePlay training = panel.AddComponent<TrainingGamePlay>();
		Button(panel, "Ed_19", new Vector3(300, 300, 0));
		training.myText = Part<UILabel>(panel, "Text");
		training.nameInd = Button(panel, "Pointer", new Vector3(300, 200, 0));
		Set(training, "GUIPanel", Scene.Child(panel, "Arrows", true).transform);
		GameObject prefab = new GameObject("ArrowWorld");
		ArrowHelpsQuest arrow = prefab.AddComponent<ArrowHelpsQuest>();
		arrow.timeMoved = 1f;
		Set(arrow, "myTrans", prefab.transform);
		Set(training, "ArrowWorld", arrow);
		object hint = New(typeof(TrainingGamePlay), "InfoTraining");
		Set(hint, "IndexXMLText", 1108);
		Set(hint, "ArrowTrue", true);
		object toTent = New(typeof(TrainingGamePlay), "InfoArrowShow");
		Set(toTent, "myTypeArrow", 0);			// World
		Set(toTent, "FindObjectName", "Tent");
		Array arrows = Array.CreateInstance(toTent.GetType(), 1);
		arrows.SetValue(toTent, 0);
		Set(hint, "myListArrow", arrows);
		Array hints = Array.CreateInstance(hint.GetType(), 1);
		hints.SetValue(hint, 0);
		Set(training, "myInfo", hints);
		training.StartInit();
		return training;
	}

	/// <summary>
	/// The level-up window: level 5 gives skill 9 (tradeOperations), named by label 467.
	/// </summary>
	static Skill Skills(GameObject panel)
	{
		Skill skill = panel.AddComponent<Skill>();
		Button(panel, "Cw_16", new Vector3(200, -200, 0));
		foreach (string f in new[] { "curLevel", "titleSkill", "dSkill", "_ButtonText", "_TitleWin", "_centrLabel", "_leftLabelSkill" })
			Set(skill, f, Part<UILabel>(panel, f));
		Set(skill, "myIcon", Part<UISprite>(panel, "Icon"));
		Set(skill, "LevellinkSkill", new int[] { 0, 0, 2, 0, 2, 9, 11, 12 });
		Array skills = Array.CreateInstance(typeof(Skill).GetNestedType("descrpSkill", BindingFlags.NonPublic), 13);
		for (int i = 0; i < 13; i++) skills.SetValue(New(typeof(Skill), "descrpSkill"), i);
		Set(skills.GetValue(9), "indexName", 467);
		Set(skills.GetValue(9), "indexDescript", 459);
		Set(skills.GetValue(9), "iconSkill", "Trade");
		Set(skill, "mySkill", skills);
		skill.StartInit();
		return skill;
	}

	static LevelInfo Ranks(GameObject panel)
	{
		LevelInfo info = panel.AddComponent<LevelInfo>();
		UILabel[] labels = new UILabel[6];
		for (int i = 0; i < 6; i++) labels[i] = Part<UILabel>(panel, "Info" + i);
		Set(info, "infoLevelPlayer", labels);
		GameObject parent = Scene.Child(panel, "Skills", true);
		GameObject[] icons = new GameObject[13];
		for (int i = 0; i < 13; i++) icons[i] = Scene.Child(parent, "Skill" + i, true);
		Set(info, "SkillIcon", icons);
		Set(info, "parentSkill", parent);
		info.localizeText = new UILabel[7];
		for (int i = 0; i < 7; i++) info.localizeText[i] = Part<UILabel>(panel, "Caption" + i);
		info.StartInit();
		return info;
	}

	/// <summary>
	/// The HUD with its level button; 100 practice a level.
	/// </summary>
	static void Hud(GameObject panel)
	{
		PanelResourcGUI hud = panel.AddComponent<PanelResourcGUI>();
		Button(panel, "Dp_13", new Vector3(-300, -300, 0));
		hud.PracticeTable = new float[] { 0, 0, 100, 200, 300, 400, 500, 600 };
		hud.myNumsStruct = new UILabel[6];
		for (int i = 0; i < 6; i++) hud.myNumsStruct[i] = Part<UILabel>(panel, "Count" + i);
		hud.myLevelValue = Part<UISlider>(panel, "Bar");
		Set(hud, "effectsRunIsPlayingGame", new ParticleSystem[] { Part<ParticleSystem>(panel, "Up"), Part<ParticleSystem>(panel, "Task") });
		Set(hud, "startScale", new Vector3[6]);
		Set(hud, "myIconUpPanel", new Transform[] { Scene.Child(panel, "IconWater", true).transform });
		hud.StartInit();
	}

	/// <summary>
	/// The award panel (closed): twelve awards on page 0; award 1 counts buildings, stars at 10, 50, 100.
	/// </summary>
	static iAwards Awards()
	{
		GameObject go = new GameObject("Awards");
		go.active = false;
		iAwards awards = go.AddComponent<iAwards>();
		Array list = Array.CreateInstance(typeof(iAwards).GetNestedType("infoIAwards", BindingFlags.NonPublic), 12);
		for (int i = 0; i < 12; i++)
		{
			object a = New(typeof(iAwards), "infoIAwards");
			Set(a, "theCounter", true);
			Set(a, "valueCounter", new int[] { 10, 50, 100 });
			UISprite[] stars = { Part<UISprite>(go, "Star0"), Part<UISprite>(go, "Star1"), Part<UISprite>(go, "Star2") };
			foreach (UISprite star in stars) star.spriteName = "Upgrade_star_na";
			Set(a, "starAwards", stars);
			Set(a, "curLabelValue", Part<UILabel>(go, "Value"));
			list.SetValue(a, i);
		}
		Set(awards, "myShowAwards", list);
		Set(awards, "listActiveObj", new GameObject[0]);
		Array pages = Array.CreateInstance(typeof(iAwards).GetNestedType("ListPage", BindingFlags.NonPublic), 3);
		for (int i = 0; i < 3; i++)
		{
			pages.SetValue(New(typeof(iAwards), "ListPage"), i);
			Set(pages.GetValue(i), "pageList", new GameObject[0]);
		}
		Set(awards, "myPageActive", pages);
		return awards;
	}

	/// <summary>
	/// A GUI button: a collider named by its touch prefix and suffix, in front of the GUI camera.
	/// </summary>
	static GameObject Button(GameObject panel, string name, Vector3 pos)
	{
		GameObject go = Scene.Child(panel, name, true);
		go.transform.localPosition = pos;
		go.transform.localScale = new Vector3(100, 40, 1);
		go.AddComponent<BoxCollider>();
		return go;
	}

	static void Click(string name)
	{
		Scene.Click(cam.WorldToScreenPoint(GameObject.Find(name).transform.position));
	}

	internal static object New(Type owner, string nested)
	{
		return Activator.CreateInstance(owner.GetNestedType(nested, BindingFlags.NonPublic), true);
	}
}
