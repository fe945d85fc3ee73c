/*
 * Drives one confirmation panel (panel 9) that serves several actions, picked by a form index into
 * myInitLine: selling an object, paying resource requirements to go somewhere, or confirming a
 * resource icon on a Fabric. Each StartEnablePanel overload stores its context and then sets
 * InitPanel, which fills the labels, the requirement slots and the confirm button.
 * InputButtonActionPanel acts on that stored context and closes the panel, and OnDisable clears
 * it. StartInit has to run first, because it registers the instance and sets the form count.
 */
using UnityEngine;

public class InitActionHouse : MonoBehaviour {

	/// <summary>
	/// One form of the panel: label indices for its button and title, and the resources it asks for
	/// when TrueRequest is set.
	/// </summary>
	[System.Serializable]
	public class IndexLine
	{		
		public string nameInitLine = string.Empty;		
		public AwardsClick[] myRequest;	
		public bool TrueRequest;
		public int FirstButton;
		public int Title;
	}
	private Fabric ReceiverObject;
	private bool depriveHousingSpace;
	[SerializeField]
	private UILabel[] labelPanel;
	[SerializeField][HideInInspector]
	private InitQuts.AwardsInit[]iAwards;
	[SerializeField][HideInInspector]
	private GameObject Button;
	[SerializeField][HideInInspector]
	private InitQuts.AwardsInit OneRequest;
	public bool Show = false;
	public static InitActionHouse use;
	private GameObject SellObject;
	
	/// <summary>
	/// The icon name and count given here are shown in OneRequest only when the form index is 2.
	/// Every overload does nothing while a panel is already shown.
	/// </summary>
	public void StartEnablePanel(int indexTypeForma,Fabric _reciverObj,string spriteIconName,int countResources,int Price)
	{
		if(!Show)
		{
			ReceiverObject = _reciverObj;
			IconName = spriteIconName;
			CountRes = countResources;
			CostObj = Price;
			InitPanel = indexTypeForma;												
		}		
	}
	/// <summary>
	/// The quest name "LabCleared" always selects form 3, whatever index is passed.
	/// </summary>
	public void StartEnablePanel(int indexTypeForma,string nameSendQuest)
	{
		if(!Show)
		{
			ActiveNameObj = nameSendQuest;
			InitPanel = (nameSendQuest.Equals("LabCleared"))?3:indexTypeForma;												
		}		
	}
	public void StartEnablePanel(int indexTypeForma,GameObject reciverObj,int Price,bool _depriveHousingSpace)
	{
		if(!Show)
		{
			if(reciverObj != null)
			{
				SellObject = reciverObj;
				CostObj = Price;
				depriveHousingSpace = _depriveHousingSpace;
				ActiveNameObj = reciverObj.name;
				InitPanel = indexTypeForma;							
			}					
		}		
	}
	/// <summary>
	/// Reads CostObj, IconName, CountRes and ActiveNameObj, so the overloads assign those before
	/// setting this. Indices outside 0..CountForm-1 are ignored, and that includes every index
	/// before StartInit has set CountForm.
	/// </summary>
	private int InitPanel
	{
		set{
			if(((value>-1)&&(value<CountForm)))
			{		
				Show = true;
				ControlWindow.ActivatedPanel(9);
				TypeCurrentForma = value;		
				labelPanel[0].text = LangXML.Label(myInitLine[value].FirstButton);		
				labelPanel[1].text = LangXML.Label(myInitLine[value].Title);
				labelPanel[2].text = LangXML.Label(194);
				if(CostObj>0){
					labelPanel[1].text+="  "+CostObj+"$ ?";
				}
				bool disableButton = false;
				// With no requests every slot is hidden; otherwise slot i reads request i, so
				// myRequest needs at least iAwards.Length entries.
				bool noRequest = (!myInitLine[value].TrueRequest)||(myInitLine[value].myRequest==null);
				int i = 0,countElement = iAwards.Length;
				for(;i<countElement;i++)
				{
					if(!noRequest)
					{
						int countNeed = myInitLine[value].myRequest[i].BaseCount;							
						// At location 1, form 1 for "Mine" raises the first requirement to 100.
						// InputButtonActionPanel repeats this rule, so the amount shown matches
						// the amount charged.
						if(((i==0)&&(Player.currentLocation==1)&&(value==1)&&(ActiveNameObj.Equals("Mine"))))
						{
							countNeed = 100;
						}
						iAwards[i].SetValue = countNeed;
						// A slot turns red when the player holds fewer than needed, for example 40
						// against 100, and a single shortfall is enough to hide the confirm
						// button.
						bool enough = (Player.GetCount(myInitLine[value].myRequest[i].GetIndex)>=countNeed);
						if(!enough)
						{
							disableButton = true;
						}
						iAwards[i].SetColor = ((enough))?Color.white:Color.red;
						iAwards[i].SetIcon = myInitLine[value].myRequest[i].GetName;
						continue;
					}
					iAwards[i].Active = false;
				}
				if(((value==2)&&(!string.IsNullOrEmpty(IconName))))
				{
					OneRequest.SetIcon = IconName;
					OneRequest.SetValue = CountRes;
					OneRequest.State = true;					
				}
				else
				{
					if(OneRequest.State)
					{
						OneRequest.State = false;
					}
				}				
				if(disableButton)
				{
					Button.SetActiveRecursively(false);
				}	
				ControlTouch.myWindow = TypeWindowCurrent.ActiveAction;
			}			
		}		
	}
	public InitActionHouse.IndexLine[] myInitLine;	
	private int CostObj = 0;
	private int CountRes = 0;
	private int CountForm = 0;
	private string ActiveNameObj = string.Empty;
	
	/// <summary>
	/// Resets the context so the next StartEnablePanel call is accepted. The receiver and icon data
	/// are cleared only when form 2 was shown.
	/// </summary>
	private void OnDisable() {
		Show = false;
		CostObj = 0;
		ActiveNameObj = string.Empty;
		if(((TypeCurrentForma==2)))
		{
			ReceiverObject = null;
			OneRequest.State = false;
			IconName = string.Empty;
			CountRes = 0;			
		}
		TypeCurrentForma = -1;
		SellObject = null;
	}
	public void StartInit()
	{
		if(use)
		{
			Debug.Log("Не может быть несколько ссылок на компонент InitActionHouse");
		}
		use = this;
		CountForm = myInitLine.Length;
	}
	private string IconName = string.Empty;
	private int TypeCurrentForma = -1;
	
	/// <summary>
	/// Acts on the form that InitPanel displayed. With no form shown (-1), it only closes the
	/// panel.
	/// </summary>
	public void InputButtonActionPanel()
	{
		switch(TypeCurrentForma)
		{
		case 0:
			// The sale goes through only if ControlShop accepts the name. The price is then paid
			// out, housing space drops if that was requested, and the object is destroyed.
			if(ControlShop.use.ReturnToShop(ActiveNameObj))
			{
				SoundManager.PlayGUI = msTrack.HouseSell;
				Player.Money+= CostObj;
				if(depriveHousingSpace)
				{
					Player.HousingSpace--;
				}							
				Destroy(SellObject);	
			}
			else
			{
				Debug.LogError("Ошибка при продаже объекта,в списке объектов продаваемого не нашлось.");
			}			
			break;
		case 1:
		case 3:
			msCamera.StateGameGUI = false;				
			bool FlagMine = ActiveNameObj.Equals("Mine");
			// The first flag is false only for "Mine", and the second is true from location 4 up.
			StaticMethods.ActivatedDeepDive(FlagMine?false:true,Player.currentLocation<4?false:true);	
			EditorJobs.RegisterInputButton(ActiveNameObj);				
			EditorJobs.RegisterInputButton(myGameIDs.indEnterMine);
			// Charges each requirement by passing its negated count to Player.AddCount.
			int i = 0,countElement = myInitLine[TypeCurrentForma].myRequest.Length;			
			for (; i<countElement;i++)
			{
				int countNeed = myInitLine[TypeCurrentForma].myRequest[i].BaseCount;
				if(((i==0)&&(Player.currentLocation==1)&&(TypeCurrentForma==1)&&(FlagMine)))
				{
					countNeed = 100;
				}
				Player.AddCount(myInitLine[TypeCurrentForma].myRequest[i].GetIndex,-countNeed);
			}
			int indexMine = EditorJobs.GetInfoMineTask;
			if(indexMine>-1)
			{
				ScrMyGui.SetQuestValues(EditorJobs.ReturnInfoMinePanel(indexMine));
			}
			
			break;
		case 2:
			ReceiverObject.ClickCurrentIcon();
			break;
		default:
			break;
		}
		ControlWindow.DisablePanel(9);
	}
}
