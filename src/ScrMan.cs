/*
 * Drives one villager on a grid. Each frame Update runs, in order, walking, timed structure work,
 * free-time choices and attacking. Routes come from a breadth-first wave over the MyMatrix table:
 * SearchPuchForward numbers cells outward from the villager's cell, and SearchPuthBack follows the
 * numbers back from the finish. Walk then steps through the route one cell at a time. While
 * bAutoControl is true the villager picks idle activities itself (stand, wander, rest in a tent,
 * chat with another villager); Order and its public wrappers switch it to a player task, charge
 * food through SetSpeed and, on arrival, start that task's timer, effect and animation. Route
 * search looks cells up by exact position, so arrivals snap CurPos to the cell and order targets
 * are rounded.
 */
using UnityEngine;

/// <summary>
/// Expects mySmile, rendAnimMan, rendHB, rendHB2, scrAnim and the FX particle systems to be
/// assigned in the Inspector, since the methods below use them directly.
/// </summary>
public class ScrMan : MonoBehaviour
{
    /// <summary>
    /// True while the villager chooses its own idle activities. Order sets it false.
    /// SetRandomDestination and SetGoToTent set it back to true.
    /// </summary>
    public bool bAutoControl = true;
    /// <summary>
    /// Cell the villager is heading for now, always myRoute[CurIndex]. A villager starting a chat
    /// reads it to meet a walking friend at that friend's next cell.
    /// </summary>
    Vector3 NextPos;
    Transform myTrans;
    public ManStatus CurOrder;

    public float DurationStructureAction;
    float CurTime;
    /// <summary>
    /// Base speed, captured in Start from Speed's initial 0.5. SetSpeed always multiplies this
    /// value rather than the current Speed, so repeated calls don't compound.
    /// </summary>
    float StartSpeed;
    public Vector3 FinishPos;
    /// <summary>
    /// Last grid cell reached, not the live transform position. Walk updates it only when a cell is
    /// reached, and route search needs it to equal some cell's myPos exactly.
    /// </summary>
    public Vector3 CurPos;
    /// <summary>
    /// Cells still to walk: the start cell is left out and the last entry is the finish. It is null
    /// after a route has been completed.
    /// </summary>
    Vector3[] myRoute;
    /// <summary>
    /// Index into myRoute of NextPos; CheckUpRoute checks only the route from this index on.
    /// </summary>
    int CurIndex;
    private float Speed = 0.5f;
    /// <summary>
    /// Table size copied once from MyMatrix when the component is created; every loop indexes
    /// arPoints as [row below Height, column below Weight].
    /// </summary>
    int Height = MyMatrix.Height;
    int Weight = MyMatrix.Weight;
    public float Health;

    public float StartHealth = 5f;

    public Vector3 standLocalScale;
    /// <summary>
    /// Scale used while sick (80 % of the standing scale); OnClick restores standLocalScale.
    /// </summary>
    Vector3 littleLocalScale;

    /// <summary>
    /// Adds 3 to every gathered amount in AddReward.
    /// </summary>
    public bool bEfFishSoup;

    /// <summary>
    /// Static, so one flag speeds up every ordered villager at once (see SetSpeed).
    /// </summary>
    public static bool bEfTea = false;

    public ParticleSystem FX_sparkles, FX_Leaves,FX_sparkles2,FX_Gather,FX_chips;
    /// <summary>
    /// Set by OnEffect and cleared by OffEffect, so a stop is only attempted after some effect was
    /// started.
    /// </summary>
    bool bAnyEfOn;

    public AudioSource myAudio;

    public Renderer rendHB;
    public Renderer rendHB2;
    public Renderer rendAnimMan;

    public pSprite mySmile;
    /// <summary>
    /// False from SetDestination until ChangeAnimationOn; Walk moves only while it is true.
    /// </summary>
    public bool bChangeAnimationTrue;

    /// <summary>
    /// Working copy of the walk table. The wave enters only cells whose Status is -1, and a finish
    /// cell with Status -2 is refused. Search writes step numbers into Status (the start cell
    /// becomes 0), so the table is reloaded after each search.
    /// </summary>
    public MyMatrix.Point[,] arPoints;

    /// <summary>
    /// Watchdog deadline. SetDestination sets it 5 seconds ahead and ChangeAnimationOn resets it to
    /// -1, which means disarmed.
    /// </summary>
    float MaxTimeForChangeAnim = -1f;

    void Start() 
	{
        // The table has to be loaded before TelepInGoodPos and before any route search.
        arPoints = MyMatrix.GetTable();
        myTrans = transform;
        standLocalScale = myTrans.localScale;
        littleLocalScale = standLocalScale * 0.8F;
        CurPos = myTrans.position;
        TelepInGoodPos();
        // Read before any SetSpeed call, so StartSpeed is the field's initial 0.5.
        StartSpeed = Speed;
        Health = StartHealth;

        if (myAudio != null) { SoundManager.ToList = myAudio; }
	}

    /// <summary>
    /// Shown by SetSpeed when an ordered trip starts without enough food, and hidden on any other
    /// SetSpeed call.
    /// </summary>
    void Smile(bool On)
    {
        if (On)
        {
            mySmile.enabled = true;
            mySmile.UpdateUVs(true);
        }
        else
        {
            mySmile.enabled = false;
        }
    }

    /// <summary>
    /// Idle choice 0: stand still for 3 to 6 whole seconds (the int Random.Range excludes 7), after
    /// which AutoChoice picks again.
    /// </summary>
    void SetStay()
    {
        bWalkOn = false;
        scrAnim.CorrectAnimationMoved(animManType.Stay, 10);
        TimeEndCurFreeOrder = Random.Range(3, 7) + Time.time;
        CurOrder = ManStatus.FreeStay;
    }

    /// <summary>
    /// Called from outside once the new animation is in place. Walk moves only after this call, and
    /// clearing the deadline silences the Update warning.
    /// </summary>
    public void ChangeAnimationOn()
    {        
        MaxTimeForChangeAnim = -1f;
        bChangeAnimationTrue = true;
    }

    /// <summary>
    /// Plans the route only: a re-plan of the same trip keeps its speed and doesn't charge its
    /// food again. A new trip sets its speed first (SetSpeed).
    /// </summary>
    void SetDestination(Vector3 FinPos)
    {
        // Holds movement until ChangeAnimationOn; if that call doesn't come within 5 seconds,
        // Update logs an error every frame.
        bChangeAnimationTrue = false;
        MaxTimeForChangeAnim = Time.time + 5f;
        // Must run before SetWalkAnimation, which reads the NextPos that SearchPuthBack sets to
        // myRoute[0].
        CreateRoute(FinPos);
        SetWalkAnimation();
        bWalkOn = true;
    }

    /// <summary>
    /// Finds the finish cell, numbers the table outward from the villager's cell, then reads the
    /// route back from the finish. Failures recover in three ways: a finish that is off the table
    /// or marked -2 sends the villager wandering; a villager not on a free cell is moved to a green
    /// one and the route is tried again; an unreachable finish moves the villager onto it.
    /// </summary>
    private void CreateRoute(Vector3 FinPos)
    {
        int FinFirstInd = -1;
        int FinSecondInd = -1;

        SeachIndexeFinPos(ref FinPos, ref FinFirstInd, ref FinSecondInd);

        // Stays -1 when no cell's myPos equals FinPos, or when the matching cell has Status -2.
        if (FinFirstInd == -1)
        {
            if (!bAutoControl)
            {
                Debug.LogError("BrameRoMes Нажми на паузу и срочно позови Бориса.    Раб не пошел к обьекту, потому что его посылают в красную точку, либо за пределы локации " + FinPos);
            }

            // Under orders this also hands the villager back to free control, because
            // SetRandomDestination sets bAutoControl.
            SetRandomDestination();
        }
        else
        {
            bool PuthNotFound = false;
            int step = 0;
            // Seeds the wave by marking the villager's own cell 0. Returns false when CurPos is
            // not exactly on a cell whose Status is -1.
            bool bSelfTrue = SearchSelfZeroPoint();            

            int CountSteps = 0;
            if (bSelfTrue == true)
            {
                //пометка элементарных шагов, считая их от начала до финиша
                bool add = true;

                Vector3 curPos, tempPos;       
                SearchPuchForward(FinFirstInd, FinSecondInd, ref PuthNotFound, ref step, ref  add, 
                    ref CountSteps, out curPos, out tempPos);

                // CountSteps stays 0 only when the wave gave up, and then no route is built from
                // it.
                if (CountSteps > 0)
                {
                    SearchPuthBack(ref FinFirstInd, ref FinSecondInd, ref CountSteps);
                }                

                // The search has replaced Status values with step numbers, so the table is
                // reloaded here as after every search.
                arPoints = MyMatrix.GetTable();

                // No path. The villager is moved onto the finish, from where the search run again
                // gives a one-cell route: a random free position may lie where the finish is
                // still out of reach.
                if (PuthNotFound)
                {
                    if (!bAutoControl)
                    {
                        Debug.LogError("BrameRoMes Нажми на паузу и срочно позови Бориса.     Раб не пошел к обьекту, потому что туда добраться невозможно  FinPos" + FinPos + " CurPos " + CurPos);
                    }

                    TeleportInside(FinPos);
                    SetDestination(FinPos);
                }
            }
            else
            {
                if (!bAutoControl)
                {
                    Debug.LogError("BrameRoMes  Раб  был телепортирован, так как  находился в красной точке CurPos " + CurPos + ", myTrans.position " + myTrans.position + " , его отправляли в " + FinPos);
                }

                // Puts the villager on a green cell so that the retried SetDestination can seed
                // its wave there.
                TelepInGoodPos();
                SetDestination(FinPos);
            }
        }
    }

    /// <summary>
    /// Scans every cell for one whose myPos equals CurPos. Only a cell still at -1 is accepted and
    /// set to 0; any other Status gives false.
    /// </summary>
    bool SearchSelfZeroPoint()
    {
    //search self - 0 point
        for (int h = 0; h < Height; h++)
        {
            for (int w = 0; w < Weight; w++)
            {
                if (CurPos == arPoints[h, w].myPos)
                {
                    if (arPoints[h, w].Status == -1)
                    {
                        arPoints[h, w].Status = 0;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Leaves both indices at -1 when nothing matches or the match has Status -2. FinPos is passed
    /// by ref but is not changed. The break leaves only the column loop.
    /// </summary>
    void SeachIndexeFinPos(ref Vector3 FinPos, ref int FinFirstInd, ref int FinSecondInd)
    {
        for (int h = 0; h < Height; h++)
            for (int w = 0; w < Weight; w++)
            {
                if (arPoints[h, w].myPos == FinPos)
                {
                    if (arPoints[h, w].Status != -2)
                    {
                        FinFirstInd = h;
                        FinSecondInd = w;
                    
                    }
                    break;
                }
            }
    }

    /// <summary>
    /// Builds myRoute backwards from the finish. Each move goes to a neighbour numbered one less,
    /// checking up, left, down and right before the four diagonals, so a straight move wins when
    /// both fit. Index CountSteps-1 receives the cell numbered CountSteps, so myRoute[0] is the
    /// cell numbered 1, next to the start.
    /// </summary>
    void SearchPuthBack(ref int FinFirstInd,ref int FinSecondInd, ref int CountSteps)
    {
        // Example: a finish numbered 3 gives a 3-cell array holding cell 1, cell 2 and the finish.
        // A finish equal to the start arrives here with CountSteps 1 and yields a one-cell route.
        myRoute = new Vector3[CountSteps];
        
        myRoute[CountSteps-1] = arPoints[FinFirstInd, FinSecondInd].myPos;
        CountSteps = CountSteps - 1;
        int Counter = 0;

        while (CountSteps > 0)
        {
            Counter++;
            // Caps the walk back at 500 moves; otherwise the loop ends when CountSteps reaches 0.
            if (Counter > 500)
            {
                Debug.LogError("Warning Вечный цикл name " + name);
                break;
            }

            if (FinFirstInd - 1 > -1 && arPoints[FinFirstInd - 1, FinSecondInd].Status == CountSteps)
            {
                FinFirstInd = FinFirstInd - 1;
            }
            else
                if (FinSecondInd - 1 > -1 && arPoints[FinFirstInd, FinSecondInd - 1].Status == CountSteps)
                {
                    FinSecondInd = FinSecondInd - 1;
                }
                else
                    if (FinFirstInd + 1 < Height && arPoints[FinFirstInd + 1, FinSecondInd].Status == CountSteps)
                    {
                        FinFirstInd = FinFirstInd + 1;
                    }
                    else
                        if (FinSecondInd + 1 < Weight && arPoints[FinFirstInd, FinSecondInd + 1].Status == CountSteps)
                        {
                            FinSecondInd = FinSecondInd + 1;
                        }
                        else
                            if (FinFirstInd - 1 > -1 && FinSecondInd - 1 > -1 && arPoints[FinFirstInd - 1, FinSecondInd - 1].Status == CountSteps)
                            {
                                FinFirstInd = FinFirstInd - 1;
                                FinSecondInd = FinSecondInd - 1;
                            }
                            else
                                if (FinFirstInd + 1 < Height && FinSecondInd - 1 > -1 && arPoints[FinFirstInd + 1, FinSecondInd - 1].Status == CountSteps)
                                {
                                    FinFirstInd = FinFirstInd + 1;
                                    FinSecondInd = FinSecondInd - 1;
                                }
                                else
                                    if (FinFirstInd + 1 < Height && FinSecondInd + 1 < Weight && arPoints[FinFirstInd + 1, FinSecondInd + 1].Status == CountSteps)
                                    {
                                        FinFirstInd = FinFirstInd + 1;
                                        FinSecondInd = FinSecondInd + 1;
                                    }
                                    else
                                        if (FinFirstInd - 1 > -1 && FinSecondInd + 1 < Weight && arPoints[FinFirstInd - 1, FinSecondInd + 1].Status == CountSteps)
                                        {
                                            FinFirstInd = FinFirstInd - 1;
                                            FinSecondInd = FinSecondInd + 1;
                                        }

            myRoute[CountSteps - 1] = arPoints[FinFirstInd, FinSecondInd].myPos;
            CountSteps = CountSteps - 1;
        }

        // Walking always starts at the first route cell; Walk advances CurIndex from here.
        CurIndex = 0;
        NextPos = myRoute[0];
    }

    /// <summary>
    /// Debug view: places a 0.2-unit cube on each route point, and each cube is destroyed after 10
    /// seconds.
    /// </summary>
    void SeeRoute(Vector3[] myRoute)
    {
        for (int i = 0; i < myRoute.Length; i++)
        {
            GameObject myCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
            myCube.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            myCube.transform.position = myRoute[i];
            Destroy(myCube, 10f);
        }
    }

    /// <summary>
    /// Breadth-first wave. Each pass scans the whole table for cells numbered step and gives every
    /// free (-1) neighbour, straight or diagonal, the number step+1. Cells numbered during a pass
    /// carry the new number, so they spread only in the next pass, and each cell keeps its shortest
    /// step count.
    /// </summary>
    void SearchPuchForward(int FinFirstInd,int FinSecondInd, ref bool PuthNotFound,
        ref int step, ref bool add, ref int CountSteps, out Vector3 curPos,out Vector3 tempPos)
    {
        curPos = tempPos = Vector3.zero;

        while (add)
        {
            for (int h = 0; h < Height; h++)
            {
                for (int w = 0; w < Weight; w++)
                {
                    if (arPoints[h, w].Status == step)
                    {
                        curPos = arPoints[h, w].myPos;

                        if (h - 1 > -1 && arPoints[h - 1, w].Status == -1)
                        {
                            arPoints[h - 1, w].Status = step + 1;
                            
                        }

                        if (w - 1 > -1 && arPoints[h, w - 1].Status == -1)
                        {
                            arPoints[h, w - 1].Status = step + 1;
                             
                        }

                        if (h + 1 < Height && arPoints[h + 1, w].Status == -1)
                        {
                            arPoints[h + 1, w].Status = step + 1;
                            
                        }

                        if (w + 1 < Weight && arPoints[h, w + 1].Status == -1)
                        {
                            arPoints[h, w + 1].Status = step + 1;
                            
                        }

                        if (h - 1 > -1 && w - 1 > -1 && arPoints[h - 1, w - 1].Status == -1)
                        {
                            tempPos = curPos;
                            tempPos.x -= 0.5f;
                            tempPos.z += 0.5f;
                            arPoints[h - 1, w - 1].Status = step + 1;
                        }

                        if (h - 1 > -1 && w + 1 < Weight && arPoints[h - 1, w + 1].Status == -1)
                        {
                            tempPos = curPos;
                            tempPos.x += 0.5f;
                            tempPos.z += 0.5f;
                            arPoints[h - 1, w + 1].Status = step + 1;
                        }

                        if (h + 1 < Height && w - 1 > -1 && arPoints[h + 1, w - 1].Status == -1)
                        {
                            tempPos = curPos;
                            tempPos.x -= 0.5f;
                            tempPos.z -= 0.5f;
                            arPoints[h + 1, w - 1].Status = step + 1;
                        }

                        if (h + 1 < Height && w + 1 < Weight && arPoints[h + 1, w + 1].Status == -1)
                        {
                            tempPos = curPos;
                            tempPos.x += 0.5f;
                            tempPos.z -= 0.5f;
                            arPoints[h + 1, w + 1].Status = step + 1;
                        }

                        
                    }
                }
            }

            // After each pass, a finish with Status 0 or more has been reached and its number is
            // the route length. A 0 (the finish is the start cell) becomes 1, so SearchPuthBack
            // still builds a one-cell route. Example: start [2,2], finish [2,5]; passes 0, 1 and 2
            // number [2,3], [2,4] and [2,5] as 1, 2 and 3, so CountSteps is 3.
            step++;
            if (arPoints[FinFirstInd, FinSecondInd].Status > -1)
            {
                if (arPoints[FinFirstInd, FinSecondInd].Status != 0)
                {
                    CountSteps = arPoints[FinFirstInd, FinSecondInd].Status;
                }
                else
                {
                    CountSteps = 1;
                }
                
                add = false;
            }
            // More passes than there are cells cannot reach anything new, so the search stops with
            // PuthNotFound and CountSteps left at 0. Example: on a 10 by 10 table it stops once
            // step passes 100.
            if (step > Weight * Height)
            {
                PuthNotFound = true;
                add = false;                
            }
        }
    
    }

    /// <summary>
    /// Acts only when CurPos is not green. It draws MyMatrix.GetFreePosition up to 500 times until
    /// a draw is green, moves there, and re-plans a walk that was in progress to the old route's
    /// last cell. After 500 misses CurPos holds the last draw while the transform stays where it
    /// was.
    /// </summary>
    void TelepInGoodPos()
    {
        if (!MyMatrix.IsGreen(CurPos))
        {
            int Counter = 0;
            while (true)
            {
                CurPos = MyMatrix.GetFreePosition();

                if (MyMatrix.IsGreen(CurPos))
                {
                    myTrans.position = CurPos;

                    if (bWalkOn)
                    {
                        bWalkOn = false;
                        SetDestination(myRoute[myRoute.Length - 1]);
                    }
                    break;
                }

                Counter++;
                if (Counter > 500)
                {
                    Debug.LogError("Принудительный выход из цикла TelepInGoodPos так как за 500 итераций не найдено свободной позиции name " + this.name);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// CurTime is cached first because Walk's arrival code, StructureAction and AutoChoice all
    /// compare against it.
    /// </summary>
    void Update()
    {
        // Fires while a walk is planned (watchdog armed) and ChangeAnimationOn has not come within
        // 5 seconds.
        if (!bChangeAnimationTrue && MaxTimeForChangeAnim != -1f && MaxTimeForChangeAnim < Time.time)
        {
            Debug.LogError("Человек не пошел никуда, потому что анимация не была изменена. Name " + name + " CurOrder " + CurOrder);
        }

        CurTime = Time.time;
        Walk();
        StructureAction();
        AutoChoice();
        Attack();
	}

    public pControlAnim scrAnim;



    float TimeNextHit;
    public bool bAttack;
    ScrEnemy scrTarget;
    /// <summary>
    /// Hits the target for 5 every 1.2 seconds while bAttack is set. bAttack is set on reaching an
    /// Attack target or when healed in OnClick, and cleared when OnHit makes the villager sick.
    /// </summary>
    void Attack()
    {
        if (bAttack && TimeNextHit < Time.time)
        {
            TimeNextHit = Time.time + 1.2f;
            scrTarget.OnHit(5, this);
        }
    }

    public float TimeEndStructureAction;

    /// <summary>
    /// Ends a building, research, repair, ice or upgrade job one second after
    /// TimeEndStructureAction. Example: a 10-second job started at time 100 ends on the first frame
    /// after 111. Both possible objects are told the action ended, and the villager wanders off
    /// under free control.
    /// </summary>
    void StructureAction()
    {
        if (bStructureAction && CurTime > TimeEndStructureAction + 1f)
        {
            bStructureAction = false;
           

            if (myActionObject != null)
            {
                myActionObject.EndedAction();
                myActionObject = null;
            }

            if (myUpgradeObject != null)
            {
                myUpgradeObject.EndedAction();
                myUpgradeObject = null;
            }
            
            SetRandomDestination();
        }
    }

    [HideInInspector]
    public InitializeActionPanel myActionObject;

    [HideInInspector]
    public InitializeUpgradePanel myUpgradeObject;

    int NumChoise;

    /// <summary>
    /// bWalkOn means a planned route is being followed; bStructureAction means a timed job is
    /// running until StructureAction ends it.
    /// </summary>
    bool bStructureAction, bWalkOn;

    /// <summary>
    /// Stops at most one particle system: the first one found playing, in the order leaves,
    /// sparkles, sparkles2, gather, chips. bAnyEfOn is cleared either way.
    /// </summary>
    void OffEffect()
    {
        if (bAnyEfOn)
        {
            bAnyEfOn = false;
            
            if (FX_Leaves.isPlaying)
            {
                FX_Leaves.Stop(true);
            }
            else
                if (FX_sparkles.isPlaying)
                {
                    FX_sparkles.Stop(true);
                }
                else
                    if (FX_sparkles2.isPlaying)
                    {
                        FX_sparkles2.Stop(true);
                    }
                    else
                        if (FX_Gather.isPlaying)
                        {
                            FX_Gather.Stop(true);
                        }
                        else
                            if (FX_chips.isPlaying)
                            {
                                FX_chips.Stop(true);
                            }
        }
    }

    void OnEffect(ParticleSystem ef)
    {
        bAnyEfOn = true;

        ef.Play(true);
    }

    /// <summary>
    /// Deadline of the current idle activity. -1 means nothing runs out, because a walk or an order
    /// is in progress. -0.5 is already past, so AutoChoice picks again next frame. Any other value
    /// is when the current stand, tent rest or chat ends.
    /// </summary>
    float TimeEndCurFreeOrder=-0.5f;

    /// <summary>
    /// Acts only for free villagers whose deadline has passed, and never for one waiting for a
    /// friend. The deadline is cleared to -1 before choosing, so a choice that finds nothing sets
    /// -0.5 to retry next frame.
    /// </summary>
    void AutoChoice()
    {
        if (bAutoControl && TimeEndCurFreeOrder != -1f)
        {
            if (TimeEndCurFreeOrder < CurTime)
            {
                if (CurOrder != ManStatus.FreeWaitFriend)
                {
                    TimeEndCurFreeOrder = -1f;

                    // The int Random.Range excludes the upper bound, so the result is 0 to 3, one
                    // value for each case.
                    NumChoise = Random.Range(0, 4);
                    
                    // A hidden villager (resting in a tent, or hidden while chatting) always walks
                    // off; SetRandomDestination shows it again and leaves the tent.
                    if (!rendAnimMan.enabled)
                    {
                        SetRandomDestination();
                    }
                    else
                    {
                        switch (NumChoise)
                        {
                            case 0:
                                SetStay();
                                break;
                            case 1:
                                SetRandomDestination();
                                break;
                            case 2:
                                SetGoToTent();
                                break;
                            case 3:
                                GetFriendForSpeak();
                                break;

                            default:
                                Debug.LogError("Uncorrect NumChoise " + NumChoise);
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Chat partner, linked on both sides; Order clears both links.
    /// </summary>
    public ScrMan scrMyFriend = null;
    /// <summary>
    /// Pairs with a villager returned by StaticMethods.GetFriend. A standing friend is met at its
    /// cell. A walking friend is met at its NextPos, because FriendWaitMe makes that friend's Walk
    /// stop there. With no friend found, the deadline becomes -0.5 and the choice is retried next
    /// frame.
    /// </summary>
    void GetFriendForSpeak()
    {
        scrMyFriend = null;
        scrMyFriend = StaticMethods.GetFriend(CurPos);

        if (scrMyFriend != null)
        {
            CurOrder = ManStatus.FreeGoToFriend;
            // bAutoControl is still true here, so SetSpeed only picks a random idle speed and
            // charges no food.
            SetSpeed();
            if (scrMyFriend.CurOrder == ManStatus.FreeStay || scrMyFriend.CurOrder == default(ManStatus))
            {
                SetDestination(scrMyFriend.CurPos);
            }
            else
                if (scrMyFriend.CurOrder == ManStatus.FreeWalk)
                {
                    SetDestination(scrMyFriend.NextPos);
                }
                else
                {
                    Debug.LogError("Wrong CurOrder " + scrMyFriend.CurOrder);
                }
            scrMyFriend.FriendWaitMe(this);
        }
        else
        {
            TimeEndCurFreeOrder = -0.5f;
        }
    }

    /// <summary>
    /// Puts this villager into FreeWaitFriend. Walk then ends its route at the next cell and plays
    /// the stand animation, and AutoChoice skips it until SpeakWithFriend changes the order.
    /// </summary>
    public void FriendWaitMe(ScrMan _scrFriend)
    {
        scrMyFriend = _scrFriend;
        CurOrder = ManStatus.FreeWaitFriend;
    }

    /// <summary>
    /// Tent being walked to or rested in; null otherwise.
    /// </summary>
    public TentBrameRo myCurTent = null;
    /// <summary>
    /// Reverses EnterToTent: shows the villager, frees its place, and destroys the tent's Zzz
    /// object once the last occupant has left. myCurTent must be set.
    /// </summary>
    public void GoOutFromTent()
    {
        rendAnimMan.enabled = true;
        myCurTent.CountNotFreePlaces--;
        if (myCurTent.CountNotFreePlaces == 0 && myCurTent.goZzzz != null)
        {
            GameObject.Destroy(myCurTent.goZzzz);
        }
        myCurTent = null;
    }

    /// <summary>
    /// Picks the nearest tent entrance with a place left; CountFreePlaces acts as the capacity and
    /// CountNotFreePlaces as the occupants. A place is taken only on arrival in EnterToTent, so
    /// choosing here doesn't reserve it.
    /// </summary>
    void SetGoToTent()
    {
        float distance = float.MaxValue;
        myCurTent = null;
        for (int i = 0; i < StaticValues.lstTents.Count; i++)
        {

            if (Vector3.Distance(StaticValues.lstTents[i].PosEnter, CurPos) < distance && (StaticValues.lstTents[i].CountFreePlaces > StaticValues.lstTents[i].CountNotFreePlaces))
            {
                myCurTent = StaticValues.lstTents[i];
                distance = Vector3.Distance(StaticValues.lstTents[i].PosEnter, CurPos);
            }
        }

        if (myCurTent == null)
        {
            TimeEndCurFreeOrder = -0.5f;
        }
        else
        {
            CurOrder = ManStatus.FreeToTent;
            SetSpeed();
            SetDestination(myCurTent.PosEnter);
        }
        
        bAutoControl = true;
    }

    /// <summary>
    /// Common way out of any task into free wandering. It stops sound and effects, leaves a tent,
    /// shows the villager, and restores free control before SetSpeed so that the idle speed is used
    /// and no food is charged. The deadline stays -1 until Walk reaches the end and sets -0.5.
    /// </summary>
    public void SetRandomDestination()
    {
        SoundManager.Stopped(myAudio);
        TimeEndCurFreeOrder = -1f;
        OffEffect();
        if (CurOrder == ManStatus.FreeInTent)
        {
            GoOutFromTent();
        }

        if (!rendAnimMan.enabled)
        {
            rendAnimMan.enabled = true;
        }

        CurOrder = ManStatus.FreeWalk;

        // Only a switch back from orders updates the free count, pairing with the
        // StaticMethods.SetCountFreeMan call in Order.
        if (!bAutoControl)
        {
            bAutoControl = true;
            StaticMethods.SetCountFreeMan();
        }

        SetSpeed();
        SetDestination(MyMatrix.GetFreePosition());
    }

    /// <summary>
    /// Places the villager on a point and, if it was walking, re-plans from there to the old
    /// route's end. TeleportToStructure moves it the same way without re-planning.
    /// </summary>
    public void TeleportInside(Vector3 _newPos)
    {
        myTrans.position = _newPos;
        CurPos = _newPos;
        if (bWalkOn)
        {
            bWalkOn = false;
            SetDestination(myRoute[myRoute.Length - 1]);
        }
    }

    public void TeleportToStructure(Vector3 _newPos)
    {
        myTrans.position = _newPos;
        CurPos = _newPos;        
    }

    Vector3 direct = Vector3.zero;

    /// <summary>
    /// Moves toward NextPos only after ChangeAnimationOn. Within 0.2 units the cell counts as
    /// reached: CurPos snaps to the exact cell while the transform keeps its small offset. Then the
    /// next cell is taken, or, at the route's end, the arrival is handled according to CurOrder.
    /// </summary>
    void Walk()
    {
        if (bWalkOn && bChangeAnimationTrue)
        {
            // The normalized direction makes the villager cover Speed units per second; for
            // example, at 0.75 a one-unit gap takes about 1.3 seconds.
            direct = NextPos - myTrans.position;
            direct.Normalize();
            if (direct != Vector3.zero)
            {
                myTrans.Translate(direct * Speed * Time.deltaTime);
            }

            if (Vector3.Distance(myTrans.position, NextPos) < 0.2f)
            {
                CurPos = NextPos;
                CurIndex++;
                // A villager told to wait by a friend stops at the cell it has just reached, even
                // with route left.
                if (CurIndex < myRoute.Length && CurOrder != ManStatus.FreeWaitFriend)
                {

                    NextPos = myRoute[CurIndex];
                    SetWalkAnimation();
                }
                else
                {
                    // A null route marks the walk as finished and makes CheckUpRoute skip it.
                    myRoute = null;
                    bWalkOn = false;
                    if (bAutoControl)
                    {

                        if (CurOrder == ManStatus.FreeWalk)
                        {
                            // Plain wandering is over; the next idle choice comes next frame.
                            TimeEndCurFreeOrder = -0.5f;
                        }
                        else
                            if (CurOrder == ManStatus.FreeToTent)
                            {
                                EnterToTent();
                            }
                            else
                                if (CurOrder == ManStatus.FreeWaitFriend)
                                {
                                    scrAnim.CorrectAnimationMoved(animManType.Stay, 10);
                                }
                                else
                                    if (CurOrder == ManStatus.FreeGoToFriend || CurOrder == ManStatus.FreeFriendSpeak)
                                    {
                                        // Both villagers share one end time, 7 to 14 whole seconds
                                        // ahead, so their next choices come due together.
                                        float TimeEndSpeak = Time.time + Random.Range(7, 15);
                                        SpeakWithFriend(TimeEndSpeak);
                                        scrMyFriend.SpeakWithFriend(TimeEndSpeak);
                                        StaticMethods.VolMan(scrMyFriend.CurOrder, scrMyFriend.myAudio);
                                    }
                                    else
                                    {
                                        Debug.LogError("Unknown  CurOrder " + CurOrder);
                                    }

                    }
                    else
                    {
                        // Under orders the walk is done, so the task now starts according to
                        // CurOrder.
                        FinishPos = Vector3.zero;
                        StaticMethods.VolMan(CurOrder, myAudio);
                        switch (CurOrder)
                        {
                            // Gathering orders wait on StaticMethods.SeeTimerAndWaitForReturn with
                            // the resource's time; CurOrder stays set, and ReturnInCamp later
                            // reads it as the kind of resource.
                            case ManStatus.GetBerry:
                                StaticMethods.SeeTimerAndWaitForReturn(StaticValues.TimeBerry, this);
                                break;
                            case ManStatus.GetWater:
                                StaticMethods.SeeTimerAndWaitForReturn(StaticValues.TimeWater, this);
                                break;
                            case ManStatus.GetForest:
                                StaticMethods.SeeTimerAndWaitForReturn(StaticValues.TimeForest, this);
                                break;
                            case ManStatus.GetMushroom:
                                StaticMethods.SeeTimerAndWaitForReturn(StaticValues.TimeMushroom, this);
                                break;
                            case ManStatus.GetNuts:
                                StaticMethods.SeeTimerAndWaitForReturn(StaticValues.TimeNuts, this);
                                break;
                            case ManStatus.GetGrass:
                                StaticMethods.SeeTimerAndWaitForReturn(StaticValues.TimeGrass, this);
                                break;
                            case ManStatus.Build:

                                // Timed job: it starts only if the object is still unfinished, and
                                // StructureAction ends it DurationStructureAction plus one second
                                // later. A finished or missing object sends the villager wandering
                                // instead.
                                if (myActionObject != null && !myActionObject.GetFinish)
                                {
                                    TimeEndStructureAction = CurTime + DurationStructureAction;
                                    scrAnim.CorrectAnimationMoved(animManType.Building, 32);
                                    myActionObject.StartEnableAction();
                                    bStructureAction = true;
                                }
                                else
                                {
                                    myActionObject = null;
                                    SetRandomDestination();
                                }
                                break;
                            case ManStatus.ReSearch:
                                if (myActionObject != null && !myActionObject.GetFinish)
                                {
                                    TimeEndStructureAction = CurTime + DurationStructureAction;
                                    scrAnim.CorrectAnimationMoved(animManType.Research, 24);
                                    myActionObject.StartEnableAction();
                                    bStructureAction = true;
                                }
                                else
                                {
                                    myActionObject = null;
                                    SetRandomDestination();
                                }
                                break;
                            case ManStatus.Repair:
                                if (myActionObject != null && !myActionObject.GetFinish)
                                {
                                    TimeEndStructureAction = CurTime + DurationStructureAction;
                                    scrAnim.CorrectAnimationMoved(animManType.Upgrade, 24);
                                    myActionObject.StartEnableAction();
                                    bStructureAction = true;
                                }
                                else
                                {
                                    myActionObject = null;
                                    SetRandomDestination();
                                }
                                break;
                            case ManStatus.UpGradeBuild:
                                if (myUpgradeObject != null && !myUpgradeObject.GetFinish)
                                {
                                    TimeEndStructureAction = CurTime + DurationStructureAction;
                                    scrAnim.CorrectAnimationMoved(animManType.Upgrade, 24);
                                    myUpgradeObject.StartEnableAction();
                                    OnEffect(FX_sparkles2);
                                    bStructureAction = true;
                                }
                                else
                                {
                                    myUpgradeObject = null;
                                    SetRandomDestination();
                                }
                                break;
                            case ManStatus.Doctor:
                                // scrSickMan was set by GoToSickMan before the order.
                                scrSickMan.StartHelping(this);
                                scrAnim.CorrectAnimationMoved(animManType.Doctor, 24);
                                break;
                            case ManStatus.CutTree:

                                OnEffect(FX_chips);
                                scrAnim.CorrectAnimationMoved(animManType.Axing, 24);
                                scrResources.StartHelping(this);
                                break;
                            case ManStatus.GetResourcesStone:
                                scrResources.StartHelping(this);
                                OnEffect(FX_sparkles);
                                scrAnim.CorrectAnimationMoved(animManType.Mining, 24);
                                break;
                            case ManStatus.GetResources:
                                scrResources.StartHelping(this);
                                scrAnim.CorrectAnimationMoved(animManType.GetResources, 24);
                                break;
                            case ManStatus.GetResourcesGrass:
                                scrResources.StartHelping(this);
                                OnEffect(FX_Leaves);
                                scrAnim.CorrectAnimationMoved(animManType.GetResources, 24);
                                break;

                            case ManStatus.GetResourcesAic:
                                scrResources.StartHelping(this);
                                scrAnim.CorrectAnimationMoved(animManType.GetResources, 24);
                                break;

                            case ManStatus.BigIce:

                                if (myActionObject != null && !myActionObject.GetFinish)
                                {
                                    TimeEndStructureAction = CurTime + DurationStructureAction;
                                    scrAnim.CorrectAnimationMoved(animManType.Mining, 24);
                                    myActionObject.StartEnableAction();
                                    bStructureAction = true;
                                }
                                else
                                {
                                    myActionObject = null;
                                    SetRandomDestination();
                                }
                                break;

                            case ManStatus.GetQuestObject:
                                scrResources.StartHelping(this);
                                scrAnim.CorrectAnimationMoved(animManType.GetResources, 24);
                                OnEffect(FX_Gather);
                                break;
                            case ManStatus.Attack:
                                // Snaps the transform onto the cell, then uses the target's
                                // HoldPos to choose the attack direction.
                                myTrans.position = CurPos;
                                PosTarget = scrTarget.HoldPos;
                                SetAnimationAttack();
                                bAttack = true;
                                break;
                            case ManStatus.GoToStorage:
                                // Storage reached: AddReward pays for myResources and the villager
                                // returns to free wandering.
                                AddReward();
                                SetRandomDestination();
                                break;
                            case ManStatus.Sick:
                                break;
                            default:
                                Debug.LogError("Warning. Unknown CurOrder !" + CurOrder + "!");
                                break;

                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts the chat on one side. The villager that walked over (FreeGoToFriend) plays the
    /// chatter animation. The waiting one is hidden until its deadline passes, and AutoChoice,
    /// finding it hidden, then sends it wandering. A villager under orders ignores the call.
    /// </summary>
    public void SpeakWithFriend(float TimeEndSpeak)
    {
        if (bAutoControl)
        {
            TimeEndCurFreeOrder = TimeEndSpeak;

            if (CurOrder == ManStatus.FreeGoToFriend)
            {
                scrAnim.CorrectAnimationMoved(animManType.Chatter, CurSpeedAnimation);
            }
            else
            {
                rendAnimMan.enabled = false;
            }
            CurOrder = ManStatus.FreeFriendSpeak;
        }
    }

    /// <summary>
    /// Takes a place, adds the tent's Zzz object if there isn't one yet, and hides the villager for
    /// 30 seconds. AutoChoice then finds it hidden, and SetRandomDestination leaves the tent via
    /// GoOutFromTent.
    /// </summary>
    void EnterToTent()
    {
        CurOrder = ManStatus.FreeInTent;
        myCurTent.CountNotFreePlaces++;
        AddEfZzz(myCurTent);
        TimeEndCurFreeOrder = 30 + Time.time;
        rendAnimMan.enabled = false;
    }

    void AddEfZzz(TentBrameRo myCurTent)
    {
        if (myCurTent.goZzzz == null)
        {
            myCurTent.goZzzz = (GameObject)Instantiate(StaticValues.uoZzzz, myCurTent.PosEnter,Quaternion.identity);
        }
    }

    /// <summary>
    /// Maps the step from CurPos to NextPos onto eight animations. A z change under 0.5 is a pure x
    /// move (+x RightUp, otherwise LeftDown). An x change under 0.5 is a pure z move (+z LeftUp,
    /// otherwise RightDown). The rest are diagonals chosen by sign. Example: (3,0,3) to (4,0,4)
    /// gives Up.
    /// </summary>
    void SetWalkAnimation()
    {
        Vector3 dir = NextPos - CurPos;
        if ((dir.z > -0.5f) && (dir.z < 0.5f))
        {
            if (NextPos.x > CurPos.x) { scrAnim.CorrectAnimationMoved(animManType.RightUp, CurSpeedAnimation); }
            else scrAnim.CorrectAnimationMoved(animManType.LeftDown, CurSpeedAnimation);
        }
        else if ((dir.x > -0.5f) && (dir.x < 0.5f))
        {
            if (NextPos.z > CurPos.z) { scrAnim.CorrectAnimationMoved(animManType.LeftUp, CurSpeedAnimation); }
            else scrAnim.CorrectAnimationMoved(animManType.RightDown, CurSpeedAnimation);
        }
        else if ((dir.x < 0) && (dir.z > 0))
        {
            scrAnim.CorrectAnimationMoved(animManType.Left, CurSpeedAnimation);
        }
        else if ((dir.x > 0) && (dir.z < 0))
        {
            scrAnim.CorrectAnimationMoved(animManType.Right, CurSpeedAnimation);
        }
        else if ((dir.x > 0) && (dir.z > 0))
        {
            scrAnim.CorrectAnimationMoved(animManType.Up, CurSpeedAnimation);
        }
        else if ((dir.x < 0) && (dir.z < 0))
        {
            scrAnim.CorrectAnimationMoved(animManType.Down, CurSpeedAnimation);
        }
        else
        {
            Debug.LogError("SetWalkAnimation");
        }

    }

    /// <summary>
    /// Animation speed passed with the walk and chatter animations; SetSpeed sets it to 12 when
    /// free, 24 or 47 under orders, and halves it when food runs short.
    /// </summary>
    int CurSpeedAnimation = 12;
    int SpeedAnimAttack = 10;
    Vector3 PosTarget;

    /// <summary>
    /// Chooses the attack animation from where PosTarget lies relative to CurPos. Same z: left
    /// gives DownLeft, right gives UpRight, and the same x changes nothing. Lower z: left gives
    /// DownLeft, otherwise DownRight. Higher z: left or the same x gives UpLeft, right gives
    /// UpRight.
    /// </summary>
    void SetAnimationAttack()
    {
        if (PosTarget.z == CurPos.z)
        {
            if (PosTarget.x < CurPos.x)
            {
                scrAnim.CorrectAnimationMoved(animManType.ManAttaksDownLeft, SpeedAnimAttack);
            } else
                if (PosTarget.x > CurPos.x)
                {
                    scrAnim.CorrectAnimationMoved(animManType.ManAttaksUpRight, SpeedAnimAttack);
                }
        }
        else
            if (PosTarget.z < CurPos.z)
            {
                if (PosTarget.x < CurPos.x)
                {
                    scrAnim.CorrectAnimationMoved(animManType.ManAttaksDownLeft, SpeedAnimAttack);
                }
                else
                    if (PosTarget.x > CurPos.x)
                    {
                        scrAnim.CorrectAnimationMoved(animManType.ManAttaksDownRight, SpeedAnimAttack);
                    }
                    else
                    {
                        scrAnim.CorrectAnimationMoved(animManType.ManAttaksDownRight, SpeedAnimAttack);
                    }
            }
            else
                if (PosTarget.z > CurPos.z)
                {
                    if (PosTarget.x < CurPos.x)
                    {
                        scrAnim.CorrectAnimationMoved(animManType.ManAttaksUpLeft, SpeedAnimAttack);
                    }
                    else
                        if (PosTarget.x == CurPos.x)
                        {
                            scrAnim.CorrectAnimationMoved(animManType.ManAttaksUpLeft, SpeedAnimAttack);
                        }
                        else
                        {
                            scrAnim.CorrectAnimationMoved(animManType.ManAttaksUpRight, SpeedAnimAttack);
                        }
                }
    }

    /// <summary>
    /// Kind of resource gathered. ReturnInCamp copies it from CurOrder because Order then
    /// overwrites CurOrder with GoToStorage.
    /// </summary>
    ManStatus myResources;
    /// <summary>
    /// Food cost scratch value. A negative value is a cost preset through SetCountNeedFood, -100
    /// means no charge, and SetSpeed resets it to 0 after each ordered trip.
    /// </summary>
    int returnCountFood;
    /// <summary>
    /// Ends a gathering order. With no storage (position zero) the villager wanders and the reward
    /// comes 4 seconds later. Otherwise it walks to the storage as a GoToStorage order, which
    /// SetSpeed charges no food for.
    /// </summary>
    public void ReturnInCamp()
    {
        arPoints = MyMatrix.GetTable();

        FinishPos = StorageHouse.GetPosition;
        
        myResources = CurOrder;

        if (FinishPos == Vector3.zero)
        {
            SetRandomDestination();
            // Invoke finds AddReward by its name string, so the method name must stay as it is.
            Invoke("AddReward", 4);
        }
        else
        {
            // Rounds to whole x and z, y 0, then 2 units lower on z. Example: storage at (10.3, 1,
            // 7.8) gives (10, 0, 6). System.Math.Round rounds a .5 to the even neighbour, so 2.5
            // becomes 2.
            FinishPos = new Vector3((float)System.Math.Round(FinishPos.x), 0, (float)System.Math.Round(FinishPos.z) - 2);
            Order(ManStatus.GoToStorage);
        }
    }

    /// <summary>
    /// Pays out the resource in myResources: 0 to 2 (the int Random.Range), plus Skill.naturalist,
    /// plus 3 with bEfFishSoup. The amount is added to Player.CountProductFromWood and shown one
    /// unit up in x and z from the health bar. Example: roll 2, naturalist 1 and soup give 6. Other
    /// kinds pay nothing.
    /// </summary>
    void AddReward()
    {
        MessageControl.Show(4);
        Vector3 VecPosMan = rendHB.transform.position;
        VecPosMan.x += 1;
        VecPosMan.z += 1;
        int NumRes = -1;
        GameResources res = GameResources.None;
        switch (myResources)
        {
            case ManStatus.GetBerry:
                NumRes = Random.Range(0, 3) + Skill.naturalist;
                if (bEfFishSoup)
                {
                    NumRes = NumRes + 3;
                }
                res = GameResources.BlueBerry;
                break;
            case ManStatus.GetMushroom:
                NumRes = Random.Range(0, 3) + Skill.naturalist;
                if (bEfFishSoup)
                {
                    NumRes = NumRes + 3;
                }
                res = GameResources.Mushrooms;
                break;
            case ManStatus.GetWater:
                NumRes = Random.Range(0, 3) + Skill.naturalist;
                if (bEfFishSoup)
                {
                    NumRes = NumRes + 3;
                }
                res = GameResources.Water;
                break;
            case ManStatus.GetForest:
                NumRes = Random.Range(0, 3) + Skill.naturalist;
                if (bEfFishSoup)
                {
                    NumRes = NumRes + 3;
                }
                res = GameResources.Wood;
                break;
            case ManStatus.GetGrass:
                NumRes = Random.Range(0, 3) + Skill.naturalist;
                if (bEfFishSoup)
                {
                    NumRes = NumRes + 3;
                }
                res = GameResources.Herbs;
                break;
            case ManStatus.GetNuts:
                NumRes = Random.Range(0, 3) + Skill.naturalist;
                if (bEfFishSoup)
                {
                    NumRes = NumRes + 3;
                }
                res = GameResources.Nuts;
                break;
            default:
                Debug.Log("Need Realization " + CurOrder);
                break;
        }

        if (NumRes != -1)
        {
            // A total of 0 is raised to 1, so a successful trip always pays something.
            if (NumRes == 0)
            {
                NumRes = 1;
            }

            Player.CountProductFromWood += NumRes;
            AwardsClickControl.use.GetShortBonus(NumRes, VecPosMan, res);
            EditorJobs.RegisterInputButton(res.ToString(), NumRes);
        }
    }

    /// <summary>
    /// Switches the villager to a player task; callers must have set FinishPos first, as the public
    /// wrappers do. Any free activity is undone beforehand: the tent place is freed, a tent trip is
    /// dropped, or the chat partner is unlinked and, if free, sent wandering so that it doesn't
    /// wait forever.
    /// </summary>
    void Order(ManStatus NumOrder)
    {
        bWalkOn = false;

        if (CurOrder == ManStatus.FreeInTent)
        {
            GoOutFromTent();
        }
        else
        {
            if (CurOrder == ManStatus.FreeToTent)
            {
                myCurTent = null;
            }
            else
            {
                if (CurOrder == ManStatus.FreeWaitFriend || CurOrder == ManStatus.FreeGoToFriend || CurOrder == ManStatus.FreeFriendSpeak)
                {
                    if (scrMyFriend != null)
                    {
                        scrMyFriend.TimeEndCurFreeOrder = -1f;
                        
                        // A friend that is under its own order only loses the link.
                        if (scrMyFriend.bAutoControl)
                        {
                            scrMyFriend.SetRandomDestination();
                        }
                        scrMyFriend.scrMyFriend = null;
                        scrMyFriend = null;
                        
                    }

                    if (!rendAnimMan.enabled)
                    {
                        rendAnimMan.enabled = true;
                    }
                    // -1 keeps AutoChoice idle while the order runs.
                    TimeEndCurFreeOrder = -1;
                }
            }
        }

        // bAutoControl is set false before SetSpeed so that the ordered speed and the food charge
        // apply.
        bAutoControl = false;
        StaticMethods.SetCountFreeMan();

        CurOrder = NumOrder;

        if (CurOrder == ManStatus.Attack)
        {
            collider.enabled = true;
        }

        
        SetSpeed();
        SetDestination(FinishPos);
    }

    /// <summary>
    /// Free villagers get 1.2 to 1.8 times the base speed, e.g. 0.5 × 1.5 = 0.75. Ordered villagers
    /// get 6 times the base (3.0) with animation speed 24, or with tea 6 × 1.4 × 1.4 = 11.76 times
    /// (5.88) with 47. Ordered trips other than GoToStorage then pay their food cost.
    /// </summary>
    public void SetSpeed()
    {
        if (bAutoControl)
        {
            Speed = StartSpeed * Random.Range(1.2f, 1.8f);
            CurSpeedAnimation = 12;
            Smile(false);
        }
        else
        {
            if (!bEfTea)
            {
                CurSpeedAnimation = 24;
                Speed = StartSpeed * 6;
            }
            else
            {
                CurSpeedAnimation = 47;
                Speed = StartSpeed * 6 * 1.4f * 1.4f;
            }
            if (CurOrder != ManStatus.GoToStorage)
            {

                returnCountFood = GetCountNeedFood();
                if (returnCountFood != 0)
                {
                    // Food - cost > -1 means the stock covers the cost exactly or better. The cost
                    // is shown as a negative Food bonus at posNumbers, which defaults to 5 units
                    // up in x and z from FinishPos, and posNumbers is cleared so that only
                    // GoToForest sets it again.
                    if ((Player.Food - returnCountFood) > -1)
                    {
                        if (posNumbers == Vector3.zero)
                        {
                            posNumbers = FinishPos;
                            posNumbers.x += 5;
                            posNumbers.z += 5;
                        }

                        AwardsClickControl.use.GetShortBonus(returnCountFood * -1, posNumbers, GameResources.Food);
                        posNumbers = Vector3.zero;
                        Smile(false);
                    }
                    else
                    {
                        // Not enough food: nothing is charged but the trip is slowed. Speed × 0.4
                        // and the animation halved with truncation, so 3.0 becomes 1.2, 24 becomes
                        // 12 and 47 becomes 23.
                        CurSpeedAnimation = (int)(CurSpeedAnimation*0.5f);
                        Speed = Speed * 0.4f;
                        Smile(true);
                        MessageControl.Show(LangXML.Label(208),2f);
                    }
                }
                // Cleared so that a cost preset through SetCountNeedFood applies to one trip only.
                returnCountFood = 0;
            }

        }
    }

    Vector3 posNumbers = Vector3.zero;

    /// <summary>
    /// Accepts only values of 0 or less. A negative value is a one-trip food cost (its absolute
    /// value), -100 makes the trip free, and 0 falls back to the cost table.
    /// </summary>
    public int SetCountNeedFood
    {
        set
        {
            if (value > 0)
            {
                Debug.LogError("Павел послал параметр больший чем 0 " + value);
            }
            else
            {
                returnCountFood = value;
            }
        }
    }

    /// <summary>
    /// Returns 0 for the -100 preset, the absolute value of any other negative preset, or otherwise
    /// the table cost for CurOrder. Build costs 0, which SetSpeed treats as no charge.
    /// </summary>
    int GetCountNeedFood()
    {
        if (returnCountFood == -100)
        {
            return 0;
        }

        if (returnCountFood < 0)
        {
            return returnCountFood * -1;
        }

        switch (CurOrder)
        {

            case ManStatus.GetBerry:
                returnCountFood = 10;
                break;
            case ManStatus.GetWater:
                returnCountFood = 1;
                break;
            case ManStatus.Build:
                returnCountFood = 0;
                break;
            case ManStatus.ReSearch:
                returnCountFood = 15;
                break;
            case ManStatus.Repair:
                returnCountFood = 10;
                break;
            case ManStatus.UpGradeBuild:
                returnCountFood = 5;
                break;
            case ManStatus.Doctor:
                returnCountFood = 1;
                break;
            case ManStatus.GetResourcesGrass:
                returnCountFood = 5;
                break;
            case ManStatus.GetResourcesStone:
                returnCountFood = 1;
                break;
            case ManStatus.GetResources:
            case ManStatus.GetResourcesAic:
                returnCountFood = 1;
                break;
            case ManStatus.GetNuts:
                returnCountFood = 1;
                break;
            case ManStatus.GetGrass:
                returnCountFood = 1;
                break;
            case ManStatus.GoToStorage:
                returnCountFood = 1;
                break;
            case ManStatus.Attack:
                returnCountFood = 1;
                break;
            case ManStatus.Sick:
                returnCountFood = 1;
                break;
            case ManStatus.GetQuestObject:
                returnCountFood = 1;
                break;
            case ManStatus.CutTree:
                returnCountFood = 5;
                break;
            default:
                Debug.LogError("SetSpeed     Warning. Unknown CurOrder !" + CurOrder + "!");
                break;
        }

        return returnCountFood;
    }

    /// <summary>
    /// Handles a new structure whose cells arrive in arPointsNewStructure, with the first and last
    /// Width entries used as its two end rows. A villager within 0.4 of any cell moves to the first
    /// green cell one unit past the first row (z+1), then past the last row (z-1), or else to a
    /// random green cell. Afterwards a remaining route cell near the structure triggers a re-plan
    /// to the route's end.
    /// </summary>
    internal void CheckUpRoute(Vector3[] arPointsNewStructure, int Width)
    {
        // Reloaded before any re-plan below, as after every search.
        arPoints = MyMatrix.GetTable();


        for (int tochecPos = 0; tochecPos < arPointsNewStructure.Length; tochecPos++)
        {
            if (Vector3.Distance(CurPos, arPointsNewStructure[tochecPos]) < 0.4f)
            {
                bool bNotMoved = true;
                for (int w = 0; w < Width; w++)
                {
                    Vector3 posTelep = arPointsNewStructure[w];
                    posTelep.z += 1;
                    if (MyMatrix.IsGreen(posTelep))
                    {
                        TeleportInside(posTelep);
                        bNotMoved = false;
                        break;
                    }
                }

                if (bNotMoved)
                {
                    for (int Last = 0; Last < Width; Last++)
                    {
                        Vector3 posTelep = arPointsNewStructure[arPointsNewStructure.Length - Width + Last];
                        posTelep.z -= 1;
                        if (MyMatrix.IsGreen(posTelep))
                        {
                            TeleportInside(posTelep);
                            bNotMoved = false;
                            break;
                        }
                    }
                }

                if (bNotMoved)
                {
                    Debug.LogError(name + " Телепортирован в рендом поз. Так как не найдена свободная точка для телепортации рядом с обьектом Curpos " + CurPos);
                    TelepInGoodPos();
                }
                break;
            }
        }

        if (myRoute != null)
        {
            for (int i = CurIndex; i < myRoute.Length; i++)
            {
                for (int FailP = 0; FailP < arPointsNewStructure.Length; FailP++)
                {
                    if (Vector3.Distance(myRoute[i], arPointsNewStructure[FailP]) < 0.4f)
                    {
                        bWalkOn = false;
                        SetDestination(myRoute[myRoute.Length - 1]);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clicking a sick villager revives it; layer 2 is Unity's built-in Ignore Raycast layer. With
    /// an enemy target it resumes the attack: one herb gives full health and a 1.2-second pause
    /// before the next hit, while no herbs gives half health (2.5 of 5). Without a target it just
    /// wanders.
    /// </summary>
    void OnClick()
    {

        if (CurOrder == ManStatus.Sick)
        {
            gameObject.layer = 2;
            myTrans.localScale = standLocalScale;
                    
            if (scrTarget != null)
            {
                
                
                if (Player.Herbs>0)
                {
                    Vector3 VecPosMan = rendHB.transform.position;
                    VecPosMan.x += 1;
                    VecPosMan.z += 1;
                    AwardsClickControl.use.GetShortBonus(-1, VecPosMan, GameResources.Herbs);

                    Health = StartHealth;
                    TimeNextHit = Time.time + 1.2f;
                }
                else
                {
                    Health = StartHealth * 0.5F;
                }
                CurOrder = ManStatus.Attack;
                RefreshHealthBar();
                SetAnimationAttack();
                bAttack = true;
            }
            else
            {
                SetRandomDestination();
            }
        }
    }

    /// <summary>
    /// rendHB2 is switched together with rendHB, keyed on rendHB's state.
    /// </summary>
    public void offHB()
    {
        if (rendHB.enabled == true)
        {
            rendHB.enabled = false;
            rendHB2.enabled = false;
        }
    }

    private void RefreshHealthBar()
    {
        onHB();
        
        // _Progress is the health fraction; for example, 3 of 5 gives 0.6.
        rendHB.material.SetFloat("_Progress", Health / StartHealth);        
    }

    private void onHB()
    {
        if (rendHB.enabled == false)
        {
            rendHB.enabled = true;
            rendHB2.enabled = true;
        }
    }

    /// <summary>
    /// Each hit costs 1 health, and below 1 the villager falls sick: the bar is hidden, attacking
    /// stops, and layer 14 and the 80 % scale are applied. From 5 health the fifth hit does it (0);
    /// from 2.5, the third (0.5).
    /// </summary>
    internal void OnHit()
    {
        Health--;
        RefreshHealthBar();
        if (Health < 1f)
        {
            offHB();
            bAttack = false;
            CurOrder = ManStatus.Sick;
            gameObject.layer = 14;
            scrAnim.CorrectAnimationMoved(animManType.Sick, CurSpeedAnimation);
            transform.localScale = littleLocalScale;
        }
    }

    /// <summary>
    /// scrTarget must be set before Order, because Walk's Attack arrival reads scrTarget.HoldPos.
    /// </summary>
    internal void GoToEnemy(ScrEnemy scrEnemy, Vector3 FinPos)
    {
        scrTarget = scrEnemy;
        FinishPos = FinPos;
        Order(ManStatus.Attack);
    }

    myIcon scrSickMan;
    /// <summary>
    /// Doctor order; on arrival Walk calls StartHelping on this icon.
    /// </summary>
    internal void GoToSickMan(myIcon _scrSickMan, Vector3 correctPos)
    {
        scrSickMan = _scrSickMan;
        FinishPos = correctPos;
        Order(ManStatus.Doctor);
    }

    /// <summary>
    /// For structure jobs the caller must set myActionObject or myUpgradeObject, or Walk sends the
    /// villager wandering on arrival.
    /// </summary>
    internal void StructureOrder(Vector3 _StructurePos, ManStatus myStatus)
    {        
        FinishPos = _StructurePos;
        Order(myStatus);
    }

    myIcon scrResources;
    /// <summary>
    /// The finish comes from _MatrixCell.mC at startIndex + height * 100, shifted half a unit (-x,
    /// +z) and rounded to whole x and z with y 0, because route search finds the finish by exact
    /// position. Example: posCell (12.5, 0, 7.5) becomes (12, 0, 8).
    /// </summary>
    internal void GoToResources(myIcon _scrResources, int startIndex, int height, ManStatus _manStatus)
    {
        
        scrResources = _scrResources;
        FinishPos = _MatrixCell.mC[startIndex + height * 100].posCell;
        FinishPos.x -= 0.5f;
        FinishPos.z += 0.5f;

        FinishPos = new Vector3((float)System.Math.Round(FinishPos.x, 0), 0,
          (float) System.Math.Round(FinishPos.z, 0));

        Order(_manStatus);
    }

    /// <summary>
    /// Also sets posNumbers, so the food cost is shown at the forest's numbers position instead of
    /// the default spot beside FinishPos.
    /// </summary>
    internal void GoToForest(ManStatus manStatus)
    {
        FinishPos = StaticValues.vecForest;
        posNumbers = StaticValues.vecForestNumbers;
        Order(manStatus);
    }
}
