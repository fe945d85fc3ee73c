using UnityEngine;

/// <summary>
/// Base of the building test classes. CompareFunc gives the base result that subtypes add to.
/// </summary>
public class Building : MonoBehaviour {

	public virtual int CompareFunc()
	{
		return 0;
	}

	/// <summary>
	/// Logs the result of CompareFunc as the object's own type computes it.
	/// </summary>
	public void MyFunc()
	{
		Debug.Log(CompareFunc().ToString());
	}
}
