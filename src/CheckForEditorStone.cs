/*
 * Holds a group index; its Unity event handlers are empty.
 */
using UnityEngine;

public class CheckForEditorStone : MonoBehaviour {
	
	public int	IndexMyGroup;
	                  

	void Start () {
		
	}
	
	void Update () {
	
	}
	
	void OnMouseUp () {
	}
}
