using UnityEngine;
using Xunit;

/// <summary>
/// The balloon flight (job 16), steered by the arrow buttons of its panel, and the signal-rocket
/// puzzle (job 17): both are GUI buttons that ControlTouch routes by their names.
/// </summary>
public class BaloonTests
{
	/// <summary>
	/// The balloon flies to its start with the arrows locked, then each arrow moves it 5 units;
	/// reaching a checkpoint lights its star, the last one ends the flight: the panel closes, the
	/// quest counts and the balloon flies home.
	/// </summary>
	[Fact]
	public void BalloonIsSteeredByTheArrowsThroughItsCheckpoints()
	{
		EngineHost.Reset();
		Control.MainMenu = false;
		Player.currentLocation = 1;
		EnemyTests.Touch();
		EnemyTests.Effects();
		Messages();
		new GameObject("Moved").AddComponent<MovedObject>();
		new GameObject("Coroutines").AddComponent<pCor>();
		EditorJobs jobs = EnemyTests.Quests(1, EditorJobs.typeCondition.PerformAction, "FindAltair");
		GameObject panel = Panel("PanelBaloon");
		ControlWindow.use = new GameObject("Windows").AddComponent<ControlWindow>();
		ControlWindow.use.PanelBaloonControl = panel;

		// the panel: arrows Up, Right, Down, Left, the progress slider and five stars
		GUIControlBaloon gui = panel.AddComponent<GUIControlBaloon>();
		UISlicedSprite[] arrows = new UISlicedSprite[4];
		for (int i = 0; i < 4; i++)
		{
			arrows[i] = EnemyTests.Button("Ar_" + (i + 6), i - 2).AddComponent<UISlicedSprite>();
			arrows[i].transform.parent = panel.transform;
		}
		Village.Set(gui, "ButtonControl", arrows);
		Village.Set(gui, "directDriving", new Vector3[] { new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(0, 0, -1), new Vector3(-1, 0, 0) });
		Scene.Fill(gui, 5);
		gui.StartInit();						// ControlWindow.StartInit
		UISprite[] stars = (UISprite[])Village.Get(gui, "iconEtapCur");
		UISlider progress = (UISlider)Village.Get(gui, "myProgress");

		// the balloon: its start point for location 1 and two checkpoints
		GameObject go = new GameObject("Baloon");
		go.active = false;
		go.transform.position = new Vector3(1000, 2.5f, 690);
		Baloon baloon = go.AddComponent<Baloon>();
		Vector3 start = new Vector3(1000, 2.5f, 700);
		Village.Set(baloon, "posToEnd", new Vector3[] { start, start, start, start, start });
		Village.Set(baloon, "myInfoMoved", new InfoMoved { moveType = MoveType.Time, value = 2f, timeBoost = 0.5f,
			myDragUp = new InfoDragUp { maxHeight = 0.5f, speedUp = 1f, minTime = 0.5f, maxTime = 1f } });
		GameObject points = new GameObject("Points");
		Transform[] to = { new GameObject("P0").transform, new GameObject("P1").transform };
		to[0].position = start + new Vector3(0, 0, 10);
		to[1].position = start + new Vector3(-10, 0, 10);
		Village.Set(baloon, "toPoint", to);
		Village.Set(baloon, "parentDestroy", points);
		Scene.Fill(baloon, 0);
		go.active = true;
		Camera cam = panel.transform.parent.GetComponent<Camera>();

		EngineHost.Frames(5);
		Assert.False(arrows[0].collider.enabled);	// locked while it flies to the start
		EngineHost.Frames(150);
		Assert.True(arrows[0].collider.enabled);
		Assert.InRange(progress.sliderValue, 0.85f, 0.87f);

		for (int i = 0; i < 2; i++) { Scene.Click(cam.WorldToScreenPoint(arrows[0].transform.position)); EngineHost.Frames(150); }
		Assert.Equal("Upgrade_star", stars[0].spriteName);
		Assert.InRange(progress.sliderValue, 0.85f, 0.87f);	// now to the next one
		Assert.Equal("Upgrade_star_na", stars[1].spriteName);
		for (int i = 0; i < 2; i++) { Scene.Click(cam.WorldToScreenPoint(arrows[3].transform.position)); EngineHost.Frames(150); }

		Assert.Equal("Upgrade_star", stars[1].spriteName);
		Assert.False(ControlWindow.StateBaloonPanel);
		Assert.True(jobs.myTasks[0].ListCondition[0].GetCorrect);
		EngineHost.Frames(1300);				// home in 25 s
		Assert.Equal(start.x, go.transform.position.x, 1);
		Assert.Equal(start.z, go.transform.position.z, 1);
	}

	/// <summary>
	/// Four signal guns: too many shots of one colour fail the round and zero it; 2, 3, 4 and 2
	/// shots of the four colours, in any order, solve it: a message, the panel closes and the
	/// quest counts. Each shot bursts above the villager nearest the screen's centre.
	/// </summary>
	[Fact]
	public void SignalRocketsSolveThePanelWithTheRightCountOfEachColour()
	{
		EngineHost.Reset();
		EnemyTests.Location();
		EnemyTests.Effects();
		UILabel text = Messages();
		StaticMethods.AddMan(new Vector3(980, 0, 700));
		EnemyTests.CameraOn(new Vector3(980, 0, 700));
		EditorJobs jobs = EnemyTests.Quests(1, EditorJobs.typeCondition.PerformAction, "GunSignalTrue");
		GameObject panel = Panel("PanelGunSignal");
		ControlWindow.use = new GameObject("Windows").AddComponent<ControlWindow>();
		ControlWindow.use.PanelGunSignal = panel;
		Vector3[] guns = new Vector3[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject b = EnemyTests.Button("Sg_" + i, i - 2);
			b.transform.parent = panel.transform;
			guns[i] = panel.transform.parent.GetComponent<Camera>().WorldToScreenPoint(b.transform.position);
		}
		EngineHost.Frames(5);

		for (int i = 0; i < 3; i++) Scene.Click(guns[0]);
		EngineHost.Frame();
		Assert.Equal(LangXML.Label(351), text.text);	// a wrong mix: start again
		Assert.NotNull(GameObject.Find("Effect6(Clone)"));
		Assert.True(ControlWindow.StateGunPanel);

		int[] order = { 2, 1, 2, 0, 3, 2, 1, 3, 0, 1, 2 };
		foreach (int gun in order) Scene.Click(guns[gun]);
		Assert.False(ControlWindow.StateGunPanel);
		Assert.True(jobs.myTasks[0].ListCondition[0].GetCorrect);
		EngineHost.Frames(500);					// the first message slides out, the next one in
		Assert.Equal(LangXML.Label(350), text.text);
	}

	// a panel in front of the GUI camera
	static GameObject Panel(string name)
	{
		GameObject panel = new GameObject(name);
		panel.transform.parent = GameObject.Find("CameraGUI").transform;
		panel.transform.localPosition = Vector3.zero;
		return panel;
	}

	// the message panel; returns its text
	static UILabel Messages()
	{
		GameObject go = new GameObject("Messages");
		go.active = false;
		MessageControl mc = go.AddComponent<MessageControl>();
		Scene.Fill(mc, 4);
		go.active = true;
		return (UILabel)Village.Get(mc, "TextMessage");
	}
}
