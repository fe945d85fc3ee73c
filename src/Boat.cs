/*
 * Acts as a clickable Fabric that sends a boat out and back along myInfoMoved as a fishing trip.
 * Start sets the route to a fixed point and shows the boat only if the quest condition given by
 * myId and indexCondition is finished. A click runs the trip only from the Start state. The trip
 * swaps mesh and sound, travels out, waits timeProcess seconds and travels back. It then registers
 * the quest action and one fish catch, returns to Start and grants the click bonus.
 */
using UnityEngine;
using System.Collections;

public class Boat : Fabric
{
	[HideInInspector][SerializeField] AudioSource myAudio = null;
	[SerializeField]private InfoMoved myInfoMoved = null;
	[SerializeField] private AwardsClick[] myAwardsGetBonus = null;
	
	public Car.StateObjectMoved myState = Car.StateObjectMoved.Start;
	[SerializeField] IdentifierQuest myId = IdentifierQuest.RepairPierBroken;
	[SerializeField] float timeProcess = 10;
	[SerializeField] int indexCondition = 1;
	[SerializeField] string QuestName = "BoatQ";
	
	[HideInInspector] public Collider myCol = null;
	
	[HideInInspector][SerializeField] Mesh changeMesh = null;
	[HideInInspector][SerializeField] Mesh currentMesh = null;
	[SerializeField,HideInInspector] MeshFilter meshfilterBoat = null;
	
	void Start()
	{
		DestroyMyPlace();
		myInfoMoved.SetPos(myInfoMoved.myTrans.position, new Vector3(935, 2.5f, 702));
		if(EditorJobs.idFinishCondition(myId, indexCondition))
			Active();
	}
	
	void Active()
	{
		getRend.enabled = true;
		myCol.enabled = true;
	}
	
	public override void InitStartSettings (int val)
	{
		base.InitStartSettings(val);
	}
	
	public override void touchClick ()
	{
		StartBoatMoved();
	}
	
	public void StartBoatMoved()
	{
		// The state is Moved for the whole trip, so clicks during a trip are ignored instead of
		// starting another one.
		if(myState == Car.StateObjectMoved.Start)
		{
			StartCoroutine(startMovedObject());
		}
	}
	
	public override string RetSaveInfo ()
	{
		return pIndex.ToString();
	}
	
	IEnumerator startMovedObject()
	{
		myState = Car.StateObjectMoved.Moved;
		meshfilterBoat.mesh = currentMesh;
		SoundManager.PlayGameScene(myAudio, msTrack.CarBoatOut);
		yield return StartCoroutine(MovedObject.use.Translation(myInfoMoved, false));
		yield return new WaitForSeconds(timeProcess);
		
		meshfilterBoat.mesh = changeMesh;
		SoundManager.PlayGameScene(myAudio, msTrack.CarBoatIn, 150000uL);
		yield return StartCoroutine(MovedObject.use.Translation(myInfoMoved, true));
		
		EditorJobs.RegisterPerformAction(QuestName);
		Player.CountFishCatch++;
		EditorJobs.RegisterCounterObject(myGameIDs.indCountFishCatch);
		
		// Setting Start again here is what allows the next trip.
		myState = Car.StateObjectMoved.Start;
		AwardsClickControl.use.DeductBonus(myAwardsGetBonus, centrRenderBonus);
		
		yield break;
	}
}
