/*
 * Displays an info panel for a running action and, when that action has time left, animates a
 * progress slider to full and then hides the panel. InitializeInformationPanel supplies the data.
 * It reads it from whichever source is assigned, a myTent link or an AddProduction link.
 * StartEnablePanel checks Correct first, which fixes that source in _var before anything else
 * reads from it. The nested myInformPanel fills the labels, product sprites and slider. The static
 * Show flag blocks a second panel until DisablePanel runs. StartInit must run first so that use
 * and myTrans are set.
 */
using UnityEngine;
using System.Collections;

public class InformationActionPanel : MonoBehaviour {
   /// <summary>
   /// Static handle to the instance that last called StartInit.
   /// </summary>
   public static InformationActionPanel use=null;
   #region private variable
   /// <summary>
   /// Shared across instances: true from a successful StartEnablePanel until DisablePanel, and
   /// while true further enable requests are ignored.
   /// </summary>
   static public bool Show=false;
   [HideInInspector][SerializeField] myInformPanel PanelInfo=null;
   [HideInInspector][SerializeField] GameObject linkCurrent=null,linkProduct=null;
   //System variable
   float curRate=0,tCorrect=0;
   Vector3 CurrentPos,LastPos;
   Vector3 screenPoint;
   Transform myTrans=null;
   #endregion
   #region MyRegion
   /// <summary>
   /// Registers this instance and caches its transform for CorrectPosition; it must run before
   /// CorrectPosition is used.
   /// </summary>
   public void StartInit(){
      if (use) {
         // Only logs; the newer instance still replaces the old reference below.
         Debug.LogError("There can be multiple references to InformationActionPanel");
      }
      use=this;
      myTrans=transform;
   }
		/// <summary>
		/// Does nothing if a panel is already shown or the data has neither source linked.
		/// </summary>
		public void StartEnablePanel(InitializeInformationPanel myInputAction){
				if (!Show) {
						if (myInputAction.Correct) {
								Show=true;
								linkCurrent.SetActiveRecursively (true);
								// The product row is turned off when the action has no product
								// panel or any product name came back empty.
								if (!myInputAction.ProductPanel || myInputAction.FalseProduct==1) {
										linkProduct.SetActiveRecursively (false);
								} 
					
								PanelInfo.StartEnable (myInputAction);
								// A zero or negative start time leaves the panel static with the
								// slider at 0; it then stays up until DisablePanel is called
								// elsewhere.
								if (myInputAction.CurrentTime>0) {
										StartTimer ();
								}
						} 
				} 
		}
   public void DisablePanel(){
      gameObject.SetActiveRecursively(false);
      Show=false;
   }
   /// <summary>
   /// Skips all work on frames where the mouse has not moved. Otherwise it places the panel at the
   /// converted mouse point, lowered by 0.25 unless that point is already at or below y = -0.5.
   /// </summary>
   public void CorrectPosition(){
      CurrentPos=Input.mousePosition;
      if (CurrentPos!=LastPos) {
      LastPos=CurrentPos;
      screenPoint=msCamera.WorldPoint(CurrentPos);
      if (screenPoint.y>-0.5) {      
         screenPoint.y-=0.25f;
      }   
         myTrans.position=screenPoint;   
      }          
   }
   #endregion
   #region slider Update
   void StartTimer(){
      StartCoroutine(SliderTimerActivate(PanelInfo.GetBalance));
   }
   /// <summary>
   /// ostatok is the remaining time in seconds, so the slider reaches 1 after about that long: with
   /// a balance of 30 and a start value of 0.75, tCorrect grows by deltaTime/30 each frame and the
   /// slider lerps 0.75→1 over roughly 30 seconds.
   /// </summary>
   IEnumerator SliderTimerActivate(float ostatok){
      curRate=1.0f/ostatok;
      tCorrect=0.0f;
      float current=PanelInfo.GetValueSlider;
      while (tCorrect<1){
         tCorrect+=Time.deltaTime*curRate;
         PanelInfo.GetValueSlider=Mathf.Lerp(current,1,tCorrect);
         // Snaps to exactly 1 so the loop ends and the slider shows full despite float rounding.
         if (tCorrect>=0.999f) {
            tCorrect=1.0f;
            PanelInfo.GetValueSlider=1.0f;
         }         
         yield return null;            
      }
      // After a short pause it hides the panel. It then resets the slider to 0, which also zeroes
      // the progress value, so the next display starts clean.
      yield return new WaitForSeconds(0.2f);
      DisablePanel();
      PanelInfo.GetValueSlider=0;
   }
         [System.Serializable]
   class myInformPanel{
      #region SetInput variable
      [SerializeField] UpgradePanelHouse.myUpgradePanel.TimeBuild myProgress=null;
      [SerializeField] UISlider mySliderProgress=null;
      [SerializeField] UILabel TitleWindow=null;//Set Text
      [SerializeField] UILabel NameAction=null;//Set Text
      [HideInInspector][SerializeField] UISprite[] ProductLink=null;//count 3
      #endregion
      #region System variable
      float Balance=0;
      float valSlider=0;
      #endregion
      #region start value
      /// <summary>
      /// Fills text and sprites, then derives the slider's starting fraction from elapsed time.
      /// With a balance of 30 and a total time of 120, the slider starts at 1 − 30/120 = 0.75.
      /// </summary>
      public void StartEnable(InitializeInformationPanel myActionInit){
         SetTitle=myActionInit.GetTitle;
         SetNameAction=myActionInit.NameProcess;
         if (myActionInit.ProductPanel && myActionInit.FalseProduct==0){
            ProductLink[0].spriteName=myActionInit.nameFirstPr;
            ProductLink[1].spriteName=myActionInit.nameTwoPr;
            ProductLink[2].spriteName=myActionInit.nameFinishPr;
         } 
         Balance=myActionInit.GetBalance; 
         myProgress.Clear();
         // If the balance exceeds the total time the result is negative, and the setter ignores
         // it, leaving the previous value.
         GetValueSlider=myActionInit.CurrentTime>0 ? 1.0f -(Balance/myActionInit.TimeForAction) : 0.0f;                          
      }
      #endregion        
      /// <summary>
      /// Converts a 0–1 fraction to a whole percentage; 0.756 becomes 75.
      /// </summary>
      void CorrectTime(float ostatok){
         myProgress.SetValue=Mathf.FloorToInt(ostatok*100);
      }
      #region setget input
      public float GetValueSlider{
         get{return valSlider;}
         set{
            // Values outside 0–1 are dropped silently, so neither the slider nor the progress
            // display changes.
            if (value>=0 && value<=1){
               valSlider=value;
               mySliderProgress.sliderValue=valSlider;
               CorrectTime(value);
            }
         }
      }
      public string SetTitle{
         // An empty title falls back to a fixed placeholder text.
         set{TitleWindow.text= !string.IsNullOrEmpty(value) ? value : "Загаловок ";}
      }
      public string SetNameAction{
         set{NameAction.text= !string.IsNullOrEmpty(value) ? value : "Имя процесса ";}
      }
      public float GetBalance{
         get{return Balance;}
      }
      #endregion
   }
   #endregion
}

/// <summary>
/// Serializable data for one action panel. It reads times and balance from whichever of its two
/// links is set and caches localized title and process strings on first access.
/// </summary>
[System.Serializable]
public class InitializeInformationPanel {
   #region private variable
   [HideInInspector][SerializeField] myTent myLink=null;
   [SerializeField][HideInInspector] AddProduction myProd=null;
   #endregion
   #region General variable
   public bool ProductPanel=false;
   public int countFirstProduct=0;public int countTwoProduct=0;public int countFinishProduct=0;
   public int indexXMLTitle=0, indexXMLNameProcess=0;
	float continueTimeRestartBonus = 0;
   #endregion
   #region SetProduct variable
   [SerializeField]private GameResources FirstProduct=GameResources.None;
   [SerializeField]private GameResources TwoProduct=GameResources.None;
   [SerializeField]private GameResources FinishProduct=GameResources.None;
   #endregion
   #region system variable (private)
   int _correct=-1;
   int _var=-1;
   string str1=string.Empty,str2=string.Empty;
   #endregion
   #region SetGetInput
   public string nameFirstPr{
      get{return FirstProduct.ToString();}
   }
      public string nameTwoPr{
         get{return TwoProduct.ToString();}
      }
      public string nameFinishPr{
         get{return FinishProduct.ToString();}
      }
   public GameResources TypeFirstProduct{
      get{return FirstProduct;}
   }
   public GameResources TypeTwoProduct{
      get{return TwoProduct;}
   }
   public GameResources TypeFinishProduct{
      get{return FinishProduct;}
   }
   /// <summary>
   /// Computed once and cached in _correct: 1 if any of the three product names is empty, otherwise
   /// 0; later product changes are not re-evaluated.
   /// </summary>
   public int FalseProduct{
      get{
         if (_correct==-1) {
            _correct= (string.IsNullOrEmpty(nameFirstPr) || string.IsNullOrEmpty(nameTwoPr) || string.IsNullOrEmpty(nameFinishPr)) ? 1 : 0;
         }
         return _correct;
      }
   }
      /// <summary>
      /// Total duration of the action; it and the other link-reading getters assume Correct has
      /// already set _var.
      /// </summary>
      public float TimeForAction{
         get{
            return _var==0 ? myLink.CurrentTimeRestoreBonus : myProd.CurrentTimeRestoreBonus;
         }
      }
   public string GetTitle{
      get{
         if (string.IsNullOrEmpty(str1)) {
            // Cached after the first non-empty lookup; an empty result is retried on every access.
            str1=LangXML.Label(indexXMLTitle);
         }
            return str1;
         }
      }
      public string NameProcess{
         get{
            if (string.IsNullOrEmpty(str2)) {
               str2=LangXML.Label(indexXMLNameProcess);
            }
                return str2;
        }      
      }

		public float ContinueGetBonus{ 
			get{ 
				return continueTimeRestartBonus;
			}
			set{ 
				continueTimeRestartBonus = value;
			}
		}
		/// <summary>
		/// Resolves the source on first call: 0 means myLink, 1 means myProd and -1 means neither.
		/// The choice is then kept, so assigning a link later has no effect once a source is
		/// resolved.
		/// </summary>
		public bool Correct{
			get{
				if (_var==-1) {
					_var= (myLink!=null) ? 0 : (myProd!=null) ? 1 : -1;
				}
				return _var>-1;
			}
		}
		public float GetBalance{
			get{
				return (_var==0) ? myLink.BalanceBonus : myProd.BalanceBonus;
			}
		}   
		public float CurrentTime{
			get{
				return _var==0 ? myLink.StartRestartBonus : myProd.StartRestartBonus;
			}
		}
   #endregion
}
