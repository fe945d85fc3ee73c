/*
 * Places the object at a preset local position and scale and may swap its material from a shared
 * array. After half a second it grows the object linearly to endScale, waits TimeDelayDestroy
 * seconds and destroys it, keeping DragCamera.Stopped true for the whole run.
 */
using UnityEngine;
using System.Collections;

public class Artefact : MonoBehaviour {
private Transform myTrans;
public Vector3	endScale = Vector3.zero;
public Vector3  startScale = Vector3.zero;
public Vector3  localPosition = Vector3.zero;
public float	TimeScaleProcess = 4;
public float 	TimeDelayDestroy = 3;

private Transform cachedTransform {
	get {
		if (!myTrans)myTrans = transform;
		return  myTrans;
		}
}

private void StartAward(int indexRender){
cachedTransform.localPosition = localPosition;
cachedTransform.localScale = startScale;
renderer.material = Init.use.matGame[indexRender];
StartCoroutine(StartProcess());
}

private void StartInit(){
cachedTransform.localPosition = localPosition;
cachedTransform.localScale = startScale;
StartCoroutine(StartProcess());
}

private IEnumerator StartProcess(){
DragCamera.Stopped = true;
float t = 0;
// With the default TimeScaleProcess of 4, rate is 0.25, so the growth takes about four seconds of
// smoothed frame time.
float rate = 1/TimeScaleProcess;
yield return new WaitForSeconds(0.5f);
while(t<1){
	t+=Time.smoothDeltaTime*rate;
	cachedTransform.localScale =  Vector3.Lerp(startScale,endScale,t);				
	if(t>0.99f){t=1;cachedTransform.localScale = endScale;}
	yield return null;
}
yield return new WaitForSeconds(TimeDelayDestroy);
DragCamera.Stopped = false;
Destroy(gameObject);
yield break;
}
}
