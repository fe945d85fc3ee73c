using UnityEngine;
/// <summary>
/// Скрипт на коллайдере объекта ячейки хранилища
/// </summary>
public class ControlCellStorage : MonoBehaviour {
	public ControlStorage.StorageCell myTypeStorage;
	[SerializeField]
	[HideInInspector]
	private int indexInfoPlayerStorage = 0;
	/// <summary>
	/// Возвращает номер индекса в продуктах для хранилища
	/// </summary>
	/// <value>
	/// int 
	/// </value>
	public int GetTypeIndex{get{return indexInfoPlayerStorage;}}
	[HideInInspector]
	[SerializeField]
	private UISprite IconButton;
	[HideInInspector]
	[SerializeField]
	private UISprite FonButton;
	[SerializeField]
	[HideInInspector]
	private UILabel myCounter;
	[HideInInspector]
	[SerializeField]
	private UILabel textButton;
	[HideInInspector]
	[SerializeField]
	private UILabel textUseButton;
	[SerializeField]
	[HideInInspector]
	private UILabel helpText;
	[SerializeField]
	[HideInInspector]
	private Color disColor;
	[SerializeField]
	[HideInInspector]
	private Color normaColor;
	[SerializeField]
	[HideInInspector]
	private Collider[] myColBut;
	[HideInInspector]
	[SerializeField]
	private UISprite[] myBackgroundInput;
	[SerializeField]
	[HideInInspector]
	private Collider myColliderCell;
	[SerializeField]
	[HideInInspector]
	private UISprite SaleIcon;
	[HideInInspector]
	[SerializeField]
	private Animation SaleIconAnim;
	public bool SaleProduct = false;
	private bool _currentSale = false;
	private bool FalseEnable = false;
	/// <summary>
	/// Показывает  присутствует или нет на данное время ссказки на клетке для интерфейса сохранении
	/// </summary>
	/// <value>
	/// <c>true</c> if on hover cell; otherwise, <c>false</c>.
	/// </value>
	private bool StateShowProductSale{set{
			// Icon and price change only when the sale state flips, but the animation is checked
			// on every call.
			if(value!=_currentSale){
				_currentSale = value; SaleIcon.enabled = value;
				// A sale price is cost times 3 times tradeOperations, rounded up; cost 10 with
				// tradeOperations 0.5 gives 15 $.
				SetLabelBut = (!_currentSale?myTypeStorage.GetCost:Mathf.CeilToInt(myTypeStorage.GetCost*3*Skill.tradeOperations))+" $";
			}
			if(value && !SaleIconAnim.isPlaying) SaleIconAnim.Play();
			else if(!value && gameObject.active && SaleIconAnim.isPlaying) SaleIconAnim.Stop();
		}
	}
	/// <summary>
	/// Возвращает соотношение выставаленных уровней к присутствию продукта для доступности и отрисовки акции
	/// </summary>
	/// <value>
	/// <c>true</c> if current sale; otherwise, <c>false</c>.
	/// </value>
	public bool CurrentSale{ get{
			if(SaleProduct){
				// Only a cell already on sale re-checks the sale; a cell off sale is never
				// switched on by reading CurrentSale, only by CorrectStorage.
				if(_currentSale) StateShowProductSale = SaleCurrent;
				return _currentSale;
			} return false;
		}
	}
	private bool SaleCurrent{get{
			// Sales apply only after lastLocationInputGame exceeds 2.
			return Player.lastLocationInputGame>2 && SaleEffectsControl.SaleAction(myTypeStorage.myTypeCell.ToString());
		}
	}
	/// <summary>
	/// Корректировка текущих данных хранилища клетки без потерь
	/// </summary>
	public void CorrectStorage(){
		// Without a vehicle the first button object is hidden for cells that have a buy button.
		if(myTypeStorage.GetBuyButton && !Car.enableVehicle) myColBut[0].gameObject.SetActiveRecursively(false);
		int count = Player.GetCount(GetTypeIndex); bool empty = (count>0?false:true);  myCounter.text = count.ToString();
		// EnSettings runs only when the empty state changes, so the alpha and collider changes are
		// not repeated each time.
		if(empty != FalseEnable){ FalseEnable = empty; EnSettings(FalseEnable);}
		// Resets hover text to price and food labels, because the cell may reopen while still
		// marked as hovered.
		OnHoverCell = false;
		if(SaleProduct) StateShowProductSale = SaleCurrent;
	}
	/// <summary>
	/// Устанавливает или изменяет текст в метке кнопки при условии того что она имеется
	/// </summary>
	/// <value>
	/// The setting label bullet.
	/// </value>
	public string SetLabelBut{set{if(textButton!=null && !string.IsNullOrEmpty(value)) textButton.text = value;}}
	/// <summary>
	/// Устанавливает или изменяет текст в метке кнопки использования при условии того что она имеется
	/// </summary>
	/// <value>
	/// The set label use bullet.
	/// </value>
	public string SetLabelUseBut{set{if(textUseButton!=null && !string.IsNullOrEmpty(value)) textUseButton.text = value;}}
	void OnEnable(){
		// Delayed by 0.03 s so stock is read after the opening panel has set counts.
		if(!IsInvoking("CorrectStorage")) Invoke("CorrectStorage",0.03f);
	}
	/// <summary>
	/// Включает или выключает клетку и значения значения клетки можно менять в зависимости от необходимости
	/// </summary>
	/// <param name="state">
	/// If set to <c>true</c> state.
	/// </param>
	private void EnSettings(bool state){
		IconButton.alpha = (state?0.5f:1);
		// Loops over myColBut, so myBackgroundInput must be at least as long;
		// CorrectingStorageCell resizes both to the same length.
		for(int i = 0; i< myColBut.Length; i++){ 
			myBackgroundInput[i].alpha = (state?0.3f:1);
			myColBut[i].enabled = !state;
			myColliderCell.enabled = !state;
		}
	}
	bool ChangeBuy = false;
	void OnMouseOver(){
		// ChangeBuy keeps the hover labels from being reset every frame while the cursor stays;
		// only one cell at a time keeps hover text, the previous one is reset.
		if(!FalseEnable && !ChangeBuy){
			if(myTypeStorage.GetBuyButton) SetLabelBut = LangXML.Label(553);
			if(myTypeStorage.GetUseButton) SetLabelUseBut = LangXML.Label(554);
			ChangeBuy = true;
			if(ControlStorage.lastHoverCell !=this){
				if(ControlStorage.lastHoverCell != null)
					ControlStorage.lastHoverCell.OnHoverCell = false;
				ControlStorage.lastHoverCell = this;
			}
		}
	}
	/// <summary>
	/// Вызывается для изменения текста ярлыка для покупки или использования предмета
	/// </summary>
	/// <value>
	/// <c>true</c> if on hover cell; otherwise, <c>false</c>.
	/// </value>
	public bool OnHoverCell{ set{
			ChangeBuy = value;
			// Same sale price rule as StateShowProductSale.
			if(myTypeStorage.GetBuyButton) SetLabelBut = (!_currentSale?myTypeStorage.GetCost:Mathf.CeilToInt(myTypeStorage.GetCost*3*Skill.tradeOperations))+" $";
			if(myTypeStorage.GetUseFood>0) SetLabelUseBut = myTypeStorage.GetUseFood+" "+LangXML.Label(555);
			else SetLabelUseBut = LangXML.Label(554);
		}
	}
	/// <summary>
	/// Корректирует  текущие данные хранилища если их нет до заданного уровня
	/// </summary>
	/// <param name='countValue'>
	/// Desired Count Value.
	/// </param>
	public void CorrectingStorageCell(int countValue){
		indexInfoPlayerStorage = (int)myTypeStorage.myTypeCell;
		myCounter.text = countValue.ToString();
		// 2 means both buy and use buttons are kept; otherwise the unused button is destroyed and
		// the arrays are shrunk to one entry.
		int countButtons = myTypeStorage.GetBuyButton && myTypeStorage.GetUseButton?2:1;
		string indexName = indexInfoPlayerStorage.ToString();
		if(countButtons == 2) {
			// Button names carry the prefix and resource index, so click handlers can tell buy
			// from use and find the product.
			myColBut[0].name = "By_"+indexName; myColBut[1].name = "Us_"+indexName;
			if(myTypeStorage.GetBuyButton) SetLabelBut = myTypeStorage.GetCost + " $";
			if(myTypeStorage.GetUseFood>0) SetLabelUseBut = myTypeStorage.GetUseFood + LangXML.Label(555);
		} else{
			GameObject unusedButton = myTypeStorage.GetUseButton? myColBut[0].gameObject:myColBut[1].gameObject;
			// When only use is kept, its collider and background move to slot 0 before the resize
			// drops slot 1.
			if(myTypeStorage.GetUseButton){ myColBut[0] = myColBut[1]; myBackgroundInput[0] = myBackgroundInput[1];
				if(myTypeStorage.GetUseFood>0) SetLabelUseBut = myTypeStorage.GetUseFood + LangXML.Label(555);
			}else if(myTypeStorage.GetBuyButton) SetLabelBut = myTypeStorage.GetCost + " $";
			System.Array.Resize(ref myColBut,1); System.Array.Resize(ref myBackgroundInput,1);
			myColBut[0].name = myTypeStorage.GetBuyButton?"By_"+indexName:"Us_"+indexName;
			Object.Destroy(unusedButton);
		}
		IconButton.spriteName = myTypeStorage.GetIconName; SetName();
		// Registers the cell under its index, so an open storage updates it when the start count is
		// written to Player (rather than adding another icon), and a hidden cell is still reachable.
		ControlStorage.RegisterCellStorage(indexInfoPlayerStorage,this); Player.SetCount(indexInfoPlayerStorage, countValue);
		if(!ControlStorage.Show) gameObject.SetActiveRecursively(false);
	}
	/// <summary>
	/// Устанавливает наименование объекта клетки и выводит при наведении курсора на клетку 
	/// </summary>
	public void SetName(){
		helpText.text = myTypeStorage.strName;
	}
	public Color SetDisColor{get{return disColor;}set{disColor = value;}}
	public Color SetEnColor{get{return normaColor;}set{normaColor = value;}}
	/// <summary>
	/// Устанавливает  имя иконки на текущей клетке
	/// </summary>
	/// <param name='name'>
	/// Если пустое поле  то будет выведенно сообщение в консоль
	/// </param>
	public void SetIconCell(string name){
		if(name != string.Empty){
			IconButton.spriteName = name;
		} else Debug.Log("Имя спрайта не может быть пустым");
		IconButton.MakePixelPerfect();
		IconButton.MarkAsChanged();
	}
	/// <summary>
	/// Method for init value indexStorage in edit mode
	/// </summary>
	[ContextMenu("Инициализация доп.данных")]
	public void InitIndexCellStorage(){
		// Run from the context menu in the editor so the serialized index matches myTypeCell
		// before play.
		indexInfoPlayerStorage = (int)myTypeStorage.myTypeCell;
	}
}
