/*
 * Places waypoint markers on a ground plane, groups them into numbered routes for each location,
 * and stores the routes in text files. Start builds the template marker `uo`. Update turns left
 * clicks on layer 15 into appended or inserted points, and right clicks on markers into deletions.
 * OnGUI chooses the location and creates, saves, deletes and selects routes. The static
 * lstAllRoutes holds every route of the loaded location, and lstCurRoute holds the route being
 * edited. IndexCurRoute is that route's slot, or equals lstAllRoutes.Count for a route not yet
 * stored.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;


public class EditorPointStone : MonoBehaviour {
	RaycastHit hit;	
	
	/// <summary>
	/// Template marker that is cloned for every point; it is static, so all instances share it.
	/// </summary>
	public static GameObject uo;
	
	/// <summary>
	/// -1 means no location is chosen, and Update and most buttons do nothing useful until one is.
	/// </summary>
	public static int NumLocation = -1;
	
	GameObject point;
	Ray r;
	
	/// <summary>
	/// Exclusive upper bound on the gap between consecutive points. It is used by DistIsGood, the
	/// insert search and RouteIsGood.
	/// </summary>
	public float GoodDist = 1.1f;
	
	/// <summary>
	/// Start fills it with 0..19; only its Length is read, as the top of the location slider.
	/// </summary>
	public int[] arLocation = new int[20];

	public static List<List<GameObject>> lstAllRoutes = new List<List<GameObject>>();
	public static int IndexCurRoute = -1;
	private List<GameObject> lstCurRoute;

	private Transform transCamera;

	private float speed = 10f;
	
	private UnityEngine.Object uoText;
	
	private Vector3 pointPos;
	
	/// <summary>
	/// Height of SystemCell. Markers of the current route are lifted 0.05 above it, other markers
	/// sit at it, and Save always writes it as y.
	/// </summary>
	private float CurY;
	
	private float TimeOldClick;

	/// <summary>
	/// Origin of the left GUI panel; the arrow buttons shift x by 325.
	/// </summary>
	private float y = 350.0F;
	private float x;
	
	private bool blstCurRouteIsNull;
	private bool bAddPoint;


	/// <summary>
	/// Whether the location list is shown; the LoadLoc button toggles it.
	/// </summary>
	private bool LoadLocation;
	private int posY;
	private float vSbarValue;
	
	
	
	private float vSbarValue2;
	
	/// <summary>
	/// ClickOn sets it 0.02 s ahead. Update ignores placement until then, so the mouse release that
	/// pressed a GUI button is not also taken as a new point.
	/// </summary>
	private float NextTimeClick;
	
	
	void Start(){
		for(int i = 0; i < arLocation.Length; i++){
			arLocation[i] = i;
		}
		
		uoText = Resources.Load("temp/Tex3d");
		
		Vector3 pos = GameObject.Find("SystemCell").transform.position;
		CurY = pos.y;
		Instantiate(Resources.Load("temp/ZeroPlane"), pos, Quaternion.identity);
		
		transform.position = new Vector3(1007.763f, 10f, 709.9932f);
		
		// The template is a plane scaled to 0.05 in x and z. Its mesh collider is swapped for a
		// box collider one unit taller in y, so the flat marker has thickness for raycasts.
		uo = GameObject.CreatePrimitive(PrimitiveType.Plane);
		uo.transform.localScale = new Vector3(uo.transform.localScale.x*0.05f, uo.transform.localScale.y*0.15f, uo.transform.localScale.z*0.05f);
		
		Destroy(uo.GetComponent<MeshCollider>());
		uo.AddComponent<BoxCollider>();
		BoxCollider bc = uo.GetComponent<BoxCollider>();
		Vector3 sz = bc.size;
		sz.y++;
		bc.size = sz;
		
		transCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
	}
	
	void Update () {
		
		r = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		
		// Only colliders on layer 15 within 70 units count for placement, and only on the release
		// of the left button.
		if(Physics.Raycast(r, out hit, 70f, 1 << 15)){
			if(Input.GetMouseButtonUp(0)){
				if(NumLocation != -1){
					if(lstCurRoute != null){
						if(NextTimeClick < Time.time){
							
							// x and z snap to whole units and y is lifted just above CurY. For
							// example, a hit at (3.6, 0, -2.4) becomes (4, CurY+0.05, -2).
							pointPos = (RoundVector3(hit.point));
							pointPos.y = CurY+0.05f;	///// for!!! 
							
							// Append mode: the cell must not hold a point already and must lie
							// within GoodDist of the last point. On the unit grid with GoodDist
							// 1.1 that admits only the four orthogonal neighbours (distance 1),
							// not diagonals (about 1.41).
							if(!bAddPoint){
								if(CheckIsFree(pointPos)){
									if(DistIsGood(pointPos)){
										ClickOn();
										point = (GameObject)Instantiate(uo, pointPos, Quaternion.identity);
										point.tag = "Man";
										point.renderer.material.color = Color.green;
										lstCurRoute.Add(point);
										// The group index ties the marker to its route, and
										// DeletePlace uses it to ignore markers of other routes.
										point.AddComponent<CheckForEditorStone>().IndexMyGroup = IndexCurRoute;
										
										GameObject go = (GameObject)Instantiate(uoText, pointPos, Quaternion.identity);
										go.transform.localEulerAngles = new Vector3(50f, 50f, 0);
										go.GetComponent<TextMesh>().text = (lstCurRoute.Count-1)+"";
										go.transform.parent = point.transform;
									}
								}
							}else{
								// Insert mode: the click must land within GoodDist of some point.
								// The new point goes right after the first such point, and
								// RefreshNumbers then relabels every marker, because later indices
								// shift by one.
								int indexLastGood = -1;	/// for insert to Next Poit after Last!!!!
								
								for(int i = 0; i < lstCurRoute.Count; i++){
									if(Vector3.Distance (lstCurRoute[i].transform.position, pointPos) < GoodDist){
										indexLastGood = i;
										break;
									}
								}
								if(indexLastGood != -1){
									point = (GameObject)Instantiate(uo, pointPos, Quaternion.identity);
									point.tag = "Man";
									point.renderer.material.color = Color.green;
									lstCurRoute.Insert(indexLastGood+1, point);
									point.AddComponent<CheckForEditorStone>().IndexMyGroup = IndexCurRoute;
									
									GameObject go = (GameObject)Instantiate(uoText, pointPos, Quaternion.identity);
									go.transform.localEulerAngles = new Vector3(50f, 50f, 0);
									go.transform.parent = point.transform;
									
									RefreshNumbers();
								}else{
									Debug.Log ("Wrong distance");
								}
							}
						}
					}else{
						Debug.Log ("Please choice Route or create new route");
					}
				}else{
					Debug.Log ("Please choice location");
				}
			}
		}
		// This raycast has no layer mask, so it can hit any collider; a right click deletes only
		// objects tagged "Man".
		if(Physics.Raycast(r, out hit, 70f)){
			if(Input.GetMouseButtonUp(1)){
				if(hit.collider.tag == "Man"){
					DeletePlace(hit);
				}
			}
		}
		
		// WASD moves the camera along world x/z diagonals at speed units per second, scaled by
		// deltaTime so the rate is frame independent.
		if(Input.GetKey(KeyCode.D)){
			transCamera.position = new Vector3(transCamera.position.x+(speed*Time.deltaTime), transCamera.position.y, transCamera.position.z-(speed*Time.deltaTime));
		}
		if(Input.GetKey(KeyCode.A)){
			transCamera.position = new Vector3(transCamera.position.x-(speed*Time.deltaTime), transCamera.position.y, transCamera.position.z+(speed*Time.deltaTime));
		}
		if(Input.GetKey(KeyCode.W)){
			transCamera.position = new Vector3(transCamera.position.x-(-speed*Time.deltaTime), transCamera.position.y, transCamera.position.z+(speed*Time.deltaTime));
		}
		if(Input.GetKey(KeyCode.S)){
			transCamera.position = new Vector3(transCamera.position.x-(speed*Time.deltaTime), transCamera.position.y, transCamera.position.z+(-speed*Time.deltaTime));
		}
	}
	
	/// <summary>
	/// Assumes the label is child 0 of each marker, as the placement and load code attach it.
	/// </summary>
	private void RefreshNumbers(){
		for(int i = 0; i < lstCurRoute.Count; i++){
			lstCurRoute[i].transform.GetChild(0).GetComponent<TextMesh>().text = i+"";
		}
	}
	
	/// <summary>
	/// Compares only with the last point, so appending always extends the tail; an empty route
	/// accepts any first point.
	/// </summary>
	private bool DistIsGood(Vector3 pointPos){
		if(lstCurRoute.Count == 0){			/// first point
			return true;
		}
		
		if(Vector3.Distance(lstCurRoute[lstCurRoute.Count-1].transform.position, pointPos) < GoodDist){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Compares whole positions. This works because points are grid snapped and current-route
	/// markers all share the same lifted y.
	/// </summary>
	private bool CheckIsFree(Vector3 pointPos){
		
		if(lstCurRoute.Count == 0){		// there isn't Point in list
			return true;
		}
		
		for(int i = 0; i < lstCurRoute.Count; i++){
			if(pointPos == lstCurRoute[i].transform.position){
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Rounds with Math.Round's default ties-to-even (2.5 gives 2, 3.5 gives 4). It returns y = 0,
	/// which callers overwrite.
	/// </summary>
	private Vector3 RoundVector3(Vector3 CheckPos){
		double x = Math.Round(CheckPos.x, 0);
		double z = Math.Round(CheckPos.z, 0);
		
		return new Vector3((float)x, 0, (float)z);
		
	}

	void OnGUI() { 
		// ------------------------------------------------- GO LEFT RIGHT
		if(GUI.Button(new Rect(x+10.0F  , y-10, 30, 20), "<-") && x > 10){ x -= 325;}
		// x starts at 0. "->" moves it only while x < 140 (0 to 325) and "<-" only while x > 10
		// (325 to 0), so the panel has two positions.
		if(GUI.Button(new Rect(x+10.0F+30, y-10, 30, 20), "->") && x < 140){ x += 325;}
		
		if(lstCurRoute == null){
			blstCurRouteIsNull = true;
		}else{
			blstCurRouteIsNull = false;
		}
		GUI.Label (new Rect(200, 10, 500, 20), "Index " + IndexCurRoute + " lstCurRouteIsNull " + blstCurRouteIsNull);
		
		
		
		// -------------------------------------------------GUI SELECT LOCATION OF GROUND 1,2,3
		if(GUI.Button(new Rect(x+10.0F, y+10, 150, 30), "LoadLoc")){
			if(!LoadLocation){
				LoadLocation = true;
			}else{
				LoadLocation = false;
			}
		}
		if(LoadLocation){
			// The list shows ten locations starting at the slider's whole value; for example, 5.3
			// lists Loc 5 to Loc 14.
			vSbarValue2 = GUI.VerticalSlider(new Rect(x+10.0F+150, y+10, 20, 200), vSbarValue2, 0.0F, arLocation.Length);
			
			posY = (int)y+10;
			
			for(int i = (int)vSbarValue2; i < (int)vSbarValue2+10; i++){	// vSbarVlue -position
				// Picking a location wipes every marker, then rebuilds the routes from that
				// location's file.
				if(GUI.Button(new Rect(x+10+150+20, posY, 70, 20), "Loc "+i)){
					ClickOn();
					NumLocation = i;
					ClearPlane();
					LoadFromFile();
					LoadLocation = false;
				}
				posY += 20;
			}
		}

		if(NumLocation != -1){
			if(GUI.Button(new Rect(x+10.0F, y+40, 150, 30), "NewRoute")){
				ClickOn();
				NewRoute();
			}
				
			if(GUI.Button(new Rect(x+10.0F, y+70, 150, 30), "Save")){
				ClickOn();
				Save();
			}
				
			if(GUI.Button(new Rect(x+10.0F, y+100, 150, 30), "DelRoute")){
				ClickOn();

				if(lstCurRoute != null && IndexCurRoute != -1){
					// The route is removed, then saved and reloaded so marker group indices match
					// the new order. A new route not yet stored is only dropped.
					if(IndexCurRoute < lstAllRoutes.Count)
						lstAllRoutes.RemoveAt(IndexCurRoute);
					IndexCurRoute = -1;
					// Emptying the list makes Save skip it, since Save stores the current route
					// only when it has points.
					lstCurRoute.Clear();
					Save();
					ClearPlane();
					LoadFromFile();
				}
			}
			
			// Insert mode turns on only when the current route has at least two points, and its
			// button shows red while active.
			if(!bAddPoint){
				if(GUI.Button(new Rect(x+10.0F, y+130, 150, 30), "InsertPoint")){
					ClickOn();
						InsertPoint();
				}
			}else{
				GUI.color = Color.red;
				if(GUI.Button(new Rect(x+10.0F, y+130, 150, 30), "EndAddPoint")){
					ClickOn();
					bAddPoint = false;
				}
				GUI.color = Color.white;
			}
		}
		// ------------------------------------------------- SelectRoutes
		if(NumLocation != -1 && lstAllRoutes.Count > 0){
			// The route selector sits at seven eighths of the screen width and lists up to ten
			// indices from the slider value, skipping any past the last route.
			vSbarValue = GUI.VerticalSlider(new Rect((Screen.width-Screen.width/8),65, 20, 200), vSbarValue, 0.0F, lstAllRoutes.Count);
			
			posY = 65;
			
			for(int i = (int)vSbarValue; i < (int)vSbarValue+10; i++){	// vSbarVlue -position
				if(i < lstAllRoutes.Count){
					if(GUI.Button(new Rect(Screen.width-Screen.width/8+20, posY, 40, 20), i+"")){
						ClickOn();
						CreateCurRoute(i);
					}
					posY += 20;
				}
			}
		}
		
	}

	private void InsertPoint() {
		if(lstCurRoute != null){
			if(lstCurRoute.Count > 1){
				bAddPoint = true;
			}
		}
		
	}

	/// <summary>
	/// The route left behind drops to CurY and turns red, while the chosen one turns green and
	/// rises.
	/// </summary>
	private void CreateCurRoute(int ind){
		ChangeColor(Color.red);
		// A new route with points is kept at the end of the list, as NewRoute keeps it.
		if(lstCurRoute != null && lstCurRoute.Count > 0 && IndexCurRoute == lstAllRoutes.Count){
			lstAllRoutes.Add(lstCurRoute);
		}
		lstCurRoute = new List<GameObject>();
		// The current route becomes the stored list itself, so later edits change
		// lstAllRoutes[ind] directly.
		lstCurRoute = lstAllRoutes[ind];
		for(int i = 0; i < lstCurRoute.Count; i++){
			lstCurRoute[i].renderer.material.color = Color.green;
			Vector3 p = lstCurRoute[i].transform.position;
			p.y = CurY+0.05f;
			lstCurRoute[i].transform.position = p;
		}
		IndexCurRoute = ind;
	}

	/// <summary>
	/// Destroys every object tagged "Man" in the scene and drops all route lists. LoadFromFile,
	/// which callers run next, resets IndexCurRoute.
	/// </summary>
	private void ClearPlane(){
		GameObject[] arMans = GameObject.FindGameObjectsWithTag("Man");
		
		for(int i = 0; i < arMans.Length; i++){
			Destroy(arMans[i]);
		}
		
		lstCurRoute = null;		//// Clear
		lstAllRoutes.Clear();
	}
	
	/// <summary>
	/// A current route with points replaces its slot through insert-then-remove, or is appended
	/// when its index equals Count. It is then saved and dimmed. For example, with three routes and
	/// route 1 edited, slot 1 is replaced and the new route gets index 3.
	/// </summary>
	private void NewRoute(){
		if(lstCurRoute != null){
			if(lstCurRoute.Count > 0){
				if(IndexCurRoute < lstAllRoutes.Count){
					lstAllRoutes.Insert(IndexCurRoute, lstCurRoute);
					lstAllRoutes.RemoveAt(IndexCurRoute+1);
				}else{
					lstAllRoutes.Add(lstCurRoute);
				}
				
				Save();
				ChangeColor(Color.red);
			}
		}
		IndexCurRoute = lstAllRoutes.Count;
		lstCurRoute = new List<GameObject>();			//// New Route!!! !!!
		
	}
	
		private void ClickOn(){
		NextTimeClick = Time.time +0.02f;
	}

	/// <summary>
	/// Besides recolouring, it lowers the markers back to CurY.
	/// </summary>
	private void ChangeColor(Color CurColor){
		//changeColor olnly ours cubes
		if(lstCurRoute != null){
			for(int i = 0; i < lstCurRoute.Count; i++){
				lstCurRoute[i].renderer.material.color = CurColor;
				Vector3 p = lstCurRoute[i].transform.position;
				p.y = CurY;	/////// FOR START
				lstCurRoute[i].transform.position = p;
			}
		}
	}
	
	private void LoadFromFile(){		
		lstAllRoutes.Clear();	
		lstCurRoute = null;
		IndexCurRoute = -1;
		
		List <List <Vector3>> lstFileRoutes = new List<List<Vector3>>();

		try{

			// File format: groups of "x y z", with "n" after each route's last point. Parse
			// failures or a missing file are only logged. The file that Save writes is read, not
			// the loaded resource, which keeps its first text.
			string str = File.ReadAllText("Assets/Resources/WayPoints/WayPoints" + NumLocation + ".txt");
			// Splitting on spaces and line breaks leaves empty tokens at the end. The loop stops
			// once fewer than four tokens remain, so the trailing separators after the last "n"
			// are never parsed as numbers.
			string[] ar = str.Split(new char[] {' ', '\r', '\n'});

			lstFileRoutes.Add(new List<Vector3>());
			
			for(int i = 0; i+3 < ar.Length; i += 3){
				
				float x = (float)Convert.ToDouble(ar[i]);
				float y = (float)Convert.ToDouble(ar[i+1]);
				float z = (float)Convert.ToDouble(ar[i+2]);
				
				lstFileRoutes[lstFileRoutes.Count-1].Add(new Vector3(x, y, z));
				
				// "n" closes the route, and i++ steps over that token so the next triple starts
				// after it. For "1 h 2 n ", the triple is read at index 0 and the next read would
				// start at index 4.
				if(ar[i+3] == "n"){
					lstFileRoutes.Add(new List<Vector3>());
					i++;
				}
			}
			
			// Drops the empty route opened after the final "n".
			lstFileRoutes.RemoveAt(lstFileRoutes.Count-1);
			
			for(int i = 0; i < lstFileRoutes.Count; i++){
				
				lstAllRoutes.Add(new List<GameObject>());
				
				for(int j = 0; j < lstFileRoutes[i].Count; j++){
					
					GameObject point = (GameObject)Instantiate(uo, lstFileRoutes[i][j], Quaternion.identity);
					
					lstAllRoutes[i].Add(point);
					point.tag = "Man";
					// Group indices follow file order, which matches the lstAllRoutes positions.
					point.AddComponent<CheckForEditorStone>().IndexMyGroup = (i);
					point.renderer.material.color = Color.red;
					GameObject go = (GameObject)Instantiate(uoText, lstFileRoutes[i][j], Quaternion.identity);
					go.transform.localEulerAngles = new Vector3(50f, 50f, 0);
					go.GetComponent<TextMesh>().text = j+"";
					go.transform.parent = point.transform;
				}
			}
		}catch{
			Debug.Log ("NotSearch save Location "+ NumLocation);
		}
	
	}
	
	public void Save(){
		// FileMode.Create truncates any existing file, so every save rewrites all routes.
		FileStream fs = new FileStream("Assets/Resources/WayPoints/WayPoints" + NumLocation +".txt", FileMode.Create);
		
		StreamWriter w = new StreamWriter(fs);

		string sx = null;
		float x;
		float y = 0;
		float z;

		// The current route is placed into its slot first, by the same rule as NewRoute.
		if(lstCurRoute != null && lstCurRoute.Count > 0) {
			if(IndexCurRoute < lstAllRoutes.Count){
				lstAllRoutes.Insert(IndexCurRoute, lstCurRoute);
				lstAllRoutes.RemoveAt(IndexCurRoute+1);
			}else{
				lstAllRoutes.Add(lstCurRoute);
			}
		}

		sx = "";
		string s2 = "";
		for(int i = 0; i < lstAllRoutes.Count; i++){
			// Routes with no point or a gap of GoodDist or more are skipped but stay in memory.
			if(!RouteIsGood(lstAllRoutes[i])){
				s2 += " NotSave Route " + i;
				continue;
			}
			
			
			for(int j = 0; j < lstAllRoutes[i].Count; j++){
				x = lstAllRoutes[i][j].transform.position.x;
				y = CurY;	/////// FOR SAVE IN START
				z = lstAllRoutes[i][j].transform.position.z;
				// A two-point route is written as "4 h 2 5 h 2 n ", with h = CurY.
				sx += x + " " + y + " " + z + " ";
				if(j == lstAllRoutes[i].Count-1){
					sx += "n ";
				}
			}
		}
		w.WriteLine (sx);
		w.Close();
		fs.Close();

		if(s2 == string.Empty ) Debug.Log ("Save is good");
		else Debug.Log (s2);
		
	}

	private bool RouteIsGood(List<GameObject> list) {
		
		// An empty route is not saved; each point must be within GoodDist of the one before.
		if(list.Count == 0){
			return false;
		}
		Vector3 temp = list[0].transform.position;

		// For example, (0,0),(1,0),(1,1) passes, while (0,0),(2,0) fails because 2 ≥ 1.1.
		for(int i = 1; i < list.Count; i++){
			if(Vector3.Distance(temp, list[i].transform.position) < GoodDist){
				temp = list[i].transform.position;
			}else{
				return false;
			}
		}
		return true;
	}


	/// <summary>
	/// Only markers of the current route can be removed. The list entry is found by matching x and
	/// z with the hit object, and the remaining labels are renumbered.
	/// </summary>
	internal void DeletePlace(RaycastHit hit){
		int ind = hit.collider.GetComponent<CheckForEditorStone>().IndexMyGroup;
		float x = hit.collider.transform.position.x;
		float z = hit.collider.transform.position.z;
		if(ind == IndexCurRoute){
			for(int i = 0; i < lstCurRoute.Count; i++){
				if(lstCurRoute[i].transform.position.x == x){
					if(lstCurRoute[i].transform.position.z == z){
						lstCurRoute.Remove(lstCurRoute[i]);
						Destroy(hit.collider.gameObject);
						RefreshNumbers();
						break;
					}
				}
			}
		}
	}
}
