using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Job 23, the production mini-game in the scene's window (slot 12): a quest in process offers its
/// mix (GUIProductionMini.Starting), the player taps its tab to open the window, then taps one
/// element and the element it mixes with, all routed by ControlTouch through the GUI camera.
/// </summary>
public class ProductionMiniTests
{
	[Fact]
	public void MixingTwoElementsMakesTheProductAndPaysTheBonus()
	{
		ProductionHost.Start();
		int money = Player.Money;

		EditorJobs.StartLocation();							// a start: the quest in process offers its game again
		EngineHost.Frame();
		ProductionHost.Click(ProductionHost.tab);				// open the window
		EngineHost.Frames(30);
		Assert.True(GUIProductionMini.ShowPanel);
		Transform water = ProductionHost.Element(0), flour = ProductionHost.Element(1);
		Assert.True(water.gameObject.active && flour.gameObject.active);

		ProductionHost.Click(water);							// pick the water ...
		ProductionHost.Click(flour);							// ... and drop it on the flour
		EngineHost.Frame();
		Assert.True(water == null && flour == null);
		Transform dough = ProductionHost.Element(2);
		Assert.True(dough != null);
		Assert.False(GUIProductionMini.StartingMiniGame);		// the final product ends the game

		EngineHost.Frames(320);									// the finish show
		Assert.Equal(money + 50, Player.Money);
		Assert.Equal(1, ProductionHost.quest.countCurrentAction);
		Assert.True(dough == null);
		Assert.Empty(EngineHost.Exceptions);
	}
}

/// <summary>
/// The host's part beyond the scene (location 1 started): one recipe of the mini-game window
/// (water + flour = dough, 50$) and a quest in process that counts it.
/// </summary>
static class ProductionHost
{
	public static Camera cam;
	public static Transform tab, elements;
	public static EditorJobs.myTaskCondition quest;

	public static void Start()
	{
		EngineHost.Reset();
		Village.Start();
		cam = GameObject.Find("CameraGUI").GetComponent<Camera>();
		GUIProductionMini mini = (GUIProductionMini)UnityEngine.Object.FindObjectsOfType(typeof(GUIProductionMini))[0];
		tab = (Transform)Get(mini, "EndedLabel");
		elements = (Transform)Get(mini, "parentTransPosition");

		// water (0) + flour (1) = dough (2), the final product
		object game = StoryHudTests.New(typeof(GUIProductionMini), "MiniGameCragt");
		Set(game, "CountProducts", 3);
		Set(game, "CurrentMaxBonus", 50);
		Set(game, "costErrors", 10);
		Set(game, "QuestName", "MakeDough");
		Set(game, "IndexXMLTargetDescription", 469);
		Type tProduct = typeof(GUIProductionMini).GetNestedType("DescriptionProductsUsed", BindingFlags.NonPublic);
		Array products = Array.CreateInstance(tProduct, 3);
		products.SetValue(Product("Water", true, false, 1, 2), 0);
		products.SetValue(Product("Flour", true, false, 0, 2), 1);
		products.SetValue(Product("Dough", false, true, -1, -1), 2);
		Set(game, "usedProducts", products);
		Array games = Array.CreateInstance(game.GetType(), 1);
		games.SetValue(game, 0);
		Set(mini, "myGameMini", games);

		quest = new EditorJobs.myTaskCondition();
		quest.myType = EditorJobs.typeCondition.PerformAction;
		quest.idCondition = "MakeDough";
		quest.countFormalAction = 2;
		EditorJobs.myTasksGame task = new EditorJobs.myTasksGame();
		task.myState = StateTask.Accept;
		task.AcceptQuest = true;
		task.ListCondition = new EditorJobs.myTaskCondition[] { quest };
		EditorJobs.use.myTasks = new EditorJobs.myTasksGame[] { task };
	}

	/// <summary>
	/// The GUI camera of a location (in UI units), the shop camera (off) and ControlTouch, its prefixes empty.
	/// </summary>
	internal static ControlTouch Gui(out Camera cam)
	{
		GameObject goCam = new GameObject("CameraGUI");
		goCam.transform.position = new Vector3(0, 0, -10);
		cam = goCam.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 384;
		msCamera.SetGameGUI(cam, goCam.AddComponent<UICamera>());
		GameObject goShop = new GameObject("CameraShop");
		msCamera.SetShop = goShop.AddComponent<Camera>();
		goShop.active = false;
		ControlTouch touch = new GameObject("SystemCell").AddComponent<ControlTouch>();
		touch.PrefixTouch = new ControlTouch.PrefixWindowGame();
		return touch;
	}

	public static void Click(Transform target)
	{
		EngineHost.SetMouse(cam.WorldToScreenPoint(target.position));
		EngineHost.Frame();
		Scene.Click(cam.WorldToScreenPoint(target.position));
	}

	public static Transform Element(int index)
	{
		return elements.Find("El_" + index);
	}

	static object Product(string icon, bool start, bool finish, int mixWith, int result)
	{
		object p = StoryHudTests.New(typeof(GUIProductionMini), "DescriptionProductsUsed");
		Set(p, "nameIconProduct", icon);
		Set(p, "StartGameProduct", start);
		Set(p, "FinishProduct", finish);
		Type tMix = typeof(GUIProductionMini).GetNestedType("InteractionProducts", BindingFlags.NonPublic);
		Array mix = Array.CreateInstance(tMix, mixWith < 0 ? 0 : 1);
		if (mixWith > -1)
		{
			object m = StoryHudTests.New(typeof(GUIProductionMini), "InteractionProducts");
			Set(m, "Id", mixWith);
			Set(m, "ResultId", result);
			mix.SetValue(m, 0);
		}
		Set(p, "myInteraction", mix);
		Set(p, "CountInteract", mix.Length);
		return p;
	}

	internal static GameObject Child(GameObject parent, string name, Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		return go;
	}
}
