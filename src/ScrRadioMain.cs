/*
 * Runs a radio-repair dial puzzle. Three regulators start on random digits from 0 to 9, and each
 * left-click release on a layer-23 collider named 0, 1 or 2 turns that dial one digit, or 36
 * degrees, further. After every turn ReSearch compares all dials with their targets 8, 1 and 4. A
 * full match plays the success sound, calls DeActivRadioRepair(false) and activates tEfect. Update
 * then switches from Cast to Walk, which moves tEfect along twelve waypoints and destroys it at
 * the last one.
 */
#region

using UnityEngine;

#endregion

public class ScrRadioMain : MonoBehaviour
{
    #region объявление переменных

    public Camera myCamera;
    public Transform tEfect;


    public Transform[] arTRegulators = new Transform[3];
    /// <summary>
    /// Each entry pairs a dial transform with its current and needed digit; filled in Start in the
    /// order of arTRegulators.
    /// </summary>
    private readonly RegulatorInfo[] arRegulatorInfo = new RegulatorInfo[3];

    private Vector3[] arRouteForEffect = new Vector3[12];
    // Label
    public UILabel btnExit;
    public UILabel uilHelpMes;

    #endregion

    #region Start

    private void Start()
    {
        for (int i = 0; i < arTRegulators.Length; i++)
        {
            // Random.Range with ints excludes 10, so each dial starts on a digit from 0 to 9 and
            // may already show its target.
            arRegulatorInfo[i] = new RegulatorInfo(Random.Range(0, 10), arTRegulators[i], 0);
        }

        // These targets replace the 0 passed to the constructor.
        arRegulatorInfo[0].NeedNumer = 8;
        arRegulatorInfo[1].NeedNumer = 1;
        arRegulatorInfo[2].NeedNumer = 4;

        float YPos = 1;

        // Every waypoint sits at the same height, YPos + 1000 = 1001.
        arRouteForEffect[0] = new Vector3(2984, YPos + 1000, 42.56f);
        arRouteForEffect[1] = new Vector3(2988, YPos + 1000, 42.68f);
        arRouteForEffect[2] = new Vector3(2988.4f, YPos + 1000, 43.7f);
        arRouteForEffect[3] = new Vector3(2994.2f, YPos + 1000, 43.8f);
        arRouteForEffect[4] = new Vector3(2994.36f, YPos + 1000, 44.64f);
        arRouteForEffect[5] = new Vector3(3004.87f, YPos + 1000, 44.59f);
        arRouteForEffect[6] = new Vector3(3005, YPos + 1000, 41.35f);
        arRouteForEffect[7] = new Vector3(3008.46f, YPos + 1000, 41.36f);
        arRouteForEffect[8] = new Vector3(3008.7f, YPos + 1000, 47.43f);
        arRouteForEffect[9] = new Vector3(3013.7f, YPos + 1000, 47.41f);
        arRouteForEffect[10] = new Vector3(3013.7f, YPos + 1000, 44);
        arRouteForEffect[11] = new Vector3(3016.27f, YPos + 1000, 44);

        // Label
        btnExit.text = LangXML.Label(170);
        uilHelpMes.text = LangXML.Label(280);
    }

    #endregion

    #region Update

    private Ray r;

    private RaycastHit hit;
    private string NameCurCast;

    private void Update()
    {
        if (!bStartGameOver)
            Cast();
        else
            Walk();
    }

    #endregion

    #region Walk

    private int CurIndex;
    private bool bStartGameOver;

    /// <summary>
    /// Moves tEfect by ten times its remaining offset per second, so it slows as it nears a
    /// waypoint and counts the waypoint reached within 1 unit. After the last waypoint the object
    /// is destroyed; from the next frame on tEfect compares equal to null, which stops further
    /// indexing past the end of the array.
    /// </summary>
    private void Walk()
    {
        if (tEfect != null)
        {
            Vector3 Direction = (arRouteForEffect[CurIndex] - tEfect.position)*10;
            if (Direction != Vector3.zero)
                tEfect.Translate(Direction*Time.deltaTime);

            if (Vector3.Distance(tEfect.position, arRouteForEffect[CurIndex]) < 1)
            {
                CurIndex++;

                if (CurIndex == arRouteForEffect.Length)
                    Destroy(tEfect.gameObject);
            }
        }
    }

    #endregion

    #region Cast

    private void Cast()
    {
        r = myCamera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(r, out hit, 50, 1 << 23))
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Exit leaves with true, Sp does nothing, and any other name is read as a dial
                // index.
                NameCurCast = hit.collider.name;
                if (NameCurCast == "Exit") // Выйти из окна миниигры
                    StaticMethods.DeActivRadioRepair(true);
                else if (!NameCurCast.Equals("Sp"))
                    SetAddGradusRegulator(System.Convert.ToInt32(NameCurCast));
            }
        }
    }

    private void SetAddGradusRegulator(int numRegulator)
    {
        // Digits wrap from 9 to 0, and the angle is the digit times 36, e.g. 7 gives 252 degrees.
        arRegulatorInfo[numRegulator].CurNumer++;
        if (arRegulatorInfo[numRegulator].CurNumer == 10)
            arRegulatorInfo[numRegulator].CurNumer = 0;

        Vector3 vs = arRegulatorInfo[numRegulator].trans.localEulerAngles;
        vs.y = arRegulatorInfo[numRegulator].CurNumer*36;
        arRegulatorInfo[numRegulator].trans.localEulerAngles = vs;

        ReSearch();
    }

    #endregion

    #region Nested type: RegulatorInfo

    public class RegulatorInfo
    {
        public int CurNumer;
        public Transform trans;
        public int NeedNumer;

        public RegulatorInfo(int _Numer, Transform _trans, int _NeedNumer)
        {
            CurNumer = _Numer;
            trans = _trans;
            NeedNumer = _NeedNumer;

            Vector3 vs = trans.localEulerAngles;
            // Sets the starting angle at once so the dial shows its random digit.
            vs.y = CurNumer*36;
            trans.localEulerAngles = vs;
        }
    }

    #endregion

    #region ReSearch

    /// <summary>
    /// Plays the switch sound on every turn, then checks whether all three dials show their
    /// targets.
    /// </summary>
    private void ReSearch()
    {
        SoundManager.PlayGUI = msTrack.MGRadioSwitch;
        bool GameComplete = true;
        for (int i = 0; i < arRegulatorInfo.Length; i++)
        {
            if (arRegulatorInfo[i].CurNumer != arRegulatorInfo[i].NeedNumer)
            {
                GameComplete = false;
                break;
            }
        }

        if (GameComplete)
        {
            SoundManager.PlayGUI = msTrack.MGRadioSuccess;
            // Makes Update call Walk instead of Cast, so the dials no longer react to clicks.
            bStartGameOver = true;
            StaticMethods.DeActivRadioRepair(false);

           
            tEfect.gameObject.active = true;
        }
    }

    #endregion
}
