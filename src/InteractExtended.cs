using UnityEngine;

/// <summary>
/// Hover helper of a state object: a highlight mesh shown while the pointer is over the object.
/// Quests swap the highlight mesh through CorrectOnHover.
/// </summary>
public class InteractExtended : MonoBehaviour {
	[SerializeField] MeshFilter myFilterHover = null;	// меш подсветки

	public Mesh CorrectOnHover {
		set { myFilterHover.mesh = value; }
	}

	void OnMouseEnter() {
		myFilterHover.renderer.enabled = true;
	}

	void OnMouseExit() {
		myFilterHover.renderer.enabled = false;
	}
}
