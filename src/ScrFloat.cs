/*
 * Moves a fishing float through a cast, a run of random bites, an optional hook and a reel-up,
 * driving particle effects and a flipbook hook texture along the way. FloatInSea places the float
 * at a fixed pose and lets FlyToStartPlace steer it to StaticValues.vecStartFloat, where the
 * status becomes InSea. PecksU then keeps picking a bite group through GetNewPeecks and animating
 * it, while FreeSwim drifts the float sideways between bites. Catch only works while bCatchResult
 * is set (a Big group, until its run ends), and BadCatch or GoodCatch then lead to FloatUp, whose
 * reel-up in WalkUpCatch ends by deactivating the object. Several methods move
 * StaticValues.vecStartFloat, so every later dive and rise is measured from its latest value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ScrFloat : MonoBehaviour
{
    /// <summary>
    /// The bite pattern picked by GetNewPeecks and dispatched by PecksU; LitleBig is animated
    /// exactly like Litle.
    /// </summary>
    private enum GroupPeck
    {
        Empty = 1,
        Litle = 2,
        Big = 3,
        LitleBig = 4
    }

    /// <summary>
    /// The motion a Big bite performs, picked by ChoiceRun and dispatched by PeckBig, whose default
    /// branch handles LeftRight.
    /// </summary>
    private enum BigRun
    {
        Down = 1,
        Up = 2,
        LeftRight = 3
    }

    /// <summary>
    /// The fish rolled in Catch; it selects the indicator image there and the resource and sound in
    /// GoodCatch.
    /// </summary>
    public enum eFishes
    {
        Little = 1,
        LittleMedium = 2,
        Medium = 3,
        MediumHard = 4,
        Hard = 5
    }

    /// <summary>
    /// Start assigns this, so it refers to the most recently started instance.
    /// </summary>
    public static ScrFloat myThis = null;

    /// <summary>
    /// When true, the next PecksU pass calls GetNewPeecks instead of animating; it starts true so a
    /// group is picked after the first dive.
    /// </summary>
    bool bNeedNewChoiseGroup = true;

    /// <summary>
    /// Deadline for an Empty group; the Down run also sets it, and runUp clears it.
    /// </summary>
    float EndTimePecks;

    BigRun ChoiseRun;

    /// <summary>
    /// Yaw rate in degrees per second for Big runs; ChoiceRun rerolls it to an integer from 40 to
    /// 59.
    /// </summary>
    int speedRot = 45;

    bool goLeft = true;

    /// <summary>
    /// Shared translation speed for dives and sideways slides; each bite setup assigns it before
    /// the motion that reads it.
    /// </summary>
    float speed;

    /// <summary>
    /// Yaw offset in degrees, an integer from 20 to 29, that LeftRight runs turn to before sliding.
    /// </summary>
    int procRoot;

    /// <summary>
    /// How far along world X a LeftRight run slides from the anchor's X.
    /// </summary>
    float distanceLeftRightX;

    public float MaxTimeNextPeck = 5;

    /// <summary>
    /// Seconds between hook flipbook frames in FishCoroutine.
    /// </summary>
    float SpeedAnim = 0.07f;

    bool zaglyshkaUp1 = false;

    bool zaglLeftRight = false;

    Vector3 oldRot;

    /// <summary>
    /// Selects the dive phase (true) or the rise or hold phase (false) in PeckLittle and runDown.
    /// </summary>
    bool bDown = true;

    /// <summary>
    /// Rise speed used by PeckLittle after the dive.
    /// </summary>
    public float speedUp = 0.2f;
    public float IntTimeForGoodCatch = 0.3f;

    /// <summary>
    /// End time of the good-catch window; -1 means no window is running.
    /// </summary>
    float EndTimeForGoodCatch = -1;

    public Transform myTrans;

    /// <summary>
    /// Phase flag for runUp: true while turning out, false while waiting and turning back.
    /// </summary>
    private bool bSwim = true;

    private GroupPeck GroupPecks;

    public ScrFishIndicator scrFishIndicator;

    public eFishes CurFish;

    /// <summary>
    /// PecksU waits until Time.time passes this; FlyToStartPlace sets it 4 to 6 seconds ahead after
    /// landing.
    /// </summary>
    public static float TimePause;

    /// <summary>
    /// Caches the hook's original scale before SetBigScale, which derives the enlarged scale from
    /// it, keeps the hook's own material as the empty look and loads the fish material from
    /// Resources.
    /// </summary>
    private void Start()
    {
        myTrans.localEulerAngles = new Vector3(myTrans.localEulerAngles.x + 0.7f, myTrans.localEulerAngles.y, myTrans.localEulerAngles.z);



        renHook.enabled = false;

        StartScaleChild = renHook.transform.localScale;

        SetBigScale();

        mEmpty = renHook.material;
        mFish = (Material)Resources.Load("Prefab/Fishing/ChangeMaterials/FX_FishHook");

        myThis = this;
    }

    /// <summary>
    /// A texture scale of 0.25 on both axes shows one cell of a 4 by 4 atlas; the coroutine is
    /// started by name so FloatInSea can stop it with StopCoroutine("FishCoroutine").
    /// </summary>
    void SetFishHook()
    {
        renHook.material = mFish;
        renHook.material.SetTextureScale("_MainTex", new Vector2(0.25f,0.25f));

        StartCoroutine("FishCoroutine");
    }

    /// <summary>
    /// Restores the full texture so the empty material shows whole.
    /// </summary>
    void SetEmptyHook()
    {
        renHook.material = mEmpty;
        renHook.material.SetTextureScale("_MainTex", Vector2.one);
    }

    private float TimeNextPeck;

    public float MinTimeNextPeck ;

    /// <summary>
    /// While true, Catch hooks a fish; only a Big group sets it, and finished runs or an expired
    /// window clear it.
    /// </summary>
    bool bCatchResult;

    /// <summary>
    /// Original hook scale, restored by BadCatch.
    /// </summary>
    Vector3 StartScaleChild;
    /// <summary>
    /// Enlarged hook scale used by GoodCatch, rerolled by SetBigScale.
    /// </summary>
    Vector3 BigScaleChild;

    /// <summary>
    /// Each step guards itself with its own flags, so all of them are called every unpaused frame
    /// whatever the float status.
    /// </summary>
    private void Update()
    {

        if (FishControl.bPauseFishing)
            return;

        EndFX_FloatSplas();

        PecksU();

        WalkUpCatch();

        FreeSwim();

        FlyToStartPlace();

        TimeForGoodCatch();


    }

    /// <summary>
    /// Parents the constant splash back under the float and stops its emission.
    /// </summary>
    public void FX_FloatSplashConstOff()
    {
        FX_FloatSplashConst.transform.parent = myTrans;
        FX_FloatSplashConst.enableEmission = false;
    }

    /// <summary>
    /// When the window opened by StartTimeForGoodCatch expires, bCatchResult is cleared so a later
    /// Catch does nothing.
    /// </summary>
    void TimeForGoodCatch()
    {
        if (EndTimeForGoodCatch != -1)
        {
            if (EndTimeForGoodCatch < Time.time)
            {
                EndTimeForGoodCatch = -1;
                bCatchResult = false;
            }
        }
    }

    public Transform Par;


    public ParticleSystem FX_FloatWaves;
    public ParticleSystem FX_FloatSplash;
    public ParticleSystem FX_FloatSplashConst;
    public Renderer renHook;

    private Material mEmpty;
    private Material mFish;

    /// <summary>
    /// UV offset of the current flipbook cell; both values stay on multiples of 0.25.
    /// </summary>
    private float _x;
    private float _y;
    /// <summary>
    /// Time at which the one-shot splash started by FX_FloatSplashOn is stopped.
    /// </summary>
    private float TimeEndFX_FloatSplash;

    /// <summary>
    /// Stops the one-shot splash 2 seconds after FX_FloatSplashOn started it.
    /// </summary>
    void EndFX_FloatSplas()
    {
        if (FX_FloatSplash.isPlaying)
        {
            if (TimeEndFX_FloatSplash < Time.time)
            {
                FX_FloatSplashOff();
            }
        }
    }

    void FX_FloatSplashOff()
    {
        FX_FloatSplash.Stop();
    }

    /// <summary>
    /// Loops until stopped, advancing one flipbook cell every SpeedAnim seconds.
    /// </summary>
    public System.Collections.IEnumerator FishCoroutine()
    {
        while (true)
        {
            Anim();
            yield return new WaitForSeconds(SpeedAnim);
        }
    }

    /// <summary>
    /// Applies the current cell, then steps along the row; after x reaches 1 it wraps to 0 and y
    /// advances, and y wraps too, giving 16 frames. Example: at (0.75, 0) that cell is shown and
    /// the next frame is (0, 0.25).
    /// </summary>
    void Anim()
    {


        Vector2 _newvec = new Vector2(_x, _y);

        _x += 0.25f;

        if (_x == 1)
        {
            _x = 0;
            _y += 0.25f;

            if (_y == 1)
            {
                _y = 0;
            }
        }

        renHook.material.SetTextureOffset("_MainTex", _newvec);

    }

    /// <summary>
    /// Set by GoodCatch and cleared by BadCatch; picks the reel-up branch in WalkUpCatch.
    /// </summary>
    public static bool IHaveFish = false;

    /// <summary>
    /// Runs when the status is InSea or Catch and TimePause has passed, or at any time while
    /// bFirstInSea is set, since the || binds after the &amp;&amp;; nothing runs while the float is
    /// still flying in.
    /// </summary>
    void PecksU()
    {

        if (((FishControl.CurStatus == FishControl.FloatStatus.InSea) || (FishControl.CurStatus == FishControl.FloatStatus.Catch)) && (TimePause < Time.time) || bFirstInSea)
        {
            if (!bFlyToStartPlace)
            {
                // The frame that picks a group does not animate; the first dive never picks one,
                // so it finishes as a Litle dive.
                if (bNeedNewChoiseGroup && !bFirstInSea)
                {
                    bNeedNewChoiseGroup = false;
                    GetNewPeecks();
                }
                else
                {
                    if (bFirstInSea)
                    {//первое погружение поплавка . групп клева. в этот момент не важно какой он
                        //будет продолжать опускаться
                        GroupPecks = GroupPeck.Litle;
                    }

                    switch (GroupPecks)
                    {

                        case GroupPeck.Litle:
                            PeckLittle();
                            break;
                        case GroupPeck.Big:
                            PeckBig();
                            break;
                        case GroupPeck.Empty:
                            PecksEmpty();
                            break;

                        case GroupPeck.LitleBig:
                            PeckLittle();
                            break;

                        default:
                            Debug.LogError("Unknown GroupPecks !" + GroupPecks + "!");
                            break;
                    }

                }
            }
        }





    }

    public static bool bWalkUpCatch = false;

    /// <summary>
    /// FloatUp sets this 3 seconds ahead; the reel-up ends when it passes.
    /// </summary>
    private float TimeEndWalkUp;

    private float SpeedUpCatch;

    /// <summary>
    /// Pushes the parent Par forward each frame. With a fish it moves at 0.6 times SpeedUpCatch, so
    /// 13.2 units per second at the starting 22; after 0.5 seconds it marks the float OutSea, keeps
    /// a splash at the hook, speeds up by 30 per second and wiggles. Without a fish it moves at
    /// full speed and speeds up by 70 per second after 0.3 seconds. Both branches deactivate the
    /// GameObject and clear bWalkUpCatch when TimeEndWalkUp passes.
    /// </summary>
    void WalkUpCatch()
    {

        if (bWalkUpCatch)
        {
            if (ScrFloat.IHaveFish)
            {

                Par.position += Par.forward * (SpeedUpCatch * 0.6f) * Time.deltaTime;
                if (TimeEndWalkUp - 2.5f < Time.time)
                {
                    FishControl.CurStatus = FishControl.FloatStatus.OutSea;


                    // Restarts only when the previous burst has ended, so calling it every frame
                    // gives back-to-back 2 second bursts.
                    FX_FloatSplashOn(false);

                    SpeedUpCatch += 30.000002f * Time.deltaTime;

                    // sp is never negative here, so the branches below flip its sign on alternate
                    // frames and the float yaws back and forth by 90 to 119 degrees per second.
                    sp = UnityEngine.Random.Range(90, 120) * Time.deltaTime;

                    if (bValueMinus)
                    {
                        bValueMinus = false;

                        if (sp < 0)
                        {
                            sp = sp * -1;
                        }
                    }
                    else
                    {
                        bValueMinus = true;

                        if (sp > 0)
                        {
                            sp = sp * -1;
                        }
                    }

                    myTrans.Rotate(0, sp, 0);

                    if (TimeEndWalkUp < Time.time)
                    {
                        gameObject.active = false;
                        bWalkUpCatch = false;
                    }
                }
            }
            else
            {
                Par.position += Par.forward * SpeedUpCatch * Time.deltaTime;

                if (TimeEndWalkUp - 2.7f < Time.time)
                {
                    SpeedUpCatch += 70 * Time.deltaTime;

                    if (TimeEndWalkUp < Time.time)
                    {
                        gameObject.active = false;
                        bWalkUpCatch = false;
                    }
                }
            }
        }
    }

    private float sp;

    private bool bValueMinus;


    Vector3 tempVec;

    /// <summary>
    /// Does nothing unless ControlWindow.CountBite is positive. It clears catch state, stops the
    /// hook animation, hides the hook, gives the flight speed 50 and turn rate 5, sets the float's
    /// pose to fixed values and detaches the splash so it stays where it is, then hands control to
    /// FlyToStartPlace.
    /// </summary>
    internal void FloatInSea()
    {
       
       
        if (ControlWindow.CountBite > 0)
        {

            SoundManager.PlayGUI = msTrack.FishingSplash;

            ScrFishIndicator.SetTextButtonCatch(2);

            bCatch = false;

            ControlWindow.NextStateBite = false;

            // Makes PecksU run the first dive right after landing, without waiting for status or
            // pause.
            bFirstInSea = true;

            StopCoroutine("FishCoroutine");

            bWalkUpCatch = false;

            renHook.enabled = false;

            RootSpeed = 5;
            Speed = 50;





            FishControl.SetPosFloat();
            StaticValues.ScrFloat.transform.position = new Vector3(1970, -7, 712);
            StaticValues.ScrFloat.transform.localEulerAngles = new Vector3(0f, 140, 0f);

            FX_FloatSplash.transform.parent = null;
            FX_FloatSplash.transform.localEulerAngles = Vector3.zero;

            StaticValues.ScrFloat.Par = myTrans;
            bFlyToStartPlace = true;
        }
    }
    /// <summary>
    /// Slerp factor for the flight; it grows as the float nears the anchor so the turn tightens.
    /// </summary>
    float RootSpeed;
    bool bFlyToStartPlace;
    float Dist;
    float Speed;
    /// <summary>
    /// Marks a dive that ignores status and pause in PecksU; set on landing and by Catch.
    /// </summary>
    bool bFirstInSea;
    int CountPecks;
    /// <summary>
    /// How far from the anchor a dive goes before it stops.
    /// </summary>
    float DistToDown;
    /// <summary>
    /// Zero means no pause is pending; otherwise the time the current pause ends.
    /// </summary>
    float EndPause;
    /// <summary>
    /// Set by Catch; makes PeckLittle hold the float at the bottom instead of rising.
    /// </summary>
    bool bCatch;
    /// <summary>
    /// Drift direction for FreeSwim: true moves toward lower X.
    /// </summary>
    bool bEmptyLeft;
    float y;
    bool bFreeSwim;
    Vector3 bufVector;
    private float Pause;

    /// <summary>
    /// Runs only until the status is InSea. LookRotation from the anchor toward the float points
    /// forward away from the anchor, so moving along -forward heads to it. Within 7 units the turn
    /// tightens and speed drops by 4 per second; within 2 it snaps to the anchor pose, sets a 4 to
    /// 6 second TimePause, splashes, resets the dive to depth 1 at speed 8 and starts free drift.
    /// </summary>
    void FlyToStartPlace()
    {//лететь в позицию где админ привязал поплавок


        if (bFlyToStartPlace)
        {

            if (FishControl.CurStatus != FishControl.FloatStatus.InSea)
            {

                // Skips the turn when the float is exactly on the anchor, since the look direction
                // would be a zero vector.
                if (StaticValues.vecStartFloat - myTrans.position != Vector3.zero)
                {
                    //поворот
                    myTrans.rotation = Quaternion.Slerp(myTrans.rotation, Quaternion.LookRotation(myTrans.position - StaticValues.vecStartFloat), RootSpeed * Time.deltaTime);
                }

                //движение
                myTrans.position += -myTrans.forward * Speed * Time.deltaTime;

                Dist = Vector3.Distance(myTrans.position, StaticValues.vecStartFloat);

                RootSpeed += 2.0f * Time.deltaTime;

                if (Dist < 7)
                {

                    RootSpeed += 40f * Time.deltaTime;

                    Speed -= 4 * Time.deltaTime;

                    if (Dist < 2)
                    {
                        TimePause = Time.time + UnityEngine.Random.Range(4,7);

                        myTrans.position = StaticValues.vecStartFloat;
                        myTrans.localEulerAngles = StaticValues.rootStartFloat;

                        FX_FloatSplashOn(true);

                        FX_FloatWavesSetPos(false);

                        bFlyToStartPlace = false;


                       

                        bDown = true;
                        speed = 8;
                        DistToDown = 1;
                        FishControl.CurStatus = FishControl.FloatStatus.InSea;

                        CreateFreeWalk();
                    }
                }


            }
        }
    }

    /// <summary>
    /// True plays a splash one unit above the float and always restarts it; false plays one two
    /// units above the hook and only if none is playing. Either way EndFX_FloatSplas stops it 2
    /// seconds later.
    /// </summary>
    void FX_FloatSplashOn(bool  ToFloat)
    {
        if (ToFloat)
        {
            Vector3 posFloat = myTrans.position;
            posFloat.y += 1;
            FX_FloatSplash.transform.position = posFloat;
            FX_FloatSplash.Play();
            TimeEndFX_FloatSplash = Time.time + 2.0f;
        }
        else
        {
            if (!FX_FloatSplash.isPlaying)
            {
                Vector3 posHook = renHook.transform.position;
                posHook.y += 2;
                FX_FloatSplash.transform.position = posHook;
                FX_FloatSplash.Play();
                TimeEndFX_FloatSplash = Time.time + 2.0f;
            }
        }
    }
    /// <summary>
    /// Runs when no pause is pending or during a first dive. The dive moves along local -forward
    /// until the float is DistToDown from the anchor; the rise then moves forward at speedUp until
    /// its z is back at the anchor's z. After the rise a 0.3 to 1.5 second pause starts, and when
    /// it ends the next dive and a new group are requested.
    /// </summary>
    void PeckLittle()
    {
        if ((EndPause == 0) || (bFirstInSea))
        {
            if (bDown)
            {

                // Example for a Litle bite: DistToDown 0.2 and speed 1 + 2 = 3 give a dive of
                // about 0.07 seconds.
                if (Vector3.Distance(myTrans.position, StaticValues.vecStartFloat) < DistToDown)
                {
                    myTrans.Translate(-Vector3.forward * Time.deltaTime * speed);
                }
                else
                {
                    //указали сколько поплавок дошел до дна
                    if (!bCatch)
                    {
                        bDown = false;

                        StartTimeForGoodCatch();
                    }
                    else
                    {
                        bFirstInSea = false;
                        TimePause = Time.time + 500;
                    }
                }


            }
            else
            {

                if (myTrans.position.z < StaticValues.vecStartFloat.z)
                {
                    myTrans.Translate(Vector3.forward * Time.deltaTime * speedUp);
                }
                else
                {
                    if (bFirstInSea)
                    {
                        bFirstInSea = false;
                    }

                    EndPause = UnityEngine.Random.Range(0.3f, 1.5f) + Time.time;

                    // Leaves the button text alone while the indicator shows text 1.
                    if( ScrFishIndicator.oldNumText != 1)
                    ScrFishIndicator.SetTextButtonCatch(2);
                }

            }
        }
        else
        {
            if (EndPause < Time.time)
            {
                bDown = true;
                bNeedNewChoiseGroup = true;
            }
        }
    }

    /// <summary>
    /// Opens a window of IntTimeForGoodCatch seconds, only for a LitleBig group and only if none is
    /// running.
    /// </summary>
    void StartTimeForGoodCatch()
    {
        if ((GroupPecks == GroupPeck.LitleBig) && (EndTimeForGoodCatch == -1))
        {
            EndTimeForGoodCatch = Time.time + IntTimeForGoodCatch;
        }
    }

    /// <summary>
    /// Idle drift while bFreeSwim is set and no Big run is steering the float. It moves along world
    /// X at 0.2 units per second and reverses past x 1963 or below 1944, nudging yaw by 4 degrees
    /// per second only while yaw is inside a narrow band.
    /// </summary>
    void FreeSwim()
    {//для свободного плавания. типо плавает и все...

        if (bFreeSwim && GroupPecks != GroupPeck.Big)
        {

            if (!bEmptyLeft)
            {
                y = myTrans.localEulerAngles.y;

                if ((y > 340 || y < 5))
                {
                    bufVector = myTrans.localEulerAngles;
                    bufVector.y += 4f * Time.deltaTime;
                    myTrans.localEulerAngles = bufVector;

                }

                myTrans.Translate(0.2f * Time.deltaTime, 0, 0, Space.World);

                if (myTrans.position.x > 1963)
                {
                    bEmptyLeft = true;
                }
            }
            else
            {
                y = myTrans.localEulerAngles.y;

                if (((y < 20) || (y > 355)))
                {
                    bufVector = myTrans.localEulerAngles;
                    bufVector.y -= 4f * Time.deltaTime;
                    myTrans.localEulerAngles = bufVector;

                }

                myTrans.Translate(-0.2f * Time.deltaTime, 0, 0, Space.World);

                if (myTrans.position.x < 1944)
                {
                    bEmptyLeft = false;
                }

            }
        }
    }

    /// <summary>
    /// An Empty group makes no motion and asks for a new group once its 3 to 4 seconds pass.
    /// </summary>
    void PecksEmpty()
    {
        if (Time.time > EndTimePecks)
        {


            bNeedNewChoiseGroup = true;
        }
    }

    void PeckBig()
    {
        switch (ChoiseRun)
        {
            case BigRun.Down:
                runDown();
                break;
            case BigRun.Up:
                runUp();
                break;
            default:

                if (goLeft)
                {
                    runLeft();
                }
                else
                {
                    runRight();
                }

                break;
        }

    }

    /// <summary>
    /// Rand runs 1 to 100: 1 to 49 gives Down (49 percent) and 50 to 100 gives LeftRight. EndPause
    /// is zeroed so the run starts at once.
    /// </summary>
    void ChoiceRun()
    {

        int Rand = UnityEngine.Random.Range(1, 101);

        if (Rand < 50)
        {
            ChoiseRun = BigRun.Down;
        }
        else if (Rand < 101)
        {
            ChoiseRun = BigRun.LeftRight;
        }

        EndPause = 0;

        switch (ChoiseRun)
        {
            // Down dives 2 to 3 units at 1 to 3 units per second; waves are left at the current
            // spot.
            case BigRun.Down:

                speed = (UnityEngine.Random.Range(1.0f, 3.0f));

                EndTimePecks = (UnityEngine.Random.Range(3.0f, 5.0f)) + Time.time;
                DistToDown = (UnityEngine.Random.Range(2.0f, 3.0f));

                FX_FloatWavesSetPos(true);

                break;
            case BigRun.Up:
                myTrans.position = new Vector3(myTrans.position.x, StaticValues.vecStartFloat.y, StaticValues.vecStartFloat.z);
                myTrans.localEulerAngles = StaticValues.rootStartFloat;

                FX_FloatWavesSetPos(true);
                break;
            // LeftRight rerolls turn rate, turn offset, slide speed and distance, then picks a
            // side 50/50; waves keep following the float.
            case BigRun.LeftRight:

                speedRot = UnityEngine.Random.Range(40, 60);
                procRoot = UnityEngine.Random.Range(20, 30);



                speed = UnityEngine.Random.Range(0.8f, 1.2f);
                distanceLeftRightX = UnityEngine.Random.Range(1.5f, 2.5f);



                zaglLeftRight = false;

                FX_FloatWavesSetPos(false);

                if (UnityEngine.Random.Range(0, 2) > 0)
                {
                    goLeft = false;
                }
                else
                {
                    goLeft = true;
                }
                break;
            default:
                Debug.LogError("Unknown ChoiseRun " + ChoiseRun);
                break;
        }

    }

    private float TimeEndPeckUp;

    /// <summary>
    /// Turns by speedRot until yaw is 90 degrees past the start yaw, lifts 0.5 units on local Y and
    /// waits 1.5 to 2 seconds, then lowers and turns back. Once yaw is no longer above the start
    /// yaw, or reaches 350 or more, it clears bCatchResult and starts a 0.5 to 1 second pause,
    /// after which all run state resets and a new group is requested.
    /// </summary>
    void runUp()
    {

        if (EndPause == 0)
        {

            if (bSwim)
            {
                //обычные повороты
                if (!zaglyshkaUp1)
                {
                    zaglyshkaUp1 = true;
                }

                if (StaticValues.rootStartFloat.y + 90 > myTrans.localEulerAngles.y)
                {
                    myTrans.Rotate(0, speedRot * Time.deltaTime, 0);
                }
                else
                {
                    myTrans.Translate(0, 0.5f, 0);

                    Pause = Time.time + UnityEngine.Random.Range(1.5f, 2.0f);

                    bSwim = false;

                }

            }
            else
            {
                if (Time.time > Pause)
                {


                    if (zaglyshkaUp1)
                    {
                        zaglyshkaUp1 = false;

                        myTrans.Translate(0, -0.5f, 0);
                    }

                    if (myTrans.localEulerAngles.y > StaticValues.rootStartFloat.y)
                    {
                        if (myTrans.localEulerAngles.y < 350f)
                        {
                            myTrans.Rotate(0, -(speedRot * Time.deltaTime + (2)), 0);
                        }
                        else
                        {
                            bCatchResult = false;
                            EndPause = Time.time + UnityEngine.Random.Range(0.5f, 1f); ;
                        }

                    }
                    else
                    {
                        bCatchResult = false;
                        EndPause = Time.time + UnityEngine.Random.Range(0.5f, 1f); ;
                    }
                }
            }

        }


        if (EndPause != 0)
        {
            if (EndPause < Time.time)
            {
                EndTimePecks = 0;
                EndPause = 0;
                Pause = 0;
                bSwim = true;
                bNeedNewChoiseGroup = true;
            }
        }
    }

    /// <summary>
    /// Turns negatively until yaw leaves the band above 360 minus procRoot and below 50, then snaps
    /// to start yaw minus procRoot, which Unity reads back in 0 to 360 (start 0 with procRoot 25
    /// reads 335). It slides to anchor X plus the distance, turns positively until yaw wraps to 50
    /// or less, then clears bCatchResult and pauses 1.5 to 2.5 seconds. After the pause it turns
    /// positively until yaw plus speedRot reaches start yaw minus 1, then requests a new group.
    /// </summary>
    void runRight()
    {
        if (EndPause == 0)
        {
            if (!zaglLeftRight)
            {
                if ((360 - procRoot < myTrans.localEulerAngles.y || myTrans.localEulerAngles.y < 50))
                {
                    myTrans.Rotate(0, -speedRot * Time.deltaTime, 0);
                }
                else
                {

                    myTrans.localEulerAngles = new Vector3(myTrans.localEulerAngles.x, StaticValues.rootStartFloat.y - procRoot, myTrans.localEulerAngles.z);
                    zaglLeftRight = true;
                }
            }
            else
            {
                if (myTrans.position.x < StaticValues.vecStartFloat.x + distanceLeftRightX)
                {
                    myTrans.Translate(speed * Time.deltaTime, 0, 0, Space.World);
                }
                else
                {
                    if (myTrans.localEulerAngles.y < 360)
                    {
                        if (myTrans.localEulerAngles.y > 50)
                        {
                            myTrans.Rotate(0, speedRot * Time.deltaTime, 0);
                        }
                        else
                        {
                            bCatchResult = false;
                            EndPause = Time.time + UnityEngine.Random.Range(1.5f, 2.5f);
                        }
                    }
                    else
                    {
                        bCatchResult = false;
                        EndPause = Time.time + UnityEngine.Random.Range(1.5f, 2.5f);
                    }
                }
            }
        }

        if (EndPause != 0)
        {
            if (Time.time > EndPause)
            {
                if (myTrans.localEulerAngles.y + speedRot < StaticValues.rootStartFloat.y -1)
                {
                    myTrans.Rotate(0, speedRot * Time.deltaTime, 0);
                }
                else
                {
                    zaglLeftRight = false;
                    EndPause = 0;
                    bNeedNewChoiseGroup = true;
                }
            }
        }
    }

    /// <summary>
    /// Mirror of runRight: turns positively until yaw reaches start yaw plus procRoot and is not
    /// above 300, snaps there and slides to anchor X minus the distance. It turns back negatively
    /// until yaw minus speedRot is no longer positive, clears bCatchResult and pauses 1.5 to 2.5
    /// seconds, then turns negatively while yaw is above start yaw and below 300 before requesting
    /// a new group.
    /// </summary>
    void runLeft()
    {
        if (EndPause == 0)
        {
            if (!zaglLeftRight)
            {

                if (StaticValues.rootStartFloat.y + procRoot > myTrans.localEulerAngles.y || myTrans.localEulerAngles.y > 300)
                {
                    myTrans.Rotate(0, speedRot * Time.deltaTime, 0);
                }
                else
                {
                    myTrans.localEulerAngles = new Vector3(myTrans.localEulerAngles.x, StaticValues.rootStartFloat.y + procRoot, myTrans.localEulerAngles.z);
                    zaglLeftRight = true;
                }
            }
            else
            {
                if (myTrans.position.x > StaticValues.vecStartFloat.x - distanceLeftRightX)
                {
                    myTrans.Translate(-speed * Time.deltaTime, 0, 0, Space.World);
                }
                else
                {
                    if (myTrans.localEulerAngles.y - speedRot > 0)
                    {
                        myTrans.Rotate(0, -speedRot * Time.deltaTime, 0);
                    }
                    else
                    {
                        bCatchResult = false;
                        EndPause = Time.time + UnityEngine.Random.Range(1.5f, 2.5f);
                    }

                }
            }
        }

        if (EndPause != 0)
        {
            if (Time.time > EndPause)
            {
                if (myTrans.localEulerAngles.y > StaticValues.rootStartFloat.y)
                {
                    if (myTrans.localEulerAngles.y < 300)
                    {
                        myTrans.Rotate(0, -speedRot * Time.deltaTime, 0);
                    }
                    else
                    {
                        zaglLeftRight = false;
                        EndPause = 0;
                        bNeedNewChoiseGroup = true;
                    }
                }
                else
                {
                    zaglLeftRight = false;
                    EndPause = 0;
                    bNeedNewChoiseGroup = true;
                }
            }
        }
    }

    /// <summary>
    /// Dives to DistToDown at speed, holds 2 to 3 seconds, rises at 3 units per second until z is
    /// back at the anchor's z, then requests a new group and clears bCatchResult so the catch
    /// chance ends.
    /// </summary>
    void runDown()
    {
        if (bDown)
        {
            if (Vector3.Distance(myTrans.position, StaticValues.vecStartFloat) < DistToDown)
            {
                myTrans.Translate(-Vector3.forward * Time.deltaTime * speed);
            }
            else
            {
                EndPause = UnityEngine.Random.Range(2.0f, 3.0f) + Time.time;
                bDown = false;
            }

        }
        else
        {
            if (EndPause < Time.time)
            {

                if (myTrans.position.z < StaticValues.vecStartFloat.z)
                {
                    myTrans.Translate(Vector3.forward * Time.deltaTime * 3);
                }
                else
                {
                    EndPause = 0;
                    bDown = true;
                    bNeedNewChoiseGroup = true;
                    bCatchResult = false;
                }
            }
        }
    }

    /// <summary>
    /// Rolls 1 to 100: 1 to 49 Big, 50 to 84 Litle and 85 to 100 Empty. The float first returns to
    /// the anchor's height and depth but keeps the X it drifted to; Big and Litle then move the
    /// anchor there, Empty leaves it. Only Big sets bCatchResult, so only it makes Catch work.
    /// </summary>
    public void GetNewPeecks()
    {
        int rundomSet = UnityEngine.Random.Range(1, 101);

        myTrans.position = new Vector3(myTrans.position.x, StaticValues.vecStartFloat.y, StaticValues.vecStartFloat.z);

        if (rundomSet < 50)
        {
            ScrFishIndicator.SetTextButtonCatch(3); 

            StaticValues.vecStartFloat = myTrans.position;
            bCatchResult = true;
            ChoiceRun();
            GroupPecks = GroupPeck.Big;
        }
        else if (rundomSet < 85)
        {

            ScrFishIndicator.SetTextButtonCatch(2);

            StaticValues.vecStartFloat = myTrans.position;
            EndPause = 0;
            DistToDown = (UnityEngine.Random.Range(0.1f, 0.3f));
            // Example: depth 0.2 gives 0.2 * 5 = 1 plus an integer 0 to 4, so 1 to 5 units per
            // second.
            speed = (DistToDown * 5f + UnityEngine.Random.Range(0, 5));

            GroupPecks = GroupPeck.Litle;

            FX_FloatWavesSetPos(true);
        }
        else if (rundomSet < 101)
        {
            ScrFishIndicator.SetTextButtonCatch(2);



            EndTimePecks = UnityEngine.Random.Range(3.0f, 4.0f) + Time.time;
            GroupPecks = GroupPeck.Empty;
        }

    }

    /// <summary>
    /// Reattaches the waves, picks a drift direction 50/50 and starts FreeSwim.
    /// </summary>
    void CreateFreeWalk()
    {
        FX_FloatWavesSetPos(false);

        if (UnityEngine.Random.Range(0, 2) > 0)
        {
            bEmptyLeft = false;

        }
        else
        {
            bEmptyLeft = true;

        }

        bFreeSwim = true;
    }

    /// <summary>
    /// Acts only while bCatchResult is set, and clears it so a second call does nothing. It stops
    /// drift and effects, shows the hook, moves the anchor to the float, and starts a 2 unit dive
    /// at 16 units per second that PecksU runs regardless of status; bCatch makes PeckLittle hold
    /// the float down at the bottom.
    /// </summary>
    internal void Catch()
    {
        if (bCatchResult)
        {

            if (FX_FloatWaves.isPlaying)
            {
                FX_FloatWaves.Stop();
                FX_FloatWaves.transform.parent = null;
            }




            FX_FloatSplashOff();


            //узнаем какая рыба
            ScrFishIndicator.bEndChangeScale = true;

            bFreeSwim = false;

            renHook.enabled = true;

            bCatch = true;

            Vector3 posSplashConst = myTrans.position;
            // The constant splash is detached and placed at y -10 under the float, so it stays put
            // while the float dives.
            posSplashConst.y = -10;


            FX_FloatSplashConst.transform.parent = null;
            FX_FloatSplashConst.transform.position = posSplashConst;
            FX_FloatSplashConst.transform.localEulerAngles = Vector3.zero;

            FX_FloatSplashConst.enableEmission = true;

            StaticValues.vecStartFloat = myTrans.position;

            DistToDown = 2;
            speed = (DistToDown * 8f);


            bDown = true;

            bFirstInSea = true;

            FX_FloatWavesSetPos(true);

            bCatchResult = false;

            // Weights: 1 to 25 Little (25 percent), 26 to 65 LittleMedium (40), 66 to 85 Medium
            // (20), 86 to 95 MediumHard (10), 96 to 100 Hard (5).
            int numFish = UnityEngine.Random.Range(1, 101);

            if (numFish <= 25)
            {
                CurFish = eFishes.Little;
            }
            else if (numFish <= 65)
            {
                CurFish = eFishes.LittleMedium;
            }
            else if (numFish <= 85)
            {
                CurFish = eFishes.Medium;
            }
            else if (numFish <= 95)
            {
                CurFish = eFishes.MediumHard;
            }
            else if (numFish <= 100)
            {
                CurFish = eFishes.Hard;
            }

            int numFishImage = -1;

            bool level80plus = false;



            // A roll of 81 to 100 (20 percent) moves the image one step up; Hard is always 4.
            // Example: Medium with the bump gives image 3.
            if (UnityEngine.Random.Range(1, 101) > 80)
            {
                level80plus = true;
            }

            switch (CurFish)
            {
                case eFishes.Little:
                    if (level80plus)
                    {
                        numFishImage = 1;
                    }
                    else
                    {
                        numFishImage = 0;
                    }
                    break;
                case eFishes.LittleMedium:
                    if (level80plus)
                    {
                        numFishImage = 2;
                    }
                    else
                    {
                        numFishImage = 1;
                    }
                    break;
                case eFishes.Medium:
                    if (level80plus)
                    {
                        numFishImage = 3;
                    }
                    else
                    {
                        numFishImage = 2;
                    }
                    break;
                case eFishes.MediumHard:
                    if (level80plus)
                    {
                        numFishImage = 4;
                    }
                    else
                    {
                        numFishImage = 3;
                    }
                    break;
                case eFishes.Hard:
                    numFishImage = 4;
                    break;
                default:
                    Debug.LogError("Unknown CurFish !" + CurFish + "!");
                    break;
            }

            // Catch status keeps PecksU running after the dive.
            FishControl.CurStatus = FishControl.FloatStatus.Catch;

            scrFishIndicator.SetNewIndic(numFishImage);
        }
    }


    /// <summary>
    /// Starts a 3 second reel-up at speed 22 that WalkUpCatch carries out. It sets myTrans on
    /// StaticValues.ScrFloat to Par and picks a random hook flipbook start cell.
    /// </summary>
    public void FloatUp()
    {
        TimeEndWalkUp = Time.time + 3;

        SpeedUpCatch = 22;

        StaticValues.ScrFloat.myTrans = Par;
        CreateStartTextOffset();
        bWalkUpCatch = true;
    }

    /// <summary>
    /// Ensures the waves are playing and centred on the float. True then detaches them so they stay
    /// where the float is now; false leaves them following it.
    /// </summary>
    void FX_FloatWavesSetPos(bool bSetParNull)
    {
        if (!FX_FloatWaves.isPlaying)
        {
            FX_FloatWaves.Play();
        }

        if (FX_FloatWaves.transform.parent == null)
        {
            FX_FloatWaves.transform.parent = myTrans;
        }

        FX_FloatWaves.transform.localPosition = Vector3.zero;

        if (bSetParNull)
        {
            FX_FloatWaves.transform.parent = null;
        }
    }


    /// <summary>
    /// Picks each of _x and _y as one of the four atlas steps from a uniform roll, so the hook
    /// animation starts on a random cell.
    /// </summary>
    void CreateStartTextOffset()
    {



        float rand = UnityEngine.Random.Range(0, 1.0f);

        if (rand < 0.25f)
        {
            _x = 0;
        }
        else if (rand < 0.5f)
        {
            _x = 0.25f;
        }
        else if (rand < 0.75f)
        {
            _x = 0.5f;
        }
        else if (rand < 1)
        {
            _x = 0.75f;
        }

        rand = UnityEngine.Random.Range(0, 1.0f);

        if (rand < 0.25f)
        {
            _y = 0;
        }
        else if (rand < 0.5f)
        {
            _y = 0.25f;
        }
        else if (rand < 0.75f)
        {
            _y = 0.5f;
        }
        else if (rand < 1)
        {
            _y = 0.75f;
        }
    }

    /// <summary>
    /// Plays the empty sound, sets button text 1, brings back the constant splash and stops it,
    /// restores the hook's original scale and empty material, then reels in without a fish.
    /// </summary>
    public void BadCatch()
    {
        SoundManager.PlayGUI = msTrack.FishingEmpty;

        ScrFishIndicator.SetTextButtonCatch(1);

        FX_FloatSplashConstOff();

        if (renHook.transform.localScale != StartScaleChild)
        {
            renHook.transform.localScale = StartScaleChild;
        }

        IHaveFish = false;
        SetEmptyHook();



        FloatUp();
    }

    /// <summary>
    /// Shows a message, counts the catch and turns CurFish into a resource for
    /// ControlWindow.SetNextFish; the two hardest fish use the big-fish sound. The float is put
    /// back at the anchor's height and depth with yaw jittered by an integer from -15 to 14, and
    /// the hook gets the animated fish material.
    /// </summary>
    public void GoodCatch()
    {
        MessageControl.Show(LangXML.Label(207), 1.5f);

        FishControl.countFishCatch += 1;
        GameResources needCatchItem = GameResources.Malek;

        if (CurFish == eFishes.Little)
        {
            needCatchItem = GameResources.Malek;

            SoundManager.PlayGUI = msTrack.FishingCatch;

        }
        else if (CurFish == eFishes.LittleMedium)
        {
            needCatchItem = GameResources.Fish;
            SoundManager.PlayGUI = msTrack.FishingCatch;

        }
        else if (CurFish == eFishes.Medium)
        {

            needCatchItem = GameResources.RiverTrout;
            SoundManager.PlayGUI = msTrack.FishingCatch;

        }
        else if (CurFish == eFishes.MediumHard)
        {
            needCatchItem = GameResources.Pike;
            SoundManager.PlayGUI = msTrack.FishingBigFish;

        }
        else if (CurFish == eFishes.Hard)
        {
            needCatchItem = GameResources.Trout;
            SoundManager.PlayGUI = msTrack.FishingBigFish;

        }
        else
        {
            Debug.LogError("Расширь");
        }
        ControlWindow.SetNextFish = needCatchItem;

        ScrFishIndicator.SetTextButtonCatch(1);


        // The enlarged scale is applied and then rerolled, so the next good catch uses a different
        // size.
        if (renHook.transform.localScale != BigScaleChild)
        {
            renHook.transform.localScale = BigScaleChild;

            SetBigScale();
        }
        Vector3 newVec = new Vector3(myTrans.position.x, StaticValues.vecStartFloat.y, StaticValues.vecStartFloat.z);

        Vector3 rootVector = StaticValues.rootStartFloat;
        rootVector.y += UnityEngine.Random.Range(-15, 15);


        myTrans.position = newVec;
        myTrans.localEulerAngles = rootVector;

        SetFishHook();
        IHaveFish = true;

        ControlWindow.HideCurrentTraining();
    }

    /// <summary>
    /// Stretches X and Z by independent factors of 3 to 5 and keeps Y. Example: start scale (1, 1,
    /// 1) can become (4.2, 1, 3.1).
    /// </summary>
    void SetBigScale()
    {
        BigScaleChild = new Vector3(StartScaleChild.x * UnityEngine.Random.Range(3.0f, 5.0f), StartScaleChild.y, StartScaleChild.z * UnityEngine.Random.Range(3.0f, 5.0f));
    }

    /// <summary>
    /// Parents all three particle effects under the float so they follow it again.
    /// </summary>
    internal void MyEfGoToMe()
    {
        FX_FloatWaves.transform.parent = myTrans;
        FX_FloatSplash.transform.parent = myTrans;
        FX_FloatSplashConst.transform.parent = myTrans;
    }
}
