// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: a spring that moves its object to a target.
using UnityEngine;

/// <summary>
/// Springs the local position toward target while enabled; switches itself off on arrival.
/// </summary>
public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Transform t = transform;
		t.localPosition = Vector3.Lerp(t.localPosition, target, Mathf.Clamp01(strength * Time.deltaTime));
		if ((t.localPosition - target).sqrMagnitude < 0.0001f)
		{
			t.localPosition = target;
			enabled = false;
		}
	}
}
