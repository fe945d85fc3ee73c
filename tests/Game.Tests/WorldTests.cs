using System;
using Object = UnityEngine.Object;
using UnityEngine;
using Xunit;
using static Village;

/// <summary>
/// Jobs 18 and 19: plants grow on free cells of the played location, a saved tree regrows and
/// animates, the world map opens with its clouds and markers and a marker starts a location.
/// </summary>
public class WorldTests
{
	[Fact]
	public void PlantsGrowOnFreeCellsOfTheLocation()
	{
		EngineHost.Reset();
		Scene.Build();
		EngineHost.Frames(2);
		Scene.Play();
		GameObject bush = Plant("Bush", typeof(myEnvir));
		GameObject host = new GameObject("Growth");
		host.active = false;
		GrowthEnvir growth = host.AddComponent<GrowthEnvir>();
		Set(growth, "LeftLocationEnvir", new int[] { 0, 0, 0, 0 });
		Set(growth, "RightLocationEnvir", new int[] { 1, 1, 1, 1 });
		Set(growth, "EnvirGrowth", new myEnvir[] { bush.GetComponent<myEnvir>() });
		Set(growth, "TimeRiseMin", 5f);
		Set(growth, "TimeRiseMax", 10f);
		Set(growth, "CountMin", 2);
		Set(growth, "CountMax", 3);
		host.active = true;

		EngineHost.Frames(320, 0.05f);					// 10 s wait, two plants 2.25 s apart, growing

		Object[] grown = System.Array.FindAll(Object.FindObjectsOfType(typeof(myEnvir)), e => e.name != "BerryBush");	// location 1's own bush aside
		Assert.Equal(2, grown.Length);
		foreach (myEnvir e in grown)
		{
			int column = e.pIndex % 100;
			Assert.True(column > 14 && column < 69);
			Assert.True(_MatrixCell.mC[e.pIndex].Free);	// its cell is taken
			Assert.Equal(_MatrixCell.mC[e.pIndex].posCell, e.transform.position);
			Assert.Equal(1f, Mathf.Abs(e.getRend.transform.localScale.x));
			Assert.True(e.collider.enabled);
		}
	}

	[Fact]
	public void ASavedTreeRegrowsAfterItsRestartTimeAndSwaysOnItsOwn()
	{
		GameObject tree = SavedTree(8);
		Renderer look = tree.transform.Find("model").GetComponent<SkinnedMeshRenderer>();
		EngineHost.Frame();

		Assert.Equal(_MatrixCell.mC[4321].posCell, tree.transform.position);
		Assert.True(_MatrixCell.mC[4321].Free);
		Assert.True(look.transform.localScale.x < 0f);
		Assert.False(tree.collider.enabled);				// cut: no click until it regrows
		Assert.Same(Init.use.matGame[6], look.sharedMaterial);

		EngineHost.Frames(140, 0.1f);

		Assert.True(tree.collider.enabled);
		Assert.NotSame(Init.use.matGame[6], look.sharedMaterial);
		Assert.True(tree.GetComponent<Animation>().isPlaying);	// started after a random delay
		Init.use.StateDataPrefabsOptimization(1, false);		// the mine shows: scenery hidden
		Assert.False(tree.GetComponent<NotCollected>().getRend.enabled);
	}

	/// <summary>
	/// Mended fault: a resumed restart saved the full restart time less the time passed, so each
	/// save and load made the wait longer.
	/// </summary>
	[Fact]
	public void AResumedTreeSavesTheRestartTimeItHasLeft()
	{
		GameObject tree = SavedTree(8);
		EngineHost.Frames(35, 0.1f);

		Assert.Equal("5", tree.GetComponent<IconOnTree>().GetInfoSave);
	}

	/// <summary>
	/// A started location and a tree placed as SaveLoad places it: mirrored on cell 4321, with
	/// restart seconds left.
	/// </summary>
	static GameObject SavedTree(int restart)
	{
		EngineHost.Reset();
		Scene.Build();
		EngineHost.Frames(2);
		Scene.Play();
		Material[] mats = new Material[7];
		for (int i = 0; i < 7; i++) mats[i] = new Material();
		Init.use.matGame = mats;
		GameObject prefab = Plant("Tree", typeof(NotCollected));
		prefab.active = false;
		IconOnTree icon = prefab.AddComponent<IconOnTree>();
		Set(icon, "myRender", prefab.transform.Find("model").gameObject.AddComponent<SkinnedMeshRenderer>());
		Set(icon, "myAudio", prefab.AddComponent<AudioSource>());
		Set(prefab.GetComponent<NotCollected>(), "myIconTree", icon);
		Set(prefab.GetComponent<NotCollected>(), "myAnim", prefab.AddComponent<Animation>());
		prefab.GetComponent<NotCollected>().animated = true;
		prefab.active = true;
		GameObject tree = Object.Instantiate(prefab, ControlLevel.instTr, Quaternion.identity) as GameObject;
		tree.SendMessage("InitStartSubInfo", new InfoLine { indexToPos = -4321, info = new int?[] { -4321, restart, null, null, null, null }, SubInfo = true });
		return tree;
	}

	[Fact]
	public void TheMapOpensACloudAndItsMarkersAndAMarkerStartsTheLocation()
	{
		EngineHost.Reset();
		Scene.Build();
		EditorJobs jobs = EditorJobs.use;
		msMap map = (msMap)Object.FindObjectsOfType(typeof(msMap))[0];
		GameObject gui = GameObject.Find("CameraGUI");
		// the map's camera, fitted by UIViewport to the map window's corners as the GUI camera sees them
		GameObject cam = new GameObject("CameraMap");
		cam.transform.position = new Vector3(0, 7000, 0);
		map.mapCamera = cam.AddComponent<Camera>();
		map.mapCamera.orthographic = true;
		map.mapCamera.enabled = false;
		UIViewport view = cam.AddComponent<UIViewport>();
		view.sourceCamera = gui.GetComponent<Camera>();
		view.topLeft = ProductionHost.Child(gui, "MapTopLeft", new Vector3(-3, 2, 10)).transform;
		view.bottomRight = ProductionHost.Child(gui, "MapBottomRight", new Vector3(3, -2, 10)).transform;
		view.fullSize = 10;
		msCloud[] clouds = new msCloud[4];
		for (int i = 0; i < 4; i++)
		{
			clouds[i] = ProductionHost.Child(cam, "Cloud" + i, new Vector3(2 * i - 3, 0, 9)).AddComponent<msCloud>();
			Set(clouds[i], "myTrans", clouds[i].transform);
			Set(clouds[i], "_StartPos", clouds[i].transform.position);
			Set(clouds[i], "_FinPos", clouds[i].transform.position + new Vector3(30, 0, 0));
		}
		Renderer[] points = new Renderer[12];
		Transform[] trPoints = new Transform[12];
		for (int i = 0; i < 12; i++)
		{
			trPoints[i] = ProductionHost.Child(cam, "Point" + i, new Vector3(i * 0.3f - 2, -1, 10)).transform;
			points[i] = trPoints[i].gameObject.AddComponent<MeshRenderer>();
		}
		Set(map, "arClouds", clouds);
		Set(map, "arRenPoints", points);
		Set(map, "trPoints", trPoints);
		Transform loc2 = ProductionHost.Child(cam, "Loc2", new Vector3(1, 0, 10)).transform;
		loc2.gameObject.layer = 23;
		loc2.gameObject.AddComponent<BoxCollider>();
		ProductionHost.Child(gui, "Dp_3", new Vector3(-4, 3, 10)).AddComponent<BoxCollider>();
		EngineHost.Frames(2);
		Scene.Play();
		ControlWindow.StateGunPanel = ControlWindow.StateBaloonPanel = true;	// location 1's quests show them
		int last = Array.FindIndex(jobs.myTasks, q => q.FinishLocation == 1);	// location 1's last quest
		jobs.FromStoryRunQuest(last);
		EditorJobs.AcceptTrue();
		EditorJobs.RegisterCounterObject("Snake");			// the snake is driven off
		ControlWindow.ShowQuest(last);
		ControlWindow.HideFinishQuest();					// its award is taken: location 2 opens

		Scene.ClickGUI("Dp_3");
		EngineHost.Frames(200, 0.1f);

		Assert.True(msMap.Show);
		Assert.True(map.mapCamera.enabled);
		Assert.Equal(new Rect(0.275f, 0.3f, 0.45f, 0.4f).ToString(), map.mapCamera.rect.ToString());
		Assert.Equal(4f, map.mapCamera.orthographicSize, 3);
		Assert.True(clouds[1].InOutPos);					// the cloud over location 2 has moved out
		Assert.Equal((Vector3)Get(clouds[1], "_FinPos"), clouds[1].transform.position);
		Assert.Equal((Vector3)Get(clouds[2], "_StartPos"), clouds[2].transform.position);
		for (int i = 0; i < 12; i++) Assert.Equal(i < 8, points[i].enabled);	// four markers a level
		Assert.True(trPoints[7].localScale.x >= 0.55f);

		Scene.Click(map.mapCamera.WorldToScreenPoint(loc2.position));

		Assert.False(msMap.Show);
		Assert.Equal(2, Player.currentLocation);
		Assert.Equal(Player.CountManGame, StaticValues.lstScrMans.Count);
		Assert.False(ControlWindow.StateGunPanel || ControlWindow.StateBaloonPanel);
	}

	/// <summary>
	/// Mended fault: the open map set the touch window to NoWindow, so its own close button
	/// (an ActiveAction button) was never taken.
	/// </summary>
	[Fact]
	public void TheMapsCloseButtonClosesIt()
	{
		EngineHost.Reset();
		Scene.Build();
		GameObject gui = GameObject.Find("CameraGUI");
		ProductionHost.Child(gui, "Dp_3", new Vector3(-4, 3, 10)).AddComponent<BoxCollider>();
		ProductionHost.Child(gui, "Aa_7", new Vector3(4, -3, 10)).AddComponent<BoxCollider>();
		((ControlTouch)Object.FindObjectsOfType(typeof(ControlTouch))[0]).PrefixTouch.ActiveAction = "Aa";
		EngineHost.Frames(2);
		Scene.Play();
		Scene.ClickGUI("Dp_3");
		Assert.True(msMap.Show);

		Scene.ClickGUI("Aa_7");

		Assert.False(msMap.Show);
		Assert.False(ControlWindow.MapGUIBackGroundEnable);
	}

	/// <summary>
	/// A prefab of a 1x1 object of the grid: a model child with the renderer and a collider.
	/// </summary>
	static GameObject Plant(string name, Type script)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		GameObject model = new GameObject("model");
		model.transform.parent = go.transform;
		go.AddComponent<BoxCollider>();
		Fabric f = (Fabric)go.AddComponent(script);
		Set(f, "myMat", model.AddComponent<MeshRenderer>());
		Set(f, "startPlane", go.transform);
		Set(f, "myTrans", go.transform);
		Set(f, "countW", 1);
		Set(f, "countH", 1);
		Set(f, "_Count", 1);
		go.active = true;
		EngineHost.Register("Prefab/" + name, go);
		return go;
	}
}
