using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 26 and 27: the ambient follows the game state at the options' volumes; the cell-map editor writes the location
/// cell file that the game reads back; the waypoint editor; the debug camera.
/// </summary>
public class ToolsTests
{
	[Fact]
	public void TheAmbientFollowsTheMapAndTheMiniGames()
	{
		EngineHost.Reset();
		Scene.Build();
		GameObject gui = GameObject.Find("CameraGUI");
		Button(gui, "Ag_0", new Vector3(0, -3, 10));		// the obelisk's icon
		ControlTouch touch = (ControlTouch)Object.FindObjectsOfType(typeof(ControlTouch))[0];
		touch.PrefixTouch.ActiveAction = "Aa";
		touch.PrefixTouch.ActiveGame = "Ag";
		EngineHost.Frames(2);
		Scene.Play();
		AudioSource ambient = Sound("ambientSource");
		AudioSource man = StaticValues.lstScrMans[0].myAudio;
		Assert.Equal("AmbientLocation1", ambient.clip.name);
		Assert.True(ambient.isPlaying && ambient.loop);
		Scene.ClickGUI("Dp_14");							// the options panel: music and sound sliders, 3 wide
		UISlider[] options = (UISlider[])Village.Get(Object.FindObjectsOfType(typeof(Control))[0], "gameOptions");
		Camera guiCam = gui.GetComponent<Camera>();
		Scene.Click(guiCam.WorldToScreenPoint(options[0].transform.position));
		Scene.Click(guiCam.WorldToScreenPoint(options[1].transform.position - new Vector3(0.9f, 0, 0)));
		Scene.ClickGUI("Cl_18");
		Assert.Equal(0.5f, ambient.volume, 3);
		Assert.Equal(0.2f, Sound("guiSource").volume, 3);

		Scene.ClickGUI("Dp_3");
		Assert.Equal("Map", ambient.clip.name);
		Scene.ClickGUI("Aa_7");
		Assert.Equal("AmbientLocation1", ambient.clip.name);

		ControlWindow.StateObeliskGame = true;				// a quest shows the obelisk's icon
		Scene.ClickGUI("Ag_0");
		Assert.Equal("MGAmbientObelisk", ambient.clip.name);
		StaticMethods.VolMan(ManStatus.CutTree, man);
		Assert.Equal("ManAxing", man.clip.name);
		Assert.True(man.isPlaying && man.loop && man.mute);	// the village is silent meanwhile
		Assert.Equal(0.2f, man.volume, 3);
		StaticMethods.DeActivObelisk(true);					// its exit button
		Assert.Equal("AmbientLocation1", ambient.clip.name);
		Assert.False(man.mute);
	}

	/// <summary>
	/// A source of the scene's SoundManager.
	/// </summary>
	internal static AudioSource Sound(string source)
	{
		object use = typeof(SoundManager).GetField("use", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		return (AudioSource)typeof(SoundManager).GetField(source, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(use);
	}

	[Fact]
	public void TheCellMapEditorWritesTheCellFileThatTheGameReadsBack()
	{
		EngineHost.Reset();
		string file = Path.Combine(Application.dataPath, "Resources", "Data", "CellBusy_1.txt");
		string original = File.ReadAllText(file);
		try
		{
			// the editor's object: the grid's area (100 x 100 units), one cell, the coverage copy
			GameObject go = new GameObject("EditorCells");
			go.active = false;
			Scene.Fill(go.AddComponent<_MatrixCell>(), 0);
			_EditCell edit = go.AddComponent<_EditCell>();
			edit.Building = new GameObject("Building").transform;
			edit.Building.position = new Vector3(997, 0, 699);
			edit.Building.localScale = new Vector3(100, 1, 100);
			edit.Cell = new GameObject("Cell").transform;
			CreateMapBusyCell map = go.AddComponent<CreateMapBusyCell>();
			map.greenMaterial = new Material { name = "Green" };
			map.redMaterial = new Material { name = "Red" };
			map.prefabCopySystemCell = new GameObject("Coverage");
			for (int i = 0; i < 10000; i++)
			{
				GameObject cell = new GameObject(i.ToString());
				cell.transform.parent = map.prefabCopySystemCell.transform;
				cell.AddComponent<MeshRenderer>();
			}
			go.active = true;

			Menu(edit, "InitStart");
			Menu(edit, "Fill Matrix");
			Menu(map, "Сделать копию массива клеток");
			Assert.Equal(10000, map.myEditCell.Length);
			map.StartLoadLocation(1);
			HashSet<int> busy = new HashSet<int>();
			map.FillUnFreeCellHashSet(1, ref busy);
			HashSet<int> before = new HashSet<int>(busy);
			Assert.True(map.CorrectFillBlock(3020, 3, 2));		// a free 3 x 2 place
			foreach (int i in new int[] { 3020, 3021, 3022, 3120, 3121, 3122 }) busy.Add(i);
			map.SaveHashUnFreeCell(1, busy);
			map.SaveAll();

			// the game's next start reads the file
			typeof(InfoDataLocation).GetField("dataLocation", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			Scene.Build();
			EngineHost.Frames(2);
			Scene.Play();
			busy.Add(Scene.Cell(Scene.CarHome));				// and the car stands on its cell
			for (int i = 0; i < 10000; i++)
				Assert.True(busy.Contains(i) == _MatrixCell.mC[i].Free, "cell " + i);
			Assert.True(_MatrixCell.mC[5].Free && !before.Contains(3121) && _MatrixCell.mC[3121].Free);
		}
		finally
		{
			File.WriteAllText(file, original);
			typeof(InfoDataLocation).GetField("dataLocation", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
	}

	/// <summary>
	/// Mended fault: the editor wrote a start index below 1000 without its leading zeros, which
	/// the reader (four digits) took for another cell or dropped.
	/// </summary>
	[Fact]
	public void TheCellMapEditorKeepsCellsBelow1000()
	{
		EngineHost.Reset();
		string file = Path.Combine(Application.dataPath, "Resources", "Data", "CellBusy_r4.txt");
		File.WriteAllText(file, "№1,0005-2,\n");
		try
		{
			GameObject go = new GameObject("EditorCells");
			CreateMapBusyCell map = go.AddComponent<CreateMapBusyCell>();
			typeof(CreateMapBusyCell).GetField("FileInfoCell", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(map, "CellBusy_r4.txt");
			map.greenMaterial = new Material { name = "Green" };
			map.redMaterial = new Material { name = "Red" };
			map.prefabCopySystemCell = new GameObject("Coverage");
			for (int i = 0; i < 10; i++)
			{
				GameObject cell = new GameObject(i.ToString());
				cell.transform.parent = map.prefabCopySystemCell.transform;
				cell.AddComponent<MeshRenderer>();
			}
			map.StartLoadLocation(1);
			HashSet<int> busy = new HashSet<int>();
			map.FillUnFreeCellHashSet(1, ref busy);
			busy.Add(9);
			map.SaveHashUnFreeCell(1, busy);
			map.SaveAll();

			InfoRedCell[] back = CreateMapBusyCell.ToInforedCell(CreateMapBusyCell.parseTextInfoLocation(File.ReadAllText(file))[0]);
			Assert.Equal("5-2 9-0", back[0].startIndex + "-" + back[0].lengthInterval + " " + back[1].startIndex + "-" + back[1].lengthInterval);
		}
		finally
		{
			File.Delete(file);
		}
	}

	[Fact]
	public void TheWaypointEditorPlacesARouteSavesItAndLoadsItBack()
	{
		// the project's folder: Assets holds the Resources folder that the game loads from
		string project = Path.Combine(Path.GetTempPath(), "r4project" + Environment.ProcessId);
		string saved = Path.Combine(AppContext.BaseDirectory, "Resources", "WayPoints", "WayPoints1.txt");	// the game's, no route yet
		string shipped = File.ReadAllText(saved);
		string cwd = Directory.GetCurrentDirectory();
		Directory.CreateDirectory(project);
		Directory.CreateSymbolicLink(Path.Combine(project, "Assets"), AppContext.BaseDirectory);
		Directory.SetCurrentDirectory(project);
		try
		{
			Waypoints();
			ClickGUI(50, 375);									// LoadLoc
			ClickGUI(200, 390);									// Loc 1
			Assert.Empty(EditorPointStone.lstAllRoutes);
			ClickGUI(50, 405);									// NewRoute
			Village.ClickSeen(new Vector3(1014, 0, 718));
			Village.ClickSeen(new Vector3(1015, 0, 718));
			Village.ClickSeen(new Vector3(1017, 0, 718));		// too far from the last
			ClickGUI(50, 435);									// Save
			Assert.Equal("1014 0 718 1015 0 718 n", File.ReadAllText(saved).Trim());

			Waypoints();										// the next session
			ClickGUI(50, 375);
			ClickGUI(200, 390);
			Assert.Single(EditorPointStone.lstAllRoutes);
			Assert.Equal(new Vector3(1015, 0, 718), EditorPointStone.lstAllRoutes[0][1].transform.position);
			Assert.Equal("1", EditorPointStone.lstAllRoutes[0][1].transform.GetChild(0).GetComponent<TextMesh>().text);

			ClickGUI(50, 405);									// a new route ...
			Village.ClickSeen(new Vector3(1014, 0, 721));
			Village.ClickSeen(new Vector3(1015, 0, 721));
			ClickGUI(930, 75);									// ... kept when route 0 is picked from the list
			Assert.Equal(2, EditorPointStone.lstAllRoutes.Count);
			ClickGUI(50, 495);									// InsertPoint: a click on a button adds no point
			for (int i = 0; i < 2; i++)							// route 0's points deleted: the save skips it
			{
				EngineHost.SetMouse(Camera.main.WorldToScreenPoint(EditorPointStone.lstAllRoutes[0][0].transform.position));
				EngineHost.SetButton(1, true);
				EngineHost.Frame();
				EngineHost.SetButton(1, false);
				EngineHost.Frame();
			}
			ClickGUI(50, 435);
			Assert.Equal("1014 0 721 1015 0 721 n", File.ReadAllText(saved).Trim());
			ClickGUI(50, 465);									// DelRoute: the list reloads from the file
			Assert.Equal(new Vector3(1014, 0, 721), EditorPointStone.lstAllRoutes[0][0].transform.position);
			ClickGUI(50, 405);									// a new route deleted at once
			ClickGUI(50, 465);
			Assert.Single(EditorPointStone.lstAllRoutes);
			Assert.Empty(EngineHost.Exceptions);
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
			File.WriteAllText(saved, shipped);
			Directory.Delete(project, true);
		}
	}

	[Fact]
	public void TheDebugCameraMovesByKeysStopsTheDragCameraAndSpeedsTime()
	{
		EngineHost.Reset();
		Scene.Build();
		GameObject messages = new GameObject("Messages");
		messages.active = false;
		Scene.Fill(messages.AddComponent<MessageControl>(), 1);
		messages.active = true;
		EngineHost.Frames(2);
		Scene.Play();
		GameObject cam = Scene.GameCamera.gameObject;
		ScrCameraDebug debug = cam.AddComponent<ScrCameraDebug>();
		typeof(ScrCameraDebug).GetField("myC", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(debug, cam.GetComponent<DragCamera>());
		EngineHost.Frame();

		Key(KeyCode.Space);
		Assert.False(cam.GetComponent<DragCamera>().enabled);
		Key(KeyCode.Tab);									// the overlay
		Vector3 from = cam.transform.position;
		EngineHost.SetKey(KeyCode.W, true);
		EngineHost.Frames(10);
		EngineHost.SetKey(KeyCode.W, false);
		Assert.True(Vector3.Distance(from + new Vector3(6, 0, 6), cam.transform.position) < 0.001f);
		Key(KeyCode.F2);
		Assert.Equal(10f, Time.timeScale);
		Key(KeyCode.F2);
		Assert.Equal(1f, Time.timeScale);
		ClickGUI(40, 310);									// ActPuzzles
		Assert.True(StaticValues.PuzzlesOn);
		ClickGUI(40, 310);									// DeActPuzzles
		Assert.False(StaticValues.PuzzlesOn);
		Key(KeyCode.Tab);
		Key(KeyCode.Space);
		Assert.True(cam.GetComponent<DragCamera>().enabled);
	}

	/// <summary>
	/// The waypoint editor on the scene's game camera, location 1 played: it lays its ground (the
	/// scene's temp/ZeroPlane) and numbers its points with temp/Tex3d.
	/// </summary>
	static void Waypoints()
	{
		EngineHost.Reset();
		Village.Start();
		Scene.GameCamera.gameObject.AddComponent<EditorPointStone>();
		EngineHost.Frame();
	}

	static void Key(KeyCode key)
	{
		EngineHost.SetKey(key, true);
		EngineHost.Frame();
		EngineHost.SetKey(key, false);
		EngineHost.Frame();
	}

	/// <summary>
	/// Clicks a point of the immediate-mode GUI (y from the top of the screen).
	/// </summary>
	static void ClickGUI(float x, float y)
	{
		Scene.Click(new Vector3(x, Screen.height - y, 0));
	}

	/// <summary>
	/// What the editor runs from a component's context menu.
	/// </summary>
	static void Menu(object target, string item)
	{
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			foreach (CustomAttributeData a in m.GetCustomAttributesData())
				if (a.AttributeType == typeof(ContextMenu) && (string)a.ConstructorArguments[0].Value == item)
				{
					m.Invoke(target, null);
					return;
				}
		throw new ArgumentException(item);
	}

	static void Button(GameObject gui, string name, Vector3 local)
	{
		GameObject b = new GameObject(name);
		b.transform.parent = gui.transform;
		b.transform.localPosition = local;
		b.AddComponent<BoxCollider>();
	}
}
