using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Скрипт общего управления кухней игрока.
/// </summary>
public class ControlKitchen : MonoBehaviour {
	[SerializeField]
	private myRecipe[] KitchenRecipe;
	private bool ErrorKitchen = false;
	private bool FirstStart = false;
	public static ControlKitchen use;
	public static bool Show = false;
	private myTent linkKitchen;
	/// <summary>
	/// Для передачи значений палатки кухни на будущее для других обьектов
	/// </summary>
	/// <value>
	/// The kitchen object.
	/// </value>
	public static myTent KitchenObject{ get{ return use.linkKitchen;}
		// Set once only: later values and null are ignored, and the new tent gets the current
		// KitchenEffects flag.
		set{ if(value != null && use.linkKitchen == null) { use.linkKitchen = value; value.SetStateProductionEffects(KitchenEffects);}}
	}
	private int problemRecipe = -1;
	[SerializeField]
	[HideInInspector]
	private Transform PosControl;
	private static bool KitchenEffects = false;
	private Vector3 ScreenPosRecipe = Vector3.zero;
	private Vector3 posInst = Vector3.zero;
	private List<GameObject> DeleteBonus = new List<GameObject>();
	/// <summary>
	/// Корректирует значения при необходимости текста или переменных данных
	/// </summary>
	/// <value>
	/// <c>true</c> if update label; otherwise, <c>false</c>.
	/// </value>
	private bool UpdateLabel { set{
			for(int i=0; i< KitchenRecipe.Length; i++){
				if(KitchenRecipe[i].GetUpdate){
				}
			}
		}
	}
	/// <summary>
	/// Следит на состоянием корректировки текста или переменных данных
	/// </summary>
	/// <value>
	/// <c>true</c> if correct data show; otherwise, <c>false</c>.
	/// </value>
	public static bool CorrectDataShow{ set{ if(Show)  use.UpdateLabel = value;}}
	/// <summary>
	/// Отсылает данные о рецепта которые сейчас готовяться
	/// </summary>
	/// <value>
	/// The get state kitchen.
	/// </value>
	public string GetStateKitchen{get{
			// Without a kitchen tent the saved state is empty, so nothing is resumed on load.
			if(!KitchenObject)  return string.Empty;
			string state = string.Empty;
			// Save format is index, qW, remaining seconds, qW per recipe, and only recipes that
			// are cooking (slider moving) are written; SetStateRecipe reads it back as index, seconds
			// pairs split on ','.
			for(int i = 0; i<KitchenRecipe.Length; i++){
				if(KitchenRecipe[i].StateSliderMove){
					state = state + i.ToString()+
						ControlLevel.qW +KitchenRecipe[i].GetRemainingTime +ControlLevel.qW;
				}
			}
			return state;
		}
	}
	/// <summary>
	/// Пакетно запускает рецепты при загрузке которые были запущены в прежней сессии
	/// </summary>
	/// <value>
	/// The state recipe.
	/// </value>
	public string SetStateRecipe{set{
			if(!string.IsNullOrEmpty(value)){
				int[] bufRecipe = myTools.GetIntArray(value, ',');
				if(bufRecipe!=null){
					int length = bufRecipe.Length; int i = 0;
					// Set before resuming so a tent assigned later through KitchenObject starts
					// with effects on.
					KitchenEffects = true;
					while(i< length){
						// Pairs are read as [index, time]; an odd-length array would index past
						// the end on the last pair.
						StartRecipeContinue(bufRecipe[i+1],bufRecipe[i]);
						i+=2;
					}
				}
			}
		}
	}
	/// <summary>
	/// Перечислитель пульсирующего цвета красного цвета
	/// </summary>
	/// <returns>
	/// The color.
	/// </returns>
	/// <param name='first'>
	/// First.
	/// </param>
	/// <param name='two'>
	/// Two.
	/// </param>
	private IEnumerator PulsColor(bool first, bool two, int index){
		// PulsColorCount stops a second pulse starting on the same recipe while this one runs
		// (about 0.5 s at rate 2).
		KitchenRecipe[index].PulsColorCount = true;
		if(first) KitchenRecipe[index].GetColor1 = Color.red;
		if(two) KitchenRecipe[index].GetColor2 = Color.red;
		float t = 0.0f;
		float rate = 2.0f;
		while(t<1.0f){
			t += Time.smoothDeltaTime * rate;
			Color bufCol = Color.Lerp(Color.red,Color.black,t);
			if(first) KitchenRecipe[index].GetColor1 = bufCol;
			if(two) KitchenRecipe[index].GetColor2 = bufCol;
			// Forces exact black near the end, because Lerp with the last smoothDeltaTime step may
			// stop just short of it.
			if(t>=0.99f) {
				if(first) KitchenRecipe[index].GetColor1 = Color.black;
				if(two) KitchenRecipe[index].GetColor2 = Color.black;
				t = 1;}
			yield return null;
		}
		KitchenRecipe[index].PulsColorCount = false;
	}
	/// <summary>
	/// Корутина на процесс заполнения прогресс бара готовки для последующей загрузки из файла
	/// </summary>
	/// <returns>
	/// The slider recipe.
	/// </returns>
	/// <param name='index'>
	/// Index.
	/// </param>
	/// <param name='timeRemaining'>
	/// Time remaining.
	/// </param>
	private IEnumerator ContinueSliderRecipe(int index, float timeRemaining){
		// UseFinishStep runs after 1 s and the slider starts after a further 2 s, giving the panel
		// time to load.
		yield return new WaitForSeconds(1.0f);
		KitchenRecipe[index].UseFinishStep();
		yield return new WaitForSeconds(2.0f);
		if(linkKitchen && !linkKitchen.StateProductionEffects) linkKitchen.StateProductionEffects = true;
		// The slider resumes at the share already done; 10 s recipe with 4 s left starts at 0.6
		// and fills over 4 s. Zero remaining time gives an infinite rate and finishes in one
		// frame.
		float rate = 1 / timeRemaining; float t = 0.05f; float startValue = 1-(timeRemaining/KitchenRecipe[index].timeRecipeComplete);
		while (t < 1){
			t += Time.deltaTime*rate;
			KitchenRecipe[index].ValueSlider = Mathf.Lerp(startValue, 1, t);
			if(t>0.99f){ t=1; KitchenRecipe[index].ValueSlider = 1;}
			yield return null;
		}
		// The product is credited only when the slider reached 1; the kitchen tent runs the award
		// step, so ClearStep runs with the window closed too.
		if(KitchenRecipe[index].GetValSlider >= 1.0f) { KitchenRecipe[index].CountResult++;
			linkKitchen.StartCoroutine(FinishEtapRecipe(index, 0.2f));
		}
		KitchenRecipe[index].StateSliderMove = false;
	}
	/// <summary>
	/// корутина которая заполняет размер слайдера при старте производства продукта без загрузки с файла
	/// </summary>
	/// <returns>
	/// The max value slider.
	/// </returns>
	/// <param name='index'>
	/// Index и рецепт для которого это идет
	/// </param>
	private IEnumerator ToMaxValueSlider(int index){
		// t starts at 0.05, so the fill takes about 95% of timeRecipeComplete; the bar starts at
		// 0.02 so it is visible at once.
		float rate = 1 / KitchenRecipe[index].timeRecipeComplete; float t = 0.05f;
		while (t < 1){
			t += Time.deltaTime*rate;
			KitchenRecipe[index].ValueSlider = Mathf.Lerp(0.02f, 1f, t);
			if(t>0.99f){ t=1; KitchenRecipe[index].ValueSlider = 1;}
			yield return null;
		}
		if(KitchenRecipe[index].GetValSlider >= 1.0f) { KitchenRecipe[index].CountResult++;
			linkKitchen.StartCoroutine(FinishEtapRecipe(index, 0.2f));
		}
		KitchenRecipe[index].StateSliderMove = false;
	}
	/// <summary>
	/// Проверка работы
	/// </summary>
	/// <param name='timeContinue'>
	/// Если еще идет
	/// </param>
	private void StartRecipeContinue(float timeContinue, int indexRecipe){
		// A recipe that already has Finish set is not resumed again. The window is closed at load,
		// so the kitchen tent (saved with it) runs the resumed dish.
		if(!KitchenRecipe[indexRecipe].Finish) linkKitchen.StartCoroutine(ContinueSliderRecipe(indexRecipe,timeContinue));
	}
	/// <summary>
	/// Запуск рецепта и корректировка изменений в зависимости от наличия или приготовлении прогресс бара
	/// </summary>
	/// <returns>
	/// <c>true</c>, Если ингридиенты в достатке, <c>false</c> если их недостает.
	/// </returns>
	/// <param name='index'>
	/// Индекс рецепта и его конпок управляемого
	/// </param>
	public bool GetWorkingRecipe(int index){
		// StateGood comes from the last UpdateState, so ingredients are checked as of the previous
		// refresh.
		bool state = KitchenRecipe[index].StateGood?true:false;
		// Each press takes one batch of ingredients; the slider coroutine starts only on the first
		// press, while further presses add steps up to countComplete. The kitchen tent runs it, so
		// the dish cooks on when the window closes.
		if(state && !KitchenRecipe[index].Finish){
			KitchenRecipe[index].UseOneStep();
			if(!KitchenRecipe[index].StateSliderMove){
				KitchenRecipe[index].StateSliderMove = true;
				SoundManager.PlayGUI = msTrack.clickStartRecipeKitchen; linkKitchen.StartCoroutine(ToMaxValueSlider(index));
				if(linkKitchen && !linkKitchen.StateProductionEffects) linkKitchen.StateProductionEffects = true;
			}
		}
		// Missing ingredients flash the short counter red; GetFirstCorrect and GetTwoCorrect are
		// true when that resource is short.
		if(!state && !KitchenRecipe[index].PulsColorCount) {
			StartCoroutine(PulsColor(KitchenRecipe[index].GetFirstCorrect,KitchenRecipe[index].GetTwoCorrect,index));
		}
		// All recipes refresh, since they may share ingredients with the one just used.
		for(int i =0; i<KitchenRecipe.Length; i++){
			KitchenRecipe[i].UpdateState();
		}
		return state;
	}
	/// <summary>
	/// Старт запуск метода для активации панели и извещения панели
	/// </summary>
	public void StartEnablePanel(){
		if(!Show) {
			Show = true;
			for(int i=0; i<KitchenRecipe.Length; i++){
				KitchenRecipe[i].StartEnable();
			}
			ControlWindow.ActivatedPanel(6);
		}
	}
	/// <summary>
	/// Отключения объекта классв
	/// </summary>
	private void OnDisable(){ 
		Show = false;
		// Bonus icons spawned while the panel was open are destroyed when it closes.
		if(DeleteBonus.Count>0){
			foreach(GameObject bObject in DeleteBonus){
				if(bObject) GameObject.Destroy(bObject,0.01f);
			}
			DeleteBonus.Clear();
		}
	}
	/// <summary>
	/// Проверяет все рецепты на ошибки при правильной корректировки и настройки
	/// </summary>
	public void StartInit(){
		// Runs once; sets the static instance used by KitchenObject and CorrectDataShow, which
		// throw before this runs.
		if(!FirstStart){
			FirstStart = true; use = this;
			for(int i=0; i< KitchenRecipe.Length; i++){
				ErrorKitchen = KitchenRecipe[i].StateRecipe;
				// problemRecipe is 1-based for the log; the check stops at the first faulty
				// recipe.
				if(ErrorKitchen){ problemRecipe = i+1; break;}
			}
			if(ErrorKitchen){ UnityEngine.Debug.LogError("Проблемы с рецептом "+problemRecipe);}
		}
	}
	/// <summary>
	/// Корректирует положение бонуса в зависимости от позиции экрана
	/// </summary>
	/// <returns>
	/// The instance bonus.
	/// </returns>
	private Vector3 GetInstanceBonus(int indexRec){
		// Screen position is cached on first use; a control at exactly screen origin would be
		// recalculated every time.
		if(ScreenPosRecipe == Vector3.zero) ScreenPosRecipe = msCamera.ScreenPoint(PosControl.position);
		// Each recipe row is 100 px lower, shifted 45 px up, at depth 45 from the camera.
		return UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(ScreenPosRecipe.x, ScreenPosRecipe.y-indexRec*100+45, 45));
	}
	/// <summary>
	/// Возвращает состояние готовится ли сейчас продукт на одной из линий рецепта
	/// </summary>
	/// <value>
	/// <c>true</c> if state work kitchen; otherwise, <c>false</c>.
	/// </value>
	private bool StateWorkKitchen{get{
			for(int i=0; i<KitchenRecipe.Length; i++){ if(KitchenRecipe[i].StateSliderMove) return true;} return false;
		}
	}
	/// <summary>
	/// Используется когда прогресс бар доходит до 100% и после  этого меняет конпку и ресурсы на свои места
	/// </summary>
	/// <returns>
	/// The etap recipe.
	/// </returns>
	/// <param name='index'>
	/// Index.
	/// </param>
	/// <param name='time'>
	/// Time.
	/// </param>
	private IEnumerator FinishEtapRecipe(int index, float time){
		yield return new WaitForSeconds(time);
		// Award is shown at the tent even when the panel is closed; the panel icon is added only
		// when Show is true.
		if(linkKitchen) AwardsClickControl.use.GetShowIconBonus(1,linkKitchen.centrCreateBonus,(int)KitchenRecipe[index].GetFinishIngridient);
		SoundManager.PlayGUI = msTrack.clickFinishRecipeKicthen;
		MessageControl.Show(LangXML.Label(7),0.7f);
		if(Show){ posInst = GetInstanceBonus(index); DeleteBonus.Add(
				AwardsClickControl.use.InstBonus(1,KitchenRecipe[index].GetFinishIngridient.ToString(),posInst));}
		Player.CountKitchenUseRecipe++;
		KitchenRecipe[index].ClearStep();
		// Production effects stop only when no recipe is cooking any more.
		if(linkKitchen && linkKitchen.StateProductionEffects && !StateWorkKitchen) linkKitchen.StateProductionEffects = false;
	}
	/// <summary>
	/// Segment dat classes of recipe
	/// </summary>
	[System.Serializable]
	public class myRecipe{
		[SerializeField]
		private GameResources myTypeIngrd1 = GameResources.None;
		[SerializeField]
		private GameResources myTypeIngrd2 = GameResources.None;
		[SerializeField]
		private GameResources ResultIngrd2 = GameResources.None;
		[SerializeField]
		private int countFirstResources = 1;
		[SerializeField]
		private int countTwoResources = 1;
		public float timeRecipeComplete = 10f;
		[SerializeField]
		private int countComplete = 0;
		[HideInInspector]
		public bool Finish = false;
		[HideInInspector]
		public bool PulsColorCount = false;
		[HideInInspector]
		public bool StateGood = false;
		[HideInInspector]
		public bool StateSliderMove = false;
		private float CurrentCounter = 0;
		private int in_1 = 0;
		private int in_2 = 0;
		private int in_Res = 0;
		
		
		
		private float _valueSlider = 0;
		[HideInInspector]
		[SerializeField]
		private UISlider mySlider;
		[HideInInspector]
		[SerializeField]
		private UILabel countText1;
		[SerializeField]
		[HideInInspector]
		private UILabel countText2;
		[HideInInspector]
		[SerializeField]
		private UILabel textButton;
		[SerializeField]
		[HideInInspector]
		private UILabel productName;
		[HideInInspector]
		[SerializeField]
		private UISprite BackFonButton;
		public int indexXML;
		private bool isLocalize = false;
		/// <summary>
		/// Проверяет что нужные ресурсы первого типа имеются в достатке для использования текущего рецепта
		/// </summary>
		/// <value>
		/// <c>true</c> if get first correct; otherwise, <c>false</c>.
		/// </value>
		public bool GetFirstCorrect{get{ return CountFirst<countFirstResources;}}
		/// <summary>
		/// Проверяет что нужные ресурсы второго типа имеются в достатке для использования текущего рецепта
		/// </summary>
		/// <value>
		/// <c>true</c> if get two correct; otherwise, <c>false</c>.
		/// </value>
		public bool GetTwoCorrect{get{ return CountTwo<countTwoResources;}}
		/// <summary>
		/// Start enable panel data update
		/// </summary>
		public void StartEnable(){
			// Enum values are cached as resource indexes for the Player count calls.
			in_1 = (int)myTypeIngrd1; in_2=(int)myTypeIngrd2; in_Res = (int)ResultIngrd2;
			UpdateState(); GetColor1 = GetColor2 = Color.black;
			// A full bar left from a finished run is cleared when the panel opens.
			if(ValueSlider > 0.99f) ValueSlider = 0;
			PulsColorCount = false;
			if(!isLocalize){ textButton.text = LangXML.Label (395); productName.text = LangXML.Label (indexXML); isLocalize = true;}
		}
		/// <summary>
		/// Updates the state using two connection type resources
		/// </summary>
		public void UpdateState(){
			StateGood = (CountFirst >=countFirstResources && CountTwo >= countTwoResources)?true:false;
			BackFonButton.alpha = StateGood && !StateSliderMove?1f:0.6f;
			UpdateTextLabel();
		}
		/// <summary>
		/// Using the finished step if we have data in load from file
		/// </summary>
		public void UseFinishStep(){
			// A dish resumed from a save is credited before the panel (StartEnable) ever opens.
			in_Res = (int)ResultIngrd2;
			CurrentCounter++;
			// Finish is set only on the exact count; with countComplete 3, the third step sets it
			// and the value becomes 3/3 = 1.
			if(CurrentCounter==countComplete) Finish = true;
			GetValSlider = CurrentCounter/countComplete;
			StateSliderMove = true;
		}
		/// <summary>
		/// It is used if this is the starting and not finished the manufacture of goods
		/// </summary>
		public void UseOneStep(){
			DecIngridients();
			CurrentCounter++;
			if(CurrentCounter==countComplete){
				Finish = true;
				textButton.text = LangXML.Label (202);
				BackFonButton.alpha = 0.6f;
			}
			GetValSlider = CurrentCounter/countComplete;
		}
		/// <summary>
		/// After completion, it returns back to its original
		/// </summary>
		public void ClearStep(){
			Finish = false; CurrentCounter = 0f; textButton.text = LangXML.Label(395);
			BackFonButton.alpha = 1f;
			ValueSlider = 0;
			GetValSlider = 0;
		}
		/// <summary>
		/// Give information about recipe ingredients output
		/// </summary>
		/// <value>
		/// <c>true</c> if state recipe; otherwise, <c>false</c>.
		/// </value>
		public bool StateRecipe{get{ 
				// True means the recipe is broken: a missing UI link, countComplete below 1, or
				// any resource left at None.
				return (countText1 == null ||  BackFonButton==null ||  countText1==null ||  countText2==null || this.mySlider==null || countComplete<1 ||
				   myTypeIngrd1 == GameResources.None || myTypeIngrd2 == GameResources.None || ResultIngrd2 == GameResources.None)?true:false;
			}
		}
		/// <summary>
		/// Gets the finish ingridient.
		/// </summary>
		/// <value>
		/// The finish ingridient.
		/// </value>
		public GameResources GetFinishIngridient{get{ return  ResultIngrd2;}}
		/// <summary>
		/// Work slider inside script
		/// </summary>
		/// <value>
		/// The get value sliders.
		/// </value>
		public float GetValSlider{get{ return _valueSlider;} set{ _valueSlider = value;}}
		/// <summary>
		/// Count for first resource а counter starter on 0
		/// </summary>
		/// <value>
		/// The count first.
		/// </value>
		private int CountFirst{get{return Player.GetCount(in_1);}
			// Negative values are ignored, so an overdraw leaves the stored count unchanged.
			set{if(value>-1) { Player.SetCount (in_1,value); countText1.text = value.ToString();} }
		}
		/// <summary>
		/// Count for two resource а counter starter on 0.
		/// </summary>
		/// <value>
		/// The count two.
		/// </value>
		private int CountTwo{get{return Player.GetCount(in_2);}
			set{if(value>-1) {Player.SetCount (in_2,value); countText2.text = value.ToString();} }
		}
		/// <summary>
		/// Use for end game recipe
		/// </summary>
		/// <value>
		/// The count result.
		/// </value>
		public int CountResult{ get{return Player.GetCount (in_Res);} set{ Player.SetCount(in_Res,value);}}
		/// <summary>
		/// Endless updating text and settings slider
		/// </summary>
		/// <value>
		/// <c>true</c> if get update; otherwise, <c>false</c>.
		/// </value>
		public bool GetUpdate{get{ UpdateState(); return true;}}
		/// <summary>
		/// Update text for label first and two resources count
		/// </summary>
		private void UpdateTextLabel(){
			countText1.text = CountFirst.ToString();
			countText2.text = CountTwo.ToString();
		}
		/// <summary>
		/// Decrements for resource and count
		/// </summary>
		private void DecIngridients(){
			// Both counts are taken together, and callers check StateGood first so neither goes
			// negative.
			CountTwo = CountTwo-countTwoResources; CountFirst = CountFirst-countFirstResources;
		}
		/// <summary>
		/// Gets remaining time slider for continue recipe
		/// </summary>
		/// <value>
		/// The get remaining time.
		/// </value>
		public string GetRemainingTime{get{
				// Reading this resets the slider to 0 as a side effect; value 0.25 with 10 s gives
				// 8 seconds.
				float done = mySlider.sliderValue; mySlider.sliderValue = 0;
				return Mathf.CeilToInt((1-done)*timeRecipeComplete).ToString();
			}
		}
		/// <summary>
		/// Slider value
		/// </summary>
		/// <value>
		/// The value slider.
		/// </value>
		public float ValueSlider{ get{ return mySlider.sliderValue;} set{ mySlider.sliderValue = value;}}
		/// <summary>
		/// Change first color resource count
		/// </summary>
		/// <value>
		/// The get color1.
		/// </value>
		public Color GetColor1{get{ return countText1.color;} set{countText1.color = value;}}
		/// <summary>
		/// Change two color resource count
		/// </summary>
		/// <value>
		/// The get color2.
		/// </value>
		public Color GetColor2{get{ return countText2.color;} set{countText2.color = value;}}
	}
}
