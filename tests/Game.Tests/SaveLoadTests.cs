using System.Reflection;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
	static void Set(System.Type t, object o, string field, object value)
	{
		t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
	}

	[Fact]
	public void AProfileIsKeptChosenAndRemoved()
	{
		EngineHost.Reset();
		Player.ClearProfiles();
		Player.ClearAll();
		Player.Profieles[0] = "h4first";
		Player.Profieles[1] = "h4second";
		Player.Name = "h4second";
		Player.Money = 120;
		Player.CountFishCatch = 3;
		SaveLoad.AdditionalData(ModeInfo.Save, SaveLoad.DataPlayer);
		Player.SaveStartInfo();

		Player.ClearProfiles();
		Player.ClearAll();
		Assert.Equal(2, Player.CountProfiles);
		Assert.Equal("h4second", Player.Name);
		Assert.Equal(120, Player.Money);
		Assert.Equal(3, Player.CountFishCatch);

		// the menu takes the name out of the list, SaveLoad forgets its data
		Player.Profieles[1] = "";
		SaveLoad.RemoveProfieles("h4second");
		Player.ClearProfiles();
		Assert.Equal(1, Player.CountProfiles);
		Assert.Equal("h4first", Player.Name);
		Player.Name = "h4second";
		Assert.False(SaveLoad.AdditionalData(ModeInfo.Load, SaveLoad.DataPlayer));
		Assert.Equal(0, Player.Money);
		Player.Profieles[0] = "";
		SaveLoad.RemoveProfieles("h4first");
	}

	/// <summary>
	/// A bush grown mirrored (negative cell) is saved with the location and comes back mirrored
	/// on the same cell.
	/// </summary>
	[Fact]
	public void ALocationIsSavedAndRestoredWithAMirroredBush()
	{
		for (int run = 0; run < 2; run++)
		{
			EngineHost.Reset();
			Player.ClearAll();
			Player.Name = "h4loc";
			Player.currentLocation = 1;
			_MatrixCell.Info = new _MatrixCell.statInfo(0f, 0f, 1f, 20, 20, 400, 20f, 20, 20);
			_MatrixCell.mC = new StructureMatrix[400];
			for (int i = 0; i < 400; i++) _MatrixCell.mC[i] = new StructureMatrix(new Vector3(i % 20, 0f, i / 20), false);
			GameObject bush = new GameObject("Bush");
			GameObject model = new GameObject("model");
			model.transform.parent = bush.transform;
			myEnvir envir = bush.AddComponent<myEnvir>();
			Set(typeof(Fabric), envir, "myMat", model.AddComponent<MeshRenderer>());
			Set(typeof(Fabric), envir, "startPlane", bush.transform);
			Set(typeof(Fabric), envir, "myTrans", bush.transform);
			Set(typeof(Fabric), envir, "countW", 1);
			Set(typeof(Fabric), envir, "countH", 1);
			Set(typeof(Fabric), envir, "_Count", 1);
			EngineHost.Register("Prefab/Bush", bush);
			InfoPrefabs ip = new GameObject("InfoPrefabs").AddComponent<InfoPrefabs>();
			InfoPrefabs.InfoObject obj = new InfoPrefabs.InfoObject { prefab = bush };
			ip.ListInstant = new InfoPrefabs.myInstantingPrefabs[] { new InfoPrefabs.myInstantingPrefabs { ListPrefabs = new InfoPrefabs.InfoObject[] { obj } } };
			InfoPrefabs.use = ip;
			if (run == 0)
			{
				myEnvir grown = (Object.Instantiate(bush) as GameObject).GetComponent<myEnvir>();
				grown.name = "Bush";
				grown.InitStartSettings(-42);
				Player.Money = 70;
				Assert.True(SaveLoad.AdditionalData(ModeInfo.Save, SaveLoad.DataLocation));
			}
			else
			{
				Assert.True(SaveLoad.AdditionalData(ModeInfo.Load, SaveLoad.DataPlayer));
				Assert.True(SaveLoad.AdditionalData(ModeInfo.Load, SaveLoad.DataLocation));
				EngineHost.Frame();
				GameObject back = GameObject.Find("Bush");
				Assert.True(back.transform.Find("model").localScale.x < 0f);
				Assert.Equal(_MatrixCell.mC[42].posCell, back.transform.position);
				Assert.True(_MatrixCell.mC[42].Free);
				Assert.Equal(70, Player.Money);
				Assert.Equal("-42", back.GetComponent<myEnvir>().RetSaveInfo());
			}
		}
		SaveLoad.RemoveProfieles("h4loc");
	}
}
