/*
 * Runs a container of Count boxes that the player buys one at a time for Sell units of whichever
 * of money, food or water they hold most. Each purchase plays an effect for TimeRestore seconds,
 * marks a box and re-enables clicks. When the last box goes, a copter is spawned and flown to the
 * container, the container model is swapped for the copter's own, the copter flies off and the
 * object is destroyed. The remaining count is kept in PlayerPrefs between sessions.
 */
using System.Collections;
using UnityEngine;

public class myContainer : Fabric
{
    private string IdQuest = "BoxUseAL";

    public int Count = 10, Sell = 300, TimeRestore = 15;

    private int curCount;
    private bool fromSave = true, processRestore;

    public bool work = true;

    private GameResources myResControl = GameResources.None;

    [HideInInspector, SerializeField]
    private pSprite myIcon;
    [SerializeField, HideInInspector]
    private Collider myCol, ColIcon;
    [SerializeField, HideInInspector]
    private Renderer myRend;
    [HideInInspector, SerializeField]
    private ParticleSystem myEffect;
    [HideInInspector, SerializeField]
    private Transform copter, myTransIcon;
    [HideInInspector, SerializeField]
    private Renderer[] boxLink;
    [HideInInspector, SerializeField]
    private Material changeMat, boxMat;

    private Vector3 scaleIcon = Vector3.zero;

    private readonly Vector3 fixEndedCopterPos = new Vector3(960f, 10f, 716f);

    #region init From Load
    public void InitStartInstant(int val)
    {
        // A fresh placement starts full and ignores the saved count.
        curCount = Count;
        fromSave = false;
        InitStartSettings(val);
    }
    public override void InitStartSettings(int val)
    {
        base.InitStartSettings(val);
        if (work)
        {
            // The icon's scale is captured here so that InitTypeSettings can restore it each time
            // it runs.
            scaleIcon = myTransIcon.localScale;
            InitTypeSettings();
            if (fromSave)
                curCount = PreviewLabs.PlayerPrefs.GetInt(SaveLoad.InfoContainer, Count);
            // Example: with Count 10 and 7 left, boxes 9, 8 and 7 get boxMat.
            for (int i = 0; i < Count - curCount; ++i)
                boxLink[Count - i - 1].material = boxMat;
        }
        StaticMethods.HouseUpDown(true, pIndex, pWidth, pHeight);
    }

    private void InitTypeSettings()
    {
        int maxIndex = indexMax(Player.Money, Player.Food, Player.Water);
        myResControl = maxIndex == 0 ? GameResources.Money : maxIndex == 1 ? GameResources.Food : GameResources.Water;
        myIcon.spriteName = myResControl.ToString();
        myTransIcon.localScale = scaleIcon;
    }

    private int indexMax(params int[] curvalue)
    {
        // Returns the index of the first strictly largest value; ties keep the earlier index, and
        // when every value is zero or below the result is 0, which means money. Example: money 50,
        // food 80 and water 80 give 1, food.
        int currentMax = 0 , retMaxIndex = 0;
        int length = curvalue.Length;
        for (int i = 0; i < length; ++i)
        {
            if (curvalue[i] > currentMax)
            {
                currentMax = curvalue[i];
                retMaxIndex = i;
            }
        }
        return retMaxIndex;
    }

    public override string RetSaveInfo()
    {
        if (work)
        {
            // Only a container with boxes left stores its count and returns its index; an emptied
            // one reports its quest action, drops the saved count and returns an empty string.
            if (curCount > 0)
            {
                // The count is stored under one fixed key, not one key per index.
                PreviewLabs.PlayerPrefs.SetInt(SaveLoad.InfoContainer, curCount);
                return pIndex.ToString();
            }
            else
            {
                EditorJobs.use.CorrectInstantiateObject(IdQuest, EditorJobs.typeCondition.PerformAction, 1);
                PreviewLabs.PlayerPrefs.DeleteKey(SaveLoad.InfoContainer);
            }
        }
        return string.Empty;
        
    }

    #endregion

    public override void ClickCurrentIcon()
    {
        touchClick();
    }

    private bool stateActive
    {
        set
        {
            myIcon.enabled = value;
            if (value)
                myIcon.UpdateUVs(true);
            ColIcon.enabled = value;
            myCol.enabled = value;
        }
    }

    private bool stateProgressBar
    {
        set
        {
            int length = boxLink.Length;
            for (int i = 0; i < length; ++i)
                boxLink[i].enabled = value;
        }
    }

    private IEnumerator clickControl()
    {
        if (curCount > 0)
        {
            stateActive = false;
            // The negative amount charges Sell; curCount drops before the waits, so with 10 boxes
            // the box marked later is boxLink[9].
            AwardsClickControl.use.GetShortBonus(-Sell, centrCreateBonus, myResControl);
            --curCount;
            myEffect.enableEmission = true;
            yield return new WaitForSeconds(TimeRestore);
            myEffect.enableEmission = false;
            yield return new WaitForSeconds(2);
            boxLink[curCount].material = boxMat;

            if (curCount == 0)
            {
                myRend.material = changeMat;
                stateProgressBar = false;

                Transform instCopter = Instantiate(copter) as Transform;
                yield return StartCoroutine(MovedObject.use.Translation(instCopter, centrRenderBonus, 7f, MoveType.Time));
                yield return new WaitForSeconds(3);

                // The container model is removed after the copter has arrived, and the copter's
                // "Container" child and its direct children are shown in its place.
                Destroy(myRend.gameObject);
                Transform findRend = instCopter.FindChild("Container");
                if (findRend)
                {
                    findRend.renderer.enabled = true;
                    foreach (Transform tr in findRend)
                        tr.renderer.enabled = true;
                }

                EditorJobs.use.CorrectInstantiateObject(IdQuest, EditorJobs.typeCondition.PerformAction, 1);
                _MatrixCell.FillBlockMatrix(false, pIndex, pWidth, pHeight);

                yield return StartCoroutine(MovedObject.use.Translation(instCopter, fixEndedCopterPos, 8f, MoveType.Time));
                Destroy(instCopter.gameObject);
                Destroy(gameObject);
            }
            else
            {
                // The payment resource is chosen again, because the purchase changed the player's
                // amounts.
                InitTypeSettings();
                stateActive = true;
                processRestore = false;
            }
        }
    }

    public override void touchClick()
    {
        if (!processRestore && work)
        {
            if (Player.GetCount(myResControl) >= Sell) // Payment method
            {
                // processRestore blocks new purchases until the coroutine finishes; after the last
                // box it is never cleared, because the object is destroyed.
                processRestore = true;
                StartCoroutine(clickControl());
            }
            else MessageControl.Show(LangXML.Label(358), 2f);
        }
    }
}
