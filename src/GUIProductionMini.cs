/*
 * Runs a drag-and-mix crafting mini-game inside a sliding window. StartInit must run first to set
 * the static instance and collapse the window; Starting or StartingQuest then builds the chosen
 * game's starting elements and resets the bonus balance. Touch code drives play through Register:
 * a non-negative index picks an element up, and a negative one drops it, where a raycast decides
 * whether the element returns home, mixes with the product under it, or costs an error fee. Making
 * a finish product runs a timed coroutine that pays the remaining balance to the player, clears
 * the board and reports the quest action. StatePanel slides the window open or closed, with
 * procces blocking overlapping slides and ShowPanel changing only once a slide ends.
 */
using UnityEngine; 
using System.Collections;

public class GUIProductionMini : MonoBehaviour
{
	[System.Serializable]
	private class DescriptionProductsUsed
	{
		public int indXML = 469;
		public int Id = -1;
		public string descriptName = string.Empty;
		public string nameIconProduct = string.Empty;
		public bool StartGameProduct;
		public bool FinishProduct;
		public bool RedactInteraction;
		public bool CorrectInteraction;
		/// <summary>
		/// Number of myInteraction entries GetInteract scans; at the default -1 the loop never
		/// runs, so every lookup returns -1.
		/// </summary>
		public int CountInteract = -1;
		public InteractionProducts[] myInteraction;
		
		public string strName{get{return LangXML.Label(indXML);}}
		
		/// <summary>
		/// Linear search over the first CountInteract interactions for one whose Id equals find,
		/// returning its ResultId; -1 means no recipe, which the drop handler treats as a wrong
		/// mix.
		/// </summary>
		public int GetInteract(int find)
		{
			for(int i = 0; i < CountInteract; i++)
				if(find == myInteraction[i].Id) return myInteraction[i].ResultId;
			return -1;
		}
	}
	
	[System.Serializable]
	private class MiniGameCragt
	{
		public string DescriptionCurrent = string.Empty;
		public string ShortNameGame = string.Empty;
		public string QuestName = string.Empty;
		public int CountProducts = 9;
		public int CurrentMaxBonus = 0;
		public int minBalanceBonus = 0;
		public int costErrors = 0;
		public int IndexXMLTargetDescription = 0;
		public DescriptionProductsUsed[] usedProducts;
	}
	
	
	
	[System.Serializable]
	private class InteractionProducts
	{
		public bool Mixed = false;
		public int Id = 0;
		public int ResultId = 0;
		public string nameProducts = string.Empty;
	}
	
	
	/// <summary>
	/// Static instance set in StartInit; every static entry point goes through it.
	/// </summary>
	private static GUIProductionMini use;
	/// <summary>
	/// True while delayFixStandartMessage runs, so an empty name does not start a second one.
	/// </summary>
	private bool _fix1 = false;
	/// <summary>
	/// Set when a name is shown; the delayed restore of the default text is skipped while it is
	/// true.
	/// </summary>
	private bool lastFix = false;
	/// <summary>
	/// Time the delayed restore waits for; zeroing it ends the wait early.
	/// </summary>
	private float _fixEnd = 0;
	private int indexCurrentMiniGame = 0;
	private bool isLocalize = false;
	private string textProcess = string.Empty;
	
	public int CurrentRedactingMiniGame = 1;
	
	public static Vector2 standartScale = new Vector2(55f, 55f);
	public static Vector2 hoverScale = new Vector2(65f, 65f);
	
	
	[HideInInspector]
	[SerializeField]private ElementsMiniGame[] currentElements;
	[HideInInspector][SerializeField]
	private Transform EndedLabel;
	[HideInInspector][SerializeField]
	private Transform StartWindow;
	[HideInInspector][SerializeField]
	private Vector2 endedScale = Vector3.zero;
	[SerializeField][HideInInspector]
	private GameObject BackCollider;
	[HideInInspector][SerializeField]
	private GameObject PanelGame;
	[SerializeField][HideInInspector]
	private GameObject PlayCollider;
	[SerializeField][HideInInspector]
	private UISprite iconLabelGame;
	[SerializeField][HideInInspector]
	private Collider colLabelGame;
	
	
	[SerializeField]
	private UILabel balanceCurrentGame;
	[SerializeField]
	private UILabel descriptionMission;
	[SerializeField]
	private UILabel descriptionProcess;
	[SerializeField]
	private UILabel nameBonus;
	[HideInInspector][SerializeField]
	private ElementsMiniGame prefabElements;
	[SerializeField][HideInInspector]
	private Transform parentTransPosition;
	[SerializeField][HideInInspector]
	private Vector3[] positionInitializeElements;
	
	private int _balanceCurrentGame = 0;
	/// <summary>
	/// Slot of the element being dragged, or -1 after a drop.
	/// </summary>
	private int indexCurrentTouch = 0;
	private Vector3 startPosCurrentElements;
	public static bool ShowPanel = false;
	public static bool inputElements = false;
	public static bool StartingMiniGame = false;
	
	
	public void StartInit()
	{
		use = this;
		// startPos is the open window position; endPos, the ended label's position shifted 713
		// right and 400 down, is the collapsed position both slide directions use.
		startPos = StartWindow.localPosition;
		endPos = EndedLabel.localPosition;
		endPos.x += 713f;
		endPos.y -= 400f;
		
		SetValue(endPos, endedScale);
		// The label's current text becomes the default that is restored after a name clears.
		textProcess = descriptionProcess.text;
	}
	
	public static string SetNameElement {set{use._SetNameElement = value;}}
	private string _SetNameElement
	{
		set
		{

			// Ignored while the window is closed or sliding, since ShowPanel only turns true when
			// the open slide ends.
			if(!ShowPanel)return;
			
			if(!string.IsNullOrEmpty(value))
			{
				// A name shows at once; zeroing _fixEnd ends any pending wait, and lastFix keeps
				// it from overwriting the new text.
				lastFix = true;
				descriptionProcess.text = value;
				_fixEnd = 0;
			}
			else
			{
				// An empty value schedules a restore only if none is pending and no element is
				// being dragged.
				if(!_fix1 && !inputElements)
				{
					lastFix = false;
					StartCoroutine(delayFixStandartMessage());
				}
			}
		}
	}
	
	/// <summary>
	/// Polls every 0.15 s until 1.5 s have passed, then restores the default text unless a name was
	/// shown meanwhile.
	/// </summary>
	IEnumerator delayFixStandartMessage()
	{
		_fix1 = true;
		_fixEnd = Time.time + 1.5f;
		while(Time.time < _fixEnd)yield return new WaitForSeconds(0.15f);
		if(!lastFix) descriptionProcess.text = textProcess;
		_fix1 = false;
	}
	
	void SetValue(Vector3 pos, Vector2 scale)
	{
		StartWindow.localScale = scale;
		StartWindow.localPosition = pos;
	}
	
	public static int Starting {set
		{
			if(value > -1 && value < use.myGameMini.Length)
			use.StartingGame(value);
		}
	}
	
	/// <summary>
	/// Starts the game whose QuestName a quest waits for (EditorJobs offers it at the accept).
	/// </summary>
	public static string StartingQuest {set
		{
			// Starts each game whose QuestName matches, in index order, so with several matches
			// the last one is left running; nothing happens while use is unset.
			for(int i = 0; use != null && i < use.myGameMini.Length; i++)
				if(use.myGameMini[i].QuestName == value) use.StartingGame(i);
		}
	}
	
	public static void debugStarting()
	{
		use.StartingGame(use.CurrentRedactingMiniGame);
	}
	
	public static bool StatePanel{set{if(!value)	use.TurnWindow(); else  use.ShowWindow();}}
	
	/// <summary>
	/// Runs once, on the first StartingGame, and also replaces the default text captured in
	/// StartInit.
	/// </summary>
	void Localize()
	{
		nameBonus.text = LangXML.Label(467);
		descriptionProcess.text = textProcess = LangXML.Label(468);
	}
	
	void StartingGame(int indexGame)
	{
		ClearElementsGroup();
		indexCurrentMiniGame = indexGame;
		InstanceMiniGame(myGameMini[indexGame]);
		// The balance starts at the game's full bonus and afterwards only shrinks through error
		// costs.
		BalanceBonus = myGameMini[indexGame].CurrentMaxBonus;
		
		if(!isLocalize)
		{
			isLocalize = true;
			Localize();
		}
		
		descriptionMission.text = LangXML.Label(myGameMini[indexGame].IndexXMLTargetDescription);
		
		
		EndedLabel.gameObject.SetActiveRecursively(true);
		StartCoroutine(pCor.use.FlyIcon(EndedLabel, 10f));
		
		
		// Play counts as running and the finish as not yet reached, so the first finish product
		// triggers the finish sequence.
		StartingMiniGame = true;
		StateTab = true;
		FinishCurrentGame = false;
		
	}
	
	bool StateTab{set{iconLabelGame.enabled = value; colLabelGame.enabled = value;}}
	
	IEnumerator FinisProccesCurrentGame()
	{
		EndedLabel.gameObject.SetActiveRecursively(false);
		// Drop handling goes by the hit collider's name, so the back collider carries another name
		// during the finish and gets "Cl_12" back near the end.
		BackCollider.name = "Xx";
		Transform myEfects = Instantiate(Init.GetEffects(11), FinishElements.transform.position, Quaternion.identity) as Transform;
		// The balance pulses during a 4 s wait, then the panel hides and the finished element
		// alone stays shown for 2 s.
		StartCoroutine(Pulsing(balanceCurrentGame, 3));
		yield return new WaitForSeconds(4f);
		PanelGame.SetActiveRecursively(false);
		FinishElements.SetActiveRecursively(true);
		yield return new WaitForSeconds(2f);
		OtherSettings = false;
		// The payout is whatever balance remains after error costs.
		Player.Money += BalanceBonus;
		ClearElementsGroup();
		Destroy(myEfects.gameObject);
		SetValue(endPos, endedScale);
		BackCollider.name = "Cl_12";
		EditorJobs.RegisterPerformAction(myGameMini[indexCurrentMiniGame].QuestName);
		
		inputElements = false;
		StateTab = false;
		FinishCurrentGame = false;
	}
	
	void EndedGame()
	{
		
	}
	
	int BalanceBonus
	{
		get
		{
			return _balanceCurrentGame;
		}
		set
		{
			// Negative values are dropped, so neither the balance nor its "$" label goes below
			// zero through this setter.
			if(value > -1)
			{
				_balanceCurrentGame = value; 
				balanceCurrentGame.text = _balanceCurrentGame.ToString() + "$";
			}
		}
	}
	/// <summary>
	/// Begins a drag: the element's own input is switched off, its position saved for a possible
	/// return, and inputElements set, which also blocks the delayed text restore.
	/// </summary>
	int initDataElements
	{
		set
		{
			indexCurrentTouch = value;
			currentElements[indexCurrentTouch].ActiveInput = false;
			startPosCurrentElements = currentElements[value].PosGet;
			inputElements = true;
		}
	}
	
	/// <summary>
	/// Any negative value drops the current element, whatever its number.
	/// </summary>
	public static int Register {set{if(value > -1 )use.initDataElements = value; else use.breakCurrentElements = true;}}
	
	/// <summary>
	/// Casts a ray through the screen point from msCamera up to 4096 units and records the first
	/// hit collider's name; with no hit the result holds only Suffix -1.
	/// </summary>
	ControlTouch.pTouch InitInfoUp(Vector2 posCurrent)
	{
		ControlTouch.pTouch result = new ControlTouch.pTouch();
		result.Suffix = -1;
		myRayGUI = msCamera.GetRay(posCurrent);
		if(Physics.Raycast(myRayGUI, out infoHit, 4096f)) result.Add(infoHit.collider.name);
		return result;
	}
	
	Ray myRayGUI;
	RaycastHit infoHit;
	
	/// <summary>
	/// Handles a drop and does nothing unless a drag is active: a "Cl" hit sends the element home,
	/// an "El" hit tries a mix, and any other hit or none leaves it where it was dropped.
	/// </summary>
	bool breakCurrentElements{set{if(indexCurrentTouch > -1)
			{
				inputElements = false;
				ControlTouch.pTouch info = InitInfoUp(Input.mousePosition);
				currentElements[indexCurrentTouch].ActiveInput = true;
				if(info.Compare("Cl")){currentElements[indexCurrentTouch].SetPos = startPosCurrentElements;}
				else
				if(info.Compare("El"))
				{
					// Slots match product ids, so the recipe is looked up on the product dropped
					// onto, keyed by the dragged product's id.
					int resultId = myGameMini[indexCurrentMiniGame].usedProducts[info.Suffix].GetInteract(indexCurrentTouch);
					if(resultId > -1)
					{
						#region tapolop
						// Both inputs are destroyed, and the result is created in slot resultId at
						// the dragged element's position.
						Vector3 newPos = currentElements[indexCurrentTouch].PosGet;
						currentElements[info.Suffix].ElementsDestroy();
						currentElements[indexCurrentTouch].ElementsDestroy();
						AddElementsInMiniGame(true, resultId, myGameMini[indexCurrentMiniGame].usedProducts[resultId].nameIconProduct, newPos, myGameMini[indexCurrentMiniGame].usedProducts[resultId].strName);
						#endregion
						Instantiate(Init.GetEffects(12), currentElements[indexCurrentTouch].cachedTransform.position, Quaternion.identity);
						// FinishCurrentGame keeps the finish sequence from starting twice; the
						// finished name is shown before ShowPanel goes false, after which name
						// updates are ignored.
						if(myGameMini[indexCurrentMiniGame].usedProducts[resultId].FinishProduct && !FinishCurrentGame)
						{
							FinishCurrentGame = true;
							SoundManager.PlayGUI = msTrack.MGProductMixFinal;
							StartingMiniGame = false;
							FinishElements = currentElements[resultId].cachedTransform.gameObject;
							_SetNameElement = currentElements[resultId].descriptName;
							ShowPanel = false;
							MessageControl.Show(LangXML.Label(361) + BalanceBonus + "$", 3.5f);
							StartCoroutine(FinisProccesCurrentGame());
						}
						else 
						{
							SoundManager.PlayGUI = msTrack.MGProductGood;
							MessageControl.Show(LangXML.Label(354), 1.5f);
						}
					}
					else 
					{
						SoundManager.PlayGUI = msTrack.MGProductWrong;
						MessageControl.Show(LangXML.Label(355), 1.5f);
						// A fee is taken only if the balance stays at or above the minimum: with
						// balance 100, cost 30 and minimum 50 it drops to 70, then stays 70 since
						// 40 would be too low.
						if(BalanceBonus - myGameMini[indexCurrentMiniGame].costErrors >= myGameMini[indexCurrentMiniGame].minBalanceBonus)
						{
							BalanceBonus -= myGameMini[indexCurrentMiniGame].costErrors;
							StartCoroutine(startCostErrorShow(myGameMini[indexCurrentMiniGame].costErrors));
						}
						// A wrong mix always sends the dragged element home.
						currentElements[indexCurrentTouch].SetPos = startPosCurrentElements;
					}
				}
				// Cleared on every drop, so a later negative Register does nothing until the next
				// pick-up.
				indexCurrentTouch = -1;
				
			}
		}
	}
	
	/// <summary>
	/// Scales the label between 24 and 34 units in 0.35 s legs, swapping direction after each leg,
	/// then resets it to 24.
	/// </summary>
	IEnumerator Pulsing(UILabel curText, int count)
	{
		float ofSc = 10f;
		Vector2 startScale = startScaleCountBonus;
		// This local endedScale shadows the field of the same name.
		Vector2 endedScale = startScale;
		endedScale.x += ofSc;
		endedScale.y += ofSc;

		float rate = 1f / 0.35f;
		float t = 0f;
		int i = 0;
		do
		{
			while (t < 1f)
			{
				 t += rate * Time.smoothDeltaTime;
			 	curText.cachedTransform.localScale = Vector2.Lerp(startScale, endedScale, t);
				
				if (t > 0.99f) 
				{
		        	t = 1f;
		            curText.cachedTransform.localScale = endedScale;
		         }
				yield return null;
			}
			Vector2 buf = startScale;
			startScale = endedScale;
			endedScale = buf;
			t = 0f;
		}
		while (i++ < count * 2);
		curText.cachedTransform.localScale = startScaleCountBonus;
	}
	
	int curIndex = 0;
	bool procces = false;
	
	/// <summary>
	/// Takes the next label from pulCostsError in round-robin order so overlapping fees each get
	/// their own label.
	/// </summary>
	IEnumerator startCostErrorShow(int value)
	{
		
		UILabel lin = pulCostsError[curIndex];
		// A cost of 30 shows as "-30$".
		lin.text = (-value).ToString() + "$";
		curIndex++;
		if(curIndex == pulCostsError.Length) curIndex = 0;
		Transform curTrans = lin.cachedTransform;
		curTrans.localPosition = startPosCost;
		lin.color = new Color(1f, 0f, 0f, 1f);
		lin.enabled = true;
		
		
		float rate = 1f / 1.2f;
		float t = 0f;
		
		// The label moves from x 135 to 175 over 1.2 s while alpha falls from 1 to 0.
		while (t < 1f)
		{
			 t += rate * Time.smoothDeltaTime;
		 	curTrans.localPosition = Vector2.Lerp(startPosCost, endPosCost, t);
			lin.alpha = 1f - t;
			if(t>0.99f)
			{
				t = 1f;
				curTrans.localPosition = endPosCost;
			}
			yield return null;
		}
		lin.enabled = false;
		// Resting position between uses.
		curTrans.localPosition = endPulPos;
		
	}
	
	[SerializeField]
	private UILabel[] pulCostsError;
	
	[SerializeField]private MiniGameCragt[] myGameMini;
	
	private Transform linkTransInstantEl;
	/// <summary>
	/// Destroys each non-null element, then drops the array; a null array is left as it is.
	/// </summary>
	private void ClearElementsGroup()
	{
		if(currentElements != null)
		{
			for(int i = 0; i < currentElements.Length; i++)
			   {if(currentElements[i] != null) currentElements[i].ElementsDestroy();}
		}
		currentElements = null;
	}
	
	/// <summary>
	/// Picks the element up through Register and returns its transform.
	/// </summary>
	public static Transform GetElements(int index)
	{
		Register = index;
		return use.currentElements[index].cachedTransform;
	}
	
	/// <summary>
	/// Lerps the window's position and scale over valueTime, snapping to the end at t &gt; 0.99.
	/// </summary>
	IEnumerator toTutnWindow(Vector3 startPos, Vector3 endPos, Vector2 endedSc, float valueTime, bool state)
	{
		float rate = 1f / valueTime;
		float t = 0f;
		Vector3 startScale = StartWindow.localScale;
		while (t < 1f)
		{
			 t += Time.deltaTime * rate;
			StartWindow.localPosition = Vector3.Lerp(startPos, endPos, t);
			StartWindow.localScale = Vector2.Lerp(startScale, endedSc, t);
		
			if (t > 0.99f) 
			{
				t = 1f;
				SetValue(endPos, endedSc);
			}
		  yield return null;
		}
		// After closing, the panel goes inactive and the tab returns; after opening, colliders and
		// drag settings are enabled.
		if(!state){ChangeShowPanel = false;}
		else {OtherSettings = true;}
		// ShowPanel and procces change only now, so name updates and new slides wait for the slide
		// to end.
		ShowPanel = state;
		procces = false;
	}
	
	
	void TurnWindow()
	{
		
		// Closing is refused mid-slide or during the finish sequence; colliders and drag settings
		// are turned off before sliding.
		if(ShowPanel && !procces && !FinishCurrentGame)
		{	
			procces = true;
			OtherSettings = false;
			StartCoroutine(toTutnWindow(startPos, endPos, endedScale, 0.4f, false));
		}
	}
	
	void ShowWindow()
	{
		// The panel is activated before the window grows from the collapsed point to full scale at
		// startPos.
		if(!ShowPanel && !procces)
		{
			procces = true;
			ChangeShowPanel = true;
			StartCoroutine(toTutnWindow(endPos, startPos, Vector2.one, 0.4f, true));
		}
	}
	/// <summary>
	/// Switches the back and play colliders and DragCamera.ShowWindow together.
	/// </summary>
	bool OtherSettings{set{BackCollider.active = value; PlayCollider.active = value; DragCamera.ShowWindow = value;}}
	
	/// <summary>
	/// The game label tab is always set opposite to the panel.
	/// </summary>
	bool ChangeShowPanel{set{PanelGame.SetActiveRecursively(value); StateTab = !value;}}
	
	
	private Vector3 startPos;
	private Vector3 endPos;
	
	//**********INSTANCING FORM*************
	private Vector2 startScaleCountBonus = new Vector2(24f, 24f);
	
	private Vector2 startPosCost = new Vector2(135f, 192f);
	private Vector2 endPosCost = new Vector2(175f, 192f);
	
	private Vector2 endPulPos = new Vector2(1500f, 192f);
	
	/// <summary>
	/// Creates an element without storing it; used outside play mode, where no element array
	/// exists.
	/// </summary>
	private void AddElementsInMiniGame(int idProduct, string iconName, Vector3 localPos, string descriptName)
	{
		CreateElements(idProduct, iconName, localPos, descriptName);
	}
	
	private void AddElementsInMiniGame(bool inControl, int idProduct, string iconName, Vector3 localPos, string descriptName)
	{
		ElementsMiniGame e = CreateElements(idProduct, iconName, localPos, descriptName);
		if(inControl)currentElements[idProduct] = e;
	}
	
	/// <summary>
	/// Stores the element in its product slot and sets its State flag.
	/// </summary>
	private void AddElementsInMiniGame(bool inControl, bool StateInstance, int idProduct, string iconName, Vector3 localPos, string descriptName)
	{
		ElementsMiniGame e = CreateElements(idProduct, iconName, localPos, descriptName);
		if(inControl)currentElements[idProduct] = e;
		currentElements[idProduct].State = StateInstance;
	}
	
	private ElementsMiniGame CreateElements(int indexEl, string iconName, Vector3 localPos, string descriptName)
	{
		ElementsMiniGame e = Instantiate(prefabElements) as ElementsMiniGame;
		e.cachedTransform.parent = parentTransPosition;
		// The name is "El_" plus the slot, e.g. "El_4", which InitInfoUp reports when that element
		// is hit.
		e.StartInit("El_" + indexEl, iconName, localPos, descriptName);
		return  e;
	}
	
	bool FinishCurrentGame;
	GameObject FinishElements;
	
	/// <summary>
	/// Places only start products, at random positions taken in pairs: with 9 positions (maxIndex
	/// 8), successive products pick from 0–1, 2–3, 4–5, 6–7, then back to 0–1.
	/// </summary>
	private void InstanceMiniGame(MiniGameCragt MG)
	{
		ClearElementsGroup();
		int curIndex = 0;
		const int PlaceStep = 2;
		int maxIndex = positionInitializeElements.Length - 1;
		
		bool isPlay = Application.isPlaying;
		
		if(isPlay) currentElements = new ElementsMiniGame[MG.CountProducts];
		
		for(int i = 0; i < MG.CountProducts; i++)
		{
			if (MG.usedProducts[i].StartGameProduct)
			{
				if(isPlay)
				{
					// Random.Range on ints excludes its upper bound, so only curIndex or curIndex
					// + 1 can be picked.
					AddElementsInMiniGame(true, false, i, MG.usedProducts[i].nameIconProduct, positionInitializeElements[Random.Range(curIndex, curIndex + PlaceStep)], MG.usedProducts[i].strName);
				}
				else
				{
					AddElementsInMiniGame(i, MG.usedProducts[i].nameIconProduct, positionInitializeElements[Random.Range(curIndex, curIndex + PlaceStep)], MG.usedProducts[i].strName);
				}	
				
				curIndex += PlaceStep;
				// From 6 the index becomes 8, and 8 + 2 > 8 resets it to 0, so the last position
				// is not used here.
				if(curIndex + PlaceStep > maxIndex) curIndex = 0;
			}
		}
	}
}
