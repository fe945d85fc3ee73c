/*
 * Flies to the nearest remaining box in the given array. When it comes within 7 units, it damages
 * that box, clears its slot and picks the next nearest. With none left it deletes itself. NextPos
 * stays zero, and the object stays idle, until SetArScrDamBoxes runs.
 */
using UnityEngine;

public class ScrShovel : MonoBehaviour {
	private Vector3 direct;
	private Transform myTrans;
	private int CurIndex;
	private GameObject myEffect;

	private float Speed = 70f;
	private Vector3 NextPos;
	ScrBox[] arScrDamageBoxes;
	
	private Vector2 vec;
	private float _x;
	private float _y;
	private float TimeNextMatEf;
	void Start(){
		myTrans = transform;
	}
	
	void Update(){
		if(NextPos != Vector3.zero){
			// The zero-vector check keeps LookRotation from receiving a null direction.
			if(NextPos - myTrans.position != Vector3.zero) myTrans.rotation = Quaternion.Slerp(myTrans.rotation, Quaternion.LookRotation(NextPos - myTrans.position), 30f*Time.deltaTime);
			myTrans.position += myTrans.forward*Speed*ClsBox.SpCoef*Time.deltaTime;
			
			if(Vector3.Distance(myTrans.position, NextPos) < 7){
				if(arScrDamageBoxes[CurIndex] != null){
					if(myEffect == null){
						myEffect = (GameObject)Instantiate(ClsBox.uoFX_GroundCut, myTrans.position, Quaternion.Euler(270f, 0f, 0f));
						myEffect.transform.parent = myTrans;
					}
					ScrBox[] arHit = new ScrBox[1];
					arHit[0] = arScrDamageBoxes[CurIndex];
					ScrMainBox.BabahEf(arHit);
					ScrMainBox.InstanceNumber(arScrDamageBoxes[CurIndex].Health*2, arScrDamageBoxes[CurIndex].transform.position);
					arScrDamageBoxes[CurIndex].OnHit(100);
					arScrDamageBoxes[CurIndex] = null;
				}
				GetGoodPosition();
			}
		}
		Anim();
	}
	
	private void Anim(){
		if(TimeNextMatEf < Time.time){
			vec = new Vector2(_x, _y);
			_x += 0.25f;
			// _x steps 0, 0.25, 0.5, 0.75 and then wraps while _y advances, walking a 4×4 texture
			// grid. Quarters add exactly in binary, so the == 1 test is hit.
			if(_x == 1){
				_x = 0f;
				_y += 0.25f;
				if(_y == 1) _y = 0;
			}
			renderer.material.SetTextureOffset("_MainTex", vec);
			TimeNextMatEf = Time.time + 0.01f;
		}
	}

	void DeleteMe(){
		ClsBox.MinusOneBoxInFly();
		Destroy (gameObject);
	}

	internal void SetArScrDamBoxes(ScrBox[] arScrDamageBoxes) {
		StaticMethods.VolDD(VolumeDD.WorkDisk);

		this.arScrDamageBoxes = arScrDamageBoxes;
		GetGoodPosition();
	}
	
	/// <summary>
	/// Selects the nearest non-null box. If all slots are null, CurIndex stays -1 and the shovel
	/// deletes itself.
	/// </summary>
	private void GetGoodPosition(){
		float curDist = float.MaxValue;
		CurIndex = -1;
		Vector3 myPos = transform.position;
		for(int i = 0; i < arScrDamageBoxes.Length; i++){
			if(arScrDamageBoxes[i] == null) continue;
			if(Vector3.Distance(myPos, arScrDamageBoxes[i].transform.position) < curDist){
				curDist = Vector3.Distance(myPos, arScrDamageBoxes[i].transform.position);
				CurIndex = i;
			}
		}
		if(CurIndex == -1) {
			DeleteMe();
			return;
		}
		
		NextPos = arScrDamageBoxes[CurIndex].transform.position;
		NextPos.y += 2f;
	}
}
