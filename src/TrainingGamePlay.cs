/*
 * Shows tutorial hints from the myInfo table through a single scene instance stored in the static
 * use, which StartInit must set before any static call. StartShow and LastShow pick a hint by
 * index. SetCurrentTraining skips hints already dismissed, records the index, and fills and shows
 * the panel unless certain windows are open. InputButton either dismisses the current hint with
 * code 19 or, for other codes, places helper arrows on named world objects or on the GUI panel, as
 * listed for that entry.
 */
using UnityEngine;

public class TrainingGamePlay : MonoBehaviour
{
	public static bool Show = false;
	[SerializeField]
	private ArrowHelpsQuest ArrowGUI = null;
	[SerializeField]
	private ArrowHelpsQuest ArrowWorld = null;
	
	static TrainingGamePlay use = null;
	[SerializeField]
	private InfoTraining[] myInfo = null;
	GameObject linkCurrent = null;
	public UILabel myText = null;
	public GameObject nameInd = null;
	[SerializeField]
	private Transform linkTreilFinding = null;
	[SerializeField]
	private Transform GUIPanel = null;
	
	/// <summary>
	/// Static so that LastShow can reshow the last chosen hint; while it is -1, LastShow does
	/// nothing because the setter rejects out-of-range values.
	/// </summary>
	static int currentTraining = -1;
	int countTraining = 0;
	
	/// <summary>
	/// When set, the hint is shown even if window 4, 6, 7 or 8 is open; it is cleared after one
	/// such show and on disable.
	/// </summary>
	public static bool showBlocked = false;
	
	Vector3 posStartTreil = new Vector3(-1.8f, -2.02f, 2.5f);
	void OnDisable()
	{
		Show = false;
		showBlocked = false;
	}
	
	#region init and show
	
	public void StartInit()
	{
		use = this;
		countTraining = myInfo.Length;
	}
	
	public static void StartShow(int indexInitTraining)
	{
		use.SetCurrentTraining = indexInitTraining;
		SoundManager.PlayGUI = msTrack.winOpenHelp;
	}
	
	[ContextMenu("jksdgjdsfngndn")]
	void CopyNew()
	{
		SetCurrentTraining = 3;
	}
	
	GameObject Active
	{
		get
		{
			if(linkCurrent == null)
			{
				linkCurrent = this.gameObject;
			}
			return linkCurrent;
		}
	}
	
	public static void LastShow()
	{
		use.SetCurrentTraining = currentTraining;
	}
	
	int SetCurrentTraining
	{
		set
		{
			// Out-of-range indices and hints whose ShowFirst is set are ignored. currentTraining
			// is recorded even when display is blocked, so LastShow can retry the hint later.
			if(value > -1 && value < countTraining && !myInfo[value].ShowFirst)
			{
				currentTraining = value;
				bool blocked = ControlWindow.atLeastOneActive(new int[]{4, 6, 7, 8}) && !showBlocked;
				if(!blocked)
				{
					myText.text = LangXML.Label(myInfo[value].IndexXMLText);
					Active.SetActiveRecursively(true);
					
					// Without arrows the indicator is hidden; with arrows it is renamed "Ed_" plus
					// the index, for example Ed_3.
					if(!myInfo[value].ArrowTrue)
						nameInd.SetActiveRecursively(false);
					else
						nameInd.name = "Ed_"+value;
					
					Show = true;
					if(showBlocked)
						showBlocked = false;
				}
			}
		}
	}
	#endregion
	#region arrow
	int SetCorrectInput
	{
		set
		{
			// Treats the value as a myInfo index and spawns each listed arrow; a null arrow list
			// gives zero iterations.
			if(value > -1 && value < countTraining)
			{
				InfoArrowShow[] curArrow = myInfo[value].myListArrow;
				int countCorr = (curArrow != null) ? (curArrow.Length) : (0);
				for(int indexArrow = 0; indexArrow < countCorr; indexArrow++)
				{
					if(curArrow[indexArrow].myTypeArrow != typeArrowTraining.None)
					{
						string nameObject = curArrow[indexArrow].FindObjectName;
						if((curArrow[indexArrow].myTypeArrow == typeArrowTraining.World) && !string.IsNullOrEmpty(nameObject))
						{
							// TagsFind chooses a lookup by tag instead of by name.
							GameObject findObject = (!curArrow[indexArrow].TagsFind) ? 
								(GameObject.Find(nameObject)) : (GameObject.FindGameObjectWithTag(nameObject));
							
							if(findObject != null)
							{
								Transform findObjTransform = findObject.transform;
								// A child named Arrow marks an object that already has one, so
								// repeated input adds no duplicate.
								if(!findObjTransform.FindChild("Arrow"))
								{
									ArrowHelpsQuest arrowObj = Instantiate(ArrowWorld) as ArrowHelpsQuest;
									arrowObj.transform.parent = findObjTransform;
									arrowObj.StartInit(curArrow[indexArrow].posFixing, false, 15f);
									arrowObj.name = "Arrow";
								}
								
								// Launches a trail from a fixed screen point at depth 45 and moves
								// it, over 0.5, to the arrow's offset from the object.
								if(linkTreilFinding != null)
								{
									Vector3 posScreen = msCamera.ScreenPoint(posStartTreil);
									Vector3 currentPoint = Camera.main.ScreenToWorldPoint(new Vector3(posScreen.x, posScreen.y, 45.0f));
									Transform instanceObject = Instantiate(linkTreilFinding, currentPoint, Quaternion.Euler(270, 0, 0)) as Transform;
									StartCoroutine(MovedObject.use.ToPoint(MoveType.Time, 0.5f, instanceObject, findObjTransform.position + curArrow[indexArrow].posFixing));
								}
							}
						}
						else
						{
							if(curArrow[indexArrow].myTypeArrow == typeArrowTraining.GUI)
							{
								// GUI arrows are placed only while the panel is active and has no
								// Arrow child yet.
								if(GUIPanel.gameObject.active)
								{
									if(!GUIPanel.FindChild("Arrow"))
									{
										ArrowHelpsQuest arrowObj = Instantiate(ArrowGUI) as ArrowHelpsQuest;
										arrowObj.transform.parent = GUIPanel;
										arrowObj.StartInitMovedType(curArrow[indexArrow].myTypeGUIArrow, curArrow[indexArrow].posFixing, 10f);
										arrowObj.name = "Arrow";
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	public static void ArrowStart(ArrowHelpsQuest.typeMoved typeMoved, Vector3 posFix, float timeDestr)
	{
		use._ArrowStart(typeMoved, posFix, timeDestr);
	}
	
	void _ArrowStart(ArrowHelpsQuest.typeMoved typeMoved, Vector3 posFix, float timeDestr)
	{
		if(GUIPanel.gameObject.active)
		{
			if(!GUIPanel.FindChild("Arrow"))
			{
				ArrowHelpsQuest arrowObj = Instantiate(ArrowGUI) as ArrowHelpsQuest;
				arrowObj.transform.parent = GUIPanel;
				arrowObj.StartInitMovedType(typeMoved, posFix, timeDestr);
				arrowObj.name = "Arrow";
			}
		}
	}
	#endregion
	
	
	public static void InputButton(int indexInput)
	{
		// Code 19 dismisses the hint window and marks the current entry so it is not shown again;
		// this needs currentTraining to be a valid index.
		if(indexInput == 19)
		{
			ControlWindow.HideCurrentTraining();
			use.myInfo[currentTraining].ShowFirst = true;
		}
		else
			use.SetCorrectInput = indexInput;
	}
	
	/// <summary>
	/// None entries are skipped; World attaches the arrow to a found scene object, and GUI puts it
	/// on the panel.
	/// </summary>
	enum typeArrowTraining
	{
		World,
		GUI,
		None
	}
	[System.Serializable]
	class InfoArrowShow
	{
		public bool TagsFind = false;
		public typeArrowTraining myTypeArrow = typeArrowTraining.None;
		public string FindObjectName = string.Empty;
		public Vector3 posFixing = Vector3.zero;
		//GUI
		public ArrowHelpsQuest.typeMoved myTypeGUIArrow = ArrowHelpsQuest.typeMoved.NoneType;
	}
	
	[System.Serializable]
	class InfoTraining
	{
		public string InfoCurrent = string.Empty;
		public bool ShowFirst = false;
		public int IndexXMLText = 0;
		public bool ArrowTrue = false;
		public InfoArrowShow[] myListArrow = null;
	}
}
