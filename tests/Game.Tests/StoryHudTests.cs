using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Jobs 11 to 13 on the first scene's windows: a story dialog clicked through to its tutorial hint; a
/// level-up that picks its skill and names the new rank, the rank window and an achievement; the
/// toasts. Clicks go through ControlTouch and the GUI camera.
/// </summary>
public class StoryHudTests
{
	[Fact]
	public void StoryIsClickedThroughAndStartsItsTrainingHint()
	{
		EngineHost.Reset();
		Village.Start();
		InitStore story = InitStore.use;
		GameObject win = story.gameObject, hint = ((Component)typeof(TrainingGamePlay).GetField("use", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).gameObject;
		Assert.False(hint.active);

		EditorJobs.RegisterPerformAction(myGameIDs.indHelpMan);	// quest 0's wounded man is healed
		Scene.ClickGUI("Ts_0");
		Scene.ClickGUI("Aa_4");					// its award starts its story
		EngineHost.Frame();
		UILabel text = (UILabel)Get(story, "Description");
		UILabel name = (UILabel)Get(Get(story, "currentGUIPersona"), "nameHero");
		Assert.True(win.active);
		Assert.Equal("Our ship was wrecked in a storm", text.text);
		Assert.Equal("Airis", name.text);
		Assert.Equal("OK", ((UILabel)Get(story, "button")).text);

		Scene.ClickGUI("Aa_2");					// "next" within 0.2 s of a line: dropped
		Assert.Equal("Our ship was wrecked in a storm", text.text);
		EngineHost.Frames(10);
		Scene.ClickGUI("Aa_2");
		Assert.Equal("We reached an unknown island", text.text);
		Assert.Equal("Bat", name.text);
		Scene.ClickGUI("Aa_2");					// after the last line the story ends ...
		Assert.False(win.active);
		Assert.False(ControlWindow.ShowStory);
		Assert.True(TrainingGamePlay.Show);		// ... and shows its training hint
		Assert.True(hint.active);
		Assert.Equal("Lost? Open the help", hint.GetComponent<TrainingGamePlay>().myText.text);
		Scene.ClickGUI("Ed_0");					// the hint's pointer: an arrow over the bush
		Transform arrow = GameObject.Find("BerryBush").transform.Find("Arrow");
		Assert.NotNull(arrow);
		EngineHost.Frames(760);
		Assert.True(arrow == null);				// gone after 15 s

		Scene.ClickGUI("Ed_19");				// the hint's close button: never shown again
		Assert.False(hint.active);
		Assert.False(TrainingGamePlay.Show);
		TrainingGamePlay.StartShow(0);
		Assert.False(hint.active);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Hints after a quest's accept, at the next tap: the mine quest's hint points at the mine; the
	/// tents' quest shows hint 15 at the first foundation.
	/// </summary>
	[Fact]
	public void AcceptedQuestsShowTheirHints()
	{
		EngineHost.Reset();
		Village.Start();
		TrainingGamePlay hint = (TrainingGamePlay)typeof(TrainingGamePlay).GetField("use", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		EditorJobs.use.FromStoryRunQuest((int)IdentifierQuest.researchMine);
		Scene.ClickGUI("Dp_10");
		Scene.ClickGUI("Cl_4");
		Assert.False(TrainingGamePlay.Show);
		ClickWorld(GameObject.Find("BerryBush").transform.position);	// the next tap
		EngineHost.Frames(30);
		Assert.True(TrainingGamePlay.Show);
		Assert.Equal("The mine gives more ore", hint.myText.text);
		Scene.ClickGUI("Ed_1");
		Assert.NotNull(GameObject.Find("Mine").transform.Find("Arrow"));
		Scene.ClickGUI("Ed_19");

		EditorJobs.use.FromStoryRunQuest((int)IdentifierQuest.instalUpTents);
		Scene.ClickGUI("Dp_10");
		Scene.ClickGUI("Cl_4");
		ControlCellShop cell;
		myTent tent = StorageShopTests.BuyTent(out cell);
		DragTo(tent, FreeBlock(5529));
		Scene.Click(Input.mousePosition);			// placed: its foundation
		EngineHost.Frames(60);
		Assert.True(TrainingGamePlay.Show);
		Assert.Equal("The villagers need a new home", hint.myText.text);
	}

	[Fact]
	public void LevelUpPicksItsSkillNamesTheRankAndFillsRankAndAwardWindows()
	{
		EngineHost.Reset();
		Village.Start();
		Skill skill = Scene.Panel(ControlWindow.use, 16).GetComponent<Skill>();
		LevelInfo info = Scene.Panel(ControlWindow.use, 17).GetComponent<LevelInfo>();
		iAwards awards = Control.gameAwardPanel;	// the achievements panel (closed)

		Player.Practice += 1650;				// a quest award: levels 2..5 at once
		Assert.Equal(5, Player.Level);
		Assert.True(skill.gameObject.active);
		Assert.Equal("5", ((UILabel)Get(skill, "curLevel")).text);
		Assert.Equal("Fisher", ((UILabel)Get(skill, "titleSkill")).text);	// LevellinkSkill[5]: fishery
		Assert.Equal("fishery", ((UISprite)Get(skill, "myIcon")).spriteName);
		Assert.Equal(0, Skill.fishery);			// one bait more
		Assert.Equal(1, Skill.naturalist);		// the levels passed turn on their skills too
		Assert.Equal(1, Skill.thrift);
		EngineHost.Frames(110);					// the level and the new rank take turns
		Assert.Equal("Scout", ((UILabel)Get(skill, "curLevel")).text);
		Assert.Equal("Rank", ((UILabel)Get(skill, "_centrLabel")).text);

		ControlWindow.StartingShowStore(0);		// a quest's story waits for the level-up window
		EngineHost.Frames(60);
		Assert.False(InitStore.use.gameObject.active);
		Scene.ClickGUI("Cl_16");
		Assert.False(skill.gameObject.active);
		Assert.False(Skill.Show);
		EngineHost.Frames(60);
		Assert.True(InitStore.use.gameObject.active);
		Scene.ClickGUI("Dp_13");				// the HUD's level button: the rank window
		Assert.True(info.gameObject.active);
		UILabel[] rank = (UILabel[])Get(info, "infoLevelPlayer");
		Assert.Equal(new[] { "Scout", "5", "1650", "850", "Fisher", "One more bait for fishing" }, Array.ConvertAll(rank, l => l.text));
		GameObject[] icons = (GameObject[])Get(info, "SkillIcon");
		Assert.True(icons[3].active);
		Assert.False(icons[4].active);			// skills not reached yet

		Player.CountBuilding = 12;				// built 12 houses, the first star is at 10
		Assert.NotNull(Camera.main.transform.Find("Effect13(Clone)"));	// the new award's effect, then its arrow
		EngineHost.Frames(250);
		Assert.NotNull(GameObject.Find("Arrows").transform.Find("Arrow"));
		Scene.ClickGUI("Cl_17");
		Scene.ClickGUI("Dp_4");					// the HUD's award button (panel 15)
		Assert.True(awards.gameObject.active);
		UISprite[] stars = (UISprite[])Get(((Array)Get(awards, "myShowAwards")).GetValue(1), "starAwards");
		Assert.Equal(new[] { "Upgrade_star", "Upgrade_star_na", "Upgrade_star_na" }, Array.ConvertAll(stars, s => s.spriteName));
		Transform rows = GameObject.Find("AwardRows").transform;
		Assert.False(rows.Find("Award4").gameObject.active);	// one page at a time
		Scene.ClickGUI("Ar_13");				// the next page: awards 4..7
		Assert.False(stars[0].transform.parent.gameObject.active);
		Assert.True(rows.Find("Award4").gameObject.active);
		Assert.False(rows.Find("Award8").gameObject.active);
		Scene.ClickGUI("Cl_15");
		Assert.False(awards.gameObject.active);
		Assert.False(rows.Find("Award4").gameObject.active);	// its page closes with it
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ToastsSlideInOneAtATimeWithoutRepeats()
	{
		EngineHost.Reset();
		Village.Start();
		MessageControl toast = Find<MessageControl>("Messages");
		Transform panel = (Transform)Get(toast, "messageTransPanel");
		UISprite icon = (UISprite)Get(toast, "IconMessage");
		UILabel text = (UILabel)Get(toast, "TextMessage");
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
		Assert.False(((GameObject[])Get(toast, "objPanel"))[0].active);
		Assert.Empty(EngineHost.Exceptions);
	}
}
