using System;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Enemies (job 15), from the first scene: the snake that location 1's spawner sends out and a
/// click sends villagers against, the sick villager a click heals, the wounded man a doctor heals,
/// and the evil copter shot down from the scene's gun panel.
/// </summary>
public class EnemyTests
{
	/// <summary>
	/// The spawner sends out its snake on its cell after its delay. A click on the snake sends the
	/// nearest free villager, who fights it; the snake bites him sick, a click on him heals him with
	/// a herb, and he kills the snake: it counts for the player and the quest, the spawner goes and
	/// he walks free again.
	/// </summary>
	[Fact]
	public void SpawnedSnakeIsFoughtAndKilledWithTheSickFighterHealed()
	{
		EngineHost.Reset();
		Village.Start();
		EditorJobs.myTasksGame quest = Accept("Snake");
		Player.Herbs = 1;
		myContainObject spawner = Find<myContainObject>("EnemyPlace");
		EngineHost.Frames(40);					// not before minTime
		Assert.Null(GameObject.Find("Snake_0"));
		EngineHost.Frames(120);
		ScrEnemy snake = Find<ScrEnemy>("Snake_0");
		Assert.Equal(_MatrixCell.mC[Scene.SpawnCell].posMan, snake.transform.position);
		Assert.Equal(Scene.SpawnCell.ToString(), spawner.RetSaveInfo());
		ScrMan man = StaticMethods.GetFreeman(snake.transform.position);
		int killed = Player.CounCritDestroy;
		Scene.ClickGUI("Cl_4");					// the quest window closed, the camera moves:
		DragCamera(new Vector2(0, -70));		// the snake's cell is above the start view

		ClickSeen(snake.transform.position);
		Assert.Equal(ManStatus.Attack, man.CurOrder);
		Until(() => man.CurOrder == ManStatus.Sick, 3000);	// walks up, hits 4 times, falls sick on the 5th bite; the snake holds
		Assert.Equal(ManStatus.Sick, man.CurOrder);
		Assert.True(snake);

		ClickSeen(man.transform.position);
		Assert.Equal(ManStatus.Attack, man.CurOrder);
		Assert.Equal(man.StartHealth, man.Health);	// a herb heals in full
		Assert.Equal(0, Player.Herbs);
		EngineHost.Frames(300);

		Assert.False(snake);
		Assert.False(spawner);
		Assert.Equal(killed + 1, Player.CounCritDestroy);
		Assert.True(quest.ListCondition[0].GetCorrect);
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
		Village.Start();
		Player.Herbs = 0;
		EngineHost.Frames(160);
		ScrEnemy snake = Find<ScrEnemy>("Snake_0");
		ScrMan man = StaticMethods.GetFreeman(snake.transform.position);
		DragCamera(new Vector2(0, -70));
		ClickSeen(snake.transform.position);
		Until(() => man.CurOrder == ManStatus.Sick, 3000);

		ClickSeen(man.transform.position);
		Assert.Equal(ManStatus.Attack, man.CurOrder);
		Assert.Equal(man.StartHealth * 0.5f, man.Health);
	}

	/// <summary>
	/// The wounded man's icon shows while its quest is on; a tap sends a doctor, whose treatment
	/// fills the slider down and adds the man to the village; after a new run he doesn't come back.
	/// </summary>
	[Fact]
	public void WoundedManIsHealedByTheDoctorATapSends()
	{
		EngineHost.Reset();
		Village.Start();
		EditorJobs.myTasksGame quest = EditorJobs.use.myTasks[0];	// look after the wounded, accepted at the start
		IconOnOther icon = Find<IconOnOther>("IconHelp");
		GameObject go = icon.gameObject, wounded = GameObject.Find("Wounded");
		ScrMan doctor = StaticMethods.GetFreeman(icon.fixStartPos);
		int men = Player.CountManGame, all = StaticValues.lstScrMans.Count;
		EngineHost.Frames(30);

		ClickWorld(go.transform.position);
		Assert.Equal(ManStatus.Doctor, doctor.CurOrder);
		Until(() => !wounded, 3000);					// the walk and 2 s of treatment

		Assert.False(wounded);
		Assert.Equal(all + 1, StaticValues.lstScrMans.Count);
		Assert.Equal(men + 1, Player.CountManGame);
		Assert.True(quest.ListCondition[0].GetCorrect);
		Assert.True(doctor.bAutoControl);
		int money = Player.Money;
		Scene.ClickGUI("Ts_0");						// the quest's icon opens its award ...
		Scene.ClickGUI("Aa_4");						// ... which is taken: the next quest is given
		Assert.Equal(money + 50, Player.Money);
		Assert.Equal(StateTask.Start, EditorJobs.idActiveState(1));

		Scene.ClickGUI("Dp_15");					// a new run: healed, he isn't saved and doesn't come back
		EngineHost.Reset();
		Village.Start();
		Assert.Null(GameObject.Find("Wounded"));
		Assert.Equal(0, Init.countHelpMan);
		Assert.Equal(men + 1, StaticValues.lstScrMans.Count);
	}

	/// <summary>
	/// Location 4's evil copter: location 3's last quest paid opens location 4, entered on the map, and
	/// gives the balloon's quest; accepted, the balloon is bought in the shop: the copter fires. Its award
	/// gives the copter's quest; accepted, the copter attacks. Its laser points at one of three targets (its
	/// length shows which), a gun button at another target misses, one at the laser's target hits, and
	/// shot down it counts for the quest, its panel closes and it drifts away; a new run, though the game is left
	/// at once, doesn't bring it back. The quest's award gives the last story, then the last comics.
	/// </summary>
	[Fact]
	public void EvilCopterIsShotDownFromTheGunButtons()
	{
		EngineHost.Reset();
		Village.Start();
		Accept(myGameIDs.indBlockDestroyMine);
		EditorJobs.RegisterCounterObject(myGameIDs.indBlockDestroyMine, 50);
		Scene.ClickGUI("Ts_" + Scene.Rocks);
		Scene.ClickGUI("Aa_4");					// location 3 is finished: location 4 opens
		Scene.ClickGUI("Dp_3");
		EngineHost.Frames(200, 0.1f);
		msMap map = (msMap)UnityEngine.Object.FindObjectsOfType(typeof(msMap))[0];
		Scene.Click(map.mapCamera.WorldToScreenPoint(GameObject.Find("Loc4").transform.position));
		EngineHost.Frame();
		Assert.Equal(4, Player.currentLocation);
		GameObject go = GameObject.Find("CopterEvil");
		CopterEvil copter = go.GetComponent<CopterEvil>();
		Renderer laser = (Renderer)Get(copter, "myLazer");
		ParticleSystem smoke = (ParticleSystem)Get(copter, "SmokeDamage");	// thickens with each hit
		ParticleSystem[] shots = (ParticleSystem[])Get(copter, "BaloonShooting");	// a hit on target 0..2, a miss
		Scene.ClickGUI("Ts_121");
		Scene.ClickGUI("Dp_10");
		Player.Money = 100;
		Scene.ClickGUI("Dp_0");
		Scene.ClickGUI("Tb_1");
		EngineHost.Frames(3);
		GameObject buy = GameObject.Find("CellTravelBaloon").GetComponent<ControlCellShop>().buttonOk;
		Scene.Click(GameObject.Find("CameraShop").GetComponent<Camera>().WorldToScreenPoint(buy.transform.position));
		Assert.Equal(StateTask.Finish, EditorJobs.idActiveState(121));
		Assert.True(((ParticleSystem[])Get(copter, "myShooting"))[0].isPlaying);	// the balloon bought: its guns fire
		Assert.False(laser.enabled);
		Scene.ClickGUI("Ts_121");
		Scene.ClickGUI("Aa_4");
		Scene.ClickGUI("Ts_122");
		Scene.ClickGUI("Dp_10");
		EditorJobs.myTasksGame quest = EditorJobs.use.myTasks[(int)IdentifierQuest.evilAttacs];
		Assert.True(laser.enabled);				// its quest accepted: it attacks
		Assert.True(ControlWindow.StateEvilPanel);

		float rate = smoke.emissionRate;
		Scene.ClickGUI("Sg_" + (4 + (Target(laser) + 1) % 3));
		Assert.True(shots[3].isPlaying);
		Assert.Equal(rate, smoke.emissionRate);
		int hits = 0;
		Vector3 at = go.transform.position;
		for (; hits < 3 && laser.enabled; hits++)
		{
			EngineHost.Frames(80);				// the buttons wait 1.5 s after a shot
			Scene.ClickGUI("Sg_" + (4 + Target(laser)));
			Assert.Equal(rate + (hits + 1) * 0.5f, smoke.emissionRate);
		}
		Assert.InRange(hits, 2, 3);				// 10 a hit, 20 within 0.75 s of the aim

		Assert.False(laser.enabled);
		Assert.False(ControlWindow.StateEvilPanel);
		Assert.True(quest.ListCondition[0].GetCorrect);
		Assert.NotEqual(at, go.transform.position);	// drifts away
		Scene.ClickGUI("Dp_15");				// left at once: a new run in location 4 doesn't bring it back
		EngineHost.Reset();
		Village.Start();
		Assert.Equal(4, Player.currentLocation);
		Assert.False(ControlWindow.StateEvilPanel);
		Assert.Null(GameObject.Find("CopterEvil"));

		Scene.ClickGUI("Ts_122");
		Scene.ClickGUI("Aa_4");					// the last quest's award: a level's skills, then the last story,
		Scene.ClickGUI("Cl_16");				// without a hint ...
		for (int i = 0; i < 2; i++)
		{
			EngineHost.Frames(15);
			Scene.ClickGUI("Aa_2");
		}
		EngineHost.Frame();
		Assert.False(TrainingGamePlay.Show);
		Assert.True(StaticValues.ComicsOn);		// ... then the last comics
	}

	// the target the laser points at, read off its length
	static int Target(Renderer laser)
	{
		float x = laser.transform.localScale.x;
		return Mathf.Abs(x - 2.35f) < 0.001f ? 0 : Mathf.Abs(x - 2.28f) < 0.001f ? 1 : 2;
	}

	/// <summary>
	/// The scene's quest that counts `id`, given by its story and accepted with the quest window's button.
	/// </summary>
	internal static EditorJobs.myTasksGame Accept(string id)
	{
		int i = Array.FindIndex(EditorJobs.use.myTasks, q => Array.Exists(q.ListCondition, c => c.idCondition == id));
		EditorJobs.use.FromStoryRunQuest(i);
		Scene.ClickGUI("Dp_10");
		return EditorJobs.use.myTasks[i];
	}
}
