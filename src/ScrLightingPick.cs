using UnityEngine;

/// <summary>
/// Lightning pick bonus (Prefab/DeepDive/LightingPick, one at a time: ClsBox.scrLightingPick).
/// On each match ClsBox picks an earth tile and the pick strikes it with a bolt; after
/// CountLighting strikes it is used up.
/// </summary>
public class ScrLightingPick : MonoBehaviour
{
	public int CountLighting = 5;

	internal void CreateLighting(ScrBox scrBox)
	{
		StaticMethods.VolDD(VolumeDD.ShootLight);

		Vector3 pos = scrBox.transform.position;
		GameObject goEf = Instantiate(ClsBox.uoFX_LightingBolt, pos, Quaternion.Euler(270, 0, 0)) as GameObject;
		Destroy(goEf, 1.5f);

		// an earth hit shows 2, as beside a match
		ScrMainBox.InstanceNumber(2, pos);
		scrBox.OnHit(1);

		CountLighting--;
		if (CountLighting == 0)
		{
			Destroy(gameObject);
		}
	}
}
