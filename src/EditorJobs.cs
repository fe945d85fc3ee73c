using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Quest engine. The quests are inspector data of this object, and a quest's id (the numbers of
/// IdentifierQuest) is its index in myTasks. The game reports its events through the Register*
/// statics and CorrectInstantiateObject; a condition counts an event when its type and id string
/// match. Quest states: None (not given), Start (given, icon on the left panel), Accept (in
/// process, conditions count), Finish (every condition done, award waits), confirmFinish (paid).
/// </summary>
public class EditorJobs : MonoBehaviour
{
	public enum typeCondition
	{
		CounterObject,
		InputButton,
		InstanceObject,
		PerformAction
	}

	[System.Serializable]
	public class myTaskCondition
	{
		public string strConditionTitle = string.Empty;
		public typeCondition myType = typeCondition.PerformAction;
		public string idCondition = string.Empty;			// имя объекта или действия, которое сообщает игра
		public int countFormalAction = 1;					// сколько нужно
		public int countCurrentAction = 0;					// сколько сделано
		public bool CounterNum = false;						// показывать счётчик в окне
		public bool HelpsShow = false;						// кнопка помощи в окне
		public string nameHelpObject = string.Empty;		// объект, над которым встаёт стрелка помощи
		public Vector3 posHelpArrow = Vector3.zero;
		public bool GetCorrect = false;						// условие выполнено
	}

	[System.Serializable]
	public class myTasksGame
	{
		public string strTitle = string.Empty;
		public string strDescription = string.Empty;
		public string nameIcon = string.Empty;				// спрайт иконки на левой панели
		public StateTask myState = StateTask.None;
		public bool AcceptQuest = false;
		public bool QuestRepeat = false;
		public myTaskCondition[] ListCondition = new myTaskCondition[0];
		public RequiredDescription[] ListFinishAwards = new RequiredDescription[0];
		public int TrainingAccept = -1;						// обучение на следующий тап после принятия
		public int StoreFinish = -1;						// сюжет после получения награды
		public int[] NextQuest = new int[0];				// квесты, которые выдаются после награды
		public int FinishLocation = 0;						// локация, которую завершает оплата квеста (0 нет)

		public int countCondition { get { return ListCondition.Length; } }
		public int CountFinishAwards { get { return ListFinishAwards.Length; } }
	}

	public static EditorJobs use = null;
	public static bool showCurrentWindow = false;

	public myTasksGame[] myTasks = new myTasksGame[0];
	[SerializeField] InitQuts WindowTask = null;			// окно квеста, панель 4
	[SerializeField] InitQuts WindowFinish = null;			// окно награды, панель 5
	[SerializeField] SliderIcon PanelTask = null;			// иконки квестов слева
	[SerializeField] string prefixIconTask = "Ts";			// два символа, как PrefixTouch.TaskShow
	[SerializeField] string nameIconDone = "Done";			// дочерний спрайт иконки: квест выполнен
	[SerializeField] ArrowHelpsQuest ArrowGUI = null;
	[SerializeField] ArrowHelpsQuest ArrowWorld = null;
	[SerializeField] Transform[] ParentArrowGUI = new Transform[0];

	int currentShow = -1;		// квест в окне
	int currentFinish = -1;		// квест в окне награды
	Dictionary<int, List<Collider>> controlEnable = new Dictionary<int, List<Collider>>();

	void Awake()
	{
		use = this;
	}

	void Start()
	{
		// Icons for the quests already given, e.g. set to Start in the inspector.
		for (int i = 0, n = myTasks.Length; i < n; i++)
		{
			if (myTasks[i].myState == StateTask.Start || myTasks[i].myState == StateTask.Accept || myTasks[i].myState == StateTask.Finish)
			{
				AddIcon(i);
			}
		}
	}

	#region state
	static myTasksGame GetTask(int id)
	{
		return (use != null && id > -1 && id < use.myTasks.Length) ? use.myTasks[id] : null;
	}

	/// <summary>
	/// Paid quests read as Finish, so the objects of a quest see one finished state.
	/// </summary>
	public static StateTask idActiveState(int id)
	{
		myTasksGame t = GetTask(id);
		if (t == null) return StateTask.None;
		return t.myState == StateTask.confirmFinish ? StateTask.Finish : t.myState;
	}

	public static bool idFinishQuest(int id)
	{
		return idActiveState(id) == StateTask.Finish;
	}

	public static bool idFinishQuest(IdentifierQuest id)
	{
		return idFinishQuest((int)id);
	}

	public static bool idProcessing(int id)
	{
		return idActiveState(id) == StateTask.Accept;
	}

	public static bool idProcessing(IdentifierQuest id)
	{
		return idProcessing((int)id);
	}

	/// <summary>
	/// Given and not finished: accepted or still waiting for the accept.
	/// </summary>
	public static bool idStartingQuest(IdentifierQuest id)
	{
		StateTask s = idActiveState((int)id);
		return s == StateTask.Start || s == StateTask.Accept;
	}

	/// <summary>
	/// True from the accept until the award is paid, finished quests included.
	/// </summary>
	public static bool AcceptingQuest(int id)
	{
		myTasksGame t = GetTask(id);
		return t != null && t.AcceptQuest;
	}

	public static bool idAcceptingQuest(int id)
	{
		return AcceptingQuest(id);
	}

	public static bool idAcceptingQuest(IdentifierQuest id)
	{
		return AcceptingQuest((int)id);
	}

	static myTaskCondition GetCondition(int id, int indexCondition)
	{
		myTasksGame t = GetTask(id);
		return (t != null && indexCondition > -1 && indexCondition < t.countCondition) ? t.ListCondition[indexCondition] : null;
	}

	public static bool idFinishCondition(int id, int indexCondition)
	{
		myTaskCondition c = GetCondition(id, indexCondition);
		return c != null && c.GetCorrect;
	}

	public static bool idFinishCondition(IdentifierQuest id, int indexCondition)
	{
		return idFinishCondition((int)id, indexCondition);
	}

	/// <summary>
	/// What is left to do on a condition, e.g. 3 of 5 done gives 2.
	/// </summary>
	public static int idBalanceCondition(IdentifierQuest id, int indexCondition)
	{
		myTaskCondition c = GetCondition((int)id, indexCondition);
		return c != null ? c.countFormalAction - c.countCurrentAction : 0;
	}

	public static void idFixFinishCondition(int id, int indexCondition)
	{
		myTaskCondition c = GetCondition(id, indexCondition);
		if (c != null)
		{
			use.SetCondition(id, indexCondition, c.countFormalAction);
		}
	}

	/// <summary>
	/// Sets a condition's count (clamped to what is needed) and finishes the quest when all are done.
	/// </summary>
	public static void SetCountCondition(int id, int indexCondition, int value)
	{
		if (GetCondition(id, indexCondition) != null)
		{
			use.SetCondition(id, indexCondition, value);
		}
	}

	/// <summary>
	/// A quest item bought in the shop: the first condition not yet done is done.
	/// </summary>
	public static void QuestProccessingSet(int id)
	{
		if (idProcessing(id))
		{
			myTasksGame t = GetTask(id);
			for (int i = 0; i < t.countCondition; i++)
			{
				if (!t.ListCondition[i].GetCorrect)
				{
					idFixFinishCondition(id, i);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The collider is switched on when the quest is accepted.
	/// </summary>
	public static void AddToControlEnable(int id, Collider col)
	{
		if (use == null || col == null) return;
		List<Collider> list;
		if (!use.controlEnable.TryGetValue(id, out list))
		{
			list = new List<Collider>();
			use.controlEnable[id] = list;
		}
		if (!list.Contains(col)) list.Add(col);
	}

	public static void AddToControlEnable(IdentifierQuest id, Collider col)
	{
		AddToControlEnable((int)id, col);
	}

	/// <summary>
	/// A used item opens the object of a quest in process to clicks (the gold mine of location 1
	/// stays closed while its quest is only accepted).
	/// </summary>
	public static void QuestAdditional(IdentifierQuest id, Transform tr)
	{
		if (idProcessing(id) && tr.collider != null)
		{
			tr.collider.enabled = true;
		}
	}
	#endregion

	#region register
	public static void RegisterCounterObject(string id)
	{
		RegisterCounterObject(id, 1);
	}

	public static void RegisterCounterObject(string id, int count)
	{
		if (use) use.CorrectInstantiateObject(id, typeCondition.CounterObject, count);
	}

	public static void RegisterInputButton(string id)
	{
		RegisterInputButton(id, 1);
	}

	public static void RegisterInputButton(string id, int count)
	{
		if (use) use.CorrectInstantiateObject(id, typeCondition.InputButton, count);
	}

	public static void RegisterInstanceObject(string id)
	{
		if (use) use.CorrectInstantiateObject(id, typeCondition.InstanceObject, 1);
	}

	public static void RegisterPerformAction(string id)
	{
		RegisterPerformAction(id, 1);
	}

	public static void RegisterPerformAction(string id, int count)
	{
		if (use) use.CorrectInstantiateObject(id, typeCondition.PerformAction, count);
	}

	/// <summary>
	/// Counts an event on every condition of the quests in process whose type and id match.
	/// </summary>
	public void CorrectInstantiateObject(string id, typeCondition type, int count)
	{
		if (string.IsNullOrEmpty(id) || count < 1) return;
		for (int i = 0, n = myTasks.Length; i < n; i++)
		{
			if (myTasks[i].myState != StateTask.Accept) continue;
			myTaskCondition[] list = myTasks[i].ListCondition;
			for (int j = 0; j < list.Length; j++)
			{
				if (!list[j].GetCorrect && list[j].myType == type && list[j].idCondition.Equals(id))
				{
					SetCondition(i, j, list[j].countCurrentAction + count);
				}
			}
		}
	}

	void SetCondition(int id, int indexCondition, int value)
	{
		myTasksGame t = myTasks[id];
		myTaskCondition c = t.ListCondition[indexCondition];
		c.countCurrentAction = Mathf.Min(value, c.countFormalAction);
		c.GetCorrect = c.countCurrentAction >= c.countFormalAction;
		if (showCurrentWindow && currentShow == id)
		{
			WindowTask.ChangeCurrentCounterCondition(indexCondition, c.countCurrentAction, c.GetCorrect);
		}
		CorrectFinish(id);
	}

	void CorrectFinish(int id)
	{
		myTasksGame t = myTasks[id];
		if (t.myState != StateTask.Accept) return;
		for (int i = 0; i < t.countCondition; i++)
		{
			if (!t.ListCondition[i].GetCorrect) return;
		}
		t.myState = StateTask.Finish;
		if (id == (int)IdentifierQuest.buyBaloonLoc4) CopterEvil.stateMyShooting = true;	// as CopterEvil.Start reads it
		SoundManager.PlayGUI = msTrack.QuestFinish;
		if (PanelTask) PanelTask.StateIconShow(NameIcon(id), nameIconDone, true);
	}
	#endregion

	#region window
	string NameIcon(int id)
	{
		return prefixIconTask + "_" + id;
	}

	void AddIcon(int id)
	{
		if (PanelTask)
		{
			PanelTask.AddTaskIcon(NameIcon(id), myTasks[id].nameIcon, !myTasks[id].AcceptQuest);
			if (myTasks[id].myState == StateTask.Finish) PanelTask.StateIconShow(NameIcon(id), nameIconDone, true);
		}
	}

	/// <summary>
	/// Gives a quest: not given yet, or a paid repeatable one.
	/// </summary>
	void StartQuest(int id)
	{
		myTasksGame t = GetTask(id);
		if (t != null && (t.myState == StateTask.None || (t.myState == StateTask.confirmFinish && t.QuestRepeat)))
		{
			t.myState = StateTask.Start;
			t.AcceptQuest = false;
			for (int i = 0; i < t.countCondition; i++)
			{
				t.ListCondition[i].countCurrentAction = 0;
				t.ListCondition[i].GetCorrect = false;
			}
			AddIcon(id);
			SoundManager.PlayGUI = msTrack.QuestAdd;
		}
	}

	public void FromStoryRunQuest(int id)
	{
		StartQuest(id);
		if (idActiveState(id) != StateTask.None) ShowWindowTask(id);
	}

	/// <summary>
	/// A finished quest opens the award window, any other given quest the quest window.
	/// </summary>
	public void ShowWindowTask(int id)
	{
		myTasksGame t = GetTask(id);
		if (t == null || t.myState == StateTask.None || t.myState == StateTask.confirmFinish) return;
		if (t.myState == StateTask.Finish)
		{
			currentFinish = id;
			WindowFinish.InitObject(t.ListFinishAwards, t.strTitle, t.strDescription, t.QuestRepeat);
		}
		else
		{
			currentShow = id;
			WindowTask.InitObject(t);
			showCurrentWindow = true;
		}
		ControlTouch.myWindow = TypeWindowCurrent.ActiveAction;
	}

	/// <summary>
	/// Accepts the quest shown in the window.
	/// </summary>
	public static void AcceptTrue()
	{
		if (use) use.AcceptCurrentTask();
	}

	void AcceptCurrentTask()
	{
		myTasksGame t = GetTask(currentShow);
		if (t == null || t.AcceptQuest) return;
		t.AcceptQuest = true;
		if (t.myState == StateTask.Start) t.myState = StateTask.Accept;
		SoundManager.PlayGUI = msTrack.QuestAccept;
		if (showCurrentWindow) WindowTask.AcceptInput();
		List<Collider> list;
		if (controlEnable.TryGetValue(currentShow, out list))
		{
			foreach (Collider col in list)
			{
				if (col) col.enabled = true;
			}
		}
		if (PanelTask) PanelTask.DeleteAnim(NameIcon(currentShow));
		if (t.TrainingAccept > -1) ControlTouch.startShowTraining = t.TrainingAccept;
		OfferGame(currentShow);
		CorrectFinish(currentShow);
	}

	/// <summary>
	/// Offers the game that an open condition of the quest waits for, by the name the game reports
	/// at its end: the mini-game icon, a production game, the balloon or signal-rocket panel, the
	/// fishing; the boxes' quest, a box storage in the car's quest cell (the way to a box container);
	/// the evil copter's attack.
	/// </summary>
	void OfferGame(int id)
	{
		foreach (myTaskCondition c in myTasks[id].ListCondition)
		{
			if (c.GetCorrect) continue;
			string n = c.idCondition;
			if (n == "RadioMG") ControlWindow.StateRadioGame = true;
			else if (n == "PuzzleMG") ControlWindow.StatePuzzleGame = true;
			else if (n == "ObeliskMG") ControlWindow.StateObeliskGame = true;
			else if (n == "FindAltair") ControlWindow.StateBaloonPanel = true;
			else if (n == "GunSignalTrue") ControlWindow.StateGunPanel = true;
			else if (n == myGameIDs.indCountFishCatch) StaticMethods.ActivatedFishing();
			else if (n == "BoxUseAL") CommandCar.use.AddQuestResources(GameResources.BoxStorage, 1, "Box storage", 50, 1);
			else if (n == "EvilDelete") CopterEvil.startAttacsBaloon = true;
			else GUIProductionMini.StartingQuest = n;
		}
	}

	/// <summary>
	/// A location starts (the game loaded or a location entered): the icons of the given quests,
	/// and the games that the accepted quests still wait for are offered again.
	/// </summary>
	public static void StartLocation()
	{
		if (use == null) return;
		if (use.PanelTask) use.PanelTask.ClearPanel();
		for (int i = 0, n = use.myTasks.Length; i < n; i++)
		{
			StateTask s = use.myTasks[i].myState;
			if (s == StateTask.Start || s == StateTask.Accept || s == StateTask.Finish) use.AddIcon(i);
			if (s == StateTask.Accept) use.OfferGame(i);
		}
	}

	/// <summary>
	/// Keeps the quests with the player's data: the state of quest i as an int under key + "q" + i,
	/// the count of its condition j under key + "q" + i + "_" + j. Load reads them back; a quest
	/// counts as accepted from Accept until it is paid.
	/// </summary>
	public static void PlayerData(ModeInfo mode, string key)
	{
		if (use == null) return;
		for (int i = 0, n = use.myTasks.Length; i < n; i++)
		{
			myTasksGame t = use.myTasks[i];
			string k = key + "q" + i;
			if (mode == ModeInfo.Save)
			{
				PreviewLabs.PlayerPrefs.SetInt(k, (int)t.myState);
				for (int j = 0; j < t.countCondition; j++) PreviewLabs.PlayerPrefs.SetInt(k + "_" + j, t.ListCondition[j].countCurrentAction);
				continue;
			}
			t.myState = (StateTask)PreviewLabs.PlayerPrefs.GetInt(k, (int)t.myState);
			t.AcceptQuest = t.myState == StateTask.Accept || t.myState == StateTask.Finish;
			for (int j = 0; j < t.countCondition; j++)
			{
				myTaskCondition c = t.ListCondition[j];
				c.countCurrentAction = PreviewLabs.PlayerPrefs.GetInt(k + "_" + j, c.countCurrentAction);
				c.GetCorrect = c.countCurrentAction >= c.countFormalAction;
			}
		}
	}

	/// <summary>
	/// Pays the award of the quest in the award window; the third award of a repeatable quest is
	/// scaled by the location, as InitQuts shows it.
	/// </summary>
	public void AcceptFinishQuest()
	{
		myTasksGame t = GetTask(currentFinish);
		if (t == null || t.myState != StateTask.Finish) return;
		int id = currentFinish;
		currentFinish = -1;
		for (int i = 0; i < t.CountFinishAwards; i++)
		{
			RequiredDescription aw = t.ListFinishAwards[i];
			Player.AddCount(aw.myTypeRes, !t.QuestRepeat || i != 2 ? aw.countRes : aw.countRes * Player.lastLocationInputGame);
		}
		t.myState = StateTask.confirmFinish;
		t.AcceptQuest = false;		// paid: its wounded man or its copter no longer shows
		// lastLocationGameFinish is the highest open location, as msMap and the map's bound read it
		if (t.FinishLocation > 0) Player.lastLocationGameFinish = Mathf.Max(Player.lastLocationGameFinish, t.FinishLocation + 1);
		SoundManager.PlayGUI = msTrack.QuestConfirm;
		if (PanelTask) PanelTask.DeleteTaskIcon(NameIcon(id));
		ControlWindow.DisablePanel(5);
		if (t.QuestRepeat) StartQuest(id);
		for (int i = 0; i < t.NextQuest.Length; i++)
		{
			StartQuest(t.NextQuest[i]);
		}
		ControlWindow.StartingShowStore(t.StoreFinish);
	}

	public void UpIconSystem()
	{
		if (PanelTask) PanelTask.UpPanelIcon();
	}

	public void DownIconSystem()
	{
		if (PanelTask) PanelTask.DownPanelIcon();
	}

	public void StartTraining(float delay, int indexTraining)
	{
		StartCoroutine(DelayTraining(delay, indexTraining));
	}

	IEnumerator DelayTraining(float delay, int indexTraining)
	{
		yield return new WaitForSeconds(delay);
		TrainingGamePlay.StartShow(indexTraining);
	}

	/// <summary>
	/// An arrow under ParentArrowGUI[indexParent] at a local position; onlyOne keeps a parent to one arrow.
	/// </summary>
	public void InstArrowGUI(int indexParent, Vector3 posArrow, bool guiArrow, int timeDestroy, bool onlyOne)
	{
		Transform parentArrow = ParentArrowGUI[indexParent];
		if (onlyOne && parentArrow.FindChild("Arrow")) return;
		ArrowHelpsQuest arrowObj = Instantiate(guiArrow ? ArrowGUI : ArrowWorld) as ArrowHelpsQuest;
		arrowObj.transform.parent = parentArrow;
		arrowObj.StartInitMovedType(ArrowHelpsQuest.typeMoved.NoneType, posArrow, timeDestroy);
		arrowObj.name = "Arrow";
	}

	/// <summary>
	/// Help of a condition of the shown quest: closes the window and points at the object.
	/// </summary>
	public static int ShowHelpsArrow
	{
		set
		{
			myTaskCondition c = use != null ? GetCondition(use.currentShow, value) : null;
			if (c == null || string.IsNullOrEmpty(c.nameHelpObject)) return;
			GameObject findObject = GameObject.Find(c.nameHelpObject);
			if (findObject)
			{
				ControlWindow.DisablePanel(4);
				Transform tr = findObject.transform;
				if (!tr.FindChild("Arrow"))
				{
					ArrowHelpsQuest arrowObj = Instantiate(use.ArrowWorld) as ArrowHelpsQuest;
					arrowObj.transform.parent = tr;
					arrowObj.StartInit(c.posHelpArrow, false, 15f);
					arrowObj.name = "Arrow";
				}
			}
		}
	}
	#endregion

	#region mine
	/// <summary>
	/// Which mine panel line a condition feeds: blocks destroyed or depth, else -1.
	/// </summary>
	static int MineLine(string id)
	{
		if (id.Equals(myGameIDs.indBlockDestroyMine)) return (int)InfoQuestPanel.eNamesPanel.DestroyBoxes;
		if (id.Equals(myGameIDs.indDepthMine)) return (int)InfoQuestPanel.eNamesPanel.Depth;
		return -1;
	}

	/// <summary>
	/// The first quest in process with an open mine condition, or -1.
	/// </summary>
	public static int GetInfoMineTask
	{
		get
		{
			if (use == null) return -1;
			for (int i = 0, n = use.myTasks.Length; i < n; i++)
			{
				if (use.myTasks[i].myState != StateTask.Accept) continue;
				foreach (myTaskCondition c in use.myTasks[i].ListCondition)
				{
					if (!c.GetCorrect && MineLine(c.idCondition) > -1) return i;
				}
			}
			return -1;
		}
	}

	/// <summary>
	/// The open mine conditions of a quest: the target and what was already done before this dive.
	/// </summary>
	public static InfoQuestPanel[] ReturnInfoMinePanel(int id)
	{
		List<InfoQuestPanel> ret = new List<InfoQuestPanel>();
		myTasksGame t = GetTask(id);
		if (t != null)
		{
			foreach (myTaskCondition c in t.ListCondition)
			{
				int line = MineLine(c.idCondition);
				if (!c.GetCorrect && line > -1)
				{
					ret.Add(new InfoQuestPanel((InfoQuestPanel.eNamesPanel)line, c.countFormalAction, c.countCurrentAction));
				}
			}
		}
		return ret.ToArray();
	}
	#endregion
}
