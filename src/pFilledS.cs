using UnityEngine;

/// <summary>
/// Filled (progress) sprite: a pSprite that shows only the fillAmount part (0..1) of its frame.
/// </summary>
public class pFilledS : pSprite
{
	public float fillAmount = 1f;
}
