/*
 * Drives a drill through a list of target boxes given to SetRoute. It moves along local -Z at
 * ClsBox speed until it reaches the next non-null target, then shows a number, triggers an effect
 * and hits that box before seeking the next one. Past the end of the list it decrements the
 * in-flight count and destroys itself. A texture-offset animation runs every frame alongside this.
 */
using UnityEngine;

public class ScrBore : MonoBehaviour {
	
	ScrBox[]	arTargets;
	int			CurIndex = -1;
	
	Vector3		NextPoint = Vector3.zero;
	
	Transform 	myTrans;

	Vector2		vec;
	float _x = 0f;float _y = 0f;
	float 			TimeNextMatEf;
	
	void Start() {
		myTrans = transform;
	}
	
	void Update () {
		if( NextPoint != Vector3.zero ) {
			myTrans.Translate(0f, 0f, -ClsBox.SpeedDown*ClsBox.SpCoef*Time.deltaTime);
			
			// Arrival is when world z drops within one SizeBox above the target's z; a NextPoint
			// of zero means no route yet, so the drill stays still until SetRoute.
			if( myTrans.position.z < NextPoint.z + ClsBox.SizeBox ) {
					if( arTargets[CurIndex] != null ) {
						// Groups below 10 show 1, groups 10 to 19 show twice the box's Health, and
						// other groups show no number.
						if( (int)arTargets[CurIndex].MyGroup < 10 ) {
							ScrMainBox.InstanceNumber(1, arTargets[CurIndex].transform.position);
						}else if( (int)arTargets[CurIndex].MyGroup < 20 ) {
							ScrMainBox.InstanceNumber(arTargets[CurIndex].Health*2, arTargets[CurIndex].transform.position);
						}
						
						ScrBox[] arBoxBabah = new ScrBox[1];
						arBoxBabah[0] = arTargets[CurIndex];
						ScrMainBox.BabahEf(arBoxBabah);
						
						arTargets[CurIndex].OnHit(100);
					}
				
				GetGoodNextPosition();
			}
		}
		
		Anim();
	}
	
	void Anim() {
		if( TimeNextMatEf < Time.time ) {
			vec = new Vector2(_x, _y);
			
			_x+=0.25f;
			if( _x == 1f ) {
				_x = 0;
				_y+=0.25f;
				if( _y == 1f ) {
					_y = 0f;
				}
			}
			
			renderer.material.SetTextureOffset ("_MainTex", vec);
			
			
			TimeNextMatEf = Time.time + 0.01f;
		}
	}
	
	void GetGoodNextPosition() {
		bool bOut = false;
		
		CurIndex++;
		if( CurIndex > arTargets.Length-1 ) { bOut = true; }
		while( !bOut && arTargets[CurIndex] == null) {
				CurIndex++;
				if( CurIndex > arTargets.Length-1 ) {
					bOut = true;
				}
		}
		if( bOut ) {
			DeleteMe();
		} else {
			NextPoint = arTargets[CurIndex].transform.position;
		}
	}
	
	void DeleteMe() {
		ClsBox.MinusOneBoxInFly();
		
		Destroy( gameObject );
	}
	
	internal void SetRoute(ScrBox[] _arScrTargetBoxes) {
		arTargets = _arScrTargetBoxes;

		GetGoodNextPosition();
		
		StaticMethods.VolDD (VolumeDD.WorkDrill);
	}
}
