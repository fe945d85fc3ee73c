/*
 * Handles an environment object whose resources are collected through a linked IconOnResources.
 * Hovering in the current location for timeCorrectOver seconds opens an info panel, which follows
 * the cursor until the pointer leaves. GetResourcesFinish spawns the awards and updates quest
 * counters. It then either removes the object or, with RestartBonus, clears the icon; with
 * AdvancedGetResources it also hides the object for TimeRestartAwards seconds before RestartEnvir
 * re-enables it. A negative position index marks a mirrored copy.
 */
using System;
using UnityEngine;

public class myEnvir : Fabric
{
    [SerializeField]
    private AwardsClick[] myAwardsGetBonus; // массив наград
    [SerializeField]
    private AwardsClick skillBonus;
    [SerializeField]
    private TypeSkill mySkill = TypeSkill.None;
    [SerializeField]
    private bool RestartBonus = false; // возрождается ли бонус
    [SerializeField]
    private bool AdvancedGetResources = false;              // нужно ли переключать иконку clickType в зависимости от того, поступают ли ресурсы в данный момент
    [SerializeField]
    private bool ChangeMesh = false;

    [SerializeField]
    private InitializeSubInformation mySubInfo;

    private bool startShowInfoPanel = false;
    private bool startInitOver = false;
    private float timeStatOver = 0f;

    public float TimeRestartAwards = 25f;   // время возобновления ресурсов
    [SerializeField]
    private float RadiusBonus = 0.5f;       // радиус разбросанных бонусов
    private float timeCorrectOver = 0.3f;   // время перед показом панели совета

    [SerializeField]
    private string IdConditionNameQuest = string.Empty;  // имя Id квеста, к которому должен быть посылаться запрос на инициализацию уже выполненного квеста
    [HideInInspector, SerializeField]
    private Transform iconGetResources;                   // иконка ресурсов на фоне
    [HideInInspector, SerializeField]
    private Mesh emptyMesh;											// скин объекта во время его переработки
    [HideInInspector, SerializeField]
    private SkinnedMeshRenderer myFilterRender;
    private Collider myCol;
    [HideInInspector, SerializeField]
    private pSprite myIconGet;
    [HideInInspector, SerializeField]
    private IconOnResources myIconEnvir;
    private Mesh standartMesh;												// обычный скин объекта
    private bool
        GetEnvir = false,
        Revert = false,
        correctIconGet = false,

        skillGetTrue = false;


    private void OnMouseOver()
    {
        // No panel is shown while the icon reports a valid click.
        if (Click) return;
        if (startShowInfoPanel)
            SubInformation.use.CorrectPosition();

        // Hover timing starts only in the current location; with the default 0.3, the panel opens
        // on the first frame after 0.3 s of hovering.
        if (!startInitOver && Player.LocationCurrent)
        {
            timeStatOver = Time.time + timeCorrectOver;
            startInitOver = true;
        }
        if (!startShowInfoPanel && startInitOver && Time.time > timeStatOver)
        {
            // The position is corrected here and then on every later frame while the panel is
            // shown.
            SubInformation.use.CorrectPosition();
            ControlWindow.EnableSubInformation(mySubInfo);
            startShowInfoPanel = true;
        }
    }

    private void OnMouseExit()
    {
        // There is nothing to close if the hover timer never started.
        if (!startInitOver) return;
        ControlWindow.DisableSubInformation();

        startInitOver = false;
        startShowInfoPanel = false;
    }

    public bool StateIconGet
    {
        set
        {
            if (RestartBonus && AdvancedGetResources)
            {
                Ut.ActivepSriteIcon(ref myIconGet, value);
            }
            // Turning the icon off also closes an open info panel and resets the hover timer.
            if (!value && startInitOver)
            {
                ControlWindow.DisableSubInformation();

                startInitOver = false;
                startShowInfoPanel = false;
            }
        }
    }

    private bool StateEnvir
    {
        set
        {
            myCol.enabled = value;
            // emptyMesh shows while the object is depleted; standartMesh, captured in InitStart,
            // comes back when the object restarts.
            if (ChangeMesh)
                myFilterRender.sharedMesh = value ? standartMesh : emptyMesh;
            if (value)
                Ut.ActivepSriteIcon(ref myIconGet, true);
        }
    }

    public override void InitStart()
    {
        DestroyMyPlace();
        // Click and touchClick check GetEnvir before using myIconEnvir.
        GetEnvir = myIconEnvir != null; // Чтобы был срабатывал Click
        myCol = collider;
        if (RestartBonus && AdvancedGetResources)
        {
            // The normal mesh is captured before StateEnvir can swap it.
            if (ChangeMesh)
                standartMesh = myFilterRender.sharedMesh;
            // Outside the current location the icon is hidden and setup stops.
            if (!Player.LocationCurrent)
            {
                myIconGet.enabled = false;
                return;
            }
            correctIconGet = iconGetResources != null;
            if (correctIconGet)
            {
                StartCoroutine(pCor.use.FlyIcon(iconGetResources));
                // Falls back to the sprite on the resource icon when none was assigned.
                if (!myIconGet) myIconGet = iconGetResources.GetComponent<pSprite>();
            }
        }
    }

    void Start()
    {
        InitStart();
    }

    public override void InitStartSettings(int val)
    {
        // Example: -35 mirrors the renderer along x and places the object at 35; RetSaveInfo
        // writes -35 back, so the mirroring survives loading.
        if (val < 0)
        {
            Transform rotT = getRend.transform;
            Vector3 tRot = rotT.localScale;
            tRot.x *= -1f;
            rotT.localScale = tRot;
            Revert = true;
            val = Math.Abs(val);
        }
        InitStart();
        base.InitStartSettings(val);
        StaticMethods.HouseUpDown(true, pIndex, pWidth, pHeight);
    }

    public override string RetSaveInfo()
    {
        return Revert ? (-pIndex).ToString() : pIndex.ToString();
    }

    bool StartBonus // Если установлены какие-нибудь награды
    {
        get
        {
            return myAwardsGetBonus != null && myAwardsGetBonus.Length > 0;
        }
    }


    public void GetResourcesFinish() // Если получены ресурсы
    {
        if (StartBonus) // уменьшаем ресурсы
        {

            // The skill bonus is appended to the award list once per object, the first time the
            // skill is active; every later collection keeps the longer list.
            if (!skillGetTrue)
                if (Skill.state(mySkill))
                {
                    skillGetTrue = true;
                    int lengthBonus = myAwardsGetBonus.Length;
                    Array.Resize(ref myAwardsGetBonus, lengthBonus + 1);
                    myAwardsGetBonus[lengthBonus] = skillBonus;
                }
            EnvirAwardsControl.use.DeductBonus(myAwardsGetBonus, centrCreate, RadiusBonus); // создаём гейм объекты который уменьшат капитал
        }

        // Car crash parts drop only when the last finished location is 1 and the parts quest is in
        // progress.
        if (Player.lastLocationGameFinish == 1 && EditorJobs.idProcessing(IdentifierQuest.findCrashCarParts))
        {
            EnvirAwardsControl.use.InstantQuestBonusGame(GameResources.CarCrashParts, 1, centrRenderBonus);
        }

        if (!string.IsNullOrEmpty(IdConditionNameQuest))
        {
            EditorJobs.use.CorrectInstantiateObject(IdConditionNameQuest, EditorJobs.typeCondition.CounterObject, 1);
        }

        // An object that cannot restart frees its matrix cells and is destroyed.
        if (!RestartBonus)//может ли эта постройка снова создавать ресурсы - если нет, то уничтожаем её
        {
            _MatrixCell.FillBlockMatrix(false, pIndex, pWidth, pHeight);
            StaticMethods.HouseUpDown(false, pIndex, pWidth, pHeight); // устанавливаем размеры залитого блока в данном квадрате квадрантной матрици
            Destroy(gameObject);
        }
        else if (RestartBonus)
        {
            myIconEnvir.ClearData();
            if (AdvancedGetResources)
            {
                // With the default 25 s, the object stays without its collider for 25 s, and also
                // shows the empty mesh when ChangeMesh is set.
                StateEnvir = false;
                Invoke("RestartEnvir", TimeRestartAwards);
            }
        }
    }

    void RestartEnvir()
    {
        StateEnvir = true;
    }

    bool Click
    {
        get
        {
            // True when an icon is linked and it reports its click as valid.
            return GetEnvir && myIconEnvir.GetCorrectClick;
        }
    }


    public override void touchClick()
    {
        if (GetEnvir)
            myIconEnvir.OnClickIcon();
    }

}
