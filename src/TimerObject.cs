/*
 * Constructing one deactivates the ScrMan's whole object hierarchy and registers it, with its
 * return time, in StaticValues.lstTimerObject.
 */
using UnityEngine;

public class TimerObject {
	public float timeToReturn;
	public ScrMan scrMan;
	public TimerObject(float _timeToReturn, ScrMan _scrMan) {
		timeToReturn = _timeToReturn;
		scrMan = _scrMan;
		scrMan.gameObject.SetActiveRecursively(false);
		StaticValues.lstTimerObject.Add(this);
	}
}
