using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sales and food effects, each shown as an icon in the left panel (SliderIcon). A sale of a
/// storage product starts every timeNextSale seconds and lasts as long as its icon lives; while
/// it runs the product sells at the sale price. An effect (meat, fish soup, tea) runs until its
/// icon ends it.
/// </summary>
public class SaleEffectsControl : MonoBehaviour {

	public static SaleEffectsControl use;

	[SerializeField] SliderIcon myPanel;
	[SerializeField] GameObject infoPanel;		// hover panel of an icon
	[SerializeField] UISprite infoIcon;
	[SerializeField] GameResources[] saleProducts;
	[SerializeField] float timeNextSale = 180f;

	static List<string> listSale = new List<string>();
	List<string> listEffects = new List<string>();

	void Awake()
	{
		use = this;
		listSale.Clear();
	}

	void Start()
	{
		StartCoroutine(NextSale());
	}

	IEnumerator NextSale()
	{
		while(true)
		{
			yield return new WaitForSeconds(timeNextSale);
			StartSale();
		}
	}

	void StartSale()
	{
		if(saleProducts.Length == 0) return;
		string nameProduct = saleProducts[Random.Range(0, saleProducts.Length)].ToString();
		if(listSale.Contains(nameProduct)) return;
		listSale.Add(nameProduct);
		myPanel.AddIconToPanel(TypeIcon.Sale, "Sale_" + nameProduct, nameProduct);
	}

	/// <summary>
	/// True while the product (a GameResources name) is on sale.
	/// </summary>
	public static bool SaleAction(string nameProduct)
	{
		return listSale.Contains(nameProduct);
	}

	/// <summary>
	/// Shows the icon of a food effect that has just started; an effect already running gets
	/// its time extended instead.
	/// </summary>
	public void AddEffectsToGame(string nameEffect)
	{
		if(listEffects.Contains(nameEffect))
		{
			myPanel.ToInfoIcon(nameEffect);
			return;
		}
		listEffects.Add(nameEffect);
		myPanel.AddIconToPanel(TypeIcon.Effects, nameEffect, nameEffect);
	}

	/// <summary>
	/// The effect's time is over: it stops and its icon goes.
	/// </summary>
	public void DestroyEffectsAction(string nameEffect)
	{
		listEffects.Remove(nameEffect);
		if(nameEffect == GameResources.CookedMeat.ToString()) Player.EfFood = false;
		else if(nameEffect == GameResources.FishSoup.ToString()) StaticMethods.EfFishSoup(false);
		else if(nameEffect == GameResources.Tea.ToString()) StaticMethods.EfSpeed(false);
		myPanel.DeleteTaskIcon(nameEffect);
		DisablePanel();
	}

	/// <summary>
	/// The sale of nameProduct is over; nameIcon is its icon in the panel.
	/// </summary>
	public void DestroySaleAction(string nameProduct, string nameIcon)
	{
		listSale.Remove(nameProduct);
		myPanel.DeleteTaskIcon(nameIcon);
		DisablePanel();
	}

	/// <summary>
	/// Shows the hover panel of an icon with the product or effect it stands for.
	/// </summary>
	public void EnableSalePanel(string nameType, string nameIcon, TypeIcon typeIcon)
	{
		infoIcon.spriteName = nameType;
		infoPanel.SetActiveRecursively(true);
	}

	public void DisablePanel()
	{
		infoPanel.SetActiveRecursively(false);
	}

	public void UpIconSystem()
	{
		myPanel.UpPanelIcon();
	}

	public void DownIconSystem()
	{
		myPanel.DownPanelIcon();
	}
}
