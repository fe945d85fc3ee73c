/*
 * Drives a level map. StartInit must run first, because it registers the static instance that Show
 * reads and caches the array lengths. Showing the map resets the clouds when the player name has
 * changed, sets clouds to their final position for levels before the current one, shows four
 * points per level, and enables the camera and child objects. While the map is shown, Update turns
 * clicks into a level number and opens the newest cloud. It then reveals one more point each
 * second, up to four per highest finished level.
 */
using UnityEngine;

public class msMap : MonoBehaviour{
//-------------------------------	
private bool bActivMap  = false;
private static msMap use = null;
private bool startUpdate = false;
private Ray  r;
private RaycastHit  hit;	
private string _name = string.Empty;
//-------------------------------
private int NumLevel = 1;
private int countClouds;
private int countPoints;
private int countChild;
private string curPlayerName = string.Empty;
//-------------------------------
private bool NeedOpenLevel = false;
private int  MaxOpenLevel = 1;
private int  curIndexOpenLevel;	
//-------------------------------
[SerializeField][HideInInspector]
private GameObject[] 	  	curObjAr;
[HideInInspector]
public 	   Camera   		mapCamera;
//-------------------------------
[HideInInspector][SerializeField]
private msCloud[]     		arClouds;
[SerializeField][HideInInspector]
private Renderer[]			 arRenPoints;
[SerializeField][HideInInspector]
private Transform[] 		 trPoints;

private Vector3 vecNormScalePoint = new Vector3(0.55f,0.1f,0.55f);
private Vector3 vecLittleScalePoint = new Vector3(0.35f,0.1f,0.35f);
private float   TimeAddNextPoint = -1;
private bool    bNeedAddScale = false;
private Vector3 tempVec;
private int     NumPoint;
//================FUNC_MONO=====================	
public void StartInit(){	
	use = this;
	countClouds = arClouds.Length;
	countPoints = arRenPoints.Length;
	countChild = curObjAr.Length;
}

public static bool Show {
	set{
      if(value){
		use.ActivatedMap();  
	  }else{
		use.DeActivatedMap();    
	  }	
	}
	
	get{
	  return use.bActivMap;	
	}
}
	
private void ActivatedMap(){
  if(!bActivMap){
	bActivMap  = true;
	startUpdate = false;
	if(!curPlayerName.Equals(Player.Name)){
	   curPlayerName = Player.Name; 
		// Index 0 is skipped here and in LoadArClouds, so the first cloud is never reset or moved.
		for(int i = 1; i < countClouds;i++){
			arClouds[i].Reset = true;
		}
	}
	
	ControlWindow.MapGUIBackGroundEnable = true;
	
	NumLevel       = Player.lastLocationInputGame;//считываем уровень, с которого заходил в игру
	MaxOpenLevel   = Player.lastLocationGameFinish;//считываем максимально пройденый уровень

	// If the cloud of the highest finished level already reports InOutPos, the map starts at that
	// level, and NeedOpenLevel becomes false.
	if(MaxOpenLevel>1 && MaxOpenLevel<=countClouds && arClouds[MaxOpenLevel-1].InOutPos){
		NumLevel = MaxOpenLevel;
	}
	NeedOpenLevel  = (NumLevel<MaxOpenLevel);//н-до ли открыть карту ?
	if(NeedOpenLevel){
		SoundManager.PlayGUI = msTrack.MapCloudOut;
	}
	
	LoadArClouds();
	SeePoints();
	
	stateCurObj = true;
	mapCamera.enabled = true;		
	startUpdate = true;
  }
}

private void DeActivatedMap(){
  if(bActivMap){
	mapCamera.enabled = false;
	bActivMap  = false;
	stateCurObj = false;			 
	ControlWindow.MapGUIBackGroundEnable = false;
  }
}

private void LoadArClouds(){
	//-----1--------
	for(int i = 1; i < countClouds;i++){
		// The loop returns at the first index not below NumLevel; for NumLevel 3, clouds 1 and 2
		// move.
		if(i<NumLevel)arClouds[i].SetFinPos(false);
		else return;
	}	
}

private void Update(){

if(startUpdate){
//--------EventMouse-------------	
 if(Input.GetMouseButtonUp(0)){
		r = mapCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
			// Only layer 23 is tested; subtracting 48 turns the fourth character of the collider
			// name into a digit, so '5' gives level 5.
			if(Physics.Raycast(r,out hit, 100,1<<23)){
				_name = hit.collider.name;
				ControlLevel.InputLocationFromMap = _name[3]-48;
	        }				
  }

	if(NeedOpenLevel){OpenLevel();}	
	AddSeePoint();
   }
}

private void OpenLevel(){
	curIndexOpenLevel = MaxOpenLevel-1;
	// Runs every frame until this cloud reports InOutPos false, then moves it and schedules the
	// first new point one second later.
	if(NeedOpenLevel && curIndexOpenLevel>-1){
		if(arClouds[curIndexOpenLevel]!=null){
		   if(!arClouds[curIndexOpenLevel].InOutPos){ 
			NeedOpenLevel = false;
			arClouds[curIndexOpenLevel].SetFinPos(true);
			TimeAddNextPoint = Time.time+1;
		   }
		}
	}
}

private void AddSeePoint(){
	if(TimeAddNextPoint!=-1 && TimeAddNextPoint<Time.time)
	if(arRenPoints!=null){
		// Four points per level: with MaxOpenLevel 3, revealing stops once NumPoint reaches 12.
		if(MaxOpenLevel*4==NumPoint){
			TimeAddNextPoint = -1;
		}else{
			bNeedAddScale = true;
			arRenPoints[NumPoint].enabled = true;
			trPoints[NumPoint].localScale = vecLittleScalePoint;
			NumPoint++;
			TimeAddNextPoint = Time.time+1;	
		}
	}	
	// Every frame, enabled points below normal size grow by 0.7 per second in x and z; the flag
	// stays set while any point still grows.
	if(bNeedAddScale){
		bNeedAddScale = false;
		for(int i = 0; i<countPoints; i++){
			if(arRenPoints[i].enabled){
				if(trPoints[i].localScale.x<vecNormScalePoint.x){
				tempVec = trPoints[i].localScale;
				float tempS = 0.7f*Time.deltaTime;
				tempVec.x+=tempS;
				tempVec.z+=tempS;
				trPoints[i].localScale = tempVec;	
				bNeedAddScale = true;
				}
			}
		}
	}
}

private void SeePoints(){
	// NumLevel 2 shows points 0 to 7, and AddSeePoint continues from index 8.
	NumPoint = NumLevel*4;
	for(int i=0; i<countPoints; i++){
		arRenPoints[i].enabled = (i<NumPoint) ? true : false; 
	}
}

private bool stateCurObj{	
	set{
	for(int i=0; i<countChild; i++){
		// Only a setter exists; it toggles every cached child object together.
		curObjAr[i].active = value;
	   }		
	}
}

}
