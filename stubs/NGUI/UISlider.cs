// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: the slider holds its value (0..1);
// a press on its collider, seen through an enabled UICamera's camera, and the drag that follows set the value from
// where the pointer is along it (its box along its local x: left end 0, right end 1).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] float rawValue = 1f;
	Camera mPressed;	// the camera it was pressed through, while the button is held

	public float sliderValue
	{
		get { return rawValue; }
		set { rawValue = Mathf.Clamp01(value); }
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) mPressed = PressedThrough();
		if (mPressed == null) return;
		if (!Input.GetMouseButton(0)) { mPressed = null; return; }
		// the pointer's ray meets the slider's plane (local z 0) at local x
		Ray ray = mPressed.ScreenPointToRay(Input.mousePosition);
		Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
		BoxCollider box = collider as BoxCollider;
		if (Mathf.Abs(d.z) < 1e-6f || box == null) return;
		sliderValue = (o.x - d.x * o.z / d.z) / box.size.x + 0.5f;
	}

	Camera PressedThrough()
	{
		RaycastHit hit;
		foreach (UICamera ui in FindObjectsOfType(typeof(UICamera)))
		{
			Camera cam = ui.GetComponent<Camera>();
			if (ui.enabled && cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, 4096f) && hit.collider == collider) return cam;
		}
		return null;
	}
}
