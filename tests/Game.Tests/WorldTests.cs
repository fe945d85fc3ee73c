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
		Village.Start();

		EngineHost.Frames(800, 0.5f);					// the first wait (360 s), then 5 to 12 bushes 2.25 s apart, growing

		Object[] grown = Array.FindAll(Object.FindObjectsOfType(typeof(myEnvir)), e => e.name != "BerryBush");	// location 1's own bush aside
		Assert.InRange(grown.Length, 5, 12);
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
	/// Location 1's tree placed as SaveLoad places a saved one: mirrored on cell 4321, with restart
	/// seconds left.
	/// </summary>
	static GameObject SavedTree(int restart)
	{
		EngineHost.Reset();
		Village.Start();
		GameObject tree = GameObject.Find("Tree");
		tree.SendMessage("InitStartSubInfo", new InfoLine { indexToPos = -4321, info = new int?[] { -4321, restart, null, null, null, null }, SubInfo = true });
		return tree;
	}

	[Fact]
	public void TheMapOpensACloudAndItsMarkersAndAMarkerStartsTheLocation()
	{
		EngineHost.Reset();
		Village.Start();
		EditorJobs jobs = EditorJobs.use;
		msMap map = (msMap)Object.FindObjectsOfType(typeof(msMap))[0];
		msCloud[] clouds = (msCloud[])Get(map, "arClouds");
		Renderer[] points = (Renderer[])Get(map, "arRenPoints");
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
		for (int i = 0; i < 16; i++) Assert.Equal(i < 8, points[i].enabled);	// four markers a level
		Assert.True(points[7].transform.localScale.x >= 0.55f);

		Vector3 loc1 = map.mapCamera.WorldToScreenPoint(GameObject.Find("Loc1").transform.position);
		Scene.Click(map.mapCamera.WorldToScreenPoint(GameObject.Find("Loc2").transform.position));

		Assert.False(msMap.Show);
		Assert.Equal(2, Player.currentLocation);
		Scene.Click(loc1);									// a later click where a marker was: the closed map hides them
		Assert.Equal(2, Player.currentLocation);
		Assert.Equal(Player.CountManGame, StaticValues.lstScrMans.Count);
		Assert.False(ControlWindow.StateGunPanel || ControlWindow.StateBaloonPanel);
		Assert.Empty(EngineHost.Exceptions);
	}

	/// <summary>
	/// Mended fault: the open map set the touch window to NoWindow, so its own close button
	/// (an ActiveAction button) was never taken.
	/// </summary>
	[Fact]
	public void TheMapsCloseButtonClosesIt()
	{
		EngineHost.Reset();
		Village.Start();
		Scene.ClickGUI("Dp_3");
		Assert.True(msMap.Show);

		Scene.ClickGUI("Aa_7");

		Assert.False(msMap.Show);
		Assert.False(ControlWindow.MapGUIBackGroundEnable);
	}
}
