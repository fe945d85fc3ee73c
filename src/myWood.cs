/*
 * Drives a placed forest object: setup runs the FlyIcon coroutine on its icon once, then, unless
 * light quality is on, starts its Animation components at staggered random times and later swaps
 * which ones play while none of its renderers is on screen. Hovering changes the icon sprite and
 * raises _Shine on each animated renderer's material until the pointer leaves. Clicking sends a
 * free worker toward the static endPos, which each instance overwrites in InitStart.
 */
using UnityEngine;
using System.Collections;

public class myWood : Fabric {
    private Vector3 scaleIcon=new Vector3(1.8f,1.9f, 1f);
    [HideInInspector] [SerializeField] pSprite iconMy;
    [HideInInspector] [SerializeField] Renderer[] myRendAnimation;
    [HideInInspector] [SerializeField] Animation[] myAnimation;
    bool StartFlyICon;
    int StartAnim;
    int CountAnim;
    public bool animated;
    bool startOverWood;
    string nameIconOver="To_forest2";
    string nameIconStandart = "To_forest1";
    public float ShineKef = 3f;
    public static Vector3 endPos;

	// Use this for initialization
	void Start () {
        InitStart();
	}

    public override void InitStart() {
        base.InitStart();

        DestroyMyPlace();
        if (!StartFlyICon && iconMy)
        { StartFlyICon = true; 
            // Returning here leaves CountAnim at zero, starts no animation and leaves endPos unset
            // by this instance.
            if(!Player.LocationCurrent) { iconMy.enabled=false; return; }
            StartCoroutine(pCor.use.FlyIcon(iconMy.transform)); 
        }
        CountAnim = (myAnimation != null)? myAnimation.Length:0;

        if (animated)
        {
            if(!LoadScene.LightQulity)
            StartCoroutine(StartAnimation());
        }
        endPos = GetPlace.position;
    }

    IEnumerator StartAnimation()
    {
        int i = 0;
        while (i < CountAnim)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(1.2f, 5f));
            // Only even indices play, though every index still waits a delay; with five
            // animations, indices 0, 2 and 4 play and StartAnim ends at 3.
            if (i % 2 == 0)
            {
                myAnimation[i].Play(); 
                StartAnim += 1;
            }
            i++;
        }
        StartCoroutine(CorrectAnimation());
    }

    /// <summary>
    /// True as soon as any renderer in myRendAnimation is visible to a camera; false for an empty
    /// array.
    /// </summary>
    bool TryVisible
    {
        get
        {
            int i = 0;
            while (true)
            {
                if (i < myRendAnimation.Length )
                {
                    if (myRendAnimation[i].isVisible)
                    { return true; }
                    i++; continue;
                }
                break;
            }
            return false;
        }
    }

    void OnMouseOver()
    {
        if (!startOverWood)
        {
            // Highlighting is skipped in hand mode or without a current location; startOverWood
            // stops it being reapplied on each frame over the collider.
            if (!ControlTouch.ModeHand && Player.LocationCurrent)
            {
            startOverWood = true; 
            iconMy.spriteName = nameIconOver;
            iconMy.transform.localScale = scaleIcon;
            for (int a = 0; a < myRendAnimation.Length; a++)
                myRendAnimation[a].material.SetFloat("_Shine", ShineKef);
            } 
        }
    }

    void OnMouseExit() {
        if (startOverWood && !ControlTouch.ModeHand)
        {
            startOverWood = false;
            iconMy.spriteName = nameIconStandart;
            iconMy.transform.localScale = scaleIcon;
            for (int a = 0; a < myRendAnimation.Length; a++)
                myRendAnimation[a].material.SetFloat("_Shine", 1f);
        }
    }

    IEnumerator CorrectAnimation() {
        float nextDelay = 0f;
        for(;;){
        nextDelay= UnityEngine.Random.Range(15f, 40f);
            yield return new WaitForSeconds(nextDelay);
            if(!TryVisible){
                // With five animations and three started, min(2, 3) = 2 and subtracting
                // Random.Range(0, 2) leaves 1 or 2 swaps; a result of 0 skips the loop.
                int minCorrectAnim = Mathf.Min(CountAnim - StartAnim, StartAnim);
                minCorrectAnim -= UnityEngine.Random.Range(0, minCorrectAnim);
    
                bool correct = false;
                // Integer Random.Range excludes its maximum, so the scan starts between 0 and
                // CountAnim - 2.
                int StartIndex = UnityEngine.Random.Range(0, CountAnim - 1);
                int i = StartIndex;
                while (i < CountAnim && minCorrectAnim > 0)
                {
                    // Alternates starting a stopped animation and stopping a playing one, counting
                    // only the stop, so each completed swap keeps the number playing unchanged.
                    if (!correct && !myAnimation[i].isPlaying) { myAnimation[i].Play(); correct = true;}
                    else if (correct && myAnimation[i].isPlaying) { myAnimation[i].Stop(); correct = false; minCorrectAnim--;}
                    i++;
                }
    }
    }
    }

    public override void InitStartSettings(int val)
    {
        CorrectPosWorld(val);

        if (_MatrixCell.FillBlockMatrixCorrect(true, pIndex, pWidth, pHeight))
            StaticMethods.HouseUpDown(true, pIndex, pWidth, pHeight);
    }

    public override string RetSaveInfo()
    {
        return pIndex.ToString();
    }

    public override void ClickCurrentIcon()
    {
        // The else branch runs when no free worker is found or hand mode is on.
        if (StaticMethods.GetFreeMan() && !ControlTouch.ModeHand)
        {
            ScrMan manScr = StaticMethods.GetFreeman(endPos);
            if (manScr != null)
            {
                ControlWindow.StartingShowCommandMans(manScr);
            }
        }
        else
            MessageControl.Show(0);
    }

    void HiddenIconCorrect(bool flagIcon)
    {
        Ut.ActivepSriteIcon(ref iconMy, flagIcon);
    }
}
