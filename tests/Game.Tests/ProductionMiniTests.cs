using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Job 23, the production mini-game: a quest in process offers its mix (GUIProductionMini.Starting),
/// the player taps its tab to open the window, then taps one element and the element it mixes
/// with, all routed by ControlTouch through the GUI camera.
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
/// The host's part: the GUI camera and ControlTouch with its collider prefixes, the mini-game window
/// (GUIProductionMini with its tab, panel, labels and one recipe: water + flour = dough, 50$), the
/// element prefab, the effects of Init, the messages and the quest keeper.
/// </summary>
static class ProductionHost
{
	public static Camera cam;
	public static Transform tab, elements;
	public static EditorJobs.myTaskCondition quest;

	public static void Start()
	{
		EngineHost.Reset();
		Control.MainMenu = false;								// the village is up
		ScrMainBox.DeepDiveOn = false;
		GUIProductionMini.ShowPanel = GUIProductionMini.StartingMiniGame = GUIProductionMini.inputElements = false;

		ControlTouch touch = Gui(out cam);
		cam.gameObject.tag = "MainCamera";
		touch.PrefixTouch.CloseWindow = "Cl";
		touch.PrefixTouch.ActiveGame = "Mg";
		touch.PrefixTouch.ActiveGameElements = "El";

		new GameObject("pCor").AddComponent<pCor>();
		Init init = new GameObject("Init").AddComponent<Init>();
		Transform[] effects = new Transform[13];
		for (int i = 0; i < effects.Length; i++)
		{
			GameObject goEffect = new GameObject("Effect" + i);
			EngineHost.Register("Effects/" + i, goEffect);
			effects[i] = goEffect.transform;
		}
		Set(init, "myEffects", effects);

		Messages();
		Quest();
		Window();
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

	static void Window()
	{
		GameObject go = new GameObject("ProductionMini");
		GUIProductionMini mini = go.AddComponent<GUIProductionMini>();

		GameObject goTab = Child(go, "Mg_0", new Vector3(300, 300, 0));
		goTab.transform.localScale = new Vector3(40, 40, 1);
		Set(mini, "EndedLabel", goTab.transform);
		Set(mini, "iconLabelGame", goTab.AddComponent<UISprite>());
		Set(mini, "colLabelGame", goTab.AddComponent<BoxCollider>());
		goTab.SetActiveRecursively(false);
		tab = goTab.transform;

		GameObject goWindow = Child(go, "Window", Vector3.zero);
		Set(mini, "StartWindow", goWindow.transform);
		GameObject goPanel = Child(goWindow, "PanelGame", Vector3.zero);
		Set(mini, "PanelGame", goPanel);
		elements = Child(goPanel, "Elements", Vector3.zero).transform;
		Set(mini, "parentTransPosition", elements);
		Set(mini, "BackCollider", Collider(goWindow, "Cl_12", new Vector3(0, -300, 0)));
		Set(mini, "PlayCollider", Collider(goWindow, "Mg_1", new Vector3(0, 300, 0)));
		Set(mini, "balanceCurrentGame", Child(goWindow, "Balance", Vector3.zero).AddComponent<UILabel>());
		Set(mini, "descriptionMission", Child(goWindow, "Mission", Vector3.zero).AddComponent<UILabel>());
		Set(mini, "descriptionProcess", Child(goWindow, "Process", Vector3.zero).AddComponent<UILabel>());
		Set(mini, "nameBonus", Child(goWindow, "Bonus", Vector3.zero).AddComponent<UILabel>());
		Set(mini, "pulCostsError", new UILabel[] { Child(goWindow, "Cost", Vector3.zero).AddComponent<UILabel>() });
		Set(mini, "positionInitializeElements", new Vector3[] { new Vector3(-200, 0, 0), new Vector3(-200, 100, 0),
			new Vector3(0, 0, 0), new Vector3(0, 100, 0), new Vector3(200, 0, 0), new Vector3(200, 100, 0) });
		goPanel.SetActiveRecursively(false);

		GameObject goElement = new GameObject("Element");
		ElementsMiniGame element = goElement.AddComponent<ElementsMiniGame>();
		Set(element, "myIconSp", goElement.AddComponent<UISprite>());
		Set(element, "myTrans", goElement.transform);
		Set(element, "myCol", goElement.AddComponent<BoxCollider>());
		Set(element, "linkMy", goElement);
		EngineHost.Register("Prefab/ElementsMiniGame", goElement);
		Set(mini, "prefabElements", element);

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

		mini.StartInit();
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

	static void Messages()
	{
		GameObject goMessage = new GameObject("Message");
		MessageControl message = goMessage.AddComponent<MessageControl>();
		Set(message, "messageTransPanel", Child(goMessage, "Panel", Vector3.zero).transform);
		Set(message, "IconMessage", Child(goMessage, "Icon", Vector3.zero).AddComponent<UISprite>());
		Set(message, "TextMessage", Child(goMessage, "Text", Vector3.zero).AddComponent<UILabel>());
		GameObject[] panels = new GameObject[4];
		for (int i = 0; i < 4; i++) { panels[i] = Child(goMessage, "Back" + i, Vector3.zero); }
		Set(message, "objPanel", panels);
		Set(message, "myMessage", new MessageControl.OneMessage[0]);
	}

	static void Quest()
	{
		EditorJobs jobs = new GameObject("EditorJobs").AddComponent<EditorJobs>();
		quest = new EditorJobs.myTaskCondition();
		quest.myType = EditorJobs.typeCondition.PerformAction;
		quest.idCondition = "MakeDough";
		quest.countFormalAction = 2;
		EditorJobs.myTasksGame task = new EditorJobs.myTasksGame();
		task.myState = StateTask.Accept;
		task.AcceptQuest = true;
		task.ListCondition = new EditorJobs.myTaskCondition[] { quest };
		jobs.myTasks = new EditorJobs.myTasksGame[] { task };
	}

	static GameObject Collider(GameObject parent, string name, Vector3 pos)
	{
		GameObject go = Child(parent, name, pos);
		go.transform.localScale = new Vector3(100, 40, 1);
		go.AddComponent<BoxCollider>();
		return go;
	}

	internal static GameObject Child(GameObject parent, string name, Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		return go;
	}
}
