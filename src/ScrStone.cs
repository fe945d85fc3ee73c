/*
 * Scenery stone. While bWalk is set it moves 23 units/s along its local -z. Once its world z
 * exceeds 41, it jumps to a random x/z at its original height with a random material from indices
 * 40 to 48.
 */
using UnityEngine;

public class ScrStone : MonoBehaviour {
	private Renderer myRen;
	private Transform myTrans;
	private float myY;
	public bool bWalk;		// for start act
	
	void Start () {
		myRen = renderer;		// for old mem
		myTrans = transform;
		myRen.material = ClsBox.arMaterials[Random.Range (40,49)];
		myY = myTrans.position.y;
	}
	
	private void SetPosAndMat(){
		myRen.material = ClsBox.arMaterials[Random.Range (40,49)];

		float x;
		// Range(0,3) yields 0, 1 or 2, so the left band is chosen two times in three.
		if(Random.Range (0,3) > 0){  ///// 66%
			x = Random.Range(-40,-10);
		}else{
			x = Random.Range(20,50);
		}
		float z = Random.Range(-80,-32);
		
		myTrans.position = new Vector3(x, myY, z);
	}
	
	void Update () {
		if(bWalk){
			myTrans.Translate(0f, 0f, -23 * Time.deltaTime);
			
			if(myTrans.position.z > 41){
				SetPosAndMat();
			}
		}
	}
}
