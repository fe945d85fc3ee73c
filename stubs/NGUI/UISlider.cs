// A small working replacement of the NGUI UI library (2.x forms), not NGUI itself: the slider holds its value (0..1).
using UnityEngine;

public class UISlider : MonoBehaviour
{
	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set { rawValue = Mathf.Clamp01(value); }
	}
}
