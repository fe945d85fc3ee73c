/*
 * Shows a floating number, optionally with a plus sign and an icon, built from a fixed row of
 * sprite slots, then lifts it and removes it. A caller runs one StartInit overload: it sets
 * Numeric and NameIcon, whose setters fill count, Red and ShowIcon, and then DataInitialization
 * fills the rightmost slots and arms Update. Update moves the object up until TimeFly has passed.
 * In the last 40% of that time it either spins the slot transforms or fades the sprites, as
 * RotatedConstruction chooses, and at the end it destroys myLink.
 */
using UnityEngine;

public class myBonus : MonoBehaviour {
    #region Служебные переменные
    private int Num = 0;
    public int Numeric
    {
        set
        {
            Num = value;
            numerInit = Num.ToString();
            // count includes the minus sign, so -25 gives "-25" and a count of 3; Red is set for
            // any negative value.
            count = numerInit.Length;
            Red = Num < 0;
            if (count > 6 || Num == 0)
                Destroy(transform.gameObject);
            countSp = myNumInit.Length;
        }
    }

    private int startIndex;
    private int count;
    [SerializeField, HideInInspector]
    private pSprite[] myNumInit;
    [SerializeField, HideInInspector]
    private pSprite iconBonus;
    [SerializeField, HideInInspector]
    private Transform[] transNUm;
    [SerializeField, HideInInspector]
    private Transform myTrans;
    [SerializeField, HideInInspector]
    private GameObject myLink;
    private bool Destr = false;
    private bool startAction = false;
    private bool ShowIcon = false;
    private bool startUpdate = false;
    private bool stopped = false;
    private bool Red = false;
    private float EndedTime;
    private float Yrotate = 0;
    private readonly Vector3 oneVector = new Vector3(1.0f, 1.0f, 1.0f);
    private readonly Vector3 iconVector = new Vector3(1.5f, 1.5f, 1.0f);
    private int countSp = 6; // будет изменяться на то количество цифр, которое будет
    private string numerInit = string.Empty;
    private string nameIcon = string.Empty;

    #endregion

    #region Управляющие пературетры
    [SerializeField]
    private float Speed = 2f;               // скорость полёта
    [SerializeField]
    private float TimeFly = 3;              // полётное время 
    [SerializeField]
    private float SpeedAlpha = 0.2f;        // скорость затухания
    [SerializeField]
    private bool ShowSign = false;			//показывать ли знак "Плюс"
    public bool RotatedConstruction = false;        //использовать ли вращение цифр вокруг своей оси
    #endregion

    public void StartInit(int count, string _nameIcon, float scaleKef, float speed, float timeFly)
    {
        // Numeric has to run first, because its setter fills count, Red and countSp, which
        // DataInitialization reads.
        Numeric = count;
        NameIcon = _nameIcon;
        // speed and timeFly replace the serialized values only when positive; a scaleKef of 0.5
        // multiplies the current scale by 1.5.
        if (speed > 0)
            Speed = speed;
        if (timeFly > 0)
            TimeFly = timeFly;
        if (scaleKef != 0)
            myTrans.localScale *= (1f + scaleKef);
        DataInitialization();
    }
    public void StartInit(int count, string _nameIcon)
    {
        Numeric = count;
        NameIcon = _nameIcon;
        DataInitialization();
    }

    void DataInitialization()
    {
        // Numeric destroys a zero or a value too long for the slots: nothing to show.
        if (count > 6 || Num == 0) return;
        // With six slots and -25, startIndex is 6 - 3 = 3, so slots 3, 4 and 5 get "-", "2" and
        // "5" in red, and slots 0 to 2 are left as they were.
        startIndex = countSp - count;
        // присваиваем каждой дочерней единице с обратным отсчётом значений 
        int charIndex = 0;
        for (int i = startIndex; i < countSp; ++i)
        {
            ActiveNum(ref myNumInit[i], numerInit[charIndex].ToString(), Red);// Загружаем очередную подключённую цифру
            ++charIndex;
            transNUm[i].localScale = oneVector;
        }
        // The plus sign takes the slot just left of the first digit; a six-digit positive value
        // leaves none, and shows without it.
        if (ShowSign && Num > 0 && startIndex > 0)
        {
            --startIndex;
            ActiveNum(ref myNumInit[startIndex], "+", Red);
            transNUm[startIndex].localScale = oneVector;
        }
        if (ShowIcon)
        {// Загружается иконка анимации, если она есть
            ActiveNum(ref iconBonus, nameIcon, false);
            // In transNUm the icon transform sits right after the digit slots; in rotated mode
            // countSp grows by one, so the loop in Update spins the icon along with the digits.
            transNUm[countSp].localScale = iconVector;
            if (RotatedConstruction)
                ++countSp;
        }
        // Each mode keeps only what Update reads: rotation works on transNUm, and fading works on
        // the sprites in myNumInit and iconBonus.
        if (RotatedConstruction)
        {
            myNumInit = null;
            iconBonus = null;
        }
        else
            transNUm = null;
        // Update waits on startUpdate and EndedTime, so nothing moves before this point.
        EndedTime = Time.time + TimeFly;
        startUpdate = true;
    }

    void ActiveNum(ref pSprite myIc, string nam, bool red)
    {
        myIc.spriteName = nam;
        // A false flag leaves the sprite's existing color in place instead of resetting it.
        if (red)
            myIc.color = Color.red;
        myIc.enabled = true;
        myIc.UpdateUVs(true);
    }
    float kefDelta;
    void Update()
    {
        if (Destr || !startUpdate) return;
        if (Time.time < EndedTime)
        {
            kefDelta = Time.smoothDeltaTime;
            // The lift runs every frame until EndedTime, even after the rotation has stopped.
            myTrans.Translate(Vector3.up * kefDelta * Speed, Space.World);
            if (stopped)
                return;

            // With TimeFly 3 the animation starts when 1.2 s remain, which is 1.8 s after the
            // start.
            if (!startAction && Time.time > EndedTime - TimeFly * 0.4f)
                startAction = true;
            if (startAction)
            {
                if (RotatedConstruction)
                {
                    // Each frame adds 2 degrees about the world up axis; after 45 frames Yrotate
                    // reaches 90, and from then on only the lift continues.
                    for (int i = startIndex; i < countSp; ++i)
                        transNUm[i].Rotate(Vector3.up, 2f, Space.World);
                    Yrotate += 2;
                    if (Yrotate >= 90)
                        stopped = true;
                }
                else
                {// делаем всех дочерних клонов анимации полупрозрачными
                    // Alpha drops by SpeedAlpha per second of smoothed frame time: at 0.2, the 1.2
                    // s window removes 0.24.
                    kefDelta *= SpeedAlpha;
                    for (int j = startIndex; j < countSp; ++j)
                        myNumInit[j].alpha -= kefDelta;
                    if (ShowIcon)
                        iconBonus.alpha -= kefDelta;
                }
            }
        }
        else
        {// Если время активности закончилось - то уничтожаем игровой объект
            // Destr stops Update from calling Destroy again on the frames before the object is
            // gone.
            Destr = true;
            Destroy(myLink);
        }
    }

    public string NameIcon
    {
        set
        {
            // Null and empty both mean no icon.
            ShowIcon = !string.IsNullOrEmpty(value);
            nameIcon = ShowIcon ? value : string.Empty;
        }
    }
}
