/*
 * A car icon: a click opens the car command window for it, and StartMovedCar forwards a move order
 * to the owning Car.
 */
using UnityEngine;

public class IconOnDrive : myIcon {
	[SerializeField]
	private Car myParent;
	
	public void StartMovedCar(int indexType, int countTypeRes, int money, GameResources costTypeRes) {
		myParent.StartCarMoved(indexType, countTypeRes, money, costTypeRes);
	}
	
	public override bool OnClickIcon() {
		ControlWindow.StartingShowCommandCar(this);
		return false;
	}
}
