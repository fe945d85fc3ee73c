/*
 * Runs the panel that gives work orders to a man. StartEnableMan stores the selected man and opens
 * panel 1. Each button calls GetWorkingMan, which sets the man's food need from the chosen
 * myTargetTask and sends him to the forest with its ManStatus. After each order the panel moves on
 * to another free man, or closes when none is found.
 */
using UnityEngine;

public class CommandMan : MonoBehaviour
{
    public static CommandMan use=null;

    [SerializeField]
    myTargetTask[] ManCommand;       //Команды

    [SerializeField]
    [HideInInspector]
    UILabel[] labelButtons;


    ScrMan myManWind;

    bool isLocalize = false;

    void Localize()
    {

        // Expects seven labels, one per command button, filled once on the first enable.
        labelButtons[0].text = LangXML.Label(449);
        labelButtons[1].text = LangXML.Label(450);
        labelButtons[2].text = LangXML.Label(451);
        labelButtons[3].text = LangXML.Label(452);
        labelButtons[4].text = LangXML.Label(453);
        labelButtons[5].text = LangXML.Label(454);
        labelButtons[6].text = LangXML.Label(455);

    }

    void OnEnable()
    {
        if (!isLocalize)
        {
            isLocalize = true;
            Localize();
        }
    }

    [System.Serializable]
    private class myTargetTask
    {
        [SerializeField]
        string nameCommand;         //Имя команды
        public ManStatus typeMan;
        public int CostFood = -5;             //Необходимое кол-во ресурсов для выбранного действия
    }
    /// <summary>
    /// Метод для иниц. объекта
    /// </summary>
    public void StartInit()
    {
        if (use)
        {
            Debug.Log("НЕ может быть несколько ссылок на ActionPanelHouse");
        }
        use = this;
    }

    public bool Show = false;

    /// <summary>
    /// Метод для включения панели для человека
    /// </summary>
    public void StartEnableMan(ScrMan myMan)
    {
        if (!Show && myMan)
        {
            this.Show = true;
            this.myManWind = myMan;
             ControlWindow.ActivatedPanel(1);
        }
    }

    void OnDisable()
    {
        this.Show = false;
        myManWind = null;
    }

    bool FindFreeMan
    {
        get
        {
            // As a side effect, a man found here replaces myManWind, so the next order goes to
            // him.
            ScrMan myMan = StaticMethods.GetFreeman(myWood.endPos);
            if (myMan != null)
            {
                myManWind = myMan;
                return true;
            }
            return false;
        }
    }

    public void GetWorkingMan(int index)
    {
        // Indexes above 6 are ignored, which fits the seven commands.
        if (index <= 6 && myManWind)
        {
            // Unless the selected man is under automatic control, a free man is looked up and
            // takes his place. If none is found, the panel closes without giving an order.
            if (!myManWind.bAutoControl && !FindFreeMan)
            {
                ControlWindow.DisablePanel(1);
                return;
            }
            myManWind.SetCountNeedFood = ManCommand[index].CostFood;
            myManWind.GoToForest(ManCommand[index].typeMan);
            MessageControl.Show(7);
            SoundManager.PlayGUI = msTrack.clickGoWood;
            // Looks for the next free man to keep the panel open for him.
            if (!FindFreeMan)
            {
                ControlWindow.DisablePanel(1);
            }
        }
    }
}
