/*
 * Animates a mouse icon. From two seconds in, its material swaps every half second between the
 * material it started with and a loaded pressed material. It also rocks about its Y axis in bursts
 * of three swings, snapping back to its starting angle and resting two seconds between bursts.
 */
using UnityEngine;

public class ScrMouse : MonoBehaviour
{
	private Material BtnUp;
	private Material BtnDown;
	private bool bFirstMat = false;
	private float TimeNextChangeMaterials;
	private float StartY;
	private float TimeChangeDuration;
	private float TimeEndPause;
	private bool bAddY = true;
	private float CurY;
	public float SteepChangeRotate = 500; 
	private bool bNeedPause;
	private int CountIter = 3;
	
	void 	Start ()
	{
		BtnUp = renderer.material;
		BtnDown = (Material)Resources.Load ("Prefab/DeepDive/ChangeMaterials/Mouse_click_2");
		TimeNextChangeMaterials = 2;
		StartY = transform.localEulerAngles.y;
		AddPause();
	}
	
	void AddPause()
	{
		TimeEndPause = Time.time + 2f;
	}
	
	void Update ()
	{
		ClickAnim ();
		if(TimeEndPause != 0 && TimeEndPause < Time.time)
		{
			CurY = transform.localEulerAngles.y;
			if(bAddY)
			{
				// The Y read from localEulerAngles lies in [0,360), so these ranges track a swing
				// of about 20 degrees either side of 0 across the 0/360 wrap. With
				// SteepChangeRotate 500 and a 0.02 s frame, each step turns 10 degrees.
				if(CurY > 300 && CurY < 360 || CurY < 20)
					transform.Rotate(0,SteepChangeRotate * Time.deltaTime,0);
				else bAddY = false;
			}
			else 
			{
				if(CurY > 0 && CurY < 50 || CurY > 340 )
				{
					transform.Rotate(0,SteepChangeRotate * -1 * Time.deltaTime,0);
					if(bNeedPause && CurY > 20 && CurY < 360)
					{
						CountIter = 3;
						bNeedPause = false;
						transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,StartY,transform.localEulerAngles.z);
						AddPause();
					}
					
				}
				else   
				{
					bAddY = true;
					CountIter--;
					if(CountIter == 0)
					{
						bNeedPause = true;
					}
				}
				
			}
			
		}
		
	}
	
	void ClickAnim()
	{
		if(TimeNextChangeMaterials != 0 && TimeNextChangeMaterials < Time.time)
		{
			TimeNextChangeMaterials = Time.time + 0.5f;
			if(bFirstMat)
			{
				bFirstMat = false;
				renderer.material = BtnUp;
			}
			else 
			{
				bFirstMat = true;
				renderer.material = BtnDown;
			}
		}
	}
}
