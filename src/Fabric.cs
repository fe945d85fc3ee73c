/*
 * Base behaviour for objects placed on a shared cell grid (_MatrixCell). A drag works as follows.
 * CalculateInputHouse records the grab offset. touchClick remembers the start cell and releases
 * the footprint. touchDragObject follows the pointer, snaps to a cell and recolours the per-cell
 * markers through CorrectColorPlace. The drag then ends either with touchUpHouse, which claims the
 * current cell, or with touchStartPos, which goes back to the start cell. InitStart must run
 * before any recolouring, because it supplies the row step. The two hash sets remember each
 * marker's current colour, so materials are only reassigned when the colour changes.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Fabric  : MonoBehaviour
{ 
			[HideInInspector]
			public string UniqueId =  string.Empty;
			/// <summary>
			/// _Index is the grid index the object is anchored at. _Count is how many footprint
			/// cells CorrectColorPlace walks, matching the length of rendCellPlace.
			/// </summary>
			[HideInInspector]
			[SerializeField]
			int _Index, _Count;
			#region Controller inspector
			[HideInInspector]
			[SerializeField]
			Transform startPlane;
			[HideInInspector]
			[SerializeField]
			Transform myTrans;
			//--
			[HideInInspector]
			[SerializeField]
			int countW,countH;
			[HideInInspector]
			public int PodType;
			//--
			[HideInInspector]
			[SerializeField]
			Renderer myMat;
			//--
			[SerializeField]
			[HideInInspector]
			int EnableRenderer = 2;
			[HideInInspector]
			[SerializeField]
			int DisableRenderer = 3;
			//--
			[SerializeField]
			[HideInInspector]
			Renderer[] rendCellPlace;
			#endregion
			//--
			public virtual void InitStart() {
						// Caches the grid's row step, which CorrectColorPlace adds to move from
						// the end of one footprint row to the start of the next.
						maxLeftCell = _MatrixCell.Info.maxLeft;		 
			}
			//--
			bool ResetTouch;
			//--
			[HideInInspector]
			[SerializeField]
			Vector3 offsetToCentr;
			[SerializeField]
			[HideInInspector]
			GameObject myPlace;
			bool CreateShop;
			int startIndexClick;

			Vector3 upHouse = new Vector3(0, 1.5f, 0f);
			/// <summary>
			/// Marker indices (positions in rendCellPlace) currently painted with matGame[1] or
			/// matGame[0] respectively. A marker is in at most one set, because CorrectColorPlace
			/// moves it from one to the other.
			/// </summary>
			HashSet<int> myFixRed = new HashSet<int>();
			HashSet<int> myFixGreen = new HashSet<int>();

			public virtual void ClickCurrentIcon () { // This SuperClass

			}

			/// <summary>
			/// Called when a drag begins. The current anchor becomes the fallback that
			/// touchStartPos returns to, and FillBlockMatrix gets false and receives myFixGreen by
			/// reference.
			/// </summary>
			public virtual void touchClick() {  // for Drag
						myFixRed.Clear ();
						startIndexClick = pIndex; 
						_MatrixCell.FillBlockMatrix (false, startIndexClick, countW, countH, ref myFixGreen);
			}
			
			/// <summary>
			/// While any cell under the footprint is counted in countNoFree, the object is lifted
			/// by upHouse (1.5 units up) once per drag. ResetTouch blocks a repeat until
			/// CalculateInputHouse clears it at the next press.
			/// </summary>
			public virtual void touchReset() {
						if(countNoFree > 0 && !ResetTouch) {
									myTrans.position +=  upHouse;
									ResetTouch = true;
						}
			}

			public virtual void touchDragObject() {
						Vector3 buf = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
						// screenPoint.z keeps the cursor at the object's original depth, and
						// offset keeps the point the user grabbed under the cursor, so the object
						// does not jump to the pointer on the first frame.
						Vector3 curPosition = Camera.main.ScreenToWorldPoint (buf) + offset;
						CorrectingPosition (ref curPosition);
						myTrans.position = curPosition;
						// The grid index comes from the corner marker startPlane after the move,
						// not from the root. The root is then snapped to that cell's centre.
						_Index =_MatrixCell.retIndexMatrix(startPlane.position.x, startPlane.position.z);
						//--
						myTrans.position = _MatrixCell.GetCentr(_Index,offsetToCentr);
						//--
						CorrectColorPlace(_Index);
			}
			//--

			private void CorrectColorPlace(int index) {
						// Rebuilds countNoFree from scratch on every call. Cells whose Free flag
						// is true get matGame[1] and are counted, and all others get matGame[0].
						countNoFree = 0;
						// Walks the footprint row by row. sT is the column within the row and sI
						// the marker index. For example, with countW 2 and index 500, the cells
						// read are 500 and 501, then 500 + maxLeftCell and 501 + maxLeftCell.
						for(sI = 0; sI < _Count; sI++) {
									indexCur = sT+index;
									if(_MatrixCell.mC[indexCur].Free) {
												if(!myFixRed.Contains (sI)) {
															myFixRed.Add (sI);
															rendCellPlace[sI].material = Init.use.matGame [1];
															myFixGreen.Remove (sI);
												}
												countNoFree++;
									} else {
											if(!myFixGreen.Contains (sI)) {
												  myFixGreen.Add (sI);
												  rendCellPlace[sI].material = Init.use.matGame [0];
												  myFixRed.Remove (sI);
											}
									}
									//--
									if((sT+1) == countW) {
												// At the end of a row, the row's base index moves
												// down one grid row and the column goes back to 0.
												index += maxLeftCell;
												sT=0;
									} else 
									  sT++;
						}
			}
						
			int sI,sT;

			private void CorrectingPosition(ref Vector3 posT) {
						float sizeCell = 2.5f;
						// Converts height into a diagonal shift. A point at y = 4 moves 1.5 in
						// both x and z, and y is pinned to 2.5. Higher pointer hits therefore land
						// further along both axes.
						float OffsetCenter = posT.y - sizeCell;
						//--
						posT.x+= OffsetCenter;
						posT.z+= OffsetCenter;
						posT.y = sizeCell;
			}

			/// <summary>
			/// Cancels a drag. The object returns to the cell saved by touchClick, those cells are
			/// claimed again, _Index is restored, and every marker is reset to matGame[0]
			/// regardless of the two sets.
			/// </summary>
			public virtual void touchStartPos () {
						myFixRed.Clear();
						myFixGreen.Clear();
						myTrans.position = _MatrixCell.GetCentr (startIndexClick,offsetToCentr);
						_MatrixCell.FillBlockMatrix (true, startIndexClick, countW, countH);
						var length = rendCellPlace.Length;
						_Index = startIndexClick;
						for (int i=0; i<length; i++) 
						if(rendCellPlace[i].material != Init.use.matGame [0])
							rendCellPlace [i].material = Init.use.matGame [0];
			}
						
			public virtual bool ActionEnded {
						set {
									
						}
			}

			/// <summary>
			/// Ends a drag at the current index. The object snaps there, the footprint is claimed,
			/// and the colour sets are cleared for the next drag.
			/// </summary>
			public virtual void touchUpHouse () { // Cell And LineMap
						myFixRed.Clear();
						myFixGreen.Clear();
						myTrans.position = _MatrixCell.GetCentr (_Index,offsetToCentr);
						_MatrixCell.FillBlockMatrix (true, _Index,countW,countH);
			}

			/// <summary>
			/// Passing true shows the place object and gives the main renderer
			/// matGame[DisableRenderer]. Passing false hides it and uses matGame[EnableRenderer].
			/// The material indices come from the serialized fields, 3 and 2 by default.
			/// </summary>
			public virtual void ShowStruct (bool flag, int countShow) {
						if(myPlace != null){
									myPlace.SetActiveRecursively(flag);
						}

						if(getRend) {
									getRend.material = flag ?  Init.use.matGame[DisableRenderer] 
									:  Init.use.matGame[EnableRenderer];
						}
			}
						
			public void StartFixingPos () {
						scanPos = myTrans.position;
						screenPoint = Camera.main.WorldToScreenPoint(scanPos);
			}
						
			//--
			Vector3 scanPos;
			Vector3 screenPoint, offset;
			//--
			public void CalculateInputHouse() {
						// Call at press time, before touchDragObject. It fixes the depth and grab
						// offset that the drag uses and re-arms the lift in touchReset.
						scanPos = myTrans.position;
						screenPoint = Camera.main.WorldToScreenPoint(scanPos);
						offset = scanPos - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
						if(ResetTouch) ResetTouch = false;
			}

			public int pIndex {
						get {return _Index;}
						set {
									if(value > 0 || value < 10000) 
										 _Index = value; 
									else Debug.Log ("Error Set Index");
						}
			}
			public int pWidth {get {return countW;}}
			public int pHeight {get{return countH;}}

			public virtual void StartCorrectNoFoundation(int index, bool flag) {
						InitStartSettings (index);
			}

			public Renderer getRend {
						get {
									if(myMat != null)
						  			   return myMat;
									return null;
						}
			}
						
						/// <summary>
						/// Places a new object near the grid centre. A single-cell object sits on
						/// the centre. Larger ones are shifted back by half their width and by 100
						/// per row. For example, countW 3 and countH 3 give centre − 100 − 1, and
						/// countW 3 and countH 2 give centre − 1. It then marks the object active
						/// and colours its markers.
						/// </summary>
						public virtual void InitStartSettings() {
									CreateShop = true;
									int centrIndex = _MatrixCell.GetCentrIndex();
									if(_Count == 1) {
												_Index = centrIndex;
									} else {
												int sd = countH % 2 == 0 ? 1 : 0;
												_Index = centrIndex - 100 * (Mathf.FloorToInt(countH * 0.5f -sd));
												_Index -= Mathf.FloorToInt(countW * 0.5f);
									}
									//--
									myTrans.position = _MatrixCell.GetCentr(_Index,offsetToCentr);
									//--
									stateActive = true;
									CorrectColorPlace(_Index);
						}
						
						//--
						int maxLeftCell;
						int indexCur;
						//--
						
			public void CorrectPosWorld(int indMatrix) {
						_Index = indMatrix;
						//--
						offsetToCentr =  startPlane.position - myTrans.position;
						// The corner-to-root offset is measured before moving, and the same
						// offsetToCentr is passed to every later GetCentr call for this object.
						myTrans.position = _MatrixCell.GetCentr(indMatrix, offsetToCentr);
			}

			public virtual void InitStartSettings(int _indLeft) {
					CorrectPosWorld (_indLeft);
					_MatrixCell.FillBlockMatrix (true,_Index,countW,countH);
			}

			public virtual string RetSaveInfo() {
						return string.Empty;
			}

			public void DestroyMyPlace()  {
						if(myPlace!=null)
							 Destroy (myPlace);
			}

			/// <summary>
			/// Prefers the main renderer's position, then a child named "Tent3", and otherwise the
			/// origin. Height is always forced to 1.2.
			/// </summary>
			public Vector3 centrCreate {
						get {
									Vector3 vec  =  Vector3.zero;
									if(myMat) {
												vec = myMat.transform.position;
									} else if(myTrans.FindChild("Tent3")) {
												vec = myTrans.FindChild("Tent3").position;
									}
									vec.y = 1.2f; 
									return vec;
						}
			}

			public Vector3 centrRenderBonus {
						get {
									return getRend.transform.position;
						}
			}

			public Vector3 centrCreateBonus {
						get {
									Vector3 vec = _MatrixCell.GetCentr(pIndex,offsetToCentr);
									vec.y = 2.5f; 
									return vec;
						}
			}

			public Vector3 leftPosCell {
						get {
									return startPlane.position;
						}
			}

			public Transform GetPlace {
						get {
									return myPlace!=null ? myPlace.transform : null;
						}
						set {
									if(value != null)
									 myPlace = value.gameObject;
						}
			}
						
						#region Fixed Var
						bool stateActive;
						#endregion
			//--
			public bool StateAct {
						get {
									return stateActive;
						}
						set {
									stateActive = value; 
						}
			}

			public int RedCount {get {return countNoFree;}}
			public bool GetCreateShop {get{return CreateShop;} set{CreateShop = value;}}
			//--
			int countNoFree = 0;
			//--
}
