/*
 * Moves one fish toward random points supplied by FishControl, turning gradually and pausing now
 * and then, while a coroutine steps a sprite sheet on its first child's material. Reaching a point
 * chooses a new destination two times in three, and otherwise a pause of 2 to 6.1 seconds; a new
 * destination sometimes starts a speed burst. SpeedAnim links the two: the faster the fish, the
 * shorter the wait between frames.
 */
using UnityEngine;
using System.Collections;

public class ScrFish : MonoBehaviour {
	
	private Transform myTrans;
	private Vector3 NextPos = Vector3.zero;
	private float rotationSpeed = 3.0f;
	private float curSpeed;
	private float fastSpeed;
	private float StartSpeed = 2.0f;
	private Renderer renChild;
	private float SpeedAnim;
	private float StartSpeedAnim = 0.02f;
	private float _x;							
	private float _y = -0.125f;	
	private float TimeEndStay;
	private float TimeAddSpeed;
	private bool bAddSpeed = true;

	void Start () {
		curSpeed = StartSpeed;
		fastSpeed = curSpeed * 5f;
		myTrans = transform;
		renChild = myTrans.GetChild(0).renderer;
		NewPosAndSpeed();
		StartCoroutine("FishCoroutine");
	}

	void Update () {
		// TimeEndStay 0 means swimming; any other value is the time at which a pause ends.
		if(TimeEndStay == 0f)
		{
			if(NextPos != Vector3.zero)
			{
				if((NextPos - myTrans.position) != Vector3.zero)
				{
					myTrans.rotation = Quaternion.Slerp(myTrans.rotation, Quaternion.LookRotation(NextPos - myTrans.position),  rotationSpeed*Time.deltaTime);
				}
				myTrans.position += myTrans.forward * curSpeed * Time.deltaTime;
		       
				if(Vector3.Distance(myTrans.position, NextPos) < 1.0f)
				{
					NewPosAndSpeed();
				}
				AddSpeed();
			}
		}
		else if(TimeEndStay < Time.time)
		{
			TimeEndStay = 0f;
			SetRandomDestination();
		}
	
	}

	public IEnumerator FishCoroutine()
	{
		while(true)
		{
			Anim();
			yield return new WaitForSeconds(SpeedAnim);
		}

	}

	private void Anim()
	{
		// The sheet holds four frames per row (x steps of 0.25); after the fourth frame x wraps to
		// 0 and the row moves down by 0.125.
		Vector2 nextPos = new Vector2(_x, _y);
		_x += 0.25f;	
		if(_x == 1)
		{
			_x = 0;
			_y -= 0.125f;
		}
		renChild.material.SetTextureOffset("_MainTex", nextPos);
	}
															 
	private void AddSpeed()
	{
		// About one destination in ten starts a burst. Every 0.02 s, at most once per frame, speed
		// rises by 0.2 until it passes fastSpeed (five times StartSpeed, so 10), then falls by 0.3
		// until it drops below StartSpeed, which ends the burst.
		if(TimeAddSpeed != 0f && TimeAddSpeed < Time.time)
		{
			TimeAddSpeed += 0.02f;
			if(bAddSpeed)
			{
				curSpeed += 0.2f;
				SetSpeedAnim();
				if(curSpeed > fastSpeed)
				{
					bAddSpeed = false;
				}
			}
			else
			{
				curSpeed -= 0.3f;
				SetSpeedAnim();
				if(curSpeed < StartSpeed)
				{
					TimeAddSpeed = 0f;			
				}
			}
		}
	}																  
	
	private void SetSpeedAnim()
	{
		// Example: at curSpeed 10 frames change every 0.02 s; at 2, every 0.1 s.
		SpeedAnim = (fastSpeed / curSpeed) * StartSpeedAnim;
	}

	private void NewPosAndSpeed()
	{
		if(Random.Range(0, 3) > 0)
		{
			SetRandomDestination();
		}			
		else
		{
			SetStay();
		}		
	}

	private void SetStay()
	{	
		SpeedAnim = 0.1f;
		TimeEndStay = Time.time + Random.Range(2.0f, 6.1f);
	}
	
	private void SetRandomDestination()
	{
		curSpeed = Random.Range(1.0f, 2.5f);
		if(Random.Range(0, 100) < 10)
		{
			TimeAddSpeed = Time.time + Random.Range(0f, 3f);
			bAddSpeed = true;
		}
		else
		{
			TimeAddSpeed = 0f;
		}
		SetSpeedAnim();

		NextPos = FishControl.GetRandomPosition();
	}
}
