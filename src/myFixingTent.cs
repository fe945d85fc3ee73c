using UnityEngine;

/// <summary>
/// A myTent placed from ControlTouch.InstantiateGameObject: it is set down in hand mode like a
/// bought building but without the shop's purchase; all its work is myTent's.
/// </summary>
public class myFixingTent : myTent {
}
