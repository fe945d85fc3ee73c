/*
 * Drives one snake enemy on the level's grid. It wanders between random cells within Distance of
 * its spawn cell, idles, and fights the men sent against it. Update dispatches on CurStatus. Walk
 * follows myRoute, which CreateRoute builds with a breadth-first wave over a copy of the MyMatrix
 * table, and reaching the end of the route or the HoldPos cell hands control back to CreateStay. A
 * click (OnMouseUp) freezes the snake at a HoldPos and recruits free men into up to four slots,
 * each sent to one of eight cells around it. OnHit switches to Attack, drains Health and, below 1,
 * releases the recruited men and destroys the snake.
 */
using System;
using UnityEngine;

public class ScrEnemy : MonoBehaviour
{
    /// <summary>
    /// Passed to EnvirAwardsControl.DeductBonus when the snake dies; it is set from outside and
    /// hidden in the Inspector.
    /// </summary>
    [HideInInspector]
    public AwardsClick[] myAwardsGetBonus;

    /// <summary>
    /// Up to four recruited men. GetWarrior fills the slots in order and nothing in this class
    /// empties them, so once all four are taken, further clicks store and send nobody.
    /// </summary>
    private ScrMan[] arScrMan = new ScrMan[4];
    /// <summary>
    /// Wander radius: SetRandomDestination only accepts cells whose distance from StartPos is below
    /// this, in world units.
    /// </summary>
    public float Distance = 3f;
    private Vector3 NextPos;
    private Vector3 FinishPos;
    private Vector3 CurPos;
    /// <summary>
    /// Waypoints of the current walk, not including the start cell; CurIndex is the waypoint being
    /// walked to.
    /// </summary>
    private Vector3[] myRoute;
    private int CurIndex;
    private Vector3 StartPos;
    public Renderer rendHB;
    public AudioSource myAudio;
    public Transform myTrans;
    private GameObject parentInstal;
    /// <summary>
    /// Set by whichever of StartInit or Start runs first, so Init runs only once.
    /// </summary>
    private bool startSetting;
    /// <summary>
    /// -1 means stay until told otherwise; any other value is the Time.time at which a timed idle
    /// ends.
    /// </summary>
    private float TimeForStay = 0f;
    /// <summary>
    /// Walk moves the snake only while this is true; SetDestination clears it and only
    /// ChangeAnimationOn sets it again.
    /// </summary>
    public bool bChangeAnimationTrue = false;
    /// <summary>
    /// Working copy of the grid from MyMatrix.GetTable. CreateRoute writes wave distances into
    /// Status and then replaces the copy with a fresh table.
    /// </summary>
    private MyMatrix.Point[,] arPoints;
    public pControlAnim scrAnim;
    private ScrMan scrWarrior;
    /// <summary>
    /// Eight attack cells around the snake, built once on the first recruit; a used or blocked cell
    /// is stored as Vector3.zero.
    /// </summary>
    private Vector3[] arPos;
    /// <summary>
    /// Time.time after which Attack may land the next blow.
    /// </summary>
    private float TimeNextHit = 0f;
    private float Health;
    private float Speed = 0.5f;
    /// <summary>
    /// Grid dimensions copied from MyMatrix when the component is created; every loop over arPoints
    /// uses them as the row and column counts.
    /// </summary>
    private int Height = MyMatrix.Height;
    private int Weight = MyMatrix.Weight;
    private EnemyStatus CurStatus = EnemyStatus.Zero;
    public float StartHealth = 40f;
    private Vector3 direct = Vector3.zero;
    private int CurSpeedAnimation = 12;

    public animManType _SnakeIdle = animManType.SnakeIdle;
    public animManType _SnakeAttaksUpRigth = animManType.SnakeAttaksUpRigth;
    public animManType _SnakeAttaksDownLeft = animManType.SnakeAttaksDownLeft;
    public animManType _SnakeAttaksUpLeft = animManType.SnakeAttaksUpLeft;
    public animManType _SnakeAttaksDownRigth = animManType.SnakeAttaksDownRigth;

    private Vector3 PosWarrior = Vector3.zero;
    /// <summary>
    /// Cell the snake must stop on and keep. Vector3.zero means none, so a cell at the world origin
    /// cannot serve as a hold point.
    /// </summary>
    public Vector3 HoldPos = Vector3.zero;

    private void Init()
    {
        // A snake placed on a cell that IsGreen rejects is destroyed together with its parent, but
        // the rest of Init still runs this frame because Destroy takes effect at the end of the
        // frame.
        if (!MyMatrix.IsGreen(myTrans.position))
        {
            Debug.LogError("Destroy gameObject " + base.name + " так как не корректная позиция Pos: " + myTrans.position);
            Destroy(parentInstal);
            Destroy(gameObject);
        }

        Health = StartHealth;
        CurPos = myTrans.position;
        StartPos = CurPos;
        // Starts in an open-ended idle (TimeForStay -1), so the snake stays put until something
        // else sets a destination.
        CreateStay(true);
        // NextPos equals CurPos until a route exists, so a recruit before any walk centres the
        // attack cells on the spawn cell.
        NextPos = CurPos;
        SoundManager.ToList = myAudio;
    }

    public void StartInit(string Name, int index, GameObject parentInst)
    {
        // Snaps to the cell's man position before Init checks it, so the IsGreen test applies to
        // the grid cell rather than the object's earlier position.
        myTrans.position = _MatrixCell.mC[index].posMan;
        parentInstal = parentInst;
        base.name = Name;
        if (!startSetting)
        {
            startSetting = true;
            Init();
        }
    }

    private void Start()
    {
        if (!startSetting)
        {
            startSetting = true;
            Init();
            // The name is overwritten only when StartInit did not run first, so a name given by
            // StartInit is kept.
            base.name = "Enemy";
        }
    }

    /// <summary>
    /// Switches to idle: plays the idle animation and sets TimeForStay. With HoldPosition the idle
    /// has no end (-1). Otherwise it ends 1 to 5 whole seconds from now, because the int overload
    /// of Random.Range excludes its upper bound, and Stay then picks a new destination.
    /// </summary>
    private void CreateStay(bool HoldPosition)
    {
        scrAnim.CorrectAnimationMoved(_SnakeIdle, CurSpeedAnimation);
        if (!HoldPosition)
        {
            TimeForStay = Time.time + UnityEngine.Random.Range(1, 6);
        }
        else
        {
            TimeForStay = -1f;
        }
        CurStatus = EnemyStatus.Stay;
    }

    public void ChangeAnimationOn()
    {
        bChangeAnimationTrue = true;
    }

    private void SetDestination(Vector3 FinPos)
    {
        // Walking waits for ChangeAnimationOn: this clears the flag, and Walk does nothing until
        // an outside call sets it again.
        bChangeAnimationTrue = false;
        CreateRoute(FinPos);
        SetWalkAnimation();
    }

    /// <summary>
    /// Builds myRoute from CurPos to FinPos with a wave expansion. The start cell gets Status 0,
    /// and each pass gives every unvisited (-1) neighbour of a cell with Status step the value
    /// step+1, until the target's Status is set. Orthogonal neighbours are always taken; a diagonal
    /// one only when the _MatrixCell at the shared corner has Free false. The path is then read
    /// backwards from the target through decreasing numbers.
    /// </summary>
    private void CreateRoute(Vector3 FinPos)
    {
        // The table is cached between calls. It is replaced at the end of every call, so wave
        // numbers from one search never carry into the next.
        if (arPoints == null)
        {
            arPoints = MyMatrix.GetTable();
        }

        // Row and column of the target; they stay -1 if FinPos matches no cell's position exactly.
        int I = -1;
        int J = -1;
        for (int i = 0; i < Height; i++)
        {
            for (int j = 0; j < Weight; j++)
            {
                if (arPoints[i, j].myPos == FinPos)
                {
                    I = i;
                    J = j;
                    break;
                }
            }
        }

        if (I == -1)
        {
            Debug.LogError("NotSearc FinPos in Table FinPos " + FinPos + " Name " + base.name);
        }

        bool error = false;
        int step = 0;
        bool bEnd = false;
        for (int i = 0; i < Height; i++)
        {
            for (int j = 0; j < Weight; j++)
            {
                if (CurPos == arPoints[i, j].myPos)
                {
                    // Seeds the wave: the current cell is at distance 0.
                    arPoints[i, j].Status = 0;
                    bEnd = true;
                    break;
                }
            }
            if (bEnd)
            {
                break;
            }
        }

        bool bHaveRout = true;
        int LastRoutIndex = 0;
        // Each pass scans the whole grid for cells at exactly the current distance, so one pass
        // advances the wave by one ring.
        while (bHaveRout)
        {
            {
                Vector3 rPos;
                for (int i = 0; i < Height; i++)
                {
                    for (int j = 0; j < Weight; j++)
                    {
                        if (arPoints[i, j].Status == step)
                        {
                            rPos = arPoints[i, j].myPos;
                            // Only unmarked (-1) cells receive a distance, so every cell keeps the
                            // first, smallest value it is given.
                            if (i - 1 > -1 && arPoints[i - 1, j].Status == -1)
                            {
                                arPoints[i - 1, j].Status = step + 1;
                            }

                            if (j - 1 > -1 && arPoints[i, j - 1].Status == -1)
                            {
                                arPoints[i, j - 1].Status = step + 1;
                            }

                            if (i + 1 < Height && arPoints[i + 1, j].Status == -1)
                            {
                                arPoints[i + 1, j].Status = step + 1;
                            }

                            if (j + 1 < Weight && arPoints[i, j + 1].Status == -1)
                            {
                                arPoints[i, j + 1].Status = step + 1;
                            }

                            // The corner point lies 0.5 away in x and z from this cell's position,
                            // toward the diagonal. It is looked up in _MatrixCell, and the
                            // diagonal neighbour is marked only when that cell is not Free.
                            if (i - 1 > -1 && j - 1 > -1 && arPoints[i - 1, j - 1].Status == -1)
                            {
                                Vector3 cornerPos = rPos;
                                cornerPos.x -= 0.5f;
                                cornerPos.z += 0.5f;
                                if (!_MatrixCell.mC[_MatrixCell.retIndexMatrix(cornerPos.x, cornerPos.z)].Free)
                                {
                                    arPoints[i - 1, j - 1].Status = step + 1;
                                }
                            }

                            if (i - 1 > -1 && j + 1 < Weight && arPoints[i - 1, j + 1].Status == -1)
                            {
                                Vector3 cornerPos = rPos;
                                cornerPos.x += 0.5f;
                                cornerPos.z += 0.5f;
                                if (!_MatrixCell.mC[_MatrixCell.retIndexMatrix(cornerPos.x, cornerPos.z)].Free)
                                {
                                    arPoints[i - 1, j + 1].Status = step + 1;
                                }
                            }

                            if (i + 1 < Height && j - 1 > -1 && arPoints[i + 1, j - 1].Status == -1)
                            {
                                Vector3 cornerPos = rPos;
                                cornerPos.x -= 0.5f;
                                cornerPos.z -= 0.5f;
                                if (!_MatrixCell.mC[_MatrixCell.retIndexMatrix(cornerPos.x, cornerPos.z)].Free)
                                {
                                    arPoints[i + 1, j - 1].Status = step + 1;
                                }
                            }

                            if (i + 1 < Height && j + 1 < Weight && arPoints[i + 1, j + 1].Status == -1)
                            {
                                Vector3 cornerPos = rPos;
                                cornerPos.x += 0.5f;
                                cornerPos.z -= 0.5f;
                                if (!_MatrixCell.mC[_MatrixCell.retIndexMatrix(cornerPos.x, cornerPos.z)].Free)
                                {
                                    arPoints[i + 1, j + 1].Status = step + 1;
                                }
                            }
                        }
                    }
                }
            }
            step++;
            // The search ends as soon as the target has a distance; that distance becomes the
            // route length.
            if (arPoints[I, J].Status > -1)
            {
                LastRoutIndex = arPoints[I, J].Status;
                bHaveRout = false;
            }
            // Limit for an unreachable target: after more passes than there are cells, error is
            // set and LastRoutIndex stays 0.
            if (step > Weight * Height)
            {
                error = true;
                bHaveRout = false;
            }
        }

        // Example: a target reached at distance 3 gives a 3-slot route. The target goes in
        // myRoute[2], a neighbour with Status 2 in myRoute[1] and one with Status 1 in myRoute[0];
        // the start cell itself is not stored.
        myRoute = new Vector3[LastRoutIndex];
        // With length 0 (the target is the start cell, or no route was found), NextPos and
        // CurIndex keep their old values.
        if (LastRoutIndex > 0)
        {
            myRoute[LastRoutIndex - 1] = arPoints[I, J].myPos;
            LastRoutIndex--;
            int countError = 0;
            for (; LastRoutIndex > 0; LastRoutIndex--)
            {
                countError++;
                // Stops the backtrack after 500 steps and logs a message.
                if (countError > 500)
                {
                    Debug.LogError("Warning Вечный цикл name " + base.name);
                    break;
                }
                // Only a neighbour holding exactly LastRoutIndex is accepted, so each step moves
                // one ring closer to the start. When several neighbours qualify, this order
                // decides: orthogonal moves are tried before diagonal ones.
                if (I - 1 > -1 && arPoints[I - 1, J].Status == LastRoutIndex)
                {
                    I--;
                }
                else if (J - 1 > -1 && arPoints[I, J - 1].Status == LastRoutIndex)
                {
                    J--;
                }
                else if (I + 1 < Height && arPoints[I + 1, J].Status == LastRoutIndex)
                {
                    I++;
                }
                else if (J + 1 < Weight && arPoints[I, J + 1].Status == LastRoutIndex)
                {
                    J++;
                }
                else if (I - 1 > -1 && J - 1 > -1 && arPoints[I - 1, J - 1].Status == LastRoutIndex)
                {
                    I--;
                    J--;
                }
                else if (I + 1 < Height && J - 1 > -1 && arPoints[I + 1, J - 1].Status == LastRoutIndex)
                {
                    I++;
                    J--;
                }
                else if (I + 1 < Height && J + 1 < Weight && arPoints[I + 1, J + 1].Status == LastRoutIndex)
                {
                    I++;
                    J++;
                }
                else if (I - 1 > -1 && J + 1 < Weight && arPoints[I - 1, J + 1].Status == LastRoutIndex)
                {
                    I--;
                    J++;
                }
                myRoute[LastRoutIndex - 1] = arPoints[I, J].myPos;
            }

            CurIndex = 0;
            NextPos = myRoute[0];
        }

        // Resets the table so the next call starts from unmarked cells.
        arPoints = MyMatrix.GetTable();
        // An unreachable target falls back to a new random destination, which calls CreateRoute
        // again.
        if (error)
        {
            SetRandomDestination();
        }
    }

    /// <summary>
    /// A timed idle ends through Stay(), which picks a new random destination.
    /// </summary>
    private void Update()
    {
        // Zero is the status before Init runs; nothing happens in it.
        switch (CurStatus)
        {
            case EnemyStatus.Zero:
                break;
            case EnemyStatus.Walk:
                Walk();
                break;
            case EnemyStatus.Stay:
                Stay();
                break;
            case EnemyStatus.Attack:
                Attack();
                break;
            default:
                Debug.LogError("Unknown CurStatus " + CurStatus);
                break;
        }

    }

    private void SetAnimationAttack()
    {
        // Faces the attack toward the target's position, recorded when he was chosen, relative to
        // HoldPos. x is compared first, so z decides only when the x values are equal; identical
        // positions leave the animation unchanged.
        if (PosWarrior.x > HoldPos.x)
        {
            scrAnim.CorrectAnimationMoved(_SnakeAttaksUpRigth, CurSpeedAnimation);
        }
        else if (PosWarrior.x < HoldPos.x)
        {
            scrAnim.CorrectAnimationMoved(_SnakeAttaksDownLeft, CurSpeedAnimation);
        }
        else if (PosWarrior.z > HoldPos.z)
        {
            scrAnim.CorrectAnimationMoved(_SnakeAttaksUpLeft, CurSpeedAnimation);
        }
        else if (PosWarrior.z < HoldPos.z)
        {
            scrAnim.CorrectAnimationMoved(_SnakeAttaksDownRigth, CurSpeedAnimation);
        }
    }

    private void Stay()
    {
        // A held idle (-1) or any set HoldPos keeps the snake still; only a timed idle with no
        // hold point ends in wandering.
        if (TimeForStay != -1f && TimeForStay < Time.time && HoldPos == Vector3.zero)
        {
            SetRandomDestination();
        }
    }

    public void SetRandomDestination()
    {
        // CurStatus becomes Walk before the route exists, but Walk still waits for
        // bChangeAnimationTrue.
        CurStatus = EnemyStatus.Walk;
        int I = UnityEngine.Random.Range(0, Height);
        int J = UnityEngine.Random.Range(0, Weight);
        bool searching = true;
        // A cell is accepted when it has Status -1 in MyMatrix.arPoints, lies closer than Distance
        // to StartPos and is not the current cell. The loop below keeps drawing, with no cap,
        // until a cell passes.
        if (MyMatrix.arPoints[I, J].Status == -1 && Vector3.Distance(StartPos, MyMatrix.arPoints[I, J].myPos) < Distance && CurPos != MyMatrix.arPoints[I, J].myPos)
        {
            searching = false;
        }
        while (searching)
        {
            I = UnityEngine.Random.Range(0, Height);
            J = UnityEngine.Random.Range(0, Weight);
            if (MyMatrix.arPoints[I, J].Status == -1 && Vector3.Distance(StartPos, MyMatrix.arPoints[I, J].myPos) < Distance && CurPos != MyMatrix.arPoints[I, J].myPos)
            {
                searching = false;
            }
        }
        SetDestination(MyMatrix.arPoints[I, J].myPos);
    }

    private void Walk()
    {
        if (CurStatus == EnemyStatus.Walk && bChangeAnimationTrue)
        {
            // Moves at Speed (0.5 units per second) straight toward NextPos. Within 0.2 units the
            // snake snaps onto the point, so CurPos matches route points exactly and the equality
            // test against HoldPos can succeed.
            direct = NextPos - myTrans.position;
            direct.Normalize();
            if (direct != Vector3.zero)
            {
                myTrans.Translate(direct * Speed * Time.deltaTime, Space.World);
            }
            if (Vector3.Distance(myTrans.position, NextPos) < 0.2f)
            {
                CurPos = NextPos;
                myTrans.position = CurPos;
                CurIndex++;
                // Reaching the hold point ends the walk early with a held idle. Otherwise the next
                // waypoint is taken, and after the last one a timed idle starts.
                if (HoldPos != Vector3.zero && CurPos == HoldPos)
                {
                    CreateStay(true);
                }
                else if (CurIndex < myRoute.Length)
                {
                    NextPos = myRoute[CurIndex];
                    SetWalkAnimation();
                }
                else
                {
                    CreateStay(false);
                }
            }
        }
    }
    private void SetWalkAnimation()
    {
        // x takes priority: a step from (0,0,0) to (1,0,1) plays SnakeRightUp. A step with equal x
        // and z only logs an error and keeps the current animation.
        if (NextPos.x > CurPos.x)
        {
            scrAnim.CorrectAnimationMoved(animManType.SnakeRightUp, CurSpeedAnimation);
        }
        else if (NextPos.x < CurPos.x)
        {
            scrAnim.CorrectAnimationMoved(animManType.SnakeLeftDown, CurSpeedAnimation);
        }
        else if (NextPos.z > CurPos.z)
        {
            scrAnim.CorrectAnimationMoved(animManType.SnakeLeftUp, CurSpeedAnimation);
        }
        else if (NextPos.z < CurPos.z)
        {
            scrAnim.CorrectAnimationMoved(animManType.SnakeRightDown, CurSpeedAnimation);
        }
        else
        {
            Debug.LogError("SetWalkAnimationEnemy ");
        }
    }

    private void OnMouseUp()
    {
        // The first click fixes HoldPos: the cell being walked to while walking, or the current
        // cell while idle. In Attack it logs an error and leaves HoldPos at zero. Later clicks
        // keep the existing hold point but still try to recruit.
        if (HoldPos == Vector3.zero)
        {
            if (CurStatus == EnemyStatus.Walk)
            {
                HoldPos = NextPos;
            }
            else if (CurStatus == EnemyStatus.Stay)
            {
                HoldPos = CurPos;
            }
            else
            {
                Debug.LogError("Unknown EnemyStatus !" + CurStatus);
            }
        }
        GetWarrior();
    }

    /// <summary>
    /// Takes a man from StaticMethods.GetFreeman and stores him in the first empty slot. He is sent
    /// to the first unused attack cell, which is then cleared so no two men share one. If all eight
    /// cells are used or blocked, the man is stored but not sent.
    /// </summary>
    private void GetWarrior()
    {
        ScrMan sMan = StaticMethods.GetFreeman(CurPos);
        if (sMan != null)
        {
            if (arPos == null)
            {
                arPos = CreatePositions();
            }
            for (int i = 0; i < arScrMan.Length; i++)
            {
                if (arScrMan[i] == null)
                {
                    arScrMan[i] = sMan;

                    Vector3 ManPos = Vector3.zero;
                    for (int j = 0; j < arPos.Length; j++)
                    {
                        if (arPos[j] != Vector3.zero)
                        {
                            ManPos = arPos[j];
                            arPos[j] = Vector3.zero;
                            break;
                        }
                    }
                    if (ManPos != Vector3.zero)
                    {
                        sMan.GoToEnemy(this, ManPos);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns the eight cells one unit around NextPos: +x, -x, +z, -z, then the four diagonals. A
    /// cell that fails IsGreen is stored as Vector3.zero, which GetWarrior treats as unavailable.
    /// The array is built at the first recruit and never rebuilt, so later men still go to cells
    /// around that point.
    /// </summary>
    private Vector3[] CreatePositions()
    {
        Vector3[] ArPos = new Vector3[8];
        Vector3 Pos = NextPos;

        Pos.x++;
        if (MyMatrix.IsGreen(Pos))
        {
            ArPos[0] = Pos;
        }
        else
        {
            ArPos[0] = Vector3.zero;
        }

        Pos = NextPos;
        Pos.x--;
        if (MyMatrix.IsGreen(Pos))
        {
            ArPos[1] = Pos;
        }
        else
        {
            ArPos[1] = Vector3.zero;
        }

        Pos = NextPos;
        Pos.z++;
        if (MyMatrix.IsGreen(Pos))
        {
            ArPos[2] = Pos;
        }
        else
        {
            ArPos[2] = Vector3.zero;
        }

        Pos = NextPos;
        Pos.z--;
        if (MyMatrix.IsGreen(Pos))
        {
            ArPos[3] = Pos;
        }
        else
        {
            ArPos[3] = Vector3.zero;
        }

        Pos = NextPos;
        Pos.x++;
        Pos.z++;
        if (MyMatrix.IsGreen(Pos))
        {
            ArPos[4] = Pos;
        }
        else
        {
            ArPos[4] = Vector3.zero;
        }

        Pos = NextPos;
        Pos.x++;
        Pos.z--;
        if (MyMatrix.IsGreen(Pos))
        {
            ArPos[5] = Pos;
        }
        else
        {
            ArPos[5] = Vector3.zero;
        }

        Pos = NextPos;
        Pos.x--;
        Pos.z--;
        if (MyMatrix.IsGreen(Pos))
        {
            ArPos[6] = Pos;
        }
        else
        {
            ArPos[6] = Vector3.zero;
        }

        Pos = NextPos;
        Pos.x--;
        Pos.z++;
        if (MyMatrix.IsGreen(Pos))
        {
            ArPos[7] = Pos;
        }
        else
        {
            ArPos[7] = Vector3.zero;
        }

        return ArPos;
    }

    private void Attack()
    {
        // A blow lands at most once per second. When the target is gone or Sick, the snake drops
        // into a held idle; it does not look for another target here.
        if (TimeNextHit < Time.time)
        {
            if (scrWarrior != null && scrWarrior.CurOrder != ManStatus.Sick)
            {
                TimeNextHit = Time.time + 1f;
                SoundManager.PlayGameScene(myAudio, msTrack.SnakeAttacs);
                scrWarrior.OnHit();
            }
            else
            {
                CreateStay(true);
            }
        }
    }

    internal void OnHit(int Damage, ScrMan agresMan)
    {
        // Dead already: it is destroyed at the end of the frame and pays out once.
        if (Health < 1f) return;
        SoundManager.PlayGameScene(myAudio, msTrack.SnakeHit);

        // Any hit, even from a man other than the current target, switches to Attack; the target
        // is replaced only when there is none or he is Sick.
        if (CurStatus != EnemyStatus.Attack)
        {
            CurStatus = EnemyStatus.Attack;
        }
        if (scrWarrior == null || scrWarrior.CurOrder == ManStatus.Sick)
        {
            scrWarrior = agresMan;
            PosWarrior = scrWarrior.CurPos;
        }
        SetAnimationAttack();

        // The damage popup appears at the health bar, shifted by one unit in x and z.
        Vector3 PosAwards = rendHB.transform.position;
        PosAwards.x += 1;
        PosAwards.z += 1;
        AwardsClickControl.use.StartBonus(-Damage, "Hp_heart", PosAwards, -0.35f, 3, 2);

        // Example: with StartHealth 40, hits of 15 leave 25 and then 10, showing 0.625 and 0.25 on
        // the bar; the third hit brings it to -5 and kills.
        Health -= Damage;
        RefreshHealthBar();
        // Anything below 1 counts as dead, so a remainder of 0.5 also kills.
        if (Health < 1f)
        {
            SoundManager.PlayGUI = msTrack.SnakeDie;
            EnvirAwardsControl.use.DeductBonus(myAwardsGetBonus, myTrans.position, 0.5f);
            // Each recruited man is restored and released: attack flag off, full health, health
            // bar hidden, original scale, layer 14, a new random walk and his collider off.
            for (int i = 0; i < arScrMan.Length; i++)
            {
                if (arScrMan[i] != null)
                {
                    arScrMan[i].bAttack = false;
                    arScrMan[i].Health = arScrMan[i].StartHealth;
                    arScrMan[i].offHB();
                    arScrMan[i].transform.localScale = arScrMan[i].standLocalScale;
                    arScrMan[i].gameObject.layer = 14;
                    arScrMan[i].SetRandomDestination();
                    arScrMan[i].collider.enabled = false;
                }
            }
            Player.CounCritDestroy++;
            EditorJobs.RegisterCounterObject("Snake");
            // Only StartInit sets parentInstal, so a snake started through Start destroys just
            // itself.
            if (parentInstal)
            {
                Destroy(parentInstal);
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Picks the first recruited man who is not Sick as the new target; with none, it falls back to
    /// a held idle.
    /// </summary>
    private void SearchNewWarrior()
    {
        scrWarrior = null;
        for (int i = 0; i < arScrMan.Length; i++)
        {
            if (arScrMan[i] == null)
            {
                continue;
            }
            if (arScrMan[i].CurOrder != ManStatus.Sick)
            {
                scrWarrior = arScrMan[i];
                PosWarrior = scrWarrior.CurPos;
                break;
            }
        }
        if (scrWarrior == null)
        {
            CreateStay(true);
        }
    }

    private void RefreshHealthBar()
    {
        // Example: 30 of 40 health sets _Progress to 0.75. Reading material gives this renderer
        // its own material instance, so each snake's bar changes independently.
        rendHB.material.SetFloat("_Progress", Health / StartHealth);
    }
}
