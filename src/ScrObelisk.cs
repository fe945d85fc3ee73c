/*
 * Runs a three-obelisk combination puzzle. Camera raycasts pick an obelisk, Press chooses its step
 * direction and target, and Run slides it there over several frames while its number moves between
 * 1 and 5. After every finished move SearchCombination compares the three numbers with the current
 * row of Recept. Each match advances to the next row, and AddEffect switches on the next tier of
 * effects, labels and sounds. Solving all three rows sets the static bGameWin, which stops Cast,
 * and calls StaticMethods.DeActivObelisk(false). The obelisk array is static and filled by the
 * Obelisk constructor, so Start must allocate it before creating the obelisks.
 */
#region

using UnityEngine;

#endregion

public class ScrObelisk : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every instance and keeps its value between visits; Cast ignores
    /// all input while it is true.
    /// </summary>
    public static bool bGameWin = false;
    public Transform Obelisk1;
    public Transform Obelisk2;
    public Transform Obelisk3;
    /// <summary>
    /// Filled by the Obelisk constructor into the first empty slot in construction order, so
    /// indices 0 to 2 match Obelisk1 to Obelisk3 and the collider names O1 to O3 used in Cast.
    /// </summary>
    private static Obelisk[] arObelisk;
    /// <summary>
    /// Speed is in units per second and SteepZ is the z distance of one number step; with these
    /// values one step takes about 9.3 / 25 ≈ 0.37 s.
    /// </summary>
    private readonly float Speed = 25f;
    private readonly float SteepZ = 9.3f;
    /// <summary>
    /// Row of Recept to be matched next; it reaches 3 once every row is solved.
    /// </summary>
    private int IndexCurRecept;
    /// <summary>
    /// Three rows of target numbers, one per obelisk, solved strictly in row order.
    /// </summary>
    private readonly int[][] Recept = new int[3][];
    public Camera myCamera;
    public UILabel text1;
    public UILabel text2;
    public UILabel text3;

    // Label
    public UILabel uilExit;
    public UILabel uilQw;
    public UILabel uilCompl;
    public GameObject btnComplete;

    /// <summary>
    /// Nine effect objects in three groups of three; AddEffect shows one group per solved row.
    /// </summary>
    public GameObject[] efects = new GameObject[9];
    /// <summary>
    /// Starts at -1 so that the call in Start brings it to 0, the reset case of AddEffect.
    /// </summary>
    private int NumCurEffect = -1;

    private Ray r;

    private RaycastHit hit;

    #region Start

    private void Start()
    {
        // Allocated before the constructors below, which write themselves into it.
        arObelisk = new Obelisk[3];
        // The flag is static: a new visit starts unsolved, or every click would be ignored.
        bGameWin = false;

        LoadRecept();

        #region Obelisk

        // Each Obelisk registers itself in arObelisk, so the result needs no assignment; all three
        // start at number 1.
        new Obelisk(1, Obelisk1);
        new Obelisk(1, Obelisk2);
        new Obelisk(1, Obelisk3);

        #endregion

        AddEffect();



        #region Label

        text1.text = LangXML.Label(172);
        text2.text = LangXML.Label(173);
        text3.text = LangXML.Label(174);
        //==
        uilExit.text = LangXML.Label(170);
        uilQw.text = LangXML.Label(333);
        uilCompl.text = LangXML.Label(1111);
        // -1 marks the timer as unset. The first visit schedules the Complete button 30 seconds
        // ahead, and later visits keep that deadline, so once it has passed the button stays
        // visible.
        if (StaticValues.TimeSeeObeliskBtnComplete == -1)
            StaticValues.TimeSeeObeliskBtnComplete = Time.time + 30;

        if (StaticValues.TimeSeeObeliskBtnComplete > Time.time)
            btnComplete.SetActiveRecursively(false);

        #endregion
    }

    #endregion

    private void LoadRecept()
    {
        Recept[0] = new[] { 3, 1, 2 };
        Recept[1] = new[] { 5, 5, 5 };
        Recept[2] = new[] { 2, 2, 2 };
    }

    #region Update

    private void Update()
    {
        Cast();

        Run();

        // Reveals the Complete button once its deadline passes while the puzzle is open.
        if (StaticValues.TimeSeeObeliskBtnComplete != -1 && !btnComplete.active && StaticValues.TimeSeeObeliskBtnComplete < Time.time)
            btnComplete.SetActiveRecursively(true);
        
    }

    #endregion

    #region Run

    /// <summary>
    /// Advances every moving obelisk by Speed·deltaTime along its local z axis. Once its z passes
    /// NextPos it snaps exactly to NextPos, which discards that frame's overshoot and makes CurPos
    /// a clean start for the next step. Moving down raises the number and moving up lowers it.
    /// SearchCombination runs only at such an arrival.
    /// </summary>
    private void Run()
    {
        int i;
        for (i = 0; i < arObelisk.Length; i++)
        {
            if (arObelisk[i].InRun)
            {
                if (arObelisk[i].ToDown)
                {
                    arObelisk[i].trans.Translate(0, 0, -(Speed*Time.deltaTime));

                    if (arObelisk[i].trans.position.z < arObelisk[i].NextPos.z)
                    {
                        arObelisk[i].InRun = false;
                        arObelisk[i].trans.position = arObelisk[i].NextPos;
                        arObelisk[i].CurPos = arObelisk[i].NextPos;
                        arObelisk[i].CurNumer++;

                        SearchCombination();
                    }
                }
                else
                {
                    arObelisk[i].trans.Translate(0, 0, Speed*Time.deltaTime);

                    if (arObelisk[i].trans.position.z > arObelisk[i].NextPos.z)
                    {
                        arObelisk[i].InRun = false;
                        arObelisk[i].trans.position = arObelisk[i].NextPos;
                        arObelisk[i].CurPos = arObelisk[i].NextPos;
                        arObelisk[i].CurNumer--;

                        SearchCombination();
                    }
                }
            }
        }
    }

    #endregion

    #region SearchCombination

    /// <summary>
    /// Checks the recipe only when no obelisk is still moving. Example: numbers 3,1,2 with
    /// IndexCurRecept 0 match {3,1,2}, so AddEffect shows the first group and IndexCurRecept
    /// becomes 1; the next target is then 5,5,5. The third match sets bGameWin.
    /// </summary>
    private void SearchCombination()
    {
        bool AnyInRun = false;

        int i;
        for (i = 0; i < arObelisk.Length; i++)
            if (arObelisk[i].InRun)
            {
                AnyInRun = true;
                break;
            }


        if (!AnyInRun)
        {
            bool WinCoombination = true;
            for (i = 0; i < arObelisk.Length; i++)
                if (IndexCurRecept < Recept.Length)
                    if (Recept[IndexCurRecept][i] != arObelisk[i].CurNumer)
                    {
                        WinCoombination = false;
                        break;
                    }

            if (WinCoombination)
            {
                AddEffect();

                IndexCurRecept++;
                if (IndexCurRecept == 3)
                {
                    bGameWin = true;
                    StaticMethods.DeActivObelisk(false);
                }
            }
        }
    }

    #endregion

    #region AddEffect

    /// <summary>
    /// Each call moves one case forward. Case 0 hides all effects and the second and third labels.
    /// Cases 1 to 3 show effect groups 0-2, 3-5 and 6-8 in turn, colour the solved row's label
    /// green, reveal the next label and play a sound. Calls past 3 match no case and change
    /// nothing.
    /// </summary>
    private void AddEffect()
    {
        NumCurEffect++;

        switch (NumCurEffect)
        {
            case 0:
                for (int i = 0; i < efects.Length; i++)
                    efects[i].SetActiveRecursively(false);

                text2.gameObject.SetActiveRecursively(false);
                text3.gameObject.SetActiveRecursively(false);
                break;
            case 1:
                efects[0].SetActiveRecursively(true);
                efects[1].SetActiveRecursively(true);
                efects[2].SetActiveRecursively(true);

                text2.gameObject.SetActiveRecursively(true);
                text1.color = Color.green;
           
                SoundManager.PlayGUI = msTrack.MGObeliskSuccess1;

                break;
            case 2:
                efects[0].SetActiveRecursively(false);
                efects[1].SetActiveRecursively(false);
                efects[2].SetActiveRecursively(false);

                efects[3].SetActiveRecursively(true);
                efects[4].SetActiveRecursively(true);
                efects[5].SetActiveRecursively(true);

                text2.color = Color.green;
                text3.gameObject.SetActiveRecursively(true);

                SoundManager.PlayGUI = msTrack.MGObeliskSuccess2;

                break;
            case 3:
                efects[3].SetActiveRecursively(false);
                efects[4].SetActiveRecursively(false);
                efects[5].SetActiveRecursively(false);

                efects[6].SetActiveRecursively(true);
                efects[7].SetActiveRecursively(true);
                efects[8].SetActiveRecursively(true);
                text3.color = Color.green;
                SoundManager.PlayGUI = msTrack.MGObeliskFinal;

                break;
        }
    }

    #endregion

    #region Cast

    /// <summary>
    /// On a left-button release over a layer-23 collider within 100 units, the collider's name
    /// picks the action. Exit leaves via DeActivObelisk(true). Complete marks the puzzle won and
    /// sets TimeToExitFromMiniGame to 0. O1 to O3 press obelisks 0 to 2, and any other name only
    /// logs an error.
    /// </summary>
    private void Cast()
    {
        if (!bGameWin)
        {
            r = myCamera.ScreenPointToRay(Input.mousePosition);

            // 1 << 23 is a layer mask selecting only layer 23.
            if (Physics.Raycast(r, out hit, 100, 1 << 23))
                if (Input.GetMouseButtonUp(0))
                {
                    string curName = hit.collider.name;

                    if (curName == "Exit")
                    {
                        SoundManager.PlayGUI = msTrack.clickButton;
                        StaticMethods.DeActivObelisk(true);
                    }
                    else if (curName == "Complete")
                    {
                        bGameWin = true;
                        StaticMethods.DeActivObelisk(false);

                        StaticMethods.TimeToExitFromMiniGame = 0;
                    }
                    else
                    {
                        SoundManager.PlayGUI = msTrack.MGObeliskMove;

                        if (curName == "O1")
                            Press(0);
                        else if (curName == "O2")
                            Press(1);
                        else if (curName == "O3")
                            Press(2);
                        else
                            Debug.LogError("LannoNia Неизвестный обьект с тегом " + hit.collider.tag + " и именем " + hit.collider.name);
                    }
                }
        }
    }

    #endregion

    #region Press

    private void Press(int _ind)
    {
        if (!arObelisk[_ind].InRun)
        {
            if (arObelisk[_ind].CurNumer == 5)
            {
                arObelisk[_ind].ToDown = false;
                GoUp(_ind);
            }
            else
            {
                if (arObelisk[_ind].CurNumer == 1)
                {
                    arObelisk[_ind].ToDown = true;
                    GoDown(_ind);
                }
                else
                {
                    if (arObelisk[_ind].ToDown)
                        GoDown(_ind);
                    else
                        GoUp(_ind);
                }
            }
            // Set after NextPos is computed, so Run moves toward a valid target from the next
            // frame on.
            arObelisk[_ind].InRun = true;
        }
    }

    #endregion

    #region GoDown

    /// <summary>
    /// Targets one step below the last resting position rather than the live transform, so repeated
    /// steps do not accumulate drift.
    /// </summary>
    private void GoDown(int _ind)
    {
        arObelisk[_ind].NextPos = arObelisk[_ind].CurPos;
        arObelisk[_ind].NextPos.z -= SteepZ;
    }

    #endregion

    #region GoUp

    private void GoUp(int _ind)
    {
        arObelisk[_ind].NextPos = arObelisk[_ind].CurPos;
        arObelisk[_ind].NextPos.z += SteepZ;
    }

    #endregion

    #region Nested type: Obelisk

    public class Obelisk
    {
        public bool InRun;
        public Transform trans;

        #region объявлеие переменных

        public int CurNumer;
        public Vector3 CurPos;

        public Vector3 NextPos;

        public bool ToDown = true;

        #endregion

        #region конструктор

        /// <summary>
        /// The first argument becomes CurNumer, not a position. The new object stores itself in the
        /// first null slot of the static arObelisk, which must already be allocated; with no free
        /// slot it logs an error and stays unregistered.
        /// </summary>
        public Obelisk(int _CurPos, Transform _trans)
        {
            CurNumer = _CurPos;
            trans = _trans;

            CurPos = trans.position;

            bool MayAdd = false;

            for (int i = 0; i < arObelisk.Length; i++)
            {
                if (arObelisk[i] == null)
                {
                    arObelisk[i] = this;
                    MayAdd = true;
                    break;
                }
            }
            if (!MayAdd)
                Debug.LogError("LannoNia Увеличьте размер массива ScrObelisk.arObelisk");
        }

        #endregion
    }

    #endregion
}
