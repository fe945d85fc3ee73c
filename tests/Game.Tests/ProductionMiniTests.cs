using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Job 23, the production mini-game in the scene's window (slot 12): a quest in process offers its
/// mix (GUIProductionMini.Starting), the player taps its tab to open the window, then taps one
/// element and the element it mixes with (55 x 55 NGUI pixels), all routed by ControlTouch through
/// the GUI camera.
/// </summary>
public class ProductionMiniTests
{
	[Fact]
	public void MixingTwoElementsMakesTheProductAndPaysTheBonus()
	{
		ProductionHost.Start();
		int money = Player.Money;

		EngineHost.Frame();
		Scene.ClickGUI("Cl_4");									// the offered tab leaves the other buttons their clicks
		Assert.False(Scene.Panel(ControlWindow.use, 4).active);
		ProductionHost.Click(ProductionHost.tab);				// open the window
		EngineHost.Frames(30);
		Assert.True(GUIProductionMini.ShowPanel);
		Transform water = ProductionHost.Element(0), flour = ProductionHost.Element(1);
		Assert.True(water.gameObject.active && flour.gameObject.active);

		ProductionHost.Click(water);							// pick the water ...
		Scene.Click(ProductionHost.cam.WorldToScreenPoint(ProductionHost.elements.TransformPoint(new Vector3(-115, -100, 0))));
		EngineHost.Frame();										// ... a tap on empty space mixes nothing ...
		Assert.True(water != null && flour != null && ProductionHost.Element(2) == null);
		ProductionHost.Click(flour);							// ... and a tap on the flour drops it there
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
/// Location 1 started from the scene, its quest "Mix the dough" given and accepted: the scene's
/// mini-game (water + flour = dough, 50$) is offered.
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

		int id = Array.FindIndex(EditorJobs.use.myTasks, q => q.countCondition > 0 && q.ListCondition[0].idCondition == "MakeDough");
		quest = EditorJobs.use.myTasks[id].ListCondition[0];
		EditorJobs.use.FromStoryRunQuest(id);					// the quest is given ...
		Scene.ClickGUI("Dp_10");								// ... and accepted: its game is offered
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

	internal static GameObject Child(GameObject parent, string name, Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = pos;
		return go;
	}
}
