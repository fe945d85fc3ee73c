/*
 * Animates a dropped resource reward until it is collected. StartInit stores the count, sprite
 * name and resource index, then DataInitialization plays a sound, shows the sprite and bursts
 * dust. After one second it starts the bobbing flight and a glow effect and enables the collider.
 * Collection happens on mouse-over or after timeDelay. OnClickIcon acts once: it stops the
 * animation, hands the reward to AwardsClickControl when a name was given, and destroys the object
 * a second later.
 */
using UnityEngine;
using System.Collections;

public class IconGame : myIcon {
	[SerializeField]
	private float timeDelay;
	private bool GetBonus;
	[HideInInspector]
	[SerializeField]
	private pSprite iconBonus;
	[SerializeField]
	[HideInInspector]
	private Transform myObj;
	[SerializeField]
	[HideInInspector]
	private Collider myCol;
	[HideInInspector]
	public Vector3 scaleIcon = Vector3.zero;
	private int indRes;
	private int Num = -1;
	private string nameIcon = string.Empty;
	private Transform effectResGlow;
	/// <summary>
	/// Waits between emission toggles of the start particles: on after 0.15 s, off after 0.25, on
	/// after 0.1, off after 0.15.
	/// </summary>
	private float[] delayDustEnable = new float[]{0.15f, 0.25f, 0.1f, 0.15f};
	private bool stopped;
	[SerializeField]
	private ParticleSystem myStartEmit;
	[SerializeField]
	private ParticleSystem myGetEmit;
	private Vector3 startInstant = Vector3.zero;
	private bool ShowIcon;

	public void StartInit(AwardsClick myAward) {
		Numeric = myAward.Count;
		NameIcon = myAward.GetName;
		indRes = myAward.GetIndex;
		StartCoroutine(DataInitialization());
	}
	
	public void StartInit(GameResources myTypeRes, int Count) {
		Numeric = Count;
		NameIcon = myTypeRes.ToString();
		indRes = (int)myTypeRes;
		StartCoroutine(DataInitialization());
	}
	
	IEnumerator StartDust() {
		bool startState = true;
		for (int i = 0; i < delayDustEnable.Length; i++) {
			yield return new WaitForSeconds(delayDustEnable[i]);
			myStartEmit.enableEmission = startState;
			startState = !startState;
		}
	}
	
	IEnumerator DataInitialization() {
		SoundManager.PlayGUI = msTrack.FellResources;
		if (ShowIcon) {
			ActiveNum(ref iconBonus, nameIcon);
		}
		myObj.localScale = scaleIcon;
		StartCoroutine(StartDust());
		yield return new WaitForSeconds(1f);
		StartCoroutine(bonusFlyIcon());
		effectResGlow = Instantiate(Init.GetEffects(16)) as Transform;
		effectResGlow.position = myObj.position;
		myCol.enabled = true;
		yield return new WaitForSeconds(timeDelay);
		OnClickIcon();
	}
	
	/// <summary>
	/// Moves myObj up by yUp and back down in two passes. Going up, the speed eases from maxRate to
	/// a tenth of it; coming down, it eases back from a tenth to maxRate. Example: timeUp 0.25
	/// gives maxRate 4 per second, eased over 0.4625 s on the way up.
	/// </summary>
	IEnumerator upY(float yUp, float timeUp) {
		float maxRate = 1f / timeUp;
		float rateBoostUp = 1f / (timeUp * 1.85f);
		float rateBoostDown = 1f / timeUp;
		float rateBoost = rateBoostUp;
		float startBoost = maxRate;
		float endBoost = maxRate * 0.1f;
		Vector3 currentVector = myObj.position;
		float yStart = currentVector.y;
		float yEnd = yStart + yUp;
		float Buf = 0f;
		float rate = 0f;
		float deltaT = 0f;
		float buf1 = 0f;
		float t = 0f;
		float t_ = 0f;
		int countUp = 0;
		while (true) {
			while (t < 1f) {
				// stopped ends the motion mid-flight once the icon is collected.
				if (stopped) { yield break; }
				deltaT = Time.smoothDeltaTime;
				if (t_ < 1f) {
					t_ += deltaT * rateBoost;
					rate = Mathf.Lerp(startBoost, endBoost, t_);
				}
				t += deltaT * rate;
				currentVector.y = Mathf.Lerp(yStart, yEnd, t);
				myObj.position = currentVector;
				if (t > 0.99f) {
					t = 1f;
					currentVector.y = yEnd;
					myObj.position = currentVector;
				}
				yield return null;
			}
			// countUp allows exactly one reversal, so the coroutine ends after the downward pass.
			if (countUp != 0) {
				break;
			}
			countUp++;
			Buf = yEnd;
			yEnd = yStart;
			yStart = Buf;
			buf1 = endBoost;
			endBoost = startBoost;
			startBoost = buf1;
			rateBoost = rateBoostDown;
			t_ = 0f;
			t = 0f;
		}
	}
	
	/// <summary>
	/// Each cycle is a large hop, then a small hop with dust emission on, then a 0.675 s pause; it
	/// loops until collection sets stopped.
	/// </summary>
	IEnumerator bonusFlyIcon() {
		while (!stopped) {
			yield return StartCoroutine(upY(0.55f, 0.25f));
			myStartEmit.enableEmission = true;
			yield return new WaitForSeconds(0.1f);
			yield return StartCoroutine(upY(0.15f, 0.1f));
			myStartEmit.enableEmission = false;
			yield return new WaitForSeconds(0.675f);
		}
	}

	void OnMouseOver() {
		OnClickIcon();
	}

	public override bool OnClickIcon() {
		// GetBonus makes collection happen once, although both mouse-over and the timeDelay
		// fallback call here.
		if (!GetBonus) {
			stopped = true;
			GetBonus = true;
			iconBonus.enabled = false;
			myStartEmit.Stop();
			myGetEmit.Play();
			if (ShowIcon) {
				startInstant = myObj.position;
				// The reward is reported 1.5 units above the icon's current position.
				startInstant.y += 1.5f;
				AwardsClickControl.use.GetShortBonus(Num, nameIcon, startInstant, indRes);
			}
			SoundManager.PlayGUI = msTrack.DroppedResources;
			Destroy(effectResGlow.gameObject);
			Destroy(base.gameObject, 1f);
		}
		return false;
	}
	
	public int Numeric {
		set {
			// Counts outside 0 to 99 are ignored, which leaves Num at its previous value, or -1 if
			// it was never set.
			if (value > -1 && value < 100) {
				Num = value;
			}
		}
	}
	
	public string NameIcon {
		set {
			// An empty name hides the sprite and skips the reward hand-off, and "Water" is stored
			// as the name.
			ShowIcon = !string.IsNullOrEmpty(value);
			nameIcon = ShowIcon ? value : "Water";
		}
	}
	
	void ActiveNum(ref pSprite myIc, string nam) {
		myIc.spriteName = nam;
		myIc.enabled = true;
		myIc.UpdateUVs(true);
	}
}
