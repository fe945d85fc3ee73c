/*
 * Handles a decoration that is removed by clicks, or through a linked IconOnResources, with quest
 * hooks for the "Crash" and "therapyShaman" tasks. InitStart registers the collider with the quest
 * and then either enables it or restores the remaining clicks. touchClick spends clicks and
 * reports to EditorJobs, and GetResourcesFinish frees the cells and destroys the object, only
 * once.
 */
using UnityEngine;

public class myDecor : Fabric
{
    private bool GetObject = false;

    [SerializeField]
    private Renderer iconFace;
    [SerializeField]
    private IconOnResources myIconLink;

    public bool GetUpEffects = false;
    [SerializeField]
    private string nameObjectTask = string.Empty;
    [SerializeField]
    private IdentifierQuest myIdQuest = IdentifierQuest.None;
    public int countClick = 1;
    private Vector3 instBonus = Vector3.zero;
    public msTrack FinishPlaySound = msTrack.None;

    public void stateIconFace(bool state)
    {
        if (iconFace != null) iconFace.enabled = state;
        // Hiding also disables the collider; showing leaves the collider as it is.
        if (!state)
            collider.enabled = state;
    }

    void Start()
    {
        InitStart();
    }

    public override void InitStartSettings(int val)
    {
        base.InitStartSettings(val);
        StaticMethods.HouseUpDown(true, pIndex, pWidth, pHeight);
    }

    public override string RetSaveInfo()
    {
        return pIndex.ToString();
    }

    public override void InitStart()
    {
        DestroyMyPlace();

        if (myIdQuest != IdentifierQuest.None)
        {
            Collider myCol = collider;
            EditorJobs.AddToControlEnable(myIdQuest, myCol);
            // "Crash" becomes clickable once its quest has started; "therapyShaman" becomes
            // clickable once its quest is in progress, and takes its remaining clicks from the
            // quest balance.
            if (nameObjectTask.Equals("Crash") && EditorJobs.idStartingQuest(myIdQuest))
            {
                myCol.enabled = true;
            }
            else if (nameObjectTask.Equals("therapyShaman") && EditorJobs.idProcessing(myIdQuest))
            {
                stateIconFace(true);
                myCol.enabled = true;
                countClick = EditorJobs.idBalanceCondition(myIdQuest, 1);
            }
        }
    }

    public void GetResourcesFinish()
    {

        // GetObject keeps a second call from freeing the cells and reporting the quest again.
        if (!GetObject)
        {
            GetObject = true;
            if (FinishPlaySound != msTrack.None)
                SoundManager.PlayGUI = FinishPlaySound;

            _MatrixCell.FillBlockMatrix(false, pIndex, pWidth, pHeight);
            StaticMethods.HouseUpDown(false, pIndex, pWidth, pHeight);

            if (myIdQuest != IdentifierQuest.None)
            {
                EditorJobs.use.CorrectInstantiateObject(nameObjectTask, EditorJobs.typeCondition.CounterObject, 1);
            }
            if (GetUpEffects)
            {
                AwardsClickControl.use.InstantEffect(14,3f,centrRenderBonus);
            }
            Destroy(gameObject, 0.05f);
        }
    }

    public override void touchClick()
    {
        // A linked icon takes every click; otherwise clicks count down, and once the count reaches
        // zero they do nothing.
        if (myIconLink)
            myIconLink.OnClickIcon(this);
        else if (countClick > 0)
        {
            bool startEffect = true;
            if (nameObjectTask.Equals("therapyShaman"))
            {
                // Each shaman click uses one Medical unit and reports a PerformAction instead of a
                // counter; without Medical, only a message is shown and nothing is spent.
                if (Player.GetCount(GameResources.Medical) > 0)
                {
                    --countClick;
                    // The bonus position is taken from the face icon on first use and reused after
                    // that.
                    if (instBonus == Vector3.zero) instBonus = iconFace.transform.position;
                    AwardsClickControl.use.GetShortBonus(-1, instBonus, GameResources.Medical);
                    EditorJobs.use.CorrectInstantiateObject(nameObjectTask, EditorJobs.typeCondition.PerformAction, 1);
                    startEffect = false;
                }
                else
                {
                    MessageControl.Show(LangXML.Label(359),3f);
                    startEffect = false;
                }
            }
            else
                --countClick;

            // At zero, both the face icon and the collider turn off.
            if (countClick == 0)
            {
                stateIconFace(false);
            }
            if (startEffect)
            {
                EditorJobs.use.CorrectInstantiateObject(nameObjectTask, EditorJobs.typeCondition.CounterObject, 1);
            }
        }

    }
}
