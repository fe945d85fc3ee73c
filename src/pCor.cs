using UnityEngine;
using System.Collections;

/// <summary>
/// Shared coroutines that objects start with StartCoroutine(pCor.use....): icons that bob up
/// and down, floating objects and the camera shake.
/// </summary>
public class pCor : MonoBehaviour {

	public static pCor use;

	void Awake()
	{
		use = this;
	}

	public IEnumerator FlyIcon(Transform thisTransform)
	{
		return FlyIcon(thisTransform, 0.2f);
	}

	/// <summary>
	/// Moves the icon up by height and back, forever, 1.5 s each way, until it is destroyed.
	/// Weak machines (LoadScene.LightQulity) skip it.
	/// </summary>
	public IEnumerator FlyIcon(Transform thisTransform, float height)
	{
		if(LoadScene.LightQulity) yield break;
		// A random delay keeps several icons from bobbing in step.
		yield return new WaitForSeconds(Random.Range(0.5f, 1.5f));
		if(!thisTransform) yield break;
		float yStart = thisTransform.localPosition.y;
		float yEnd = yStart + height;
		float t = 0;
		while(true)
		{
			while(t < 1.0f)
			{
				if(!thisTransform) yield break;
				t = Mathf.Min(t + Time.deltaTime / 1.5f, 1.0f);
				Vector3 pos = thisTransform.localPosition;
				pos.y = Mathf.Lerp(yStart, yEnd, t);
				thisTransform.localPosition = pos;
				yield return null;
			}
			float buf = yEnd; yEnd = yStart; yStart = buf;
			t = 0;
		}
	}

	/// <summary>
	/// Lets an object float 0.5 up and down, 2 s each way, on top of any other move, until it is
	/// destroyed.
	/// </summary>
	public IEnumerator YFlyObject(Transform thisTransform)
	{
		float offset = 0, time = 0;
		while(thisTransform)
		{
			time += Time.deltaTime;
			float next = (time / 2.0f) % 2.0f;
			if(next > 1.0f) next = 2.0f - next;
			next *= 0.5f;
			Vector3 pos = thisTransform.position;
			pos.y += next - offset;
			thisTransform.position = pos;
			offset = next;
			yield return null;
		}
	}

	/// <summary>
	/// Shakes the object around its place for timeShake seconds, then puts it back.
	/// </summary>
	public IEnumerator Shake(Transform thisTransform, float timeShake)
	{
		Vector3 startPos = thisTransform.localPosition;
		float endTime = Time.time + timeShake;
		while(Time.time < endTime && thisTransform)
		{
			thisTransform.localPosition = startPos + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(-0.3f, 0.3f), 0);
			yield return null;
		}
		if(thisTransform) thisTransform.localPosition = startPos;
	}

	/// <summary>
	/// The blast of a dynamite used from the storage: the camera shakes.
	/// </summary>
	public void StartingBoom()
	{
		if(Camera.main) StartCoroutine(Shake(Camera.main.transform, 0.5f));
	}
}
