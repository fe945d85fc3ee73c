/*
 * Runs the storage window: it sells and uses stocked resources, pays money, food or experience
 * with pop-up icons, and keeps the cell and icon views in step with Player counts. Resources are
 * addressed by an integer index cast to GameResources. Indices below allCountResources may have a
 * ControlCellStorage registered in myCellStorage, and myTable marks each index as standard or
 * extended. Extended resources without a cell appear as icons on mySliderPanel. StartInit sets the
 * static use instance and the two counts, so it must run before the static members. Pop-ups share
 * one position, posInst, and are gathered in DeleteBonus until OnDisable destroys them and resets
 * that position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ControlStorage : MonoBehaviour
{
	enum TypeResources
	{
		Standart,
		Extended,
		NoDesciption
	}

	[Serializable]
	class MappingTable
	{
		public int indexType;
		public string Name = string.Empty;
		public TypeResources myType = TypeResources.NoDesciption;
	}

	[HideInInspector]
	public ControlCellStorage[] myCellStorage;

	[SerializeField, HideInInspector]
	MappingTable[] myTable;

	/// <summary>
	/// True while the window is open; set in StartEnablePanel, cleared in OnDisable, and checked by
	/// StorageCellUpdate.
	/// </summary>
	public static bool Show = false;

	public static ControlStorage use;

	public List<StorageCell> myTypeList = new List<StorageCell>();

	[HideInInspector]
	public SliderIcon mySliderPanel;

	static int indexStartExtendedResources = 26;

	/// <summary>
	/// Captured in StartInit; IndexTypeList searches only this many entries of myTypeList.
	/// </summary>
	static int allCountType;

	/// <summary>
	/// Captured in StartInit from myCellStorage.Length; it bounds _iCorrect, RegisterCellStorage
	/// and AllCellStorageUpdate.
	/// </summary>
	static int allCountResources;

	/// <summary>
	/// Set to the index of an extended item whose prefab was handed out while
	/// Player.LocationCurrent was true; in this class it is only ever assigned.
	/// </summary>
	public static int indexInstantResources = -1;

	[HideInInspector]
	public UILabel[] localizeLabel;

	public static void Localize()
	{
		use._Localize();
	}

	void _Localize()
	{
		for (int i = myCellStorage.Length, k = 0; k < i; k++)
		{
			if (myCellStorage[k] != null)
				myCellStorage[k].SetName();
		}

		localizeLabel[0].text = LangXML.Label(22);
		localizeLabel[1].text = LangXML.Label(556);
		localizeLabel[2].text = LangXML.Label(557);
	}

	public static void ClearExtendedPanel()
	{
		use.mySliderPanel.ClearPanel();
	}

	public static ControlCellStorage lastHoverCell;

	/// <summary>
	/// Bonus pop-ups created while the window is open, destroyed in OnDisable.
	/// </summary>
	List<GameObject> DeleteBonus = new List<GameObject>();

	#region – Вспомогательный класс для заполнения –

	[Serializable]
	public class StorageCell
	{
		[SerializeField]
		string nameIconFace;                                      // имя иконки объекта

		public string NameRes = string.Empty;

		public int indstrname = 521;

		[SerializeField]
		bool buttonUse = true;                                    // вкл-выкл опции кнопки использовать

		[SerializeField]
		bool buttonBuy = true;                                    // вкл-выкл опции кнопки купить

		[SerializeField]
		int CostCell = 100;                                       // цена объекта

		[SerializeField]
		int useGetFood = 10;                                      // Сколько даст еды с использования объекта

		[SerializeField]
		int NumberComplete = 1;                                   // колличество обьектов необходимых для использования

		[SerializeField]
		string HelpMessage = string.Empty;

		public GameResources myTypeCell = GameResources.None;

		public StorageCell()
		{
			buttonUse = true;                                     // вкл-выкл опции кнопки использовать
			buttonBuy = true;                                     // вкл-выкл опции кнопки купить
			CostCell = 120;                                       // цена объекта
			HelpMessage = "Ola ala lala";
			nameIconFace = "name icon face";
			NumberComplete = 1;
			myTypeCell = GameResources.None;
		}

		public bool GetUseButton { get { return buttonUse; } }

		public bool GetBuyButton { get { return buttonBuy; } }

		public int GetNumberComplete { get { return NumberComplete; } }

		public string GetTextMes { get { return HelpMessage; } }

		public string GetIconName { get { return nameIconFace; } }

		public int GetCost { get { return CostCell; } }

		public int GetUseFood { get { return useGetFood; } }

		public int SetCost
		{
			// Prices of zero or less become 1, so -5 stores 1 and writes a log entry.
			set
			{
				if (value > 0)
					CostCell = value;
				else
				{
					CostCell = 1;
					Debug.Log("Цена не может быть меньше либо равно нулю");
				}
			}
		}

		public string strName
		{
			get
			{
				return LangXML.Label(indstrname);
			}
		}
	}

	#endregion

	#region – Инициализация –

	/// <summary>
	/// /  Registered Storage Settings.
	/// </summary>
	public void StartInit()
	{
		// Must run before RegisterCellStorage or any static member, because those read use and the
		// counts captured here.
		use = this;
		allCountType = myTypeList.Count;
		allCountResources = myCellStorage.Length;
	}

	public void StartEnablePanel()
	{
		// Only the first call while closed acts, so repeated clicks do not refresh or activate
		// panel 7 twice.
		if (!Show)
		{
			AllCellStorageUpdate();                                                          // goods added while it was closed
			Show = true;
			ControlWindow.ActivatedPanel(7);                                                 // Включить панель
			if (mySliderPanel)
				mySliderPanel.StatePanel = true;
		}
	}
	#endregion

	public void UpIconSystem()
	{
		if (mySliderPanel != null)
			mySliderPanel.UpPanelIcon();
	}

	public void DownIconSystem()
	{
		if (mySliderPanel != null)
			mySliderPanel.DownPanelIcon();
	}

	#region – Выбор ввода –

	public GameObject GetUseInputButton(int indexResources, bool use)
	{
		// Only indices with a registered cell act; anything else returns null.
		if (_iCorrect(indexResources))
		{
			if (!use)            // вызов покупки окна на складе
			{
				// Sells one unit, or a shift-sized batch capped at the amount owned.
				int countR = countCash(Player.GetCount(indexResources));
				Player.AddCount(indexResources, -countR);

				bool saleAction = myCellStorage[indexResources].CurrentSale;
				// The payout is the unit cost times the amount sold, scaled in
				// AddMoneyFromStorage; a sale-flagged cell also adds to SellActionProduct.
				AddMoneyFromStorage(GetCostType(indexResources, countR), saleAction);
				if (saleAction)
				{
					Player.SellActionProduct += countR;
					EditorJobs.RegisterPerformAction("SaleByC", countR);
				}

				// Removes the slider icon of an extended resource once its count reaches 0.
				if (ExtendedTypeRes(indexResources))
					CorrectNullExtendedResources = indexResources;

				EditorJobs.RegisterInputButton("By_" + indexResources, countR);
				EditorJobs.RegisterCounterObject("ByObj", countR);
				SoundManager.PlayGUI = msTrack.SellFromStorage;
			}
			else if (use)        // вызов использования объекта на складе
			{
				// Standard items are used up here; extended items may return a prefab that the
				// caller places in the hand.
				if (StandartTypeRes(indexResources))
				{
					UseStorageInput(indexResources);
					EditorJobs.RegisterInputButton("Us_" + indexResources);
				}
				else if (ExtendedTypeRes(indexResources))
					return ExtendedResourcesUsed(indexResources);
			}
		}
		return null;
	}
	#endregion

	public static int GetCost(int indexResources)
	{
		return use.GetCostType(indexResources, 1);
	}

	public static int GetCost(GameResources myTypeResources)
	{
		return use.GetCostType((int)myTypeResources, 1);
	}

	#region – добавить еду, не обходя сюжетные установки –

	public static void AddResources(GameResources typeAdd, int countAdd)
	{
		AddTypeResources((int)typeAdd, countAdd);
	}

	public static void AddResources(int indexTypeAdd, int countAdd)
	{
		AddTypeResources(indexTypeAdd, countAdd);
	}

	public static void AddResources(int indexTypeAdd)
	{
		AddTypeResources(indexTypeAdd, 1);
	}
	#endregion

	public static void RegisterCellStorage(int indexType, ControlCellStorage linkCell)
	{
		// Indices at or beyond allCountResources are ignored, so StartInit must have captured that
		// count first.
		if (indexType < allCountResources)
			use.myCellStorage[indexType] = linkCell;
	}

	public static int StorageCellUpdate
	{
		set
		{
			// Ignored while the window is closed; StartEnablePanel refreshes everything when it
			// opens.
			if (Show) use.UpdateCellStorage(value);                                    // если складские ячейки открыты
		}
	}

	public static int CellUpdate
	{
		set
		{
			use.UpdateCellStorage(value);
		}
	}

	/// <summary>
	/// Обновить все ячейки склада. Произвести корректировку товарного и расходного количества.
	/// Все ячейки всегда должны быть обновлены в начале сюжетной части.
	/// Либо выключать все ячейки, переводить и включать всю локацию.
	/// </summary>
	public static void AllCellStorageUpdate()
	{
		// Covers only indices that can hold a cell; an extended resource numbered past
		// allCountResources is not refreshed here.
		for (int i = 0; i < allCountResources; i++)
		{
			use.UpdateCellStorage(i);
		}
	}

	void UpdateCellStorage(int indexResources)
	{
		// A registered cell corrects its own display. Otherwise an extended resource with a
		// positive count is queued on the slider under the key index + "_" + enum name.
		if (_iCorrect(indexResources))
			myCellStorage[indexResources].CorrectStorage();
		else if (ExtendedTypeRes(indexResources))
		{
			int count = Player.GetCount(indexResources);
			if (count > 0)
			{
				int indexIcon = IndexTypeList(indexResources);
				if (indexIcon > -1)
				{
					string nameres = ((GameResources)indexResources).ToString();
					mySliderPanel.AddTaskIconStorage(indexResources + "_" + nameres, indexIcon, count);
				}
			}
		}
	}

	/// <summary>
	/// Consumes one extended item and returns a prefab to place, or null. Food and experience items
	/// apply their reward at once and keep the window open. Prefab items are not decremented here,
	/// only recorded in indexInstantResources. Item 37 with no free worker shows message 5,
	/// consumes nothing and keeps the window open.
	/// </summary>
	GameObject ExtendedResourcesUsed(int indexResources)
	{
		GameObject prefab = null;
		bool useInput = true;
		bool okButt = true;
		int foodAdd = 0;
		int expAdd = 0;

		switch (indexResources)
		{
			case 4:                              // бомба
				SoundManager.PlayGUI = msTrack.BoomDinamite;
				pCor.use.StartingBoom();
				break;
			case 20:                           // Рабочий молодой
				GameObject searchObj = GameObject.Find(myGameIDs.NameMineGoldOre);

				if (searchObj != null) EditorJobs.QuestAdditional(IdentifierQuest.openGoldMine, searchObj.transform);
				break;
			case 27:
				prefab = InfoPrefabs.Get(GetLink.SignalLights);
				break;
			case 37:
				if (StaticMethods.GetFreeMan())
					prefab = InfoPrefabs.Get(GetLink.WaveDetector);
				else
				{
					useInput = false;
					okButt = false;
					MessageControl.Show(5);
				}
				break;
			case 41:
				foodAdd = 30;
				break;
			case 42:
				foodAdd = 10;
				break;
			case 43:
				foodAdd = 2;
				break;
			case 44:
				expAdd = 100;
				break;
			case 45:
				prefab = InfoPrefabs.Get(GetLink.CampFire);
				break;
			case 46:
				expAdd = 400;
				break;
			case 47:
				prefab = InfoPrefabs.Get(GetLink.Container);
				break;
			case 48:
				prefab = InfoPrefabs.Get(GetLink.FireWork);
				break;
			case 49:
				expAdd = 600;
				break;
			case 50:
				prefab = InfoPrefabs.Get(GetLink.Seif);
				break;
			case 51:
				expAdd = 150;
				break;
			case 52:
				expAdd = 250;
				break;
		}
		if (foodAdd > 0)
		{
			// The first pop-up fixes posInst at the screen corner; later pop-ups reuse that point
			// until OnDisable.
			if (posInst == Vector3.zero)
				posInst = posNumer;    // Определение местоположения
			Player.Food += foodAdd;
			DeleteBonus.Add(AwardsClickControl.use.InstBonus(foodAdd, myGameIDs.IconFood, posInst));
			SoundManager.PlayGUI = msTrack.AddFoodStorage;
			useInput = false;
		}
		if (expAdd > 0)
		{
			if (posInst == Vector3.zero)
				posInst = posNumer;    // Определение местоположения
			Player.Practice += expAdd;
			DeleteBonus.Add(AwardsClickControl.use.InstBonus(expAdd, myGameIDs.IconPractice, posInst));
			useInput = false;
		}
		// okButt is false only in the no-worker case of item 37, which skips the decrement.
		if (okButt)
		{
			if (prefab == null)
			{
				Player.AddCount(indexResources, -1);
				EditorJobs.RegisterInputButton("Us_" + indexResources);
			}
			else
				if (Player.LocationCurrent) indexInstantResources = indexResources;
		}
		// Closes panel 7 for every path except the food, experience and no-worker cases.
		if (useInput)
			ControlWindow.DisablePanel(7);
		// Runs on every path; it removes the icon only if the player now holds none.
		CorrectNullExtendedResources = indexResources;
		return prefab;                        // если не null - инстнациировать объект в руки
	}

	/// <summary>
	/// Always consumes one unit. Items 3, 7 and 28 add an effect and keep the default food amount,
	/// and the listed items override that amount.
	/// </summary>
	void UseStorageInput(int value)
	{
		bool effectOn = false;
		int foodAdd = myGameIDs.AddFoodInputUseStorage;
		switch (value)
		{
			case 3:
				effectOn = true;
				Player.EfFood = true;
				SoundManager.PlayGUI = msTrack.EatMeat;
				break;
			case 7:
				effectOn = true;
				StaticMethods.EfFishSoup(true);
				SoundManager.PlayGUI = msTrack.EatFishSoup;
				break;
			case 28:
				effectOn = true;
				StaticMethods.EfSpeed(true);
				SoundManager.PlayGUI = msTrack.DrinkTea;
				break;
			case 0:
				foodAdd = 5;
				break;
			case 1:
				foodAdd = 30;
				break;
			case 5:
				foodAdd = 50;
				break;
			case 12:
				foodAdd = 15;
				break;
			case 18:
				foodAdd = 7;
				break;
		}
		if (posInst == Vector3.zero)
			posInst = posNumer;    // Определение местоположения
		Player.AddCount(value, -1);
		if (foodAdd > 0)
		{
			Player.Food += foodAdd;
			SoundManager.PlayGUI = msTrack.AddFoodStorage;
			DeleteBonus.Add(AwardsClickControl.use.InstBonus(foodAdd, myGameIDs.IconFood, posInst));
		}
		if (effectOn)
		{
			string effectName = ((GameResources)value).ToString();
			SaleEffectsControl.use.AddEffectsToGame(effectName);
			StartCoroutine(delayInstBonus(effectName, posInst));
		}
	}

	/// <summary>
	/// Shows the effect pop-up 0.3 s after the food pop-up, at the same place.
	/// </summary>
	IEnumerator delayInstBonus(string nameEffects, Vector3 posInst)
	{
		yield return new WaitForSeconds(0.3f);
		DeleteBonus.Add(AwardsClickControl.use.InstBonus(-1, nameEffects, posInst));
	}

	/// <summary>
	/// Example: with shift held, a batch size of 10 and 4 owned, the result is 4; without shift it
	/// is always 1, even when 0 are owned.
	/// </summary>
	int countCash(int countResources)
	{
		int rs = 1;                             // Возвращаемое число
		if (Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
		{
			rs = myGameIDs.GetCountInputShift;
			if (countResources < rs) rs = countResources;
		}
		return rs;
	}

	/// <summary>
	/// A world point at 94.5% of screen width and 10% of screen height, 45 units in front of the
	/// main camera.
	/// </summary>
	Vector3 posNumer
	{
		get { return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.945f, Screen.height * 0.1f, 45)); }
	}

	/// <summary>
	/// Example: 300 with the sale flag and tradeOperations 1 gives 900, and currentMeshCar 5 then
	/// gives ceil(900 * 1.5) = 1350. A value of 0 or less pays nothing and shows no pop-up.
	/// </summary>
	void AddMoneyFromStorage(int moneyCount, bool saleAction)
	{
		if (moneyCount > 0)
		{
			if (saleAction) moneyCount = Mathf.CeilToInt(moneyCount * 3 * Skill.tradeOperations);
			if (Init.currentMeshCar == 5)
				moneyCount = Mathf.CeilToInt(moneyCount * 1.5f);
			else if (Init.currentMeshCar == 4)
				moneyCount = Mathf.CeilToInt(moneyCount * 1.2f);
			if (posInst == Vector3.zero)
				posInst = posNumer;
			Player.Money += moneyCount;
			DeleteBonus.Add(AwardsClickControl.use.InstBonus(moneyCount, myGameIDs.IconMoney, posInst));
		}
	}

	/// <summary>
	/// / Корректировка имени типа ресурсов в очереди обновления, при условии, что на счету 0 единиц.
	/// </summary>
	public int CorrectNullExtendedResources
	{
		// Expects a registered cell at this index, since it reads that cell's transform to find
		// the icon to remove.
		set
		{
			if (Player.GetCount(value) == 0)
			   mySliderPanel.DeleteIconTransform(myCellStorage[value].transform);
		}
	}

	int GetCostType(int indexResources, int count)
	{
		// Unregistered indices cost 0, which also makes AddMoneyFromStorage skip them.
		return _iCorrect(indexResources) ? myCellStorage[indexResources].myTypeStorage.GetCost * count : 0;
	}

	#region – Вспомогательные Методы –

	static bool _iCorrect(int value)
	{
		return value < allCountResources && use.myCellStorage[value] != null;
	}

	static void AddTypeResources(int indexResources, int countAdd)
	{
		// An unregistered resource the player has none of is only queued on the slider with
		// countAdd, and Player.AddCount is not called; every other case adds straight to the
		// player.
		if (!_iCorrect(indexResources) && Player.GetCount(indexResources) == 0)    // менять слайдер и не трогать игроком проинициализированные значения
		{
			int indexIcon = use.IndexTypeList(indexResources);                       // Получаем внутренний номер группы.
			if (indexIcon > -1)                                                      // Если валидный номер 
			{
				string nameres = ((GameResources)indexResources).ToString();           // Перевели число в стринг типа ресурса
				use.mySliderPanel.AddTaskIconStorage(indexResources + "_" + nameres, indexIcon, countAdd);
			}
		}
		else
			Player.AddCount(indexResources, countAdd);
	}

	/// <summary>
	/// Returns the first myTypeList entry whose type matches, or -1; entries added after StartInit
	/// are not searched.
	/// </summary>
	int IndexTypeList(int indexResources)
	{
		GameResources _myType = (GameResources)indexResources;
		for (int i = 0; i < allCountType; i++)
		{
			if (myTypeList[i].myTypeCell == _myType)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Gives Vector3.zero when the index is out of range or has no cell.
	/// </summary>
	public static Vector3 LocalGUIPosition(int indexCell) { return indexCell > -1 && indexCell < use.myCellStorage.Length && use.myCellStorage[indexCell] != null ? use.myCellStorage[indexCell].transform.localPosition : Vector3.zero; }

	bool ExtendedTypeRes(int indexResources)
	{
		return myTable[indexResources].myType == TypeResources.Extended;
	}

	bool StandartTypeRes(int indexResources)
	{
		return myTable[indexResources].myType == TypeResources.Standart;
	}
	#endregion

	/// <summary>
	/// Destroys queued pop-ups a moment later and resets posInst, so the next opening computes a
	/// fresh pop-up position.
	/// </summary>
	void OnDisable()
	{
		Show = false;
		if (mySliderPanel)
			mySliderPanel.StatePanel = false;
		if (DeleteBonus.Count > 0)
		{
			foreach (GameObject obj in DeleteBonus)
			{
				if (obj)
					Destroy(obj, 0.01f);
			}
			DeleteBonus.Clear();
		}
		posInst = Vector3.zero;
	}

	/// <summary>
	/// Vector3.zero marks that no pop-up position has been chosen yet.
	/// </summary>
	Vector3 posInst = Vector3.zero;
}
