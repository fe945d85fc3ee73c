/*
 * Keeps the game's placement grid in the static array mC, a list of cells in row order. A cell's
 * Free flag marks it as taken: location data and FillBlockMatrix set it, and the search helpers
 * accept only cells where it is false. StartInit must run first: it publishes this instance, moves
 * the editor-built myCell into mC and loads the taken-cell intervals of four locations, which
 * SetLocationData later stamps onto mC. retIndexMatrix turns world positions into indices using
 * the shared statInfo, with rows Info.maxLeft cells apart. The editor region highlights a block
 * through myCell.
 */
using UnityEngine;
using System.Collections.Generic;

public class _MatrixCell : MonoBehaviour
{
    //используется в игровой сцене
    public static statInfo Info;
    /// <summary>
    /// Shared by every static helper; reads before StartInit has run see null.
    /// </summary>
    public static StructureMatrix[] mC ;
    static _MatrixCell use;
    [SerializeField]
    Renderer myRend;
    [SerializeField]
    Texture[] texLocation;
    Material myMat;
    bool startInitData;
    Transform system;
    /// <summary>
    /// These three are filled by _EditCell's context menu commands.
    /// </summary>
    public _EditCell.InfoCell myInfo;
    public _EditCell.myRect _buildRect;
    public _EditCell.myRect _buildCell;
    public StructureMatrix[] myCell = new StructureMatrix[3];
    [SerializeField]
    ControlTouch myInputControl;
    [SerializeField]
    GameObject[] redCoverage;
    [SerializeField]
    GameObject[] additionalEffects;
    /// <summary>
    /// -1 means no location has been applied yet, so no effect object needs switching off.
    /// </summary>
    int lastActiveNumberLocation = -1;
    /// <summary>
    /// Both are negative, but ReturnIndexMatrix takes the absolute value, so each gives 10 cells
    /// per world unit.
    /// </summary>
    float gHeight = -10f;
    float gWidth = -10f;
    static InfoRedCell[][] structMyInfo = null;
    /// <summary>
    /// Work area for the GetFree* scans. Those scans step rows by a fixed 100, not by Info.maxLeft.
    /// </summary>
    static int workPlaceWidth = 25;
    static int workPlaceHeight = 40;
    static int workPlaceStartIndex = 3129;
    public static Vector2 centrIndexScreen = new Vector2(15f, 430f);
    /// <summary>
    /// The setter ignores null and fetches the renderer's material on first use.
    /// </summary>
    Texture SetTexture
    {
        get
        {
            return myMat ? myMat.mainTexture : null;
        }
        set
        {
            if (value != null)
            {
                if (!myMat)
                {
                    myMat = myRend.material;
                }
                myMat.mainTexture = value;
            }
        }
    }
    public static int SetLocationData
    {
        // Relies on the static use, which StartInit assigns.
        set { use._SetLocationData(value); }
    }
    void _SetLocationData(int number)
    {
        // Only locations 1 to 4 are accepted; the number becomes a 0-based index for the arrays.
        if (number > 0 && number < 5)
        {
            number--;
            if (myRend != null && texLocation != null && number < texLocation.Length)
            {
                SetTexture = texLocation[number];
            }
            myInputControl.SetUnFreeCellCoverage = redCoverage[number];
            // Taken cells are reset and restamped on every call, even when the location has not
            // changed.
            ApplyInfoUnFreeCell(structMyInfo[number],ref mC);
            // Effects are switched only when the location actually changes, so repeated calls
            // leave them alone.
            if (lastActiveNumberLocation != number)
            {
                
                if (lastActiveNumberLocation > -1 && additionalEffects[lastActiveNumberLocation] != null)
                    additionalEffects[lastActiveNumberLocation].SetActiveRecursively(false);

                if (additionalEffects[number] != null)
                    additionalEffects[number].SetActiveRecursively(true);

                lastActiveNumberLocation = number;
            }
            // Passes the 1-based location number on.
            MyMatrix.LoadLevelValues(number + 1);
        }
    }
    void ClearArrayCell(ref StructureMatrix[] myArray) {
        if (myArray != null)
        {
            // Marks every cell as not taken before new data is applied.
            for (int i = myArray.Length, count = 0; count < i; count++)
                myArray[count].Free = false;
        }
    }
    public void Awake()
    {
        if (!startInitData)
        {
            startInitData = true;

            // delta is cells per world unit; for example, a cell width of 2 gives 0.5. Here
            // countCell is the editor array length, while StartInit's branch uses 10000 and runs
            // only when Awake has not already set startInitData.
            Info = new statInfo(_buildRect.xMax, _buildRect.z, (1 / _buildCell.width), myInfo.maxLeft, myInfo.maxUp,
              myCell.Length, myInfo.floatMaxLeft, 19, 24);

          
        }
    }
    //начальная загрузка в игре 
    public void StartInit()
    {
        use = this;
        if (!startInitData)
        {
            //загрузка при первом запуске
            startInitData = true;
            Info = new statInfo(_buildRect.xMax, _buildRect.z, (1 / _buildCell.width), myInfo.maxLeft, myInfo.maxUp, 10000,myInfo.floatMaxLeft, 19, 24);
        }
     // myCell is null after this, so the members that read it (Fixing, DrawPlaceBuild,
     // retRedactorIndexMatrix) must not be called from here on.
     mC = myCell;  //копируем из редактора
     myCell = null; //очищаем данные

      
        //загрузка инфо по заполненным клеткам
        structMyInfo = new InfoRedCell[4][]; // 4 locarion
        // Locations are numbered 1 to 4 in the data and 0 to 3 in structMyInfo.
        for (int i = 0; i < 4; i++)
        {
            structMyInfo[i] = CreateMapBusyCell.ToInforedCell(InfoDataLocation.CoverageLocationInfo(i+1));
        }
    }
    void ApplyInfoUnFreeCell(InfoRedCell[] myInfo, ref StructureMatrix[] myArray)
    {
        if (myInfo != null && myArray != null)
        {
            ClearArrayCell(ref myArray);

            // Each entry marks its start cell plus lengthInterval cells after it. Example: start
            // 500 with length 3 marks 500 to 503.
            for (int i = myInfo.Length, count = 0; count < i; count++)
            {
                myArray[myInfo[count].startIndex].Free = true;
                if (myInfo[count].lengthInterval > 0)
                {
                    for (int countIn = 1; countIn <= myInfo[count].lengthInterval; countIn++)
                    {
                        int indexStr = myInfo[count].startIndex + countIn;

                            myArray[indexStr].Free = true;
                    }
                }
            }
        }
        else
        {
            Debug.Log("Невозможно наложить данные на структуру");
        }

    }

    /// <summary>
    /// Splits a pool of untaken cells into lengthArray equal bands and picks one random cell from
    /// each. Example: for 10 cells, 150/10 = 15 &gt; 4, so 150 candidates spaced more than 4 apart
    /// are asked for. If all 150 come back, the bands are 15 wide and the picks come from [0,15),
    /// [15,30) and so on.
    /// </summary>
    public static int[] GetArrayFreeRandomIndex(int lengthArray)
    {
        //ограничение по высоте (4 клетки даже для кораблей малого размера)
       int countAddHeight = 150;
        // Uses integer division: a request of 40 gives 150/40 = 3, so 40*5 = 200 candidates are
        // asked for instead.
        int[] localArray = GetFreeControlIntervalIndex(countAddHeight / lengthArray>4? countAddHeight : lengthArray*5,4);
        countAddHeight = localArray.Length;
        // Fewer cells found than requested are all returned, as the scans return them.
        if (countAddHeight < lengthArray)
            return localArray;
        int[] indexArray = new int[lengthArray];
        // Any remainder past the last full band is never picked. Example: 170 candidates for 40
        // give bands of 4 and leave the last 10 unused.
        int otstList = Mathf.FloorToInt(countAddHeight / lengthArray);
        int div = 0;
        int countOtstList = otstList;
        int start = 0;
      
            for (int i = 0; i < lengthArray; i++)
            {
                div = UnityEngine.Random.Range(start, countOtstList <= countAddHeight ? countOtstList : countAddHeight);
                indexArray[i] = localArray[div];

                start = start + otstList;
                countOtstList = countOtstList + otstList;
            }
       
        return indexArray;
    }
    public static int[] GetFreeIndexMatrix(int lengthArray)
    {
       return GetFreeIndexMatrix(workPlaceStartIndex, workPlaceWidth, workPlaceHeight, lengthArray);
    }
    public static int[] GetFreeControlIntervalIndex(int lengthArray,int minDistanceCell)
    {
        return GetFreeControlIntervalIndex(workPlaceStartIndex, workPlaceWidth, workPlaceHeight, lengthArray,minDistanceCell);
    }
    /// <summary>
    /// Walks countHeight rows of countWidth cells, with row starts 100 apart. It keeps untaken
    /// cells whose index exceeds the previous pick by more than minDistanceCell. Slot 0 is preset
    /// to startIndex, so with start 3129 and distance 4 the first pick is at least 3134.
    /// </summary>
    public static int[] GetFreeControlIntervalIndex(int startIndex, int countWidth, int countHeight, int lengthArray, int minDistanceCell)
    {
        int[] localArray = new int[lengthArray];
        int index = 0;
        int countCell = 0;
        int maxStackCell = 100;
        int request = 0;
        int ind = 0;
        int maxEffectCell = countWidth * countHeight;

        localArray[0] = startIndex;
        for (; countCell < maxEffectCell; countCell++)
        {
            ind = index + startIndex;
            if (!mC[ind].Free)
            {
                // Distance is a raw index difference, so a pick on a later row is always far
                // enough from one on the row before.
                if (ind - localArray[(request > 0) ? (request - 1) : 0] > minDistanceCell)
                {
                    if (request < lengthArray)
                    {
                        localArray[request] = ind;
                        request++;
                    }
                    else
                        countCell = maxEffectCell;
                }
            }
            if (index + 1 == countWidth)
            {
                startIndex += maxStackCell;
                index = 0;
            }
            else
            {
                index++;
            }
        }

        if (request < lengthArray)
        {
            // Trimmed to the number actually found.
            System.Array.Resize(ref localArray, request);
        }

        return localArray;
    }
    /// <summary>
    /// Same scan as above, without the spacing rule.
    /// </summary>
    public static int[] GetFreeIndexMatrix(int startIndex, int countWidth, int countHeight, int lengthArray)
    {
        int[] localArray = new int[lengthArray];
        int index = 0;
        int countCell = 0;
        int maxStackCell = 100;
        int request = 0;
        int maxEffectCell = countWidth * countHeight;

        for (; countCell < maxEffectCell; countCell++)
        {
            if (!mC[index + startIndex].Free)
            {
              if (request<lengthArray)
              {
                  localArray[request] = index + startIndex;
                  request++;
              }
              else countCell = maxEffectCell;
                  
            }
            if (index + 1 == countWidth)
            {
                startIndex += maxStackCell;
                index = 0;
            }
            else
            {
                index++;
            }
                
        }


        if (request < lengthArray)
        {
            System.Array.Resize(ref localArray, request);
        }

        return localArray;
    }
    public static int GetCentrIndex()
    {
        Vector3 posCentr = PosWorld(Input.mousePosition);
        // The point comes from the mouse at depth 45, and its world y is added to both x and z
        // before conversion.
        return retIndexMatrix(posCentr.x + posCentr.y, posCentr.z + posCentr.y);
    }
    public static int GetIndexLeftScreen(Vector2 leftPoint)
    {

        Vector3 posCentr = PosWorld(leftPoint);
        return retIndexMatrix(posCentr.x + posCentr.y, posCentr.z + posCentr.y);
    }
    /// <summary>
    /// Returns true only when no cell in the countW by countH block, with rows max apart, is taken.
    /// </summary>
    public static bool KandidatBlock(int startIndex, int countW, int countH,int max)
    {
        int index = 0;
        for (int i = 0, max2 = countW * countH; i < max2; i++)
        {
            if (mC[index + startIndex].Free)
                return false;
            if (index + 1 == countW)
            {
                startIndex += max;
                index = 0;
            }
            else
            {
                index++;
            }
        }

        return true;

    }
    public static int MoveFreeShowBLock(int countW, int countH)
    {

        // From here on countW and countH are offsets to the far corner, so a 3-wide block checks
        // column +2. KandidatBlock gets them back as sizes by adding 1.
        countH--;
        countW--;
        float otsCam = Mathf.FloorToInt(Camera.main.camera.orthographicSize);
        // The searched area grows with zoom. Example: orthographicSize 20 gives (20-10)*2.2 = 22;
        // with maxShowHeight 24 and maxShowWidth 19, height is round(46*0.7) = 32 and width
        // round(41*0.55) = 23.
        otsCam = Mathf.CeilToInt((otsCam - 10) * 2.2f);
        int nowHeight = (Mathf.RoundToInt((Info.maxShowHeight + otsCam) * 0.7f));
        int nowWidth = (Mathf.RoundToInt((Info.maxShowWidth + otsCam) * 0.55f));
        int startIndex = GetIndexLeftScreen(new Vector2(200, 600));
        int indHeight = (nowHeight - 1) * Info.maxUp + startIndex;
        // Growth in line length per step of the walk.
        int otsStart = Info.maxLeft - Info.maxUp + 1;
        int CellLenght = 0;
        int currentIndex = 0;

        int max = (nowWidth + nowHeight);
        int rowStride = Info.maxLeft;

        for (int i = 0; i < (max); i++)
        {
            // Lines lengthen by otsStart per step up to nowWidth, then hold that length until
            // nowHeight, and shrink again over the final steps.
            if (i < nowHeight)
            {
                if (i <= nowWidth)
                {
                    CellLenght = otsStart * i + 1;
                }
                else
                {
                    CellLenght = otsStart * nowWidth + 1;
                }
            }
            else
            {
                CellLenght = otsStart * (max - i) + 1;
            }

            if (CellLenght >= countW)
            {
                if (i < nowHeight)
                {
                    // The first nowHeight lines start maxUp apart. Later lines step from indHeight
                    // by stride + 1.
                    currentIndex = startIndex + Info.maxUp * i;
                }
                else
                {
                    currentIndex = indHeight + (rowStride + 1) * (i - nowHeight);
                }
                // The walk begins one cell before the computed start of the line.
                currentIndex--;

                //проверка с заду наперед чтобы выбирать с флангов - кратчайший путь.
                for (int j = 0; j < CellLenght; j++)
                {
                    // Once the rest of the line is shorter than the block's width offset, the line
                    // is abandoned.
                    if ((CellLenght - j) >= countW)
                    {

                        // Checks the four corners first, a cheap test, before scanning the whole
                        // block.
                        if (!mC[currentIndex].Free && !mC[currentIndex + countW].Free && !mC[currentIndex + countH * rowStride].Free && !mC[currentIndex + countH * rowStride + countW].Free) //local
                        {
                            if (KandidatBlock(currentIndex, countW + 1, countH + 1, rowStride))
                            {
                                return currentIndex;
                            }
                        }

                    }
                    else
                        break;
                    currentIndex++;

                }
            }
        }

        // Returned when no place fits inside the searched area.
        return -1;
    }
    /// <summary>
    /// Uses the same diagonal walk as MoveFreeShowBLock but collects positions of untaken cells
    /// more than 5 indices from the previous pick. Slots left unfilled stay Vector3.zero.
    /// </summary>
    public static Vector3[] ArrayPositionFreeCellMatrix(int countFreeFind)
    {
        //полоса начинается также с верхнего левого угла от входа в первую колонку матрицы.
        Vector3[] retPositions = new Vector3[countFreeFind];
        int count = 0;
        int lastPoint = 0;
        float limitSeach = Mathf.FloorToInt(Camera.main.camera.orthographicSize);
        limitSeach = Mathf.CeilToInt((limitSeach-10) * 2.2f);
        int nowHeight = (Mathf.RoundToInt((Info.maxShowHeight + limitSeach) * 0.7f));
        int nowWidth = (Mathf.RoundToInt((Info.maxShowWidth + limitSeach) * 0.55f));
        int startIndex = GetIndexLeftScreen(new Vector2(200, 600));
        // The start index is raised to at least 3635.
        if (startIndex < 3635)
            startIndex = 3635;
        int indHeight = (nowHeight - 1) * Info.maxUp + startIndex;
        int otsStart = Info.maxLeft - Info.maxUp + 1;
        int CellLenght = 0;
        int currentIndex = 0;

        int max = (nowWidth + nowHeight);
        int rowStride = Info.maxLeft;

        for (int i = 0; i < (max) && (count < countFreeFind); i++)
        {
            
            if (i < nowHeight)
            {
                if (i <= nowWidth)
                {
                    CellLenght = otsStart * i + 1;
                }
                else
                {
                    CellLenght = otsStart * nowWidth + 1;
                }
            }
            else
            {
                CellLenght = otsStart * (max - i) + 1;
            }
                if (CellLenght >= 1)
                {
                    if (i < nowHeight)
                    {
                        currentIndex = startIndex + Info.maxUp * i;
                    }
                    else
                    {
                        currentIndex = indHeight + (rowStride + 1) * (i - nowHeight);
                    }
                    currentIndex--; //первый

                    for (int j = 0; j < CellLenght && CellLenght - j >= 1; j++)
                    {
                        if (count < countFreeFind && !mC[currentIndex].Free && Mathf.Abs(currentIndex - lastPoint)>5)
                        {
                            retPositions[count] = mC[currentIndex].posCell;
                            count++;
                            lastPoint = currentIndex;
                        }
                        currentIndex++;

                    }
                }
            }

        return retPositions;
    }
   
    //индекс левого верхнего края столбца находящегося к верхнему левому углу. 
    //для x - 2 строки
    /*
         3279    0     |       3297
         
            |      |    элемент 0           
         3280   3298  |      3316 -37 - 2

         //то же самое только вниз по диагонали с обратной стороны.
         3313  11     |    3295
     
     */
    //наложение данных на матрицу во время игры 
  
  
    public static void returnMatrix(int index, ref HashSet<int> mySet, int countWidth, int countHeight)
    {
        mySet.Clear();

        int column = 0;
        int maxIteration = countWidth * countHeight;
        for (int i = 0; i < maxIteration; i++)
        {
           
            if (mC[column + index].Free)
            {
                mySet.Add(column + index);
            }
            if ((column+1) == (countWidth))
            {
                index += Info.maxLeft;
                column = 0;
            }else
            {

                column++;
            }
        }
    }
    public static bool FillBlockMatrixCorrect(bool FillTrue, int startIndex, int countWidth, int countHeight)
    {
        int index = 0;
        int amountMaxCount = countWidth * countHeight;
        int count = 0;
        int index2;
        float Trash = 0;
        for (; count < amountMaxCount; count++)
        {
            index2 = index + startIndex;
            // Only cells not yet taken are written, so taken cells keep their flag whatever
            // FillTrue is.
            if (!mC[index2].Free)
            {
                mC[index2].Free = FillTrue;
            }
            Trash += 1f;
            if (index + 1 == countWidth)
            {
                startIndex += Info.maxLeft;
                index = 0;
            }else
            {
                index++;
            }
        }
        if (Trash / amountMaxCount >= 0.6f)
        {
            return false;
        }
        return true;
    }
    public static void FillBlockMatrix(bool FillTrue, int startIndex, int countWidth, int countHeight)
    {
        int index = 0;
        int count = 0;
        for (int amountMaxCount = countWidth * countHeight; count < amountMaxCount; count++)
        {
            mC[index + startIndex].Free = FillTrue;
            if (index + 1 == countWidth)
            {
                startIndex += Info.maxLeft;
                index = 0;
            }
            else
            {
                index++;
            }
        }
    }
    public static void FillBlockMatrix(bool FillTrue, int startIndex, int countWidth, int countHeight, ref HashSet<int> mySet)
    {
        mySet.Clear();
        int index = 0;
        int count = 0;
        for (int amountMaxCount = countWidth * countHeight; count < amountMaxCount; count++)
        {
            // mySet receives positions 0 to countWidth*countHeight-1 within the block, not grid
            // indices.
            mySet.Add(count);
            mC[index + startIndex].Free = FillTrue;
            if (index + 1 == countWidth)
            {
                startIndex += Info.maxLeft;
                index = 0;
            }
            else
            {
                index++;
            }
        }

    }
    public static Vector3 GetCentr(int index)
    {
        return mC[index].posCell;
    }
    public static Vector3 GetCentr(int index,Vector3 offset)
    {
        try
        {
        return (mC[index].posCell - offset);
        }
        catch { Debug.Log("Error " + index); return Vector3.zero; }
    }
    /// <summary>
    /// The column counts back from the right edge and the row down from the top. Example:
    /// maxLeftFloat 100, maxX 50, delta 1 and x 20 give column 70; maxZ 80 and z 70 give row 10;
    /// with maxLeft 100 that is 1070. Results outside [0, countCell) become -1.
    /// </summary>
    public static int retIndexMatrix(float ofX, float ofZ)
    {
        float countX = Info.maxLeftFloat - ((Info.maxX - ofX) * Info.delta);
        float countZ = ((Info.maxZ - ofZ) * Info.delta);

        int retValue = Mathf.FloorToInt(countX) + (Mathf.FloorToInt(countZ) * Info.maxLeft);

        if (retValue >= Info.countCell || retValue < 0)
            retValue = -1;

        return retValue;
    }
    //для редактора
    public int retRedactorIndexMatrix(float ofX, float ofZ)
    {
        float countX = myInfo.floatMaxLeft - ((_buildRect.xMax - ofX) * 1f);
        float countZ = ((_buildRect.yMax - ofZ) * 1f);

        int retValue = Mathf.FloorToInt(countX) + (Mathf.FloorToInt(countZ) * myInfo.maxLeft);

        if (retValue >= myCell.Length || retValue < 0)
            retValue = -1;

        return retValue;
    }

    #region "Редактор"
    [ContextMenu("Free Cell")]
    void Free()
    {
    }
    
    /// <summary>
    /// If any highlighted cell is already taken, the highlight is just cleared. Otherwise every
    /// highlighted cell is marked taken and activated with the extra argument 1.
    /// </summary>
    public void Fixing()
    {
        bool status = false;
        foreach (var i in contN)
        {
            if (myCell[i].Free)
            {
                status = true;
                break;
            }
        }
        if (status)
        {
            foreach (var i in contN)
            {
                myCell[i].Active(false);
            }
        }
        else
        {
            foreach (var i in contN)
            {
                myCell[i].Free = true;
                myCell[i].Active(false, 1);
            }
        }
        lastN.Clear();
        contN.Clear();
    }
    HashSet<int> contN = new HashSet<int>();
    HashSet<int> lastN = new HashSet<int>();
    public void DrawPlaceBuild(Vector3 startLeft,int countWidth,int countHeight)
    {
        int first = ReturnIndexMatrix(startLeft);
       
        if (first > -1)
        {
            // contN holds the block's cell indices.
            returnMatrix(first, ref contN, countWidth, countHeight);
                
            // Cells highlighted last time but not in the new block are switched off.
            foreach (var i in lastN)
            {
                if (!contN.Contains(i))
                {
                    myCell[i].Active(false);
                }
                else
                {
                    myCell[i].Active(true);
                }
            }
            foreach (var i in contN)
            {
                myCell[i].Active(true);
            }

            lastN.Clear();
            // A copy is made because returnMatrix clears contN on the next call.
            lastN = new HashSet<int>(contN);
        }
    }
    /// <summary>
    /// Moves depth from -500 in steps of 5, up to 5000 times, until the touch maps within 5 units
    /// of (ofX, ofZ). The value returned is one step past the depth that matched, so a match on the
    /// first try returns -495.
    /// </summary>
    public static float ReturnOffsetZ(float ofX, float ofZ,Vector3 posTouch)
    {
        float retZ = -500;
        int count = 0;
        float subX = 1000;
        float subZ = 1000;
        while (((subX>5)||(subZ>5))&&(count<5000))
        {
            count++;
            Vector3 local =Camera.main.ScreenToWorldPoint(new Vector3(posTouch.x, posTouch.y, retZ));
            retZ += 5;
            subX = Mathf.Abs(local.x - ofX);
            subZ = Mathf.Abs(local.z - ofZ);
        }
        print("X " + subX + " Z " + subZ + " te " + retZ);
        return retZ;
    }
    public static Vector3 PosWorld(Vector2 posScreen)
    {
        
       // Depth is fixed at 45 world units from the camera.
       return Camera.main.ScreenToWorldPoint(new Vector3(posScreen.x, posScreen.y,45F));
    }
    public static Vector3 PosWorld(Vector3 posScreen)
    {

        return Camera.main.ScreenToWorldPoint(new Vector3(posScreen.x, posScreen.y, 45F));
    }
    #endregion
    int ReturnIndexMatrix(Vector3 posCurrent)
    {

        int index = -1;
        if (posCurrent.x >= _buildRect.xMin && posCurrent.x <= _buildRect.xMax)
        {

            // Example: _buildRect.x 0 and a position x of 1.25 give |1.25 * -10| = 12.5, which is
            // column 12.
            float countY = (_buildRect.x - posCurrent.x) * gWidth;
            countY = Mathf.Abs(countY);
            if ((countY < myInfo.floatMaxLeft) && (posCurrent.z >= _buildRect.yMin && posCurrent.z <= _buildRect.yMax))
            {

                index = Mathf.FloorToInt(countY);

                float countZ = (_buildRect.z - posCurrent.z) * gHeight;
                countZ = Mathf.Abs(countZ);

                if (countZ < myInfo.floatMaxUp)
                    index += Mathf.FloorToInt(countZ) * myInfo.maxLeft;
                else index = -1;
            }
        }
        return index;
    }
    /// <summary>
    /// Grid constants shared by the static helpers. maxLeft is the row stride and countCell the
    /// upper bound for valid indices.
    /// </summary>
    public class statInfo
    {
        
        public float maxX;
        public float maxZ;
        public float delta;
        public float maxLeftFloat;
        public int maxLeft;
        public int maxUp;
        public int countCell;

        public int maxShowWidth;
        public int maxShowHeight;
        public statInfo(float _maxX, float _maxZ, float _delta,  int _maxLeft, int _maxUp,int count,float _maxLeftFloat,
        int maxW,int maxH)
        {
            maxX = _maxX;
            maxZ = _maxZ;
            delta = _delta;
            
            maxLeft = _maxLeft;
            maxUp = _maxUp;
            countCell = count;
            maxLeftFloat = _maxLeftFloat;
            maxShowWidth = maxW;
            maxShowHeight = maxH;
        }
    }

}
