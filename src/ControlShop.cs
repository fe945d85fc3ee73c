/*
 * Tracks how many times each shop cell has been bought, shows the remaining purchases on that
 * cell's label, and saves and restores all counts as one string. ControlShop is a single instance
 * reached through the static use field, so StartInit must run before any static member is called.
 * The shop reaches each cell through a myLinkCellShop entry that points to a ControlCellShop and
 * its CellShop. Every change to a count ends in CellShop.CountBuyPrefabs, which caps the count at
 * maxCountBuy and redraws curBuyCount. ReturnToShop finds a cell by name with a binary search over
 * nameInstant.
 */
using System;
using UnityEngine;


#region – Класс хранения элементов Магазина –

/// <summary>
/// Holds one cell's purchase count, kept between 0 and maxCountBuy, with its remaining-purchases
/// label and its button label.
/// </summary>
[Serializable]
public class CellShop
{
	[HideInInspector]
	public string nameCell;

	[HideInInspector]
	public string Description;

	/// <summary>
	/// Backing value of CountBuyPrefabs; only that setter writes it.
	/// </summary>
	int curCountBuy = 0;

	/// <summary>
	/// Chooses between the two branches of SetCountSell and ClearShopCell.
	/// </summary>
	public bool TrueUse;

	/// <summary>
	/// Множество требуемых ресурсов
	/// </summary>
	public RequiredDescription[] myRequired;

	/// <summary>
	/// Ссылка на префаб, привязанный к ячейке магазина.
	/// </summary>
	public GameObject prefabCell;

	[SerializeField, HideInInspector]
	UILabel curBuyCount;

	/// <summary>
	/// Максимальное количество покупок.
	/// </summary>
	public int maxCountBuy = 1;

	/// <summary>
	/// Обьект будет заменен по указанному номеру меша.
	/// </summary>
	public int IndexMeshChange = -1;

	[HideInInspector]
	public UILabel ButtonLabel;

	bool _UseBuy =false;
	/// <summary>
	/// The assigned value is ignored: the first assignment marks the cell as used, adds one
	/// purchase and sets ButtonLabel to label 554, and any later assignment does nothing.
	/// ButtonLabel must be set before this runs.
	/// </summary>
	public bool SetUseBuy
	{
		get
		{
			return _UseBuy;
		}
		set
		{
			if (!_UseBuy)
			{
				_UseBuy = true;
				CountBuyPrefabs += 1;
				ButtonLabel.text = LangXML.Label(554);
			}
		}
	}

	/// <summary>
	/// Устанавливает количество покупок, отличных от свойства SetUseBuy.
	/// </summary>
	public int SetCountSell
	{
		// The count is written first, through the capping setter. For TrueUse cells the used flag
		// then follows the raw value, so a negative value leaves the count as it was but still
		// clears the flag.
		set
		{
			CountBuyPrefabs = value;
			if (TrueUse)
			{
				_UseBuy = value > 0;
				ButtonLabel.text = _UseBuy ? LangXML.Label(554) : LangXML.Label(558);
			}
		}
	}

	public int ClearShopCell
	{
		// The value is ignored. Cells without TrueUse drop their count to 0, while TrueUse cells
		// keep their count and only rebuild the used flag and button label from it.
		set
		{
			if (!TrueUse)
				CountBuyPrefabs = 0;
			else
			{
				_UseBuy = curCountBuy > 0;
				ButtonLabel.text = _UseBuy ? LangXML.Label(554) : LangXML.Label(558);
			}
		}
	}

	public bool CorrectCount
	{
		// Writes the count back to itself so the label colour and text are redrawn, then reports
		// whether the limit is reached; for example, max 1 with count 1 gives true.
		get
		{
			CountBuyPrefabs = curCountBuy;
			return curCountBuy >= maxCountBuy;
		}
	}

	public int Balance
	{
		get
		{
			return maxCountBuy - curCountBuy;
		}
	}

	public int CountBuyPrefabs
	{
		set
		{
			// Negative values are dropped entirely, so neither the count nor the label changes.
			if (value > -1)
			{
				// Example: with max 3, a value of 5 gives val -2, which is clamped to a stored
				// count of 3 and a red "0"; a value of 1 stores 1 and shows a white "2".
				int val = maxCountBuy - value;
				if (val < 0)
				{
					val = 0;
					value = maxCountBuy;
				}
				curBuyCount.color = val == 0 ? Color.red : Color.white;
				curBuyCount.text = val.ToString();
				curCountBuy = value;
			}
		}
		get
		{
			return curCountBuy;
		}
	}
}
#endregion

#region – Класс хранения текстовых описаний –

[Serializable]
public class DescriptionUINGUI
{
	/// <summary>
	/// Имя обьекта родительской ячейки.
	/// </summary>
	public string nameCellObject;

	/// <summary>
	/// Имя объекта
	/// </summary>
	public LabelXML nameCell;

	/// <summary>
	/// Описание объекта
	/// </summary>
	public LabelXML Description;

	public TextRequired[] myTextRequired;

	public UILabel strmain;

	DescriptionUINGUI()
	{
	}

	public string strValueMain
	{
		set
		{
			if (strmain != null)
				strmain.text = value;
			nameCell.curText.text = LangXML.Label(nameCell.indexXML);
			Description.curText.text = LangXML.Label(Description.indexXML);
		}
	}
}

[Serializable]
public class LabelXML
{
	public int indexXML;
	public UILabel curText;

	LabelXML()
	{
	}
}

[Serializable]
public class TextRequired
{
	[HideInInspector]
	public string nameRes;
	public UILabel CountText;
	public UISprite TypeResText;

	TextRequired()
	{
	}
}

[Serializable]
public class RequiredDescription
{
	public string formalName;
	public int countRes;
	public GameResources myTypeRes = GameResources.None;
}

#endregion

/// <summary>
/// Scene-wide shop controller that holds the ordered list of shop cells.
/// </summary>
public class ControlShop : MonoBehaviour
{
	public static ControlShop use;

	[SerializeField]
	myLinkCellShop[] myLinkShopCell;

	[HideInInspector]
	public UILabel[] localizeLabel;

	public static void Localize()
	{
		use._Localize();
	}

	void _Localize()
	{
		int count = myLinkShopCell.Length;
		string notR = LangXML.Label(558);
		string Repair = LangXML.Label(98);
		string Satisfied = LangXML.Label(394);

		// localizeLabel needs at least three entries.
		localizeLabel[0].text = LangXML.Label(582);
		localizeLabel[1].text = LangXML.Label(583);
		localizeLabel[2].text = LangXML.Label(584);

		for (int i = 0; i < count; i++)
		{
			myLinkShopCell[i].linkStruct.Localize(notR,Repair,Satisfied);
		}
	}

	public int BalanceObject(int indexCell)
	{
		// An out-of-range index or an empty slot gives 0 remaining.
		return indexCell > -1 && indexCell < myLinkShopCell.Length && myLinkShopCell[indexCell] != null ? myLinkShopCell[indexCell].linkStruct.myCellShop.Balance : 0;
	}

	public static Vector3 LocalGUIPosition(int indexCell) { return indexCell > -1 && indexCell < use.myLinkShopCell.Length && use.myLinkShopCell[indexCell] != null ? use.myLinkShopCell[indexCell].linkStruct.transform.localPosition : Vector3.zero; }

	public void SetCountBuy(int indexLinkCellShop, int countBuy)
	{
		if (indexLinkCellShop > -1 && indexLinkCellShop < myLinkShopCell.Length)
			myLinkShopCell[indexLinkCellShop].SetCurrentSell = countBuy;
	}

	/// <summary>
	/// если присвоить 0 - обнулить покупки.
	/// </summary>
	/// <value>The clear count buy.</value>
	public int ClearCountBuy
	{
		set
		{
			// Only the value 0 acts; any other value is ignored.
			if (value == 0)
			{
				int q = myLinkShopCell.Length;
				for (int i = 0; i < q; i++)
					myLinkShopCell[i].SetCurrentSell = 0;
			}
		}
	}

	/// <summary>
	/// Обнулить внутреннее значения количество товаров в магазине.
	//  Вызвать функцию, для последующей очистки всех ячеек с премиум товарами.
	/// </summary>
	/// <value>The clear correct.</value>
	public int ClearCorrect
	{
		set
		{
			if (value == 0)
			{
				int q = myLinkShopCell.Length;
				for (int i = 0; i < q; i++)
					myLinkShopCell[i].ClearCorrect();
			}
		}
	}

	public string SetCurrentSell
	{
		set
		{
			if (!string.IsNullOrEmpty(value))
			{
				// Element k maps to cell k; cells past a shorter array keep their count, extra items
				// are ignored.
				int[] myArray = myTools.GetIntArray(value, ',');
				if (myArray != null)                               // проходим по массиву покупки
				{
					int count = Mathf.Min(myLinkShopCell.Length, myArray.Length);
					for (int k = 0; k < count; k++)                // по всем детям в иерархии
					{
						myLinkShopCell[k].SetCurrentSell = myArray[k];
					}
				}
				else
					ClearCountBuy = 0;
			}
			else
				ClearCountBuy = 0;
		}
	}

	public string GetCurrentSell
	{
		get
		{
			// Each count is followed by ControlLevel.qW, so counts 1, 0 and 2 produce "1", qW,
			// "0", qW, "2", qW.
			string buyObjects = string.Empty;
			int count = myLinkShopCell.Length;
			bool nullBuy = true;

			for (int j = 0; j < count; j++)
			{
				int countBuy = myLinkShopCell[j].Count;
				buyObjects += countBuy + ControlLevel.qW;
				if (countBuy != 0)
					nullBuy = false;
			}
			// If every count is 0, the result is an empty string, which SetCurrentSell treats as
			// an order to clear all counts.
			return !nullBuy ? buyObjects : string.Empty;
		}
	}

	[Serializable]
	class myLinkCellShop
	{
		public string nameInstant;
		public ControlCellShop linkStruct;

		public string Description = string.Empty;

		public int Count
		{
			get
			{
				return linkStruct.myCellShop.CountBuyPrefabs;
			}
		}

		public int SetCurrentSell
		{
			set
			{
				linkStruct.myCellShop.SetCountSell = value;
			}
		}

		public void ClearCorrect()
		{
			linkStruct.myCellShop.ClearShopCell = 0;
		}
	}

	public bool ReturnToShop(string nameObject)
	{
		int res = BinarySearchBy(nameObject);
		if (res > -1)                                 // если предмет в магазине
		{
			// A count of 0 stays 0, because the setter ignores -1, yet true is still returned.
			myLinkShopCell[res].linkStruct.myCellShop.CountBuyPrefabs -= 1;
			return true;
		}
		return false;
	}

	public void StartInit()
	{
		// A second call logs a warning and replaces the earlier instance.
		if (use != null)
		{
			Debug.LogWarning("Shop link use !=null");
		}
		use = this;
	}

	/// <summary>
	/// Needs myLinkShopCell sorted by nameInstant in string.CompareTo order. A hit returns the
	/// index; a miss returns the complement of the insertion point, so with three names and a
	/// target that sorts between the second and third, left ends at 2 and the result is -3. A null
	/// or empty name skips the loop and returns -1.
	/// </summary>
	int BinarySearchBy(string nameFind)
	{
		int left = 0;
		int count = string.IsNullOrEmpty(nameFind) ? -1 : myLinkShopCell.Length - 1;
		while (left <= count)
		{
			int middle = (left + count) / 2;
			string query = myLinkShopCell[middle].nameInstant;
			int res = query.CompareTo(nameFind);
			if (res == 0)
			{
				return middle;                  // нашли индекс
			}
			if (res < 0) left = middle + 1;
			else count = middle - 1;
		}
		return ~left;                       // не нашли, вернули отрицательное число
	}
}
