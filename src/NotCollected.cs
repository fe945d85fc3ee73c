/*
 * A fixed grid object built on Fabric. On Start it may schedule its animation at a random delay,
 * removes its place object and registers its renderer with Init. A negative saved index means a
 * mirrored object: InitStartSettings flips the renderer's X scale, places it at the absolute
 * index, claims its cells and calls StaticMethods.HouseUpDown. The save string is the index,
 * followed by the icon's data when there is any.
 */
using UnityEngine;

public class NotCollected : Fabric
{
			[HideInInspector]
			[SerializeField]
			Animation myAnim; // AnimationOwner
			[SerializeField]
			[HideInInspector]
			IconOnTree myIconTree;
			public bool animated = false;
			
			public AddTypedataForOptimization typeSendInfo = AddTypedataForOptimization.None;
			void AddInfoOptimization() {
						switch(typeSendInfo) {
							case AddTypedataForOptimization.None: 
							Init.use.AddComponentStruct(getRend); 
							break;
						}
			}
			
			//--
			void Start () 
			{
					InitStart();
			}
			//--
			private void InitStartSubInfo(InfoLine lineInfo) {
						InitStartSettings(lineInfo.indexToPos.Value);
						if(myIconTree != null && lineInfo.info[1].HasValue) {
									myIconTree.SetRestartTime = lineInfo.info[1].Value;
						}
			}
						
			public override void InitStartSettings(int val) {
						//--
						if(val < 0) {
									// The sign carries the mirroring. For example, −250 gives a
									// flipped renderer placed at index 250.
									Transform curTransform = getRend.transform;
									Vector3 scaleCur = curTransform.localScale;
									scaleCur.x *= -1; curTransform.localScale = scaleCur;
									val = System.Math.Abs(val);
						}
						//--
						CorrectPosWorld(val);
						//--
						_MatrixCell.FillBlockMatrix(true, pIndex, pWidth, pHeight);
						StaticMethods.HouseUpDown(true, pIndex, pWidth,pHeight);
			}

			public override string RetSaveInfo() {
						if(myIconTree != null) {
									string iconInfo = myIconTree.GetInfoSave;
									if(!string.IsNullOrEmpty(iconInfo)) {
												// The icon data sits between the ControlLevel.lW and
												// ControlLevel.tW separators after the index.
												// Without icon data, only the index is saved.
												return (pIndex.ToString() + ControlLevel.lW + iconInfo + ControlLevel.tW);
									}
						}
						return pIndex.ToString();
			}

			private void StartAnim () {
						myAnim.Play ();
			}
			
			public override void InitStart() {
						// The animation only starts when it is flagged, an Animation is assigned,
						// and LoadScene.LightQulity is false. The random 0.3 to 13 s delay spreads
						// out the start times between objects.
						if(animated && myAnim!= null && !LoadScene.LightQulity) {
									float timeDelay = Random.Range (0.3f,13.0f);
									Invoke("StartAnim", timeDelay);
						}
						//--
						DestroyMyPlace();
						AddInfoOptimization();
			}
}
