using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

public class BuildingTests
{
	/// <summary>
	/// A bought tent placed on free cells is a foundation: the nearest free man walks there, works
	/// its 2 s and one more and leaves; then the foundation is gone, the building counts and its
	/// timed income (1 s) is paid on a tap.
	/// </summary>
	[Fact]
	public void PlacedFoundationIsBuiltByAManWhoWalksThere()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();							// with its skills, which the income tap reads
		ControlCellShop cell;
		myTent tent = StorageShopTests.BuyTent(out cell);
		Set(tent, "myType", TypeHouse.None);		// an income building
		tent.CurrentTimeRestoreBonus = 1f;
		Village.DragTo(tent, Village.FreeBlock(5529));
		Scene.Click(Input.mousePosition);			// placed
		ScrMan man = StaticValues.lstScrMans.Find(m => !m.bAutoControl);
		Assert.Equal(ManStatus.Build, man.CurOrder);
		Vector3 site = man.FinishPos;

		Village.Until(() => man.CurPos == site, 1000);	// the walk, then at work
		Assert.Equal(site, man.CurPos);
		Assert.True(tent.StateFoundation);
		Village.Until(() => man.bAutoControl, 250);	// its 2 s of work and one more
		Assert.True(man.bAutoControl);
		Assert.False(tent.StateFoundation);
		Assert.Equal(1, Player.CountBuilding);

		int money = Player.Money;
		EngineHost.Frames(75);						// its income of 1 s
		Village.ClickWorld(tent.transform.position);
		Assert.Equal(money + 5, Player.Money);
	}

	/// <summary>
	/// While its first (free) man builds a foundation of 40 s, a tap on it opens the action window;
	/// its button sends a second man, who has not the action's 5 food and goes slowly unpaid, and
	/// the two share the work left.
	/// </summary>
	[Fact]
	public void ActionWindowSendsASecondManWhoSharesTheWork()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		ControlCellShop cell;
		myTent tent = StorageShopTests.BuyTent(out cell);
		Set(Get(tent, "myInitAction"), "timeAction", 40f);
		Village.DragTo(tent, Village.FreeBlock(5529));
		Scene.Click(Input.mousePosition);			// placed: the first man goes for free
		ScrMan first = StaticValues.lstScrMans.Find(m => !m.bAutoControl);
		EngineHost.Frames(500);						// 10 s: at work
		float alone = first.TimeEndStructureAction + 1f;	// when he alone would finish
		Player.Food = 3;

		Village.ClickWorld(tent.transform.position);
		Assert.True(ActionPanelHouse.use.gameObject.active);
		Scene.ClickGUI("Aa_0");

		Assert.False(ActionPanelHouse.use.gameObject.active);
		Assert.Equal(2, StaticValues.lstScrMans.FindAll(m => !m.bAutoControl).Count);
		Assert.Equal(3, Player.Food);				// too little: he goes unpaid and slowly
		Village.Until(() => !tent.StateFoundation, (int)((alone - 0.2f - Time.time) / 0.02f));	// done before he alone would finish
		Assert.False(tent.StateFoundation);
		Assert.Equal(1, Player.CountBuilding);
	}

	/// <summary>
	/// A tap on the shop's tent, built, while its income runs (from the build on) opens the upgrade
	/// window; its button pays the level, the nearest free man walks there and works its 2 s; then
	/// the level and the income rise, and the window opened again shows the next level's full time.
	/// </summary>
	[Fact]
	public void UpgradeWindowSendsAManWhoRaisesTheLevelAndTheIncome()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Village.Start();
		Player.Money = 130;
		myTent tent = Village.Build("Tent");
		GameObject win = UpgradePanelHouse.use.gameObject;
		UILabel seconds = (UILabel)Get(((Array)Get(Get(UpgradePanelHouse.use, "PanelBuild"), "myTimeCloak")).GetValue(2), "myTextValue");
		Village.ClickWorld(tent.transform.position);
		Assert.True(win.active);
		Assert.Equal("02", seconds.text);
		Scene.ClickGUI("Aa_1");

		Assert.False(win.active);
		Assert.Equal(50, Player.Money);
		ScrMan man = StaticValues.lstScrMans.Find(m => !m.bAutoControl);
		Assert.Equal(ManStatus.UpGradeBuild, man.CurOrder);
		Village.Until(() => man.bAutoControl, 3000);		// the walk, 2 s of work, a second more
		Assert.True(man.bAutoControl);
		Assert.Equal(1, tent.currentLevelUpgrade);
		Assert.Equal(7, ((AwardsClick[])Get(tent, "myAwardsTouch"))[0].BaseCount);
		Village.ClickWorld(tent.transform.position);
		Assert.True(win.active);
		Assert.Equal("04", seconds.text);	// level 2's time, none of it done
	}

	/// <summary>
	/// A held man with no free man left closes the order window and sends nobody.
	/// </summary>
	[Fact]
	public void ManOrderWithNoFreeManClosesTheWindow()
	{
		EngineHost.Reset();
		Village.Start();
		CommandMan cm = CommandMan.use;
		foreach (ScrMan m in StaticValues.lstScrMans) m.bAutoControl = false;	// every villager at work
		cm.StartEnableMan(StaticValues.lstScrMans[0]);
		Assert.True(cm.Show);

		cm.GetWorkingMan(0);

		Assert.False(cm.Show);
		Assert.False(cm.gameObject.active);
	}

	[Fact]
	public void KitchenWindowOpensAgainAfterClosing()
	{
		EngineHost.Reset();
		Village.Start();
		ControlKitchen kitchen = Scene.Panel(ControlWindow.use, 6).GetComponent<ControlKitchen>();
		kitchen.StartEnablePanel();
		Assert.True(kitchen.gameObject.active);
		ControlWindow.DisablePanel(6);
		Assert.False(ControlKitchen.Show);
		kitchen.StartEnablePanel();
		Assert.True(kitchen.gameObject.active);
	}

	[Fact]
	public void SkillsReadTheirOwnSlot()
	{
		EngineHost.Reset();
		Village.Start();
		Skill skill = Scene.Panel(ControlWindow.use, 16).GetComponent<Skill>();
		Array skills = (Array)Get(skill, "mySkill");
		Set(skills.GetValue((int)TypeSkill.tradeOperations), "startSkill", true);
		Assert.Equal(1.2f, Skill.tradeOperations);
		Assert.False(Skill.accountant);
		Assert.Equal(Skill.state(TypeSkill.accountant), Skill.accountant);
	}

	/// <summary>
	/// The stars of a level-2 building after a level-3 one: the third star is put out.
	/// </summary>
	[Fact]
	public void UpgradeStarsFollowTheShownBuilding()
	{
		EngineHost.Reset();
		UpgradePanelHouse.myUpgradePanel panel = new UpgradePanelHouse.myUpgradePanel();
		UISprite[] stars = new UISprite[3];
		for (int i = 0; i < 3; i++) stars[i] = new GameObject("s" + i).AddComponent<UISprite>();
		Set(panel, "myStarLevel", stars);
		Set(panel, "CurLevel", new GameObject("lv").AddComponent<UILabel>());
		panel.NumberLevel = 3;
		panel.NumberLevel = 2;
		Assert.Equal("Upgrade_star", stars[1].spriteName);
		Assert.Equal("Upgrade_star_na", stars[2].spriteName);
	}
}
