/*
 * Keeps pointing the player at a quest with a blinking child arrow until the quest is accepted.
 * The coroutine leaves the arrow as it is for intervalTimeShow seconds and then hides it. It then
 * checks the quest every delayPause seconds for about pauseShow seconds and shows the arrow again
 * if the quest is still not accepted. Once acceptance is seen, it destroys the arrow object and
 * this component.
 */
using UnityEngine;
using System.Collections;

public class ArrowQuestControl : MonoBehaviour{

    [SerializeField]
    private ArrowMoved controlArrow = null;

    public float pauseShow = 15, intervalTimeShow = 7;
    private int numberQuestControl = -1;
    private bool _process = true;
    private float delayPause = 3;

    void Start()
    {
        StartCoroutine(controlShowArrow());
    }

    IEnumerator controlShowArrow()
    {
        // With the defaults, 15 / 3 gives 5 checks, so the arrow stays hidden for about 15
        // seconds.
        int countControlInterval =  Mathf.CeilToInt(pauseShow / delayPause);
        while(_process)
        {
            yield return new WaitForSeconds(intervalTimeShow);
            ShowArrow = false;
            _process = !EditorJobs.AcceptingQuest(this.currentQuest);
            for (int _i = 0; _i < countControlInterval && _process; ++_i)
            {
                yield return new WaitForSeconds(delayPause);
                _process = !EditorJobs.AcceptingQuest(this.currentQuest);
            }

            if(_process)
            {
                ShowArrow = true;
            }

            yield return null;
        }

        DeleteArrow = true;
        DestroyImmediate(this);
        yield break;
    }

    bool DeleteArrow
    {
        set
        {
            if(value && controlArrow != null)
            {
                Destroy(controlArrow.gameObject);
            }
        }
    }

    bool ShowArrow
    {
        set
        {
            if (controlArrow == null)
            {
                // Relies on the arrow child being named "Arrow".
                Transform childArrow = transform.FindChild("Arrow");
                if (childArrow != null)
                {
                    controlArrow = childArrow.GetComponent<ArrowMoved>();
                }
            }
            if (controlArrow != null)
            {
                controlArrow.StateArrow = value;
            }
        }
    }

    int currentQuest   
    {
        get
        {
            // The quest number is parsed from the object name after its first three characters.
            // Values outside 0–999 leave -1, so the name is parsed again on the next read. A name
            // shorter than three characters makes Substring throw.
            if (this.numberQuestControl < 0)
            {
                string objectName = this.name;
                string numberText = objectName.Substring(3, objectName.Length - 3);
                int number = myTools.IntParse(numberText);
                this.numberQuestControl = (number > -1 && number< 1000) ? number : -1;
            }
            return this.numberQuestControl;
        }
    }
}
