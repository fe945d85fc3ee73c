using UnityEngine;
using Xunit;

/// <summary>
/// Job 22, the mini-games of the village: radio repair, tile puzzle and obelisk (each started by
/// its StaticMethods call, played by clicks through the mini-game's own camera, closed with a quest
/// event) and the comics (shown at the story's end, closed by its button).
/// </summary>
public class MiniGameTests
{
	[Fact]
	public void RadioSetTo814CountsTheQuestAndCloses()
	{
		EditorJobs.myTaskCondition quest = MiniHost.Start("RadioMG");
		ControlWindow.StateRadioGame = true;		// the quest shows the radio's icon
		StaticMethods.ActivRadioRepair();			// a touch on the icon
		EngineHost.Frame();
		GameObject radio = StaticValues.Radio;
		Camera cam = radio.GetComponent<ScrRadioMain>().myCamera;
		Assert.False(msCamera.StateGameGUI);

		int[] need = { 8, 1, 4 };
		for (int i = 0; i < 3; i++)
		{
			Transform dial = radio.transform.Find("" + i);
			int clicks = (need[i] - Mathf.RoundToInt(dial.localEulerAngles.y / 36) + 10) % 10;
			for (int c = 0; c < clicks; c++) { MiniHost.Click(cam, dial); }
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
		EditorJobs.myTaskCondition quest = MiniHost.Start("PuzzleMG");
		ControlWindow.StatePuzzleGame = true;
		StaticMethods.ActivatedPuzzles();
		EngineHost.Frame();
		GameObject board = (GameObject)StaticValues.Puzzles;
		Camera cam = board.GetComponent<ScrPuzzle>().myCam;

		for (int i = 0; i < 18; i++)
		{
			Transform tile = board.transform.Find("" + i);
			int clicks = (360 - Mathf.RoundToInt(tile.localEulerAngles.y)) / 60;
			Assert.InRange(clicks, 1, 5);				// the start shuffles every tile
			for (int c = 0; c < clicks; c++) { MiniHost.Click(cam, tile); EngineHost.Frames(15); }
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
		MiniHost.Start("PuzzleMG");
		ControlWindow.StatePuzzleGame = true;
		StaticMethods.ActivatedPuzzles();
		EngineHost.Frame();
		GameObject board = (GameObject)StaticValues.Puzzles;
		// every tile turned back to its rest angle, tile 0 read back a hair under 360 (as the engine's
		// float rounding gives), tile 1 one turn short
		for (int i = 0; i < 18; i++) { board.transform.Find("" + i).localEulerAngles = new Vector3(270, 0, 0); }
		board.transform.Find("0").localEulerAngles = new Vector3(270, -0.01f, 0);
		Transform last = board.transform.Find("1");
		last.localEulerAngles = new Vector3(270, 300, 0);
		Assert.InRange(board.transform.Find("0").localEulerAngles.y, 359f, 360f);

		MiniHost.Click(board.GetComponent<ScrPuzzle>().myCam, last);
		EngineHost.Frames(200);

		Assert.True(StaticValues.Puzzles == null);		// won: the board rose and closed
		Assert.False(StaticValues.PuzzlesOn);
	}

	[Fact]
	public void ObeliskMatchesThreeCodesCountsTheQuestAndCloses()
	{
		EditorJobs.myTaskCondition quest = MiniHost.Start("ObeliskMG");
		ControlWindow.StateObeliskGame = true;
		StaticMethods.ActivObelisk();
		EngineHost.Frame();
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
		MiniHost.Start("ObeliskMG");
		StaticMethods.ActivObelisk();
		EngineHost.Frames(1510);					// the skip button shows after 30 s
		GameObject game = (GameObject)StaticValues.Obelisk;
		Press(game.GetComponent<ScrObelisk>().myCamera, game, "Complete");
		Assert.True(StaticValues.Obelisk == null);

		StaticMethods.ActivObelisk();				// the player comes back
		EngineHost.Frame();
		game = (GameObject)StaticValues.Obelisk;
		Transform o1 = game.GetComponent<ScrObelisk>().Obelisk1;
		float z = o1.position.z;
		Press(game.GetComponent<ScrObelisk>().myCamera, game, "O1");

		Assert.Equal(z - 9.3f, o1.position.z, 3);
		Press(game.GetComponent<ScrObelisk>().myCamera, game, "Exit");	// leaves: no mini-game stays on
		Assert.False(StaticValues.ObeliskOn);
	}

	[Fact]
	public void LastComicsFadesInAtTheStoryEndAndItsButtonCloses()
	{
		EngineHost.Reset();
		Scene.Build();
		EngineHost.Frames(2);
		Scene.Play();
		Material page = new Material();
		EngineHost.Register("Prefab/Comics/Comics5", page);
		EngineHost.Register("Prefab/Comics/ComicsMain", MiniHost.Comics());

		Control.StateComics = 1;					// the last story page is read
		EngineHost.Frame();
		GameObject comics = StaticValues.Comics;
		Assert.True(StaticValues.ComicsOn);
		Assert.False(msCamera.StateGameGUI);
		Assert.Equal(LangXML.Label(179), comics.transform.Find("Text").GetComponent<UILabel>().text);
		EngineHost.Frames(300);
		Assert.Equal(1f, page.GetColor("_Color").a, 3);

		MiniHost.Click(comics.transform.Find("Camera").GetComponent<Camera>(), comics.transform.Find("End"));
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
			MiniHost.Click(cam, game.transform.Find(name));
			EngineHost.Frames(25);					// an obelisk steps in 0.4 s
		}
	}
}

/// <summary>
/// The host's part of the mini-games: the village's GUI camera, StaticMethods (it closes a won
/// game), ControlWindow with the mini-game icon, a quest in process counting the game's event,
/// and the mini-game prefabs that StaticMethods loads.
/// </summary>
static class MiniHost
{
	public static EditorJobs.myTaskCondition Start(string questEvent)
	{
		EngineHost.Reset();
		StaticMethods.TimeToExitFromMiniGame = -1;
		StaticValues.TimeSeeObeliskBtnComplete = -1;
		new GameObject("Managers").AddComponent<StaticMethods>();
		GameObject gui = new GameObject("CameraGUI");
		msCamera.SetGameGUI(gui.AddComponent<Camera>(), gui.AddComponent<UICamera>());
		ControlWindow.use = new GameObject("Windows").AddComponent<ControlWindow>();
		ControlWindow.use.IconLabelRadioGame = new GameObject("IconMiniGame");

		EditorJobs.myTaskCondition condition = new EditorJobs.myTaskCondition();
		condition.idCondition = questEvent;
		EditorJobs.myTasksGame quest = new EditorJobs.myTasksGame();
		quest.myState = StateTask.Accept;
		quest.ListCondition = new EditorJobs.myTaskCondition[] { condition };
		new GameObject("EditorJobs").AddComponent<EditorJobs>().myTasks = new EditorJobs.myTasksGame[] { quest };

		EngineHost.Register("Prefab/RadioRepair/RadioMain", Radio());
		EngineHost.Register("Prefab/Puzzle_minigame", Puzzle());
		EngineHost.Register("Prefab/Obelisk/Obelisk_Minigame", Obelisk());
		EngineHost.Frame();
		return condition;
	}

	/// <summary>
	/// Press and release the left button over a transform seen by a camera.
	/// </summary>
	public static void Click(Camera cam, Transform target)
	{
		Scene.Click(cam.WorldToScreenPoint(target.position));
	}

	/// <summary>
	/// Three dials "0" "1" "2" and Exit under a camera looking down; the effect waits hidden at the
	/// start of its path.
	/// </summary>
	internal static GameObject Radio()
	{
		GameObject go = new GameObject("RadioMain");
		ScrRadioMain radio = go.AddComponent<ScrRadioMain>();
		radio.myCamera = Cam(go, 20);
		for (int i = 0; i < 3; i++) { radio.arTRegulators[i] = Button(go, "" + i, new Vector3(-4 + 4 * i, 0, 0)).transform; }
		Button(go, "Exit", new Vector3(0, 0, -4));
		radio.tEfect = Part<Transform>(go, "Effect", new Vector3(-16, 1, -2.5f));
		radio.tEfect.gameObject.active = false;
		radio.btnExit = Part<UILabel>(go, "LblExit", Vector3.zero);
		radio.uilHelpMes = Part<UILabel>(go, "LblHelp", Vector3.zero);
		return go;
	}

	/// <summary>
	/// Eighteen tiles "0".."17" at rest at 0 degrees, Exit, the two bars and the labels.
	/// </summary>
	static GameObject Puzzle()
	{
		GameObject go = new GameObject("Puzzle_minigame");
		go.transform.position = new Vector3(5000, 0, 0);
		ScrPuzzle puzzle = go.AddComponent<ScrPuzzle>();
		puzzle.myCam = Cam(go, 30);
		for (int i = 0; i < 18; i++) { Button(go, "" + i, new Vector3(-9 + 3 * (i % 6), 0, -3 + 3 * (i / 6))).transform.localEulerAngles = new Vector3(270, 0, 0); }
		Button(go, "Exit", new Vector3(0, 0, -8));
		puzzle.tPalkaLeft = Part<Transform>(go, "PalkaLeft", new Vector3(-12, 0, 0));
		puzzle.tPalkaRight = Part<Transform>(go, "PalkaRight", new Vector3(12, 0, 0));
		puzzle.btnExit = Part<UILabel>(go, "LblExit", Vector3.zero);
		puzzle.lblText = Part<UILabel>(go, "LblText", Vector3.zero);
		return go;
	}

	/// <summary>
	/// Three obelisks, their buttons O1..O3, Exit and Complete, the effects and the code labels.
	/// </summary>
	static GameObject Obelisk()
	{
		GameObject go = new GameObject("Obelisk_Minigame");
		go.transform.position = new Vector3(7000, 0, 0);
		ScrObelisk obelisk = go.AddComponent<ScrObelisk>();
		obelisk.myCamera = Cam(go, 30);
		obelisk.Obelisk1 = Part<Transform>(go, "Obelisk1", new Vector3(-6, -10, 20));
		obelisk.Obelisk2 = Part<Transform>(go, "Obelisk2", new Vector3(0, -10, 20));
		obelisk.Obelisk3 = Part<Transform>(go, "Obelisk3", new Vector3(6, -10, 20));
		for (int i = 0; i < 3; i++) { Button(go, "O" + (i + 1), new Vector3(-4 + 4 * i, 0, 0)); }
		Button(go, "Exit", new Vector3(-4, 0, -4));
		obelisk.btnComplete = Button(go, "Complete", new Vector3(4, 0, -4));
		for (int i = 0; i < 9; i++) { obelisk.efects[i] = Part<Transform>(go, "Effect" + i, Vector3.zero).gameObject; }
		obelisk.text1 = Part<UILabel>(go, "Text1", Vector3.zero);
		obelisk.text2 = Part<UILabel>(go, "Text2", Vector3.zero);
		obelisk.text3 = Part<UILabel>(go, "Text3", Vector3.zero);
		obelisk.uilExit = Part<UILabel>(go, "LblExit", Vector3.zero);
		obelisk.uilQw = Part<UILabel>(go, "LblQw", Vector3.zero);
		obelisk.uilCompl = Part<UILabel>(go, "LblCompl", Vector3.zero);
		return go;
	}

	/// <summary>
	/// The comics: a page renderer and its text, the Start (skip) and End buttons, the arrows with
	/// the page counter, the airplane with its clouds, under a camera drawn over the game's.
	/// </summary>
	public static GameObject Comics()
	{
		GameObject go = new GameObject("ComicsMain");
		ScrComics comics = go.AddComponent<ScrComics>();
		Camera cam = Part<Camera>(go, "Camera", new Vector3(0, 0, -10));
		cam.depth = 1;
		comics.renChild = Part<MeshRenderer>(go, "Page_Render", new Vector3(0, 0, 5));
		comics.uilabel = Part<UILabel>(go, "Text", Vector3.zero);
		comics.tBtn_Start = ComicsButton(go, "Start", 0, new Vector3(3, -3, 0)).transform;
		comics.tBtn_End = ComicsButton(go, "End", 0, new Vector3(3, -3, 0)).transform;
		comics.uilBtn_Start = Part<UILabel>(go, "LblStart", Vector3.zero);
		comics.uilBtn_End = Part<UILabel>(go, "LblEnd", Vector3.zero);
		comics.leftAr = ComicsButton(go, "Left", 2, new Vector3(-3, 0, 0));
		comics.rightAr = ComicsButton(go, "Right", 3, new Vector3(3, 0, 0));
		comics.Page = Part<Transform>(go, "Page", Vector3.zero).gameObject;
		comics.uilPage = Part<UILabel>(go, "LblPage", Vector3.zero);
		comics.tAirPlane = Part<Transform>(go, "AirPlane", Vector3.zero);
		comics.FX_Clouds = Part<ParticleSystem>(go, "FX_Clouds", Vector3.zero);
		return go;
	}

	static GameObject ComicsButton(GameObject parent, string name, int num, Vector3 local)
	{
		GameObject b = Part<BoxCollider>(parent, name, local).gameObject;
		b.AddComponent<OnMouseUpBtn>().num = num;
		return b;
	}

	/// <summary>
	/// The mini-game's camera, high over its board and looking down.
	/// </summary>
	static Camera Cam(GameObject parent, float height)
	{
		Camera cam = Part<Camera>(parent, "Camera", new Vector3(0, height, 0));
		cam.transform.localRotation = Quaternion.Euler(90, 0, 0);
		return cam;
	}

	/// <summary>
	/// A clickable part of a mini-game: a collider on layer 23.
	/// </summary>
	static GameObject Button(GameObject parent, string name, Vector3 local)
	{
		GameObject b = Part<BoxCollider>(parent, name, local).gameObject;
		b.layer = 23;
		b.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		return b;
	}

	static T Part<T>(GameObject parent, string name, Vector3 local) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = local;
		if (typeof(T) == typeof(Transform)) { return go.transform as T; }
		return go.AddComponent<T>();
	}
}
