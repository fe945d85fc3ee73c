using System;
using System.Collections;
using UnityEngine;
/// <summary>
/// Scene delivery vehicle. It drives to myEnd, waits, drives back with the bought resources and
/// switches mesh, material, effects and sounds per variant index (Init.currentMeshCar).
/// </summary>
public class Car : Fabric
{
  public static Car use;
  public static bool enableVehicle = false;                  //включить ли машину (при расширении палатки, таксопарка)
  /// <summary>
  /// A static record of the pending delivery, so chekMovedResources can credit it without an
  /// instance. indexType -1 means nothing is pending.
  /// </summary>
  private static MyDelivInfo deliveryInfo = new MyDelivInfo(-1, 0); //данные о доставке
  public StateObjectMoved myState = StateObjectMoved.Start;
  public static IconOnDrive iconCurrentVehicle;
  public static bool Moved = false;
  public static bool UpdateShopAfterOpen = false;          //флаг для обновления меню улучшений
  //описание текущего вида тачки
  [SerializeField]
  private DescriptionVehicle currentVehicle;
  //настройка воможностей тачки
  [SerializeField]
  private SettingVehicle[] setVehicle;
  [SerializeField]
  [HideInInspector]
  private Renderer myRend;
  [SerializeField]
  [HideInInspector]
  private IconOnDrive myIconActive;  //можно нажать на иконку для вызова кнопок
  [SerializeField]
  [HideInInspector]
  private pSprite myIcon; //иконка состояния ресурсов
  [SerializeField]
  [HideInInspector]
  private AudioSource myAudio;
  [SerializeField]
  [HideInInspector]
  private Mesh[] myMesh;
  [SerializeField]
  [HideInInspector]
  private MeshFilter myFilter;
  [SerializeField]
  [HideInInspector]
  private Transform myEnd;
  [SerializeField]
  private InfoMoved myInfoMoved;  //информация движения
  //общие эффекты (зеркало и будка)
  public Transform[] GeneralGoingEffects;
  //позиция создания подарка
  [SerializeField]
  [HideInInspector]
  private Transform myPointCreateBonus;
  [SerializeField]
  [HideInInspector]
  private Transform parentAddEffects;
  private bool flyIcon;  //для разового анимирующего подлета иконки
  //иконки из Init
  private Vector3[] localPosIconDrive = new Vector3[]{new Vector3(-1, 1, -1), new Vector3(-1, 1, -1), new Vector3(-1, 1, -1), new Vector3(-1.36914f, 1f, -0.90875f), 
    new Vector3(-2.10065f, 1f, -1.16155f), new Vector3(-1.34265f, 1f, 0.12213f)};
  private Vector3 currentVector = Vector3.one;  //вектор
  private Vector3 carCreateBonus; //старое значение позиции подарка
  /// <summary>
  /// The cycle runs Start (idle, clickable), then Moved (driving or waiting), then StopEnd (arrived
  /// at myEnd), then back to Start.
  /// </summary>
  public enum StateObjectMoved : int
  {
    StopEnd = 0, Start, Moved
  }
  struct MyDelivInfo
  {
    public int indexType;
    public int countResources;
    public MyDelivInfo(int valA, int valB)
    {
      indexType = valA; countResources = valB;
    }
    //инициализировать доставку ресурсов на склад
    public void Init(int index, int count)
    {
      indexType = index; countResources = count;
    }
    //очистить данные о ресурсах Init(-1, 0
    public void Clear()
    {
      indexType = -1; countResources = 0;
    }
  }
  //проверить получены ли ресурсы от тачки (уже после перемещения на склад)
  public static bool chekMovedResources()
  {
    // Credits the pending delivery straight to Player only while the car is away from Start. It
    // then clears the record, so the later AddBuyResources on arrival finds indexType -1 and adds
    // nothing to storage.
    if (StateMoved && deliveryInfo.indexType > -1)
    {       //начислить количество ресурсов на склад
      EditorJobs.RegisterInputButton("CarShop_" + deliveryInfo.indexType.ToString(), deliveryInfo.countResources); //регистрация может пригодится читко для диз.
      Player.AddCount(deliveryInfo.indexType, deliveryInfo.countResources);  //сразу на склад
      // Clearing here keeps the same delivery from being counted twice.
      deliveryInfo.Clear();
      return true;
    }
    return false;
  }
  public override string RetSaveInfo()
  {
    return pIndex.ToString(); //уникальный номер объекта
  }
  /// <summary>
  /// Sets the static instance first, because extraServices and StateMoved dereference use.
  /// </summary>
  private void InitCar()
  {
    use = this;   //статик механизм
    myInfoMoved.myTrans = transform;
    // The route is fixed from the spawn position to myEnd. Both Translation directions depend on
    // it.
    myInfoMoved.SetPos(myInfoMoved.myTrans.position, myEnd.position);
    carCreateBonus = myPointCreateBonus.position; //корректировка позиции всплывающего подарка
    enableVehicle = true;
    iconCurrentVehicle = myIconActive;
    // Index 0 is the default look already set in the scene, so settings are applied only for later
    // variants.
    if (Init.currentMeshCar > 0) //загрузка - отобразить текущее транспортное средство (по умолчанию уже стоит при инициализации Car.cs)
      ApplySettingsVehicle(Init.currentMeshCar);
    // When lastLocationInputGame is above 1, the car first plays the return drive from myEnd.
    // Otherwise it only starts the bobbing icon.
    if (Player.lastLocationInputGame > 1)  //первый вход в игру
      StartCoroutine(startFirstMovedCar());
    else
    if (flyIcon == false && myIcon != null)
    {
      flyIcon = true;
      StartCoroutine(FlyIcon(myIcon.transform));
      // Turns off any effects that were left in the wrong state for the icon-only appearance.
      currentVehicle.StoppedEffects = true; //для одиночного анимирующегос появления выключить эффекты в другую сторону
    }
  }
  //запуск дополнительного сервиса по доставке всего
  public static bool extraServices
  {
    // Starts a run with no resources (index -1), so arrival credits nothing. Setting false does
    // nothing.
    set { if (value) use.StartCarMoved(-1, 0, 0, GameResources.None); }
  }
  /// <summary>
  /// Moves the icon up and down by 0.2 forever. With rate 10/15, each leg takes 1.5 s of frame
  /// time.
  /// </summary>
  private IEnumerator FlyIcon(Transform thisTransform)
  {
    if (LoadScene.LightQulity) yield break;   //слабые пк и устройства пропускают
    float maxRate = 10f / 15;
    float t = 0;
    currentVector = thisTransform.localPosition;
    float yStart = currentVector.y; //стартовая координата
    float yEnd = yStart + 0.2f;     //конечная координата
    float Buf = 0;
    // The random delay keeps several icons from bobbing in sync.
    yield return new WaitForSeconds(UnityEngine.Random.Range(0.5f, 1.5f)); //появляться как бы тре-во, каждый по своему
    // The x and z offsets come from the current variant. Init.currentMeshCar must stay below 6,
    // the length of localPosIconDrive.
    currentVector.x = localPosIconDrive[Init.currentMeshCar].x;
    currentVector.z = localPosIconDrive[Init.currentMeshCar].z;
    while (true)
    {
      while (t < 1.0f)
      {
        t += UnityEngine.Time.deltaTime * maxRate;
        currentVector.y = Mathf.Lerp(yStart, yEnd, t);
        thisTransform.localPosition = currentVector;
        // Snaps to the exact end point, so the reversed leg starts at yEnd without drift.
        if (t > 0.99f)
        {
          currentVector.y = yEnd;     //коррекция последней точки
          thisTransform.localPosition = currentVector;
          t = 1;
        }
        yield return null;
      }
      // Stops the loop once the icon's transform is destroyed, for example after the vehicle is
      // switched.
      if (!thisTransform)  //при переключении машины обнулить скрипт
        yield break;
      // Swaps the ends, so the next leg runs back toward the start.
      Buf = yEnd; yEnd = yStart; yStart = Buf; //переворот для перехода обратно
      t = 0;
    }
  }
  //от класса Init для начала действий тачки
  public void StartCarMoved(int indexTypeResources, int CountRes, int money, GameResources costTypeRes) 
  {
    // A second request while the car is moving is ignored, so the pending delivery is not
    // overwritten.
    if (myState != StateObjectMoved.Moved)
    {    //авиакран вернул деньги
      if (money > 0)
      {
        //использование, после успешного создания initWork (бонусы, достижения, желая кнопку)
        AwardsClickControl.use.GetShortBonus(-money, carCreateBonus, costTypeRes);
      }
      Ut.ActivepSriteIcon(ref myIcon, false); //иконка доступности начинает мигать
      deliveryInfo.Init(indexTypeResources, CountRes);  //информация о доставке
      StartCoroutine(startMovedObject());
    }
  }
  //запуск первой анимации плавного появления и старта улучшений
  private IEnumerator startFirstMovedCar()
  {
    // Places the car at myEnd so it can drive back to the start point as an entrance animation.
    Moved = true; //начать движение
    myState = StateObjectMoved.Moved;
    myInfoMoved.myTrans.position = myEnd.position;
    // Waits for the scene to finish initialising before moving.
    yield return new WaitForSeconds(2f);  //кадр может ещще инициализироваться
    Ut.ActivepSriteIcon(ref myIcon, false);   //иконка доступности начинает мигать
    currentVehicle.CurrentUp = true;   //эффекты
    myFilter.mesh = myMesh[0];
    yield return StartCoroutine(MovedObject.use.Translation(myInfoMoved, true)); //плавное движение от одной точки к другой
    Ut.ActivepSriteIcon(ref myIcon, true);
    AddBuyResources();  //начисление количества ресурсов в склад (показать иконку только над тачкой)
    currentVehicle.StoppedEffects = true; //выключить эффекты
    myState = StateObjectMoved.Start;  //возможность снова проводить манипуляции
    //коррекция окна улучшения (ест у меня подозрение, что корректирования не происходит при запуски приложения, только после перехода из ангара обратно
    if (Player.awMotorist > 0 && UpdateShopAfterOpen) ControlWindow.MessageToCell("OnEnable", 8);
    if (flyIcon == false && myIcon != null) //для случае покупки первой машины на базе
    {
      flyIcon = true;
      StartCoroutine(FlyIcon(myIcon.transform));
    }
    //инициализация завершена переход к общей игровой концепции
    Moved = false;
    UpdateShopAfterOpen = false;
    SoundManager.PlayGameScene(myAudio, msTrack.CarArrive);
  }
  //добавить количество ресурсов после окончания манипуляций с тачкой
  private void AddBuyResources()
  {
    // An index of -1 (extra service, or already credited by chekMovedResources) skips crediting
    // but still clears.
    if (deliveryInfo.indexType > -1)
    {  //начислить количество ресурсов на склад
      ControlStorage.AddResources(deliveryInfo.indexType, deliveryInfo.countResources);
      //если есть всплывающий бонус получить его
      AwardsClickControl.use.GetShowIconBonus(deliveryInfo.countResources, carCreateBonus, deliveryInfo.indexType);
      //вывод сообщения
      MessageControl.Show(3);
      EditorJobs.RegisterInputButton("CarShop_" + deliveryInfo.indexType.ToString(), deliveryInfo.countResources); //для дизайна
    }
    deliveryInfo.Clear();
    // Resets the pending purchase so the next return does not swap the vehicle again.
    Init.carShop = 0; //сбросить информацию о покупке новой тачки
  }
  //запуск сдвига вариаций из InitActionHouse
  private IEnumerator startMovedObject()
  {
    // The outbound leg runs only from Start. The return leg then runs only if the state is still
    // StopEnd after the outbound leg.
    if (myState == StateObjectMoved.Start) //запуск движения машины
    {
      Moved = true; //начать движение
      myState = StateObjectMoved.Moved;
      // Mesh 1 is shown while the car is away. Mesh 0 is the visible car.
      myFilter.mesh = myMesh[1]; //отключить сетку (можно будет закрыть дверь)
      currentVehicle.CurrentDown = true;  //первый эфект, потом покажется модель на месте
      // The sound depends on the variant: index below 4, index exactly 4, or anything above.
      SoundManager.PlayGameScene(myAudio, (Init.currentMeshCar < 4) ? msTrack.Moped1 : (Init.currentMeshCar == 4) ? msTrack.Transit : msTrack.MedKit);
      yield return StartCoroutine(MovedObject.use.Translation(myInfoMoved, false));
      myState = StateObjectMoved.StopEnd;
    }
    //два следующих состояния достигаются только если значение = 0 (состояние не обновлялось пользователем чобы остановить)
    if (myState == StateObjectMoved.StopEnd) //следующее движение обратно, задержка есть контроль состояния может быть корректирован
    {
      myState = StateObjectMoved.Moved;
      // The wait time scales with Skill.driver. With TimeDelay 20 and driver 0.5, the wait is 10
      // s.
      yield return new WaitForSeconds(currentVehicle.TimeDelay * Skill.driver);  //задержка
      myFilter.mesh = myMesh[0];  //показать тачку, дать эффект активности
      //установить параметры выбранного варианта
      if (Init.carShop > 0)
      {
        Init.currentMeshCar = Init.carShop;
        ApplySettingsVehicle(Init.carShop);
      }
      currentVehicle.CurrentUp = true;
      SoundManager.PlayGameScene(myAudio, (Init.currentMeshCar < 4) ? msTrack.Moped2 : (Init.currentMeshCar == 4) ? msTrack.Transit2 : msTrack.MedKit2);
      yield return StartCoroutine(MovedObject.use.Translation(myInfoMoved, true)); //плавное движение от одной точки к другой
      Ut.ActivepSriteIcon(ref myIcon, true);  //иконка доступности начинает мигать
      AddBuyResources();  //начисление количества ресурсов в склад (показать иконку только над тачкой)
      //коррекция окна улучшения, только если активно показывается в данный момент (ест у меня подозрение, что корректирования не происходит при запуски приложения, только после перехода из ангара обратно
      if (Player.awMotorist > 0 && msCamera.ActiveShop)
      {
        ControlWindow.MessageToCell("OnEnable", 8);
        UpdateShopAfterOpen = false;
      }
      Moved = false;
      currentVehicle.StoppedEffects = true; //выключить эффекты
      Player.CountCarUse++;
      SoundManager.PlayGameScene(myAudio, msTrack.CarArrive);
      // Start is set last, so clicks and new runs are blocked until everything above has finished.
      myState = StateObjectMoved.Start;  //возможность снова проводить манипуляции
    }
    yield break;
  }
  //проверка состояния тачки возможность взаимодействия с датчиком сейчас
  public static bool StateMoved
  {
    // True while the car is not idle. Returns false when no Car instance exists.
    get { return use && use.myState != StateObjectMoved.Start; }
  }
  //применить настройки автомобиля
  private void ApplySettingsVehicle(int indexApply)
  {
    myRend.material = setVehicle[indexApply].matVehicle;
    bool generalEf = currentVehicle.generalEffects && setVehicle[indexApply].fromGeneralEffects;
    // A variant that uses the shared effects gets no own effects here, so effectsPublic is false
    // for it.
    bool effectsPublic = !generalEf && setVehicle[indexApply].runEffects;  //сначала обычные эффекты, потом общие
    if(!effectsPublic)
      currentVehicle.runEffects = false;  //для кеширования транспортного средства без эффектов
    // AddApplyData destroys the previous variant's extra objects before the new ones are created
    // below.
    currentVehicle.AddApplyData(setVehicle[indexApply]);
    // Needs two MovedType prefabs: [0] is shown on departure and [1] on return.
    if (setVehicle[indexApply].inAddition)  //для эффектов как двери в рейфе и автомате
    {
      Transform downPart = Instantiate(setVehicle[indexApply].MovedType[0]) as Transform;
      downPart.parent = myRend.transform;
      Transform upPart = Instantiate(setVehicle[indexApply].MovedType[1]) as Transform;
      upPart.parent = myRend.transform;
      currentVehicle.inAdditionLink = new GameObject[2];
      currentVehicle.inAdditionLink[0] = zxTransform.Reset(downPart, true);
      currentVehicle.inAdditionLink[1] = zxTransform.Reset(upPart, true);
      if (setVehicle[indexApply].runAnimation)
      {
        Animation[] downAnims = downPart.GetComponentsInChildren<Animation>();
        if (downAnims != null && downAnims.Length > 0)
          currentVehicle.SetDownAnim = downAnims;
        Animation[] upAnims = upPart.GetComponentsInChildren<Animation>();
        if (upAnims != null && upAnims.Length > 0)
          currentVehicle.SetUpAnim = upAnims;
      }
    }
    if (effectsPublic)
    {
      bool genEf = !setVehicle[indexApply].fromGeneralEffects; //не общие эффекты, общие ссылки установить из статика
      // Index 0 is the departure effect and index 1 the return effect. The ordering matches
      // CurrentDown and CurrentUp.
      Transform downEffect = genEf ? Instantiate(setVehicle[indexApply].EffectsGoing[0]) as Transform : Instantiate(GeneralGoingEffects[0]) as Transform;
      downEffect.parent = parentAddEffects;
      Transform upEffect = genEf ? Instantiate(setVehicle[indexApply].EffectsGoing[1]) as Transform : Instantiate(GeneralGoingEffects[1]) as Transform;
      upEffect.parent = parentAddEffects;
      currentVehicle.inEffectsGoing = new GameObject[2];
      currentVehicle.inEffectsGoing[0] = zxTransform.LocalPosCorrect(downEffect);
      currentVehicle.inEffectsGoing[1] = zxTransform.LocalPosCorrect(upEffect);
    }
    currentVector.x = localPosIconDrive[indexApply].x;
    currentVector.z = localPosIconDrive[indexApply].z;
    myIcon.transform.localPosition = currentVector;
  }
  //стартовые данные и инициализация тачки
  public override void InitStartSettings(int val)
  {
    base.InitStartSettings(val);
    InitCar();
  }
  //нажатие на тачку показывает кнопки команд, если она не в движении
  public override void touchClick()
  {
    if (myState != StateObjectMoved.Moved)
      ControlWindow.StartingShowCommandCar(myIconActive);
  }
  [System.Serializable]
  class DescriptionVehicle
  {
    public string nameVehicle = string.Empty;
    public float TimeDelay = 20;
    public bool inAddition = false;        //есть ли дополнительные звфекты r
    public bool runEffects = false;        //вкл эффекты при старте и выкл при завершении
    public bool stateEfDown = true;        //состояние эффектов перемещения вниз
    public bool stateEfUp = true;          //состояние эффектов перемещения верх
    public bool runAnimation = false;      //проигрывать анимацию при старте
    public bool generalEffects = false;    //использовать общие эффек таксопарка
    private int countDownAnim;
    private int countUpAnim;
    public GameObject[] inAdditionLink;    //ссылки на допю элемнты автомата, двери рейфа
    public GameObject[] inEffectsGoing;    //ссылки на эффекты
    public Animation[] animDownRun;        //при запуске одной из тачек проиграть анимацию
    public Animation[] animUpRun;          //проиграть анимацию при обратном запуске
    /// <summary>
    /// The length is cached here. Assigning null would throw, so only non-empty arrays are passed.
    /// </summary>
    public Animation[] SetDownAnim { set { animDownRun = value; countDownAnim = animDownRun.Length; } }
    public Animation[] SetUpAnim { set { animUpRun = value; countUpAnim = animUpRun.Length; } }
    //выключить или включить анимацию
    public bool StateDownAnim
    {
      set
      {
        for (int i = 0; i < countDownAnim; i++)
        {
          if (!value)
          {
            if (animDownRun[i].isPlaying)
              animDownRun[i].animation[animDownRun[i].name].speed = 0.25f;
          }
          else
          {
            if (!animDownRun[i].isPlaying)
              animDownRun[i].Play();
            animDownRun[i].animation[animDownRun[i].name].speed = 1f;
          }
        }
      }
    }
    public bool StateUpAnim
    {
      set
      {
        for (int i = 0; i < countUpAnim; i++)
        {
          if (!value)
          {
            if (animUpRun[i].isPlaying)
              animUpRun[i].animation[animUpRun[i].name].speed = 0.25f;
          }
          else
          {
            if (!animUpRun[i].isPlaying)
              animUpRun[i].Play();
            animUpRun[i].animation[animUpRun[i].name].speed = 1f;
          }
        }
      }
    }
    //выключить или включить анимацию
    public bool StopAllAnim
    {
      set
      {       //выключить любой запущенный режим
        StateUpAnim = false;
        StateDownAnim = false;
      }
    }
    //очищение предыдущих входений
    private void ClearinAddition()
    {
      // The flags still describe the previous variant at this point, so they decide what to
      // destroy before they are overwritten.
      if (inAddition && inAdditionLink != null)
      {
        Destroy(inAdditionLink[0], 0.02f);
        Destroy(inAdditionLink[1], 0.02f);
        inAdditionLink = null;
      }
      if (runEffects && inEffectsGoing != null)
      {
        Destroy(inEffectsGoing[1], 0.02f);
        Destroy(inEffectsGoing[0], 0.02f);
        inEffectsGoing = null;
      }
      // runAnimation is reset to false, so the clips are dropped and the setters loop zero times.
      if (runAnimation)  //!!!правильно null инициализировать потом при последующих действиых вылетает исключение, хотя намерения были правильные. пришлось написать false
      {
        runAnimation = false;
        animDownRun = null;
        animUpRun = null;
        countDownAnim = 0;
        countUpAnim = 0;
      }
    }
    //добавить дополнительные данные
    public void AddApplyData(SettingVehicle curAdd)
    {
      ClearinAddition(); //очистить старые данные
      nameVehicle = curAdd.nameVehicle;
      inAddition = curAdd.inAddition;
      runEffects = curAdd.runEffects;
      runAnimation = curAdd.runAnimation;
      generalEffects = curAdd.fromGeneralEffects;
      TimeDelay = curAdd.TimeDelay;
    }
    //остановка конечных эффектов активности тачки
    public bool StoppedEffects
    {
      // value only gates the effects. The animations slow down on any assignment when runAnimation
      // is set.
      set
      {
        if (runAnimation)  //при конечном состоянии выключить анимацию
          StopAllAnim = true;
        // stateEfUp and stateEfDown track whether each effect object is active, so each one is
        // toggled only on a change.
        if (runEffects && value)
        {
          if (stateEfUp)
          {
            inEffectsGoing[1].SetActiveRecursively(false);
            stateEfUp = false;
          }
          if (stateEfDown)
          {
            inEffectsGoing[0].SetActiveRecursively(false);
            stateEfDown = false;
          }
        }
      }
    }
    //запуск сдвига тачки вниз, и возможной звфекта(боковая дверь рейфа)
    public bool CurrentDown
    {
      set
      {
        if (inAddition && value)
        {
          inAdditionLink[1].SetActiveRecursively(false);
          inAdditionLink[0].SetActiveRecursively(true);
        }
        if (runEffects && value) //runEffects = true при value = true стандартный сдвиг только при траслации машины
        {
          if (stateEfUp)
          {
            inEffectsGoing[1].SetActiveRecursively(false);
            stateEfUp = false;
          }
          if (!stateEfDown)
          {
            inEffectsGoing[0].SetActiveRecursively(true);
            stateEfDown = true;
          }
        }
      }
    }
    //запуск сдвига тачки вверх, и возможной звфекта(боковая дверь рейфа)
    public bool CurrentUp
    {
      set
      {
        if (inAddition && value)
        {
          inAdditionLink[0].SetActiveRecursively(false);
          inAdditionLink[1].SetActiveRecursively(true);
        }
        if (runEffects && value)  //runEffects = true при value = true
        {
          if (stateEfDown)
          {
            inEffectsGoing[0].SetActiveRecursively(false);
            stateEfDown = false;
          }

          if (!stateEfUp)
          {
            inEffectsGoing[1].SetActiveRecursively(true);
            stateEfUp = true;
          }
        }
      }
    }
  }
  //доп. варианты тачки (задаются едины раз при инициализации Init.cs массив)
  [Serializable]
  class SettingVehicle
  {
    public Material matVehicle;               //материал машины (можно будет заменить на прозрачный)
    public string nameVehicle = string.Empty; //название варианта
    public float TimeDelay = 20;              //задержка по карте
    public bool inAddition = false;           //есть ли дополнительные звфекты r
    public bool runEffects = false;           //вкл эффекты при старте и выкл при завершении
    public bool runAnimation = false;         //проигрывать анимацию при старте
    public bool fromGeneralEffects = false;   //использовать общие эффек таксопарка
    public bool correctPosRender = false;     //подобрать центр вывода для рекламы
    public bool correctPosBonus = false;      //корректировать центр вывода бонуса
    public Vector3 posTransRender = Vector3.zero; //позиция вывода рекламы
    public Vector3 posForBonus = Vector3.zero;    //позиция для появления подарка, можно не задавать и оставить стандарную
    public Transform[] MovedType;   //двигающиеся элем автомата
    public Transform[] EffectsGoing;//эффекты на транспортном средстве для автомата и кунга
  }
}
