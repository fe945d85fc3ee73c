using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Job 20, the deep-dive mine: StaticMethods.ActivatedDeepDive starts it, the player clicks and
/// drags tiles through the mine camera, ScrMainBox.Update runs the board.
/// </summary>
public class MineTests
{
	[Fact]
	public void SwapThatMakesALineScoresAndRefills()
	{
		MineHost.Start();
		ScrBox scrBox = ClsBox.GetScrBoxHint();
		int num = scrBox.MyNum;
		int other = ClsBox.SteepLeft(num, scrBox.MyGroup) ? num - 1 :
			ClsBox.SteepUp(num, scrBox.MyGroup) ? num - 8 :
			ClsBox.SteepRight(num, scrBox.MyGroup) ? num + 1 : num + 8;

		MineHost.Drag(num, other);
		MineHost.Settle();

		Assert.True(ClsBox.Score >= 30);
		Assert.True(ClsBox.CountDeadBoxes >= 3);
		Assert.Equal("" + ClsBox.Score, ScrMyGui.myThis.lblScores.text);
		MineHost.AssertBoardFull();
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TouchedDynamiteBlastsItsNeighbours()
	{
		MineHost.Start();
		ScrBox scrBox = ClsBox.arClsBoxes[19].scrBox;		// row 2, column 3: the bonus roll gave dynamite
		scrBox.MyGroup = ClsBox.arClsBoxes[19].MyGroup = eGroupBoxes.BoxBonus20_Dynamite;
		scrBox.SetMaterial();

		MineHost.Click(19);
		Assert.True(scrBox == null);
		Assert.True(ClsBox.CountDeadBoxes >= 9);
		Assert.True(ClsBox.Score > 0);
		MineHost.Settle();
		MineHost.AssertBoardFull();
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void WaterRunningOutEndsTheMineAndCreditsTheResults()
	{
		MineHost.Start();
		ClsBox.Score = 480;					// what the dig brought
		ClsBox.CountGoldOre = 1;
		ClsBox.CountIronOre = 2;
		int money = Player.GetCount(GameResources.Money);
		int gold = Player.GetCount(GameResources.GoldOre);
		int iron = Player.GetCount(GameResources.IronOre);
		ClsBox.WaterCount = 1.2f;
		EngineHost.Register("Sound/AmbientLocation1", new AudioClip { name = "AmbientLocation1" });

		for (int i = 0; i < 1000 && !ClsBox.bTimeEnd; i++) { EngineHost.Frame(); }		// the water drains
		Assert.True(ClsBox.bTimeEnd);
		EngineHost.Frames(25);			// the final window comes down
		MineHost.Click(0);				// the player taps the final window

		Assert.False(ScrMainBox.DeepDiveOn);
		Assert.True(MineHost.goVillage.active);
		Assert.Equal(money + 480 / 24, Player.GetCount(GameResources.Money));
		Assert.Equal(gold + 1, Player.GetCount(GameResources.GoldOre));
		Assert.Equal(iron + 2, Player.GetCount(GameResources.IronOre));
		Assert.True(MineHost.goResult.active);
		Assert.Equal("AmbientLocation1", ToolsTests.Sound("ambientSource").clip.name);	// the village's sound again
		Assert.Empty(EngineHost.Exceptions);
	}
}

/// <summary>
/// The host's part of the mine: the scene objects (mine camera, ScrMainBox, stones, the village
/// windows the result panel needs) and the prefabs under Prefab/DeepDive that LoadValues loads.
/// </summary>
static class MineHost
{
	public static Camera camMine;
	public static GameObject goResult;
	public static GameObject goVillage;

	public static void Start()
	{
		EngineHost.Reset();
		// a fresh run of the program: the mine off, its clocks at zero
		ScrMainBox.DeepDiveOn = false;
		ScrMainBox.TimeNextSteepMinusFury = 0;
		typeof(ScrMainBox).GetField("TimeNextSteepMinusWater", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0f);
		PreviewLabs.PlayerPrefs.SetInt("FirstEnter", 1);		// a returning player: no help window

		Prefabs();
		GameObject goLoad = new GameObject("LoadValues");
		LoadValues load = goLoad.AddComponent<LoadValues>();
		Call(load, "_LoadMaterials");						// the editor's "Pre load materials"
		Village();
		Mine();
		EngineHost.Frames(160);								// LoadValues waits 3 s

		StaticMethods.ActivatedDeepDive(false, false);
		EngineHost.Frames(2);
		Assert.False(goVillage.active);
	}

	/// <summary>
	/// Press on the tile of cell a, drag to cell b, release.
	/// </summary>
	public static void Drag(int a, int b)
	{
		EngineHost.SetMouse(Screen(a));
		EngineHost.SetButton(0, true);
		EngineHost.Frame();
		EngineHost.SetMouse(Screen(b));
		EngineHost.Frame();
		EngineHost.SetButton(0, false);
		EngineHost.Frame();
	}

	public static void Click(int a)
	{
		Scene.Click(Screen(a));
	}

	static Vector3 Screen(int num)
	{
		return camMine.WorldToScreenPoint(ClsBox.arClsBoxes[num].myPos);
	}

	public static void Settle()
	{
		for (int i = 0; i < 1500 && ClsBox.iCountBoxesInFly > 0; i++) { EngineHost.Frame(); }
		Assert.Equal(0, ClsBox.iCountBoxesInFly);
	}

	public static void AssertBoardFull()
	{
		for (int i = 0; i < 64; i++)
		{
			ClsBox clsBox = ClsBox.arClsBoxes[i];
			Assert.True(clsBox.scrBox != null, "cell " + i);
			Assert.Equal(i, clsBox.scrBox.MyNum);
			Assert.Equal(clsBox.MyGroup, clsBox.scrBox.MyGroup);
			Assert.True(clsBox.myPos == clsBox.scrBox.transform.position, "cell " + i);
		}
	}

	#region Prefabs
	static void Prefabs()
	{
		GameObject go = Prefab("Box");
		go.layer = 23;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>().size = new Vector3(7, 2, 7);
		go.AddComponent<ScrBox>();

		go = Prefab("BoxRes");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ScrResources>();

		go = Prefab("NumberBrameRo");
		myBonus bonus = go.AddComponent<myBonus>();
		pSprite[] arDigits = new pSprite[6];
		Transform[] arTrans = new Transform[7];
		for (int i = 0; i < 7; i++)
		{
			GameObject goDigit = new GameObject("" + i);
			goDigit.transform.parent = go.transform;
			arTrans[i] = goDigit.transform;
			pSprite sprite = goDigit.AddComponent<pSprite>();
			if (i < 6) { arDigits[i] = sprite; }
			else { Set(bonus, "iconBonus", sprite); }
		}
		Set(bonus, "myNumInit", arDigits);
		Set(bonus, "transNUm", arTrans);
		Set(bonus, "myTrans", go.transform);
		Set(bonus, "myLink", go);

		go = Prefab("Rocket");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ScrRocket>().myTrans = go.transform;
		go = Prefab("Bore");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ScrBore>();
		go = Prefab("Shovel");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ScrShovel>();
		Prefab("LightingPick").AddComponent<ScrLightingPick>();
		go = Prefab("Arrow");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ScrArrow>();
		Gui();
	}

	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		EngineHost.Register("Prefab/DeepDive/" + name, go);
		return go;
	}

	/// <summary>
	/// Minigame_GUI: HUD (ScrMyGui), water timer (ScrTimeGame), final window.
	/// </summary>
	static void Gui()
	{
		GameObject go = Prefab("Minigame_GUI");
		ScrMyGui gui = go.AddComponent<ScrMyGui>();
		gui.FurySlider = Child<UISlider>(go, "FurySlider");
		gui.WaterSlider = Child<UISlider>(go, "WaterSlider");
		gui.lblScores = Child<UILabel>(go, "lblScores");
		gui.lblScores2 = Child<UILabel>(go, "lblScores2");
		gui.lblDistanceToDown = Child<UILabel>(go, "lblDistanceToDown");
		gui.lblDistanceToDown2 = Child<UILabel>(go, "lblDistanceToDown2");
		gui.lblDistanceToDown3 = Child<UILabel>(go, "lblDistanceToDown3");
		gui.scrRed_lamp = Child<UISprite>(go, "Red_lamp");
		gui.Red_lamp2 = Child<Transform>(go, "Red_lamp2").gameObject;
		gui.tDiskLeft = Child<Transform>(go, "DiskLeft");
		gui.tDiskRight = Child<Transform>(go, "DiskRight");
		gui.tGlow_anim = Child<Transform>(go, "Glow_anim");
		gui.myCamera = Child<Camera>(go, "Camera");
		gui.scrButton_hint = Child<UIButton>(go, "Button_hint");
		gui.scrButton_hint.tweenTarget = gui.scrButton_hint.gameObject;
		gui.scrButton_hint.gameObject.AddComponent<TweenColor>();
		gui.tFinal_window = Child<Transform>(go, "Final_window");
		gui.tFinal_window.localPosition = new Vector3(0, 61, 0);
		gui.FX_Dig1 = Child<ParticleSystem>(go, "FX_Dig1");
		gui.FX_Dig2 = Child<ParticleSystem>(go, "FX_Dig2");
		gui.tLblExplosive_mode = Child<Transform>(go, "LblExplosive_mode");
		gui.tQuest_window = Child<Transform>(go, "Quest_window");
		gui.goQWPanel1 = Child<Transform>(go, "QWPanel1").gameObject;
		gui.goQWPanel2 = Child<Transform>(go, "QWPanel2").gameObject;
		gui.goQWPanel3 = Child<Transform>(go, "QWPanel3").gameObject;
		gui.goQWPanel4 = Child<Transform>(go, "QWPanel4").gameObject;
		gui.uilPWTarget1 = Child<UILabel>(go, "PWTarget1");
		gui.uilPWTarget2 = Child<UILabel>(go, "PWTarget2");
		gui.uilPWTarget3 = Child<UILabel>(go, "PWTarget3");
		gui.uilPWTarget4 = Child<UILabel>(go, "PWTarget4");
		gui.goHelpWindow = Child<Transform>(go, "HelpWindow").gameObject;
		for (int i = 0; i < 5; i++) { gui.arHelpPages[i] = Child<Transform>(go, "HelpPage" + i).gameObject; }
		gui.btnHelp = Child<Transform>(go, "btn_Help").gameObject;
		gui.goProgressPanel = Child<Transform>(go, "ProgressPanel").gameObject;
		gui.goHood = Child<Transform>(go, "Hood").gameObject;
		gui.tPause = Child<Transform>(go, "Pause");

		GameObject goTimer = Child<Transform>(go, "Timer").gameObject;
		for (int i = 0; i < 5; i++) { Child<pSprite>(goTimer, "" + i); }
		goTimer.AddComponent<ScrTimeGame>();
	}

	internal static T Child<T>(GameObject goParent, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = goParent.transform;
		go.transform.localPosition = Vector3.zero;
		if (typeof(T) == typeof(Transform)) { return go.transform as T; }
		return go.AddComponent<T>();
	}
	#endregion

	#region Scene
	/// <summary>
	/// The mine objects of the village scene: the mine camera looking down on the board, the back
	/// and the stones (shown by ScrMainBox.ActivChild), and ScrMainBox itself.
	/// </summary>
	static void Mine()
	{
		GameObject goCam = new GameObject("MineCamera");
		goCam.active = false;
		goCam.transform.position = new Vector3(4, 70, 0);
		goCam.transform.rotation = Quaternion.Euler(90, 0, 0);
		camMine = goCam.AddComponent<Camera>();
		ScrCamera scrCamera = goCam.AddComponent<ScrCamera>();
		scrCamera.tTop = new GameObject("Top").transform;

		GameObject goMain = new GameObject("DeepDive");
		ScrMainBox main = goMain.AddComponent<ScrMainBox>();
		main.myCamera = camMine;
		main.goMine_back = new GameObject("Mine_back");
		main.goMine_back.AddComponent<MeshRenderer>();
		main.goStones = new GameObject("Stones");
		for (int i = 0; i < 3; i++)
		{
			GameObject goStone = new GameObject("Stone" + i);
			goStone.transform.parent = main.goStones.transform;
			goStone.AddComponent<MeshRenderer>();
			goStone.AddComponent<ScrStone>();
		}
		main.goStones.SetActiveRecursively(false);
	}

	/// <summary>
	/// What the mine touches in the village: Init, the game GUI camera, the skills, the resource
	/// counters and the result window (slot 13 of ControlWindow).
	/// </summary>
	static void Village()
	{
		Init init = new GameObject("Init").AddComponent<Init>();
		goVillage = new GameObject("Location1");
		Set(init, "locationData", new GameObject[] { goVillage });
		Player.currentLocation = 1;

		GameObject goGuiCam = new GameObject("GUICamera");
		msCamera.SetGameGUI(goGuiCam.AddComponent<Camera>(), goGuiCam.AddComponent<UICamera>());

		BuildingTests.Skills();

		PanelResourcGUI hud = new GameObject("PanelResources").AddComponent<PanelResourcGUI>();
		hud.myNumsStruct = new UILabel[8];
		for (int i = 0; i < 8; i++) { hud.myNumsStruct[i] = Child<UILabel>(hud.gameObject, "num" + i); }
		Set(hud, "myIconUpPanel", new Transform[0]);
		hud.StartInit();

		goResult = new GameObject("ResultMine");
		ResultMinePanel result = goResult.AddComponent<ResultMinePanel>();
		UILabel[] arLink = new UILabel[7];
		for (int i = 0; i < 7; i++) { arLink[i] = Child<UILabel>(goResult, "link" + i); }
		UILabel[] arLoc = new UILabel[8];
		for (int i = 0; i < 8; i++) { arLoc[i] = Child<UILabel>(goResult, "loc" + i); }
		Set(result, "linkLabel", arLink);
		Set(result, "locLabel", arLoc);
		result.StartInit();
		goResult.SetActiveRecursively(false);

		ControlWindow window = new GameObject("ControlWindow").AddComponent<ControlWindow>();
		Type tSystems = typeof(ControlWindow).GetNestedType("StructSystems", BindingFlags.NonPublic);
		Array arWindows = Array.CreateInstance(tSystems, 19);
		for (int i = 0; i < 19; i++) { arWindows.SetValue(Activator.CreateInstance(tSystems, true), i); }
		object slot = arWindows.GetValue(13);
		tSystems.GetField("myScript").SetValue(slot, result);
		tSystems.GetField("myParent").SetValue(slot, goResult);
		Set(window, "myWindowGameProcessing", arWindows);
		ControlWindow.use = window;
	}
	#endregion

	static void Call(object obj, string name)
	{
		obj.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(obj, null);
	}
}
