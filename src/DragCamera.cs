/*
 * Moves a single pitched camera over a map seen in a 45-degree rotated frame, at a fixed height,
 * from keys, mouse drag with inertia, and screen-edge scrolling. Awake derives speed factors, the
 * rotation constant and the horizontal bounds for the current aspect ratio, and stores the
 * instance so the static members can reach it. Setting ToTarget starts a glide that LateUpdate
 * runs ahead of all input until it finishes. While ShowWindow is set, the camera does not move.
 * The clamp helpers and CorrectOffset all check against MinX/MaxX/MinY/MaxY in the same rotated
 * coordinates.
 */
using UnityEngine;

public class DragCamera : MonoBehaviour
{
    public static bool ShowWindow = false;
    public static bool Stopped = false;
	public static bool OffsetToTarget = false;
	static Vector3 endPosStayTarget;

	private bool flagMovedHouse = false;

    public int ScrollArea = 25;
    public int ScrollSpeed = 25;
    public int DragSpeed = 100;
    public int SpeedOffsetX = 10;
    public int SpeedOffsetY = 10;
    public float InertDuration = 2.5f;

    /// <summary>
    /// Candidate bounds per screen aspect: aspect ratio, then the min and max allowed along the
    /// rotated x axis.
    /// </summary>
    RectGr[] myAspect = new RectGr[] { new RectGr(1.25f, 192.22f, 228.8f), new RectGr(1.33333337f, 193.16f, 227.87f),
                                       new RectGr(1.5f,  195.05f, 226.04f), new RectGr(1.6f,    196.07f, 224.83f), 
                                       new RectGr(1.77777779f, 198.04f, 222.99f) };

    private float timeControl = 0;
    private float dragFix, valSmooth;
    private bool clickGUI, raycastGUI;

    public float TimeDelayAfterShowTarget = 2.0f;
	public float MaxInertionToTarget = 25.0f;
	public float StartDelayToTarget = -1.5f;
	private bool startMovedToTarget, stopMovedToTarget;
	private float valToTarget;
	private float t1 = 1;
	private float bufTmDrag = 1.0f;

    private static DragCamera use = null;
    /// <summary>
    /// trkef is 1/sqrt(2); pos = ((x - z), (x + z)) * trkef rotates world x/z by 45 degrees, and
    /// _trkef (also about 0.7071) inverts it: x=1,z=0 gives pos (0.707, 0.707) and back x=1, z=0.
    /// </summary>
    private float trkef, Ofx, Ofy,
				MinX, MaxX, 
				MinY = 1160.89f, MaxY = 1178.12f, 
                TimeTouchPhaseEnded, lastUp, _trkef;

	void Awake()
	{
        myTrans = transform;
        Ofx = SpeedOffsetX * 0.01f;
        Ofy = SpeedOffsetY * 0.01f;
		// Both factors must be ready before CorrectAspectRatioScreen, and before any later clamp,
		// uses the rotated frame.
		trkef = 1f / Mathf.Pow (2.0f, 0.5f);
		_trkef = 1f / (2f * trkef);
		valToTarget = 1f/ MaxInertionToTarget;
        CorrectAspectRatioScreen();
        // Static members such as ToTarget and CorrectPosDargCamera go through this reference, so
        // they need Awake to have run.
        use = this;
	}

	public static Vector3 ToTarget
    {
        set
        {
			// A request that comes while a glide is running is ignored. The target is slid along
			// the (1,1,1) diagonal to the camera height and rounded to 0.001: (10, 20, 5) gives cc
			// 2.5 and (12.5, 17.5, 7.5). It is then clamped with a 0.25 margin.
			if (!OffsetToTarget) {
				float cc = value.y - height;
				endPosStayTarget = new Vector3(0.001f * (float)Mathf.RoundToInt((value.x + cc) * 1000f), height, 0.001f * (float)Mathf.RoundToInt((value.z + cc) * 1000f));
				endPosStayTarget = use.CorrectWorlCameraPositions(endPosStayTarget);
				OffsetToTarget = true;
			}
        }
    }

    static float height = 17.5f;
    Vector3 offset, directCameraDrag, mousePos;
    Transform myTrans;
    void LateUpdate()
    {
		flagMovedHouse = ControlTouch.MovedHouse;
		if (OffsetToTarget) {
			// The start time is set StartDelayToTarget (-1.5 s) in the past, so the first blend
			// factor is already 1.5/25 = 0.06 rather than zero.
			if (!startMovedToTarget) {
				startMovedToTarget = true;
				TimeTouchPhaseEnded = Time.time + StartDelayToTarget;
				offset = endPosStayTarget - myTrans.position;
			} else if (!stopMovedToTarget) {
				// The glide ends once the remaining distance is at most sqrt(0.02), about 0.14
				// units. Each frame the offset is slerped further toward zero by a factor that
				// grows with time.
				if ((endPosStayTarget - myTrans.position).sqrMagnitude > 0.02f) {
					t1 = (Time.time - TimeTouchPhaseEnded) * valToTarget;
					offset = Vector3.Slerp (offset, Vector3.zero, t1);
					myTrans.position = endPosStayTarget - offset;
				} else {
					bufTmDrag = Time.time + TimeDelayAfterShowTarget;
					stopMovedToTarget = true;
				}
			}
			// After arriving, the camera stays fixed for TimeDelayAfterShowTarget seconds before
			// input is handled again. The return below skips all input for the whole glide.
			if (stopMovedToTarget && Time.time > bufTmDrag) {
				OffsetToTarget = false;
				stopMovedToTarget = false;
				startMovedToTarget = false;
			}
			return;
		}

        if (ShowWindow)
        {
            // Polls the window state at most once per real-time second, so the check keeps working
            // when Time.timeScale is zero.
            if (Time.realtimeSinceStartup > timeControl)
            {
                timeControl = 1 + Time.realtimeSinceStartup;
                if (!ControlWindow.use.atLeastOneShow)
                    ShowWindow = false;
            }
        }
        else
        {
            if (!Stopped)
            {
                offset = Vector3.zero;
                // Keyboard axes feed the same offset as drag and edge scroll, so all three add up
                // in one translation.
                offset += new Vector3(Input.GetAxis("Horizontal") * Ofx, 0f, Input.GetAxis("Vertical") * Ofy);
                if (Input.GetMouseButtonUp(0))
                {
                    TimeTouchPhaseEnded = Time.time;
                    // Edge scrolling stays off for 0.75 s after release, so a drag that ends near
                    // a border does not start scrolling.
                    lastUp = TimeTouchPhaseEnded + 0.75f;
                    // Keeps 60% of the last drag step as the starting inertia velocity.
                    directCameraDrag *= 0.6f;
                    directCameraDrag.y *= 7.0f;
                    Inert = true;
                    clickGUI = false;
                    raycastGUI = false;
                    dragFix = 0;
                }

                if (!flagMovedHouse && Input.GetMouseButton(0))
                {

                    if (!raycastGUI)
                    {
                        raycastGUI = true;
                        // The raycast runs only once per press. If it hits layers 9 or 12, the
                        // return below skips the whole frame, including the clamp and the height
                        // fix, until the button is released.
                        clickGUI = Physics.Raycast(msCamera.GetRay(Input.mousePosition), 100f, 4608);  //(1 << 9) | (1 << 12)
                    }

                    if (clickGUI)
                        return;

                    valSmooth = Time.smoothDeltaTime;
                      
					dragFix += valSmooth;
					// Drag movement starts only after about 0.09 s of held time, so a short click
					// does not move the camera.
					if ( dragFix < 0.09f)
					{
						return;
					}
 
                    Inert = false;

                    directCameraDrag = new Vector3(Input.GetAxisRaw("Mouse X"), 0f, Input.GetAxisRaw("Mouse Y"));
                    // The camera moves opposite to the mouse delta, so the map appears to follow
                    // the pointer.
                    offset -= directCameraDrag * DragSpeed * valSmooth;
                }
                else
                {
                    if (Time.time > lastUp)
                    {
                        mousePos = Input.mousePosition;
                        if (mousePos.x < ScrollArea)
                        {
                            offset += Vector3.right * -ScrollSpeed * Time.deltaTime;
                        }
                        else if (mousePos.x >= Screen.width - ScrollArea)
                        {
                            offset += Vector3.right * ScrollSpeed * Time.deltaTime;
                        }
                        if (mousePos.y < ScrollArea)
                        {
                            offset += Vector3.forward * -ScrollSpeed * Time.deltaTime;
                        }
                        else if (mousePos.y > Screen.height - ScrollArea)
                        {
                            offset += Vector3.forward * ScrollSpeed * Time.deltaTime;
                        }
                    }
                    

                    if (Inert)
                    {
                        // The blend factor reaches 1 after InertDuration seconds, and the slerp
                        // then returns zero. Movement ends earlier if |x|+|z| falls to 0.001 or
                        // below.
                        float inertT = (Time.time - TimeTouchPhaseEnded) / InertDuration;
                        directCameraDrag = Vector3.Slerp(directCameraDrag, Vector3.zero, inertT);
                        // The sign flag is true because this vector is applied negated, and
                        // CorrectOffset must predict that same position.
                        CorrectOffset(ref directCameraDrag, true);
                        myTrans.Translate(-directCameraDrag, Space.Self);
                        if (Mathf.Abs(directCameraDrag.x) + Mathf.Abs(directCameraDrag.z) <= 0.001f)
                        {
                            Inert = false;
                        }
                    }

                }
                CorrectOffset(ref offset, false);
                
                myTrans.Translate(offset, Space.Self);
                
                // Translate in Self space on a pitched camera also changes y, so the height is
                // reset to 17.5 after every move.
                offset = myTrans.position;
                
                if (offset.y != height)
                {
                    offset.y = height;
                    myTrans.position = offset;
                }
                
            }
        }

    }

    /// <summary>
    /// Public entry for snapping the live camera back inside the bounds. It does nothing if no
    /// instance has woken yet.
    /// </summary>
    public static void CorrectPosDargCamera()
    {
        if (use)
        {
            use._CorrectCurrentPos();
        }
    }

    /// <summary>
    /// Clamps a candidate position in rotated coordinates with a 0.25 inset and converts it back
    /// only if something changed; y passes through unchanged.
    /// </summary>
    Vector3 CorrectWorlCameraPositions(Vector3 newPos)
    {
		Vector3 v = newPos;
        Vector2 pos = new Vector2(v.x - v.z, v.x + v.z) * trkef;
        bool clamped = false;

        if (pos.x <= MinX)
        {
            pos.x = MinX + 0.25f;
            clamped = true;
        }
        else
        {
            if (pos.x >= MaxX)
            {
                pos.x = MaxX - 0.25f;
                clamped = true;
            }
        }

        if (pos.y <= MinY)
        {
            pos.y = MinY + 0.25f;
            clamped = true;
        }
        else
        {
            if (pos.y >= MaxY)
            {
                pos.y = MaxY - 0.25f;
                clamped = true;
            }
        }
        if (clamped)
        {
            v.z = _trkef * (pos.y - pos.x);
            v.x = _trkef * (pos.y + pos.x);
        }
		return v;
    }

    /// <summary>
    /// Same clamp as above, but with a smaller 0.05 inset and written straight to the transform.
    /// </summary>
    void _CorrectCurrentPos()
    {
        Vector3 u = myTrans.position;
        Vector2 pos = new Vector2(u.x - u.z, u.x + u.z) * trkef;
        bool clamped = false;

        if (pos.x <= MinX)
        {
            pos.x = MinX + 0.05f;
            clamped = true;
        }
        else
        {
            if (pos.x >= MaxX)
            {
                pos.x = MaxX - 0.05f;
                clamped = true;
            }
        }

        if (pos.y <= MinY)
        {
            pos.y = MinY + 0.05f;
            clamped = true;
        }
        else
        {
            if (pos.y >= MaxY)
            {
                pos.y = MaxY - 0.05f;
                clamped = true;
            }
        }
        if (clamped)
        {
            u.z = _trkef * (pos.y - pos.x);
            u.x = _trkef * (pos.y + pos.x);
            myTrans.position = u;
        }

    }

    /// <summary>
    /// Predicts where the local-space step would land. It zeroes off.x if the rotated x leaves
    /// MinX..MaxX and off.z if the rotated y leaves MinY..MaxY, so a blocked axis stops while the
    /// other can still move.
    /// </summary>
    void CorrectOffset(ref Vector3 off, bool sign)
    {
        Vector3 _v;
        if (!sign)
        {
            _v = myTrans.position + myTrans.TransformDirection(off);
        }
        else
        {
            _v = myTrans.position + myTrans.TransformDirection(-off);
        }
        Vector2 _pos = new Vector2(_v.x - _v.z, _v.x + _v.z) * trkef;
        if (_pos.x < MinX || _pos.x > MaxX)
        {
            off.x = 0f;
        }
        if (_pos.y < MinY || _pos.y > MaxY)
        {
            off.z = 0f;
        }
    }

    void CorrectAspectRatioScreen()
    {
        float _checkAspect = (float)Screen.width / (float)Screen.height;

        float _bufelem;
        // _mindiff starts at 10, so the first entry always becomes the nearest candidate for any
        // finite aspect.
        float _mindiff = 10.0f, _diff = 1f;
        int _indexmin = -1;
        for (int i = 0; i < myAspect.Length; i++)
        {
            _bufelem = myAspect[i].aspectTarget - _checkAspect;
            float f = Mathf.Abs(_bufelem);
            if (_mindiff > f)
            {
                _mindiff = f;
                _indexmin = i;
                _diff = Mathf.Sign(_bufelem);
            }
        }
        // An exact table match uses its bounds as given, narrowed by 1.0207 on each side in
        // fullscreen: 1920x1080 matches 1.7778 and gives 198.04..222.99, or 199.06..221.97 in
        // fullscreen.
        if (_mindiff < 0.0006f)
        {
            float offsetF = 0.0f;
            if (Screen.fullScreen)
            {
                offsetF = 1.0207f;
            }

            MinX = myAspect[_indexmin].leftX + offsetF;
            MaxX = myAspect[_indexmin].rightX - offsetF;
        }
        else
        {
            // Otherwise the nearest entry's range is widened when the screen is narrower than it
            // and narrowed when wider, by 12 times the difference: aspect 1.7 picks 1.7778 and
            // widens by 0.933, to 197.107..223.923.
            float _mult = _diff * _mindiff * 12;
            MinX = myAspect[_indexmin].leftX - _mult;
            MaxX = myAspect[_indexmin].rightX + _mult;
        }
    }

    protected class RectGr
    {
        public float leftX, rightX;
        public float aspectTarget;

        public RectGr(float aspect, float minX, float maxX)
        {
            aspectTarget = aspect;
            leftX = minX;
            rightX = maxX;
        }
    }

    private bool Inert;
}
