/*
 * Singleton that spawns reward visuals. DeductBonus places one IconGame per award at starting
 * points from myTools.InstantMoney and moves each icon along its point array.
 * InstantQuestBonusGame spawns a single quest icon, and startFlyBonus spawns numberPrefab bonuses
 * one at a time, 0.4 s apart. Start sets `use` and logs an error if an instance already exists or
 * numberPrefab is missing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Класс-менеджер начислителя бонусов
public class EnvirAwardsControl : MonoBehaviour {
	
	public static EnvirAwardsControl use = null;
	public myBonus numberPrefab; //Префаб для сломления препятствий
	public IconGame myIconGame;//Префаб иконки
	public IconGame myIconQuestGame;//Префаб иконки если это выполнение квеста

	private float delay = 0.4f;
	private Quaternion myRotateBonus = Quaternion.Euler(50,45,0); //Поворот префабов иконок

	//Начать инстанцирование бонусов в мире и на экране
	private void StartBonus(int numer, string name, Vector3 posStartInstant)
	{
		(Instantiate(numberPrefab, posStartInstant, Quaternion.identity) as myBonus).StartInit(numer,name);
	}

	//Старт инстанциирования бонусов
	private IEnumerator startFlyBonus(AwardsClick[] bonusDeduct, Vector3 posStartInstant)
	{
		for(int i=0;i < bonusDeduct.Length; i++) {
			this.StartBonus(bonusDeduct[i].Count, bonusDeduct[i].GetName, posStartInstant);
			yield return new WaitForSeconds(this.delay);
		}
	}

	//Инстанциирование бонусов
	public void InstantQuestBonusGame(GameResources iconRes, int count, Vector3 posCreate)
	{
		IconGame icon1 = Instantiate(myIconQuestGame, posCreate, myRotateBonus) as IconGame;
		icon1.StartInit(iconRes, count);
	}

	public void DeductBonus(AwardsClick[] bonusDeduct, Vector3 posStartInstant, float Radius)
	{
		// HashSet enumeration order is not fixed, so award i goes with whichever array comes i-th;
		// bonusDeduct needs as many entries as the set yields.
		HashSet<Vector3[]> arPosStart = myTools.InstantMoney(posStartInstant, Radius, bonusDeduct.Length);
		int i = 0; float delRate = 0;

		foreach(Vector3[] ar in arPosStart) {
			IconGame icon1 = Instantiate(myIconGame, ar[0], myRotateBonus) as IconGame;
			icon1.StartInit(bonusDeduct[i]);
			StartCoroutine(this.posStartingAwards(ar,icon1.transform,delRate));
			i++;
			// Staggers the icons: the first moves at once, the second after 0.15 s, the third
			// after 0.3 s.
			delRate+= 0.15f;
		}
	}

	private void Start () {

		if(use || !numberPrefab) {
			Debug.LogError("Error enable object awards click control");
		}

		use = this;
	}

	/// <summary>
	/// Steps through the positions every 0.025 s and stops early if the icon is destroyed.
	/// </summary>
	private IEnumerator posStartingAwards(Vector3[] ar, Transform myTr,float del)
	{
		yield return new WaitForSeconds(del);
		for(int i =0, ln = ar.Length; i<ln;i++)
		{
			if(myTr != null) { 
			myTr.position = ar[i];
			yield return new WaitForSeconds(0.025f);
			}else{
			yield break;
			}
		}

	}
}
