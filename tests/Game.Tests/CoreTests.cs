using UnityEngine;
using Xunit;

/// <summary>
/// The texts and the location cell data that the game reads from its Resources files, and the
/// move timing the flying jobs rest on.
/// </summary>
public class CoreTests
{
	[Fact]
	public void LabelsComeFromTheLabelFile()
	{
		EngineHost.Reset();
		Assert.Equal("Options", LangXML.Label(182));
		Assert.Equal("Sold out", LangXML.ShopCellLabel(3));
		Assert.Equal(string.Empty, LangXML.Label(99999));
	}

	[Fact]
	public void LocationCellDataFillsTheGrid()
	{
		EngineHost.Reset();
		_MatrixCell matrix = Scene.Grid();
		GameObject go = matrix.gameObject;
		Village.Set(matrix, "myInputControl", go.AddComponent<ControlTouch>());
		Village.Set(matrix, "redCoverage", new GameObject[4]);
		Village.Set(matrix, "additionalEffects", new GameObject[4]);
		go.active = true;

		matrix.StartInit();
		_MatrixCell.SetLocationData = 1;

		Assert.True(_MatrixCell.mC[0].Free);                          // off the island
		Assert.False(_MatrixCell.mC[3030].Free);                      // on the island
		Assert.True(_MatrixCell.mC[5630].Free);                       // the rock at 977, 693
		Assert.Equal(-2, MyMatrix.arPoints[56 - 29, 30 - 18].Status); // red on the walk map
		Assert.True(_MatrixCell.mC[6928].Free);                       // the path at 975, 680 ...
		Assert.Equal(-1, MyMatrix.arPoints[69 - 29, 28 - 18].Status); // ... stays walkable

		_MatrixCell.SetLocationData = 3;
		Assert.Equal(-1, Village.Walk(new Vector3(1011, 0, 682.0546f)));  // a step of the first bridge ...
		Assert.Equal(-1, Village.Walk(new Vector3(1011, 0, 692.8355f)));  // ... and of the second
	}

	[Fact]
	public void TimedMoveTakesItsDurationWhateverTheDistance()
	{
		EngineHost.Reset();
		new GameObject("Moved").AddComponent<MovedObject>();
		EngineHost.Frame();
		GameObject copter = new GameObject("Copter");
		MovedObject.use.StartCoroutine(MovedObject.use.Translation(copter.transform, new Vector3(100, 0, 0), 2f, MoveType.Time));

		EngineHost.Frames(50);
		Assert.InRange(copter.transform.position.x, 45f, 55f);
		EngineHost.Frames(55);
		Assert.Equal(100f, copter.transform.position.x, 3);
	}
}
