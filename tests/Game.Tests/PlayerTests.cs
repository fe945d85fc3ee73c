using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

public class PlayerTests
{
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
	/// skill window (panel 16) with the NewLevel sound. Practice past the table's last threshold
	/// stops at the last level with a full bar (it indexed the table at -1).
	/// </summary>
	[Fact]
	public void PracticeRaisesTheLevelAndOpensTheSkillWindow()
	{
		EngineHost.Reset();
		Village.Start();
		GameObject skill = Scene.Panel(ControlWindow.use, 16);
		PanelResourcGUI hud = (PanelResourcGUI)UnityEngine.Object.FindObjectsOfType(typeof(PanelResourcGUI))[0];	// level 2 at 100, 3 at 400

		Player.Practice += 50;
		Assert.Equal(1, Player.Level);
		Assert.False(skill.active);
		Player.Practice += 200;
		Assert.Equal(2, Player.Level);
		Assert.True(skill.active);
		Assert.Equal("2", hud.myNumsStruct[3].text);
		Assert.Equal(0.5f, hud.myLevelValue.sliderValue, 3);
		Player.Practice += 150000;
		Assert.Equal(hud.PracticeTable.Length - 2, Player.Level);
		Assert.Equal(1f, hud.myLevelValue.sliderValue, 3);
	}
}
