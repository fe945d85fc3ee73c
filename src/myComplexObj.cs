/*
 * Runs a building that passes through quest steps, each step with its own mesh and action panel.
 * InitStart asks EditorJobs which step conditions are finished, shows the mesh of the last
 * finished step and hands the next step's action to curAction; clicks open that action's window.
 * When ActionEnded is set after the action finishes, the completed step is recorded in EditorJobs
 * and UpdateStep moves on. RetSaveInfo writes the progress of a running manual action, and
 * InitStartSubInfo reads it back and sends the workers out again through a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public class myComplexObj : Fabric
{
    [Serializable]
    class complexSettings
    {
        [SerializeField]
        private string nameStep = string.Empty;
        public IdentifierQuest myInfoTask = IdentifierQuest.None;
        public string QuestNameFinish = string.Empty;
        public InitializeActionPanel myInitAction;
        public int IdQuest = 0; // ID работ по заданию квеста
        public int controlCondition = 0; // Состояние работы по заданию квеста для проверки выполнения данной работы
        public Mesh changeMesh;										// скин объекта


        public bool StateCorrect
        {
            // True only when every field is filled: a mesh, a task and an action, a finish name
            // and a step name, an IdQuest of 1 or more and a condition that is not below zero.
            get
            {
                if (!changeMesh || myInfoTask.Equals(IdentifierQuest.None) || myInitAction == null || string.IsNullOrEmpty(QuestNameFinish) || controlCondition < 0 || IdQuest < 1 || string.IsNullOrEmpty(nameStep))
                    return false;
                return true;
            }
        }
    }

    private InitializeActionPanel curAction;
    [SerializeField]
    private complexSettings[] mySettingsObject;
    [SerializeField]
    private int currentStep = 0;
    private int countStep;
    [SerializeField, HideInInspector]
    private MeshFilter myFilter;
    [SerializeField, HideInInspector]
    private Collider myCol;



    public override void InitStartSettings(int val)
    {
        base.InitStartSettings(val);
        InitStart();
        StaticMethods.HouseUpDown(true, pIndex, pWidth, pHeight);
    }

    // an object that the location holds starts with it; a made one already started in InitStartSettings
    void Start()
    {
        if (curAction == null) InitStart();
    }

    public override void InitStart()
    {
        DestroyMyPlace();
        countStep = mySettingsObject.Length;
        // currentStep becomes the index of the last finished step, or -1 when no step is finished.
        currentStep = GetStepState;
        UpdateStep = currentStep;
        // The collider is registered with EditorJobs for every later step, and it is enabled if
        // one of those steps is already being processed.
        for (int i = currentStep + 1; i < countStep; ++i)
        {
            EditorJobs.AddToControlEnable(mySettingsObject[i].IdQuest, myCol);
            if (EditorJobs.idProcessing(mySettingsObject[i].IdQuest)) myCol.enabled = true;
        }
    }

    private int GetStepState
    {
        get
        {
            int retStep = -1;
            for (int i = 0; i < countStep; ++i)
            {
                // This counts finished steps rather than finding their positions: with three steps
                // where the first two are done, the result is 1.
                if (EditorJobs.idFinishCondition(mySettingsObject[i].IdQuest, mySettingsObject[i].controlCondition)) ++retStep;
            }
            return retStep;
        }
    }

    private int UpdateStep
    {
        set
        {
            countStep = mySettingsObject.Length;

            // Example with three steps: a value of 2 shows step 2's mesh and, because no step
            // follows, marks the last action finished; a value of -1 keeps the current mesh and
            // selects step 0's action.
            if (value > countStep - 1)
            {
                value = countStep - 1;
                currentStep = value;
            }
            if (value > -1)
                myFilter.mesh = mySettingsObject[value].changeMesh;

            ++value;

            if (value < countStep)
            {
                curAction = mySettingsObject[value].myInitAction;
                curAction.InitActionType = this;
            }
            else
            {
                curAction = mySettingsObject[countStep - 1].myInitAction;
                curAction.GetFinish = true;
            }
        }
    }

    public override void touchClick()
    {
        if (curAction == null) return;
        if (!curAction.GetFinish)
            ControlWindow.StartingShowAction(curAction);
    }

    private void InitStartSubInfo(InfoLine lineInfo)
    {
        // info[1] holds the remaining time and info[2] the worker count; when no time was saved,
        // the action counts as finished.
        InitStartSettings(lineInfo.indexToPos.Value);
        if (curAction == null) return;
        if (lineInfo.info[1].HasValue)
        {
            int timeContinue = lineInfo.info[1].Value;
            int countArbeitMan = lineInfo.info[2].Value;
            if (countArbeitMan > 1)
            {
                // Example: 40 with 3 workers gives 120, which is cut down to TimeForAction when
                // that is smaller.
                timeContinue *= countArbeitMan;
                if (timeContinue > curAction.TimeForAction)
                    timeContinue = (int)curAction.TimeForAction;
            }
            curAction.ContinueActionBuild = timeContinue;
            StartCoroutine(deferredAction(0.15f, countArbeitMan));
        }
        else
            curAction.GetFinish = true;
    }

    private IEnumerator deferredAction(float time, int countArbeitMan)
    {
        int count = 0;
        yield return new WaitForSeconds(time);
        for (int i = 0; i < countArbeitMan; ++i)
        {
            ScrMan curMan = ControlLevel.GetMan;
            // Each worker is retried up to 10 times, 0.5 s apart, which allows up to 5 s of
            // waiting per worker.
            while (curMan == null && count < 10)
            {
                yield return new WaitForSeconds(0.5f);
                curMan = ControlLevel.GetMan;
                ++count;
            }
            if (i == 0) curAction.GetStateWaiting = true;
            StaticMethods.initStartAction(curAction, ManStatus.Build, curMan);
            count = 0;
            if (countArbeitMan > 1) yield return new WaitForSeconds(time);
        }
        // The workers are added to InputAction in one step, after all of them have been sent.
        curAction.InputAction += countArbeitMan;
    }

    public override string RetSaveInfo()
    {
        string retStr = pIndex.ToString();
        string retS = ControlLevel.tW;
        string retManStr = "---";
        bool startActionMan = false;
        // Extra data is saved only for a manual action that is still in progress; otherwise the
        // index alone is saved.
        if (curAction != null && curAction.GetModeHand && !curAction.GetFinish)
        {
            retS = Mathf.CeilToInt(curAction.GetBalance).ToString() + ControlLevel.tW + curAction.CountMan;
            startActionMan = true;
        }

        if (startActionMan)
        {
            // Example: index 57, a balance of 12.3 and two men give "57", lW, "13", tW, "2" and
            // "---" joined together.
            return retStr + ControlLevel.lW + retS + retManStr;
        }
        return retStr;
    }

    public override bool ActionEnded
    {
        set
        {
            if (value && curAction.GetFinish)
            {
                // currentStep moves from the last finished step to the one just completed; that
                // step's condition is recorded before the mesh and action switch.
                ++currentStep;
                EditorJobs.idFixFinishCondition(mySettingsObject[currentStep].IdQuest, mySettingsObject[currentStep].controlCondition);
                myCol.enabled = false;
                UpdateStep = currentStep;
            }
        }
    }
    /// <summary>
    /// Copies each step's task enum value into its IdQuest, which StateCorrect requires to be at
    /// least 1 and which the EditorJobs calls use.
    /// </summary>
    [ContextMenu("Обновить номера ID квестов")]
    private void UpdateIdQuest()
    {
        countStep = mySettingsObject.Length;
        for (int i = 0; i < countStep; ++i)
        {
            mySettingsObject[i].IdQuest = (int)mySettingsObject[i].myInfoTask;
        }
    }
}
