using UnityEngine;

/// <summary>
/// Occupied cells of the four locations, as the cell-map editor (CreateMapBusyCell) saves them in
/// Resources/Data/CellBusy_1: one "№n," record per location with "start-length," ranges.
/// </summary>
public class InfoDataLocation {

	static string[] dataLocation;

	/// <summary>
	/// The record of location numberLocation (1 to 4).
	/// </summary>
	public static string CoverageLocationInfo(int numberLocation)
	{
		if(dataLocation == null)
			dataLocation = CreateMapBusyCell.parseTextInfoLocation((Resources.Load("Data/CellBusy_1") as TextAsset).text);
		return dataLocation[numberLocation - 1];
	}
}
