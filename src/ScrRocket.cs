/*
 * Homing projectile. SetDestination records the target and a waypoint midway horizontally between
 * start and target, at half the height between start and camera. A coroutine steps myUpdate every
 * 0.02 s, steering toward the waypoint until within 20 units and then toward the target. Within 5
 * units of the target, it hides, spawns an explosion and schedules DeleteMe; a missing target
 * deletes it at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScrRocket : MonoBehaviour {
	float RotationSpeed = 0.2f;
	float Speed = 2.9f;
	private Vector3 NextPos;
	public Transform myTrans;
	private Vector3 StartPos;
	private Vector3 NextPoint;
	private bool bNeedDie;
	private ScrBox scrTarget;
	private Vector3 UpPos;
	private bool NeedChangePoint = true;

	public void Start(){
		StartCoroutine("RocketCoroutine");
	}

	public IEnumerator RocketCoroutine(){ 
		while(true){
			myUpdate();
			yield return new WaitForSeconds(0.02f);
		}
	}
	                               
	public void myUpdate(){
		if(scrTarget != null){
			if(NeedChangePoint && Vector3.Distance(myTrans.position, UpPos) < 20){
				NeedChangePoint = false;
			}

			if(NeedChangePoint){
				NextPoint = (myTrans.position+UpPos)*0.5f;
			} else{
				// The Slerp fraction grows 3% per step (0.2, then 0.206, then about 0.212), so
				// turns toward the target tighten over time.
				RotationSpeed += RotationSpeed*0.03f;
				NextPoint = (myTrans.position+scrTarget.transform.position)*0.5f;
			}

			myTrans.rotation = Quaternion.Slerp(myTrans.rotation, Quaternion.LookRotation(NextPoint-myTrans.position), RotationSpeed);
			// The move per step is Speed*SpCoef with no deltaTime, so the pace depends on the
			// fixed 0.02 s interval.
			myTrans.position += myTrans.forward*Speed*ClsBox.SpCoef;
			
            if(Vector3.Distance(myTrans.position, scrTarget.transform.position) < 5){
				renderer.enabled = false;
				
				GameObject goEf = (GameObject)Instantiate(ClsBox.uoFX_Explosion1cell, scrTarget.transform.position, Quaternion.Euler(270f, 0f, 0f));
				Destroy(goEf, 2.5f);

				ScrMainBox.CrEffectFX_BackShock();
				
				DeleteMe(1.5f);
				StopCoroutine("RocketCoroutine");
			}
		}else{
			DeleteMe(0f);
		}
	}
	
	private void DeleteMe(float timeDestr){
        // bNeedDie makes the sound, damage report, count decrement and destroy happen once.
        if (!bNeedDie)
        {
            StaticMethods.VolDD(VolumeDD.BoomRocket);

            bNeedDie = true;
            if (scrTarget != null)
            {
                ScrBox[] arHit = new ScrBox[1];
                arHit[0] = scrTarget;
                ScrMainBox.BabahEf(arHit);
                // For MyGroup 10 to 19 the reported number is doubled health; otherwise it is
                // plain health.
                if ((int)scrTarget.MyGroup > 9 && (int)scrTarget.MyGroup < 20)
                {
                    ScrMainBox.InstanceNumber(scrTarget.Health * 2, scrTarget.transform.position);
                }
                else
                {
                    ScrMainBox.InstanceNumber(scrTarget.Health, scrTarget.transform.position);
                }
                scrTarget.OnHit(100);
                scrTarget = null;
            }
            ClsBox.MinusOneBoxInFly();
            Destroy(gameObject, timeDestr);
        }
	}
	
	public void SetDestination(ScrBox scrBox){
		StaticMethods.VolDD(VolumeDD.RocketFly);

		UpPos = ClsBox.scrCamera.transform.position;
		Vector3 startPos = myTrans.position;
		float x = (startPos.x+scrBox.transform.position.x)*0.5f;
		float y = (startPos.y+UpPos.y)*0.5f;
		float z = (startPos.z+scrBox.transform.position.z)*0.5f;
		UpPos = new Vector3(x,y,z);

		scrTarget = scrBox;
		
	}
}
