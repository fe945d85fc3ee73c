/*
 * Loads, edits and saves a list of marked cells for each location on a grid, and shows those cells
 * by recoloring the children of a coverage object. A text file under Resources/Data holds one
 * record per location, each beginning with '№'. Records are split into strings, then parsed into
 * InfoRedCell runs (a start index plus a count of following cells). Runs are applied either to a
 * StructureMatrix array, where listed cells get Free set to true, or to a coverage object, where
 * matching children turn red and the rest green. At runtime StartLoadLocation must fill
 * structMyInfo before LoadLocation, SaveHashUnFreeCell or SaveAll use it; edited index sets are
 * regrouped into runs and written back by SaveAll.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
public class CreateMapBusyCell : MonoBehaviour
{
    /// <summary>
    ///  Файл хранения карты
    /// </summary>
    [SerializeField]
    string FileInfoCell="CellBusy_1.txt";
    /// <summary>
    /// входящий массив назначенный для редактора
    /// </summary>
    public StructureMatrix[] myEditCell;
    
    /// <summary>
    /// Raw text of each location record as split by loadInfoRedCell, with the leading '№' removed;
    /// entry 0 is location 1.
    /// </summary>
    public string[] dataLocationInfoCell;
    [SerializeField]
    Renderer renderLocation;
    /// <summary>
    /// текстуры для карты
    /// </summary>
    [SerializeField]
    Texture2D[] texLocation;

    /// <summary>
    /// Parsed runs per location, filled by StartLoadLocation; index is the 1-based location number
    /// minus one, and an entry is null when its record yielded nothing.
    /// </summary>
    InfoRedCell[][] structMyInfo;
    /// <summary>
    /// копия подготовительной карты свободных клеток 
    /// </summary>
    public GameObject prefabCopySystemCell;

    public GameObject WorkPlace;

    public string NameRedPlace="PlaceRedLocation_1";
    /// <summary>
    /// Marks listed cells on the coverage; DeleteNonRedCell compares by this material's name, not
    /// by reference.
    /// </summary>
    public Material redMaterial;
    /// <summary>
    /// Given to every cell by ClearCoverage before the listed ones are painted red.
    /// </summary>
    public Material greenMaterial;

    [HideInInspector]
    [SerializeField]
    _MatrixCell Use;

    /// <summary>
    /// Editor test: reads every record, then builds a new coverage copy named Red4 showing only the
    /// fourth record (index 3), with all other cells destroyed; the file needs at least four
    /// records.
    /// </summary>
    [ContextMenu("Тест с загрузкой данных")]
    void DebugLoad()
    {
        dataLocationInfoCell = null;
        dataLocationInfoCell = loadInfoRedCell(FileInfoCell);
        int count=dataLocationInfoCell.Length;
        InfoRedCell[][] mInfo = new InfoRedCell[count][];
        for (int i = 0; i < count; i++)
        {
            mInfo[i] = ToInforedCell(dataLocationInfoCell[i]);
        }
        SetInfoToCoverage(CreateCoverage("Red4"),ToInforedCell(dataLocationInfoCell[3]) , true, true);
    }

    /// <summary>
    /// Sets Free to true on a rectangle of cells, taking rows as 100 cells wide: after countWidth
    /// cells the start moves down one row. Example: startIndex 205, width 3, height 2 sets 205,
    /// 206, 207, 305, 306, 307. Always returns true; zero width or height marks nothing.
    /// </summary>
    public bool SetFillBlock(int startIndex, int countWidth, int countHeight)
    {
        int count=0;
        int allBlock = countWidth * countHeight;
        for (int i = 0; i < allBlock; i++)
        {
            myEditCell[count + startIndex].Free = true;
            if (count + 1 == countWidth)
            {
                startIndex += 100;
                count = 0;
            }
            else
            {
                count++;
            }
        }
        return true;
    }

    /// <summary>
    /// Walks the same rectangle as SetFillBlock and returns false at the first cell whose Free is
    /// already true, so a block can be checked before SetFillBlock places it.
    /// </summary>
    public bool CorrectFillBlock(int startIndex, int countWidth, int countHeight)
    {
        int count = 0;
        int allBlock = countWidth * countHeight;
        for (int i = 0; i < allBlock; i++)
        {
            if (myEditCell[count + startIndex].Free)
            {
                return false;
            }

            if (count + 1 == countWidth)
            {
                startIndex += 100;
                count = 0;
            }
            else
            {
                count++;
            }
        }
        return true;
    }


    /// <summary>
    /// Takes a 1-based location number, rereads the file and replaces all marks in myEditCell with
    /// that record's runs.
    /// </summary>
    public void editApplyCurrentLocationStructure(int numberLocation)
    {
        numberLocation--;
        dataLocationInfoCell = null;
        dataLocationInfoCell = loadInfoRedCell(FileInfoCell);
        InfoRedCell[] mInfo = ToInforedCell(dataLocationInfoCell[numberLocation]);
       
        ApplyInfoUnFreeCell(mInfo, ref myEditCell);
    }

    /// <summary>
    /// Clears every cell first, so only this record's cells end with Free true; each run covers
    /// startIndex through startIndex + lengthInterval.
    /// </summary>
    void ApplyInfoUnFreeCell(InfoRedCell[] myInfo, ref StructureMatrix[] workStructure)
    {
        if (myInfo != null && workStructure != null)
        {
            ClearArrayCell(ref workStructure);

            int countInfo = myInfo.Length;
            for (int i = 0; i < countInfo; i++)
            {
                workStructure[myInfo[i].startIndex].Free = true;
                if (myInfo[i].lengthInterval > 0)
                {
                    for (int j = 1; j <= myInfo[i].lengthInterval; j++)
                    {
                        int indexBox = myInfo[i].startIndex + j;
                        workStructure[indexBox].Free = true;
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
    /// Rewrites the whole file from structMyInfo, numbering records from 1 in array order; nothing
    /// is written when structMyInfo is null or empty.
    /// </summary>
    public void SaveAll()
    {
        if(structMyInfo!=null && structMyInfo.Length>0)
        {
            string saveString=string.Empty;
            for (int i = 0; i < structMyInfo.Length; i++)
            {
                // Each record is '№n,' then the run list, which ends with a comma, then
                // ControlLevel.nW; ToInforedCell skips the number token and the token after the
                // last comma when reading back.
                saveString += "№" + (i + 1).ToString() + "," + GetInfoBlockUnFreeCell(structMyInfo[i])+ControlLevel.nW;
            }
            FileDataTools.SaveFile(Application.dataPath + "/Resources/Data/" + FileInfoCell, saveString, false);
        }
    }

    /// <summary>
    /// Replaces one location's runs in memory only, regrouping the index set into runs; the file
    /// changes only when SaveAll runs. numberLocation is 1-based.
    /// </summary>
    public void SaveHashUnFreeCell(int numberLocation, HashSet<int> UnFreeCellHash)
    {
        if (structMyInfo != null && structMyInfo.Length >= numberLocation)
        {
            InfoRedCell[] newInfo = GetInfoStructUnFreeIndex(UnFreeCellHash);
            structMyInfo[numberLocation - 1] = newInfo; 
        }
    }

    /// <summary>
    /// Fills retInfo with every cell index of a 1-based location. The caller's set is cleared
    /// first, then, if the record exists, the reference is replaced by a new set; for a missing or
    /// null record the caller keeps the emptied set.
    /// </summary>
    public void FillUnFreeCellHashSet(int numberLocation, ref HashSet<int> retInfo)
    {
        if (structMyInfo != null)
        {
            numberLocation--;
            retInfo.Clear();
            if (numberLocation < structMyInfo.Length)
            {

                if (structMyInfo[numberLocation] != null)
                {
                    retInfo = GetHashUnFreeIndex(structMyInfo[numberLocation]);
                }
            }
        }
        else
        {
            Debug.Log("1:Проблема с выделением массива не свободных клеток из структуры");
        }
    }

    public void editStatePlaceCoverage(bool state)
    {
        if (prefabCopySystemCell != null)
        {
            prefabCopySystemCell.SetActiveRecursively(state);
        }
    }

    public bool editgetStateCoverage()
    {
        return prefabCopySystemCell != null ? prefabCopySystemCell.active : false;
    }

    /// <summary>
    /// Editor path: rereads the file, sets the texture through sharedMaterial, which changes the
    /// material asset itself, and paints the record on prefabCopySystemCell without deleting
    /// unmarked cells. The texture is skipped when there are fewer textures than locations.
    /// </summary>
    public void editLoadLocation(int numberLocation)
    {
        numberLocation--;
        dataLocationInfoCell = null;
        dataLocationInfoCell = loadInfoRedCell(FileInfoCell);
        if (renderLocation != null && texLocation != null)
        {
            if (numberLocation < texLocation.Length)
            {
                renderLocation.sharedMaterial.mainTexture = texLocation[numberLocation];
            }
        }
        
        InfoRedCell[] mInfo = ToInforedCell(dataLocationInfoCell[numberLocation]);
        SetInfoToCoverage(mInfo);
    }

    /// <summary>
    /// Runtime path from the cached structMyInfo, so StartLoadLocation must have run;
    /// renderer.material gives this renderer its own material copy and leaves the shared asset
    /// unchanged.
    /// </summary>
    public void LoadLocation(int numberLocation)
    {
        numberLocation--;
        if (renderLocation != null && texLocation != null)
        {
            if (numberLocation < texLocation.Length)
            {
                renderLocation.material.mainTexture = texLocation[numberLocation];
            }
        }
        SetInfoToCoverage(structMyInfo[numberLocation]);

    }

    /// <summary>
    /// Parses every record of the file into structMyInfo, discarding the previous cache, then shows
    /// the given 1-based location.
    /// </summary>
    public void StartLoadLocation(int numberLocation)
    {
        structMyInfo = null;
        dataLocationInfoCell = null;
        dataLocationInfoCell = loadInfoRedCell(FileInfoCell);
        int count = dataLocationInfoCell.Length;
        structMyInfo = new InfoRedCell[count][];
        for (int i = 0; i < count; i++)
        {
            structMyInfo[i] = ToInforedCell(dataLocationInfoCell[i]);
        }
        LoadLocation(numberLocation);
    }

    /// <summary>
    /// Parses one record string into runs. Tokens are split on commas; the first (record number)
    /// and last (text after the final comma) are skipped, and tokens of three characters or fewer
    /// are dropped. Example: '2,0012-3,0040,end' gives runs (12, 3) and (40, 0). Returns null for
    /// empty text or fewer than three tokens.
    /// </summary>
    public static InfoRedCell[] ToInforedCell(string parseInfo)
    {
        InfoRedCell[] info = null;
        if (!string.IsNullOrEmpty(parseInfo))
        {
            string[] split = parseInfo.Split(',');
            int countUnFree = split.Length - 2;
            if (countUnFree > 0)
            {
                info = new InfoRedCell[countUnFree];
                int countValidInfo = 0;
                int lengthString = 0;
                for (int i = 1; i <= countUnFree; i++)
                {
                    lengthString = split[i].Length;
                    if (lengthString > 3)
                    {
                        InfoRedCell newInfo = new InfoRedCell();
                        newInfo.Init(split[i], lengthString);
                        info[countValidInfo] = newInfo;
                        countValidInfo++;
                    }
                }
                if(countValidInfo<countUnFree)
                {
                    // Shrinks the array to the tokens kept; it can end empty when every token was
                    // too short.
                    System.Array.Resize(ref info, countValidInfo);
                }
               return info;
            }
        }
        return info;
    }

    /// <summary>
    /// Repaints prefabCopySystemCell with clearing on and unmarked cells kept.
    /// </summary>
    void SetInfoToCoverage(InfoRedCell[] myInfo)
    {
        SetInfoToCoverage(prefabCopySystemCell.transform, myInfo, true, false);
    }

    void SetInfoToCoverage(Transform workPlace, InfoRedCell[] myInfo, bool deleteFreeCell)
    {
        SetInfoToCoverage(prefabCopySystemCell.transform, myInfo, true, deleteFreeCell);
    }

    InfoRedCell[] ToInfoRedCell(int numberLocation)
    {
        return ToInfoRedCell(numberLocation, dataLocationInfoCell, true);
    }

    InfoRedCell[] ToInfoRedCell(int numberLocation, string[] dataLocation)
    {
        return ToInfoRedCell(numberLocation, dataLocation, true);
    }
    
    /// <summary>
    /// Here numberLocation is 0-based. With updateData set or no data given, the file is reread
    /// into the local parameter only, leaving dataLocationInfoCell unchanged. Logs and returns null
    /// when the index is out of range or the record is empty.
    /// </summary>
    InfoRedCell[] ToInfoRedCell(int numberLocation, string[] dataLocation, bool updateData)
    {
        if (updateData || dataLocation == null)
        {
            dataLocation = loadInfoRedCell(FileInfoCell);
        }
        if (dataLocation != null && numberLocation >= 0 && numberLocation < dataLocation.Length)
        {
            if (!string.IsNullOrEmpty(dataLocation[numberLocation]))
            {
                return ToInforedCell(dataLocation[numberLocation]);
            }
        }
        Debug.Log("Не удалось выделить структуру из заданного массива данных: Function-ToInfoRedCell");
        return null;
    }

    /// <summary>
    /// Encodes one location's runs and saves them to the named file, passing true as SaveFile's
    /// third argument where SaveAll passes false; an empty encoding writes nothing.
    /// </summary>
    void saveBlockInfo(InfoRedCell[] myInfo, string nameFile)
    {
        string saveString = GetInfoBlockUnFreeCell(myInfo);
        if (!string.IsNullOrEmpty(saveString))
        {
            FileDataTools.SaveFile(Application.dataPath + "/Resources/Data/" + nameFile, saveString, true);
        }
    }

    /// <summary>
    /// Splits text on '№' and returns every piece after the first, so anything before the first '№'
    /// is dropped; logs and returns null for empty text or text without '№'.
    /// </summary>
    public static string[] parseTextInfoLocation(string load)
    {
        if (!string.IsNullOrEmpty(load))
        {
            string[] textInfo = load.Split('№');
            int count = textInfo.Length - 1;
            if (textInfo != null && count > 0)
            {
                string[] mInfo = new string[count];
                for (int i = 1; i <= count; i++)
                {
                    mInfo[i - 1] = textInfo[i];
                }
                return mInfo;
            }
            Debug.Log("2:Проблема считать данные о занятых клетках из файла: ");
        }
        else
        {
            Debug.Log("1:Проблема считать данные о занятых клетках из файла: ");
        }
        return null;
    }

    /// <summary>
    /// Same splitting as parseTextInfoLocation, applied to the named file under
    /// Application.dataPath + /Resources/Data/.
    /// </summary>
    public static string[] loadInfoRedCell(string _FileInfoCell)
    {
        string load = FileDataTools.ReadFile(Application.dataPath + "/Resources/Data/" + _FileInfoCell);
        if (!string.IsNullOrEmpty(load))
        {
            string[] textInfo = load.Split('№');
            int count = textInfo.Length - 1;
            if (textInfo != null && count > 0)
            {
                string[] mInfo = new string[count];
                for (int i = 1; i <= count; i++)
                {
                    mInfo[i - 1] = textInfo[i];
                }
                return mInfo;
            }
            Debug.Log("2:Проблема считать данные о занятых клетках из файла: "+_FileInfoCell);
        }
        else
        {
            Debug.Log("1:Проблема считать данные о занятых клетках из файла: "+_FileInfoCell);
        }
        return null;
    }

    /// <summary>
    /// Sets Free to false on every cell, the state expected before a record is applied.
    /// </summary>
    public void ClearArrayCell(ref StructureMatrix[] myArray)
    {
        int count = myArray.Length;
        for (int i = 0; i < count; i++)
        {
            myArray[i].Free = false;
        }
    }

    /// <summary>
    /// Repaints each direct child green. The object is deactivated during the change and
    /// reactivated only if it was active before, so a hidden coverage stays hidden.
    /// </summary>
    public void ClearCoverage(Transform placeCover)
    {
        bool activeObject = placeCover.gameObject.active;
        placeCover.gameObject.SetActiveRecursively(false);
        Renderer mrender;
        foreach (Transform itemBox in placeCover)
        {
            mrender = itemBox.renderer;
            if (mrender.sharedMaterial != greenMaterial)
            {
                mrender.sharedMaterial = greenMaterial;
            }
        }
        if (activeObject)
        {
            placeCover.gameObject.SetActiveRecursively(true);
        }
    }

    public void ClearCoverage(GameObject placeCover)
    {
        bool activeObject = placeCover.active;
        placeCover.SetActiveRecursively(false);
        Renderer mrender;
        foreach (Transform itemBox in placeCover.transform)
        {
            mrender = itemBox.renderer;
            if (mrender.sharedMaterial != greenMaterial)
            {
                mrender.sharedMaterial = greenMaterial;
            }
        }
        if (activeObject)
        {
            placeCover.SetActiveRecursively(true);
        }
    }

    
    void SetInfoToStructure(InfoRedCell[] myInfo, ref StructureMatrix[] workStructure,ref HashSet<int> retInfo)
    {
        SetInfoToStructure(ref workStructure, myInfo, true, ref retInfo);
    }

    /// <summary>
    /// Applies with clearing on; the collected indices go into a local set that is then dropped.
    /// </summary>
    void SetInfoToStructure(InfoRedCell[] myInfo, ref StructureMatrix[] workStructure)
    {
        HashSet<int> hash = new HashSet<int>();
        SetInfoToStructure(ref workStructure, myInfo, true, ref hash);
    }

    /// <summary>
    /// Expands runs into every cell index they cover, e.g. (12, 3) adds 12, 13, 14, 15; a null
    /// array gives an empty set and a log line.
    /// </summary>
    HashSet<int> GetHashUnFreeIndex(InfoRedCell[] myInfo)
    {
        HashSet<int> retInfo = new HashSet<int>();
        if (myInfo != null )
        {

            int countInfo = myInfo.Length;
            for (int i = 0; i < countInfo; i++)
            {
                retInfo.Add(myInfo[i].startIndex);
                if (myInfo[i].lengthInterval > 0)
                {
                    for (int j = 1; j <= myInfo[i].lengthInterval; j++)
                    {
                        int indexBox = myInfo[i].startIndex + j;
                        retInfo.Add(indexBox);
                    }
                }
            }
        }
        else
        {
            Debug.Log("Невозможно выделить данные");
        }
        return retInfo;
    }
    /// <summary>
    /// Наложить данные о структуре
    /// </summary>
    /// <param name="retInfo"> данные возвращаются для добавления в лист свободных клеток</param>
    void SetInfoToStructure(ref StructureMatrix[] workStructure,InfoRedCell[] myInfo, bool clear, ref HashSet<int> retInfo)
    {
        // Marks each run on the structure and adds the same indices to retInfo, which is emptied
        // first; without clear, earlier marks stay but are not in the set.
        if (myInfo != null && workStructure != null)
        {
            retInfo.Clear();
            if (clear)
            {
                ClearArrayCell(ref workStructure);
            }

            int countInfo = myInfo.Length;
            for (int i = 0; i < countInfo; i++)
            {
                workStructure[myInfo[i].startIndex].Free = true;
                retInfo.Add(myInfo[i].startIndex);
                if (myInfo[i].lengthInterval > 0)
                {
                    for (int j = 1; j <= myInfo[i].lengthInterval; j++)
                    {
                        int indexBox = myInfo[i].startIndex + j;
                        workStructure[indexBox].Free = true;
                        retInfo.Add(indexBox);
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
    /// Наложить данные
    /// </summary>
    void SetInfoToCoverage(Transform workPlace, InfoRedCell[] myInfo,bool clear,bool deleteFreeCell)
    {
        // Child i of workPlace is cell i, so each run paints children startIndex through
        // startIndex + lengthInterval red. The object stays inactive while painting and is always
        // activated at the end, whatever its earlier state.
        if (workPlace != null)
        {
            GameObject allPlace = workPlace.gameObject;
            allPlace.SetActiveRecursively(false);
            if (clear)
            {
                ClearCoverage(allPlace);
            }
            if (myInfo != null)
            {
                int countInfo = myInfo.Length;
                for (int i = 0; i < countInfo; i++)
                {
                    workPlace.GetChild(myInfo[i].startIndex).renderer.sharedMaterial = redMaterial;
                    if (myInfo[i].lengthInterval > 0)
                    {
                        for (int j = 1; j <= myInfo[i].lengthInterval; j++)
                        {
                            int indexBox = myInfo[i].startIndex + j;
                            workPlace.GetChild(indexBox).renderer.sharedMaterial = redMaterial;
                        }
                    }
                }
            }
            // Deleting after painting removes every child that is not red, leaving only the
            // record's cells.
            if (deleteFreeCell)
            {
                DeleteNonRedCell(workPlace);
            }
            workPlace.gameObject.SetActiveRecursively(true);
        }
        else
        {
            Debug.Log("Невозможно наложить структуру на покрытие");
        }
    }

    /// <summary>
    /// Создать игровое покрытие
    /// </summary>
    Transform CreateCoverage( string nameCoverage)
    {
        // Returns an inactive, renamed copy of prefabCopySystemCell, or null when no prefab is
        // set; SetInfoToCoverage activates it after painting.
        if (prefabCopySystemCell != null)
        {
            GameObject newObject =  Instantiate(prefabCopySystemCell) as GameObject;
            Transform myTransform = newObject.transform;
            myTransform.gameObject.SetActiveRecursively(false);
            myTransform.name = nameCoverage;
            return myTransform;
        }
        return null;
    }

    /// <summary>
    /// Удалить неиспользуемые клетки
    /// </summary>
    void DeleteNonRedCell( Transform parseTrans)
    {
        Renderer mrender;
        string nameMaterial = redMaterial.name;
        // Children are found by name, the cell index as text, not by position, so destroying one
        // does not shift later lookups; the count is read once before any deletion. A child stays
        // only if its material name equals redMaterial's name.
        int countChild=parseTrans.GetChildCount();
        for (int i = 0; i < countChild; i++)
        {
            Transform curentObject = parseTrans.FindChild(i.ToString());
            if(curentObject)
            {
                mrender = curentObject.renderer;
                if (!mrender.sharedMaterial.name.Equals(nameMaterial))
                {
                    DestroyImmediate(curentObject.gameObject);
                }
            }
        }
    }

    void LoadDataLocation()
    {
        dataLocationInfoCell = loadInfoRedCell(FileInfoCell);
    }

    /// <summary>
    /// Collects indices whose Free is true, scanning in ascending order; returns null for a null
    /// array.
    /// </summary>
    int[] GetArrayUnFreeCellIndex(StructureMatrix[] myArrayCell)
    {
        if (myArrayCell != null)
        {
            HashSet<int> newHash=new HashSet<int>();
            int length = myArrayCell.Length;
            int countNoFreecCell=0;
            for (int i = 0; i < length; i++)
            {
                if (myArrayCell[i].Free)
                {
                    countNoFreecCell++;
                    newHash.Add(i);
                }
            }
            int[] retInfo=new int[countNoFreecCell];
            newHash.CopyTo(retInfo);
            return retInfo;
        }
        return null;
    }

    int LengthInterval(int startIndex, StructureMatrix[] controlInfo)
    {
        return LengthInterval(startIndex, true, controlInfo);
    }

    /// <summary>
    /// Counts consecutive cells from startIndex whose Free equals stateControl, stopping at the
    /// first that differs. Example: Free true at 3, 4, 5 and false at 6 gives 3 for startIndex 3.
    /// </summary>
    int LengthInterval(int startIndex, bool stateControl, StructureMatrix[] controlInfo)
    {
        int retCounter=0;
        int length = controlInfo.Length;
        for (int i = startIndex; i < length; i++)
        {
            if (controlInfo[i].Free==stateControl)
            {
                retCounter ++;
            }
            else
            {
                i = length;
                break;
            }
        }
        return retCounter;
    }

    /// <summary>
    /// Groups an index set into runs: sorts the indices, then turns each stretch of consecutive
    /// values into one run whose lengthInterval is the stretch length minus one. Example: {10, 5,
    /// 7, 6} sorts to 5, 6, 7, 10 and gives (5, 2) and (10, 0). Returns null for an empty set.
    /// </summary>
    InfoRedCell[] GetInfoStructUnFreeIndex(HashSet<int> myArrayCell)
    {
        if (myArrayCell.Count > 0)
        {
            List<InfoRedCell> mList=new List<InfoRedCell>();
            int allCounter = 0;
            int countNoFreecCell = myArrayCell.Count;
            int[] tempHash = new int[countNoFreecCell];
            myArrayCell.CopyTo(tempHash);
            Array.Sort(tempHash);
            while (allCounter < countNoFreecCell)
            {
                int newLenInt = LengthInterval(allCounter, tempHash);
                InfoRedCell tempInfo = new InfoRedCell();
                tempInfo.Init(tempHash[allCounter], newLenInt-1);
                mList.Add(tempInfo);
                allCounter += newLenInt;
            }
            return mList.ToArray();
        }
        return null;
    }

    /// <summary>
    /// Counts values from position startIndex onward that each rise by exactly one, including the
    /// first, so the result is at least 1. Example: [5, 6, 7, 10] from 0 gives 3; from the last
    /// position it gives 1.
    /// </summary>
    int LengthInterval(int startIndex, int[] controlInfo)
    {
        int retCounter = 1;
        int length = controlInfo.Length-1;
        for (int i = startIndex; i < length; i++)
        {
            if (controlInfo[i+1]-controlInfo[i]==1)
            {
                retCounter++;
            }
            else
            {
                i = length;
                break;
            }
        }
        return retCounter;
    }

    /// <summary>
    /// Encodes a set of indices as text: sorted stretches become 'start-extra,' and single cells
    /// 'start,', e.g. {5, 6, 7, 10} gives '5-2,10,'. Start indices are not padded here.
    /// ControlLevel.nW plus a comma follows the 16th, 31st, 46th entry and so on.
    /// </summary>
    string GetInfoBlockUnFreeCell(HashSet<int> myArrayCell)
    {
        if(myArrayCell!=null)
        {
            StringBuilder sb = new StringBuilder();
            int allCounter=0;
            int countNoFreecCell = myArrayCell.Count;
            int countLine = 0;
            string currentInfo = string.Empty;
            string sizeSymbol="-";
            string lineSymbol=",";
            
            int[] tempHash = new int[countNoFreecCell];
            myArrayCell.CopyTo(tempHash);
            Array.Sort(tempHash);
            while (allCounter < countNoFreecCell)
            {
                currentInfo = tempHash[allCounter].ToString();
                int lengthCurrentInterval = LengthInterval(allCounter, tempHash)-1;
                if (lengthCurrentInterval > 0)
                {
                    currentInfo = currentInfo + sizeSymbol + lengthCurrentInterval.ToString() + lineSymbol;
                    // Skips the rest of the stretch; the increment below then steps onto the next
                    // value.
                    allCounter += lengthCurrentInterval;
                }
                else
                {
                    currentInfo = currentInfo + lineSymbol;
                }
                sb.Append(currentInfo);
                if(countLine>0 && countLine%15==0)
                {
                    sb.Append(ControlLevel.nW+",");
                }
                countLine++;
                allCounter++;
            }
            return sb.ToString();
        }
        return string.Empty;        
    }

    /// <summary>
    /// Encodes stored runs one entry per run in the same comma format, with the same periodic
    /// ControlLevel.nW breaks; run (12, 3) becomes '0012-3,'.
    /// </summary>
    string GetInfoBlockUnFreeCell(InfoRedCell[] myArrayCell)
    {
        if (myArrayCell != null)
        {
            StringBuilder sb = new StringBuilder();
            int allCounter=0;
            int countNoFreecCell = myArrayCell.Length;
            int countLine = 0;
            string currentInfo = string.Empty;
            string sizeSymbol="-";
            string lineSymbol=",";
      
            while (allCounter < countNoFreecCell)
            {
                // Four digits, as InfoRedCell.Init reads the start index back.
                currentInfo = myArrayCell[allCounter].startIndex.ToString("0000");
                int lengthCurrentInterval = myArrayCell[allCounter].lengthInterval;
                if (lengthCurrentInterval > 0)
                {
                    currentInfo = currentInfo + sizeSymbol + lengthCurrentInterval.ToString() + lineSymbol;
                }
                else
                {
                    currentInfo = currentInfo + lineSymbol;
                }
                sb.Append(currentInfo);
                if (countLine > 0 && countLine % 15 == 0)
                {
                    sb.Append(ControlLevel.nW + ",");
                }
                countLine++;
                allCounter++;
            }
            return sb.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Encodes a structure's marked cells: each marked index starts an entry, its stretch is
    /// measured on the structure with LengthInterval, and the covered indices are skipped. Example:
    /// Free true at 3, 4, 5 and 9 gives '3-2,9,'.
    /// </summary>
    string GetInfoBlockUnFreeCell(StructureMatrix[] myArrayCell)
    {
        if(myArrayCell!=null)
        {
            StringBuilder sb=new StringBuilder();
            int countNoFreecCell = 0;
            int allCounter=0;
            int countLine = 0;
            string currentInfo = string.Empty;
            string sizeSymbol = "-";
            string lineSymbol = ",";
            int[] TempArray = GetArrayUnFreeCellIndex(myArrayCell);
            countNoFreecCell = TempArray.Length;
            while (allCounter < countNoFreecCell)
            {
                currentInfo = TempArray[allCounter].ToString();
                int lengthCurrentInterval = LengthInterval(TempArray[allCounter], myArrayCell);
                // A stretch of 1 is a single cell, so only longer stretches get a '-extra' part.
                if (lengthCurrentInterval > 1)
                {
                    lengthCurrentInterval--;
                    currentInfo = currentInfo + sizeSymbol + lengthCurrentInterval.ToString()+lineSymbol;
                    allCounter += lengthCurrentInterval;
                }
                else
                {
                    currentInfo = currentInfo+lineSymbol;
                }
                sb.Append(currentInfo);
                if (countLine>0 && countLine % 15 == 0)
                {
                    sb.Append(ControlLevel.nW + ",");
                }
                countLine++;
                allCounter++;
            }
            return sb.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Editor command: points myEditCell at the myCell array of the _MatrixCell component on this
    /// object.
    /// </summary>
    [ContextMenu("Сделать копию массива клеток")]
    void CopyArrayCell()
    {
        myEditCell = GetComponent<_MatrixCell>().myCell;
    }

}

/// <summary>
/// информация для работы с занятыми клетками из файла
/// </summary>
[System.Serializable]
public class InfoRedCell
{
    public int startIndex;
    /// <summary>
    /// Number of cells after startIndex in the run, so the run covers lengthInterval + 1 cells; 0
    /// means a single cell.
    /// </summary>
    public int lengthInterval;
    public InfoRedCell() { }
    public void Init(int _startIndex, int _lenInt)
    {
        startIndex = _startIndex;
        lengthInterval = _lenInt;
    }

    /// <summary>
    /// Reads a token of four start digits, optionally followed by one separator character and the
    /// extra-cell count: '0012-3' gives start 12 and length 3, '0040' gives start 40. When len is 4
    /// or less, lengthInterval keeps its current value.
    /// </summary>
    public void Init(string line, int len)
    {
        string startLine = line.Substring(0, 4);
        if (len > 4)
        {
            lengthInterval = myTools.IntParse(line.Substring(5, len - 5));
        }
        startIndex = myTools.IntParse(startLine);
    }
    public override string ToString()
    {
        return "Start Index: " + startIndex.ToString() + " Length Interval:"+lengthInterval.ToString() ;
    }
}
