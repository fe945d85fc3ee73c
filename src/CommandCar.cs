/*
 * Drives the car order panel. Each myComCar cell offers a delivery of one resource for a cost that
 * the player can multiply with a slider. When a car opens the panel through StartEnableCar, costs
 * are adjusted for the current vehicle mesh from the base costs in startCostProducts. Sliders are
 * reset if the player name changed, and every cell refreshes its price and affordability.
 * GetWorkingCar then sends the stored car once per opening, with as many orders as the player can
 * pay for. Cell 0 holds a quest delivery with a limited counter, set and removed through
 * AddQuestResources and DeleteQuestResources.
 */
using UnityEngine;

public class CommandCar : MonoBehaviour
{

    [SerializeField]
    private myComCar[] CarCommand;       //Команды
    [SerializeField]
    [HideInInspector]
    private UILabel TitleEnded;         //Заглавная
    [HideInInspector]
    [SerializeField]
    private UILabel TitleStart;         // Пустая туда ставим начать

    public static CommandCar use;

    private bool resetCostProducts = false;


    /// <summary>
    /// Base cost per cell. ChangeCurrentCostProducts reads one entry for each CarCommand, so this
    /// array must be at least as long as CarCommand; ChangeSetCostProducts makes it so.
    /// </summary>
    [SerializeField]
    private int[] startCostProducts = new int[5];

    /// <summary>
    /// Run from the Inspector context menu to save each cell's current cost as its base.
    /// </summary>
    [ContextMenu("Фиксация стартовой стоимости объектов")]
    void ChangeSetCostProducts()
    {
        this.startCostProducts = new int[this.CarCommand.Length];
        for (int i = 0; i < startCostProducts.Length; i++)
        {
            this.startCostProducts[i] = CarCommand[i].GetCost;
        }
    }
    private void _UpdateSellSlider(int index)
    {
        CarCommand[index].UpdateSellInfo();
    }

    public static int UpdateSellSlider
    {
        set
        {
            // Values outside 0–7 are ignored.
            if (value >-1 && value <8)
            {
                use._UpdateSellSlider(value);
            }
        }
    }

    private void ChangeCurrentCostProducts(int val)
    {
        for (int i = 0, count = CarCommand.Length; i < count; i++)
        {
            // GetCost ignores negative values, so a discount larger than the base keeps the cell's
            // previous cost: a base of 5 with -10 gives -5, and the cost stays unchanged.
            this.CarCommand[i].GetCost= this.startCostProducts[i] + val;
        }
    }
 
    private void curVehicleCorrect()
    {
        // Mesh 1 lowers every base cost by 10 and mesh 3 lowers it by 5. Mesh 2 lowers only cell 2
        // by 200 and leaves the other cells' costs as they were.
        switch (Init.currentMeshCar)
        {
            case 1:
                ChangeCurrentCostProducts(-10);
                resetCostProducts = true;
            break;
            case 3:
                ChangeCurrentCostProducts(-5);
                resetCostProducts = true;
            break;
            case 2:
                this.CarCommand[2].GetCost = startCostProducts[2] - 200;
                resetCostProducts = true;
                break;
            default:
            // Base costs are restored only when an earlier call changed them.
            if (resetCostProducts)
            {
                resetCostProducts = false;
            ChangeCurrentCostProducts(0);
            }
            break;
        }

        // When the player name differs from the one stored, slider choices left from before are
        // cleared.
        if (Player.Name != this.curPlayerName)
        {
            curPlayerName = Player.Name;
            for (int i = 0; i < CarCommand.Length; ++i)
            {
                CarCommand[i].ResetSliderInfo();
            }
        }
    }

    public static Vector3 LocalGUIPosition(int indexCell)
    {
        // Out-of-range indexes, null cells and hidden cells all give Vector3.zero.
        return (indexCell > -1 && indexCell < use.CarCommand.Length && use.CarCommand[indexCell] != null && use.CarCommand[indexCell].ShowCell) ? use.CarCommand[indexCell].GetLocalPos : Vector3.zero;
    }

    [System.Serializable]
    public class myComCar
    {
        [SerializeField]
        private string nameCommand;         //Имя команды
        public int indexAr;

        /// <summary>
        /// Hidden cells skip the refresh in StartEnable and have their controls deactivated.
        /// </summary>
        [HideInInspector]
        public bool ShowCell; //Bool - переменная для скрытия части ячеек.
        /// <summary>
        /// Set by UpdateState; GetWorkingCar refuses to dispatch from a cell where this is false.
        /// </summary>
        [HideInInspector]
        public bool StateGood;
        [SerializeField]
        private int Cost = 0;              // Цена ячейки
        private bool isLocalize = false;
        [SerializeField]
        private int DeliveryCount = 0;          // Кол-во доставки материальных ресурсов
        [HideInInspector]
        [SerializeField]
        private UILabel countBuy;           // Цена, на которую текущую кнопку
        [HideInInspector]
        [SerializeField]
        private UILabel TextButton;         // Текстовая метка в кнопке
        [HideInInspector]
        [SerializeField]
        private UILabel infoSellSlider;     // Описание работы Слайдера
        public int indexXML;                // Индекс в XML для подгрузки локализации
        /// <summary>
        /// Remaining orders; GetWorkingCar lowers it for cell 0 and removes the quest cell when it
        /// reaches 0.
        /// </summary>
        [SerializeField]
        private int _Counter = -1;          // Счетчик ячейки
        private float lastVal = 0f;

        public GameResources TypeCostResources = GameResources.Money;   //Тип ресурсов, котроый затрачивается на дейстие
        /// <summary>
        /// Resource index passed to the car; filled from myTypeResoutces in StartEnable.
        /// </summary>
        private int in_Res = -1;
        [SerializeField]
        private GameResources myTypeResoutces = GameResources.None;       // В какой ресурс вкладывается интересы дейстивя
        [HideInInspector]
        public int ValueSlider = 1;                                       // Число, на которое показал слайдер

        [HideInInspector]
        [SerializeField]
        UISlider sellSlider = null;
        [SerializeField]
        [HideInInspector]
        GameObject linkParent = null;
        [HideInInspector]
        [SerializeField]
        GameObject sliderSell = null;
        [HideInInspector]
        [SerializeField]
        UISprite BackFonButton;
        [HideInInspector]
        [SerializeField]
        UISprite IconFace;

        public void SetQuestResources(GameResources myRes, int CountDelievery, string nameRes, int BuyCell, int _Count)
        {
            // None only hides the cell and leaves its previous data in place.
            if (myRes == GameResources.None)
            {
                this.ShowCell = false;
                return;
            }
            this.myTypeResoutces = myRes;
            this._Counter = _Count;
            this.DeliveryCount = CountDelievery;
            this.GetCost = BuyCell;
            IconFace.spriteName = myRes.ToString();
            TextButton.text = nameRes;
            ShowCell = true;
        }


        public void ShowStruct(bool flag)
        {
            linkParent.SetActiveRecursively(flag);
            sliderSell.SetActiveRecursively(flag);
        }
       

        public int GetTypeRes
        {
            get
            {
                return in_Res;
            }
        }

        public int GetCountTypeRes
        {
            get
            {
                return DeliveryCount;
            }
        }

        public void UpdateState()
        {
            // The total price is cost times slider count, for example 40 × 3 = 120. The cell is
            // affordable only if the player holds at least 120 of TypeCostResources; otherwise it
            // is dimmed to 0.6 alpha and shows a red price.
            int count = Cost*ValueSlider;
            StateGood = (Player.GetCount(TypeCostResources) >= count);
            countBuy.text = count.ToString(); //Выводим информацию о стоимости
            BackFonButton.alpha = StateGood ? 1.0f : 0.6f;
            countBuy.color = !StateGood ? Color.red : Color.white;

        }
      
        public void StartEnable()
        {
            if (ShowCell)
            {
                // Cells with indexAr 0 read myTypeResoutces again on every opening, since
                // SetQuestResources can change it; other cells read it only once.
                if (in_Res < 0 || this.indexAr == 0)
                {
                    in_Res = (int)myTypeResoutces;
                }
                // Localized text replaces the label once; a cell with indexXML 0 keeps the text
                // set elsewhere, such as the quest name.
                if (!isLocalize && indexXML > 0)
                {
                    isLocalize = true;
                    TextButton.text = LangXML.Label(indexXML);
                }
                this.UpdateState();
            }
            else
            {
                this.ShowStruct(false);
            }
        }

        public int GetCount
        {
            get
            {
                return this._Counter;
            }
            set
            {
                // Negative values are ignored, and the new value is shown in the same countBuy
                // label used for the price.
                if (value > -1)
                {
                    this._Counter = value;
                    this.countBuy.text = value.ToString();
                }
            }
        }

        public int GetCost
        {
            get
            {
                return this.Cost;
            }
            set
            {
                if (value > -1)
                {
                    this.Cost = value;
                    this.countBuy.text = value.ToString();
                }
            }
        }

        public Vector3 GetLocalPos
        {
            get
            {
                return this.linkParent.transform.localPosition;
            }
        }

        public void ResetSliderInfo()
        {
           // Resets only when the slider was moved above its first step.
           if(this.ValueSlider > 1)
           {
            this.ValueSlider = 1;
            this.lastVal = 0f;
             this.sellSlider.sliderValue = 0;
           this.infoSellSlider.text = (this.ValueSlider).ToString();
               this.countBuy.text = this.Cost.ToString();
           }
        }

        public void UpdateSellInfo()
        {
                // Recomputes only when the slider has moved since the last poll.
                if (lastVal != sellSlider.sliderValue)
                {
                    lastVal = sellSlider.sliderValue;
                    // Maps slider values 0–1 to 1–5 orders: 0.6 gives floor(2.4) + 1 = 3, and only
                    // 1.0 reaches 5.
                    this.ValueSlider = Mathf.FloorToInt(lastVal * 4) + 1;
                    infoSellSlider.text = (this.ValueSlider).ToString();
                    this.UpdateState();
                    this.countBuy.text = (this.Cost * ValueSlider).ToString();
                }
        }
    }


    public bool Show = false;

    /// <summary>
    /// Метод для иниц. объекта
    /// </summary>
    public void StartInit()
    {
        // A second instance logs a message but still takes over the static reference.
        if (use)
        {
            Debug.Log("НЕ может быть несколько ссылок на CommandCar");
        }
        use = this;
    }

    IconOnDrive myCarCurrent;
    bool TextInit = false;

    public Color DisableColor = Color.gray;
    public string curPlayerName = string.Empty;

    /// <summary>
    /// Метод для включения панели для машины
    /// </summary>
    public void StartEnableCar(IconOnDrive myCar)
    {
        // While the panel is shown, further opening requests are ignored until OnDisable clears
        // Show.
        if (!Show)
        {
            this.Show = true;
            myCarCurrent = myCar; //Сохраняем машину, которая и вызвала это меню
            if (!TextInit)
            {
                TitleEnded.text = LangXML.Label(44);
                TitleStart.text = LangXML.Label(408);
                TextInit = true;
            }
            curVehicleCorrect();
            ControlWindow.ActivatedPanel(3);       //Вызываем метод обновления информации о доступности на панели     
            for (int i = 0; i < CarCommand.Length; i++)
            {
                CarCommand[i].StartEnable();
            }
            // Allows one dispatch for this opening.
            startTrue = false;
        }
    }

    void DisableObject()
    {
        this.gameObject.SetActiveRecursively(false);
    }

    void OnDisable()
    {
        this.Show = false;
        myCarCurrent = null;
    }

    public void DeleteQuestResources()
    {
        this.CarCommand[0].ShowCell = false;
        this.startCostProducts[0] = 0;
        this.CarCommand[0].ResetSliderInfo();
    }

    public void AddQuestResources(GameResources myRes, int CountDelievery, string nameRes, int BuyCell, int counter)
    {
        if (counter > 0)
        {
            this.CarCommand[0].SetQuestResources(myRes, CountDelievery, nameRes, BuyCell, counter);
            // The base cost is stored so that vehicle corrections apply to the quest price too.
            this.startCostProducts[0] = BuyCell;
        }
        else
        {
            this.DeleteQuestResources();
        }
    }

    private int AllowableNumber(int indexType)
    {
        int countVal = CarCommand[indexType].ValueSlider;
        int getCost = CarCommand[indexType].GetCost;
        int getResources = Player.GetCount(CarCommand[indexType].TypeCostResources);
        // Lowers the slider count to what the player can pay: slider 4 at cost 30 with 100 held
        // gives 100 / 30 = 3 orders.
        if (getResources < countVal * getCost)
        {
            countVal = Mathf.FloorToInt(getResources / getCost);
        }

        // The quest cell is also capped by its remaining counter.
        if (indexType == 0 && countVal > CarCommand[indexType].GetCount)
        {
            countVal = CarCommand[indexType].GetCount;
        }
        return countVal;
    }

    bool startTrue = false;

    public bool GetWorkingCar(int index)
    {
        // Callers pass 1-based cell numbers.
        index--;//Позиция указателя меняется на -1
        bool flagAction = true;

        // After one dispatch in an opening, further calls do nothing and return true.
        if (!startTrue)
        {
            if (!Car.StateMoved)
            {//Машина уже не едет
                flagAction = (CarCommand[index].StateGood) ? true : false;

                if (flagAction)
                {
                    startTrue = true;
                    int quantity = AllowableNumber(index);
                    SoundManager.PlayGUI = msTrack.CarStartMove;
                    // Sends the car with the total delivery (orders × delivery count) and the
                    // total price (cost × orders).
                    myCarCurrent.StartMovedCar(CarCommand[index].GetTypeRes, quantity * CarCommand[index].GetCountTypeRes, CarCommand[index].GetCost * quantity, CarCommand[index].TypeCostResources);
                    ControlWindow.DisablePanel(3);
                    if (index == 0)
                    {
                        // Negative counters are left unchanged.
                        if (CarCommand[index].GetCount > -1)
                        {
                            CarCommand[index].GetCount -= quantity;
                        }
                        if (CarCommand[index].GetCount == 0)
                        {
                            DeleteQuestResources();
                        }
                    }
                }
            }
            else
            {
               // If the car is already moving, only a message is shown, and the call still returns
               // true.
               MessageControl.Show(LangXML.Label(353), 1.3f);
            }
        }
        return flagAction;
    }
}
