/*
 * Stores forward and back frame rates and a pause, converting each rate to seconds per frame
 * lazily.
 */
using UnityEngine;


[System.Serializable]
public class setRepeatAnim {
	public int speedAnimForward;
	public int speedBackAnim;
	public float PauseTime;
	
	
	/// <summary>
	/// Serialized, so the cached value persists.
	/// </summary>
	[SerializeField]
	[HideInInspector]
	private float dataFor;
	[SerializeField]
	[HideInInspector]
	private float dataBack;

	public setRepeatAnim(){
		speedAnimForward=24;
		speedBackAnim=24;
		PauseTime=0.5f;
	}

	public setRepeatAnim(int KadrSecForward,float spPause,int KadrSecBack){
		speedAnimForward=KadrSecForward;
		speedBackAnim=KadrSecBack;
		PauseTime=spPause;
	}

	public float speedForward {
		get {
			// A rate of 24 gives 1/24, about 0.0417; zero or less gives 0.05, and the first result
			// stays cached.
			if(dataFor==0) dataFor=(speedAnimForward>0)? 1f/speedAnimForward:0.05f;
			return dataFor;
		}
	}

	public float speedBack {
		get {
			if(dataBack==0) dataBack=(speedBackAnim>0)? 1f/speedBackAnim:0.05f;
			return dataBack;
		}
	}

}
