/*
 * Drives the deep-dive HUD: sliders, score and depth labels, spinning disks, lamps, help pages, a
 * sliding quest window and an end window, all fed from ClsBox's static counters. Start registers
 * the instance in myThis, which the static entry points use, so they must not run before it.
 * Update does nothing unless ScrMainBox.DeepDiveOn is set; otherwise it steps each animation,
 * which callers start by setting flags or timestamps, with -1 marking an idle timer. Clicks are
 * resolved by raycasting against named colliders, and quest rows come from arInfo, filled by
 * SetQuestValues.
 */
using UnityEngine;
using System;

public class ScrMyGui : MonoBehaviour
{
	public UISlider FurySlider;
	public UISlider WaterSlider;
	public UILabel lblScores;
	public UILabel lblScores2;
	public UILabel lblDistanceToDown;
	public UILabel lblDistanceToDown2;
	public UILabel lblDistanceToDown3;
	public UISprite scrRed_lamp;
	public GameObject Red_lamp2;
	public Transform tDiskLeft;
	public Transform tDiskRight;
	public Transform tGlow_anim;
	public Camera myCamera;
	private Vector3 scGlow_anim;
	/// <summary>
	/// Set in Start. SeeHelp dereferences it unchecked, while RefreshWindowParameters skips its
	/// work while it is null.
	/// </summary>
	static public ScrMyGui myThis;
	public UIButton scrButton_hint;
	public Transform tFinal_window;
	public ParticleSystem FX_Dig1;
	public ParticleSystem FX_Dig2;
	public Transform tLblExplosive_mode;
	public Transform tQuest_window;
	public GameObject goQWPanel1;
	public GameObject goQWPanel2;
	public GameObject goQWPanel3;
	public GameObject goQWPanel4;
	private Vector3 vecQWPanel1;
	private Vector3 vecQWPanel2;
	private Vector3 vecQWPanel3;
	private Vector3 vecQWPanel4;
	public UILabel uilQWCurrent1;
	public UILabel uilQWTarget1;
	public UILabel uilName1;
	public UILabel uilQWCurrent2;
	public UILabel uilQWTarget2;
	public UILabel uilName2;
	public UILabel uilQWCurrent3;
	public UILabel uilQWTarget3;
	public UILabel uilName3;
	public UILabel uilQWCurrent4;
	public UILabel uilQWTarget4;
	public UILabel uilName4;
	public GameObject goQwestComplete1;
	public GameObject goQwestComplete2;
	public GameObject goQwestComplete3;
	public GameObject goQwestComplete4;
	public UILabel uilPWTarget1;
	public UILabel uilPWTarget2;
	public UILabel uilPWTarget3;
	public UILabel uilPWTarget4;
	public GameObject[] arHelpPages = new GameObject[5];
	public GameObject goHelpWindow;
	public GameObject btnHelp;
	public GameObject goProgressPanel;
	public GameObject goHood;
	public Transform tPause;
	private Vector3 vecPausePos = Vector3.zero;
	private bool bFuryLampOn;
	private float SpeedDisks;
	bool bGoDisks;
	bool bNeedStorDisks;
	private Vector3 StartPOsLblQuest_window;
	/// <summary>
	/// True while the quest window is moving. The direction comes from bWalkLblQuest_windowOut,
	/// which is true when the next move goes outward and false once the window is out or on its way
	/// back.
	/// </summary>
	public static bool bWalkLblQuest_window;
	/// <summary>
	/// Absolute time at which the quest window starts back; -1 means nothing is scheduled.
	/// </summary>
	private float TimeBackLblQuest_window = -1;
	private float XforLblQuest_window;
	public static bool bWalkLblQuest_windowOut = true;
	static public bool  bHelpWindowGoUp = true;
	/// <summary>
	/// Phase of the explosive-mode label animation: 0 grows, 1 shrinks back, any other value
	/// collapses and hides it.
	/// </summary>
	static public int bLblExplosive_modeAdd;
	private bool bChangeScaleLblExplosive_mode;
	private Vector3 vecStartScaleLblExMod;
	/// <summary>
	/// Time before which that animation holds still; -1 means no hold.
	/// </summary>
	private float Zaderj = -1;
	private bool bNeedEndGame;
	/// <summary>
	/// Loaded in Start: the engine allows no loading while the component is being created.
	/// </summary>
	private UnityEngine.Object FX_MineSMode;
	public float TimeChangeSpiritFirstLamp;
	public float TimeChangeSpiritSecondLamp;
	private  Color tempCol;
	private bool bAddScaleFuryLamp;
	private Ray r;
	private RaycastHit hit;
	private float lastInput;
	private float TimePauseHint = 5;
	/// <summary>
	/// Time after which the greyed hint button fades back in; -1 means the hint is not greyed.
	/// </summary>
	private float TimeEndSpiritHint = -1;
	private TweenColor tc;
	/// <summary>
	/// Set once the fade-out reaches its floor, so alpha stops being lowered.
	/// </summary>
	private bool bZaglForSpiritHint;
	private Color _colHint;
	private static bool bNeedDownFinWindow;
	private bool bEndSee;
	/// <summary>
	/// Quest rows to show, at most four of them drawn. Null means nothing to show, and it is also
	/// set to null after every shown quest was complete.
	/// </summary>
	public static InfoQuestPanel[] arInfo;
	
	void Start ()
	{	
		FX_MineSMode = Resources.Load("Prefab/DeepDive/FX_MineSMode");
		// The original pause position is kept in vecPausePos before the object is pushed 1000
		// units along its local z.
		vecPausePos = tPause.position;
		tPause.Translate(0,0, 1000);
		// Slot positions for the four quest rows, taken once from the editor layout;
		// SetValuesAndAddPositionsInQuestPanel later moves rows between these slots.
		if(vecQWPanel1 == Vector3.zero) vecQWPanel1 = goQWPanel1.transform.localPosition;
		if(vecQWPanel2 == Vector3.zero) vecQWPanel2 = goQWPanel2.transform.localPosition;
		if(vecQWPanel3 == Vector3.zero) vecQWPanel3 = goQWPanel3.transform.localPosition;
		if(vecQWPanel4 == Vector3.zero) vecQWPanel4 = goQWPanel4.transform.localPosition;
		// The array must exist before the constructors below, each of which takes the first empty
		// slot. Rows 0 to 3 therefore match panels 1 to 4 in this order, and any array left by an
		// earlier instance is replaced.
		LinesPanel.arPanels = new LinesPanel[4];
		new LinesPanel(goQWPanel1,uilQWCurrent1,uilQWTarget1,uilName1,goQwestComplete1);
		new LinesPanel(goQWPanel2,uilQWCurrent2,uilQWTarget2,uilName2,goQwestComplete2);
		new LinesPanel(goQWPanel3,uilQWCurrent3,uilQWTarget3,uilName3,goQwestComplete3);
		new LinesPanel(goQWPanel4,uilQWCurrent4,uilQWTarget4,uilName4,goQwestComplete4);
		// Registered before the myThis calls below, which push the current ClsBox values into the
		// labels and sliders.
		myThis = this;
		scGlow_anim= tGlow_anim.localScale;
		StartPOsLblQuest_window = tQuest_window.position;
		myThis.SetDistToDown(ClsBox.DistanceToDown);
		myThis.SetScore(ClsBox.Score+string.Empty);
		myThis.SetWaterSlider();
		myThis.LampOff();
		myThis.AddFurySlider();
		TimeChangeSpiritFirstLamp = UnityEngine.Random.Range(4f,6f) + Time.time;
		TimeChangeSpiritSecondLamp = UnityEngine.Random.Range(7f,12f) + Time.time;
		TimeEndSpiritHint = -1;
		goHelpWindow.SetActiveRecursively(false);
		// Help opens on its own only while the stored FirstEnter value is 0, and the value is set
		// to 1 first.
		if(PreviewLabs.PlayerPrefs.GetInt("FirstEnter") == 0)
		{
			PreviewLabs.PlayerPrefs.SetInt("FirstEnter", 1);
			SeeHelp();
		}
		// The label's design scale is recorded before it is hidden and serves as the reference for
		// its whole animation.
		vecStartScaleLblExMod = tLblExplosive_mode.localScale;
		tLblExplosive_mode.gameObject.SetActiveRecursively(false);
	}
	
	static void SeeHelp()
	{
		// SeeHelpPage(true) increments from 0, so the window opens on page 1.
		myThis.numPage = 0;
		myThis.SeeHelpPage(true);
	}
	
	public void EndFuryLamp()
	{
		tGlow_anim.localScale = scGlow_anim;
		bFuryLampOn = false;
	}
	
	public  void FuryLampPredUpdate()
	{
		bAddScaleFuryLamp = true;
		bFuryLampOn = true;
	}
	
	public  void AddFurySlider ()
	{
		FurySlider.sliderValue = ClsBox.CountFuryPoint / ClsBox.CountPointForStartFury;
	}
	
	public  void SetWaterSlider ()
	{
		// The timer, when present, is refreshed before the water slider is recomputed as the ratio
		// of remaining to starting water.
		if(ScrMainBox.ScrTimer != null)ScrMainBox.ScrTimer.SetTime();
		WaterSlider.sliderValue = ClsBox.WaterCount / ClsBox.StartWaterCount;
	}
	
	void Disks ()
	{
		// DisksOn spins both disks at 120 degrees per second. After DisksOff the speed drops by 20
		// per second, so from 120 it passes below 30 after about 4.5 s; then the dig effects stop
		// emitting and the spin ends.
		if (bGoDisks) {
			tDiskLeft.Rotate (0, 0, SpeedDisks * Time.deltaTime);
			tDiskRight.Rotate (0, 0, SpeedDisks * Time.deltaTime);
			if (bNeedStorDisks) {
				SpeedDisks -= 20 * Time.deltaTime;
				if (SpeedDisks < 30) {
					bNeedStorDisks = false;
					myThis.EffDisksOff ();
					bGoDisks = false;
				}
			}
		}
	}
	
	public void SetDistToDown (int _Dist)
	{
		lblDistanceToDown.text = _Dist + string.Empty;
		lblDistanceToDown2.text = _Dist + string.Empty;
		lblDistanceToDown3.text = _Dist + string.Empty;
	}
	
	public  void DisksOn ()
	{
		bNeedStorDisks = false;
		SpeedDisks = 120;
		bGoDisks = true;
	}
	
	public  void DisksOff ()
	{
		bNeedStorDisks = true;
	}
	
	public  void LampOff ()
	{
		scrRed_lamp.spriteName = "Red_Lamp_off";
		Red_lamp2.SetActiveRecursively(false);
	}
	
	public  void LampOn ()
	{
		scrRed_lamp.spriteName = "Red_Lamp_on";
		Red_lamp2.SetActiveRecursively(true);
	}
	
	public  void SetScore (string _Score)
	{
		lblScores.text = _Score;
		lblScores2.text = _Score;
	}
	
	void 	Update ()
	{
		if (ScrMainBox.DeepDiveOn)
		{
			Disks ();
			Cast ();
			FuryLamp ();
			HintIsGray ();
			RunWindows ();
			ChangeScaleblExplosive_mode();
			WalkLblQuest_window ();
			
		}
	}
	
	void WalkLblQuest_window() 
	{
		// A scheduled return has come due, so a walk starts; with bWalkLblQuest_windowOut false,
		// it runs back in.
		if(TimeBackLblQuest_window != -1 && TimeBackLblQuest_window < Time.time)
		{
			TimeBackLblQuest_window = -1;
			bWalkLblQuest_window = true;
		}
		
		if(bWalkLblQuest_window)
		{
			if(bWalkLblQuest_windowOut)
			{
				// Moves out at 3 units per second until past the x computed in SeeLblQuest_window.
				// The return is then scheduled 9 s later, or 18 s when every shown quest was
				// complete; in that case arInfo is also cleared, so the window is not shown again
				// until SetQuestValues supplies new rows.
				tQuest_window.Translate(3 * Time.deltaTime,0,0);
				if(tQuest_window.position.x > XforLblQuest_window)
				{
					bWalkLblQuest_window = false;
					bWalkLblQuest_windowOut = false;
					TimeBackLblQuest_window = Time.time + 9;
					if(bEndSee) 
					{
						TimeBackLblQuest_window = Time.time + 18;
						arInfo = null;
					}
				}
			}
			else 
			{
				tQuest_window.Translate(-3 * Time.deltaTime,0,0);
				if(tQuest_window.position.x < StartPOsLblQuest_window.x)
				{
					// Snapped to the exact start so the last frame's overshoot doesn't accumulate,
					// and the next walk goes outward again.
					tQuest_window.position = StartPOsLblQuest_window;
					bWalkLblQuest_window = false;
					bWalkLblQuest_windowOut = true;	
					if(bEndSee)
					{
						bEndSee = false;
					}
				}
			}
		}
	}
	
	private void ChangeScaleblExplosive_mode() 
	{
		if(bChangeScaleLblExplosive_mode)
		{
			// Each step scales by a fraction of the current scale per second, so the change
			// compounds: in phase 0, a 0.02 s frame multiplies it by 1.05.
			if(Zaderj == -1 || Zaderj < Time.time)
			{
				if(bLblExplosive_modeAdd == 0)
				{
					tLblExplosive_mode.localScale += tLblExplosive_mode.localScale * 2.5f * Time.deltaTime;
					// Phase 0 ends above 1.2 times the design scale.
					if(tLblExplosive_mode.localScale.x > vecStartScaleLblExMod.x * 1.2f) 	bLblExplosive_modeAdd = 1;
				}
				else 
					if(bLblExplosive_modeAdd == 1)
				{
					tLblExplosive_mode.localScale -= tLblExplosive_mode.localScale * 1.5f * Time.deltaTime;
					// Phase 1 ends back under the design scale and holds the label there for 1.2
					// s.
					if(tLblExplosive_mode.localScale.x < vecStartScaleLblExMod.x * 1)
					{
						Zaderj = Time.time + 1.2f;
						bLblExplosive_modeAdd = 2;
					}
				}
				else 
				{
					tLblExplosive_mode.localScale -= tLblExplosive_mode.localScale * 9f * Time.deltaTime;
					// Phase 2 shrinks the label at 900% per second to under a tenth of the design
					// scale. It then hides the label and resets every flag, so
					// SeeLblExplosive_mode can start the animation again.
					if(tLblExplosive_mode.localScale.x < vecStartScaleLblExMod.x * 0.1f)
					{
						bLblExplosive_modeAdd = 0;
						bChangeScaleLblExplosive_mode = false;
						tLblExplosive_mode.gameObject.SetActiveRecursively(false);
						Zaderj = -1;
					}
				}
			}
		}
	}
	
	void RunWindows ()
	{
		// Set by CreateEndTimePU. The final window slides down at 3 units per second until its
		// local y is under 60; after that, the next left-button release in Cast leaves deep dive.
		if (bNeedDownFinWindow) {
			tFinal_window.Translate (0, -3 * Time.deltaTime, 0);
			if (tFinal_window.localPosition.y < 60)
			{
				bNeedDownFinWindow = false;
				bNeedEndGame = true;
			}
		}
		
	}
	
	void FuryLamp ()
	{
		// Between FuryLampPredUpdate and EndFuryLamp, the glow pulses between one and two times
		// its recorded scale, changing by 140% of its current scale per second; EndFuryLamp
		// restores the recorded scale.
		if (bFuryLampOn) {
			if (bAddScaleFuryLamp) {
				tGlow_anim.localScale += tGlow_anim.localScale * 1.4f * Time.deltaTime;
				if (tGlow_anim.localScale.x > scGlow_anim.x * 2) {
					bAddScaleFuryLamp = false;
				}
			} else {
				tGlow_anim.localScale -= tGlow_anim.localScale * 1.4f * Time.deltaTime;
				if (tGlow_anim.localScale.x < scGlow_anim.x) {
					bAddScaleFuryLamp = true;
				}
			}
		}
	}
	
	void Cast ()
	{
		r = myCamera.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
		// Checked before the click throttle, so once the end window is down, any left-button
		// release ends the dive.
		if (Input.GetMouseButtonUp (0) && bNeedEndGame)
			StaticMethods.DeActivatedDeepDive ();
		// lastInput is moved 0.3 s ahead only when the ray hits something, so misses don't block
		// the next click.
		if ((Input.GetMouseButtonUp (0)) && lastInput < Time.time) {			
			// Only colliders on layer 0, Unity's Default layer, within 20 units are hit. The hint
			// button is moved to layer 2 while greyed, so it can't be clicked then.
			if(Physics.Raycast (r, out hit, 20, 1 << 0))
			{
				lastInput = Time.time + 0.3f;
				string CliskedName = hit.collider.name;
				bool bCliskedRightBtn = false;
				// Buttons are told apart by collider name; any other name on that layer is logged
				// as an error and plays no click sound.
				switch (CliskedName) {
				case "Button_hint":
					ClsBox.Hint (true);
					bCliskedRightBtn = true;
					break;
					
				case "Button_Exit":
					StaticMethods.DeActivatedDeepDive ();
					bCliskedRightBtn = true;
					break;
					
				case "btnLeftArHelp":
					SeeHelpPage(false);
					bCliskedRightBtn = true;
					break;
				case "btnRightArHelp":
					SeeHelpPage(true);
					bCliskedRightBtn = true;
					break;
				case "btnPlay":
					btnHelp.SetActiveRecursively(true);
					goHelpWindow.SetActiveRecursively(false);
					scrButton_hint.gameObject.SetActiveRecursively (true);
					goProgressPanel.gameObject.SetActiveRecursively (true);
					goHood.SetActiveRecursively(true);
					bCliskedRightBtn = true;
					break;
				case "btn_Help":
					SeeHelp();
					bCliskedRightBtn = true;
					break;
				default:
					Debug.LogError("Уберите слой default из  !"+CliskedName+"!");
					break;
				}  
				if(bCliskedRightBtn)
				{
					SoundManager.PlayGUI = msTrack.clickButton;
				}
			}
		}
	}
	
	public int numPage;
	internal void SeeHelpPage(bool _NextPage) 
	{
		scrButton_hint.gameObject.SetActiveRecursively(false);
		goProgressPanel.gameObject.SetActiveRecursively(false);
		goHood.SetActiveRecursively(false);
		btnHelp.SetActiveRecursively(false);
		// Pages run 1 to 5 and wrap: next from 5 goes to 6 and becomes 1, and previous from 1 goes
		// to 0 and becomes 5.
		if(_NextPage)
		{
			numPage++;
			if(numPage == 6)
			numPage = 1;	
		}
		else
		{
			numPage--;
			if(numPage == 0)
			numPage = 5;
		}
		goHelpWindow.SetActiveRecursively(true);
		// Only the element at numPage - 1 stays active, so page 1 is arHelpPages[0].
		for(int i = 0;i < arHelpPages.Length;i++)
		{
			if(i!=numPage-1)
			arHelpPages[i].SetActiveRecursively(false);
			else arHelpPages[i].SetActiveRecursively(true);
		}
		
	}
	
	internal void HintIsGrayPU (float _TimeEnd)
	{
		if(tc == null)
		{
			tc = scrButton_hint.tweenTarget.GetComponent<TweenColor>();
		}
		bZaglForSpiritHint = false;
		scrButton_hint.gameObject.layer = 2;
		// The button stays grey until TimePauseHint seconds, 5 by default, after _TimeEnd; for
		// example, _TimeEnd 100 ends the grey state at 105.
		TimeEndSpiritHint = _TimeEnd + TimePauseHint;
	}
	
	void HintIsGray ()
	{
		if (TimeEndSpiritHint != -1) {
			if (!bZaglForSpiritHint) {
				// Fades alpha at 3 per second down to the 0.13 floor; from 1 that takes about 0.3
				// s.
				if (tc.color.a > 0.13f) {
					_colHint = tc.color;
					_colHint.a -= 3 * Time.deltaTime;
					tc.color = _colHint;
				} else
					bZaglForSpiritHint = true;
			}
			if (TimeEndSpiritHint < Time.time) {
				// After the end time, alpha rises at the same rate. At full alpha, the default
				// colour and layer 0 come back, so the button is clickable again.
				if (tc.color.a < 1) {
					_colHint = tc.color;
					_colHint.a += 3 * Time.deltaTime;
					tc.color = _colHint;
				} else {
					tc.color = scrButton_hint.defaultColor;
					TimeEndSpiritHint = -1;
					scrButton_hint.gameObject.layer = 0;
				}
			}
		}
	}
	
	internal static void CreateEndTimePU()
	{
		bNeedDownFinWindow = true;
	}
	
	internal void EffDisksOn()
	{
		FX_Dig1.enableEmission = true;
		FX_Dig2.enableEmission = true;
	}
	internal void EffDisksOff()
	{
		FX_Dig1.enableEmission = false;
		FX_Dig2.enableEmission = false;
	}
	
	internal void SeeLblQuest_window()
	{
	 	// Runs only when quest data is present and the window is resting at home.
	 	if(arInfo != null && !bWalkLblQuest_window && bWalkLblQuest_windowOut)
		{
			// The target is the world x of the pixel at 12% of the screen width, for example pixel
			// 120 on a 1000-pixel screen.
			XforLblQuest_window = myCamera.ScreenToWorldPoint(new Vector2(Screen.width * 0.12f,0)).x;
			SetValuesAndAddPositionsInQuestPanel();
			bWalkLblQuest_window = true;
		}
		
	}
	

	void SetValuesAndAddPositionsInQuestPanel()
	{
		if(arInfo != null)
		{
			LinesPanel tLine = null;
			bool bEnd = true;
			// Rows beyond arInfo's length are hidden, and the shown rows are placed in slots 2, 3,
			// 1 and 4, in that order.
			for(int i = 0; i < LinesPanel.arPanels.Length;i++)
			{
				tLine = LinesPanel.arPanels[i];
				if(i >= arInfo.Length)
				{
					if(tLine.goQWPanel.active) tLine.goQWPanel.SetActiveRecursively(false);
				}
				 else
				{
					if(!tLine.goQWPanel.active) tLine.goQWPanel.SetActiveRecursively(true);
					switch(i)
					{
					case 0:
						if(tLine.goQWPanel.transform.localPosition != vecQWPanel2)
							tLine.goQWPanel.transform.localPosition = vecQWPanel2;
						break;
					case 1:
						if(tLine.goQWPanel.transform.localPosition != vecQWPanel3)
							tLine.goQWPanel.transform.localPosition = vecQWPanel3;
						break;
					case 2:
						if(tLine.goQWPanel.transform.localPosition != vecQWPanel1)
							tLine.goQWPanel.transform.localPosition = vecQWPanel1;
						break;
					case 3:
						if(tLine.goQWPanel.transform.localPosition != vecQWPanel4)
							tLine.goQWPanel.transform.localPosition = vecQWPanel4;
						break;
					}
					
					// A row's current value is the live ClsBox counter plus the quest's
					// OldParameters, and the quest is met when that value reaches NeedCount. For
					// example, NeedCount 10 with 4 dead boxes and OldParameters 3 gives 7, so the
					// quest is still open.
					int needCount = arInfo[i].NeedCount;
					tLine.uilQWTarget.text = needCount+string.Empty;
					
					switch(arInfo[i].nameQuest)
					{
						case InfoQuestPanel.eNamesPanel.DestroyBoxes:
							tLine.uilQWCurrent.text = (ClsBox.CountDeadBoxes + arInfo[i].OldParameters) + string.Empty;
							tLine.uilName.text = LangXML.Label(211);
							// A line below its target hides its complete mark; a line that reached it
							// shows the mark again.
							if(needCount>ClsBox.CountDeadBoxes + arInfo[i].OldParameters)
							{
								tLine.goQwestComplete.active = false;
								bEnd = false;
							}
							else tLine.goQwestComplete.active = true;
							break;
						case InfoQuestPanel.eNamesPanel.Depth:
							tLine.uilQWCurrent.text = (ClsBox.DistanceToDown + arInfo[i].OldParameters) + string.Empty;
							tLine.uilName.text = LangXML.Label(212);
							if(needCount>ClsBox.DistanceToDown + arInfo[i].OldParameters)
							{
								tLine.goQwestComplete.active = false;
								bEnd = false;
							}
							else tLine.goQwestComplete.active = true;
							break;
						case InfoQuestPanel.eNamesPanel.IronOre:
							tLine.uilQWCurrent.text = (ClsBox.CountIronOre + arInfo[i].OldParameters) + string.Empty;
							tLine.uilName.text = LangXML.Label(213);
							if(needCount>ClsBox.CountIronOre + arInfo[i].OldParameters)
							{
								tLine.goQwestComplete.active = false;
								bEnd = false;
							}
							else tLine.goQwestComplete.active = true;
							break;
						case InfoQuestPanel.eNamesPanel.GoldOre:
							tLine.uilQWCurrent.text = (ClsBox.CountGoldOre + arInfo[i].OldParameters) + string.Empty;
							tLine.uilName.text = LangXML.Label(214);
							if(needCount>ClsBox.CountGoldOre + arInfo[i].OldParameters)
							{
								tLine.goQwestComplete.active = false;
								bEnd = false;
							}
							else tLine.goQwestComplete.active = true;
							break;
						default:
							Debug.LogError("Unknown nameQuest !"+arInfo[i].nameQuest+"!");
							break;
					}
				}
			}
			// bEnd stays true only if no shown row is below its target; an empty arInfo also
			// leaves it true, and an unknown quest name doesn't clear it.
			if(bEnd) bEndSee = true;
		}
	}
	
	public static void SetQuestValues(params InfoQuestPanel[] _arInfo)
	{
		// Calling with no arguments stores an empty array, not null, so the window can still walk
		// out.
		arInfo = _arInfo;
	}
	
	internal static void RefreshWindowParameters ()
	{
		if(ScrMainBox.DeepDiveOn)	
		if(myThis !=null)
			{
				// The quest rows are refreshed only after the window has fully walked out and
				// until it is back home; the progress labels are always refreshed.
				if(!bWalkLblQuest_windowOut)
				{
					myThis.SetValuesAndAddPositionsInQuestPanel();
				}
				myThis.SetValuesAndAddPositionsInProgressPanek();
			}
	}
		
	void SetValuesAndAddPositionsInProgressPanek()
	{
		
		uilPWTarget1.text = ClsBox.CountDeadBoxes +string.Empty;
		uilPWTarget2.text = ClsBox.DistanceToDown +string.Empty;
		uilPWTarget3.text = ClsBox.CountIronOre +string.Empty;
		uilPWTarget4.text = ClsBox.CountGoldOre +string.Empty;
	}
	
	internal void SeeLblExplosive_mode()
	{
		tLblExplosive_mode.gameObject.SetActiveRecursively(true);
		// Starts the label at 30% of its design scale in phase 0. The effect is spawned at a fixed
		// world point and destroyed after 2 s.
		tLblExplosive_mode.localScale = vecStartScaleLblExMod * 0.3f;
		bChangeScaleLblExplosive_mode = true;
		GameObject.Destroy(GameObject.Instantiate(FX_MineSMode, new Vector3(5,3,8), Quaternion.Euler(0,90,-90)),2);
		
	}
	
	/// <summary>
	/// Holds one quest row's UI objects. Each new instance registers itself in the first free
	/// element of arPanels, which must be allocated first, and logs an error when no element is
	/// free.
	/// </summary>
	public class LinesPanel
	{
		public GameObject goQWPanel;
		public GameObject goQwestComplete;
		public UILabel uilQWCurrent;
		public UILabel uilQWTarget;
		public UILabel uilName;
		public static LinesPanel[] arPanels;
		public LinesPanel(GameObject _goQWPanel,UILabel _uilQWCurrent,UILabel _uilQWTarget,UILabel _uilName,GameObject _goQwestComplete)
		{
			goQwestComplete = _goQwestComplete;
			goQWPanel = _goQWPanel;
			uilQWCurrent = _uilQWCurrent;
			uilQWTarget = _uilQWTarget;
			uilName = _uilName;
			bool bAdd = false;
			for(int i = 0; i < arPanels.Length;i++)
			if(arPanels[i] == null)
			{
				arPanels[i] = this;
				bAdd = true;
				break;
			}
			if(!bAdd) Debug.LogError("Not add in arrow. Not free place");
		}
	}
}

/// <summary>
/// One quest entry: a kind, a target, and an offset that is added to the live counter.
/// </summary>
public class InfoQuestPanel 
{
    public enum eNamesPanel
    {
		DestroyBoxes,
		Depth,
		IronOre,
		GoldOre,
	}
	
	public eNamesPanel nameQuest;
	public int NeedCount;
	public int OldParameters;
	
	public InfoQuestPanel(eNamesPanel _nameQuest, int _NeedCount, int _OldParameters)
	{
		nameQuest = _nameQuest;
		NeedCount = _NeedCount;
		OldParameters = _OldParameters;
	}
}
