using UnityEngine;

/// <summary>
/// Indexes of Init.GetEffects for effects that are named rather than numbered.
/// </summary>
public class EffPosition {
	public const int UP_Point = 5;		// burst above a point, like the rocket signals 6..9
	public const int AwardParticle = 13;	// particles of a new award, under the camera
}
