/*
 * Drives the fishing pull meter. StartCatch resets the state; then Update, once every Interval
 * seconds, moves a bar value CurProc and a catch progress ProgressCatch up while the left mouse
 * button is held and down while it is released. CurProc is sent to the renderer's _Progress shader
 * value and tints one fish indicator toward red near either edge. Leaving the 0 to 1.1 range ends
 * in a bad catch, while ProgressCatch passing 1 ends in a good catch. Either ending calls
 * EndNajivka, which closes fishing two seconds later when no bites remain.
 */
using UnityEngine;

public class ScrProgressControl : MonoBehaviour {
    public float Interval = 0.03f;
    /// <summary>
    /// Static flag that lets the first edge hit of each catch pass without a speed-up; StartCatch
    /// sets it back to true.
    /// </summary>
    public static bool First = true;

    // Helthbar
    private Renderer myRend;
    private float CurProc;
    public Transform tFishIndic;
    /// <summary>
    /// The lerp factor per tick is StepChangeColor · smoothDeltaTime, e.g. 30 · 0.016 ≈ 0.48 at 60
    /// fps.
    /// </summary>
    private static float StepChangeColor = 30;
    /// <summary>
    /// Red here marks the indicator's own colour as not yet recorded; StartCatch replaces it on the
    /// first call.
    /// </summary>
    private Color StartColor = Color.red;
    private Color RedColor;

    Vector3 StartPos;
    float DistProgress = 0;
    int NumIndic = 0;

    bool bAddProc = false;
    float TimeNextAdd = 0;

    float ProgressCatch;
    float SpeedAddProgressCatch;

    Vector3 curLocalPosFishIndic;

    /// <summary>
    /// Latch so the speed rises once per entry into an edge zone, not on every tick spent there.
    /// </summary>
    bool Minus1Sec = false;
    

	void Awake () {
        myRend = GetComponent<Renderer>();

       
	}

    void RefreshHB()
    {
        myRend.material.SetFloat("_Progress",CurProc);

        RedColor = Color.red;
    }

    public void StartCatch(float _SpeedAddProgressCatch, float _DistProgress, int _NumIndic)
    {
        SoundManager.PlayGUI = msTrack.FishingPull;

        NumIndic = _NumIndic;

        DistProgress = _DistProgress;

        // The first call records the indicator's resting local position; later calls move it back
        // there.
        if (StartPos == Vector3.zero)
            StartPos = tFishIndic.localPosition;
        else
            tFishIndic.localPosition = StartPos;
        curLocalPosFishIndic = StartPos;
        
        SpeedAddProgressCatch = _SpeedAddProgressCatch;
        
        ProgressCatch = 0;

        First = true;

        // Example: starting at 0.3 with the button held, 15 ticks of 0.04 reach 0.9; with it
        // released, 8 ticks pass below 0 and fail the catch.
        CurProc = 0.3f;

        // Runs before the colour assignment below, because RedColor only holds red after RefreshHB
        // has set it.
        RefreshHB();
        bAddProc = true;

        if (StartColor == Color.red)
            StartColor = ScrFishIndicator.myThis.arRenderers[NumIndic].material.color;
        ScrFishIndicator.myThis.arRenderers[NumIndic].material.color = RedColor;
    }

    void Update()
    {
        AutoAddProc();
    }

    void AutoAddProc()
    {
        if (bAddProc)
        {
            if (TimeNextAdd < Time.time)
            {
                TimeNextAdd = Time.time + Interval;

                if (!Input.GetKey(KeyCode.Mouse0))
                {
                    // Released: progress falls at half the pull rate, and a positive x scale turns
                    // the indicator to face the other way.
                    ProgressCatch -= SpeedAddProgressCatch * 0.5f;
                    AddProc(-0.04f);

                    if (tFishIndic.localScale.x < 0)
                    {
                        Vector3 vs = tFishIndic.localScale;
                        vs.x *= -1;
                        tFishIndic.localScale = vs;
                    }

                    // The indicator's z offset is progress times DistProgress, so progress 1
                    // places it DistProgress beyond its start.
                    curLocalPosFishIndic.z = StartPos.z + (ProgressCatch * DistProgress);
                    tFishIndic.localPosition = curLocalPosFishIndic;
                }
                else
                {
                  
                    ProgressCatch += SpeedAddProgressCatch;
                    AddProc(0.04f);

                    if (tFishIndic.localScale.x > 0)
                    {
                        Vector3 vs = tFishIndic.localScale;
                        vs.x *= -1;
                        tFishIndic.localScale = vs;
                    }

                    curLocalPosFishIndic.z = StartPos.z + (ProgressCatch * DistProgress);
                    tFishIndic.localPosition = curLocalPosFishIndic;
                    
                    // Progress above 1 is the win: the meter stops, and the float shows a good
                    // catch and rises.
                    if (ProgressCatch > 1)
                    {
                        bAddProc = false;
                        EndNajivka();
                        ScrFloat.myThis.FX_FloatSplashConstOff();
                        FishControl.scrFishIndicator.Sleep();
                        ScrFloat.myThis.GoodCatch();
                        ScrFloat.myThis.FloatUp();
                    }
                }
            }

        }
    }

    void EndNajivka()
    {
        // With no bites left, shows a message and schedules DeActivatedFishing by name two seconds
        // later.
        if (ControlWindow.CountBite < 1)
        {
            MessageControl.Show(LangXML.Label(206), 1.5f);
            Invoke("DeActivatedFishing", 2);
        }
    }
    
    

    /// <summary>
    /// Adds count to CurProc and tints the indicator. Below 0.3 the colour fades toward its own
    /// colour when rising and toward red when falling, and above 0.7 the reverse. Between 0.3 and
    /// 0.4 and between 0.6 and 0.7 it snaps to its own colour, while 0.4 to 0.6 leaves it as it is.
    /// </summary>
    void AddProc(float count)
    {
        CurProc+=count;

        if (CurProc > 0 && CurProc < 0.4f)
        {
            if (CurProc<0.3f)
            {
                if (count > 0)
                    ScrFishIndicator.myThis.arRenderers[NumIndic].material.color = Color.Lerp(ScrFishIndicator.myThis.arRenderers[NumIndic].material.color, StartColor, StepChangeColor * Time.smoothDeltaTime);
                else
                    ScrFishIndicator.myThis.arRenderers[NumIndic].material.color = Color.Lerp(ScrFishIndicator.myThis.arRenderers[NumIndic].material.color, RedColor, StepChangeColor * Time.smoothDeltaTime);
            }
            else
                ScrFishIndicator.myThis.arRenderers[NumIndic].material.color = StartColor;
        }
        else if (CurProc > 0.6f && CurProc < 1)
        {
            if (CurProc > 0.7f)
            {
                if (count > 0)
                    ScrFishIndicator.myThis.arRenderers[NumIndic].material.color = Color.Lerp(ScrFishIndicator.myThis.arRenderers[NumIndic].material.color, RedColor, StepChangeColor * Time.smoothDeltaTime);
                else
                    ScrFishIndicator.myThis.arRenderers[NumIndic].material.color = Color.Lerp(ScrFishIndicator.myThis.arRenderers[NumIndic].material.color, StartColor, StepChangeColor * Time.smoothDeltaTime);
            }
            else
                ScrFishIndicator.myThis.arRenderers[NumIndic].material.color = StartColor;
        }

        if (CurProc > 1.1f || CurProc < 0)
        {
            bAddProc = false;
            RefreshHB();
            ScrFloat.myThis.BadCatch();
        	FishControl.scrFishIndicator.Sleep();
        	FishControl.CurStatus = FishControl.FloatStatus.OutSea;
            EndNajivka();
        }
        else
        {
            if (!Minus1Sec)
            {
                // Entering below 0.1 or above 0.9 speeds later ticks by 20 %, e.g. 0.02 becomes
                // 0.024, except on the first such entry of the catch.
                if (CurProc > 0.9f || CurProc < 0.1)
                {
                    Minus1Sec = true;

                    if (First)
                        First = false;
                    else
                    {
                        SpeedAddProgressCatch += (SpeedAddProgressCatch * 0.2f);
                    }

                    
                }
                
            }
            // Clears the latch only once CurProc is back strictly between 0.1 and 0.9.
            if (Minus1Sec&&(CurProc<0.9f && CurProc>0.1))
                Minus1Sec = false;
        }
     
        RefreshHB();
    }

    void DeActivatedFishing()
    {
        StaticMethods.DeActivatedFishing();
        ControlWindow.StateFishingPanel = false;

        // Adds the session's fish to the player total and to the task counter, then zeros it so it
        // is not counted twice.
        Player.CountFishCatch += FishControl.countFishCatch;
        // GTasks Счётчик
        EditorJobs.use.CorrectInstantiateObject(myGameIDs.indCountFishCatch, EditorJobs.typeCondition.CounterObject, FishControl.countFishCatch);
        FishControl.countFishCatch = 0;
    }
}
