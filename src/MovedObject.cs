/*
 * Coroutine helpers that move or rotate a transform over several frames. Callers run them with
 * StartCoroutine, for example CopterEvil with TranslationSafe. Each one advances a progress value
 * t by frame time times a rate until it reaches 1. The rate is 1/value when moveType is Time,
 * which makes value a duration. Otherwise it is value divided by the distance, which makes value a
 * speed. Several overloads ramp the rate up from 0 over timeBoost seconds, and some add a hopping
 * height offset.
 */
using UnityEngine;
using System.Collections;

#region Structure
		/// <summary>
		/// Hop settings read by Translation(InfoMoved). The height rises at speedUp up to maxHeight
		/// and falls back, then pauses for a random time between minTime and maxTime.
		/// </summary>
		[System.Serializable]
		public class InfoDragUp
		{
					public float minTime = new float();
					public float maxTime = new float();
					public float maxHeight = new float();
					public float speedUp = new float();
		}
		
		/// <summary>
		/// A reusable move description. Translation(InfoMoved, true) swaps its start and end for
		/// the run and swaps them back afterwards.
		/// </summary>
		[System.Serializable]
		public class InfoMoved
		{
					public Transform myTrans;
					Vector3 _stPos;
					public Vector3 startPos {
								get {return _stPos;}
								set {_stPos = value;}
					}

					Vector3 _endPos;
					public Vector3 endPos {
								get {return _endPos;}
								set {_endPos = value;}
					}

					public MoveType moveType;
					public float value;
					public float timeBoost;
					public float delay;

					public InfoMoved () {
					}

					public InfoMoved (MoveType type, Transform thisTrans, Vector3 start, Vector3 end, 
					                  float _value, float _timeBoost, float _delay) {
								myTrans = thisTrans;
								startPos = start;
								endPos = end;
								moveType = type;
								value = _value;
								timeBoost = _timeBoost;
								delay = _delay;
					}

					public void SetPos (Vector3 start, Vector3 endPos) {
								_stPos = start; _endPos = endPos;
					}
					public InfoDragUp myDragUp;
		}
#endregion

public class MovedObject : MonoBehaviour 
{
		//--
		public static MovedObject use;
		//--
		void Start () {
				// The first instance to start keeps the static reference. Later ones only log a
				// warning, so calls through use always reach that first instance.
				if(use) {
					Debug.LogWarning ("Допускается один экземпляр объекта класса");
					return;
		}
			 use = this;

		}

		/// <summary>
		/// direct = true runs the move from endPos to startPos. The swap is undone at the end, so
		/// the stored InfoMoved comes out unchanged. If the coroutine is stopped early, the swap
		/// stays in place.
		/// </summary>
		public IEnumerator Translation(InfoMoved myInfo, bool direct) {
				if(direct) {
							Vector3 buf = myInfo.startPos;
							myInfo.startPos = myInfo.endPos;
							myInfo.endPos = buf;
				}

				if(myInfo.delay > 0) {
							yield return new WaitForSeconds(myInfo.delay);
				}
					
				// For MoveType.Time, value is the duration in seconds. Otherwise it is a
				// speed: a distance of 10 at value 5 gives 0.5 per second, which is 2 s.
				float maxRate = myInfo.moveType == MoveType.Time ? 1.0f / myInfo.value:
							1.0f/Vector3.Distance(myInfo.startPos,myInfo.endPos) * myInfo.value;

				float t = 0; float rate = 0;
				// Ramp-up. t_ reaches 1 after timeBoost seconds, and rate climbs linearly to
				// maxRate. With timeBoost 0.5, after 0.25 s the rate is half of maxRate.
				float rateBoost = 1.0f/myInfo.timeBoost;
				float t_ = 0, deltaT = 0;
				float ht = 0;

				float lastTime = Time.time;
				Vector3 posDelta = Vector3.zero;
				bool up = true, down = false, changed = false, stop = false;
				while(t < 1.0f) {
					deltaT = Time.deltaTime;
					if(t_ < 1.0f) {
									t_ += deltaT * rateBoost;
									rate = Mathf.Lerp(0, maxRate,t_);
					}
					
					t += deltaT * rate;
					posDelta = Vector3.Lerp(myInfo.startPos, myInfo.endPos, t);
				
					if(!stop) {
						// Hop cycle. The height rises to maxHeight, then falls to 0, then stop
						// holds it flat for the random pause, and then a new rise begins.
						if(up && ht < myInfo.myDragUp.maxHeight) {
										changed = true;
										ht += deltaT * myInfo.myDragUp.speedUp;
						}
								
						if(down && ht > 0) {
										changed = true;
										ht -= deltaT * myInfo.myDragUp.speedUp;
						}
							
						if(up && ht >= myInfo.myDragUp.maxHeight) {
										up = false;
										down = true;
						}
								
						if(down && ht <= 0) {
										stop = true;
										lastTime = Time.time + Random.Range(myInfo.myDragUp.minTime,myInfo.myDragUp.maxTime);
						}
					}
						
					if(stop && Time.time > lastTime) {	
						stop = false;
						up = true; down = false;ht = 0;
					}
						
					// Height is 2.5 plus the hop on frames where the hop changed, and exactly 2.5
					// while paused or at rest. The y of startPos and endPos is ignored until the
					// final snap.
					posDelta.y = changed ? 2.5f + ht : 2.5f;
					myInfo.myTrans.position = posDelta;
					changed = false;
					yield return null;
				}

				// The final snap uses endPos including its y, which can differ from the 2.5 base
				// used during the move.
				myInfo.myTrans.position = myInfo.endPos;
				if(direct) {
					Vector3 buf = myInfo.startPos;
					myInfo.startPos = myInfo.endPos;
					myInfo.endPos = buf;
				}

				myInfo = null ;
		}

		/// <summary>
		/// Moves lengthDistan units along direction, keeping whatever y the transform has each
		/// frame. Vector3.Lerp clamps t at 1, so the last frame lands on the end point even though
		/// nothing snaps afterwards.
		/// </summary>
		public IEnumerator Translation(Transform thisTransform, Vector3 direction, float time, float lengthDistan,
		              float timeBoost) {
					float rate = 0, maxRate = 1.0f / time, rateBoost = 1.0f/timeBoost;

					float t = 0, t_ = 0, deltaT = 0;
					Vector3 startPos = thisTransform.position; 
					Vector3 endPos = startPos + direction * lengthDistan;
					while(t < 1.0f)  {
						 deltaT = Time.deltaTime;
						 if(t_ < 1.0f) {
									t_ += deltaT * rateBoost;
									rate = Mathf.Lerp(0,maxRate,t_);
						 }
						 
						 t += deltaT * rate;
						 Vector3 currentVector  = Vector3.Lerp(startPos,endPos,t);
						 currentVector.y = thisTransform.position.y;
						 thisTransform.position = currentVector;
						 yield return null;
					}
			}

			public  IEnumerator Translation (Transform thisTransform ,Vector3 startPos, Vector3 endPos, 
			                                 float value, MoveType moveType, 
			                                 float delay, float timeBoost)
			{
					if(delay > 0) {
								yield return new WaitForSeconds(delay);
					}
					
					float maxRate = moveType == MoveType.Time ? 1.0f / value:
								1.0f/Vector3.Distance(startPos,endPos) * value;

					float t = 0; float rate = 0;
					float rateBoost = 1.0f/timeBoost;
					float t_ = 0, deltaT = 0;

					// A small bob of up to 0.05 units, added on top of the straight path and
					// rising and falling at one unit per second.
					float maxHeight = 0.05f, ht = 0;
					float lastTime = Time.time;
					Vector3 posDelta = Vector3.zero;
					bool up = true, down = false;

					while(t < 1.0f) {
									deltaT = Time.deltaTime;
									if(t_ < 1.0f) {
													t_ += deltaT * rateBoost;
													rate = Mathf.Lerp(0, maxRate,t_);
									}

									t += deltaT * rate;
									thisTransform.position = Vector3.Lerp(startPos, endPos, t); 
									if(up && ht < maxHeight) {
													ht += deltaT;
													posDelta.y = ht;
													thisTransform.position += posDelta; 
									}
									if(down && ht > 0) {
													ht -= deltaT;
													posDelta.y = ht;
													thisTransform.position += posDelta; 
									}
									// At the top of the bob, it starts falling and schedules a
									// random 0.3 to 1.4 s wait. The next rise needs both the
									// ground to be reached and that time to have passed.
									if(up && ht >= maxHeight) {
													up = false;
													down = true;
													lastTime = Time.time + Random.Range(0.3f,1.4f);
									}
									
									if(down && ht <= 0 && Time.time > lastTime) {
													up = true;
													down = false;
									}
									yield return null;
					}
					thisTransform.position = endPos;
			}

			/// <summary>
			/// Flies a world object to the point 45 units in front of the main camera under
			/// screenPos, and then destroys that object.
			/// </summary>
			public IEnumerator GUITranslate (Transform curTr, Vector2 screenPos, float time, float delay){
						if(delay > 0) {
										yield return new WaitForSeconds(delay);
						}
						//--
						Vector3 startPos = curTr.position;
						Vector3 endPos = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x,screenPos.y,45));;
						Transform prtCam = Camera.main.transform;

						Vector3 lastPos = prtCam.position;
						// time is used as a speed in screen pixels per second. A 200-pixel gap
						// with time 400 gives a rate of 2, which is 0.5 s.
						float rate = 1.0f / Vector2.Distance(Camera.main.WorldToScreenPoint(startPos),screenPos)
								* time;

						float t = 0;
						while(t < 1.0f) {
										// The wait comes first, so the first movement happens a
										// frame after the optional delay.
										yield return null;
										t += Time.deltaTime * rate;
										curTr.position = Vector3.Lerp(startPos,endPos,t);
										// If the camera moved, the target is recomputed from the
										// same screen point, so the object keeps heading for the
										// same spot on screen.
										if(lastPos != prtCam.position) {
												lastPos = prtCam.position;
												endPos = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x,screenPos.y,45));;
										}
						}
						prtCam = null;
						Destroy(curTr.gameObject);
			}

			/// <summary>
			/// Plain linear move with an optional delay and no ramp or bob.
			/// </summary>
			public  IEnumerator Translation (Transform thisTransform ,Vector3 startPos, Vector3 endPos, 
			                                 float value, MoveType moveType, 
			                                 float delay)
			{
					if(delay > 0) {
								yield return new WaitForSeconds(delay);
					}
					float rate, t = 0;
					rate = moveType == MoveType.Time ? 1.0f / value:
								1.0f/Vector3.Distance(startPos,endPos) * value;
					while(t < 1.0f) {
								t += Time.deltaTime * rate;
								thisTransform.position = Vector3.Lerp(startPos,endPos,t);
								yield return null;
					}
			}

			/// <summary>
			/// Uses smoothDeltaTime and Vector3.Slerp, so the position vector is interpolated
			/// spherically about the world origin. The path is not a straight line unless the two
			/// points lie on one ray from the origin.
			/// </summary>
			public IEnumerator ToPoint(MoveType moveType, float value,Transform thisTransform, Vector3 endPos) {
				Vector3 startPos = thisTransform.position;
					float rate = moveType == MoveType.Time ? 1.0f / value:
								1.0f/Vector3.Distance(startPos,endPos) * value;
					float t = 0;
					while(t < 1.0f) {
								t += Time.smoothDeltaTime * rate;
								thisTransform.position = Vector3.Slerp(startPos,endPos,t);
								yield return null;
					}
			}
			

			/// <summary>
			/// Same flat move as the Translation overload below, but ends quietly if the transform
			/// is destroyed mid-move. In Unity a destroyed object tests false, so the loop exits
			/// before touching it.
			/// </summary>
			public IEnumerator TranslationSafe(Transform thisTransform, Vector3 endPos, float value, MoveType moveType) 
		    {
					Vector3 startPos = thisTransform.position;
					endPos.y = startPos.y;
					float rate = moveType == MoveType.Time ? 1.0f / value:
							1.0f/Vector3.Distance(startPos,endPos) * value;
					float t = 0;
					while(t < 1.0f) {
								t += Time.smoothDeltaTime * rate;
								if(!thisTransform) yield break;
								thisTransform.position = Vector3.Lerp(startPos,endPos,t);
								yield return null;
					}
			}

		public IEnumerator Translation (Transform thisTransform, Vector3 endPos, float value, MoveType moveType) 
		{
				Vector3 startPos = thisTransform.position;
				endPos.y = startPos.y;
				float rate = moveType == MoveType.Time ? 1.0f / value:
								1.0f/Vector3.Distance(startPos,endPos) * value;
				float t = 0;
				while(t < 1.0f) {
							t += Time.deltaTime * rate;
							thisTransform.position = Vector3.Lerp(startPos,endPos,t);
							yield return null;
				}
		}

		 public  IEnumerator Rotation (Transform thisTransform, Vector3 degrees, float time) {
				Quaternion startRotation = thisTransform.rotation;
				// Multiplying on the right applies degrees in the object's local axes, relative to
				// its rotation at the start.
				Quaternion endRotation = thisTransform.rotation * Quaternion.Euler(degrees);
				float rate = 1.0f / time;
				float t = 0;
				while(t < 1.0f) {
							t += Time.deltaTime * rate;
							thisTransform.rotation = Quaternion.Slerp(startRotation,endRotation,t);
							yield return null;
				}
		}
}
