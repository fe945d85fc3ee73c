using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Enemies (job 15): the snake that a click sends villagers against, the sick villager a click heals,
/// the wounded man a doctor heals, the enemy spawner and the evil copter shot down from the gun panel.
/// </summary>
public class EnemyTests
{
	/// <summary>
	/// A click on the snake sends the nearest free villager, who fights it; the snake bites him
	/// sick, a click on him heals him with a herb, and he kills the snake: it counts for the player
	/// and the quest, and he walks free again.
	/// </summary>
	[Fact]
	public void ClickedSnakeIsFoughtAndKilledWithTheSickFighterHealed()
	{
		EngineHost.Reset();
		Location();
		EditorJobs jobs = Quests(1, EditorJobs.typeCondition.CounterObject, "Snake");
		Player.Herbs = 1;
		ScrMan man = StaticMethods.AddMan(new Vector3(980, 0, 700));
		ScrEnemy snake = Snake();
		snake.transform.position = new Vector3(990, 0, 699);
		Camera cam = CameraOn(snake.transform.position);
		int killed = Player.CounCritDestroy;
		EngineHost.Frames(5);

		Scene.Click(cam.WorldToScreenPoint(snake.transform.position));
		Assert.Equal(ManStatus.Attack, man.CurOrder);
		EngineHost.Frames(460);					// walks up, hits 4 times, falls sick on the 5th bite; the snake holds
		Assert.Equal(ManStatus.Sick, man.CurOrder);
		Assert.True(snake);

		Scene.Click(cam.WorldToScreenPoint(man.transform.position));
		Assert.Equal(ManStatus.Attack, man.CurOrder);
		Assert.Equal(man.StartHealth, man.Health);	// a herb heals in full
		Assert.Equal(0, Player.Herbs);
		EngineHost.Frames(300);

		Assert.False(snake);
		Assert.Equal(killed + 1, Player.CounCritDestroy);
		Assert.True(jobs.myTasks[0].ListCondition[0].GetCorrect);
		Assert.True(man.bAutoControl);
		Assert.Equal(ManStatus.FreeWalk, man.CurOrder);
	}

	/// <summary>
	/// Without a herb the click gives back half the health only.
	/// </summary>
	[Fact]
	public void SickFighterWithoutHerbsGetsHalfHisHealth()
	{
		EngineHost.Reset();
		Location();
		Player.Herbs = 0;
		ScrMan man = StaticMethods.AddMan(new Vector3(980, 0, 700));
		ScrEnemy snake = Snake();
		snake.transform.position = new Vector3(990, 0, 699);
		Camera cam = CameraOn(snake.transform.position);
		EngineHost.Frames(5);
		Scene.Click(cam.WorldToScreenPoint(snake.transform.position));
		EngineHost.Frames(400);

		Scene.Click(cam.WorldToScreenPoint(man.transform.position));
		Assert.Equal(ManStatus.Attack, man.CurOrder);
		Assert.Equal(man.StartHealth * 0.5f, man.Health);
	}

	/// <summary>
	/// The wounded man's icon shows while its quest is on; a tap sends a doctor, whose treatment
	/// fills the slider down and adds the man to the village.
	/// </summary>
	[Fact]
	public void WoundedManIsHealedByTheDoctorATapSends()
	{
		EngineHost.Reset();
		Location();
		EditorJobs jobs = Quests(1, EditorJobs.typeCondition.PerformAction, myGameIDs.indHelpMan);
		jobs.myTasks[0].AcceptQuest = true;		// quest 0: look after the wounded
		new GameObject("Coroutines").AddComponent<pCor>();
		Effects();
		ScrMan doctor = StaticMethods.AddMan(new Vector3(980, 0, 700));
		GameObject wounded = new GameObject("Wounded");
		wounded.transform.position = new Vector3(985, 0, 705);
		GameObject go = new GameObject("IconHelp");
		go.active = false;
		go.layer = 9;
		go.transform.parent = wounded.transform;
		go.transform.localPosition = new Vector3(0, 1, 0);
		go.AddComponent<BoxCollider>();
		IconOnOther icon = go.AddComponent<IconOnOther>();
		Set(icon, "myIdQuest", IdentifierQuest.inspectMansWounded);
		Set(icon, "mySlider", go.AddComponent<pFilledS>());
		Set(icon, "_IconFon", go.AddComponent<pSprite>());
		Set(icon, "Parent", wounded.transform);
		icon.fixStartPos = new Vector3(985, 0, 704);
		icon.DelaySlider = 2f;
		go.active = true;
		Camera cam = CameraOn(wounded.transform.position);
		int men = Player.CountManGame;
		EngineHost.Frames(30);

		Scene.Click(cam.WorldToScreenPoint(go.transform.position));
		Assert.Equal(ManStatus.Doctor, doctor.CurOrder);
		EngineHost.Frames(250);					// the walk and 2 s of treatment

		Assert.False(wounded);
		Assert.Equal(2, StaticValues.lstScrMans.Count);
		Assert.Equal(men + 1, Player.CountManGame);
		Assert.True(jobs.myTasks[0].ListCondition[0].GetCorrect);
		Assert.True(doctor.bAutoControl);
	}

	/// <summary>
	/// The spawner placed on the map sends out the location's snake on its cell after its delay.
	/// </summary>
	[Fact]
	public void SpawnerSendsOutTheSnakeOnItsCell()
	{
		EngineHost.Reset();
		Location();
		ScrEnemy prefab = Snake();
		EngineHost.Register("Snake", prefab.gameObject);
		int cell = 5043;						// the cell at x 990, z 698.5
		GameObject go = new GameObject("EnemyPlace");
		go.active = false;
		myContainObject spawner = go.AddComponent<myContainObject>();
		Set(spawner, "EnemyLoc_1", prefab);
		Set(spawner, "EnemyLoc_3", prefab);
		Set(spawner, "_Index", cell);
		spawner.nameInstant = "Snake_0";
		go.active = true;

		EngineHost.Frames(40);					// not before minTime
		Assert.Null(GameObject.Find("Snake_0"));
		EngineHost.Frames(120);
		GameObject snake = GameObject.Find("Snake_0");
		Assert.NotNull(snake);
		Assert.Equal(_MatrixCell.mC[cell].posMan, snake.transform.position);
		Assert.Equal(cell.ToString(), spawner.RetSaveInfo());
	}

	/// <summary>
	/// The evil copter comes with its quest: its laser points at one of three targets (its length
	/// shows which), a gun button at another target misses, one at the laser's target hits, and
	/// shot down it counts for the quest, its panel closes and it drifts away.
	/// </summary>
	[Fact]
	public void EvilCopterIsShotDownFromTheGunButtons()
	{
		EngineHost.Reset();
		Control.MainMenu = false;
		Touch();
		Awards();
		new GameObject("Moved").AddComponent<MovedObject>();
		EditorJobs jobs = Quests(1, EditorJobs.typeCondition.PerformAction, "EvilDelete");
		EditorJobs.myTasksGame[] quests = new EditorJobs.myTasksGame[123];
		for (int i = 1; i < quests.Length; i++) quests[i] = new EditorJobs.myTasksGame();
		quests[0] = jobs.myTasks[0];
		quests[122].AcceptQuest = true;			// the quest that brings the copter
		jobs.myTasks = quests;
		ControlWindow.use = new GameObject("Windows").AddComponent<ControlWindow>();
		System.Type pt = typeof(ControlWindow).GetNestedType("structPanelT1", BindingFlags.NonPublic);
		object panel = System.Activator.CreateInstance(pt, true);
		GameObject guns = new GameObject("EvilGunPanel");
		guns.transform.parent = GameObject.Find("CameraGUI").transform;
		guns.transform.localPosition = Vector3.zero;
		Collider[] cols = new Collider[3];
		UISprite[] icons = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject b = Button("Sg_" + (i + 4), i - 1);
			b.transform.parent = guns.transform;
			cols[i] = b.collider;
			icons[i] = b.AddComponent<UISprite>();
		}
		Set(panel, "myCol", cols);
		Set(panel, "myIcon", icons);
		Set(panel, "parent", guns);
		Set(ControlWindow.use, "EvilGunPanel", panel);
		GameObject go = new GameObject("CopterEvil");
		go.active = false;
		CopterEvil copter = go.AddComponent<CopterEvil>();
		copter.Health = 30;
		Renderer laser = new GameObject("Laser").AddComponent<MeshRenderer>();
		laser.transform.parent = go.transform;
		Set(copter, "myLazer", laser);
		ParticleSystem smoke = laser.gameObject.AddComponent<ParticleSystem>();	// thickens with each hit
		Set(copter, "SmokeDamage", smoke);
		ParticleSystem[] shots = new ParticleSystem[4];	// a hit on target 0..2, a miss
		for (int i = 0; i < 4; i++) shots[i] = new GameObject("Shot" + i).AddComponent<ParticleSystem>();
		Set(copter, "BaloonShooting", shots);
		Scene.Fill(copter, 4);
		go.active = true;
		Camera gui = GameObject.Find("CameraGUI").GetComponent<Camera>();
		EngineHost.Frame();
		Assert.True(laser.enabled);
		Assert.True(ControlWindow.StateEvilPanel);

		float rate = smoke.emissionRate;
		int wrong = (Target(laser) + 1) % 3;
		Scene.Click(gui.WorldToScreenPoint(cols[wrong].transform.position));
		Assert.True(shots[3].isPlaying);
		Assert.Equal(rate, smoke.emissionRate);
		int hits = 0;
		for (; hits < 3 && laser.enabled; hits++)
		{
			EngineHost.Frames(80);				// the buttons wait 1.5 s after a shot
			Scene.Click(gui.WorldToScreenPoint(cols[Target(laser)].transform.position));
			Assert.Equal(rate + (hits + 1) * 0.5f, smoke.emissionRate);
		}
		Assert.InRange(hits, 2, 3);				// 10 a hit, 20 within 0.75 s of the aim

		Assert.False(laser.enabled);
		Assert.False(ControlWindow.StateEvilPanel);
		Assert.True(jobs.myTasks[0].ListCondition[0].GetCorrect);
		Vector3 at = go.transform.position;
		EngineHost.Frames(100);
		Assert.NotEqual(at, go.transform.position);	// drifts away
		EngineHost.Frames(650);
		Assert.False(copter);
	}

	// the target the laser points at, read off its length
	static int Target(Renderer laser)
	{
		float x = laser.transform.localScale.x;
		return Mathf.Abs(x - 2.35f) < 0.001f ? 0 : Mathf.Abs(x - 2.28f) < 0.001f ? 1 : 2;
	}

	// ---- the host's part ----

	// location 1's grid and walk map, the villager prefab, the award pop-ups and the touch input
	internal static void Location()
	{
		Control.MainMenu = false;
		Player.ClearAll();
		Player.currentLocation = Player.lastLocationInputGame = 1;
		Player.Food = 20;
		_MatrixCell matrix = Scene.Grid();
		GameObject go = matrix.gameObject;
		Set(matrix, "myInputControl", Touch());
		Scene.Fill(matrix, 4);
		go.active = true;
		matrix.StartInit();
		_MatrixCell.SetLocationData = 1;

		Scene.Villager();
		StaticValues.lstScrMans.Clear();
		Awards();
	}

	// the touch input: ControlTouch with its name prefixes and the GUI camera it casts through
	internal static ControlTouch Touch()
	{
		GameObject gui = new GameObject("CameraGUI");
		gui.transform.position = new Vector3(0, 5000, 0);
		Camera cam = gui.AddComponent<Camera>();
		cam.orthographic = true;
		msCamera.SetGameGUI(cam, gui.AddComponent<UICamera>());
		ControlTouch touch = new GameObject("Touch").AddComponent<ControlTouch>();
		touch.PrefixTouch = new ControlTouch.PrefixWindowGame { SignalGun = "Sg", InputArrow = "Ar" };
		Scene.Fill(touch, 1);
		return touch;
	}

	// a button in front of the GUI camera
	internal static GameObject Button(string name, float x)
	{
		GameObject b = new GameObject(name);
		b.transform.parent = GameObject.Find("CameraGUI").transform;
		b.transform.localPosition = new Vector3(x, 0, 10);
		b.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.8f);
		return b;
	}

	// the pop-up numbers of hits and awards
	internal static void Awards()
	{
		GameObject go = new GameObject("Number");
		go.active = false;
		myBonus b = go.AddComponent<myBonus>();
		pSprite[] digits = new pSprite[6];
		Transform[] places = new Transform[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject d = new GameObject("Digit" + i);
			d.transform.parent = go.transform;
			places[i] = d.transform;
			if (i < 6) digits[i] = d.AddComponent<pSprite>();
		}
		Set(b, "myNumInit", digits);
		Set(b, "transNUm", places);
		Set(b, "iconBonus", places[6].gameObject.AddComponent<pSprite>());
		Set(b, "myTrans", go.transform);
		go.active = true;
		EngineHost.Register("Number", go);
		GameObject awards = new GameObject("Awards");
		awards.active = false;
		awards.AddComponent<AwardsClickControl>().numberPrefab = b;
		awards.AddComponent<EnvirAwardsControl>().numberPrefab = b;
		awards.active = true;
	}

	// the quest manager with quest 0 on, counting one event
	internal static EditorJobs Quests(int count, EditorJobs.typeCondition type, string id)
	{
		EditorJobs jobs = new GameObject("EditorJobs").AddComponent<EditorJobs>();
		EditorJobs.myTasksGame q = new EditorJobs.myTasksGame { myState = StateTask.Accept };
		q.ListCondition = new EditorJobs.myTaskCondition[] { new EditorJobs.myTaskCondition { myType = type, idCondition = id, countFormalAction = count } };
		jobs.myTasks = new EditorJobs.myTasksGame[] { q };
		return jobs;
	}

	// effect prefabs by index (Init.GetEffects)
	internal static void Effects()
	{
		GameObject go = new GameObject("Init");
		go.active = false;
		Init init = go.AddComponent<Init>();
		Transform[] effects = new Transform[12];
		for (int i = 0; i < effects.Length; i++)
		{
			effects[i] = new GameObject("Effect" + i).transform;
			EngineHost.Register("Effect" + i, effects[i].gameObject);
		}
		Set(init, "myEffects", effects);
		go.active = true;
	}

	// the snake: its collider, health bar and animation
	static ScrEnemy Snake()
	{
		GameObject go = new GameObject("Snake");
		go.active = false;
		go.AddComponent<BoxCollider>();
		ScrEnemy snake = go.AddComponent<ScrEnemy>();
		snake.myTrans = go.transform;
		snake.scrAnim = go.AddComponent<pControlAnim>();
		snake.myAwardsGetBonus = new AwardsClick[0];
		Scene.Fill(snake, 1);
		go.active = true;
		return snake;
	}

	// the game camera looking down at 45 degrees on a point
	internal static Camera CameraOn(Vector3 target)
	{
		GameObject go = new GameObject("Main Camera");
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 10;
		go.transform.rotation = Quaternion.Euler(45, 45, 0);
		go.transform.position = target - go.transform.forward * 30;
		return cam;
	}
}
