/*
 * Fills the quest window in one of two modes. The first InitObject overload shows only up to three
 * awards, for the start-quest window. The second shows up to three conditions and three awards for
 * a task and handles whether it was accepted. Labels are localized once, on the first InitObject
 * call. AcceptInput later hides the accept controls, removes the prompt arrow and enables help
 * buttons for the conditions. OnDisable clears the shared window flag and, in start-quest mode,
 * resets the condition help state.
 */
using UnityEngine;

public class InitQuts : InitNGUIObject {	//Для квестов
  // internal
  [HideInInspector][SerializeField]GameObject ActiveAccept,CloseOk;
  [HideInInspector][SerializeField]UILabel Title,Description;
  [HideInInspector][SerializeField]ConditionInit[] ConditionText;//inspector skip
  [HideInInspector][SerializeField]AwardsInit[] iAwards;//inspector skip
  [HideInInspector][SerializeField]UISprite BaseIcon;//inspector skip
  [HideInInspector][SerializeField]ArrowMoved ArrowQuest=null;
  /// <summary>
  /// Number of conditions from the last task; AcceptInput loops over this many, so with the initial
  /// -1 it does nothing.
  /// </summary>
  int CountCondition=-1;
  Vector3 scaleArrow=new Vector3(110,55,1),localPosArrow=new Vector3(165,0,0);
  #region Quest Input Accept
  /// <summary>
  /// Marks the task accepted in the UI. The arrow is destroyed only if a child named exactly
  /// "Arrow" exists under ActiveAccept.
  /// </summary>
  public void AcceptInput(){
    DeactiveAccept();  
    Transform arrow=ActiveAccept.transform.FindChild("Arrow");
    if (arrow) {
       Destroy(arrow.gameObject);
    }
  // Help buttons appear only for conditions whose data enabled help and which are not already
  // done.
  for (int i = 0; i < CountCondition; i++) {
        ConditionText[i].HelpButtonControl=true;
     } 
  }
  /// <summary>
  /// Updates one condition's counter. A negative value or an index past the array end is ignored;
  /// when correct is true the condition is shown done and its help button hidden.
  /// </summary>
  public void ChangeCurrentCounterCondition(int indCon,int valueSet, bool correct){
		if (indCon<ConditionText.Length && valueSet>-1) {
				if (correct) {
						ConditionText[indCon].StateDone=true;
            ConditionText[indCon].HelpButtonControl=false;            
				}
				ConditionText[indCon].CurrentValue=valueSet;
		}
  }
  #endregion
  #region localize
  // static locale
  [HideInInspector]public UILabel[] localizeLabel;	
  bool isLocalize=false;
  void Localize()
	{
     // Start-quest mode needs at least six label entries, the other mode at least two.
     if (StartQuestWindow) {
       localizeLabel[0].text=localizeLabel[1].text=localizeLabel[2].text = LangXML.Label(392);
       localizeLabel[3].text=LangXML.Label(520);//тэг для UI (Задание принято,Получить всего)
       localizeLabel[4].text=LangXML.Label(419);//тэг для UI (Список заданий)
       localizeLabel[5].text=LangXML.Label(386);
    } else {
       localizeLabel[0].text=LangXML.Label(386);//(Получить бонус)
       localizeLabel[1].text=LangXML.Label(519);//Поставить квест в трекер
    }
  }
  #endregion
  #region init values
  public bool StartQuestWindow=false;
  /// <summary>
  /// Only the first myCurrentTask.Length award slots, up to three, are filled and the rest hidden;
  /// conditions are not touched in this mode.
  /// </summary>
  public override void InitObject(RequiredDescription[] myCurrentTask,string title,string description, bool QuestRepeat){
		if(!isLocalize){
			isLocalize=true;
			Localize();
		}
		Title.text=title;
		Description.text=description;
		ControlWindow.ActivatedPanel(5);

		for (int i = 0; i < 3; i++) {
		  if (i < myCurrentTask.Length) {
				iAwards[i].SetIcon=myCurrentTask[i].formalName;
                // For repeat quests only the third award is scaled, by
                // Player.lastLocationInputGame. For example, 50 with a value of 3 shows 150, while
                // the first two show their plain counts.
                iAwards[i].SetValue=!QuestRepeat || i!=2 ? myCurrentTask[i].countRes : myCurrentTask[i].countRes*Player.lastLocationInputGame;
	      } else {
				iAwards[i].Active=false;
		      }          
      }      
  }
  public override void InitObject(EditorJobs.myTasksGame myTask){
		if(!isLocalize){
			isLocalize=true;
			Localize();
		}
       Title.text=myTask.strTitle;
       Description.text=myTask.strDescription;
       ControlWindow.ActivatedPanel(4);
       bool Accept=myTask.AcceptQuest;
       #region refactor
       // ListCondition and ListFinishAwards must hold at least as many entries as the counts read
       // here, capped at three by the loop.
       CountCondition=myTask.countCondition;
       for (int i = 0; i < 3; i++) {
            if (i<CountCondition){
               ConditionText[i].SetCondition=myTask.ListCondition[i];
               // Runs after SetCondition, whose StateDone result is read here, so done conditions
               // never get a help button.
               ConditionText[i].HelpButtonControl=Accept && !ConditionText[i].StateDone;
            } else {
                ConditionText[i].Active=false;
            }           
            if(i<myTask.CountFinishAwards){
               iAwards[i].SetIcon=myTask.ListFinishAwards[i].formalName;
               iAwards[i].SetValue=!myTask.QuestRepeat || i!=2 ? myTask.ListFinishAwards[i].countRes : myTask.ListFinishAwards[i].countRes*Player.lastLocationInputGame;
            } else {
               iAwards[i].Active=false;
            }
       }
       #endregion
       // Unaccepted tasks get a fresh arrow instance parented under ActiveAccept with fixed scale
       // and offset, and CloseOk is hidden until AcceptInput or DeactiveAccept shows it.
       if (Accept) {
           DeactiveAccept();  
       } else { 
          //Arrow Add
          ArrowMoved myArr=Instantiate(ArrowQuest) as ArrowMoved;
          myArr.transform.parent=ActiveAccept.transform;
          myArr.StartInit(scaleArrow,localPosArrow);
          CloseOk.SetActiveRecursively(false);
       }
   } 
   
   public void DeactiveAccept(){
         ActiveAccept.SetActiveRecursively(false);
         CloseOk.SetActiveRecursively(true); 
   } 
   #endregion      
   #region Animation
      //controll. local
      void OnDisable(){
         // Clears the shared flag whenever this window is disabled, whatever its mode.
         EditorJobs.showCurrentWindow=false;
         if (StartQuestWindow) {
            // Always clears three entries, so ConditionText needs at least three elements.
            for (int i = 0; i <3; i++) {
                  ConditionText[i].Clear();
            }
            CountCondition=-1;
         }
      }
   #endregion
   public override void StartInit(){
      
   }
   //--Inspector Skip
   [System.Serializable]
   public class AwardsInit{
      [SerializeField]GameObject Parent=null;
      public UISprite icon=null;
      public UILabel countAward=null;
      /// <summary>
      /// Setting toggles icon and count together; reading reports true if either is enabled.
      /// </summary>
      public bool State{
         set{ icon.enabled= countAward.enabled= value;}
         get{return countAward.enabled || icon.enabled;}
      }
      public bool Active{ 
         set{Parent.SetActiveRecursively(value);}
      }
      public Color SetColor{
         set{countAward.color=value;}
      }
      public int SetValue{
         // Negative counts show a fixed message instead of a number.
         set{countAward.text= value>-1 ? value.ToString() : "Награда не может быть меньше 0";}
      }
      public string SetIcon{
         set{icon.spriteName=value;}
      }
   }
   [System.Serializable]
   class ConditionInit{
        [SerializeField]GameObject Parent=null;
        public UISprite IconDone=null;//inspector
        public UILabel textCondit,currentTextNum,maxTextNum;//inspector
        public GameObject activeCounter;//inspector
        public GameObject ButtonShow=null;//Inspector
        //local
        bool HelpButton=false;
        public void Clear(){
            HelpButton=false;
        }
        #region SetGetProperty
        public bool HelpButtonControl{
            // Shows the help button only when both the condition allows help and the caller passes
            // true; any false hides it.
            set{if (HelpButton==false || value==false) { StateHelping=false; }
                else if (HelpButton==true && value==true) { StateHelping=true; }
                }
        }
        /// <summary>
        /// Counter display is shown only for counted conditions. HelpButton comes from the
        /// condition data and gates later HelpButtonControl calls.
        /// </summary>
        public EditorJobs.myTaskCondition SetCondition{set{
        if (value.CounterNum) {
            SetCounter(value.countCurrentAction,value.countFormalAction);
            } else {
               activeCounter.SetActiveRecursively(false);
            }
            StateDone=value.GetCorrect;
            SetValue=value.strConditionTitle;
            HelpButton=(value.HelpsShow);
        }}
        /// <summary>
        /// The done state is stored as the icon's enabled flag; setting it also colours the text
        /// green for done, white otherwise.
        /// </summary>
        public bool StateDone{
			set{ IconDone.enabled=value;
		  		textCondit.color=value ? Color.green : Color.white;
		  	}
		  	get{return IconDone.enabled;}
        }
		public int CurrentValue{
			// Negative values leave the current number unchanged.
			set{ if(value>-1){ currentTextNum.text=value.ToString(); } }
		  }
        public bool Active{
            set{Parent.SetActiveRecursively(value);}
        }
        void SetCounter(int curValue,int maxValue){
         CurrentValue=curValue;
         maxTextNum.text=maxValue.ToString();
         }
        string SetValue{
         set{textCondit.text= !string.IsNullOrEmpty(value) ? value : "Нет описания условия";}
         }
        bool StateHelping{
         set{ButtonShow.SetActiveRecursively(value);}
        }

        #endregion                                                      
   }
}
