/*
 * Moves a cloud from its start position to its final position, either at once or by easing each
 * frame, where each step covers deltaTime*0.5 of the remaining distance and it snaps in within
 * 0.01. Reset returns it to the start, and InOutPos records which end it was last sent to.
 */
using UnityEngine;

public class msCloud : MonoBehaviour {	
	public bool InOutPos = false;
	public int NumCloud;
	
	[SerializeField][HideInInspector]
	private Vector3 _FinPos = Vector3.zero;	
		
	[SerializeField][HideInInspector]
	private Vector3 _StartPos = Vector3.zero;	
	
	[SerializeField][HideInInspector]
	private Transform myTrans;	
	
	public bool Reset
	{
		set{
			InOutPos = false;
			myTrans.position = _StartPos;
		}
	}
	
	bool bWalk = false;
	void Update () {
		if (bWalk ) {
			if (Vector3.Distance(myTrans.position, _FinPos) < 0.01f) {
				myTrans.position = _FinPos;	
				bWalk = false;
			}
				myTrans.position = Vector3.Lerp( myTrans.position, _FinPos, Time.deltaTime * 0.5f);
		}
		
	}
	
	internal void SetFinPos(bool _bWalk) {
		if ( !_bWalk ) {
			myTrans.position = _FinPos;
		}
		else 
			bWalk = true;
		InOutPos = true;
	}
}
