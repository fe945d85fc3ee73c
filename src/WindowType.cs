using UnityEngine;

/// <summary>
/// Window slots of ControlWindow.myWindowGameProcessing: 2 is the story (InitStore), 13 the mine result.
/// </summary>
public enum WindowType {
	story = 2,
	resultMine = 13
}
