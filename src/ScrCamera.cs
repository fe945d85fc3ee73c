using UnityEngine;

/// <summary>
/// Camera of the mine. While the board rises a level (StartRun to EndRun) the top of the shaft
/// goes up with the tiles, the stones drift, the disks of the GUI turn and the shown depth counts
/// up to ClsBox.DistanceToDown.
/// </summary>
public class ScrCamera : MonoBehaviour
{
	public static ScrCamera myThis;
	public static bool bWalk;
	public static int SeeDist;				// depth shown on the GUI
	public static float TimeAddSeeDist = -1;	// next time the shown depth grows, -1 none

	public Transform tTop;					// top of the shaft

	void Awake()
	{
		myThis = this;
		ClsBox.vecStartPosTop = tTop.position;
	}

	void Update()
	{
		if (bWalk)
		{
			Vector3 pos = tTop.position;
			pos.z += ClsBox.SpeedUp * ClsBox.SpCoef * Time.deltaTime;
			tTop.position = pos;
		}

		if (TimeAddSeeDist != -1 && TimeAddSeeDist < Time.time)
		{
			if (SeeDist < ClsBox.DistanceToDown)
			{
				SeeDist++;
				TimeAddSeeDist = Time.time + 0.1f;
				if (ScrMyGui.myThis != null) { ScrMyGui.myThis.SetDistToDown(SeeDist); }
			}
			else
			{
				TimeAddSeeDist = -1;
			}
		}
	}

	internal void StartRun()
	{
		bWalk = true;
		ClsBox.DistanceToDown += 2;		// the board rises two rows
		TimeAddSeeDist = Time.time;
		StaticMethods.VolDD(VolumeDD.MineDeeper);
		SetWalkStones(true);
		if (ScrMyGui.myThis != null)
		{
			ScrMyGui.myThis.DisksOn();
			ScrMyGui.myThis.EffDisksOn();
		}
	}

	internal void EndRun()
	{
		bWalk = false;
		SetWalkStones(false);
		if (ScrMyGui.myThis != null) { ScrMyGui.myThis.DisksOff(); }
		ScrMyGui.RefreshWindowParameters();
	}

	void SetWalkStones(bool _bWalk)
	{
		ScrStone[] arStones = ScrMainBox.myThis.goStones.GetComponentsInChildren<ScrStone>();
		for (int i = 0; i < arStones.Length; i++)
		{
			arStones[i].bWalk = _bWalk;
		}
	}
}
