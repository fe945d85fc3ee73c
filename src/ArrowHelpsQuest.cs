/*
 * Animates a GUI arrow that swings back and forth along one axis while its horizontal scale
 * pulses, then removes itself after a delay. A spawner calls StartInitMovedType or StartInit once.
 * StartInit sets the starting pose, picks the axis from myMovedType and starts the endless
 * MovedArrow coroutine. It then either schedules Destroy or sets OnDisable to destroy the object
 * instead. The coroutine reads the pose StartInit just wrote, and myTrans is never filled in by
 * this code, so it must already hold the transform when StartInit runs.
 */
using UnityEngine;
using System.Collections;



public class ArrowHelpsQuest : MonoBehaviour {
	
    /// <summary>
    /// Sets the axis in StartInit: RightToLeft moves along x, and every other value moves along y.
    /// </summary>
    public typeMoved myMovedType = typeMoved.RightToLeft;
    public enum typeMoved
    {
        UpToDown = 0,
        RightToLeft,
        DownToUp,
        NoneType
    }

    public Vector2 standartScale = new Vector2(70, 50);
    /// <summary>
    /// offsetValue is the distance of one swing and offsetValueScale the change of x scale over the
    /// speed-up phase; both are added to the starting values.
    /// </summary>
    public float DelayDestroy = 0, offsetValue = 0, offsetValueScale = 0;
    [HideInInspector, SerializeField]
    Transform myTrans;

    private bool OnDestroyDisable = false;
    private bool Up = false;
	public float timeMoved = 0;

    #region Методы

    /// <summary>
    /// Специальный метод, для создания стрелок над объектами в SettlValue (без последнего поля,можно сделать и простой метод StartInst)
    /// </summary>
    /// <param name="myType"></param>
    /// <param name="startPosInstant"></param>
    /// <param name="timeDestroy"></param>
    public void StartInitMovedType(typeMoved myType, Vector3 startPosInstant, float timeDestroy)
    {
        // NoneType keeps the type already set on the component, for example from the Inspector.
        if (myType != typeMoved.NoneType)
        {
            this.myMovedType = myType;
        }
        if (this.myMovedType == typeMoved.DownToUp)
        {
            // Mirrors the arrow horizontally by changing the field itself, so calling this twice
            // on one instance flips it back.
            standartScale.x *= -1f;
        }
        // With false, StartInit schedules Destroy after DelayDestroy; the flag set next also
        // destroys the arrow as soon as it is disabled.
        StartInit(startPosInstant, false, timeDestroy);
        this.OnDestroyDisable = true;
    }

    /// <summary>
    /// Метод отвечающий за запуск класса
    /// </summary>
    /// <param name="startPosInstant">Позиция спавна</param>
    public void StartInit(Vector3 startPosInstant, bool DisableDestroy, float timeDestroy)
    {
		myTrans.localScale = standartScale;
		myTrans.localPosition = startPosInstant;
		

        // Zero or a negative value keeps the DelayDestroy set on the component.
        if (timeDestroy > 0f)
        {
            DelayDestroy = timeDestroy;
        }
      
        Up = (myMovedType == typeMoved.RightToLeft) ?	false : true;

		// The speed-up phase lasts half the swing time: with timeMoved 2 the rate climbs from 0 to
		// 0.5 per second over 1 second.
		StartCoroutine(MovedArrow(timeMoved, timeMoved*0.5f));

        if (!DisableDestroy)
        {
            Destroy(this.gameObject,DelayDestroy);
        }
        else
        {
            this.OnDestroyDisable = true;
        }
    }

    void OnDisable()
    {
        if (OnDestroyDisable)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Each pass of the inner loop advances t by rate per frame. rate eases in from zero as t_ goes
    /// from 0 to 1, so every swing starts slowly. The outer loop then swaps the end points and
    /// repeats until the object is destroyed or disabled.
    /// </summary>
    IEnumerator MovedArrow(float time, float timeBoost)
    {	float rate = 0;
        float maxRate = 1 / time;
        float rateBoost = 1 / timeBoost;

        float t = 0, t_ = 0, deltaT = 0, BufValue = 0;

        Vector3 currentVector = myTrans.localPosition;
        Vector3 currentScale = myTrans.localScale;

        float StartValue = (Up) ? currentVector.y : currentVector.x;
        float EndValue = StartValue + offsetValue;

        float xStartScale = currentScale.x;
        float xEndScale = xStartScale + offsetValueScale;
    
        while (true)
        {
            while (t < 1f)
            {
                deltaT = Time.smoothDeltaTime;

                if (t_ < 1f)
                {
                    t_ += deltaT * rateBoost;
                    rate = Mathf.Lerp(0, maxRate, t_);

                    currentScale.x = Mathf.Lerp(xStartScale, xEndScale, t_);
                    myTrans.localScale = currentScale;
                }

                t += deltaT * rate;
                BufValue = Mathf.Lerp(StartValue, EndValue, t);

                if (Up)
                {
                    currentVector.y = BufValue;
                }
                else
                {
                    currentVector.x = BufValue;
                }
                myTrans.localPosition = currentVector;

                // Snapping ends the swing at exactly EndValue, so the next swing starts from the
                // true end point and not from a value just short of it.
                if (t > 0.99f)
                {//Если округление больше чем 0.99, то округляем его до 1, иначе никакого округления
                    if (Up)
                    {
                        currentVector.y = EndValue;
                    }
                    else
                    {
                        currentVector.x = EndValue;
                    }
                    myTrans.localPosition = currentVector;
                    t = 1;
                }
                yield return null;
            }
            // Обмен двух векторов, чтобы сделать движение в обратном порядке
            BufValue = EndValue;
            EndValue = StartValue;
            StartValue = BufValue;
            // Resetting t_ makes each reverse swing speed up again from zero, and the x scale
            // eases back the other way.
            t = 0; t_ = 0;

            BufValue = xEndScale;
            xEndScale = xStartScale;
            xStartScale = BufValue;
        }
    }
    #endregion
}
