using UnityEngine;

/// <summary>
/// The mini-games' prefabs that StaticMethods loads by path: the radio repair, the tile puzzle and the
/// obelisk (each played through its own camera looking down at its board, its buttons colliders on
/// layer 23), and the comics with their pages (its buttons take OnMouseUp through its camera, drawn
/// over the game's).
/// </summary>
public static partial class Scene
{
	static void Games()
	{
		// the games' statics as a fresh program has them: none offered or on, the obelisk's skip button not yet timed
		StaticMethods.startingRepairRadio = StaticMethods.startingPuzzleMG = StaticMethods.startingObeliskMG = false;
		StaticValues.RadioOn = StaticValues.PuzzlesOn = StaticValues.ObeliskOn = StaticValues.ComicsOn = false;
		StaticMethods.TimeToExitFromMiniGame = -1;
		StaticValues.TimeSeeObeliskBtnComplete = -1;
		EngineHost.Register("Prefab/RadioRepair/RadioMain", Radio());
		EngineHost.Register("Prefab/Puzzle_minigame", Puzzle());
		EngineHost.Register("Prefab/Obelisk/Obelisk_Minigame", Obelisk());
		EngineHost.Register("Prefab/Comics/ComicsMain", Comics());
		for (int i = 1; i <= 5; i++) EngineHost.Register("Prefab/Comics/Comics" + i, new Material());
	}

	/// <summary>
	/// Three dials "0" "1" "2" and Exit under a camera looking down; the effect waits hidden at the
	/// start of its path.
	/// </summary>
	static GameObject Radio()
	{
		GameObject go = new GameObject("RadioMain");
		ScrRadioMain radio = go.AddComponent<ScrRadioMain>();
		radio.myCamera = MiniCam(go, 20);
		for (int i = 0; i < 3; i++) { radio.arTRegulators[i] = MiniButton(go, "" + i, new Vector3(-4 + 4 * i, 0, 0)).transform; }
		MiniButton(go, "Exit", new Vector3(0, 0, -4));
		radio.tEfect = MiniPart<Transform>(go, "Effect", new Vector3(-16, 1, -2.5f));
		radio.tEfect.gameObject.active = false;
		radio.btnExit = MiniPart<UILabel>(go, "LblExit", Vector3.zero);
		radio.uilHelpMes = MiniPart<UILabel>(go, "LblHelp", Vector3.zero);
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
		puzzle.myCam = MiniCam(go, 30);
		for (int i = 0; i < 18; i++) { MiniButton(go, "" + i, new Vector3(-9 + 3 * (i % 6), 0, -3 + 3 * (i / 6))).transform.localEulerAngles = new Vector3(270, 0, 0); }
		MiniButton(go, "Exit", new Vector3(0, 0, -8));
		puzzle.tPalkaLeft = MiniPart<Transform>(go, "PalkaLeft", new Vector3(-12, 0, 0));
		puzzle.tPalkaRight = MiniPart<Transform>(go, "PalkaRight", new Vector3(12, 0, 0));
		puzzle.btnExit = MiniPart<UILabel>(go, "LblExit", Vector3.zero);
		puzzle.lblText = MiniPart<UILabel>(go, "LblText", Vector3.zero);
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
		obelisk.myCamera = MiniCam(go, 30);
		obelisk.Obelisk1 = MiniPart<Transform>(go, "Obelisk1", new Vector3(-6, -10, 20));
		obelisk.Obelisk2 = MiniPart<Transform>(go, "Obelisk2", new Vector3(0, -10, 20));
		obelisk.Obelisk3 = MiniPart<Transform>(go, "Obelisk3", new Vector3(6, -10, 20));
		for (int i = 0; i < 3; i++) { MiniButton(go, "O" + (i + 1), new Vector3(-4 + 4 * i, 0, 0)); }
		MiniButton(go, "Exit", new Vector3(-4, 0, -4));
		obelisk.btnComplete = MiniButton(go, "Complete", new Vector3(4, 0, -4));
		for (int i = 0; i < 9; i++) { obelisk.efects[i] = MiniPart<Transform>(go, "Effect" + i, Vector3.zero).gameObject; }
		obelisk.text1 = MiniPart<UILabel>(go, "Text1", Vector3.zero);
		obelisk.text2 = MiniPart<UILabel>(go, "Text2", Vector3.zero);
		obelisk.text3 = MiniPart<UILabel>(go, "Text3", Vector3.zero);
		obelisk.uilExit = MiniPart<UILabel>(go, "LblExit", Vector3.zero);
		obelisk.uilQw = MiniPart<UILabel>(go, "LblQw", Vector3.zero);
		obelisk.uilCompl = MiniPart<UILabel>(go, "LblCompl", Vector3.zero);
		return go;
	}

	/// <summary>
	/// The comics: a page renderer and its text, the Start (skip) and End buttons, the arrows with
	/// the page counter, the airplane with its clouds, under a camera drawn over the game's.
	/// </summary>
	static GameObject Comics()
	{
		GameObject go = new GameObject("ComicsMain");
		ScrComics comics = go.AddComponent<ScrComics>();
		Camera cam = MiniPart<Camera>(go, "Camera", new Vector3(0, 0, -10));
		cam.depth = 1;
		comics.renChild = MiniPart<MeshRenderer>(go, "Page_Render", new Vector3(0, 0, 5));
		comics.uilabel = MiniPart<UILabel>(go, "Text", Vector3.zero);
		comics.tBtn_Start = ComicsButton(go, "Start", 0, new Vector3(3, -3, 0)).transform;
		comics.tBtn_End = ComicsButton(go, "End", 0, new Vector3(3, -3, 0)).transform;
		comics.uilBtn_Start = MiniPart<UILabel>(go, "LblStart", Vector3.zero);
		comics.uilBtn_End = MiniPart<UILabel>(go, "LblEnd", Vector3.zero);
		comics.leftAr = ComicsButton(go, "Left", 2, new Vector3(-3, 0, 0));
		comics.rightAr = ComicsButton(go, "Right", 3, new Vector3(3, 0, 0));
		comics.Page = MiniPart<Transform>(go, "Page", Vector3.zero).gameObject;
		comics.uilPage = MiniPart<UILabel>(go, "LblPage", Vector3.zero);
		comics.tAirPlane = MiniPart<Transform>(go, "AirPlane", Vector3.zero);
		comics.FX_Clouds = MiniPart<ParticleSystem>(go, "FX_Clouds", Vector3.zero);
		return go;
	}

	static GameObject ComicsButton(GameObject parent, string name, int num, Vector3 local)
	{
		GameObject b = MiniPart<BoxCollider>(parent, name, local).gameObject;
		b.AddComponent<OnMouseUpBtn>().num = num;
		return b;
	}

	/// <summary>
	/// Closes the comics shown with their button, as a player goes on into the location.
	/// </summary>
	public static void CloseComics()
	{
		Transform comics = StaticValues.Comics.transform;
		ClickGame(comics.Find("Camera").GetComponent<Camera>(), comics.Find("Start"));
		EngineHost.Frame();
	}

	/// <summary>
	/// Clicks a part of a shown mini-game through the game's camera.
	/// </summary>
	public static void ClickGame(Camera cam, Transform target)
	{
		Click(cam.WorldToScreenPoint(target.position));
	}

	/// <summary>
	/// The mini-game's camera, high over its board and looking down.
	/// </summary>
	static Camera MiniCam(GameObject parent, float height)
	{
		Camera cam = MiniPart<Camera>(parent, "Camera", new Vector3(0, height, 0));
		cam.transform.localRotation = Quaternion.Euler(90, 0, 0);
		return cam;
	}

	/// <summary>
	/// A clickable part of a mini-game: a collider on layer 23.
	/// </summary>
	static GameObject MiniButton(GameObject parent, string name, Vector3 local)
	{
		GameObject b = MiniPart<BoxCollider>(parent, name, local).gameObject;
		b.layer = 23;
		b.GetComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		return b;
	}

	static T MiniPart<T>(GameObject parent, string name, Vector3 local) where T : Component
	{
		GameObject go = Child(parent, name, true);
		go.transform.localPosition = local;
		if (typeof(T) == typeof(Transform)) { return go.transform as T; }
		return go.AddComponent<T>();
	}
}
