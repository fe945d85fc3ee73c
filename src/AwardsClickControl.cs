using UnityEngine;
using System.Collections;

/// <summary>
/// Scene singleton that credits awards and spawns pop-ups and arrows. The static methods go through
/// use, so they must not run before Start has assigned it.
/// </summary>
public class AwardsClickControl : MonoBehaviour
{
    public static AwardsClickControl use;
 
    [SerializeField]
    [HideInInspector]
    Transform GUIPanel;

    [SerializeField]
    [HideInInspector]
    ArrowHelpsQuest ArrowGUI;

	[HideInInspector]
	public myBonus numberPrefab;
    float delay = 0.4f;

    /// <summary>
    /// Runs on the singleton, so the pop-up is lost if that object is disabled during the delay.
    /// </summary>
    public static void StartNumber(int numer, float delay, Vector3 posStartInstant)
    {
        use.StartCoroutine(_StartNumber(numer,delay,posStartInstant));
    }

    private static IEnumerator _StartNumber(int numer, float delay, Vector3 posStartInstant)
    {
        yield return new WaitForSeconds(delay);
        (Instantiate(use.numberPrefab, posStartInstant, Quaternion.identity) as myBonus).StartInit(numer, string.Empty);
    }

    public static void StartArrow(float timeDelay, float timeShowArrow, Vector3 localPosInst)
    {
			use.StartCoroutine(use._startArrow(timeDelay,timeShowArrow,localPosInst));
    }

    private IEnumerator _startArrow(float timeDelay, float timeShowArrow, Vector3 localPosInst)
      {
        yield return new WaitForSeconds(timeDelay);
        // Allows at most one arrow under GUIPanel and none in the main menu. The name is set in
        // the same frame as the spawn, so overlapping calls still create only one arrow.
        if (!Control.MainMenu && GUIPanel.FindChild("Arrow") == null)
        {
            ArrowHelpsQuest bufInst = Instantiate(ArrowGUI) as ArrowHelpsQuest;
            bufInst.transform.parent = GUIPanel;
            // The arrow is destroyed after timeShowArrow seconds, or after the prefab delay if
            // that is zero or below, and also whenever it is disabled.
            bufInst.StartInitMovedType(ArrowHelpsQuest.typeMoved.UpToDown, localPosInst, timeShowArrow);
            bufInst.name = "Arrow";
        }
    }

    IEnumerator DelayBonus(float delay, int Number, Vector3 posStartInstant, GameResources myResources)
    {
        yield return new WaitForSeconds(delay);
        GetShortBonus(Number, posStartInstant, myResources);
        yield break;
    }

    /// <summary>
    /// Удаление бонусов у игрока
    /// </summary>
    /// <param name="bonusDeduct">Массив с прибавкой, на удаление</param>
    /// <param name="posStartInstant">Позиция спавна иконок</param>
    public void DeductBonus(AwardsClick[] bonusDeduct, Vector3 posStartInstant)
    {
        // A null or empty array skips both crediting and the animation. Amounts go through Count,
        // so the EfFood increment applies here too.
        if (bonusDeduct != null && bonusDeduct.Length > 0)
        {
        for (int i = 0; i < bonusDeduct.Length; i++)
		{
            Player.AddCount(bonusDeduct[i].GetIndex, bonusDeduct[i].Count);
		}
        // All credits land at once; only the icons are staggered.
        StartCoroutine(startFlyBonus(bonusDeduct, posStartInstant));
        }
    }

    /// <summary>
    /// Запуск бонуса, с последующим возвратом созданного объекта
    /// </summary>
    /// <param name="numer">Число</param>
    /// <param name="_name">Имя 2DTOOLKIT спрайта</param>
    /// <param name="posStartInstant">Позиция в мировых координатах</param>
    /// <returns></returns>
    public GameObject InstBonus(int numer, string _name , Vector3 posStartInstant)
    {
        myBonus createNumb = Instantiate(numberPrefab, posStartInstant, Quaternion.identity) as myBonus;    
        createNumb.StartInit(numer, _name);
        return createNumb.gameObject;
    }

    /// <summary>
    /// Запуск с последующим добавлением ресурсов (задержка)
    /// </summary>
    /// <param name="resAdd">Иднекс игрового ресурса</param>
    /// <param name="count">Кол-во ресурсов</param>
    /// <param name="delay">Задержка перед засчитыванием ресурсов</param>
    public void AddTransitResourcesDelay(GameResources resAdd, int count, float delay)
    {
        StartCoroutine(_delayAddResources(resAdd, count, delay));
    }

    System.Collections.IEnumerator _delayAddResources(GameResources resAdd, int count, float delay)
    {
        int idRes = (int)resAdd;
      
        // Set before the wait. Resources are credited only if the transit is still active when the
        // delay ends. Transit state is cleared either way, so a transit cancelled during the wait
        // credits nothing.
        Player.ClearValue = idRes;
        yield return new WaitForSeconds(delay);

        if (ContainerFinish.processTransit)
        {
            Player.AddCount(idRes, count);

            EditorJobs.use.CorrectInstantiateObject("TransBox", EditorJobs.typeCondition.PerformAction, 1);
            MessageControl.Show(LangXML.Label(352), 3.5f);
        }
        Player.transitCountRes = 0;
        Player.transitRes = GameResources.None;
        ContainerFinish.processTransit = false;

        yield break;
    }

    /// <summary>
    /// Crediting and the pop-up both happen after the delay.
    /// </summary>
    public void GetShortBonus(float delay, int Number, Vector3 posStartInstant, GameResources myResources)
    {
        StartCoroutine(DelayBonus(delay, Number, posStartInstant, myResources));
    }

    /// <summary>
    /// Добавления бонуса игроку с его последующим созданием
    /// </summary>
    /// <param name="Number">Число которое показываем</param>
    /// <param name="posStartInstant">Позиция спавна</param>
    /// <param name="myResources">Ресурс, которые мы добавляем к игроку</param>
    public void GetShortBonus(int Number, Vector3 posStartInstant, GameResources myResources)
    {
        // The icon sprite name is the enum member name, so the atlas needs a sprite for each
        // resource shown.
        Player.AddCount((int)myResources, Number);
        (Instantiate(numberPrefab, posStartInstant, Quaternion.identity) as myBonus).StartInit(Number, myResources.ToString());
    }

    /// <summary>
    ///  Добавления бонуса игроку с его последующим созданием
    /// </summary>
    /// <param name="Number">Число которое показываем</param>
    /// <param name="NameIcon">Имя иконки ресурса</param>
    /// <param name="posStartInstant">Позиция спавна</param>
    /// <param name="myIndexResources">Ресурс, которые мы добавляем к игроку</param>
    public void GetShortBonus(int Number, string NameIcon, Vector3 posStartInstant, int myIndexResources)
    {
        Player.AddCount(myIndexResources, Number);
        (Instantiate(numberPrefab, posStartInstant, Quaternion.identity) as myBonus).StartInit(Number,NameIcon);
    }

    /// <summary>
    /// Shows the pop-up without crediting anything.
    /// </summary>
    public void GetShowIconBonus(int Number,  Vector3 posStartInstant, int myIndexResources)
    {
        (Instantiate(numberPrefab, posStartInstant, Quaternion.identity) as myBonus).StartInit(Number, ((GameResources)myIndexResources).ToString());
    }

    /// <summary>
    ///  Добавления бонуса игроку с его последующим созданием
    /// </summary>
    /// <param name="Number">Число которое показываем</param>
    /// <param name="posStartInstant">Позиция спавна</param>
    /// <param name="myIndexResources">Ресурс, которые мы добавляем к игроку</param>
    public void GetShortBonus(int Number, Vector3 posStartInstant, int myIndexResources)
    {
        Player.AddCount(myIndexResources, Number);
        (Instantiate(numberPrefab, posStartInstant, Quaternion.identity) as myBonus).StartInit(Number, ((GameResources)myIndexResources).ToString());
    }

    /// <summary>
    /// Старт анимации бонусов
    /// </summary>
    /// <param name="numer">Число</param>
    /// <param name="name">Имя иконки</param>
    /// <param name="posStartInstant">Позиция спавна</param>
    /// <param name="scaleKef">Изменение размера(1->оригинал)</param>
    public void StartBonus(int numer, string name, Vector3 posStartInstant, float scaleKef, float speed, float timeFly)
    {
		(Instantiate(numberPrefab, posStartInstant, Quaternion.identity) as myBonus).StartInit(numer, name,scaleKef,speed,timeFly);
    }

    /// <summary>
    /// Запуск анимационного эффекта
    /// </summary>
    /// <param name="indexEffect">Индекс анимации</param>
    /// <param name="timeLife">Время жизни анимации</param>
    /// <param name="posCreate">Позиция спавна</param>
    public void InstantEffect(int indexEffect, float timeLife, Vector3 posCreate)
    {
        // The effect is destroyed after timeLife whatever state it is in.
        Transform efInst = Instantiate(Init.GetEffects(indexEffect)) as Transform;
        efInst.position = posCreate;
        Destroy(efInst.gameObject, timeLife);
    }

    private void StartBonus(int numer, string name , Vector3 posStartInstant)
    {
        (Instantiate(numberPrefab, posStartInstant, Quaternion.identity) as myBonus).StartInit(numer, name);
    }

    /// <summary>
    /// One icon every 0.4 s, so three awards take 1.2 s to appear.
    /// </summary>
    IEnumerator startFlyBonus(AwardsClick[] bonusDeduct, Vector3 posStartInstant)
    {
        for (int i = 0; i < bonusDeduct.Length; i++)
        {
            StartBonus(bonusDeduct[i].Count, bonusDeduct[i].GetName, posStartInstant);
            yield return new WaitForSeconds(delay);
        }
    }

    void Start()
    {
        // A duplicate or a missing prefab is only logged; the newest instance still becomes use.
        if (use || !numberPrefab)
        {
            Debug.LogError("Error enable object awards click control");
        }
        use = this;
    }
}
