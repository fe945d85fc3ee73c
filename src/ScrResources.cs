/*
 * Once YouAreFree runs, the object eases toward ClsBox.vecPointForResources, its Lerp rate growing
 * 5% every 0.02 s. Within one unit of the target, it counts itself as gold or iron by name,
 * refreshes the GUI and destroys itself.
 */
using UnityEngine;

public class ScrResources : MonoBehaviour
{
	float TimeNextAddSpeed;
	private bool IFree;
	private float Speed = 0.5f*ClsBox.SpCoef;
	Vector3 EndPos;
	Vector3 myPos;
	void Start ()
	{
		
	}
	
	void Update ()
	{
		if(IFree)
		{
			myPos = transform.position;
			transform.position = Vector3.Lerp(myPos, EndPos, Time.deltaTime*Speed);
			if(TimeNextAddSpeed < Time.time)
			{
				TimeNextAddSpeed = Time.time + 0.02f;
				Speed*=1.05f;
			}
			if(Vector3.Distance(myPos,EndPos) < 1)
			{
				DeleteMe();
			}
		}
	}
	
	void DeleteMe()
	{
		if(name == "Gold")
		ClsBox.CountGoldOre++;
		else ClsBox.CountIronOre++;
		ScrMyGui.RefreshWindowParameters();
		Destroy(gameObject);
	}

	internal void YouAreFree()
	{
		EndPos = ClsBox.vecPointForResources;
		IFree = true;
		if(name == "Gold")
		StaticMethods.VolDD(VolumeDD.HaveGold);
		else StaticMethods.VolDD(VolumeDD.HaveIron);
	}
}
