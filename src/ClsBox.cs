/*
 * Keeps an 8-by-8 match-three board as a static array of 64 cells. Each cell holds a tile group
 * and the scene object on it, and the class runs matching, clearing, falling, scrolling and bonus
 * effects over that array. Cells are numbered row by row (index = row*8 + column), and higher
 * indices lie lower on the board. When the last moving tile arrives, MinusOneBoxInFly calls
 * SearchCombination, which gathers lines, buckets them by length and hands them to KillBoxes. A
 * settled board with no line goes to AllBoxesUpOrHint, which either scrolls the board two rows or
 * looks for a hint. Nearly all state is static and shared, so every method works on the one global
 * board.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The numeric ranges carry meaning across the class. Values below 10 are matchable tiles, and
/// random draws give 0 to iCountBoxGroups-1. Values 10 and 11 are ore tiles, tested through the
/// 10–19 range. Values 20–29 are bonuses. BoxZero is -1, so the enum default 0 is BoxOne, not
/// BoxZero.
/// </summary>
public enum eGroupBoxes{ 
					BoxZero   		    =-1,
                    BoxOne,
					BoxTwo,
					BoxTree,
					BoxFour,
					BoxFive,                    
					BoxSix,
                    BoxSeven,
                    BoxHint,

					BoxGoldOre          = 10,
					BoxIronOre          = 11,

					BoxBonus20_Dynamite = 20,
					BoxBonus21_Bore     = 21,
					BoxBonus22_Rocket   = 22,
					BoxBonus23_Water    = 23,
					BoxBonus24_LightingPick = 24,
					BoxBonus27_Shovel   = 27

}

public class ClsBox  {
	
	/// <summary>
	/// Group of the tile in this cell as read by the line searches. ChangeValues, BoxGoDown and
	/// AllBoxesUpOrHint keep it in step with scrBox.MyGroup, but TimeGoUp reads the tile's own copy
	/// instead.
	/// </summary>
	public eGroupBoxes MyGroup;
	/// <summary>
	/// World position of the cell, set once in the constructor; tiles move between cells, but no
	/// code here changes a cell's position.
	/// </summary>
	public Vector3 myPos;
	/// <summary>
	/// Tile object currently in the cell, or null for an empty cell; most scans skip null cells.
	/// </summary>
	public ScrBox scrBox;
	
	//===============================================
	
	public static int CountCompleteMatch = 0;
	
	public static bool bTimeEnd=false;
	public static bool GoldEnter =false;
	public static bool IronEnter =false;
	public static Vector3 vecStartPosTop;
	public static int CountGoldOre	=	0;
	public static int CountIronOre	=	0;
	
	public static GameObject DeepDive;
	public static ScrCamera scrCamera;
	public static ScrBox scrCurBoxForChangeScale;
	public static ScrBox scrCurBox;
	public static GameObject goGui = null;
	public static GameObject goArrowForBox = null;
	public static GameObject goMouseForBonus = null;
	public static GameObject goFX_BackGround = null;
	
	public static int CountHelpArrowForBoxes=0;
	public static int CountHelpMouseForBonuses=0;
	public static int CountMatchForHelpWindow = 0;
	
	
	//--------Load Prefab Recource--------------
    
    public static Object uoPodklForBox,uoBox;
    
    public static Object uoRes;
    public static Object uoRocket;   
    public static Object uoBore;
    public static Object uoShovel;
    public static Object uoLightingPick;
    public static Object uoFX_LightingBolt;
    public static Object uoNumber, uoGui;
    public static Object  uoFX_Fuse, uoFX_ExplosionDynamite,
                          uoFX_BlockFall,uoFX_Explosion1cell,uoFX_GroundCut,  uoFX_BackShock,
                          uoFX_LHammer;
    //--------------------------------------------
	
	public static Material[] arMaterials  = new Material[50];
    /// <summary>
    /// Spacing between cell centres on x and z. CreateClsBox, the scroll in AllBoxesUpOrHint and
    /// the spawn rows all step by it.
    /// </summary>
    public static float SizeBox = 7.5F;
    /// <summary>
    /// Board cells in row-major order, eight per row. Index ±8 is the cell below or above. Index ±1
    /// is a horizontal neighbour only when the index % 8 tests allow it. Index 0 sits at x -22.5, z
    /// 27.
    /// </summary>
    public static ClsBox[] arClsBoxes = new ClsBox[64];
	
    public static int Score = 0;
    
    
    public static int DistanceToDown=0;
    
    public static int CountDeadBoxes = 0;
    /// <summary>
    /// Number of tiles still moving; MinusOneBoxInFly decrements it and starts the next scan when
    /// it reaches zero.
    /// </summary>
    public static int iCountBoxesInFly = 0;
    /// <summary>
    /// Exclusive upper bound for random tile groups, so 6 gives groups 0 to 5.
    /// </summary>
    public static int iCountBoxGroups = 6;
    /// <summary>
    /// Number of upper tile rows; OnShovel starts its ore search at this value times 8, so 4 gives
    /// index 32.
    /// </summary>
    public static int iCountSampleLayer =4;    
    /// <summary>
    /// Results of the latest line search, shared by ReVerseBoxes and SearchCombination and replaced
    /// on each call.
    /// </summary>
    static List<List<ClsBox>> lstAllClsGorizontBoxes = new List<List<ClsBox>>();
    static List<List<ClsBox>> lstAllClsVerticalBoxes = new List<List<ClsBox>>();
    
    /// <summary>
    /// Lines sorted by length for KillBoxes; SearchCombination clears them before each search.
    /// </summary>
    static List<List<ClsBox>> lstThree = new List<List<ClsBox>>();
    static List<List<ClsBox>> lstFour = new List<List<ClsBox>>();
    static List<List<ClsBox>> lstFive = new List<List<ClsBox>>();
    static List<List<ClsBox>> lstSixAndMore = new List<List<ClsBox>>();
    
    static List<ClsBox> lstBuf = new List<ClsBox>();
    
    /// <summary>
    /// Tiles to take one hit in KillBoxes. A tile that is also a fury target is removed from this
    /// list and takes only the fury hit.
    /// </summary>
    static List<ScrBox> lstScrNeedKillBoxes = new List<ScrBox>();
    static List<ScrBox> lstFuryScrBoxes = new List<ScrBox>();
    
    //------------------------------------------
    
    public static float SpCoef = 1.3F;
    public static int SpeedDown = 70;
	public static float SpeedLeftRight = 8.0F;
	public static int SpeedUp = 20;
	
    /// <summary>
    /// Fury starts once CountFuryPoint passes this value; each match adds its tile count.
    /// </summary>
    public static float CountPointForStartFury = 50;
	public static float CountFuryPoint=0;
    public static bool bFuryOn =  false;	
    /// <summary>
    /// Set to 15 seconds after StartFury.
    /// </summary>
    public static float TimeEndFury;
	
	/// <summary>
	/// True while the two-row scroll from AllBoxesUpOrHint is in progress; MinusOneBoxInFly clears
	/// it and stops the camera run when every tile has landed.
	/// </summary>
	public static bool bBoxesWalkToUp = false;
	/// <summary>
	/// Upper limit for WaterCount; AddWater clamps to it.
	/// </summary>
	public static float StartWaterCount = 100;
	public static float WaterCount = -1;
    public static ScrLightingPick scrLightingPick;
	public static Vector3 vecPointForResources;
	/// <summary>
	/// Each new cell registers itself in arClsBoxes at the given index, so cells are reached only
	/// through that array.
	/// </summary>
	private ClsBox(Vector3 _myPos, int _NumNextBox){
        
		myPos = _myPos;
		arClsBoxes[_NumNextBox] = this;		
	}
    /// <summary>
    /// True while BoxGoDown treats the cell as empty; it starts true and is cleared when a tile is
    /// assigned.
    /// </summary>
    public bool bNeedNewBox = true;
    /// <summary>
    /// Groups of the two cells to the left and of the cells at +8 and +16 from the latest sample
    /// draw. These are static, so when a bounds test below fails, the values stored by an earlier
    /// call remain.
    /// </summary>
    static eGroupBoxes GroupOneLeftBox = eGroupBoxes.BoxZero,
                      GroupTwoLeftBox = eGroupBoxes.BoxZero,
                      GroupOneUpBox   = eGroupBoxes.BoxZero,
                      GroupTwoUpBox   = eGroupBoxes.BoxZero;
	/// <summary>
	/// Draws a group for cell _NumNextBox. For tile cells it rerolls, up to 150 times, any group
	/// that would form three with the two cells to the left or with the cells at +8 and +16. It
	/// then swaps the result for a bonus (20 to 24) with a 2% chance. Other cells get ore 10 or 11
	/// with equal odds.
	/// </summary>
	public static eGroupBoxes GetNextGroupBox(bool bNeedSampleBox, int _NumNextBox){
		
        eGroupBoxes NextGroupBox;
        if(bNeedSampleBox){            
            //=============Get next sample box==========
            if (_NumNextBox % 8 > 1)
            {
                GroupOneLeftBox = arClsBoxes[_NumNextBox - 1].MyGroup;
                GroupTwoLeftBox = arClsBoxes[_NumNextBox - 2].MyGroup;
            }
            // Below index 48, the cells at +8 and +16 are both on the board (47 + 16 = 63).
            if (_NumNextBox < 48)
            {
                GroupOneUpBox = arClsBoxes[_NumNextBox + 8].MyGroup;
                GroupTwoUpBox = arClsBoxes[_NumNextBox + 16].MyGroup;
            }
          
            // The integer Random.Range excludes its maximum, so this yields 0 to
            // iCountBoxGroups-1.
            NextGroupBox  = (eGroupBoxes)Random.Range(0, iCountBoxGroups);             
            int CountIter = 0;
            while ((NextGroupBox == GroupOneLeftBox && NextGroupBox == GroupTwoLeftBox) ||
                   (NextGroupBox == GroupOneUpBox && NextGroupBox == GroupTwoUpBox))
            {
                CountIter++;
                // After 150 draws the last draw is kept, even if it forms a line.
                if (CountIter > 150) { Debug.LogError("CountIter > 150 break"); break; }
                NextGroupBox = (eGroupBoxes)Random.Range(0, iCountBoxGroups);                
            }
            
            // Range(1, 101) yields 1 to 100, and only 1 and 2 pass, giving a 2% bonus chance.
            if (Random.Range(1, 101) < 3)
            {
                // The upper bound BoxBonus24_LightingPick + 1 is exclusive, so this draws 20 to
                // 24; BoxBonus27_Shovel is never drawn here.
                NextGroupBox = (eGroupBoxes)Random.Range((int)(eGroupBoxes.BoxBonus20_Dynamite), (int)(eGroupBoxes.BoxBonus24_LightingPick + 1));
            }
            
        }else{            
            //=============Get next NOT sample box==========
            NextGroupBox = (eGroupBoxes)Random.Range((int)(eGroupBoxes.BoxGoldOre), (int)(eGroupBoxes.BoxIronOre+1));            
        }		
		return NextGroupBox;
    }
    /// <summary>
    /// Builds Length cells per row for Weight rows, numbering them in creation order; 8 by 8 fills
    /// all 64 slots. Columns start at x -22.5 and step right. Rows start at z 27 and step down, so
    /// the eighth row lies at z 27 - 7*7.5 = -25.5.
    /// </summary>
    public static void CreateClsBox(int Length, int Weight)
    {
        // Starts at -1 because it is incremented before each use, so the first cell gets 0.
        int numBox = -1;
        Vector3 StartPosLayer = new Vector3(-22.5F, 0, 27F);
        Vector3 BoxPos = Vector3.zero;
		
        for (int i = 0; i < Weight; i++)
        {
            BoxPos = StartPosLayer;
            for(int j=0; j < Length; j++){
                numBox++;
                new ClsBox(BoxPos, numBox);
                BoxPos.x += SizeBox;				
            }
			
            StartPosLayer.z -= SizeBox;
        }
    }

    /// <summary>
    /// Cell positions of the two tiles, captured before the swap.
    /// </summary>
    static Vector3 Pos1, Pos2;
	/// <summary>
	/// Swaps two tiles in the data, then decides whether to keep the swap. With bNeedNewTable (the
	/// NeedNewTable shuffle), the swap is always kept. Otherwise it stands only if some line now
	/// contains one of the two tiles. If lines exist but none touch them, or there are no lines,
	/// the swap is undone and ChangePlaceBoxes is called with false flags.
	/// </summary>
	public static void ReVerseBoxes(ScrBox FirstScrBox, ScrBox SecondScrBox, bool bNeedNewTable){
		// Read before ChangeValues. Afterwards, FirstScrBox.MyNum already names the second cell,
		// so the two positions would come back reversed.
		Pos1 = arClsBoxes[FirstScrBox.MyNum].myPos;
		Pos2 = arClsBoxes[SecondScrBox.MyNum].myPos;
		
		ChangeValues(FirstScrBox, SecondScrBox);
		
		if(bNeedNewTable){
			FirstScrBox.ChangePlaceBoxes(Pos2, true, true);
			SecondScrBox.ChangePlaceBoxes(Pos1, true, bNeedNewTable);
			return;
		}
		
		//Check match 3, 4, 5
		lstAllClsGorizontBoxes = GetGorizontLines();
		lstAllClsVerticalBoxes = GetVerticalLines();
		if(lstAllClsGorizontBoxes.Count>0 || lstAllClsVerticalBoxes.Count>0){ 
			
			//OK
			int iLength = lstAllClsGorizontBoxes.Count;
			bool bNeedRevers = false;
			// The inner break leaves only the current line; the outer loop goes on through the
			// remaining lines, which does not change the result.
			for(int i=0; i<iLength; i++){				
				for(int j=0; j<lstAllClsGorizontBoxes[i].Count; j++){
					if(lstAllClsGorizontBoxes[i][j].scrBox==FirstScrBox ||
					   lstAllClsGorizontBoxes[i][j].scrBox==SecondScrBox){
						bNeedRevers = true;
						break;
					}
				}
			}
			if(!bNeedRevers){
				iLength = lstAllClsVerticalBoxes.Count;
				for(int i=0; i<iLength; i++){					
					for(int j=0; j<lstAllClsVerticalBoxes[i].Count; j++){
						if(lstAllClsVerticalBoxes[i][j].scrBox==FirstScrBox ||
						   lstAllClsVerticalBoxes[i][j].scrBox==SecondScrBox){
							bNeedRevers = true;
							break;
						}	
					}
				}
			
			}
			if(bNeedRevers){
				FirstScrBox.ChangePlaceBoxes(Pos2, true, bNeedNewTable);
				SecondScrBox.ChangePlaceBoxes(Pos1, true, bNeedNewTable);
				
			}else{	
				//Not OK, Go back				
				ChangeValues(SecondScrBox, FirstScrBox);
				FirstScrBox.ChangePlaceBoxes(Pos2, false, false);
				SecondScrBox.ChangePlaceBoxes(Pos1, false, false);
			}
			// Runs whether the swap was kept or undone, provided any line exists on the board.
			Teacher();
			
		}else{			
			//Not OK, Go back			
			ChangeValues(SecondScrBox, FirstScrBox);
			FirstScrBox.ChangePlaceBoxes(Pos2, false, false);
			SecondScrBox.ChangePlaceBoxes(Pos1, false, false);			
		}
		
	}

    /// <summary>
    /// Counts down the arrow tutorial and stores the counter in persisted preferences, then
    /// destroys the arrow and bonus-mouse objects if present. A decrement that lands on 0 moves on
    /// to -1, so 1 becomes -1 and the stored value is never 0.
    /// </summary>
    static void Teacher()
    {
        if (goArrowForBox != null)
        {
            CountHelpArrowForBoxes--;
            if (CountHelpArrowForBoxes == 0) { CountHelpArrowForBoxes--; }
            PreviewLabs.PlayerPrefs.SetInt("CountHelpArrowForBoxes", CountHelpArrowForBoxes);
            ScrMainBox.DestrGo(goArrowForBox);
        }
        if (goMouseForBonus != null)
        {           
            ScrMainBox.DestrGo(goMouseForBonus);
        }
    }

    /// <summary>
    /// Handles a settled board with no line. If TimeGoUp allows it, the board scrolls two rows.
    /// Tiles in rows 0–1 move off the top, rows 2–7 shift their data into rows 0–5, and rows 6–7
    /// get new ore tiles created below the board. Every tile then animates to its cell and the
    /// camera run starts. Otherwise, Hint(false) checks for an available move.
    /// </summary>
    static void AllBoxesUpOrHint()
	{				 
		if(TimeGoUp()){
			// Each scroll adds 12 water, clamped by AddWater.
			AddWater(12);
			bBoxesWalkToUp = true;
			//1 All boxes up 1 place and create new Box in second layer
			for(int i=0; i<16; i++){
				if(arClsBoxes[i].scrBox!=null){
					Vector3 vecUp = arClsBoxes[i].scrBox.transform.position;
					// Two cells up, so these tiles finish above the top row.
					vecUp.z += SizeBox * 2;
					arClsBoxes[i].scrBox.SetEndPath(vecUp);
				}					
			}
			
			for(int i=16; i<arClsBoxes.Length; i++){
				if(arClsBoxes[i].scrBox!=null){
					// Index i-16 is two rows higher; for example, cell 18 copies into cell 2. The
					// tile, its group and its index all move, and the target cell is marked
					// filled.
					arClsBoxes[i-16].MyGroup  = arClsBoxes[i].MyGroup;
					arClsBoxes[i-16].scrBox   = arClsBoxes[i].scrBox;
					arClsBoxes[i-16].scrBox.MyNum = i-16;
					arClsBoxes[i-16].bNeedNewBox = false;					
				}
			}
			
			//-----new Boxes are put in two layers-----------
			Vector3 vecBuf = new Vector3(-22.5F, 0, -33.0F);
			for(int i=48; i<64; i++){				
				// Index 56 starts row 7, so the spawn point drops one more row to z -40.5 and
				// returns to column 0.
				if(i==56){ vecBuf.z -= SizeBox; vecBuf.x = -22.5F; }				
				
				ClsBox MyCls = arClsBoxes[i];
				
				GameObject MyGo = ScrMainBox.InstantBox(vecBuf);
				
                MyCls.scrBox   = MyGo.GetComponent<ScrBox>();
				// Passing false draws ore, so both new rows are filled with ore tiles.
				MyCls.MyGroup  = GetNextGroupBox(false, i);				
				if(MyCls.MyGroup == eGroupBoxes.BoxGoldOre)
				{ 
					// Gold needs one hit, iron two.
					MyCls.scrBox.Health = 1;
                    ScrMainBox.CreateResources(MyCls.scrBox);
				}
				else if(MyCls.MyGroup == eGroupBoxes.BoxIronOre)
				{
					MyCls.scrBox.Health = 2;
					ScrMainBox.CreateResources(MyCls.scrBox);				
				}
				
				MyCls.scrBox.MyGroup = MyCls.MyGroup;
				MyCls.scrBox.MyNum = i;					
				MyCls.scrBox.SetMaterial();
				
                vecBuf.x += SizeBox;
			}
			//-------------------
			
			for(int i=0; i<arClsBoxes.Length; i++){					
				if(arClsBoxes[i].scrBox==null){continue;}				
				arClsBoxes[i].scrBox.GoUpDown(arClsBoxes[i].myPos, true);
			}

			scrCamera.StartRun();
		}else{
			Hint(false);
		}
	}
	
	
	/// <summary>
	/// Returns false while rows 4 and 5 (indices 32–47) hold any ore tile, read from the tile's own
	/// group. The board scrolls only once both rows are clear of ore.
	/// </summary>
	public static bool TimeGoUp(){
		//Check "go up"
		for(int i=32; i<48; i++)
		{	 if(arClsBoxes[i].scrBox!=null && (int)arClsBoxes[i].scrBox.MyGroup>9 && (int)arClsBoxes[i].scrBox.MyGroup<20)
             { 
                return false; 
             }
		}
		return true;
	}
	
	/// <summary>
	/// Rebuilds the match lists from scratch. If there is no line and every tile sits on its cell,
	/// it calls AllBoxesUpOrHint instead. Otherwise it merges the first horizontal/vertical pair
	/// that share a tile and sorts every other line by length. KillBoxes then acts on the sorted
	/// lists.
	/// </summary>
	public static void SearchCombination(){
		lstThree.Clear();
		lstFour.Clear();
		lstFive.Clear();
		lstSixAndMore.Clear();
		lstBuf.Clear();
	    lstAllClsGorizontBoxes.Clear();
        lstAllClsVerticalBoxes.Clear();
      
		//Vertical & Gorizontal Lines
		lstAllClsGorizontBoxes  = GetGorizontLines();
        lstAllClsVerticalBoxes  = GetVerticalLines();
		
		// With no lines but tiles still moving, execution continues and KillBoxes runs on empty
		// lists, doing nothing.
		if((lstAllClsVerticalBoxes.Count + lstAllClsGorizontBoxes.Count)==0 && !NeedDown()){
			AllBoxesUpOrHint();
			return;
		}
		
		bool bNeedBreak = false;
		int CrossLength = -1;
		//Find crossing lines
		for(int k=0; k<lstAllClsGorizontBoxes.Count; k++){
            if (lstAllClsGorizontBoxes[k] == null) { continue; }
			for(int i=0; i<lstAllClsGorizontBoxes[k].Count; i++){	
				if(lstAllClsGorizontBoxes[k][i] == null){continue;}
				
				for(int m=0; m<lstAllClsVerticalBoxes.Count; m++){					
                    if (lstAllClsVerticalBoxes[m] == null) { continue; }
					for(int n=0; n<lstAllClsVerticalBoxes[m].Count; n++){
                        if (lstAllClsVerticalBoxes[m][n] == null) { continue; }						
						if(lstAllClsGorizontBoxes[k][i] == lstAllClsVerticalBoxes[m][n])
						{		
							lstBuf = new List<ClsBox>();							
							// The shared tile is removed from the horizontal line so it is counted
							// once. A horizontal 3 crossing a vertical 3 gives 2 + 3 = 5 and goes
							// to lstFive; a 4 crossing a 3 gives 3 + 3 = 6 and goes to
							// lstSixAndMore.
							lstAllClsGorizontBoxes[k].Remove(lstAllClsGorizontBoxes[k][i]);
							
							CrossLength = lstAllClsGorizontBoxes[k].Count + lstAllClsVerticalBoxes[m].Count;
							
							// The vertical line goes in first, so element 0 of the merged group,
							// which KillBoxes treats specially, is the vertical line's first
							// entry.
							for(int p=0; p<lstAllClsVerticalBoxes[m].Count; p++)	{lstBuf.Add(lstAllClsVerticalBoxes[m][p]);}							
							for(int p=0; p<lstAllClsGorizontBoxes[k].Count;  p++)	{lstBuf.Add(lstAllClsGorizontBoxes[k][p]);}
							
							// Nulling both lines keeps the length sort below from adding them a
							// second time.
							lstAllClsGorizontBoxes[k] = null;
							lstAllClsVerticalBoxes[m] = null;
							switch(CrossLength){								
								case 5: lstFive.Add(lstBuf); break;
								default: lstSixAndMore.Add(lstBuf); break;
							}
							bNeedBreak = true;
							break;
						}
						if(bNeedBreak){break;}
					}
					if(bNeedBreak){break;}
				}
				if(bNeedBreak){break;}
			}
			if(bNeedBreak){bNeedBreak = false; break;}
		}
		
		//-+-Sample-+-
		for(int k=0; k<lstAllClsGorizontBoxes.Count; k++){
            if (lstAllClsGorizontBoxes[k] == null) { continue; }
            // Every line is at least three long by construction; anything longer than five lands
            // in the default bucket.
            switch (lstAllClsGorizontBoxes[k].Count) {                
                case 3: lstThree.Add(lstAllClsGorizontBoxes[k]); break;
                case 4: lstFour.Add(lstAllClsGorizontBoxes[k]); break;
                case 5: lstFive.Add(lstAllClsGorizontBoxes[k]); break;
                default: lstSixAndMore.Add(lstAllClsGorizontBoxes[k]); break;
            }
		}
		//-----Vertical-----
		for(int k=0; k<lstAllClsVerticalBoxes.Count; k++){
            if (lstAllClsVerticalBoxes[k] == null) { continue; }
            switch (lstAllClsVerticalBoxes[k].Count) {                
                case 3: lstThree.Add(lstAllClsVerticalBoxes[k]); break;
                case 4: lstFour.Add(lstAllClsVerticalBoxes[k]); break;
                case 5: lstFive.Add(lstAllClsVerticalBoxes[k]); break;
                default: lstSixAndMore.Add(lstAllClsVerticalBoxes[k]); break;
            }
		}
		
		KillBoxes();
	}
	/// <summary>
	/// True while a tile is not yet at its cell.
	/// </summary>
	public static bool NeedDown(){
		for(int i=0; i<arClsBoxes.Length; i++){			
            // Unity's Vector3 inequality tolerates very small differences, so a tile within that
            // tolerance of myPos counts as arrived.
            if (arClsBoxes[i].scrBox != null && arClsBoxes[i].scrBox.transform.position != arClsBoxes[i].myPos) { return true; }
		}
        return false;
	}
	
	static ClsBox clsBox;
	/// <summary>
	/// Drops tiles into empty cells beneath them. Scanning from index 55 up to 0, each filled cell
	/// with an empty cell below moves its tile to the lowest empty cell of that run, then marks
	/// itself empty. Lower rows are handled first, so tiles stack. With 40, 48 and 56 empty, the
	/// tile at 32 goes to 56. A tile at 24 then finds 32, 40 and 48 empty and goes to 48.
	/// </summary>
	public static void BoxGoDown(){
		int CurColum = -1;
		// Starting at 55 keeps i+8 within 63.
		for(int i=arClsBoxes.Length-9; i > -1; i--){
			if(arClsBoxes[i+8].bNeedNewBox && !arClsBoxes[i].bNeedNewBox){
				CurColum = i+8;
				// Follows the run of empty cells down the column until a filled cell or the bottom
				// edge.
				while(CurColum+8 < 64 && arClsBoxes[CurColum+8].bNeedNewBox){ CurColum = CurColum+8; }
				clsBox = arClsBoxes[CurColum];
				clsBox.bNeedNewBox = false;
				clsBox.scrBox = arClsBoxes[i].scrBox;
				clsBox.MyGroup = clsBox.scrBox.MyGroup;				
				clsBox.scrBox.MyNum = CurColum;				
				clsBox.scrBox.GoUpDown(clsBox.myPos, false);				
				arClsBoxes[i].bNeedNewBox = true;			
			}
		}
		ScrMainBox.AddBoxes();
	}
	
	
	/// <summary>
	/// Swaps the tiles and groups held by the two tiles' cells and gives each tile its new index.
	/// Both indices are read first, because the assignments overwrite MyNum.
	/// </summary>
	static void ChangeValues(ScrBox FirstScrBox, ScrBox SecondScrBox){
		int FirstNum  = FirstScrBox.MyNum;
		int SecondNum = SecondScrBox.MyNum;
		arClsBoxes[FirstNum].scrBox = SecondScrBox;
		arClsBoxes[FirstNum].MyGroup  = SecondScrBox.MyGroup;		
		arClsBoxes[FirstNum].scrBox.MyNum = FirstNum;
		
		arClsBoxes[SecondNum].scrBox = FirstScrBox;
		arClsBoxes[SecondNum].MyGroup  = FirstScrBox.MyGroup;
		arClsBoxes[SecondNum].scrBox.MyNum = SecondNum;		
	}
	
	/// <summary>
	/// Finds vertical runs of three or more equal groups below 10. Scanning from index 16, a cell
	/// that matches the two cells above it starts a new line, unless it already belongs to one. The
	/// line then extends downward while groups stay equal. For a run at 8, 16, 24, 32, 40, the list
	/// is 24, 16, 8, 32, 40.
	/// </summary>
	static List<List<ClsBox>> GetVerticalLines()
    {
        List<List<ClsBox>> AllLinesList = new List<List<ClsBox>>();
        List<ClsBox> LineList;
        
        bool bNeedNew = true;
        
        for (int i = 16; i < arClsBoxes.Length; i++)
        {
            if ((int)arClsBoxes[i].MyGroup < 10 && 
				 arClsBoxes[i].MyGroup == arClsBoxes[i - 8].MyGroup      && 
				 arClsBoxes[i].MyGroup == arClsBoxes[i - 16].MyGroup)
            {
                bNeedNew = true;
                // Later cells of a line already found hit this check and are skipped, so each run
                // is reported once.
                for (int j = 0; j < AllLinesList.Count; j++) 
				{ 	for (int k = 0; k < AllLinesList[j].Count; k++)
                    { if (AllLinesList[j][k] == arClsBoxes[i]) { bNeedNew = false; break; } } 
				}
				
                if (bNeedNew)
                {
                    LineList = new List<ClsBox>();
                    LineList.Add(arClsBoxes[i]);
					LineList.Add(arClsBoxes[i-8]);
                    LineList.Add(arClsBoxes[i-16]);
					
                    int curIndex = i;
                    while( curIndex + 8 < 64 && arClsBoxes[i].MyGroup ==  arClsBoxes[curIndex+8].MyGroup){
						curIndex += 8;
						LineList.Add(arClsBoxes[curIndex]);                        
					}
					
					AllLinesList.Add(LineList);
                }
            }
        }
        return AllLinesList;
    }
	
    /// <summary>
    /// Finds horizontal runs of three or more equal groups below 10 within one row. A cell equal to
    /// its two left neighbours starts a line, which extends rightward while groups stay equal.
    /// Advancing i past the cells taken reports each run once. For cells 3 to 7, the list is 5, 4,
    /// 3, 6, 7.
    /// </summary>
    static List<List<ClsBox>> GetGorizontLines()
    {
        List<List<ClsBox>> AllLinesList = new List<List<ClsBox>>();
        {
            List<ClsBox> LineList;            
         
            for (int i = 2; i < arClsBoxes.Length; i++)
            {
                // The i % 8 > 1 test keeps all three cells in one row, so cells 7, 8 and 9, which
                // span two rows, are never joined.
                if ((int)arClsBoxes[i].MyGroup < 10 && 
					 arClsBoxes[i].MyGroup == arClsBoxes[i - 1].MyGroup  && 
					 arClsBoxes[i].MyGroup == arClsBoxes[i - 2].MyGroup  && 
					 i % 8 > 1)
                {             
                    LineList = new List<ClsBox>();
                                        
                    LineList.Add(arClsBoxes[i]);
					LineList.Add(arClsBoxes[i-1]);
                    LineList.Add(arClsBoxes[i-2]);
					
                    // Stops at column 7: when i+1 is a multiple of 8, cell i ends its row.
                    while ((i+1) % 8 != 0 && arClsBoxes[i].MyGroup == arClsBoxes[i+1].MyGroup){
                        i++;                        
                        LineList.Add(arClsBoxes[i]);
                    }
                    AllLinesList.Add(LineList);
                    
                }
            }
        }
        return AllLinesList;
    }
	
	/// <summary>
	/// Plays the effects for each sorted line and collects its tiles. Lines of three lose every
	/// tile. Lines of four or more keep element 0, which gets a bonus through CreateBonus, unless
	/// fury is on. Fury targets are dropped from the one-hit list. Ore next to each remaining tile
	/// takes one hit, listed tiles then take one hit, and fury targets take two.
	/// </summary>
	static void KillBoxes()
    {
		lstScrNeedKillBoxes.Clear();
		lstFuryScrBoxes.Clear();
		for (int i = 0; i < lstThree.Count; i++)
        {
            StaticMethods.VolDD(VolumeDD.Match3);
            //Instance "+3"             
            ScrMainBox.InstanceNumber(3, ( lstThree[i][0].scrBox.transform.position + lstThree[i][lstThree[i].Count - 1].scrBox.transform.position) * 0.5f);
            CreateLighting();
            // Only lines of three count down the help-window counter.
            HelpWindowGoOut();
            Fury(lstThree[i][0].scrBox, 3);
            AddCompleteMatch();       
			
			for(int j=0; j<lstThree[i].Count; j++){
				lstScrNeedKillBoxes.Add(lstThree[i][j].scrBox);
			}
        }
        for (int i = 0; i < lstFour.Count; i++)
        {
            StaticMethods.VolDD(VolumeDD.Match4);
            //Instance "+4" 
            ScrMainBox.InstanceNumber(4, (lstFour[i][0].scrBox.transform.position + lstFour[i][1].scrBox.transform.position) * .5F);
            CreateLighting();
            Fury(lstFour[i][0].scrBox, 4);
            lstFour[i][0].scrBox.CreateBonus(4);
			AddCompleteMatch();
			
			for(int j=0; j<lstFour[i].Count; j++){
				// Jumping from 0 to 1 skips the bonus tile; during fury the whole line is
				// collected.
				if(!bFuryOn && j==0){j=1;}
				lstScrNeedKillBoxes.Add(lstFour[i][j].scrBox);
			}
        }
        for (int i = 0; i < lstFive.Count; i++)
        {
			
			StaticMethods.VolDD(VolumeDD.Match5);
            // For a straight five, entries 2 and 4 are the two ends (3 and 7 in the list 5, 4, 3,
            // 6, 7), so the label sits over the middle tile.
            ScrMainBox.InstanceNumber(5, ( lstFive[i][2].scrBox.transform.position + lstFive[i][4].scrBox.transform.position) * .5f);
            CreateLighting();
            Fury(lstFive[i][0].scrBox, 5);
            lstFive[i][0].scrBox.CreateBonus(5);
			AddCompleteMatch();
			
			for(int j=0; j<lstFive[i].Count; j++){
				if(!bFuryOn && j==0){j=1;}
				lstScrNeedKillBoxes.Add(lstFive[i][j].scrBox);
			}
        }
        for (int i = 0; i < lstSixAndMore.Count; i++)
        {
			
			StaticMethods.VolDD(VolumeDD.Match5);
			
            // The label shows the real tile count (7 for a line of seven), while the bonus request
            // stays at 6.
            ScrMainBox.InstanceNumber(lstSixAndMore[i].Count, (lstSixAndMore[i][0].scrBox.transform.position + lstSixAndMore[i][lstSixAndMore[i].Count - 1].scrBox.transform.position) * .5f);
            CreateLighting();
            Fury(lstSixAndMore[i][0].scrBox, lstSixAndMore[i].Count);
            lstSixAndMore[i][0].scrBox.CreateBonus(6);
			AddCompleteMatch();
			
			for(int j=0; j<lstSixAndMore[i].Count; j++){
                if (!bFuryOn && j == 0) { j = 1; }
				lstScrNeedKillBoxes.Add(lstSixAndMore[i][j].scrBox);
			}
        }
		
		
		// Compares by MyNum. After a removal, i steps back so the entry that shifted into slot i
		// is not skipped.
		for(int i=0; i<lstScrNeedKillBoxes.Count; i++){
			for(int j=0; j<lstFuryScrBoxes.Count; j++){
                if (lstFuryScrBoxes[j] == null) { continue; } 
				if(lstScrNeedKillBoxes[i].MyNum == lstFuryScrBoxes[j].MyNum){
					lstScrNeedKillBoxes.Remove(lstScrNeedKillBoxes[i]);
					i--;
					break;
				}
			}			
		}
		
		for(int i=0; i<lstScrNeedKillBoxes.Count; i++){
            if (lstScrNeedKillBoxes[i] == null) { continue; } 
			// Ore next to a match is hit only from tiles still in the one-hit list, and before
			// those tiles themselves are hit.
			SearchAndDamageEarthBoxes(lstScrNeedKillBoxes[i].MyNum);
		}			
		//Destroy Boxes
		for(int i=0; i<lstScrNeedKillBoxes.Count; i++)  
		{
            if (lstScrNeedKillBoxes[i] == null) { continue; } 
			lstScrNeedKillBoxes[i].OnHit(1);
		}
		for(int i=0; i<lstFuryScrBoxes.Count; i++)  
		{
            if (lstFuryScrBoxes[i] == null) { continue; }
			lstFuryScrBoxes[i].OnHit(2);
		}
		
		
		// One label for all fury targets, showing their count at the first target's position.
		if(lstFuryScrBoxes.Count>0){
			ScrMainBox.InstanceNumber(lstFuryScrBoxes.Count, lstFuryScrBoxes[0].transform.position);
		}
		
    }
/// <summary>
/// Counts every cleared line and shows the quest window on each tenth (10, 20, …) if the GUI
/// exists.
/// </summary>
static void AddCompleteMatch(){
		CountCompleteMatch ++;
		if(CountCompleteMatch % 10==0 && ScrMyGui.myThis!=null){			
			
			ScrMyGui.myThis.SeeLblQuest_window();			
		}
	}	
	
	/// <summary>
	/// Counts the help-window tutorial down while positive and stores it. As in Teacher, a value
	/// reaching 0 moves on to -1, so 1 becomes -1 and later calls do nothing.
	/// </summary>
	static void HelpWindowGoOut(){		
		if(CountMatchForHelpWindow>0){			
			CountMatchForHelpWindow --;
			if(CountMatchForHelpWindow == 0){ CountMatchForHelpWindow=CountMatchForHelpWindow -1; }
			PreviewLabs.PlayerPrefs.SetInt("CountMatchForHelpWindow", CountMatchForHelpWindow);
		}
		
	}
	
	/// <summary>
	/// With a lightning pick active, strikes one random ore tile in indices 32–63; the integer
	/// bound 64 is exclusive. The first random cell is used if it holds ore. Otherwise the range is
	/// checked for any ore before rerolling, so the reroll loop runs only when a target exists.
	/// With no ore there, nothing happens.
	/// </summary>
	static void CreateLighting(){
		if(scrLightingPick!=null){
			int rndNum = Random.Range(32, 64);
			if((int)arClsBoxes[rndNum].MyGroup>9 && (int)arClsBoxes[rndNum].MyGroup<20){
				scrLightingPick.CreateLighting(arClsBoxes[rndNum].scrBox);
				return;
			}else{
				bool bFound = false;
				for(int i=32; i<64; i++){
					if((int)arClsBoxes[i].MyGroup>9 && (int)arClsBoxes[i].MyGroup<20){
						bFound = true;
						break;
					}
				}
				if(bFound){
					while ((int)arClsBoxes[rndNum].MyGroup < 10 || (int)arClsBoxes[rndNum].MyGroup > 19){
						rndNum = Random.Range(32, 64);
					}
					scrLightingPick.CreateLighting(arClsBoxes[rndNum].scrBox);			
				}
			}
		}
	}
	
    /// <summary>
    /// Acts only when the GUI is present and DeepDiveOn is set. Outside fury, each match adds its
    /// tile count to CountFuryPoint, and fury starts once the total passes CountPointForStartFury;
    /// with 50, the seventeenth line of three reaches 51. During fury, the eight cells around the
    /// line's first tile become fury targets through GetBoxesIntoDinamyte, which also spawns its
    /// explosion effects.
    /// </summary>
    public static void Fury(ScrBox scrBox, int CountBoxesInCombination)
    {        
		if(ScrMyGui.myThis!=null && ScrMainBox.DeepDiveOn){
			if (!bFuryOn)
			{   
				ScrMainBox.TimeNextSteepMinusFury = Time.time + 1;
	            CountFuryPoint += CountBoxesInCombination;
	            ScrMyGui.myThis.AddFurySlider();
	            if (CountFuryPoint > CountPointForStartFury)
	            {	            
					StartFury();	            
	            }
	        }
	        else
	        {
				
	        	ScrBox[] arScrBoxes = GetBoxesIntoDinamyte(scrBox.MyNum);
				int length = arScrBoxes.Length;
				for(int i=0; i<length; i++)
	        	{
					if(arScrBoxes[i]==null){continue;}
					lstFuryScrBoxes.Add(arScrBoxes[i]);
				}
			}
		}
    }
	
	/// <summary>
	/// Turns fury on for 15 seconds and resets the points, updating sound, lamp, slider and label;
	/// it has the same GUI and DeepDiveOn conditions as Fury.
	/// </summary>
	public static void StartFury(){
		if(ScrMyGui.myThis!=null && ScrMainBox.DeepDiveOn){
			SoundManager.PlayGUI = msTrack.MineSuperOn;
			ScrMyGui.myThis.LampOn();
            bFuryOn = true;
            TimeEndFury = Time.time + 15;
            CountFuryPoint = 0;
            ScrMyGui.myThis.AddFurySlider();
            ScrMyGui.myThis.FuryLampPredUpdate();
            ScrMyGui.bLblExplosive_modeAdd=0;
			ScrMyGui.myThis.SeeLblExplosive_mode();
		}
	}
	
	
	/// <summary>
	/// Hits each ore tile (group 10–19) in the four cells beside CurNum once and shows a "+2" label
	/// there. The column tests stop the left and right checks from wrapping; without them, the left
	/// check for cell 8 would reach cell 7 in the row above.
	/// </summary>
	static void SearchAndDamageEarthBoxes(int CurNum){
		//LEFT
		if(CurNum%8 != 0 && arClsBoxes[CurNum - 1].scrBox != null && 
		  (int)arClsBoxes[CurNum - 1].MyGroup>9 && (int)arClsBoxes[CurNum - 1].MyGroup<20){
			
			ScrMainBox.InstanceNumber(2, arClsBoxes[CurNum - 1].myPos);
            arClsBoxes[CurNum - 1].scrBox.OnHit(1);
        }
		//UP
        if (CurNum > 7 &&
            arClsBoxes[CurNum - 8].scrBox!=null       && 
			(int)arClsBoxes[CurNum - 8].MyGroup>9 && (int)arClsBoxes[CurNum - 8].MyGroup<20)
			{
				ScrMainBox.InstanceNumber(2, arClsBoxes[CurNum - 8].myPos);
				arClsBoxes[CurNum - 8].scrBox.OnHit(1);
			}
		//RIGHT
        if ((CurNum + 1) % 8 != 0 &&
            arClsBoxes[CurNum + 1].scrBox!=null && 
            (int)arClsBoxes[CurNum + 1].MyGroup > 9 && (int)arClsBoxes[CurNum + 1].MyGroup < 20)
        {
			ScrMainBox.InstanceNumber(2, arClsBoxes[CurNum + 1].myPos);
			arClsBoxes[CurNum + 1].scrBox.OnHit(1);
        }
		//DOWN
        if (CurNum + 8 < 64 &&
            arClsBoxes[CurNum + 8].scrBox!=null && 
            (int)arClsBoxes[CurNum + 8].MyGroup > 9 && 
            (int)arClsBoxes[CurNum + 8].MyGroup < 20)
        {
			ScrMainBox.InstanceNumber(2, arClsBoxes[CurNum+8].myPos);
			arClsBoxes[CurNum+8].scrBox.OnHit(1);
        }
		
	}
    /// <summary>
    /// Runs only when the GUI is present and DeepDiveOn is set. If some tile has a move that forms
    /// a line, that tile pulses when NeedAddScale is set and 5 seconds have passed since the last
    /// hint. With no move at all, every bonus tile pulses, and if there is no bonus and nothing is
    /// moving, NeedNewTable reshuffles the board.
    /// </summary>
    internal static void Hint(bool NeedAddScale)
    {
		if(ScrMyGui.myThis!=null && ScrMainBox.DeepDiveOn){
			
			ScrBox scrBox = GetScrBoxHint();
			if (scrBox != null)
			{
				// TimeLastHit limits hints to one per 5 seconds. Hint(false) from AllBoxesUpOrHint
				// never pulses a tile; it only handles the no-move case.
				if (NeedAddScale && TimeLastHit + 5 < Time.time)
				{
	                TimeLastHit = Time.time;
					scrBox.AddScale(60, .06f);
					ScrMyGui.myThis.HintIsGrayPU(TimeLastHit);
				}
	        }
	        else
	        {
				for(int i=0; i<arClsBoxes.Length; i++){
	        	    if (((int)arClsBoxes[i].MyGroup < 30) && ((int)arClsBoxes[i].MyGroup > 19))
	                {
	        	        arClsBoxes[i].scrBox.AddScale(60, .06f);
	        	    }
				}
	
				ScrBox scrBonus = GetScrBonus();
				if (scrBonus == null && iCountBoxesInFly == 0){NeedNewTable();}
			}
		
		}
		
    }
    
    static float TimeLastHit;
    static eGroupBoxes CurGroup;
    
	/// <summary>
	/// Returns the tile of the first cell in index order whose group is below 10 and for which any
	/// of the four Steep tests passes; returns null if none does.
	/// </summary>
	public static ScrBox GetScrBoxHint(){
		 for (int i = 0; i < arClsBoxes.Length; i++)
	     {
	         if ((int)arClsBoxes[i].MyGroup < 10)
	         {
	             eGroupBoxes CurGroup = arClsBoxes[i].MyGroup;
	             if (SteepLeft(i, CurGroup) || SteepRight(i, CurGroup) || SteepUp(i, CurGroup) || SteepDown(i, CurGroup))
	             {
					 return arClsBoxes[i].scrBox;
	             }
	         }
	     } 
		 return null;
	}
	/// <summary>
	/// Returns the first occupied cell's tile with a bonus group 20–29, or null.
	/// </summary>
	public static ScrBox GetScrBonus(){
		for (int i = 0; i < arClsBoxes.Length; i++)
	     {
	         if (arClsBoxes[i].scrBox != null && ((int)arClsBoxes[i].MyGroup < 30) && ((int)arClsBoxes[i].MyGroup > 19))
	         {
	             return arClsBoxes[i].scrBox;
	         }
	     } 
		 return null;
	}
    /// <summary>
    /// Shuffles all cells with group below 10, swapping each with a randomly picked tile from a
    /// list of those same tiles via ReVerseBoxes in always-keep mode. Each picked entry is nulled.
    /// A null pick probes forward, wrapping to the start, to the next unused entry. Swaps only
    /// exchange tiles below 10, so the cell count matches the list and an entry always remains.
    /// </summary>
    public static void NeedNewTable()
    {
		List<ScrBox> BoxList = new List<ScrBox>();
        for (int i = 0; i < arClsBoxes.Length; i++){
            if ((int)arClsBoxes[i].MyGroup < 10) { BoxList.Add(arClsBoxes[i].scrBox); }
        }
		
		int RndNum = -1;
		for (int i = 0; i < arClsBoxes.Length; i++)
        {			
            if ((int)arClsBoxes[i].MyGroup < 10)
            {
				RndNum = Random.Range(0, BoxList.Count);
				while(BoxList[RndNum]==null){
					RndNum++;
					if(RndNum==BoxList.Count){RndNum=0;}
				}
                ReVerseBoxes(arClsBoxes[i].scrBox, BoxList[RndNum], true);
				BoxList[RndNum] = null;
				
            }
        }
    }
    
    /// <summary>
    /// Tests whether moving the tile at CurIndex down one cell would form a line of CurGroup. The
    /// five slots model the target row: slots 0–1 are the two cells left of the target, slot 2 the
    /// moved tile, slots 3–4 the two on the right. Moving tile 3 to 11 with cells 9 and 10 matching
    /// sets slots 0, 1 and 2. A second check passes when the cells at +16 and +24 below the target
    /// match.
    /// </summary>
    public static bool SteepDown(int CurIndex, eGroupBoxes CurGroup){
        //Vertical lines
        if (CurIndex + 8 < 64 && (int)arClsBoxes[CurIndex + 8].MyGroup < 10) {
            bool[] arGroup = new bool[5];
            //[0][1]><X>
            if ((CurIndex + 8) % 8 != 0 && arClsBoxes[CurIndex + 7].MyGroup == CurGroup) { 
					arGroup[1] = true; 
                	if ((CurIndex + 8 - 1) % 8 != 0 && arClsBoxes[CurIndex + 6].MyGroup == CurGroup) { 
							arGroup[0] = true; 
					}
            }
			
			//[2]<X>[3]
            arGroup[2] = true;
            // Cell CurIndex+9 is not in column 0, so it is still in the target's row.
            if ((CurIndex + 8 + 1) % 8 != 0 && arClsBoxes[CurIndex + 8 + 1].MyGroup == CurGroup) { 
					arGroup[3] = true;  
            		if ((CurIndex + 8 + 2) % 8 != 0 && arClsBoxes[CurIndex + 8 + 2].MyGroup == CurGroup) {
                			arGroup[4] = true; 
            		}
			}
            
            
            if (SearchMatch3(arGroup)) { return true; }
            
            
            //<X>[0][1]
            arGroup = new bool[5];
            if (CurIndex + 16 < 64 && arClsBoxes[CurIndex + 16].MyGroup == CurGroup) {
                    arGroup[1] = true;
                    if (CurIndex + 24 < 64 && arClsBoxes[CurIndex+24].MyGroup == CurGroup){ 
							arGroup[0] = true; 
							return true; 
					}
            }
		}
		
        return false;
    }
    
    
    /// <summary>
    /// Mirror of SteepDown for a move up to CurIndex-8. The slots hold the cells at -10 and -9
    /// (left of the target) and -7 and -6 (right). The second check looks at -16 and -24 above the
    /// target.
    /// </summary>
    public static bool SteepUp(int CurIndex, eGroupBoxes CurGroup){
        //Vertical lines
        if (CurIndex - 8 > -1 && (int)arClsBoxes[CurIndex - 8].MyGroup < 10) {
            bool[] arGroup = new bool[5];
            //[0][1]><X>
            if ((CurIndex - 8) % 8 != 0 && arClsBoxes[CurIndex - 9].MyGroup == CurGroup) { 
					arGroup[1] = true; 
                	if ((CurIndex - 8 - 1) % 8 != 0 && arClsBoxes[CurIndex - 10].MyGroup == CurGroup) { 
							arGroup[0] = true; 
					}
            }
			
			//[2]<X>[3]
            arGroup[2] = true;
            if ((CurIndex - 8 + 1) % 8 != 0 && arClsBoxes[CurIndex - 8 + 1].MyGroup == CurGroup) { 
					arGroup[3] = true;  
            		if ((CurIndex - 8 + 2) % 8 != 0 && arClsBoxes[CurIndex - 8 + 2].MyGroup == CurGroup) {
                			arGroup[4] = true; 
            		}
			}
            
            
			if (SearchMatch3(arGroup)) { return true; }
			
			
            //<X>[0][1]
            arGroup = new bool[5];
            arGroup = new bool[5];
            if (CurIndex - 16 > -1 && arClsBoxes[CurIndex - 16].MyGroup == CurGroup) {
                    arGroup[1] = true;
                    if (CurIndex - 24 > -1 && arClsBoxes[CurIndex - 24].MyGroup == CurGroup) { 
							arGroup[0] = true; 
							return true; 
					}
            }
		}
		
		
        return false;
    }
    
    
    
    /// <summary>
    /// Tests a move one cell right: the first five-slot check covers the row, the second the
    /// target's column. The tile must not be in column 7, and the target must hold a group below
    /// 10.
    /// </summary>
    public static bool SteepRight(int CurIndex, eGroupBoxes CurGroup){        
        //Horisontal lines
        if ((CurIndex + 1) % 8 != 0 && (int)arClsBoxes[CurIndex + 1].MyGroup < 10) {
            bool[] arGroup = new bool[5];
            //<X>[0][1]
            if (arClsBoxes[CurIndex + 1].MyGroup == CurGroup) {
                    arGroup[1] = true;
                    if (CurIndex % 8!=0 && arClsBoxes[CurIndex - 1].MyGroup == CurGroup){ 
							arGroup[0] = true; 
					}
            }
            
            //[2]<X>[3]
            arGroup[2] = true;
            if ((CurIndex + 2) % 8 != 0 && arClsBoxes[CurIndex + 2].MyGroup == CurGroup) { 
					arGroup[3] = true; 
					if ((CurIndex + 3) % 8 != 0 && arClsBoxes[CurIndex + 3].MyGroup == CurGroup) { 
							arGroup[4] = true; 
					}
			}


            if (SearchMatch3(arGroup)) { return true; }
        




            //Vertical lines
            //[0][1]
            //<X>
            arGroup = new bool[5];
            // CurIndex now names the target cell. Slots 0–1 are the two cells above it and 3–4 the
            // two below. Two above, two below, or one of each together with the moved tile gives
            // three adjacent true slots.
            CurIndex++;
            if (CurIndex - 8 > -1 && arClsBoxes[CurIndex - 8].MyGroup == CurGroup) {
                    arGroup[1] = true;
                    if (CurIndex - 16 > -1 && arClsBoxes[CurIndex - 16].MyGroup == CurGroup) { 
							arGroup[0] = true; 
					}
            }            

            //[2]
            //<X>
            //[3]
            arGroup[2] = true;
            if (CurIndex + 8 < 64 && arClsBoxes[CurIndex + 8].MyGroup == CurGroup) {
                    arGroup[3] = true;
                    if (CurIndex + 16 < 64 && arClsBoxes[CurIndex + 16].MyGroup == CurGroup) { 
							arGroup[4] = true; 
					}
                    
            }

			
            if (SearchMatch3(arGroup)){return true;}
            

        }
        return false;
    }

    
    /// <summary>
    /// Mirror of SteepRight for a move one cell left. The tile must not be in column 0, and the
    /// target must hold a group below 10.
    /// </summary>
    public static bool SteepLeft(int CurIndex, eGroupBoxes CurGroup)
    {
        //Horisontal lines
        bool[] arGroup = new bool[5];
        if (CurIndex % 8 != 0 && (int)arClsBoxes[CurIndex - 1].MyGroup < 10) {
            //<X>[1][0]
            if ((CurIndex- 1) % 8 != 0 && arClsBoxes[CurIndex - 2].MyGroup == CurGroup) {
                    arGroup[1] = true;
                    if ((CurIndex- 2) % 8 != 0 && arClsBoxes[CurIndex - 3].MyGroup == CurGroup){ 
							arGroup[0] = true; 
					}
            }
            
            //[2]<X>[3]
            arGroup[2] = true;
            if ((CurIndex + 1) % 8 != 0 && arClsBoxes[CurIndex - 1].MyGroup == CurGroup && (CurIndex + 2) % 8 != 0 && arClsBoxes[CurIndex + 1].MyGroup == CurGroup) {
                    arGroup[3] = true;
                    if ((CurIndex + 3) % 8 != 0 && arClsBoxes[CurIndex + 2].MyGroup == CurGroup) { 
							arGroup[4] = true; 
					}
            }
            

            if (SearchMatch3(arGroup))
            {
                return true;
            }
        




            //vertical lines
            //[1]
            //<X>
            //[0]
            arGroup = new bool[5];
            // CurIndex now names the target cell; the column check then works as in SteepRight.
            CurIndex--;
            if (CurIndex - 8 > -1 && arClsBoxes[CurIndex - 8].MyGroup == CurGroup) {
                    arGroup[1] = true;
                    if (CurIndex - 16 > -1 && arClsBoxes[CurIndex - 16].MyGroup == CurGroup){ 
							arGroup[0] = true; 
					}
            }
            
            //[2]
            //<X>
            //[3]
            arGroup[2] = true;
            if (CurIndex + 8 < 64 && arClsBoxes[CurIndex + 8].MyGroup == CurGroup) {
                    arGroup[3] = true;
                    if (CurIndex + 16 < 64 && arClsBoxes[CurIndex + 16].MyGroup == CurGroup) { 
							arGroup[4] = true; 
					}
                    
            }
			

            if (SearchMatch3(arGroup)){return true;}
            

        }
        return false;
    }


    /// <summary>
    /// Returns true at the first run of three adjacent true entries; a false resets the count.
    /// {true, true, false, true, true} gives false, and {false, true, true, true, false} returns
    /// true at index 3.
    /// </summary>
    static bool SearchMatch3(bool[] arGroup)
    {
        int CountInRow = 0;
        for (int i = 0; i < arGroup.Length; i++)
        {
            if (arGroup[i])
            {
                CountInRow++;
                if (CountInRow > 2)
                {
                    return true;
                }
            }
            else
            {
                CountInRow = 0;
            }
        }

        return false;
    }

	/// <summary>
	/// Fires the bonus of the given group from cell CurNum; groups without a case only log an
	/// error.
	/// </summary>
	internal static void BonusActivated(eGroupBoxes BonusGroup, int CurNum){		
        StaticMethods.VolDD(VolumeDD.GetBonus);		
        switch (BonusGroup){
			
            case eGroupBoxes.BoxBonus20_Dynamite:
                StaticMethods.VolDD(VolumeDD.BoomDinamite);
                // Hits the eight cells around CurNum, then scores each target. Tiles below 10 give
                // 1 point and ore tiles give 2, shown as one label at the centre cell.
                ScrBox[] arScrBoxes = GetBoxesIntoDinamyte(CurNum);
                int Length = arScrBoxes.Length;
                for(int i=0; i<Length; i++){
                    if(arScrBoxes[i]!=null && arScrBoxes[i].MyGroup!=eGroupBoxes.BoxZero){
                        arScrBoxes[i].OnHit(100);
                    }
                }
                
                ScrMainBox.BabahEf(arScrBoxes);
                
                //Calculate Score
                int SelectScore=0,
                    CurGroupForBonus  = 0;
                for(int i=0; i<Length; i++){                    
                    if(arScrBoxes[i]!=null && arScrBoxes[i].MyGroup!=eGroupBoxes.BoxZero){                                               
                        CurGroupForBonus = (int)arScrBoxes[i].MyGroup;
                        if(CurGroupForBonus==-1){continue;}
                        if(CurGroupForBonus<10){SelectScore++;}
                        else if(CurGroupForBonus<20){SelectScore+=2;}
                        arScrBoxes[i].OnHit(100);
                    }
                } 
                ScrMainBox.InstanceNumber(SelectScore, arClsBoxes[CurNum].myPos);               
            break;
            case eGroupBoxes.BoxBonus21_Bore:
			
				// Targets up to four cells straight below CurNum.
				SearchTargetAndCreateBore(CurNum, 4);
            break;
            case eGroupBoxes.BoxBonus22_Rocket:
                SearchTargeAndCreateRocket(3, arClsBoxes[CurNum].myPos);
            break;
			
			case eGroupBoxes.BoxBonus23_Water:
				AddWater(14);
				break;
			case eGroupBoxes.BoxBonus24_LightingPick:
				ScrMainBox.CreateLightingPick(arClsBoxes[CurNum].scrBox);
				break;
            case eGroupBoxes.BoxBonus27_Shovel:            
				OnShovel(6, arClsBoxes[CurNum].myPos);
            break;
			//-----------	
				
            default: Debug.LogError("Uncoknown NumBonus !" + BonusGroup + "!"); break;
        }
    }
	
	/// <summary>
	/// Adds water and clamps to StartWaterCount, so 95 + 12 gives 100. The slider updates only when
	/// the GUI is present and DeepDiveOn is set.
	/// </summary>
	static void AddWater(int CountWater){
		WaterCount += CountWater;
		if(WaterCount>StartWaterCount){WaterCount = StartWaterCount;}
		if(ScrMyGui.myThis!=null && ScrMainBox.DeepDiveOn){
			ScrMyGui.myThis.SetWaterSlider();
		}
	}
	
	
    /// <summary>
    /// Collects up to CountEarthBoxes ore tiles in index order, starting at row iCountSampleLayer
    /// (index 32 with 4). Slots stay null when fewer ore tiles exist.
    /// </summary>
    static void OnShovel(int CountEarthBoxes, Vector3 StartPos){
        ScrBox[] arScrBox = new ScrBox[CountEarthBoxes];
        int CountBuf = 0;
        for(int i=iCountSampleLayer*8; i<64; i++){
            if(arClsBoxes[i].scrBox==null){continue;}
            if((int)arClsBoxes[i].scrBox.MyGroup>9 && (int)arClsBoxes[i].scrBox.MyGroup<20){
                arScrBox[CountBuf] = arClsBoxes[i].scrBox;
                CountBuf++;
                if(CountBuf==CountEarthBoxes){break;}
            }
        }
        
        ScrMainBox.CreateShovel(arScrBox, StartPos);
    }
	
	/// <summary>
	/// Picks CountRocket target tiles and launches one rocket per non-null target from StartPos.
	/// With more ore tiles than rockets, targets are random distinct ore tiles, and a duplicate
	/// MyNum is redrawn by stepping i back. Otherwise, all ore tiles are taken in order and the
	/// remaining slots get distinct random occupied cells. Two ore tiles and three rockets give
	/// both ores plus one random tile.
	/// </summary>
	static void SearchTargeAndCreateRocket(int CountRocket, Vector3 StartPos){
        //Targets
		ScrBox[] arScrBoxes = new ScrBox[CountRocket];
		List<ScrBox> lstScrboxes = new List<ScrBox>();
		for(int i=0; i<arClsBoxes.Length; i++){
			if(arClsBoxes[i].scrBox!=null && ((int)arClsBoxes[i].MyGroup<20 && (int)arClsBoxes[i].MyGroup>9)){
				lstScrboxes.Add(arClsBoxes[i].scrBox);
			}
		}
		
		// The test is strictly greater, so equal counts go to the else branch and take every ore
		// tile.
		if(lstScrboxes.Count > CountRocket){
			for(int i=0; i<arScrBoxes.Length; i++){
				arScrBoxes[i] = lstScrboxes[Random.Range(0, lstScrboxes.Count)];
				for(int j=0; j<i; j++){
					if(arScrBoxes[i].MyNum==arScrBoxes[j].MyNum){
						i--;
						break;
					}
				}
			}
		}else{						
			for(int i=0; i<arScrBoxes.Length; i++){
				if(i<lstScrboxes.Count){
					arScrBoxes[i] = lstScrboxes[i];
				}else{
					arScrBoxes[i] = arClsBoxes[Random.Range(0, arClsBoxes.Length)].scrBox;
                    while (arScrBoxes[i] == null) { arScrBoxes[i] = arClsBoxes[Random.Range(0, arClsBoxes.Length)].scrBox; }
				
					for(int j=0; j<i; j++){
						if(arScrBoxes[i].MyNum==arScrBoxes[j].MyNum){
							i--;
							break;
						}
					}
				}
			}
		}
		
		for(int i=0; i<arScrBoxes.Length; i++){
            if (arScrBoxes[i] == null) { continue; }
			ScrMainBox.CreateRocket(arScrBoxes[i].MyNum, arClsBoxes[arScrBoxes[i].MyNum].myPos, StartPos);
		}
		
    }
    
    /// <summary>
    /// Fills slots with the tiles in the next CountBoxes cells below CurNum in its column. It stops
    /// at the bottom edge, and empty cells leave a null slot. From 45 with 4, it looks at 53 and 61
    /// only.
    /// </summary>
    static void SearchTargetAndCreateBore(int CurNum, int CountBoxes){
        int StartNum = CurNum;
        ScrBox[] arScrBox = new ScrBox[CountBoxes];
        for(int i=0; i<arScrBox.Length; i++){
            CurNum += 8;
            if(CurNum>63){break;}
            if(arClsBoxes[CurNum].scrBox == null){continue;}
            arScrBox[i] = arClsBoxes[CurNum].scrBox;
        }                
        ScrMainBox.CreateBore( arScrBox, arClsBoxes[StartNum].myPos);
    }
    
    /// <summary>
    /// Spawns explosion effects at CurNum, then returns its eight neighbour tiles in fixed slots: 0
    /// left, 1 up-left, 2 down-left, 3 right, 4 up-right, 5 down-right, 6 up, 7 down. A slot stays
    /// null off the board or for an empty cell. The column tests keep the left and right slots from
    /// wrapping into other rows.
    /// </summary>
    static ScrBox[] GetBoxesIntoDinamyte(int CurNum){
        
        ScrMainBox.CreateEfExplosionDynamite(arClsBoxes[CurNum].scrBox.transform);    
        ScrMainBox.CrEffectFX_BackShock();
        ScrBox[] arBox = new ScrBox[8];
        
        if( (CurNum) % 8 != 0 )
        {
            arBox[0] = arClsBoxes[CurNum - 1 ].scrBox;
            if ( CurNum - 9 > -1)   { arBox[1] = arClsBoxes[CurNum - 9 ].scrBox; }
            if ( CurNum + 7 <  64)  { arBox[2] = arClsBoxes[CurNum + 7 ].scrBox; }
        }
        if ( (CurNum + 1) % 8 != 0 )
        {
            
            arBox[3] = arClsBoxes[CurNum + 1 ].scrBox;
            if (CurNum - 8 + 1 > -1) { arBox[4] = arClsBoxes[CurNum - 8 + 1].scrBox; }
            if (CurNum + 8 + 1 < 64) { arBox[5] = arClsBoxes[CurNum + 8 + 1].scrBox; }
        }
        if (CurNum - 8 > -1)   { arBox[6] = arClsBoxes[CurNum - 8 ].scrBox; }
        if (CurNum + 8 <  64)  { arBox[7] = arClsBoxes[CurNum + 8 ].scrBox; }
        
        return  arBox;		
    }
	
		
	
	/// <summary>
	/// Called as each moving tile arrives. When the count reaches zero, it ends a running board
	/// scroll and rescans the board, which can clear more lines and start another round of moves.
	/// </summary>
	internal static void MinusOneBoxInFly(){
		iCountBoxesInFly --;		
		if(iCountBoxesInFly == 0 ){ 
			if(bBoxesWalkToUp){bBoxesWalkToUp = false; scrCamera.EndRun(); }
			SearchCombination(); 	
		}
	}
	
}
