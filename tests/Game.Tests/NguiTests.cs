using System.IO;
using UnityEngine;
using Xunit;

// The mine HUD (ScrMyGui) writes NGUI widgets and keeps its first-run flag in PreviewLabs.PlayerPrefs;
// the mine timer (ScrTimeGame) shows its digits with pSprite.
public class NguiTests
{
	static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
	static GameObject Go(string name) { return new GameObject(name); }

	// the objects the mine HUD's inspector holds
	static ScrMyGui MineHud()
	{
		ScrMyGui g = new GameObject("GUI").AddComponent<ScrMyGui>();
		g.FurySlider = Add<UISlider>("Fury"); g.WaterSlider = Add<UISlider>("Water");
		g.lblScores = Add<UILabel>("Score"); g.lblScores2 = Add<UILabel>("Score2");
		g.lblDistanceToDown = Add<UILabel>("Dist"); g.lblDistanceToDown2 = Add<UILabel>("Dist2"); g.lblDistanceToDown3 = Add<UILabel>("Dist3");
		g.scrRed_lamp = Add<UISprite>("Lamp"); g.Red_lamp2 = Go("Lamp2");
		g.tGlow_anim = Go("Glow").transform; g.tPause = Go("Pause").transform; g.tQuest_window = Go("Quest").transform;
		g.tLblExplosive_mode = Go("Explosive").transform;
		g.goQWPanel1 = Go("P1"); g.goQWPanel2 = Go("P2"); g.goQWPanel3 = Go("P3"); g.goQWPanel4 = Go("P4");
		g.scrButton_hint = Add<UIButton>("Hint"); g.goProgressPanel = Go("Progress"); g.goHood = Go("Hood"); g.btnHelp = Go("Help");
		g.goHelpWindow = Go("HelpWindow");
		for (int i = 0; i < 5; i++) g.arHelpPages[i] = Go("Page" + i);
		return g;
	}

	[Fact]
	public void MineHelpWindowOpensOnlyOnTheFirstEnter()
	{
		EngineHost.Reset();
		string prefs = Path.Combine(Path.GetTempPath(), "NguiTests.PlayerPrefs.txt");
		PreviewLabs.PlayerPrefs.FilePath = prefs;
		PreviewLabs.PlayerPrefs.DeleteAll();
		ClsBox.Score = 120; ClsBox.DistanceToDown = 7;

		ScrMyGui gui = MineHud();
		EngineHost.Frame();
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal("120", gui.lblScores.text);
		Assert.Equal("7", gui.lblDistanceToDown3.text);
		Assert.Equal("Red_Lamp_off", gui.scrRed_lamp.spriteName);
		Assert.True(gui.goHelpWindow.active);
		Assert.True(gui.arHelpPages[0].active);
		Assert.False(gui.arHelpPages[1].active);

		// next run: the flag is read back from the file
		EngineHost.Reset();
		PreviewLabs.PlayerPrefs.FilePath = prefs;
		gui = MineHud();
		EngineHost.Frame();
		Assert.Empty(EngineHost.Exceptions);
		Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("FirstEnter"));
		Assert.False(gui.goHelpWindow.active);
		File.Delete(prefs);
		ClsBox.Score = 0; ClsBox.DistanceToDown = 0;
	}

	[Fact]
	public void MineTimerShowsMinutesAndSecondsWithDigitSprites()
	{
		EngineHost.Reset();
		GameObject timer = new GameObject("Timer");
		for (int i = 0; i < 5; i++)
		{
			GameObject d = new GameObject("" + i);
			d.AddComponent<MeshRenderer>();
			d.AddComponent<pSprite>().enabled = false;
			d.transform.parent = timer.transform;
		}
		ScrTimeGame time = timer.AddComponent<ScrTimeGame>();
		EngineHost.Frame();
		ClsBox.bTimeEnd = false;
		ClsBox.WaterCount = 125;

		time.SetTime();
		string shown = "";
		for (int i = 0; i < 5; i++)
		{
			pSprite digit = timer.transform.FindChild("" + i).GetComponent<pSprite>();
			Assert.True(digit.enabled);
			Assert.True(digit.renderer.enabled);
			shown += digit.spriteName;
		}
		Assert.Equal("02-05", shown);
		Assert.Empty(EngineHost.Exceptions);
		ClsBox.WaterCount = -1;
	}
}
