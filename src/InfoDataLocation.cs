using UnityEngine;

/// <summary>
/// Occupied cells of the four locations, as the cell-map editor (CreateMapBusyCell) saves them in
/// Resources/Data/CellBusy_1: one "№n," record per location with "start-length," ranges.
/// </summary>
public class InfoDataLocation {

	static string[] dataLocation;

	/// <summary>
	/// The record of location numberLocation (1 to 4), or an empty string when there is none.
	/// </summary>
	public static string CoverageLocationInfo(int numberLocation)
	{
		if(dataLocation == null)
		{
			TextAsset file = Resources.Load("Data/CellBusy_1") as TextAsset;
			dataLocation = file != null ? CreateMapBusyCell.parseTextInfoLocation(file.text) : null;
			if(dataLocation == null) return string.Empty;
		}
		numberLocation--;
		return numberLocation >= 0 && numberLocation < dataLocation.Length ? dataLocation[numberLocation] : string.Empty;
	}
}
