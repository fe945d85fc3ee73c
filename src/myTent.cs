/*
 * Runs a placeable building through construction, completion and a repeating timed reward cycle,
 * and saves and restores that progress as text. InitStart wires the action and upgrade panels. The
 * StateFoundation setter drives construction: showing the foundation starts the build, and hiding
 * it after myInitAction reports finished runs the completion work. RestoreGetBonus is the timer
 * behind every reward path: startBonus is true while it runs and ReadyBonus is set at its end, and
 * GetBonusClick or ClickCurrentIcon collect the reward and start the next cycle. RetSaveInfo
 * writes a progress line that InitStartSubInfo reads back, either resuming construction through
 * deferredAction or rebuilding a finished state.
 */
using UnityEngine;
using System.Collections;

public class myTent : Fabric {
    #region Поля
    [SerializeField]
    protected TypeHouse mySubType = TypeHouse.None;
    /// <summary>
    /// Length in seconds of one reward cycle; RestoreGetBonus, BalanceBonus and
    /// InfoStateCurrentBonus all measure against it.
    /// </summary>
    public float CurrentTimeRestoreBonus = 20.0f;
    [SerializeField]
    private TypeHouse myType;
    [SerializeField]
    private AwardsClick[] myAwardsTouch;
    [SerializeField]
    private bool InformationWorkPanel;
    public bool Upgrade, AddManAfterBuilding, AddHousingSpace, AddEffectConstruction, ChangeFilterForBonus;
    /// <summary>
    /// Passed to HouseUpDownPlaceForSleep whenever this building's sleeping places are added or
    /// removed.
    /// </summary>
    [HideInInspector]
    public int CountMansComfort;
    [SerializeField]
    private InitializeActionPanel myInitAction;
    [SerializeField]
    private InitializeUpgradePanel myInitUpgrade;
    [SerializeField]
    private InitializeInformationPanel myInfoPanel;
    [HideInInspector, SerializeField]
    private AudioSource myAudio;
    /// <summary>
    /// Read through Cost, which replaces a zero with 1 and stores it back.
    /// </summary>
    [SerializeField]
    private int CostSellObject = 1;
    /// <summary>
    /// InitStart appends a random number from 0 to 9999 on each call, so the identifier grows if
    /// InitStart runs more than once.
    /// </summary>
    public string UniqueIdentifier = string.Empty;

    /// <summary>
    /// InitStartSettings(int) sets FirstStart, which makes InitStart skip its first-placement
    /// setup. While correctRestore is true, RestoreGetBonus may finish normally; clearing it
    /// through StoppedBonus ends a running cycle without its completion block.
    /// </summary>
    private bool FirstStart, correctRestore = true;
    [SerializeField, HideInInspector]
    private GameObject ActiveProductionEffects;
    [HideInInspector, SerializeField]
    private GameObject BuildCompetedEffects;
    [SerializeField, HideInInspector]
    private pSprite[] structMy;
    [HideInInspector, SerializeField]
    private pSprite iconMy;
    /// <summary>
    /// While true, InitStart, StandartFixyngObject and InitStartSubInfo may look up the
    /// "Foundation" child; StartCorrectNoFoundation clears it.
    /// </summary>
    [SerializeField]
    private bool findFoundation = true;
    /// <summary>
    /// Hover delay in seconds before OnMouseOver opens the information panel.
    /// </summary>
    private float timeCorrectOver = 0.35f;
    /// <summary>
    /// Added to centrCreateBonus to place collected reward pop-ups.
    /// </summary>
    private Vector3 offsetBonus = new Vector3(-1.4f, 0.5f, 0f);
    /// <summary>
    /// Cache for ShowStruct: -1 means not yet checked, 0 skips structMy, and 1 lets structMy
    /// entries be toggled.
    /// </summary>
    private int CorrectStrucIcon = -1;
    private Vector3 instBonus = Vector3.zero;
    public msTrack ProcessSound = msTrack.None;
    [SerializeField, HideInInspector]
    private GameObject Foundat;

    [HideInInspector]
    public Mesh ChangeMesh;
    /// <summary>
    /// The filter's mesh at start, put back by GetBonusClick after ChangeMesh was shown for a ready
    /// reward.
    /// </summary>
    private Mesh currentMesh;
    private MeshFilter myFilterRender;
    /// <summary>
    /// startBonus is true while a reward or production cycle runs. BonusGet is true when there are
    /// awards to pay. StartFlyICon keeps pCor.use.FlyIcon from being started more than once for
    /// iconMy.
    /// </summary>
    private bool TrueProductEffecst, TrueStartBuild, startShowInfoPanel, startInitOver, startBonus, BonusGet, StartFlyICon;
    /// <summary>
    /// timeStatOver is the Time.time at which a hover may open the panel; startBonusTime is the
    /// Time.time at which the current RestoreGetBonus started.
    /// </summary>
    private float timeStatOver, startBonusTime;
    #endregion

    /// <summary>
    /// Static, so shared by every myTent: once either flag is true, no building starts that
    /// tutorial step again.
    /// </summary>
    private static bool firstAddMan, firstBuild = false;

    #region Стартовые методы
    void Start() {
        InitStart();
    }

    /// <summary>
    /// Base setup runs first. The action panel is bound here only on a first placement; a building
    /// placed through InitStartSettings(int) keeps the state set there.
    /// </summary>
    public override void InitStart() {
        base.InitStart();
        // Random.Range with int arguments excludes the upper bound.
        UniqueIdentifier += UnityEngine.Random.Range(0, 10000);
        // A building placed finished or restored has lost its foundation by now.
        if (findFoundation && !Foundat && transform.FindChild("Foundation")) {
            Foundat = transform.FindChild("Foundation").gameObject;
        }
        if (Upgrade) {
            myInitUpgrade.InitActionType = this;
        }
        if (!FirstStart) {
            myInitAction.InitActionType = this;
            BonusGet = myAwardsTouch.Length > 0;
            StateFoundation = false;
            Ut.ActivepSriteIcon(ref iconMy, false);
        }
        // Clearing the flag when ChangeMesh is missing lets later code treat ChangeFilterForBonus
        // alone as proof that myFilterRender and currentMesh were set.
        if (ChangeFilterForBonus && ChangeMesh) {
            myFilterRender = getRend.transform.GetComponent<MeshFilter>();
            currentMesh = myFilterRender.mesh;
        }
        else {
            ChangeFilterForBonus = false;
        }
        // Cached so StateProductionEffects never touches a missing effects object.
        TrueProductEffecst = ActiveProductionEffects != null ? true : false;
        // startBonus can already be true if a restore started a cycle earlier; in that case the
        // effects stay on.
        if (!startBonus) {
            StateProductionEffects = false;
        }
        TrueStartBuild = BuildCompetedEffects != null ? true : false;
        if (TrueStartBuild) {
            BuildCompetedEffects.SetActiveRecursively(false);
        }
        // Only buildings whose myType is None are added to ControlLevel.ToList, and only when
        // Player.lastLocationInputGame is above 1.
        if (Player.lastLocationInputGame > 1 && myType == TypeHouse.None) {
            ControlLevel.ToList = this;
        }
        if (myAudio != null) {
            SoundManager.ToList = myAudio;
        }
    }

    /// <summary>
    /// Hover information is allowed only when the panel option is on, construction is finished and
    /// hand mode is off.
    /// </summary>
    private bool TrueOver {
        get {
            return InformationWorkPanel && myInitAction.GetFinish && !ControlTouch.ModeHand;
        }
    }
    /// <summary>
    /// Seconds of the current cycle already done: time since startBonusTime plus ContinueGetBonus,
    /// the part done before a save. Example: ContinueGetBonus 5 and 3 seconds since the restart
    /// give 8. It is 0 when no cycle runs.
    /// </summary>
    public float StartRestartBonus {
        get {
            return startBonus && Time.time - startBonusTime > 0 ? (Time.time - startBonusTime) + myInfoPanel.ContinueGetBonus : 0;
        }
    }
    /// <summary>
    /// Seconds left, never negative. With CurrentTimeRestoreBonus 20 and StartRestartBonus 8 it is
    /// 12; once StartRestartBonus passes 20 it is 0.
    /// </summary>
    public float BalanceBonus {
        get {
            return StartRestartBonus <= CurrentTimeRestoreBonus ? CurrentTimeRestoreBonus - StartRestartBonus : 0;
        }
    }
    /// <summary>
    /// The assigned value is ignored. Clearing correctRestore makes a running RestoreGetBonus leave
    /// its loop on the next frame; it still sets ReadyBonus, but it skips the completion block, so
    /// startBonus stays true. The information panel is also closed and the hover state reset.
    /// </summary>
    public bool StoppedBonus {
        set {
            correctRestore = false;
            ControlWindow.DisableInformation();
            startInitOver = false;
            startShowInfoPanel = false;
        }
    }
    void OnMouseOver() {
        // Because && binds tighter than ||, the panel is allowed during an undisturbed cycle or
        // for any myType other than None, and in both cases only when TrueOver holds. The pointer
        // must stay for timeCorrectOver (0.35 s) before the panel opens; after that its position
        // is corrected every frame.
        if ((startBonus && correctRestore || (myType != TypeHouse.None)) && TrueOver) {
            if (startShowInfoPanel) {
                InformationActionPanel.use.CorrectPosition();
            }
            if (!startInitOver) {
                timeStatOver = Time.time + timeCorrectOver;
                startInitOver = true;
            }
            if (!startShowInfoPanel && startInitOver && Time.time > timeStatOver) {
                InformationActionPanel.use.CorrectPosition();
                ControlWindow.EnableInformation(myInfoPanel);
                startShowInfoPanel = true;
            }
        }
    }
    void OnMouseExit() {
        if (TrueOver) {
            ControlWindow.DisableInformation();
            startInitOver = false;
            startShowInfoPanel = false;
        }
    }
    /// <summary>
    /// Further foundation lookups are turned off first. When flag is false, the foundation child is
    /// found if needed and destroyed.
    /// </summary>
    public override void StartCorrectNoFoundation(int index, bool flag) {
        findFoundation = false;
        base.StartCorrectNoFoundation(index, flag);
        if (!flag) {
            if (!Foundat) {
                Foundat = transform.FindChild("Foundation").gameObject;
            }
            if (Foundat) {
                Destroy(Foundat);
                Foundat = null;
            }
        }
    }
    public bool StateAction {
        get {
            return myInitAction.GetModeHand;
        }
    }
    public bool FinishAction {
        get {
            return myInitAction.GetFinish;
        }
    }
    public bool StateUpgrade {
        get {
            return myInitUpgrade.GetModeHand;
        }
    }
    public int currentLevelUpgrade {
        get {
            return myInitUpgrade.NumberLevel;
        }
    }
    public int Cost {
        get {
            if (CostSellObject == 0) CostSellObject = 1;
            return CostSellObject;
        }
    }
    /// <summary>
    /// Only positive values act: each award gets the new count, correctRestore is set again and a
    /// fresh cycle starts. Zero or negative values change nothing.
    /// </summary>
    public int BonusCorrect {
        set {
            if (value > 0) {
                for (int i = 0; i < myAwardsTouch.Length; i++) {
                    myAwardsTouch[i].SetNewCountAwards(value);
                }
                correctRestore = true;
                StartCoroutine(RestoreGetBonus(CurrentTimeRestoreBonus));
            }
        }
    }
    /// <summary>
    /// After parenting, the effect's world position, which is still the prefab's own, is reused as
    /// its local offset from the foundation. Foundat must exist when AddEffectConstruction is set.
    /// </summary>
    public void StartEffectsAction() {
        if (AddEffectConstruction) {
            Transform curEffect = Instantiate(Init.GetEffects(1)) as Transform;
            curEffect.parent = Foundat.transform;
            curEffect.localPosition = curEffect.position;
        }
    }
    private void InitSimpleIcon() {
        if (iconMy != null) {
            iconMy.enabled = true;
            iconMy.UpdateUVs(true);
        }
    }
    /// <summary>
    /// The getter reports whether a foundation object exists, not whether it is active. With a
    /// foundation, the setter shows or hides it, and a true value starts construction. Without one,
    /// a true value converts a quest object. A false value after myInitAction has finished runs the
    /// completion work. At the end the building mesh is set to the opposite of value, so the mesh
    /// and the foundation are kept opposite.
    /// </summary>
    public bool StateFoundation {//набор состояния фундамента строящегося здания - нет/есть
        get {
            return Foundat ? true : false;
        }
        set {
            if (StateFoundation) {
                Foundat.active = value;
                if (value) {
                    // deferredAction sets GetStateWaiting when it assigns restored workers itself;
                    // only otherwise is a Build action started here.
                    if (!myInitAction.GetStateWaiting) {
                        StaticMethods.StartAction(myInitAction, ManStatus.Build);
                    }
                    myInitAction.CorrectingStateAction = true;
                    if (Player.currentLocation == 1 && !firstBuild) {
                        if (EditorJobs.idProcessing(IdentifierQuest.instalUpTents) || EditorJobs.idProcessing(IdentifierQuest.instalStorage)) {
                            firstBuild = true;
                            EditorJobs.use.StartTraining(1f, 15);
                        }
                    }
                }
                // Played on every assignment while a foundation exists, whether value is true or
                // false.
                SoundManager.PlayGameScene(myAudio, msTrack.StartBuild);
            }
            else {
                if (value && mySubType == TypeHouse.QuestObject) {
                    // The object's name picks the outcome; for names not listed, effectOpen stays
                    // -1 and nothing further happens in this branch.
                    string curName = gameObject.name;
                    int effectOpen = -1;
                    EditorJobs.RegisterInstanceObject(curName);
                    if (curName.Equals("FlareFlight")) {
                        effectOpen = 0;
                        _MatrixCell.FillBlockMatrix(false, pIndex, pWidth, pHeight);
                    }
                    else if (curName.Equals("CampFire")) {
                        effectOpen = 21;
                    }
                    else if (curName.Equals("FireWork")) {
                        effectOpen = 23;
                        _MatrixCell.FillBlockMatrix(false, pIndex, pWidth, pHeight);
                    }
                    else if (curName.Equals("BoxStorage")) {
                        SoundManager.PlayGUI = msTrack.ToStateOtherQuestObject;
                        // The box and the safe replace themselves with a container prefab at the
                        // same pIndex.
                        GameObject _curInst = InfoPrefabs.Get(GetLink.BoxContainer);
                        if (_curInst) {
                            (Instantiate(_curInst) as GameObject).GetComponent<myContainer>().InitStartInstant(pIndex);
                        }
                        // Destroy is deferred until the end of the frame, so the rest of this
                        // setter still runs on this object.
                        Destroy(gameObject);
                    }
                    else if (curName.Equals("Seif")) {
                        SoundManager.PlayGUI = msTrack.ToStateOtherQuestObject;
                        GameObject _curInst = InfoPrefabs.Get(GetLink.DecorSeif);
                        if (_curInst) {
                            (Instantiate(_curInst) as GameObject).GetComponent<myContainer>().InitStartInstant(pIndex);
                        }
                        Destroy(gameObject);
                    }
                    if (effectOpen > -1) {
                        Instantiate(Init.GetEffects(effectOpen), centrCreate, Quaternion.identity);
                        Destroy(gameObject);
                    }
                }
            }
            // Completion branch, guarded by GetFinish so that hiding the foundation of an
            // unfinished site does not count as completion.
            if (!value && myInitAction.GetFinish) {
                if (mySubType != TypeHouse.None) {//дополнительная обработка каких-либо уникальных объектов
                    EditorJobs.use.CorrectInstantiateObject(mySubType.ToString(), EditorJobs.typeCondition.InstanceObject, 1);
                    // A detector replaces itself with the rusted detector prefab at the same
                    // pIndex.
                    if (mySubType == TypeHouse.Detector) {
                        (Instantiate(InfoPrefabs.Get(GetLink.WaveDetectorRusted)) as GameObject).GetComponent<myStateObjects>().InitStartSettings(pIndex);
                        Destroy(gameObject);
                    }
                }
                if (Foundat) {
                    Destroy(Foundat);
                }
                Player.CountBuilding++;
                if (myType == TypeHouse.None) {
                    if (BonusGet) {
                        StartCoroutine(RestoreGetBonus(CurrentTimeRestoreBonus));
                    }
                    if (AddManAfterBuilding) {
                        // A man is added only if housing covers the current men plus
                        // Init.countHelpMan. Example: HousingSpace 5, CountManGame 3 and
                        // countHelpMan 1 give 5 >= 4, so one man is added and CountManGame becomes
                        // 4.
                        if (Player.HousingSpace >= (Player.CountManGame + Init.countHelpMan)) {
                            StaticMethods.AddMan(_MatrixCell.mC[pIndex + 100].posMan);
                            Player.CountManGame++;
                            MessageControl.Show(9);
                        }
                        if (Player.currentLocation == 1 && !firstAddMan && EditorJobs.idProcessing(IdentifierQuest.instalUpTents)) {
                            firstAddMan = true;
                            EditorJobs.use.StartTraining(0.5f, 4);
                        }
                    }
                    // Raises housing by one and registers this building's CountMansComfort
                    // sleeping places.
                    if (AddHousingSpace) {
                        Player.HousingSpace++;
                        StaticMethods.HouseUpDownPlaceForSleep(true, pIndex, CountMansComfort);
                    }
                }
                else if (myType == TypeHouse.Kitchen) {
                    ControlKitchen.KitchenObject = this;
                    InitSimpleIcon();
                }
                else if (myType == TypeHouse.Storage) {
                    InitSimpleIcon();
                    Init.BuildStorage = true;
                }
                if (TrueStartBuild) {
                    BuildCompetedEffects.SetActiveRecursively(true);
                }
                SoundManager.PlayGameScene(myAudio, msTrack.Builded);
            }
            if (getRend) {
                getRend.enabled = !value;
            }
        }
    }
    /// <summary>
    /// Waits time seconds, then polls ControlLevel.GetMan every 0.5 s up to 10 more times (5 s at
    /// most), and assigns whatever it has, which can still be null, to StartUpgrade.
    /// </summary>
    private IEnumerator deferredUpgrade(float time) {
        int count = 0;
        yield return new WaitForSeconds(time);
        ScrMan curMan = ControlLevel.GetMan;
        while (curMan == null && count < 10) {
            yield return new WaitForSeconds(0.5f);
            curMan = ControlLevel.GetMan;
            count++;
        }
        myInitUpgrade.StartUpgrade = curMan;
    }
    /// <summary>
    /// Assigns countArbeitMan workers one at a time. Each worker gets its own 10 retries because
    /// count is reset. GetStateWaiting, which the StateFoundation setter checks before starting its
    /// own Build action, is set before the first worker. With several workers it waits time between
    /// them and raises InputAction once after the loop.
    /// </summary>
    private IEnumerator deferredAction(float time, int countArbeitMan) {
        int count = 0;
        yield return new WaitForSeconds(time);
        for (int i = 0; i < countArbeitMan; i++) {
            ScrMan curMan = ControlLevel.GetMan;
            while (curMan == null && count < 10) {
                yield return new WaitForSeconds(0.5f);
                curMan = ControlLevel.GetMan;
                count++;
            }
            if (i == 0) {
                myInitAction.GetStateWaiting = true;
            }
            StaticMethods.initStartAction(myInitAction, ManStatus.Build, curMan);
            count = 0;
            if (countArbeitMan > 1) {
                yield return new WaitForSeconds(time);
            }
        }
        if (countArbeitMan > 1) {
            myInitAction.InputAction++;
        }
        yield break;
    }
    /// <summary>
    /// Completes a building at once when InitStartSettings(int) runs outside a restore. Unlike the
    /// completion branch of StateFoundation, it does not increment Player.CountBuilding, add a man,
    /// raise HousingSpace, show completion effects or play sounds.
    /// </summary>
    private void StandartFixyngObject() {
        BonusGet = myAwardsTouch.Length > 0;
        getRend.enabled = true;
        myInitAction.GetFinish = true;
        bool flag = false;
        Ut.ActivepSriteIcon(ref iconMy, false);
        if (myType == TypeHouse.None) {
            if (BonusGet) {
                StartCoroutine(RestoreGetBonus(CurrentTimeRestoreBonus));
            }
        }
        else if (myType == TypeHouse.Kitchen) {
            ControlKitchen.KitchenObject = this;
            flag = true;
        }
        else if (myType == TypeHouse.Storage) {
            flag = true;
            Init.BuildStorage = true;
        }
        if (myType == TypeHouse.None) {
            StaticMethods.HouseUpDownPlaceForSleep(true, pIndex, CountMansComfort);
        }
        if (flag) {
            InitSimpleIcon();
        }
        if (findFoundation && !Foundat) {
            Foundat = transform.FindChild("Foundation").gameObject;
        }
        if (Foundat) {
            Destroy(Foundat);
        }
    }
    #endregion

    #region Старт с дополнительными настройками
    /// <summary>
    /// ProcessStopped marks a restore in progress and stops InitStartSettings(int) from completing
    /// the building itself. usedMode lets the detector action run only once.
    /// </summary>
    private bool ProcessStopped, usedMode;
    /// <summary>
    /// A non-null info[1] means construction is unfinished: info[1] is its time value and info[2]
    /// its worker count. Otherwise the building is finished: info[3] and info[4] hold the upgrade
    /// time and level, and info[5] the seconds of the reward cycle already done.
    /// </summary>
    private void InitStartSubInfo(InfoLine lineInfo) {
        // This must be set before InitStartSettings runs, or that call would complete the building
        // through StandartFixyngObject.
        ProcessStopped = true;
        InitStartSettings(lineInfo.indexToPos.Value);
        BonusGet = myAwardsTouch.Length > 0;
        Ut.ActivepSriteIcon(ref iconMy, false);
        //Сама установка
        if (lineInfo.info[1] != null) {
            myInitAction.InitActionType = this;
            int time = lineInfo.info[1].Value;
            int work = lineInfo.info[2].Value;
            // With several workers, the saved time is multiplied by their number and capped at
            // TimeForAction. Example: 10 with 3 workers gives 30, cut to 25 if TimeForAction is
            // 25.
            if (work > 1) {
                time *= work;
                if (time > myInitAction.TimeForAction) {
                    time = (int)myInitAction.TimeForAction;
                }
            }
            myInitAction.ContinueActionBuild = time;
            StartCoroutine(deferredAction(0.25f, work));
        }
        else {
            getRend.enabled = true;
            myInitAction.GetFinish = true;
            bool flag = false, upFlag = false;
            if (Upgrade) {
                if (lineInfo.info[4] != null) {
                    int level = lineInfo.info[4].Value;
                    myInitUpgrade.UpgradeLevel = level;
                    // From level 1 up, the awards take the upgrade's CurrentBonus instead of their
                    // own counts.
                    if (level > 0) {
                        for (int i = 0; i < myAwardsTouch.Length; i++) {
                            myAwardsTouch[i].SetNewCountAwards(myInitUpgrade.CurrentBonus);
                        }
                    }
                }
                // A saved upgrade in progress sets startBonus and upFlag, so no reward cycle is
                // resumed while it runs.
                if (lineInfo.info[3] != null) {
                    myInitUpgrade.ContinueActionUpgrade = lineInfo.info[3].Value;
                    startBonus = true;
                    StartCoroutine(deferredUpgrade(0.15f));
                    upFlag = true;
                }
            }
            if (myType == TypeHouse.None || myType == TypeHouse.Production) {
                if (!upFlag && BonusGet) {
                    // Resumes the cycle with only the remaining time. Example: a saved 5 with
                    // CurrentTimeRestoreBonus 20 starts RestoreGetBonus(15), and StartRestartBonus
                    // adds the 5 back, so panels still count against 20.
                    if (lineInfo.info[5] != null && lineInfo.info[5].Value > 0) {
                        myInfoPanel.ContinueGetBonus = lineInfo.info[5].Value;
                        if (!TrueProductEffecst) {
                            TrueProductEffecst = ActiveProductionEffects != null ? true : false;
                        }
                        StartCoroutine(RestoreGetBonus(CurrentTimeRestoreBonus - myInfoPanel.ContinueGetBonus));
                    }
                    else {
                        // A zero or missing value restores the reward as ready to collect.
                        startBonus = false;
                        ReadyBonus = true;
                        if (iconMy) {
                            Ut.ActivepSriteIcon(ref iconMy, true);
                            if (!StartFlyICon) {
                                StartFlyICon = true;
                                StartCoroutine(pCor.use.FlyIcon(iconMy.transform));
                            }
                        }
                    }
                }
            }
            else if (myType == TypeHouse.Kitchen) {
                ControlKitchen.KitchenObject = this;
                flag = true;
            }
            else if (myType == TypeHouse.Storage) {
                flag = true;
                Init.BuildStorage = true;
            }
            if (myType == TypeHouse.None) {
                StaticMethods.HouseUpDownPlaceForSleep(true, pIndex, CountMansComfort);
            }
            if (flag) {
                InitSimpleIcon();
            }
            if (findFoundation && !Foundat) {
                Foundat = transform.FindChild("Foundation").gameObject;
            }
            if (Foundat) {
                Destroy(Foundat);
            }
        }
    }
    #endregion

    #region Установка после перемещения
    /// <summary>
    /// FirstStart stops InitStart's first-placement setup, the structure icons are hidden and
    /// HouseUpDown is called with true for pIndex and the building's size. Unless a restore is
    /// running, StandartFixyngObject then completes the building at once.
    /// </summary>
    public override void InitStartSettings(int val) {
        FirstStart = true;
        ShowStruct(false, 3);
        base.InitStartSettings(val);
        StaticMethods.HouseUpDown(true, pIndex, pWidth, pHeight);
        if (!ProcessStopped) {
            StandartFixyngObject();
        }
    }
    public override void InitStartSettings() {
        // With count 0, ShowStruct toggles no structMy entries; only the base call with -1 does
        // anything.
        ShowStruct(true, 0);
        base.InitStartSettings();
    }
    #endregion

    #region Методы
    /// <param name="restore">Время для восстановления бонуса</param>
    IEnumerator RestoreGetBonus(float restore) {
        // Timer for one cycle of restore seconds. Progress grows by deltaTime / restore each frame
        // and snaps to 1 above 0.99, so with restore 20 it ends after about 19.8 s. The loop also
        // ends once correctRestore is cleared. ReadyBonus is set and ContinueGetBonus is reset
        // either way, but effects, ChangeMesh, the icon and startBonus are handled only when
        // correctRestore is still true.
        startBonusTime = Time.time;
        startBonus = true;
        float timeProcess = 1 / restore;
        float time = 0f;
        StateProductionEffects = true;
        if (ProcessSound != msTrack.None) {
            SoundManager.PlayGameScene(myAudio, ProcessSound, 41000, true);
        }
        while (correctRestore && time < 1) {
            time += Time.deltaTime * timeProcess;
            if (time > 0.99f) {
                time = 1f;
            }
            yield return null;
        }
        ReadyBonus = true;
        // Zeroing ContinueGetBonus makes StartRestartBonus count only the next cycle's own time.
        if (myInfoPanel.ContinueGetBonus != 0) {
            myInfoPanel.ContinueGetBonus = 0;
        }
        if (ProcessSound != msTrack.None) {
            SoundManager.Stopped(myAudio);
        }
        if (correctRestore) {
            StateProductionEffects = false;
            if (ChangeFilterForBonus) {
                myFilterRender.mesh = ChangeMesh;
            }
            if (iconMy != null) {
                Ut.ActivepSriteIcon(ref iconMy, true);
                if (!StartFlyICon) {
                    StartFlyICon = true;
                    StartCoroutine(pCor.use.FlyIcon(iconMy.transform));
                }
            }
            startBonus = false;
        }
        yield break;
    }
    private bool ReadyBonus;
    /// <summary>
    /// Getter with side effects that returns startBonus as it was. True means a cycle is still
    /// running and nothing happens. False means the reward is collected: awards are paid at
    /// centrCreateBonus + offsetBonus, the normal mesh is restored and the next cycle starts at
    /// once, and the subtype and Skill values add extra rewards. ReadyBonus is not checked.
    /// </summary>
    public bool GetBonusClick {
        get {
            bool c = startBonus;
            if (!c) {
                Ut.ActivepSriteIcon(ref iconMy, false);
                instBonus = centrCreateBonus + offsetBonus;
                AwardsClickControl.use.DeductBonus(myAwardsTouch, instBonus);//списываете наградную сумму
                ReadyBonus = false;
                if (ChangeFilterForBonus) {
                    myFilterRender.mesh = currentMesh;
                }
                StartCoroutine(RestoreGetBonus(CurrentTimeRestoreBonus));//процесс восстановления награды
                if (mySubType == TypeHouse.Mangal) {
                    if (EditorJobs.idProcessing(IdentifierQuest.timeGetCoals)) {
                        AwardsClickControl.use.GetShortBonus(0.65f, 1, instBonus, GameResources.Coal);
                    }
                    int skillCost = Skill.culinar;
                    if (skillCost > 0) {
                        AwardsClickControl.use.GetShortBonus(0.4f, skillCost, instBonus, GameResources.Food);
                    }
                    SoundManager.PlayGameScene(myAudio, msTrack.GetFood);
                }
                else if (mySubType == TypeHouse.None) {
                    int skillCost = Skill.thrift;
                    if (skillCost > 0) {
                        AwardsClickControl.use.GetShortBonus(0.4f, skillCost, instBonus, GameResources.Money);
                    }
                    if (Player.currentLocation == 1) {
                        EditorJobs.RegisterPerformAction("GetBonus");
                    }
                    SoundManager.PlayGameScene(myAudio, msTrack.GetMoney);
                }
                else if (mySubType == TypeHouse.Well) {
                    int skillCost = Skill.inventor;
                    if (skillCost > 0) {
                        AwardsClickControl.use.GetShortBonus(0.4f, skillCost, instBonus, GameResources.Water);
                    }
                    SoundManager.PlayGameScene(myAudio, msTrack.GetWater);
                }
                if (Skill.accountant) {
                    ControlLevel.AllClick();
                }
            }
            return c;
        }
    }
    /// <summary>
    /// Only three subtypes have a start sound; any other subtype plays nothing.
    /// </summary>
    private void PlaySoundStartProcess() {
        if (mySubType == TypeHouse.Barbequ) {
            SoundManager.PlayGameScene(myAudio, msTrack.StartProcessBarbequ);
        }
        else if (mySubType == TypeHouse.IronPr) {
            SoundManager.PlayGameScene(myAudio, msTrack.StartProcessMetal);
        }
        else if (mySubType == TypeHouse.MicroPr) {
            SoundManager.PlayGameScene(myAudio, msTrack.StartProcessMicro);
        }
    }

    /// <summary>
    /// Nothing happens in hand mode. A finished income building collects through GetBonusClick,
    /// which returns true only while a cycle runs, so the upgrade window can open only then. A
    /// production building either starts a cycle by paying two input products or collects a ready
    /// product. Storage and kitchen open their windows, and a detector reacts once during its
    /// quest. An unfinished building opens the action window only while a foundation exists.
    /// </summary>
    public override void ClickCurrentIcon() {
        if (!ControlTouch.ModeHand) {
            if (myInitAction.GetFinish) {
                if (myType == TypeHouse.None) {//доход
                    if (GetBonusClick) {
                        if (Upgrade && myInitUpgrade.CorrectUpgradeStart)
                            ControlWindow.StartingShowUpgrade(myInitUpgrade);
                    }
                }
                else if (myType == TypeHouse.Production) {//производит
                    // An enabled iconMy marks a finished product; production buildings need iconMy
                    // assigned.
                    bool flag = iconMy.enabled;
                    if (!flag && !startBonus) {
                        if (Player.GetCount(myInfoPanel.TypeFirstProduct) >= myInfoPanel.countFirstProduct && 
                            Player.GetCount(myInfoPanel.TypeTwoProduct) >= myInfoPanel.countTwoProduct) {
                            ControlWindow.DisableInformation();
                            startInitOver = false;
                            startShowInfoPanel = false;
                            // The input products are taken by passing negative amounts.
                            AwardsClickControl.use.GetShortBonus(-myInfoPanel.countFirstProduct, centrCreateBonus + offsetBonus, myInfoPanel.TypeFirstProduct);
                            AwardsClickControl.use.GetShortBonus(0.5f, -myInfoPanel.countTwoProduct, centrCreateBonus + offsetBonus, myInfoPanel.TypeTwoProduct);
                            StartCoroutine(RestoreGetBonus(CurrentTimeRestoreBonus));
                            PlaySoundStartProcess();
                        }
                        else {
                            MessageControl.Show(1);
                        }
                    }
                    // flag was read before the start branch, so one click never both starts and
                    // collects.
                    if(flag) {
                        Ut.ActivepSriteIcon(ref iconMy, false);
                        AwardsClickControl.use.DeductBonus(myAwardsTouch, centrCreateBonus + offsetBonus);
                        ReadyBonus = false;
                        SoundManager.PlayGameScene(myAudio, mySubType == TypeHouse.Barbequ ? msTrack.GetBarbequ : msTrack.GetMetall);
                    }
                }
                else if (myType == TypeHouse.Storage) {
                    ControlWindow.StartingShowStorage();
                }
                else if (myType == TypeHouse.Kitchen) {
                    ControlWindow.StartingShowKitchen();
                }
                else if (!usedMode && mySubType == TypeHouse.Detector && EditorJobs.idProcessing(IdentifierQuest.usedWaveDetector)) {
                    usedMode = true;
                    if (getRend && Init.GetMesh(1)) {
                        getRend.GetComponent<MeshFilter>().mesh = Init.GetMesh(1);
                    }
                    Transform _currentEffect = Instantiate(Init.GetEffects(18)) as Transform;
                    _currentEffect.parent = transform;
                    _currentEffect.localPosition = _currentEffect.position;
                }
            }
            else {
                if (StateFoundation) {
                    ControlWindow.StartingShowAction(myInitAction);
                }
            }
        }
    }
    /// <summary>
    /// Affects only unfinished buildings. Hiding is always allowed; showing is allowed only while
    /// startBonus is true.
    /// </summary>
    private void HiddenIconCorrect(bool flagIcon) {
        if (!myInitAction.GetFinish) {
            if (!flagIcon || (flagIcon && startBonus)) {
                Ut.ActivepSriteIcon(ref iconMy, flagIcon);
            }
        }
    }
    /// <summary>
    /// Unlike StateProductionEffects, this checks the object directly, ignores TrueProductEffecst
    /// and plays no kitchen sound.
    /// </summary>
    public void SetStateProductionEffects(bool state) {
        if (ActiveProductionEffects) {
            ActiveProductionEffects.SetActiveRecursively(state);
        }
    }
    public bool StateProductionEffects {
        get {
            return TrueProductEffecst ? ActiveProductionEffects.active : false;
        }
        set {
            // For a kitchen, the effects and its looping ProcessSound are switched together.
            if (TrueProductEffecst) {
                ActiveProductionEffects.SetActiveRecursively(value);
                if (myType == TypeHouse.Kitchen) {
                    if (value) {
                        SoundManager.PlayGameScene(myAudio, ProcessSound, 0, true);
                    }
                    else {
                        SoundManager.Stopped(myAudio);
                    }
                }
            }
        }
    }
    public override void ShowStruct(bool flag, int count) {
        // The base call gets -1 instead of count. count is how many structMy entries to toggle, so
        // a non-empty structMy needs at least 3 entries for the calls that pass 3.
        base.ShowStruct(flag, -1);
        if (CorrectStrucIcon < 0) {
            CorrectStrucIcon = Ut.Empty(structMy) ? 0 : 1;
        }
        if (CorrectStrucIcon == 1) {
            for (int i = 0; i < count; i++) {
                Ut.ActivepSriteIcon(ref structMy[i], flag);
            }
        }
    }
    /// <summary>
    /// Text for the bonus field of the save line. While a cycle runs with more than 2 s left, it
    /// gives the elapsed seconds rounded up: CurrentTimeRestoreBonus 20 and BalanceBonus 12.4 give
    /// "8". A ready reward gives "0"; otherwise, including the last 2 s, it is empty.
    /// </summary>
    private string InfoStateCurrentBonus {
        get {
            string _info = string.Empty;
            if (startBonus && BalanceBonus > 2) {
                _info = Mathf.CeilToInt(CurrentTimeRestoreBonus - BalanceBonus).ToString();
            }
            else if(ReadyBonus) {
                _info = "0";
            }
            return _info;
        }
    }
    /// <summary>
    /// Starts with pIndex and ControlLevel.lW, then adds the construction, upgrade and bonus
    /// sections joined by ControlLevel.tW. An unfinished building writes its rounded-up balance and
    /// worker count. A finished one writes its upgrade balance, empty when no upgrade runs, its
    /// level and the bonus text. When only the position needs saving, pIndex alone is returned.
    /// </summary>
    public override string RetSaveInfo() {
        string idPos = pIndex.ToString();
        // Each default holds one tW, so an empty section still has two fields.
        string sAction = ControlLevel.tW, sUp = ControlLevel.tW, sBonus = string.Empty;
        bool jump = false;
        if (!myInitAction.GetFinish) {
            sAction = Mathf.CeilToInt(myInitAction.GetBalance) + ControlLevel.tW + myInitAction.CountMan;
            jump = true;
        }
        else {
            if (Upgrade) {
                sUp = (myInitUpgrade.Processing ? Mathf.CeilToInt(myInitUpgrade.GetBalance).ToString() : string.Empty) + ControlLevel.tW + myInitUpgrade.UpgradeLevel;
                jump = true;
            }
            if (BonusGet) {
                sBonus = InfoStateCurrentBonus;
            }
        }
        return (jump || !string.IsNullOrEmpty(sBonus)) ? string.Concat(idPos, ControlLevel.lW, sAction, ControlLevel.tW, sUp, ControlLevel.tW, sBonus) : idPos;
    }
    public override void touchDragObject() {
        base.touchDragObject();
        if (!ControlTouch.BuyMode) {
            // The first structure icon follows the RedCount value during a drag. StateAct makes it
            // switch only when that value crosses zero.
            if (StateAct == false && RedCount == 0) {
                Ut.ActivepSriteIcon(ref structMy[0], true);
                StateAct = true;
            }
            else if (StateAct == true && RedCount > 0) {
                Ut.ActivepSriteIcon(ref structMy[0], false);
                StateAct = false;
            }
        }
    }
    /// <summary>
    /// The first three structure icons are shown, then HouseUpDown is called with false for the
    /// building's pIndex and size.
    /// </summary>
    public override void touchClick() {
        ShowStruct(true, 3);
        base.touchClick();
        StaticMethods.HouseUpDown(false, pIndex, pWidth, pHeight);
        // Lifting the building releases both its cells and its sleeping places. touchStartPos
        // restores only the cells; ControlTouch gives the sleeping places back.
        StaticMethods.HouseUpDownPlaceForSleep(false, pIndex, CountMansComfort);
    }
    public override void touchReset() {
        base.touchReset();
    }
    /// <summary>
    /// Puts the building back at its earlier position: the structure icons are hidden and
    /// HouseUpDown is called with true.
    /// </summary>
    public override void touchStartPos() {
        base.touchStartPos();
        ShowStruct(false, 3);
        StaticMethods.HouseUpDown(true, pIndex, pWidth, pHeight);
    }
    /// <summary>
    /// A building that still has its foundation is put down as a construction site, with the mesh
    /// hidden and the foundation shown again.
    /// </summary>
    public override void touchUpHouse() {
        base.touchUpHouse();
        ShowStruct(false, 3);
        if (Foundat) {
            getRend.enabled = false;
            Foundat.active = true;
        }
    }
    #endregion
}
