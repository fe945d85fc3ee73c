using System.Reflection;
using UnityEngine;

/// <summary>
/// The first scene's mine: the mine camera looking down on the board, ScrMainBox with the back and
/// the stones (shown by ScrMainBox.ActivChild), and LoadValues holding the prefabs under
/// Prefab/DeepDive that the mine loads (tiles, ore, tools, materials, the mine's GUI). The effects
/// are missing art: Resources.Load gives blank objects for them.
/// </summary>
public static partial class Scene
{
	static void Mine()
	{
		GameObject box = DeepDive("Box");
		box.layer = 23;
		box.AddComponent<MeshRenderer>();
		box.AddComponent<BoxCollider>().size = new Vector3(7, 2, 7);
		box.AddComponent<ScrBox>();
		DeepDive("BoxRes").AddComponent<MeshRenderer>().gameObject.AddComponent<ScrResources>();
		GameObject rocket = DeepDive("Rocket");
		rocket.AddComponent<MeshRenderer>();
		rocket.AddComponent<ScrRocket>().myTrans = rocket.transform;
		DeepDive("Bore").AddComponent<MeshRenderer>().gameObject.AddComponent<ScrBore>();
		DeepDive("Shovel").AddComponent<MeshRenderer>().gameObject.AddComponent<ScrShovel>();
		DeepDive("LightingPick").AddComponent<ScrLightingPick>();
		DeepDive("Arrow").AddComponent<MeshRenderer>().gameObject.AddComponent<ScrArrow>();
		EngineHost.Register("Prefab/DeepDive/NumberBrameRo", Resources.Load("Scene/Number"));	// the floating number of the awards
		string[] materials = { "Boxes/Box0", "Boxes/Box1", "Boxes/Box2", "Boxes/Box3", "Boxes/Box4", "Boxes/Box5", "Boxes/Box10", "Boxes/Box11",
			"Bonuses/Bonus20", "Bonuses/Bonus21", "Bonuses/Bonus22", "Bonuses/Bonus23", "Bonuses/Bonus24", "Bonuses/Bonus27",
			"ResorceSS/Gold", "ResorceSS/Iron", "Back/Mine_back1", "Back/Mine_back2" };
		foreach (string m in materials) EngineHost.Register("Prefab/DeepDive/ChangeMaterials/" + m, new Material(m));
		for (int i = 0; i < 9; i++) EngineHost.Register("Prefab/DeepDive/ChangeMaterials/Stones/St" + i, new Material("St" + i));
		MineGui();

		GameObject cam = Child(null, "MineCamera", false);
		cam.transform.position = new Vector3(4, 70, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		cam.AddComponent<ScrCamera>().tTop = Child(null, "Top", true).transform;
		ScrMainBox main = Child(null, "DeepDive", true).AddComponent<ScrMainBox>();
		main.myCamera = cam.AddComponent<Camera>();
		main.goMine_back = Child(null, "Mine_back", false);
		main.goMine_back.AddComponent<MeshRenderer>();
		main.goStones = Child(null, "Stones", false);
		for (int i = 0; i < 3; i++) Child(main.goStones, "Stone" + i, false).AddComponent<MeshRenderer>().gameObject.AddComponent<ScrStone>();
		LoadValues load = main.gameObject.AddComponent<LoadValues>();
		typeof(LoadValues).GetMethod("_LoadMaterials", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(load, null);	// the editor's "Pre load materials"
	}

	/// <summary>
	/// Minigame_GUI: the HUD (ScrMyGui) seen by its own camera with its buttons on layer 0 (hint,
	/// help, the help's play, exit), the water timer (ScrTimeGame) and the final window above its spot.
	/// </summary>
	static void MineGui()
	{
		GameObject go = DeepDive("Minigame_GUI");
		ScrMyGui gui = go.AddComponent<ScrMyGui>();
		Fill(gui, 0);
		gui.tFinal_window.localPosition = new Vector3(0, 61, 0);
		gui.scrButton_hint.tweenTarget = gui.scrButton_hint.gameObject;
		gui.scrButton_hint.gameObject.AddComponent<TweenColor>();
		foreach (GameObject b in new[] { gui.scrButton_hint.gameObject, gui.btnHelp })
		{
			b.transform.localPosition = new Vector3(b == gui.btnHelp ? -6 : 6, -3, 10);	// beside the board, not over it
			b.AddComponent<BoxCollider>();
		}
		gui.scrButton_hint.name = "Button_hint";
		gui.btnHelp.name = "btn_Help";
		Button(go, "Button_Exit", 6, 3);
		Button(gui.goHelpWindow, "btnPlay", 2, 0);
		GameObject timer = Child(go, "Timer", true);
		for (int i = 0; i < 5; i++) Child(timer, "" + i, true).AddComponent<pSprite>();
		timer.AddComponent<ScrTimeGame>();
	}

	static GameObject DeepDive(string name)
	{
		GameObject go = new GameObject(name);
		EngineHost.Register("Prefab/DeepDive/" + name, go);
		return go;
	}
}
