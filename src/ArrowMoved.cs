/*
 * Moves a GUI arrow back and forth along x, and it can be started, stopped and restarted from
 * outside. The start pose is captured once through InitInfo, and every run of RunArrow begins from
 * it. A counter of runs lets only the newest coroutine move the arrow. With InitStart false the
 * arrow starts itself in Start; otherwise it waits for StartInit. StateArrow then switches between
 * StartMoved and Stopped, and Stopped also hides the sprite.
 */
using UnityEngine;
using System.Collections;

public class ArrowMoved : MonoBehaviour
{
	
	public float DelayDestroy = 0, offsetX = 0, offsetXScale= 0;
	public float timeMoved = 0;
    /// <summary>
    /// ControlState keeps Start from scheduling Destroy; InitStart defers the first start to
    /// StartInit.
    /// </summary>
    public bool ControlState = false, InitStart = false;
	bool _process = true, initData = false;
	int runs = 0;
	[HideInInspector, SerializeField]
	private UISlicedSprite myShowArrow;

	[HideInInspector, SerializeField]
	Transform myTrans;

	private Vector3 scaleStartFix = Vector3.zero, posStartFix = Vector3.zero;

	#region Property
	public void StartInit(Vector3 scaleSet, Vector3 posSet)
	{
		// Only arrows waiting for an external start accept this call; otherwise their position and
		// scale stay unchanged.
		if (this.InitStart)
		{
			cachedTransform.localPosition = posSet;
			cachedTransform.localScale = scaleSet;
			this.name = "Arrow";

			// Captures the pose just set as the one every later run starts from.
			this.InitInfo = true;
			this.StartMoved();
		}
	}

	void Start()
	{
        if (!this.InitStart)
        {
            this.InitInfo = true;
            this.StartMoved();

            if (!ControlState)
            {
                // Arrows not controlled from outside remove themselves after DelayDestroy seconds.
                Destroy(this.gameObject,DelayDestroy);
            }       
        }
	}


	bool InitInfo
	{
		get
		{
			return this.initData;
		}
		set
		{
			// The first true captures the current pose. A false after that puts the transform back
			// to the captured pose and leaves initData true, so the captured pose is never
			// replaced.
			if (value && !this.initData)
			{
				this.posStartFix = cachedTransform.localPosition;
				this.scaleStartFix = cachedTransform.localScale;
				this.initData = value;
			}
			else if (!value && this.initData)
			{
				this.cachedTransform.localPosition = this.posStartFix;
				this.cachedTransform.localScale = this.scaleStartFix;

			}
		}
	}
	
	void StartMoved()
	{
		// Once the pose is captured, this assigns false, which restores the saved pose before the
		// new run starts.
		this.InitInfo  = !this.InitInfo ? true : false;
		StartCoroutine(RunArrow(timeMoved, timeMoved * 0.5f));
		
	}

	IEnumerator RunArrow(float time, float timeBoost)
	{
		// A later start ends this run, so only the newest one drives the arrow.
		int run = ++runs;
		float rate = 0;
		float maxRate = 1 / time;
		float rateBoost = 1 / timeBoost;
		float t = 0, t_ = 0, deltaT = 0;

		Vector3 currentVector = this.posStartFix;
		Vector3 currentScale = this.scaleStartFix;

		float xStart = this.posStartFix.x;
		float xEnd = xStart + this.offsetX;
		float xBuf = 0;

		float xStartScale = currentScale.x;
		float xEndScale = xStartScale + offsetXScale;

		currentVector.x = xStart;
		// The arrow waits half a second at its start pose before it becomes visible and starts
		// moving.
		yield return new WaitForSeconds(0.5f);

        if (!this.StateShowArrow)
        {
            this.StateShowArrow = true;
        }

		// Clears any earlier Stopped, since this run is now the active one.
		_process = true;
		while (_process && run == runs)
		{
			// The inner loop does not check _process. After Stopped, the current swing finishes
			// with the sprite hidden, and the outer loop exits only at its end.
			while (t < 1 && run == runs)
			{
				deltaT = Time.deltaTime;

				if (t_ < 1f)
				{
					t_ += deltaT * rateBoost;
					rate = Mathf.Lerp(0, maxRate, t_);

					currentScale.x = Mathf.Lerp(xStartScale, xEndScale, t_);
					cachedTransform.localScale = currentScale;
				}

				t += deltaT * rate;
				currentVector.x = Mathf.Lerp(xStart, xEnd, t);



				cachedTransform.localPosition = currentVector;

				if (t > 0.99f)
				{//Если округление больше чем 0.99, то округляем его до 1, иначе никакого округления
					currentVector.x = xEnd;
					cachedTransform.localPosition = currentVector;
					t = 1;
				}
				yield return null;
			}
            // Обмен двух векторов, чтобы сделать движение в обратном порядке
            xBuf = xEnd;
            xEnd = xStart;
            xStart = xBuf;
            t = 0; t_ = 0;

            xBuf = xEndScale;
            xEndScale = xStartScale;
            xStartScale = xBuf;
			yield return null;
		}
        yield break;

	}
	
	
	#endregion

	Transform cachedTransform
	{
		get
		{
			if (!myTrans)
			{
				myTrans = transform;
			}
			return myTrans;
		}
	}

    /// <summary>
    /// Disabling destroys the arrow, so it cannot be reactivated.
    /// </summary>
    void OnDisable()
    {
        Destroy(gameObject);
    }

    #region Property

    public bool StateArrow
    {
        set
        {
            if (value)
                StartMoved();
            else
                Stopped();
        }
    }

    void Stopped()
    {
        // Repeated calls do nothing until a run sets _process back to true after its half-second
        // wait.
        if (_process)
        {
            _process = false;
            StateShowArrow = false;
        }
    }

    bool StateShowArrow
    {
        get
        {
            // The sprite is looked up on first use if it was not assigned.
            if (myShowArrow == null)
            {
                myShowArrow = gameObject.GetComponent<UISlicedSprite>();
            }
            return myShowArrow.enabled;
        }
        set
        {
            if (myShowArrow == null)
            {
                myShowArrow = gameObject.GetComponent<UISlicedSprite>();
            }
            if (myShowArrow != null)
            {
                myShowArrow.enabled = value;
            }
        }
    }
    #endregion
}
