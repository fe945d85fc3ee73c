/*
 * Runs a rotating-tile puzzle of 18 child tiles named 0 to 17. Their starting angles are recorded
 * as the solution, then each tile is turned to a random multiple of 60 degrees. A click queues a
 * tile in lstCkeckInfo through the InfoCheck constructor, and Cast spins every queued tile at 270
 * degrees per second, one 60-degree step at a time. When the queue empties after a click, every
 * tile is compared with its recorded angle, and a full match sets bGameOver. RunPrefab then slides
 * the two sticks back, lifts the board and closes the puzzle; the static myThis lets InfoCheck
 * reach the queue.
 */
#region

using System.Collections.Generic;
using UnityEngine;

#endregion

public class ScrPuzzle : MonoBehaviour
{
    public Transform[] arChecks;
    /// <summary>
    /// Solution angles, read from the tiles before Refresh scrambles them.
    /// </summary>
    public Vector3[] arRoot;

    public List<InfoCheck> lstCkeckInfo; // Лист трансформов с индам циферблата(например из 4х в 1й)
    private Transform myTrans;

    #region объявление переменных

    public Transform tPalkaLeft;
    public Transform tPalkaRight;
    public Camera myCam;

    private Vector3 StartPosPalkaLeft, StartPosPalkaRight;

    private Vector3 myStartPos;

    #endregion

    public static ScrPuzzle myThis;

    // Label
    public UILabel btnExit;
    public UILabel lblText;

    #region Start

    private void Start()
    {
        // Cleared so that Refresh reloads the tiles from the children of this object.
        arChecks = null;


        myTrans = transform;

        StartPosPalkaLeft = tPalkaLeft.position;
        StartPosPalkaRight = tPalkaRight.position;

        myStartPos = myTrans.position;


        Refresh();

        myThis = this;

        // Label
        btnExit.text = LangXML.Label(170);
        lblText.text = LangXML.Label(332);
    }

    #endregion

    #region Refresh

    private void Refresh()
    {
        // если масива arChecks нету по LoadValues 
        if (arChecks == null)
            LoadValues();

        // The sticks start 80 units outward; RunPrefab slides them back once the puzzle is solved.
        tPalkaLeft.position = new Vector3(StartPosPalkaLeft.x - 80, StartPosPalkaLeft.y, StartPosPalkaLeft.z);
        tPalkaRight.position = new Vector3(StartPosPalkaRight.x + 80, StartPosPalkaRight.y, StartPosPalkaRight.z);

        #region рандомим

        int i;
        Vector3 vs;
        for (i = 0; i < arChecks.Length; i++)
        {
            vs = arChecks[i].localEulerAngles;
            // Random.Range with ints excludes the upper bound, so y becomes 60, 120, 180, 240 or
            // 300.
            vs.y = Random.Range(1, 6)*60;

            arChecks[i].localEulerAngles = vs;
        }

        #endregion
        StaticValues.PuzzlesOn = true;
    }

    #endregion

    #region LoadValues

    private void LoadValues()
    {
        arChecks = new Transform[18];
        arRoot = new Vector3[18];
        lstCkeckInfo = new List<InfoCheck>();

        for (int i = 0; i < arChecks.Length; i++)
        {
            // Requires children named 0 to 17; their current angles are taken as the solved state.
            arChecks[i] = myTrans.FindChild(i.ToString());
            arRoot[i] = arChecks[i].localEulerAngles;
        }
    }

    #endregion

    #region Update

    private void Update()
    {
        if (StaticValues.PuzzlesOn) // Если мг включено
        {
            if (!bGameOver)
                Cast();
            else
                RunPrefab();
        }
    }

    #endregion

    #region RunPrefab

    private bool MayStartUp;

    /// <summary>
    /// Moves each stick back toward its start at 75 units per second. As soon as either stick is
    /// home, the board rises at 60 units per second. Once it is 150 units above its start, the
    /// puzzle switches off, resets its flags and calls DeActivatedPuzzles.
    /// </summary>
    private void RunPrefab()
    {
        if (tPalkaRight.position.x > StartPosPalkaRight.x)
        {
            tPalkaRight.position += new Vector3(-(75*Time.deltaTime), 0, 0);
        }
        else
            MayStartUp = true;

        if (tPalkaLeft.position.x < StartPosPalkaLeft.x)
        {
            tPalkaLeft.position += new Vector3(75*Time.deltaTime, 0, 0);
        }
        else
            MayStartUp = true;


        if (MayStartUp)
        {
            myTrans.position += new Vector3(0, 60*Time.deltaTime, 0);
            if (myTrans.position.y > (myStartPos.y + 150))
            {
                StaticValues.PuzzlesOn = false;
                MayStartUp = false;
                bGameOver = false;
                StaticMethods.DeActivatedPuzzles();
            }
        }
    }

    #endregion

    #region Cast

    private Ray r;
    private RaycastHit hit;
    private Transform tCurCheck;

    private void Cast()
    {
        r = myCam.ScreenPointToRay(Input.mousePosition); // Луч в камеру
        if (Physics.Raycast(r, out hit, 100, 1 << 23))
        {
            // Remembers the last hovered tile, never the Exit button.
            if ((tCurCheck != hit.transform) && (hit.collider.name != "Exit"))
                tCurCheck = hit.transform;

            if (Input.GetMouseButtonDown(0))
            {
                if (hit.collider.name != "Exit")
                {
                    // The InfoCheck constructor either adds itself to the queue or adds a step to
                    // an existing entry, so the object is not stored here.
                    new InfoCheck(tCurCheck);
                    NeedSearch = true;
                }
                else
                {
                    SoundManager.PlayGUI = msTrack.clickButton;
                    StaticMethods.DeActivatedPuzzles();
                }
            }
        }


        int i;
        // Each queued tile spins until MayRun says it has reached NextY. With one step left it
        // snaps to (270, NextY rounded, 0) and leaves the queue, and i-- keeps the next entry from
        // being skipped; otherwise it uses up one step and aims 60 degrees further. Example: a
        // tile at 120 clicked twice has NextY 180 and two steps; at 180 the target becomes 240,
        // and at 240 it snaps and is removed.
        for (i = 0; i < lstCkeckInfo.Count; i++)
        {
            if (lstCkeckInfo[i] != null)
            {
                if (MayRun(i))
                {
                    Vector3 vs = lstCkeckInfo[i].tCheck.localEulerAngles;

                    vs.y += 270*Time.deltaTime;
                    lstCkeckInfo[i].tCheck.localEulerAngles = vs;
                }
                else if (lstCkeckInfo[i].CountSteeps == 1)
                {
                    int CorrectY = lstCkeckInfo[i].NextY;
                    CorrectY = roundN(CorrectY);

                    lstCkeckInfo[i].tCheck.localEulerAngles = new Vector3(270, CorrectY, 0);

                    lstCkeckInfo.Remove(lstCkeckInfo[i]);
                    i--;
                }
                else
                {
                    lstCkeckInfo[i].CountSteeps--;
                    // The cast truncates, e.g. 179.8 + 60 gives 239 before roundN lifts it to 240.
                    int CorrectY = (int) (lstCkeckInfo[i].tCheck.localEulerAngles.y + 60);
                    CorrectY = roundN(CorrectY);

                    lstCkeckInfo[i].NextY = CorrectY;

                    if (lstCkeckInfo[i].NextY > 360)
                        lstCkeckInfo[i].NextY -= 360;
                }
            }
        }

        // Checked only after a click, and only once no tile is still turning.
        if (NeedSearch && (lstCkeckInfo.Count == 0))
        {
            NeedSearch = false;
            bGameComplete = true;

            for (i = 0; i < arChecks.Length; i++)
            {
                int CorrectY = (int) arChecks[i].localEulerAngles.y;
                // A tile back at 0 may read 359.x, which rounds to 360: compare modulo 360.
                CorrectY = roundN(CorrectY) % 360;
                if (CorrectY != arRoot[i].y)
                {
                    bGameComplete = false;
                    break;
                }
            }

            if (bGameComplete)
            {
                SoundManager.PlayGUI = msTrack.MGPuzzleSuccess;
                bGameComplete = false;
                bGameOver = true;
            }
        }
    }

    private static float CurY;
    private static int NextY;
   	private bool NeedSearch;
    private bool bGameComplete;
    private bool bGameOver;

    /// <summary>
    /// Rounds to the nearest multiple of 60, with a remainder of exactly 30 rounding down: 89 gives
    /// 60, 91 gives 120 and 90 gives 60.
    /// </summary>
    private static int roundN(int n)
    {
        int ost = n%60;
        if (ost != 0)
        {
            if (ost > 30)
                n += 60 - (n%60);
            else
                n -= n%60;
        }

        return n;
    }


    // 	Если Y текущей камешки меньше Иделального Y для неё, то можно вращать
    private bool MayRun(int c1)
    {
        // Euler y wraps from 359 back to 0, so a target of 360 counts as reached once y is no
        // longer above 290. For example, a tile turning from 300 reads 359 and then about 3, which
        // stops it.
        CurY = lstCkeckInfo[c1].tCheck.localEulerAngles.y;
        NextY = lstCkeckInfo[c1].NextY;
        if (NextY == 360)
        {
            if ((CurY < NextY) && (CurY > 290))
                return true;
        }
        else if (CurY < NextY)
            return true;


        return false;
    }


    #endregion

    #region Nested type: InfoCheck

    /// <summary>
    /// Queue entry holding the turning tile, the steps it still has to turn and the angle at which
    /// the current step ends. Entries are matched by tile name, so a second click on a turning tile
    /// adds a step instead of a new entry.
    /// </summary>
    public class InfoCheck // Класс для добавления спсика вращаемых камешек
    {
        public Transform tCheck;
        public int CountSteeps = 1;
        public int NextY;

        public InfoCheck(Transform _tCheck)
        {
            tCheck = _tCheck;
            SoundManager.PlayGUI = msTrack.MGPuzzleTurn;

            bool MayAdd = true;
            for (int i = 0; i < myThis.lstCkeckInfo.Count; i++) //  перебор всех циферблатов в листе
            {
                if (myThis.lstCkeckInfo[i].tCheck.name == tCheck.name)
                    // если в листе уже есть такой циферблат то добавляем +1 к сложности его разгадывания
                {
                    myThis.lstCkeckInfo[i].CountSteeps++;
                    MayAdd = false;
                    break;
                }
            }
            if (MayAdd)
            {
                myThis.lstCkeckInfo.Add(this); // Если в листе не было такой камешки добавлем её в лист 
                // The first target is the current angle plus 60, rounded; 360 is kept as it is for
                // MayRun, and only values above it wrap.
                int CorrectY = (int) (tCheck.localEulerAngles.y + 60);
                CorrectY = roundN(CorrectY);

                NextY = CorrectY;
                if (NextY > 360)
                    NextY -= 360; // если NextY больше 360 то вычетаем 360
            }
        }
    }

    #endregion
}
