using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 22, the mini-games of the village: radio repair, tile puzzle and obelisk (each offered by its
/// accepted quest and started from the HUD's mini-game icon, played by clicks through the mini-game's
/// own camera, closed with the quest's event) and the comics (shown at the story's end, closed by its button).
/// </summary>
public class MiniGameTests
{
	[Fact]
	public void RadioSetTo814CountsTheQuestAndCloses()
	{
		EditorJobs.myTaskCondition quest = Start("RadioMG");
		GameObject radio = StaticValues.Radio;
		Camera cam = radio.GetComponent<ScrRadioMain>().myCamera;
		Assert.False(msCamera.StateGameGUI);

		int[] need = { 8, 1, 4 };
		for (int i = 0; i < 3; i++)
		{
			Transform dial = radio.transform.Find("" + i);
			int clicks = (need[i] - Mathf.RoundToInt(dial.localEulerAngles.y / 36) + 10) % 10;
			for (int c = 0; c < clicks; c++) { Scene.ClickGame(cam, dial); }
			Assert.Equal(need[i] * 36, Mathf.RoundToInt(dial.localEulerAngles.y));
		}

		Assert.True(quest.GetCorrect);
		Assert.False(ControlWindow.use.IconLabelRadioGame.active);
		Transform effect = radio.transform.Find("Effect");
		Assert.True(effect.gameObject.active);
		EngineHost.Frames(210);						// the effect runs its path, the game closes after 4 s
		Assert.True(effect == null);
		Assert.True(StaticValues.Radio == null);
		Assert.False(StaticValues.RadioOn);
		Assert.True(msCamera.StateGameGUI);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PuzzleTurnedBackToRestIsWonAndRisesAway()
	{
		EditorJobs.myTaskCondition quest = Start("PuzzleMG");
		GameObject board = (GameObject)StaticValues.Puzzles;
		Camera cam = board.GetComponent<ScrPuzzle>().myCam;

		for (int i = 0; i < 18; i++)
		{
			Transform tile = board.transform.Find("" + i);
			int clicks = (360 - Mathf.RoundToInt(tile.localEulerAngles.y)) / 60;
			Assert.InRange(clicks, 1, 5);				// the start shuffles every tile
			for (int c = 0; c < clicks; c++) { Scene.ClickGame(cam, tile); EngineHost.Frames(15); }
			Assert.Equal(0, Mathf.RoundToInt(tile.localEulerAngles.y) % 360);
		}

		EngineHost.Frames(200);						// the bars close, the board rises and the game closes
		Assert.True(StaticValues.Puzzles == null);
		Assert.False(StaticValues.PuzzlesOn);
		Assert.True(quest.GetCorrect);
		Assert.True(msCamera.StateGameGUI);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void PuzzleTileAtRestReadAs359CountsAsSolved()
	{
		Start("PuzzleMG");
		GameObject board = (GameObject)StaticValues.Puzzles;
		// every tile turned back to its rest angle, tile 0 read back a hair under 360 (as the engine's
		// float rounding gives), tile 1 one turn short
		for (int i = 0; i < 18; i++) { board.transform.Find("" + i).localEulerAngles = new Vector3(270, 0, 0); }
		board.transform.Find("0").localEulerAngles = new Vector3(270, -0.01f, 0);
		Transform last = board.transform.Find("1");
		last.localEulerAngles = new Vector3(270, 300, 0);
		Assert.InRange(board.transform.Find("0").localEulerAngles.y, 359f, 360f);

		Scene.ClickGame(board.GetComponent<ScrPuzzle>().myCam, last);
		EngineHost.Frames(200);

		Assert.True(StaticValues.Puzzles == null);		// won: the board rose and closed
		Assert.False(StaticValues.PuzzlesOn);
	}

	[Fact]
	public void ObeliskMatchesThreeCodesCountsTheQuestAndCloses()
	{
		EditorJobs.myTaskCondition quest = Start("ObeliskMG");
		GameObject game = (GameObject)StaticValues.Obelisk;
		Camera cam = game.GetComponent<ScrObelisk>().myCamera;
		ScrObelisk obelisk = game.GetComponent<ScrObelisk>();

		Press(cam, game, "O1", "O1", "O3");							// 3 1 2
		Assert.Equal(Color.green, obelisk.text1.color);
		Assert.True(obelisk.text2.gameObject.active);
		Press(cam, game, "O1", "O1", "O2", "O2", "O2", "O2", "O3", "O3", "O3");	// 5 5 5
		Assert.Equal(Color.green, obelisk.text2.color);
		Press(cam, game, "O1", "O1", "O1", "O2", "O2", "O2", "O3", "O3", "O3");	// 2 2 2
		Assert.Equal(Color.green, obelisk.text3.color);
		Assert.True(obelisk.efects[8].active);

		Assert.True(quest.GetCorrect);
		EngineHost.Frames(210);
		Assert.True(StaticValues.Obelisk == null);
		Assert.False(StaticValues.ObeliskOn);
		Assert.True(msCamera.StateGameGUI);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ObeliskTakesClicksOnASecondVisit()
	{
		EditorJobs.myTaskCondition quest = Start("ObeliskMG");
		EngineHost.Frames(1510);					// the skip button shows after 30 s
		GameObject game = (GameObject)StaticValues.Obelisk;
		Press(game.GetComponent<ScrObelisk>().myCamera, game, "Exit");	// leaves: no mini-game stays on
		Assert.True(StaticValues.Obelisk == null);
		Assert.False(StaticValues.ObeliskOn);

		Scene.ClickGUI("Mg_2");						// the player comes back
		EngineHost.Frame();
		game = (GameObject)StaticValues.Obelisk;
		Transform o1 = game.GetComponent<ScrObelisk>().Obelisk1;
		float z = o1.position.z;
		Press(game.GetComponent<ScrObelisk>().myCamera, game, "O1");
		Assert.Equal(z - 9.3f, o1.position.z, 3);
		Press(game.GetComponent<ScrObelisk>().myCamera, game, "Complete");	// its skip button still shown: won
		Assert.True(quest.GetCorrect);
	}

	[Fact]
	public void LastComicsFadesInAtTheStoryEndAndItsButtonCloses()
	{
		EngineHost.Reset();
		Village.Start();
		Material page = Resources.Load("Prefab/Comics/Comics5") as Material;

		Control.StateComics = 1;					// the last story page is read
		EngineHost.Frame();
		GameObject comics = StaticValues.Comics;
		Assert.True(StaticValues.ComicsOn);
		Assert.False(msCamera.StateGameGUI);
		Assert.Equal(LangXML.Label(179), comics.transform.Find("Text").GetComponent<UILabel>().text);
		EngineHost.Frames(300);
		Assert.Equal(1f, page.GetColor("_Color").a, 3);

		Scene.ClickGame(comics.transform.Find("Camera").GetComponent<Camera>(), comics.transform.Find("End"));
		EngineHost.Frame();

		Assert.True(comics == null);
		Assert.False(StaticValues.ComicsOn);
		Assert.True(msCamera.StateGameGUI);
		Assert.Empty(EngineHost.Exceptions);
	}

	static void Press(Camera cam, GameObject game, params string[] names)
	{
		foreach (string name in names)
		{
			Scene.ClickGame(cam, game.transform.Find(name));
			EngineHost.Frames(25);					// an obelisk steps in 0.4 s
		}
	}

	/// <summary>
	/// Location 1 from the scene, its quest that waits for the game's event given and accepted; a tap
	/// on the HUD's mini-game icon starts the game.
	/// </summary>
	static EditorJobs.myTaskCondition Start(string questEvent)
	{
		EngineHost.Reset();
		Village.Start();
		EditorJobs jobs = EditorJobs.use;
		int id = Array.FindIndex(jobs.myTasks, q => q.countCondition > 0 && q.ListCondition[0].idCondition == questEvent);
		jobs.FromStoryRunQuest(id);
		Scene.ClickGUI("Dp_10");
		Assert.True(ControlWindow.use.IconLabelRadioGame.active);
		Scene.ClickGUI("Mg_2");
		EngineHost.Frame();
		return jobs.myTasks[id].ListCondition[0];
	}
}
