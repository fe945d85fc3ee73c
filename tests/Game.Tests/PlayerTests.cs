using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

public class PlayerTests
{
	static T[] Many<T>(int n) where T : Component
	{
		T[] a = new T[n];
		for (int i = 0; i < n; i++) a[i] = new GameObject(typeof(T).Name + i).AddComponent<T>();
		return a;
	}

	[Fact]
	public void ResourcesAreOneStoreAndTheShopPaysItsRequirements()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Player.Money += 50;
		Player.AddCount((int)GameResources.Wood, 4);
		Player.AddCount(GameResources.Wood, 3);
		Player.CorrectRequiredShop(new RequiredDescription[] {
			new RequiredDescription { myTypeRes = GameResources.Wood, countRes = 5 },
			new RequiredDescription { myTypeRes = GameResources.Money, countRes = 20 } });
		Assert.Equal(2, Player.GetCount(GameResources.Wood));
		Assert.Equal(30, Player.GetCount((int)GameResources.Money));
		Assert.Equal(30, Player.Money);
	}

	/// <summary>
	/// Practice goes to the HUD, whose PracticeTable turns it into a level; a new level opens the
	/// skill window (panel 16) with the NewLevel sound.
	/// </summary>
	[Fact]
	public void PracticeRaisesTheLevelAndOpensTheSkillWindow()
	{
		EngineHost.Reset();
		Player.ClearAll();
		Skill skill = new GameObject("Skill").AddComponent<Skill>();
		BuildingTests.Windows(16, skill);
		skill.gameObject.active = false;

		Type ds = typeof(Skill).GetNestedType("descrpSkill", BindingFlags.NonPublic);
		Array skills = Array.CreateInstance(ds, 2);
		for (int i = 0; i < 2; i++) skills.SetValue(Activator.CreateInstance(ds, true), i);
		Set(skill, "mySkill", skills);
		Set(skill, "LevellinkSkill", new int[] { 0, 0, 1, 1, 1 });
		foreach (string f in new string[] { "curLevel", "titleSkill", "dSkill", "_ButtonText", "_TitleWin", "_centrLabel", "_leftLabelSkill" })
			Set(skill, f, new GameObject(f).AddComponent<UILabel>());
		Set(skill, "myIcon", new GameObject("icon").AddComponent<UISprite>());
		skill.StartInit();
		LevelInfo info = new GameObject("LevelInfo").AddComponent<LevelInfo>();
		info.localizeText = Many<UILabel>(7);
		info.StartInit();

		PanelResourcGUI hud = new GameObject("HUD").AddComponent<PanelResourcGUI>();
		hud.PracticeTable = new float[] { 0, 0, 100, 200, 400 };
		hud.myNumsStruct = Many<UILabel>(6);
		hud.myLevelValue = new GameObject("bar").AddComponent<UISlider>();
		Set(hud, "effectsRunIsPlayingGame", Many<ParticleSystem>(2));
		Set(hud, "startScale", new Vector3[6]);
		Set(hud, "myIconUpPanel", new Transform[] { new GameObject("i").transform });
		hud.StartInit();

		Player.Practice += 50;
		Assert.Equal(1, Player.Level);
		Assert.False(skill.gameObject.active);
		Player.Practice += 100;
		Assert.Equal(2, Player.Level);
		Assert.True(skill.gameObject.active);
		Assert.Equal("2", hud.myNumsStruct[3].text);
		Assert.Equal(0.5f, hud.myLevelValue.sliderValue, 3);
		ControlWindow.use = null;
	}
}
