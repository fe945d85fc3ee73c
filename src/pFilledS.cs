using UnityEngine;

/// <summary>
/// Filled (progress) sprite: a pSprite that shows only the fillAmount part (0..1) of its frame.
/// </summary>
public class pFilledS : pSprite
{
	[SerializeField] private float myFill = 1f;

	public float fillAmount
	{
		get { return myFill; }
		set { myFill = Mathf.Clamp01(value); }
	}
}
