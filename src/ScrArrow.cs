/*
 * Slides the object back and forth along world X, narrowing its X scale on the way out and
 * widening it on the way back, while calling AddScale on the ScrBox set through SetScrBox every
 * three seconds.
 */
using UnityEngine;

public class ScrArrow : MonoBehaviour {
	
	Vector3		StartPos;
	Vector3 	StartScale;
	Vector3		tempScale;
	
	public	float	MaxDist = 3f;
	public	float	Speed = 3f;
	
	bool	GoOut = true;
	
	float 	SpeedChangeScale = 2f;
	
	ScrBox	scrBoxHint;
	
	float 	TimeNextSetScaleBox;

	void Start () {
		StartPos = transform.position;
		
		StartScale = transform.localScale;
		tempScale = StartScale;
		
		NextScaleToBox();
	}
	
	void NextScaleToBox() {
		scrBoxHint.AddScale( 25, 0.03f );
		TimeNextSetScaleBox = Time.time + 3f;
	}
	
	void SetScrBox(ScrBox scrBox){
		scrBoxHint = scrBox;
	}
	
	void Update () {
		if( GoOut ) {
			tempScale.x-=SpeedChangeScale*Time.deltaTime;
			transform.localScale = tempScale;
			// The out phase ends beyond MaxDist from the start and the return phase ends within 1
			// unit; flipping Speed's sign reverses the Translate below.
			if( Vector3.Distance(transform.position, StartPos) > MaxDist ) {
				GoOut = false;
				Speed*=-1;
			}
		} else {
			tempScale.x+=SpeedChangeScale*Time.deltaTime;
			transform.localScale = tempScale;
			if( Vector3.Distance(transform.position, StartPos) < 1 ) {
				GoOut = true;
				Speed*=-1;
			}
		}
		
		transform.Translate(Vector3.left*Speed*Time.deltaTime, Space.World);
		
		if( scrBoxHint != null ) {
			// A TimeNextSetScaleBox of zero is treated as unset.
			if( TimeNextSetScaleBox != 0 && TimeNextSetScaleBox < Time.time ) {
				NextScaleToBox();
			}
		}
		
	}
}
