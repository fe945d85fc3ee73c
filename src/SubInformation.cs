/*
 * A singleton hover panel that shows an action's title, cost icons and award icons beside the
 * mouse pointer. StartInit must run first: it publishes the instance in the static use field and
 * caches the transform that CorrectPosition moves. StartEnablePanel fills the panel only while the
 * static Show flag is false, so the panel keeps its first contents until DisablePanel clears the
 * flag. CorrectPosition is meant to be called repeatedly and repositions only when the mouse has
 * moved.
 */
using System;
using UnityEngine;

public class SubInformation : MonoBehaviour
{
    [HideInInspector]
    [SerializeField]
    private mySubInformPanel PanelInfo;
    public static SubInformation use;
    [SerializeField]
    private GameObject _Panel;
    private Vector3 CurrentPos, LastPos, screenPoint, toBufPos;
    public static bool Show = false;
    private Transform myTrans;



    public void StartInit()
    {
        // A second call logs an error but still replaces the stored instance with this one.
        if (use)
            Debug.LogError("There can be multiple references to InformationActionPanel");
        use = this;
        myTrans = transform;
    }

    public void StartEnablePanel(InitializeSubInformation myInputAction)
    {
        // A request is ignored if the panel is already showing or the input is not marked Correct.
        if (!Show && myInputAction.Correct)
        {
            Show = true;
            PanelInfo.StartEnable(myInputAction);
        }
    }

    public void DisablePanel()
    {
        _Panel.SetActiveRecursively(false);
        Show = false;
    }

    public void CorrectPosition()
    {
        CurrentPos = Input.mousePosition;
        // Comparing with the last position skips the camera conversion on frames where the mouse
        // is still.
        if (CurrentPos != LastPos)
        {
            LastPos = CurrentPos;
            toBufPos = CurrentPos;
            // The point is raised 35 pixels in screen space, so a mouse at (100, 200) is passed on
            // as (100, 235).
            toBufPos.y += 35f;
            screenPoint = msCamera.WorldPoint(toBufPos);
            myTrans.position = screenPoint;
        }
    }

    [Serializable]
    private class mySubInformPanel
    {
        [SerializeField]
        private UILabel TitleProcess;
        [SerializeField]
        private StructShowInfoProduct[] Costs, Awards;
        [HideInInspector]
        [SerializeField]
        private GameObject AwardsPanel, MainPanel;


        public string SetTitle
        {
            set
            {
                // A null or empty title falls back to a fixed default label.
                TitleProcess.text = !string.IsNullOrEmpty(value) ? value : "Действие ";
            }
        }

        public void StartEnable(InitializeSubInformation myActionInit)
        {
            SetTitle = myActionInit.strName;
            if (myActionInit.CostsInfo != null)
            {
                // The slot arrays must hold at least as many entries as the incoming info, since
                // index i is used directly.
                int lenIcons = myActionInit.CostsInfo.Length;
                for (int i = 0; i < lenIcons; i++)
                {//Иконки стоимости
                    Costs[i].iconProduct.spriteName = myActionInit.CostsInfo[i].nameIcon;
                    Costs[i].countProduct = myActionInit.CostsInfo[i].count;
                }
                // The panel is activated recursively before the surplus slots are hidden, because
                // that activation also turns every child slot back on. With 2 costs and 4 slots,
                // slots 2 and 3 end up hidden.
                MainPanel.SetActiveRecursively(true);
                for (int j = lenIcons; j < Costs.Length; j++)
                    Costs[j].linkParent.SetActiveRecursively(false);
            }
            if (myActionInit.AwardsInfo != null)
            {
                int lenIcons = myActionInit.AwardsInfo.Length;
                for (int i = 0; i < lenIcons; i++)
                {//Иконки награды
                    Awards[i].iconProduct.spriteName = myActionInit.AwardsInfo[i].nameIcon;
                    Awards[i].countProduct = myActionInit.AwardsInfo[i].count;
                }
                AwardsPanel.SetActiveRecursively(true);
                for (int j = lenIcons; j < Awards.Length; j++)
                    Awards[j].linkParent.SetActiveRecursively(false);
            }
        }
    }

    [Serializable]
    public class StructShowInfoProduct
    {
        public UISprite iconProduct;
        public UILabel texProduct;
        public GameObject linkParent;
        private int _countProduct;
        public int countProduct
        {
            set
            {
                // A negative count is ignored, so both the stored value and the label keep their
                // previous contents.
                if (value > -1)
                {
                    _countProduct = value;
                    texProduct.text = _countProduct.ToString();
                }
            }
            get
            {
                return _countProduct;
            }
        }
    }
}
