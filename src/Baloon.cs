/*
 * Drives a balloon object. On start it registers with GUIControlBaloon, caches the point positions
 * at a fixed height and flies along myInfoMoved to an end position chosen by
 * Player.currentLocation; after that it waits for player-directed moves. After each move,
 * ControlEtap turns the distance to the current target point into a 0 to 1 progress value.
 * Reaching 1 schedules NextEtap, which advances to the next point; after the last point it ends
 * the mission and flies back to the position recorded after the first flight. InitCar must run
 * before either coroutine, because it fills posPointFind and the end position.
 */
using UnityEngine;
using System.Collections;

public class Baloon : MonoBehaviour
{
	[SerializeField]
	private Transform myEnd = null;
	
	[SerializeField]
	private Vector3[] posToEnd = new Vector3[5];
	
	[SerializeField]
	private InfoMoved myInfoMoved = null;
	
	public StateObjectMoved myState = StateObjectMoved.Start;
	
	/// <summary>
	/// Indexes posToEnd by Player.currentLocation, so that value must lie within the array, which
	/// holds five slots by default.
	/// </summary>
	Vector3 GetEndPos
	{
		get
		{
			return posToEnd[Player.currentLocation];
		}
	}
	
	/// <summary>
	/// Holds copies of the toPoint positions with y forced to 2.5, filled in InitCar; curIndexPount
	/// is the index of the point currently being sought.
	/// </summary>
	Vector3[] posPointFind = null;
	int curIndexPount = 0;
	
	[SerializeField,HideInInspector] Transform[] toPoint = null;
	[SerializeField,HideInInspector] GameObject parentDestroy = null;
	
	public enum StateObjectMoved
	{
		StopEnd,
		Start,
		Moved
	}
	
	void Start()
	{
		InitCar();
		if(myState == StateObjectMoved.Start)
		{
			StartCoroutine(startMovedObject());
		}
	}
	
	void InitCar()
	{
		GUIControlBaloon.SetBaloon = this;
		myInfoMoved.myTrans = this.transform;
		myInfoMoved.SetPos(myInfoMoved.myTrans.position, GetEndPos);
		posPointFind = new Vector3[toPoint.Length];
		for(int indexSave = 0; indexSave < posPointFind.Length; indexSave++)
		{
			posPointFind[indexSave] = toPoint[indexSave].position;
			posPointFind[indexSave].y = 2.5f;
		}
		// The marker objects are destroyed only after their positions have been copied above,
		// which is why the copy loop must come first.
		Destroy(myEnd.gameObject);
		Destroy(parentDestroy);
	}
	
	/// <summary>
	/// Directional input stops having any effect once endedMission is set after the final point.
	/// </summary>
	public void StartMovedDirection(Vector3 direct)
	{
		if(!endedMission)
		{
			StartCoroutine(startDirect(direct));
		}
	}
	
	float GetCurrentDistance
	{
		get
		{
			// Progress falls off linearly with distance divided by 70: 0 units gives 1, 35 units
			// gives 0.5, and 70 or more gives 0. Values of 0.95 or more, meaning within 3.5 units,
			// snap to exactly 1. Once every point has been passed the result is 1.
			float distance = (curIndexPount < posPointFind.Length) ? (Vector3.Distance(myInfoMoved.myTrans.position, posPointFind[curIndexPount])/70.0f) : (0.0f);
			float correctDistance = (distance > 1.0f) ? (0.0f) : (1 - distance);
			return (correctDistance >= 9.5e-1f) ? (1.0f) : (correctDistance); 
		}
	}
	
	bool endedMission = false;
	Vector3 homePosition;
	
	IEnumerator startMovedObject()
	{
		myState = StateObjectMoved.Moved;
		yield return StartCoroutine(MovedObject.use.Translation(myInfoMoved, false));
		myState = StateObjectMoved.StopEnd;
		
		// This becomes the return point used when the mission ends.
		homePosition = myInfoMoved.myTrans.position;
		
		StartCoroutine(pCor.use.YFlyObject(myInfoMoved.myTrans));
		ControlEtap();
		GUIControlBaloon.blockedInput = false;
		yield break;
	}
	
	void ControlEtap()
	{
		// Progress is published to the GUI, and NextEtap is scheduled one second later only on an
		// exact 1, which GetCurrentDistance produces by snapping.
		if((GUIControlBaloon.SetProgress = GetCurrentDistance) == 1.0f)
			Invoke("NextEtap", 1);
	}

	void NextEtap()
	{
		MessageControl.Show(LangXML.Label(75), 2.5f);
		GUIControlBaloon.SetEnabledFinishEtap = curIndexPount;
		curIndexPount++;
		
		Vector3 posDestroyNew = myInfoMoved.myTrans.position;
		if(posDestroyNew != Vector3.zero)
		{
			posDestroyNew.y += 1.25f;
			Instantiate(Init.GetEffects(EffPosition.UP_Point), posDestroyNew, Quaternion.Euler(Random.Range(225f, 290f), 0, 0));
		}
		// After the last point the mission ends: the panel closes, the quest action is registered,
		// and the balloon flies back to homePosition.
		if(curIndexPount == posPointFind.Length)
		{
			endedMission = true;
			ControlWindow.StateBaloonPanel = false;
			
			EditorJobs.use.CorrectInstantiateObject("FindAltair", EditorJobs.typeCondition.PerformAction, 1);
			
			StartCoroutine(MovedObject.use.Translation(myInfoMoved.myTrans, homePosition, 25.0f, MoveType.Time));
		}
		else
		{
			// Refreshes the progress value against the newly targeted point.
			GUIControlBaloon.SetProgress = GetCurrentDistance;
		}
	}
	
	IEnumerator startDirect(Vector3 direct)
	{
		myState = StateObjectMoved.Moved;
		yield return StartCoroutine(MovedObject.use.Translation(myInfoMoved.myTrans, direct, 1.5f, 5, 0.2f));
		myState = StateObjectMoved.StopEnd;
		
		ControlEtap();
		
		// The arrow is turned back on only after the move and the progress check finish.
		GUIControlBaloon.StateArrow = true;
	}
}
