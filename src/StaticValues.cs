/*
 * Holds game-wide state as static fields: gathering times scaled by one factor, shared lists of
 * TimerObject, ScrMan and TentBrameRo objects, scene positions, and on/off flags for the menu,
 * puzzles, radio, comics and obelisk panels. An instance of the component, on Start, waits two
 * seconds and then loads the sea and an effect prefab into these statics, so anything reading Sea,
 * ScrFloat, rootStartFloat or arChildSea must run after that. AddRedPoints and AddGreenPoints fill
 * MyMatrix's red, green and bridge point arrays with fixed coordinates chosen by level number.
 * Because everything is static, the values outlive a scene load until some code overwrites them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class StaticValues : MonoBehaviour {
	/// <summary>
	/// Effect prefab loaded from Resources in StartLoad; it is null until that coroutine gets past
	/// its delay.
	/// </summary>
	public static UnityEngine.Object uoZzzz;
	//коэффициент времени в игре, чтобы бабка Аня не успела собрать все ресурсы
	public static float Coof = 1.5f;
	/// <summary>
	/// Static initializers run in textual order, so Coof is already 1.5 here: TimeBerry = 5*1.5 =
	/// 7.5, TimeMushroom = 15, TimeWater = 10.5, and the last three are 30 each. They are computed
	/// once, so changing Coof at run time leaves these six values as they were.
	/// </summary>
	public static float TimeBerry = 5*Coof;
	public static float TimeMushroom = 10*Coof;
	public static float TimeWater = 7*Coof;
	public static float TimeForest = 20*Coof;
	public static float TimeNuts = 20*Coof;
	public static float TimeGrass = 20*Coof;
	
	/// <summary>
	/// Every TimerObject adds itself to this list in its own constructor.
	/// </summary>
	public static List<TimerObject> lstTimerObject = new List<TimerObject>();
	public static List<ScrMan> lstScrMans = new List<ScrMan>();
	/// <summary>
	/// Tent records, each holding a free-place count and an entry position.
	/// </summary>
	public static List<TentBrameRo> lstTents = new List<TentBrameRo>();
	
	public static Vector3 vecForest;
	public static Vector3 vecForestNumbers;
	public static Vector3 vecCarPlace;
	
	public static ScrFloat ScrFloat;
	
	public static Vector3 vecStartFloat;
	/// <summary>
	/// Holds the float's local Euler angles in degrees as set in StartLoad, not a position,
	/// although it is a Vector3.
	/// </summary>
	public static Vector3 rootStartFloat;
	public static GameObject Sea;
	public static bool SeaOffered;	// fishing offered before the sea was loaded: it opens once loaded
	/// <summary>
	/// Filled in StartLoad with the Transforms of the sea's active hierarchy;
	/// GetComponentsInChildren also returns the root's own Transform, so element 0 is the sea
	/// itself.
	/// </summary>
	public static Transform[] arChildSea;
	
	/// <summary>
	/// Puzzles and Obelisk are typed as UnityEngine.Object, unlike Radio and Comics, so a cast is
	/// needed before using them as a GameObject.
	/// </summary>
	public static UnityEngine.Object Puzzles;
	public static GameObject Radio;
	public static GameObject Comics;
	public static UnityEngine.Object Obelisk;
	
	public static GameObject MainMenu_GUI;
	/// <summary>
	/// All panel flags start false, meaning each panel begins closed.
	/// </summary>
	public static bool MainMenu_GUIOn = false;
	public static bool PuzzlesOn = false;
	public static bool RadioOn = false;
	public static bool ComicsOn = false;
	public static bool ObeliskOn = false;
	public static float TimeSeeObeliskBtnComplete = -1;
	
	/// <summary>
	/// Waits for delay seconds, then loads the effect prefab and spawns the sea. Until this
	/// finishes, uoZzzz, Sea, ScrFloat, rootStartFloat and arChildSea stay null or zero, so code
	/// that reads them must not run before then; fishing offered before then (SeaOffered, a quest at
	/// a location start) opens the lake here.
	/// </summary>
	System.Collections.IEnumerator StartLoad(float delay ) {
		// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the load stays held
		// back.
		yield return new WaitForSeconds(  delay );
		uoZzzz	 = Resources.Load("Prefab/FX_Zzzzz");
		
		// Spawned at a fixed world position with no rotation. If the resource path is missing,
		// Resources.Load returns null and Instantiate throws, leaving ScrFloat, rootStartFloat and
		// arChildSea unset.
		Sea = (GameObject)Instantiate(Resources.Load("Prefab/SeaPlane"), new Vector3(1953, -11, 715), Quaternion.identity);
		// The float script sits on the first child of the child named FloatPar; if FloatPar is
		// absent, FindChild returns null and the GetChild call throws.
		ScrFloat = Sea.transform.FindChild("FloatPar").GetChild(0).GetComponent<ScrFloat>();
		// Records the float's starting local rotation so it can be compared against or restored
		// later.
		rootStartFloat = ScrFloat.transform.localEulerAngles;
		
		// Collected only after the sea exists, so the array reflects the freshly spawned
		// hierarchy.
		arChildSea = Sea.GetComponentsInChildren<Transform>();
		// Fishing is always switched off first, then switched on only when it was offered before
		// the load; reversing the two calls would leave fishing off even when SeaOffered is set.
		StaticMethods.DeActivatedFishing();
		if (SeaOffered) StaticMethods.ActivatedFishing();
	}
	
	void Start() {
			// The coroutine runs on this component, so deactivating or destroying its GameObject
			// within the two seconds stops the load and the sea is never spawned.
			StartCoroutine(StartLoad(2.0F));
	
	}
	
	/// <summary>
	/// Writes fixed red points into MyMatrix.arConstRedPoints for levels 1 and 4; any other level
	/// writes nothing. Indices are hard-coded, so the array must hold at least 28 entries for level
	/// 1, and level 4 overwrites only entries 0 and 1, leaving 2 to 27 as an earlier level-1 call
	/// set them.
	/// </summary>
	public static void AddRedPoints(int NumLevel) {
		
		if (NumLevel == 1) {			
			// Every red entry passes -2 and a grid cell with y 0. Level 1 fills entries 0 to 27 in
			// four groups; this first one is a 2×2 block at x 977–978, z 693–694.
			MyMatrix.arConstRedPoints[0] = new MyMatrix.Point( -2, new Vector3(977, 0, 693) );
			MyMatrix.arConstRedPoints[1] = new MyMatrix.Point( -2, new Vector3(978, 0, 693) );
			MyMatrix.arConstRedPoints[2] = new MyMatrix.Point( -2, new Vector3(977, 0, 694) );
			MyMatrix.arConstRedPoints[3] = new MyMatrix.Point( -2, new Vector3(978, 0, 694) );
			
			// Fourteen cells clustered within x 1003–1007, z 701–704.
			MyMatrix.arConstRedPoints[4] = new MyMatrix.Point( -2, new Vector3(1004, 0, 704) );
			MyMatrix.arConstRedPoints[5] = new MyMatrix.Point( -2, new Vector3(1004, 0, 703) );
			MyMatrix.arConstRedPoints[6] = new MyMatrix.Point( -2, new Vector3(1003, 0, 703) );
			MyMatrix.arConstRedPoints[7] = new MyMatrix.Point( -2, new Vector3(1003, 0, 702) );
			MyMatrix.arConstRedPoints[8] = new MyMatrix.Point( -2, new Vector3(1004, 0, 702) );
			MyMatrix.arConstRedPoints[9] = new MyMatrix.Point( -2, new Vector3(1005, 0, 702) );
			MyMatrix.arConstRedPoints[10] = new MyMatrix.Point( -2, new Vector3(1005, 0, 703) );
			MyMatrix.arConstRedPoints[11] = new MyMatrix.Point( -2, new Vector3(1006, 0, 702) );
			MyMatrix.arConstRedPoints[12] = new MyMatrix.Point( -2, new Vector3(1006, 0, 701) );
			MyMatrix.arConstRedPoints[13] = new MyMatrix.Point( -2, new Vector3(1007, 0, 701) );
			MyMatrix.arConstRedPoints[14] = new MyMatrix.Point( -2, new Vector3(1006, 0, 703) );
			MyMatrix.arConstRedPoints[15] = new MyMatrix.Point( -2, new Vector3(1007, 0, 703) );
			MyMatrix.arConstRedPoints[16] = new MyMatrix.Point( -2, new Vector3(1007, 0, 702) );
			MyMatrix.arConstRedPoints[17] = new MyMatrix.Point( -2, new Vector3(1005, 0, 701) );			
			
			// A 4×2 block at x 1013–1016, z 683–684.
			MyMatrix.arConstRedPoints[18] = new MyMatrix.Point( -2, new Vector3(1013, 0, 683) );
			MyMatrix.arConstRedPoints[19] = new MyMatrix.Point( -2, new Vector3(1014, 0, 683) );
			MyMatrix.arConstRedPoints[20] = new MyMatrix.Point( -2, new Vector3(1015, 0, 683) );
			MyMatrix.arConstRedPoints[21] = new MyMatrix.Point( -2, new Vector3(1016, 0, 683) );
			MyMatrix.arConstRedPoints[22] = new MyMatrix.Point( -2, new Vector3(1013, 0, 684) );
			MyMatrix.arConstRedPoints[23] = new MyMatrix.Point( -2, new Vector3(1014, 0, 684) );
			MyMatrix.arConstRedPoints[24] = new MyMatrix.Point( -2, new Vector3(1015, 0, 684) );
			MyMatrix.arConstRedPoints[25] = new MyMatrix.Point( -2, new Vector3(1016, 0, 684) );
						
			// Extends the first block by one row, to z 695.
			MyMatrix.arConstRedPoints[26] = new MyMatrix.Point( -2, new Vector3(977, 0, 695) );
			MyMatrix.arConstRedPoints[27] = new MyMatrix.Point( -2, new Vector3(978, 0, 695) );
			
		}
		
		else if ( NumLevel == 4 ) {
			// Level 4 has just these two adjacent cells.
			MyMatrix.arConstRedPoints[0] = new MyMatrix.Point( -2, new Vector3(987, 0, 681) );
			MyMatrix.arConstRedPoints[1] = new MyMatrix.Point( -2, new Vector3(988, 0, 681) );
		}
		
	}
	
	/// <summary>
	/// Fills MyMatrix.arConstGreenPoints and arGreenPointsBridge for levels 1, 3 and 4; any other
	/// level changes nothing. The highest indices written are 20 and 35, both in level 3, so the
	/// arrays need at least 21 and 36 entries. Each level overwrites only its own range: calling
	/// AddGreenPoints(4) after AddGreenPoints(3) keeps green entries 7–20 and bridge entries 13–35
	/// from level 3.
	/// </summary>
	public static void AddGreenPoints(int NumLevel) {
		if (NumLevel == 1) {
			// Level 1 starts with a column at x 975, one cell per entry, running from z 686 down
			// to 675.
			MyMatrix.arConstGreenPoints[0] = new MyMatrix.Point( -1, new Vector3(975, 0, 686) );
			MyMatrix.arConstGreenPoints[1] = new MyMatrix.Point( -1, new Vector3(975, 0, 685) );
			MyMatrix.arConstGreenPoints[2] = new MyMatrix.Point( -1, new Vector3(975, 0, 684) );
			MyMatrix.arConstGreenPoints[3] = new MyMatrix.Point( -1, new Vector3(975, 0, 683) );
			MyMatrix.arConstGreenPoints[4] = new MyMatrix.Point( -1, new Vector3(975, 0, 682) );
			MyMatrix.arConstGreenPoints[5] = new MyMatrix.Point( -1, new Vector3(975, 0, 681) );
			MyMatrix.arConstGreenPoints[6] = new MyMatrix.Point( -1, new Vector3(975, 0, 680) );
			MyMatrix.arConstGreenPoints[7] = new MyMatrix.Point( -1, new Vector3(975, 0, 679) );
			MyMatrix.arConstGreenPoints[8] = new MyMatrix.Point( -1, new Vector3(975, 0, 678) );
			MyMatrix.arConstGreenPoints[9] = new MyMatrix.Point( -1, new Vector3(975, 0, 677) );
			MyMatrix.arConstGreenPoints[10] = new MyMatrix.Point( -1, new Vector3(975, 0, 676) );
			MyMatrix.arConstGreenPoints[11] = new MyMatrix.Point( -1, new Vector3(975, 0, 675) );
			
			// One cell at (973, 679), then three cells in a row at z 720, with x going from 972
			// down to 970.
			MyMatrix.arConstGreenPoints[12] = new MyMatrix.Point( -1, new Vector3(973, 0, 679) );
			MyMatrix.arConstGreenPoints[13] = new MyMatrix.Point( -1, new Vector3(972, 0, 720) );
			MyMatrix.arConstGreenPoints[14] = new MyMatrix.Point( -1, new Vector3(971, 0, 720) );
			MyMatrix.arConstGreenPoints[15] = new MyMatrix.Point( -1, new Vector3(970, 0, 720) );
			
			// Entries 16 and 17 both hold (975, 0, 687), one cell above the column's start.
			MyMatrix.arConstGreenPoints[16] = new MyMatrix.Point( -1, new Vector3(975, 0, 687) );
			MyMatrix.arConstGreenPoints[17] = new MyMatrix.Point( -1, new Vector3(975, 0, 687) );
			
			// Each bridge entry pairs an integer grid cell with a second position, which is either
			// fractional and close to the cell or Vector3.zero. Here the cells step from (1008,
			// 686) to (1001, 691), moving alternately in x and in z.
			MyMatrix.arGreenPointsBridge[0] = new MyMatrix.PointChangePlace( new Vector3(1008, 0, 686), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[1] = new MyMatrix.PointChangePlace( new Vector3(1007, 0, 686), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[2] = new MyMatrix.PointChangePlace( new Vector3(1006, 0, 686), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[3] = new MyMatrix.PointChangePlace( new Vector3(1005, 0, 686), new Vector3(1005, 0, 686.3f) );
			MyMatrix.arGreenPointsBridge[4] = new MyMatrix.PointChangePlace( new Vector3(1005, 0, 687), new Vector3(1004.5f, 0, 686.6f) );
			MyMatrix.arGreenPointsBridge[5] = new MyMatrix.PointChangePlace( new Vector3(1004, 0, 687), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[6] = new MyMatrix.PointChangePlace( new Vector3(1003, 0, 687), new Vector3(1003, 0, 687.5f) );
			MyMatrix.arGreenPointsBridge[7] = new MyMatrix.PointChangePlace( new Vector3(1003, 0, 688), new Vector3(1002.4f, 0, 687.9f) );
			MyMatrix.arGreenPointsBridge[8] = new MyMatrix.PointChangePlace( new Vector3(1002, 0, 688), new Vector3(1002, 0, 688.4f) );
			MyMatrix.arGreenPointsBridge[9] = new MyMatrix.PointChangePlace( new Vector3(1002, 0, 689), new Vector3(1001.8f, 0, 688.6f) );
			MyMatrix.arGreenPointsBridge[10] = new MyMatrix.PointChangePlace( new Vector3(1001, 0, 689), new Vector3(1001, 0, 690.5f) );
			MyMatrix.arGreenPointsBridge[11] = new MyMatrix.PointChangePlace( new Vector3(1001, 0, 690), new Vector3(1001, 0, 690.8f) );
			MyMatrix.arGreenPointsBridge[12] = new MyMatrix.PointChangePlace( new Vector3(1001, 0, 691), new Vector3(0, 0, 0) );
			
			
		}
		
		else if ( NumLevel == 3 ) {
			// Level 3 column at x 965 from z 704 down to 694, then entry 11 jumps to z 689.
			MyMatrix.arConstGreenPoints[0] = new MyMatrix.Point( -1, new Vector3(965, 0, 704) );
			MyMatrix.arConstGreenPoints[1] = new MyMatrix.Point( -1, new Vector3(965, 0, 703) );
			MyMatrix.arConstGreenPoints[2] = new MyMatrix.Point( -1, new Vector3(965, 0, 702) );
			MyMatrix.arConstGreenPoints[3] = new MyMatrix.Point( -1, new Vector3(965, 0, 701) );
			MyMatrix.arConstGreenPoints[4] = new MyMatrix.Point( -1, new Vector3(965, 0, 700) );
			MyMatrix.arConstGreenPoints[5] = new MyMatrix.Point( -1, new Vector3(965, 0, 699) );
			MyMatrix.arConstGreenPoints[6] = new MyMatrix.Point( -1, new Vector3(965, 0, 698) );
			MyMatrix.arConstGreenPoints[7] = new MyMatrix.Point( -1, new Vector3(965, 0, 697) );
			MyMatrix.arConstGreenPoints[8] = new MyMatrix.Point( -1, new Vector3(965, 0, 696) );
			MyMatrix.arConstGreenPoints[9] = new MyMatrix.Point( -1, new Vector3(965, 0, 695) );
			MyMatrix.arConstGreenPoints[10] = new MyMatrix.Point( -1, new Vector3(965, 0, 694) );
			MyMatrix.arConstGreenPoints[11] = new MyMatrix.Point( -1, new Vector3(965, 0, 689) );
			
			// Unlike the other green entries, these six pass -2, the value every red entry uses;
			// the cells run along x 981 from z 677 down to 672.
			MyMatrix.arConstGreenPoints[12] = new MyMatrix.Point( -2, new Vector3(981, 0, 677) );
			MyMatrix.arConstGreenPoints[13] = new MyMatrix.Point( -2, new Vector3(981, 0, 676) );
			MyMatrix.arConstGreenPoints[14] = new MyMatrix.Point( -2, new Vector3(981, 0, 675) );
			MyMatrix.arConstGreenPoints[15] = new MyMatrix.Point( -2, new Vector3(981, 0, 674) );
			MyMatrix.arConstGreenPoints[16] = new MyMatrix.Point( -2, new Vector3(981, 0, 673) );
			MyMatrix.arConstGreenPoints[17] = new MyMatrix.Point( -2, new Vector3(981, 0, 672) );
			
			// Three cells on a diagonal, with x rising by one as z falls by one.
			MyMatrix.arConstGreenPoints[18] = new MyMatrix.Point( -1, new Vector3(964, 0, 713) );
			MyMatrix.arConstGreenPoints[19] = new MyMatrix.Point( -1, new Vector3(965, 0, 712) );
			MyMatrix.arConstGreenPoints[20] = new MyMatrix.Point( -1, new Vector3(966, 0, 711) );
						
			// First level-3 bridge run: the cell x steps from 997 to 1013 while the second
			// position's z rises by about 0.21 per entry (679.0923, 679.3083, 679.5233…). From
			// entry 11 on, the second x is one more than the cell x.
			MyMatrix.arGreenPointsBridge[0] = new MyMatrix.PointChangePlace( new Vector3(997, 0, 679), new Vector3(997, 0, 679.0923f) );
			MyMatrix.arGreenPointsBridge[1] = new MyMatrix.PointChangePlace( new Vector3(998, 0, 679), new Vector3(998, 0, 679.3083f) );
			MyMatrix.arGreenPointsBridge[2] = new MyMatrix.PointChangePlace( new Vector3(999, 0, 679), new Vector3(999, 0, 679.5233f) );
			MyMatrix.arGreenPointsBridge[3] = new MyMatrix.PointChangePlace( new Vector3(1000, 0, 679), new Vector3(1000, 0, 679.7258f) );
			MyMatrix.arGreenPointsBridge[4] = new MyMatrix.PointChangePlace( new Vector3(1001, 0, 679), new Vector3(1001, 0, 679.9437f) );
			MyMatrix.arGreenPointsBridge[5] = new MyMatrix.PointChangePlace( new Vector3(1002, 0, 679), new Vector3(1002, 0, 680.1684f) );
			MyMatrix.arGreenPointsBridge[6] = new MyMatrix.PointChangePlace( new Vector3(1003, 0, 679), new Vector3(1003, 0, 680.3622f) );
			MyMatrix.arGreenPointsBridge[7] = new MyMatrix.PointChangePlace( new Vector3(1004, 0, 679), new Vector3(1004, 0, 680.5822f) );
			MyMatrix.arGreenPointsBridge[8] = new MyMatrix.PointChangePlace( new Vector3(1005, 0, 680), new Vector3(1005, 0, 680.7928f) );
			MyMatrix.arGreenPointsBridge[9] = new MyMatrix.PointChangePlace( new Vector3(1006, 0, 680), new Vector3(1006, 0, 680.9966f) );
			MyMatrix.arGreenPointsBridge[10] = new MyMatrix.PointChangePlace( new Vector3(1007, 0, 680), new Vector3(1007, 0, 681.2021f) );
			MyMatrix.arGreenPointsBridge[11] = new MyMatrix.PointChangePlace( new Vector3(1007, 0, 681), new Vector3(1008, 0, 681.4221f) );
			MyMatrix.arGreenPointsBridge[12] = new MyMatrix.PointChangePlace( new Vector3(1008, 0, 681), new Vector3(1009, 0, 681.6357f) );
			MyMatrix.arGreenPointsBridge[13] = new MyMatrix.PointChangePlace( new Vector3(1009, 0, 681), new Vector3(1009.253f, 0, 681.6762f) );
			MyMatrix.arGreenPointsBridge[14] = new MyMatrix.PointChangePlace( new Vector3(1010, 0, 681), new Vector3(1010, 0, 681.8439f) );
			MyMatrix.arGreenPointsBridge[15] = new MyMatrix.PointChangePlace( new Vector3(1011, 0, 681), new Vector3(1011, 0, 682.0546f) );
			MyMatrix.arGreenPointsBridge[16] = new MyMatrix.PointChangePlace( new Vector3(1012, 0, 682), new Vector3(1012, 0, 682.2637f) );
			MyMatrix.arGreenPointsBridge[17] = new MyMatrix.PointChangePlace( new Vector3(1013, 0, 683), new Vector3(1013, 0, 682.4938f) );
						
			// Second run: in entries 18 to 30 the second x is the cell x plus one, and the second
			// z climbs from 690.2675 to 692.8298. The run ends at entry 35 with a zero second
			// vector.
			MyMatrix.arGreenPointsBridge[18] = new MyMatrix.PointChangePlace( new Vector3(996, 0, 690), new Vector3(997, 0, 690.2675f) );
			MyMatrix.arGreenPointsBridge[19] = new MyMatrix.PointChangePlace( new Vector3(997, 0, 690), new Vector3(998, 0, 690.4866f) );
			MyMatrix.arGreenPointsBridge[20] = new MyMatrix.PointChangePlace( new Vector3(998, 0, 690), new Vector3(999, 0, 690.6975f) );
			MyMatrix.arGreenPointsBridge[21] = new MyMatrix.PointChangePlace( new Vector3(999, 0, 691), new Vector3(1000, 0, 690.9069f) );
			MyMatrix.arGreenPointsBridge[22] = new MyMatrix.PointChangePlace( new Vector3(1000, 0, 691), new Vector3(1001, 0, 691.1155f) );
			MyMatrix.arGreenPointsBridge[23] = new MyMatrix.PointChangePlace( new Vector3(1001, 0, 691), new Vector3(1002, 0, 691.3418f) );
			MyMatrix.arGreenPointsBridge[24] = new MyMatrix.PointChangePlace( new Vector3(1002, 0, 691), new Vector3(1003, 0, 691.5446f) );
			MyMatrix.arGreenPointsBridge[25] = new MyMatrix.PointChangePlace( new Vector3(1003, 0, 691), new Vector3(1004, 0, 691.7545f) );
			MyMatrix.arGreenPointsBridge[26] = new MyMatrix.PointChangePlace( new Vector3(1004, 0, 692), new Vector3(1005, 0, 691.9688f) );
			MyMatrix.arGreenPointsBridge[27] = new MyMatrix.PointChangePlace( new Vector3(1005, 0, 692), new Vector3(1006, 0, 692.1787f) );
			MyMatrix.arGreenPointsBridge[28] = new MyMatrix.PointChangePlace( new Vector3(1006, 0, 692), new Vector3(1007, 0, 692.3999f) );
			MyMatrix.arGreenPointsBridge[29] = new MyMatrix.PointChangePlace( new Vector3(1007, 0, 692), new Vector3(1008, 0, 692.6169f) );
			MyMatrix.arGreenPointsBridge[30] = new MyMatrix.PointChangePlace( new Vector3(1008, 0, 693), new Vector3(1009, 0, 692.8298f) );
			MyMatrix.arGreenPointsBridge[31] = new MyMatrix.PointChangePlace( new Vector3(1009, 0, 693), new Vector3(1009.253f, 0, 692.8643f) );
			MyMatrix.arGreenPointsBridge[32] = new MyMatrix.PointChangePlace( new Vector3(1010, 0, 693), new Vector3(1010, 0, 692.9166f) );
			MyMatrix.arGreenPointsBridge[33] = new MyMatrix.PointChangePlace( new Vector3(1011, 0, 692), new Vector3(1011, 0, 692.8355f) );
			MyMatrix.arGreenPointsBridge[34] = new MyMatrix.PointChangePlace( new Vector3(1011, 0, 693), new Vector3(1011, 0, 693.0325f) );
			MyMatrix.arGreenPointsBridge[35] = new MyMatrix.PointChangePlace( new Vector3(1012, 0, 693), new Vector3(0, 0, 0) );
					
			
			
		}
		
		else if ( NumLevel == 4 ) {
			
			// Level 4 writes bridge entries before green ones; the order is free because the two
			// arrays are separate. This group is a column near x 987 from z 686 to 681, with
			// second x values easing from 986.8 to 986.3.
			MyMatrix.arGreenPointsBridge[0] = new MyMatrix.PointChangePlace( new Vector3(987, 0, 686), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[1] = new MyMatrix.PointChangePlace( new Vector3(987, 0, 685), new Vector3(986.8f, 0, 685) );
			MyMatrix.arGreenPointsBridge[2] = new MyMatrix.PointChangePlace( new Vector3(987, 0, 684), new Vector3(986.7f, 0, 684) );
			MyMatrix.arGreenPointsBridge[3] = new MyMatrix.PointChangePlace( new Vector3(987, 0, 683), new Vector3(986.6f, 0, 683) );
			MyMatrix.arGreenPointsBridge[4] = new MyMatrix.PointChangePlace( new Vector3(987, 0, 682), new Vector3(986.4f, 0, 682) );
			MyMatrix.arGreenPointsBridge[5] = new MyMatrix.PointChangePlace( new Vector3(986, 0, 681), new Vector3(986.3f, 0, 681) );
			// Two further groups follow: cells from (1008, 674) to (1010, 677), then cells from
			// (1013, 691) to (1012, 689).
			MyMatrix.arGreenPointsBridge[6] = new MyMatrix.PointChangePlace( new Vector3(1008, 0, 674), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[7] = new MyMatrix.PointChangePlace( new Vector3(1008, 0, 675), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[8] = new MyMatrix.PointChangePlace( new Vector3(1009, 0, 676), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[9] = new MyMatrix.PointChangePlace( new Vector3(1010, 0, 677), new Vector3(1009.7f, 0, 677) );
			MyMatrix.arGreenPointsBridge[10] = new MyMatrix.PointChangePlace( new Vector3(1013, 0, 691), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[11] = new MyMatrix.PointChangePlace( new Vector3(1013, 0, 690), new Vector3(0, 0, 0) );
			MyMatrix.arGreenPointsBridge[12] = new MyMatrix.PointChangePlace( new Vector3(1012, 0, 689), new Vector3(0, 0, 0) );
			
			// Level 4 green points: a column at x 989 from z 669 down to 665, then two cells at
			// (979, 669) and (980, 670).
			MyMatrix.arConstGreenPoints[0] = new MyMatrix.Point( -1, new Vector3(989, 0, 669) );
			MyMatrix.arConstGreenPoints[1] = new MyMatrix.Point( -1, new Vector3(989, 0, 668) );
			MyMatrix.arConstGreenPoints[2] = new MyMatrix.Point( -1, new Vector3(989, 0, 667) );
			MyMatrix.arConstGreenPoints[3] = new MyMatrix.Point( -1, new Vector3(989, 0, 666) );
			MyMatrix.arConstGreenPoints[4] = new MyMatrix.Point( -1, new Vector3(989, 0, 665) );
			
			MyMatrix.arConstGreenPoints[5] = new MyMatrix.Point( -1, new Vector3(979, 0, 669) );
			MyMatrix.arConstGreenPoints[6] = new MyMatrix.Point( -1, new Vector3(980, 0, 670) );
		}
	}
}
