/*
 * Runs a scripted enemy helicopter. Start copies the inspector stats, checks two quest states
 * through EditorJobs and starts the looping flying sound. Other code drives it through static
 * setters that reach whichever instance ran Start last. Starting the attack runs a coroutine that
 * re-aims a laser at one of three targets at random intervals. A shot that matches the aimed
 * target costs health, and at zero health the helicopter leaves the scene and is destroyed.
 */
using UnityEngine;
using System.Collections;

public class CopterEvil : MonoBehaviour 
{
		//--
		bool StartLazer;
		/// <summary>
		/// Runtime copies of the public stats. Health keeps its inspector value and is the divisor
		/// for the health bar ratio, while _Health is what hits reduce.
		/// </summary>
		int _Health;
		int _Damage;
		int _maxDamage;
		public int Health  = 300;
		public int Damage  = 10;
		public int maxDamage  = 20;
		//--
		Material matBar;
		/// <summary>
		/// Written in Start. The static setters below are ignored while it is null, so calls made
		/// before any instance starts are lost.
		/// </summary>
		static CopterEvil use;
		//--
		float[] lengthLazerX = {
			2.35f,2.28f,2.33f
		};
		/// <summary>
		/// Parallel to lengthLazerX. Entry i gives the laser's X scale and local rotation when it
		/// points at target i, so both arrays need the same three entries as the valid shot indices
		/// 0 to 2.
		/// </summary>
		Vector3[] rotateLazer = {
			new Vector3(37.16f,291.63f, 21.1f),
			new Vector3(37.6f,302.4f, 20.1f),
			new Vector3(41.8f,303.2f, 11.4f)
		};
		//--
		float curTime;
		void Start () 
		{
			// This must come before the quest checks below, because they go through the static
			// setters, which only act once use is set.
			use = this;
			_Health = Health;
			_Damage = Damage;
			_maxDamage = maxDamage;
			matBar = HealtchBar[0].material;
			//--
			if(EditorJobs.idFinishQuest(121)) {
				stateMyShooting = true;
			}	
			if(EditorJobs.idAcceptingQuest(122)) {
				startAttacsBaloon = true;
			}
			//--
			SoundManager.ToList = audioCopterEvil;
			SoundManager.ToList = audioBaloon;
			SoundManager.ToList = audioShooting;
			SoundManager.ToList = audioEvilHit;
			//--
			SoundManager.PlayGameScene (audioCopterEvil,msTrack.CopterFly, 220500, true, false);
		} 
		#region Control on Other
		/// <summary>
		/// Each setter forwards to the private setter on the current instance and does nothing if
		/// there is none.
		/// </summary>
		public static bool stateMyShooting { set {if(use) use._stateMyShooting = value;}}
		public static int startShootingBaloon { set {if(use) use._StartShootingBaloon = value;}}
		public static bool startAttacsBaloon { set {if(use) use._StartAttacsBaloon = value;}}
		//
		private bool _StartAttacsBaloon {
			// Shows or hides the laser, both health bar renderers and the evil panel together.
			// Only true starts StartLaserTime. False clears StartLazer, so the running coroutine
			// exits after its current wait.
			set {
				this.StartLazer = value;
				myLazer.enabled = value;
				HealtchBar[0].enabled = value;
				HealtchBar[1].enabled = value;
				ControlWindow.StateEvilPanel = value;
				//--
				if(value) StartCoroutine(StartLaserTime());
			}
		}
		//--
		int indexTargetLazer;
		private int _StartShootingBaloon {
			set {
				// Indices outside 0 to 2 are ignored entirely, with no sound or effects. Any index
				// in range first blocks the evil buttons, whether or not it hits.
				if(value>-1 && value < 3) {
					ControlWindow.BlockedEvilButtons();
					if(indexTargetLazer==value) {
						// Damage depends on timing. If the shot comes within 0.75 s of the laser's
						// last re-aim (curTime), it deals _maxDamage, and otherwise _Damage. With
						// the defaults, 20 or 10.
						BaloonShooting[value].Play(true);
						//--
						int damage = (Time.realtimeSinceStartup - curTime < 0.75f) ? _maxDamage : _Damage;
						AwardsClickControl.StartNumber(-damage, 1.0f, createBonus.position);
						//--
						_Health-= damage;
						SmokeDamage.emissionRate += 0.5f;
						// Fraction of health left, clamped at 0 for the shader. For example, 300
						// health after one 20-point hit gives 280 / 300 ≈ 0.93.
						double curRate = _Health * 1.0f / Health;
						if(curRate < 0) curRate = 0;
						matBar.SetFloat ("_Progress",  (float)curRate);
						//--
						SoundManager.PlayGameScene (audioEvilHit,msTrack.MGEvilBlow, 45000);
						// On death the laser and bar are switched off and the helicopter drifts
						// away over 13 s. It is destroyed at 14 s, after the move ends, and
						// TranslationSafe copes with the transform disappearing. It is no longer a
						// placed object at once, so a save while it drifts leaves it out.
						if(_Health <= 0) {
							_StartAttacsBaloon = false;
							Destroy(GetComponent<Fabric>());
							EditorJobs.RegisterPerformAction("EvilDelete");
							StartCoroutine(MovedObject.use.TranslationSafe(transform,new Vector3(1030.8f,0,678.8f),
												 13.0f,MoveType.Time));
							SmokeDistance.emissionRate = 5f;
							Destroy (gameObject,14.0f);
						}
					} else {
						// A shot at a target the laser is not on plays the fourth effect and deals
						// no damage. The random shot sound below still plays on hits and misses
						// alike.
						BaloonShooting[3].Play(true);
					}
					//--
					SoundManager.PlayGameScene (audioBaloon,Random.Range (0,2)==0 ? msTrack.MGEvilShoot1:
						msTrack.MGEvilShoot2);
				}
			}
		}
		//
		private bool _stateMyShooting {
			// True plays the first particle system and starts the shooting sound looping. False
			// turns off looping on every system, so running ones finish their current cycle, and
			// stops the sound.
			set {
				if(value) {
					myShooting[0].Play(true);
					SoundManager.PlayGameScene (audioShooting,msTrack.CopterEvilShooting,1, true, false);
				}
				else if(!value) {
					int countParticle = myShooting.Length;
					for(int i=0;i<countParticle;i++) 
						myShooting[i].loop = false;
					SoundManager.Stopped (audioShooting);
				}
			}
		}
		#endregion
		//---
		IEnumerator StartLaserTime () {
			// Loops while StartLazer is set. Each pass snaps the laser to the current target,
			// stamps curTime for the quick-hit bonus, waits 1 to 3 s, and then picks the next
			// target.
			Transform transLazer = myLazer.transform;
			while(StartLazer) {
				zxTransform.LScaleOrthoSetX(transLazer,lengthLazerX[indexTargetLazer]);
				transLazer.localEulerAngles = rotateLazer[indexTargetLazer];
				curTime = Time.realtimeSinceStartup;
				float delay = Random.Range (1.0f,3.0f);
				yield return new WaitForSeconds (delay);
				// The target comes from the wait just taken. Random.Range(1.0f, 3.0f) can return
				// both ends, so rounding gives 1, 2 or 3 and the index is 0, 1 or 2. For example,
				// a delay of 2.6 s gives 3 − 1 = 2.
				indexTargetLazer = Mathf.RoundToInt(delay)-1;
			}
		}
		//---
		#region Hide inpsector
		//--
		[HideInInspector]
		[SerializeField]
		Renderer[] HealtchBar;
		//--
		[SerializeField]
		[HideInInspector]
		Transform createBonus;
		//--
		[HideInInspector]
		[SerializeField]
		ParticleSystem[] myShooting;
		[HideInInspector]
		[SerializeField]
		ParticleSystem SmokeDamage;
		[SerializeField]
		[HideInInspector]
		ParticleSystem SmokeDistance;
		[HideInInspector]
		[SerializeField]
		ParticleSystem[] BaloonShooting;
		//--
		[HideInInspector]
		[SerializeField]
		Renderer myLazer;
		//--
		[SerializeField]
		[HideInInspector]
		AudioSource audioCopterEvil;
		[HideInInspector]
		[SerializeField]
		AudioSource audioBaloon;
		[HideInInspector]
		[SerializeField]
		AudioSource audioShooting;
		[HideInInspector]
		[SerializeField]
		AudioSource audioEvilHit;
		#endregion
		//--
}
