using UnityEngine;
using System;
using System.Collections;
/// <summary>
/// Container of finished goods. It exists only while Player.CountFinishRes holds a positive count
/// and is removed after the helicopter pickup.
/// </summary>
public class ContainerFinish : Fabric 
{
  private GameResources myResControl = GameResources.None;
  private int countResources;
  public int costTransit = 10;            //планируемая реализация и трата очков в момент перемещения
  [HideInInspector]
  [SerializeField]
  private Transform myTransIcon;          //трансформ иконки связаной с ним
  [SerializeField]
  [HideInInspector]
  private Transform myTransP;
  [SerializeField]
  [HideInInspector]
  private pSprite myIconRes;              //трансформ pSprite компонентаиконки связаной с ним
  [HideInInspector]
  [SerializeField]
  private pSprite myUnderlay;             //заливка под иконкой, если иконки нет
  [HideInInspector]
  [SerializeField]
  private Collider myCol;                 //коллайдер объекта
  [SerializeField]
  private Fabric myLink;                  //ссылочная переменная, чтобы передать все загружаемое в центр стройки построек
  private Vector3 centrPos = Vector3.zero;
  public static bool processTransit = false; //идет ли сейчас вывоз ресурсов
  private void OnEnable()
  {
    if (Application.isPlaying)
    {
      // CountFinishRes is read as [0] = the resource type cast to GameResources, and [1] = the
      // amount.
      int[] valueI = Player.CountFinishRes;
      countResources = valueI[1];
      if (countResources > 0)
      {
        if (myIconRes != null && myTransIcon != null)
        {
          myResControl = (GameResources)valueI[0];
          myIconRes.spriteName = myResControl.ToString();
          myIconRes.enabled = true;
          myIconRes.UpdateUVs(true);
          StartCoroutine(pCor.use.FlyIcon(myTransIcon));
          valueI = null;
        }
        else Destroy(gameObject);
      }
      else Destroy(gameObject);
    }
  }
  public override void InitStartSettings(int val)  //стартовые данные
  {
    base.InitStartSettings(val);
  }
  //инициировать окно ввода тут возможно несколько вариантов
  public override void touchClick()
  {
    if(!processTransit)
      InitActionHouse.use.StartEnablePanel(2, myLink, myResControl.ToString(), countResources, countResources * costTransit);
    else MessageControl.Show(LangXML.Label(356), 2.5f);
  }
  public override void ClickCurrentIcon() //для нажатия иконки, ускорить добычу или достать ресурс
  {     //проверить количество монет больше ли чем* ресурса * костТранзит
    // Uses the same fee formula as the panel in touchClick.
    if (Player.Money >= countResources * costTransit)
      StartCoroutine(CallCopter());
    else MessageControl.Show(LangXML.Label(357), 2f);
  }
  /// <summary>
  /// One helicopter instance is shared by all containers and reused between pickups.
  /// </summary>
  private static Transform transCopter = null;
  private static Vector3 startCopterPos = Vector3.zero;
  /// <summary>
  /// A fixed scene point where the helicopter carries the container away.
  /// </summary>
  private static Vector3 fixEndedCopterPos = new Vector3(960f, 10f, 716f);
  private static Vector3 localPos = new Vector3(-0.2f, 2.5f, -2.1f);
  //запускаем процесс вывоза
  private IEnumerator CallCopter()
  {
    // The collider is disabled so the container cannot be clicked again during a pickup.
    myCol.enabled = false; //выключить коллайдер
    myIconRes.enabled = false;
    myUnderlay.enabled = false;
    Player.transitCountRes = countResources;
    Player.transitRes = myResControl;
    processTransit = true;
    AwardsClickControl.use.AddTransitResourcesDelay(myResControl, countResources, 30);  //выставить задержку
    centrPos = centrRenderBonus;
    centrPos.y += 2;
    centrPos.x += 0.5f;
    //отобразить всплывающие цифры резурсов и монет, что потратили
    AwardsClickControl.use.GetShortBonus(-countResources * costTransit, centrPos, GameResources.Money);
    if (!transCopter)
    {
      transCopter = Instantiate(Init.GetEffects(24)) as Transform; //Copter
      startCopterPos = transCopter.position;
      // The start height is set to the hover height, so the flight in stays level.
      startCopterPos.y = centrPos.y; //быстрее не залетать с другими
      transCopter.position = startCopterPos;
      
    }
    yield return StartCoroutine(MovedObject.use.Translation(transCopter, centrPos, 14, MoveType.Time));
    yield return new WaitForSeconds(3);
    // The container is attached to the helicopter so it is carried along.
    myTransP.parent = transCopter;
    myTransP.localPosition = localPos;
    //трасляция для выгрузки ресурсов на базе
    yield return StartCoroutine(MovedObject.use.Translation(transCopter, fixEndedCopterPos, 7, MoveType.Time));
    // The helicopter is moved back to its start for the next pickup. processTransit is not reset
    // here.
    transCopter.position = startCopterPos;
    Destroy(gameObject);
  }
}

//описывает контейнер для хранения ресурсов, он поднимается и на рампе вместо обычного вывоза ресурсов
public class Copter : MonoBehaviour
{
  public enum StateObjectMoved : int
  {
    StopEnd = 0, Start, Moved
  }
  public StateObjectMoved myState = StateObjectMoved.Start;
  [SerializeField]
  private Transform myEnd;
  [SerializeField]
  private InfoMoved myInfoMoved;  //информация движения
  [SerializeField]
  private GameObject firstActive; //если появился первый вариант удалить, а если больше не нужен, дсбавить
  [SerializeField]
  private GameObject twoActive;
  void Start()
  {
    InitCar();
    StartCoroutine(startMovedObject());
  }
  private void InitCar()
  {
    if (twoActive)
      twoActive.SetActiveRecursively(false);
    myInfoMoved.myTrans = transform;
    myInfoMoved.SetPos(myInfoMoved.myTrans.position, myEnd.position);
    // The end marker is removed after its position has been copied into myInfoMoved.
    Destroy(myEnd.gameObject);
  }
  //тряска камеры при посадке копткра
  private IEnumerator Shake(Transform myTrans, float timeEffects)
  {
    // Stops camera dragging during the shake. The camera is corrected again before dragging
    // resumes.
    DragCamera.Stopped = true;
    float rate = 1f / timeEffects;  //ускорение
    float t = 0;
    int count = 0;
    while (t < 1.0f)
    {
      t += Time.deltaTime * rate; count++;
      if (count % 3 == 0)   //каждые три кадра встряска камеры
      {
        float range = UnityEngine.Random.Range(-.5f, .5f);
        Vector3 shakeVector = UnityEngine.Random.Range(0, 2) == 0 ? Vector3.right * range : Vector3.forward * range; 
        myTrans.position += shakeVector;
      }
      yield return null;
    }
    DragCamera.CorrectPosDargCamera();
    DragCamera.Stopped = false;
    Destroy(gameObject);
  }
  //запуск перемещения контейнера
  private IEnumerator startMovedObject()
  {
    if (myState == StateObjectMoved.Start) //запуск движения машины
    {
      myState = StateObjectMoved.Moved;
      yield return StartCoroutine(MovedObject.use.Translation(myInfoMoved, false));
      Destroy(firstActive);
      if (twoActive)
        twoActive.SetActiveRecursively(true);
      yield return new WaitForSeconds(3f); //эффект взлета
      // Moves the return target to a fixed point, so the return leg ends there instead of at the
      // spawn.
      myInfoMoved.startPos = new Vector3(950f, 10f, 708f);  //коррекция координаты для встряски камеры
      yield return StartCoroutine(MovedObject.use.Translation(myInfoMoved, true)); //плавное движение от одной точки к другой
      myState = StateObjectMoved.StopEnd;
      StartCoroutine(ShakeCamera());
    }
    yield break;
  }
  private IEnumerator ShakeCamera()
  {
    yield return StartCoroutine(pCor.use.Shake(Camera.main.transform, 0.5f));
    Destroy(gameObject);
  }
}
