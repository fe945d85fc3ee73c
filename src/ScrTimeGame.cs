/*
 * Shows the remaining ClsBox.WaterCount as MM-SS on five child sprites named "0" to "4". For
 * example, 125 gives Seconds 5 and Minutes 2, shown as "02-05". At zero, EndTime runs once,
 * because bTimeEnd then blocks further updates.
 */
using UnityEngine;

public class ScrTimeGame : MonoBehaviour{
	private pSprite[] myNumInit;
	private Transform myTrans;
	private float Minutes;
	private float Seconds;
	
	void Start () {
        ScrMainBox.ScrTimer = this;
		Init ();
	}
	
	
	
	public void SetTime() {
		if(!ClsBox.bTimeEnd && ClsBox.WaterCount != -1) {
			int ScWater = (int)ClsBox.WaterCount;
			Seconds = ScWater % 60;
			Minutes = (ScWater-Seconds)/60;
		
			if(Minutes == 0 && Seconds < 0.1f){ //// end Game!!
				EndTime();
			}
			
			SeeTimer();
		}
	}

	public void Init(){
		myTrans = transform;
		// The array is sized by child count but filled only for indices 0 to 4, so at least five
		// children are needed.
		myNumInit = new pSprite[myTrans.GetChildCount()];
		for(int i = 0; i < 5; i++){
			myNumInit[i] = myTrans.FindChild(""+i).GetComponent<pSprite>();
		}
	}
	
	private void SeeTimer(){
		if(Seconds < 10){
			if(Minutes < 10){
				CreateText("0"+Minutes+"-0"+Seconds);
			}else{
				CreateText(Minutes+"-0"+Seconds);
			}
		}else{
			if(Minutes < 10){
				CreateText("0"+Minutes+"-"+Seconds);
			}else{
				CreateText(Minutes+"-"+Seconds);
			}
		}
	}
	
	private void EndTime(){
		StaticMethods.VolDD(VolumeDD.EndWater);
		ScrMyGui.CreateEndTimePU();
		ClsBox.bTimeEnd = true;
	}

	public void CreateText(string text) {
		int t = 0;
		// The text is right aligned: with fewer than five characters, the leading sprites are
		// hidden. Each character is used as a sprite name.
		int countHidden = 5-text.Length;
		
		for(int i =0; i< 5; i++){
			if(i < countHidden){
				myNumInit[i].enabled = false;
				continue;
			}
			myNumInit[i].spriteName = text[t] + "";
			myNumInit[i].enabled = true;
			myNumInit[i].UpdateUVs(true);
			t++;
		}
		
	}
}
