/*
 * Runs a grid-based swap-and-mine minigame in Unity. Each frame, while DeepDiveOn is set, time has
 * not run out and the help window is hidden, it raycasts the mouse to select, swap or trigger
 * boxes, drains fury points and water, and ends fury when its time passes. Static helpers fill an
 * array of 64 slots (column = index mod 8), roll ore resources, and spawn projectiles, effects and
 * floating score numbers. Shared state lives mostly in static fields of ClsBox. ActivChild and
 * DeActivChild go through myThis, so Start must have run before they are called.
 */
using System;
using UnityEngine;


public class ScrMainBox : MonoBehaviour
{
	/// <summary>
	/// Static flag that gates all per-frame work in Update.
	/// </summary>
	public static bool DeepDiveOn; 

	public static ScrTimeGame ScrTimer; 
	public Camera myCamera;
	public GameObject goMine_back;
	public GameObject goStones;
	
//****************************************************
        public static ScrMainBox myThis;

        /// <summary>
        /// Scratch reference to the box AddBoxes most recently instantiated; static because
        /// AddBoxes is static.
        /// </summary>
        private static GameObject goBox;
		private static bool bNeedSampleBox;
        /// <summary>
        /// While true, AddBoxes snaps new boxes straight onto their slots. AddBoxes clears it after
        /// one pass, so later refills animate into place.
        /// </summary>
        public static bool bFirstCreateBoxes;
        private static ClsBox clsBox;

        private Ray r;
        private RaycastHit hit;

        private ScrBox scrTouchBox;

        public static float shanseDropRes = 10;

        /// <summary>
        /// Time.time after which Fury may drain another fury point.
        /// </summary>
        public static float TimeNextSteepMinusFury;
        /// <summary>
        /// One point is drained per 0.4 s, so 10 points take about 4 s to empty.
        /// </summary>
        private float IntervalForFury = 0.4f; // в секундах

        private ScrBox curScrBoxForChangeScale;

        /// <summary>
        /// Time.time after which MinusWater may take its next 0.05 step.
        /// </summary>
        private static float TimeNextSteepMinusWater;

        #region Start, ActiveDeActive
        void Start()
        {
			// Caches the camera script in ClsBox and publishes this instance for the static
			// methods below.
			ClsBox.scrCamera = myCamera.GetComponent<ScrCamera>();
			myThis = this;
        }

        /// <summary>
        /// Turns on the background, stones and camera, and resets the camera top to its start
        /// position. It then picks the background material by GoldEnter; if the asset is missing or
        /// is not a Material, the cast gives null.
        /// </summary>
        public static void ActivChild(bool GoldEnter)
        {
			myThis.goMine_back.SetActiveRecursively(true);
			myThis.goStones.SetActiveRecursively(true);
			
			ClsBox.scrCamera.gameObject.active = true;
			if (ScrCamera.myThis!=null){
				ScrCamera.myThis.tTop.position = ClsBox.vecStartPosTop;
			}
			
			if (!GoldEnter){
				myThis.goMine_back.renderer.material = Resources.Load("Prefab/DeepDive/ChangeMaterials/Back/Mine_back1") as Material;
			}else{
				myThis.goMine_back.renderer.material = Resources.Load("Prefab/DeepDive/ChangeMaterials/Back/Mine_back2") as Material;
			}
        }

        public static void DeActivChild()
        {
			// Only the background root is deactivated, while stones and camera are switched off
			// recursively.
			myThis.goMine_back.active = false;
			myThis.goStones.SetActiveRecursively(false);
			
			ClsBox.scrCamera.gameObject.SetActiveRecursively(false);
        }
        #endregion

        void Update()
        {
			// The ScrMyGui instance is tested through Unity's object-to-bool check, so a destroyed
			// GUI also stops the loop.
			if (DeepDiveOn && !ClsBox.bTimeEnd && ScrMyGui.myThis && !ScrMyGui.myThis.goHelpWindow.active){ 
				Cast();
				Fury();
				MinusWater();
			}
        }

        #region CrEffectFX_BackShock, InstMouse, InstArrow
        /// <summary>
        /// Spawns the shock effect at a fixed world point, turned 270 degrees about X, and removes
        /// it after 3.5 s.
        /// </summary>
        public static void CrEffectFX_BackShock()
        {
			GameObject go = Instantiate(ClsBox.uoFX_BackShock,new Vector3(4, -4, 31), Quaternion.Euler(270,0,0)) as GameObject;

			Destroy(go,3.5f);
        }

        /// <summary>
        /// Keeps at most one hint mouse. It is shown only while the help counter is positive, and
        /// sits 0.5 up and 1 toward -z from the bonus's slot.
        /// </summary>
        public static void CreateMouseForBonuses()
        {
            if (ClsBox.CountHelpMouseForBonuses > 0 && ClsBox.goMouseForBonus == null)
            {
				ScrBox _scrBox = ClsBox.GetScrBonus();
                if (_scrBox != null)
                {
					Vector3 _pos = ClsBox.arClsBoxes[_scrBox.MyNum].myPos;
					_pos.y += 0.5f;
					_pos.z -= 1;
                    ClsBox.goMouseForBonus = Instantiate(Resources.Load("Prefab/DeepDive/Mouse"), _pos, Quaternion.identity) as GameObject;
                    ClsBox.goMouseForBonus.name = "Mouse";
                }
            }
        }

        /// <summary>
        /// The first direction ClsBox reports as a possible step wins, in the order left, up,
        /// right, down. The arrow is turned 0, 90, 180 or 270 degrees about Y and shifted 1.5 units
        /// that way. If none match, it sits on the box unrotated.
        /// </summary>
        public static void CreateArrowForBoxes()
        {
            if (ClsBox.CountHelpArrowForBoxes > 0 && ClsBox.goArrowForBox == null)
            {
				ScrBox _scrBox = ClsBox.GetScrBoxHint();

				if (_scrBox != null){
					int num = _scrBox.MyNum;
					Vector3 _pos = ClsBox.arClsBoxes[num].myPos;
					_pos.y += 0.5f;
					Vector3 _rot = Vector3.zero;
					
					if (ClsBox.SteepLeft(num, _scrBox.MyGroup))
					{
						_rot = Vector3.zero;
						_pos.x -= 1.5f;
					}
					else if (ClsBox.SteepUp(num, _scrBox.MyGroup))
					{
						_rot = new Vector3 (0, 90, 0);
						_pos.z += 1.5f;
					}
					else if (ClsBox.SteepRight(num, _scrBox.MyGroup))
					{
						_rot = new Vector3 (0, 180, 0);
						_pos.x += 1.5f;
					}
					else if (ClsBox.SteepDown(num, _scrBox.MyGroup))
					{
						_rot = new Vector3 (0, 270, 0);
						_pos.z -= 1.5f;
					}

					ClsBox.goArrowForBox = Instantiate(Resources.Load("Prefab/DeepDive/Arrow"), _pos, Quaternion.Euler(_rot)) as GameObject;
					ClsBox.goArrowForBox.name = "ArrowBox";
					// The arrow learns its target box through SendMessage.
					ClsBox.goArrowForBox.SendMessage("SetScrBox",_scrBox);
				}
            }
        }
       #endregion 

        /// <summary>
        /// Takes at most one step per frame: 0.05 water every 0.05 s, clamped at 0, so about 1 unit
        /// per second. Below 20 fps the drain slows down.
        /// </summary>
        void MinusWater()
        {
            if (Time.time > TimeNextSteepMinusWater && ClsBox.WaterCount > 0 && ScrMyGui.myThis != null)
            {
                TimeNextSteepMinusWater = Time.time + 0.05f;
                ClsBox.WaterCount = Mathf.Max(0f, ClsBox.WaterCount - 0.05f);

                ScrMyGui.myThis.SetWaterSlider();
            }
        }

        /// <summary>
        /// Drains fury points on a timer and, on its own, ends fury once TimeEndFury passes.
        /// Clearing bFuryOn makes the end branch run only once.
        /// </summary>
        void Fury()
        {
            if (ScrMyGui.myThis != null && DeepDiveOn)
            {
                  if (Time.time > TimeNextSteepMinusFury && ClsBox.CountFuryPoint > 0)
                  {
			          ClsBox.CountFuryPoint--;
                      ScrMyGui.myThis.AddFurySlider();
					  TimeNextSteepMinusFury = Time.time + IntervalForFury;
                  }

                  if (ClsBox.bFuryOn && Time.time > ClsBox.TimeEndFury)
                  {
                      ScrMyGui.myThis.LampOff();
                      ScrMyGui.myThis.EndFuryLamp();
                      ClsBox.bFuryOn = false;
                      SoundManager.PlayGUI = msTrack.MineSuperOff;
                  }
            }
        }

		/// <summary>
		/// Selection highlight, created lazily and parented to the selected box so it moves with
		/// it. It is destroyed after a swap.
		/// </summary>
		GameObject PodklForBox;
        void Cast()
        {
			r = myCamera.ScreenPointToRay(Input.mousePosition);

			// Hits are taken only within 150 units and only on layer 23.
			if (Physics.Raycast(r, out hit,150, 1 << 23))
			{
				if (IMayCast() && hit.collider != null)
				{
					if (hit.collider.GetComponent<ScrBox>() != null){
						scrTouchBox = hit.collider.GetComponent<ScrBox>();

						// Group order matters: values below BoxGoldOre are ordinary boxes that can be
						// swapped. Values above BoxIronOre up to BoxBonus27_Shovel are bonuses
						// that fire on touch.
						if (scrTouchBox.MyGroup < eGroupBoxes.BoxGoldOre)
						{
							// A touch starts a new selection when nothing is selected or the
							// touched box is more than one SizeBox from the selected box's slot.
							// Diagonal neighbours, at about 1.41 SizeBox, therefore reselect.
							// Touching the selected box again gives distance 0 but fails the next
							// test, so nothing happens.
							if (ClsBox.scrCurBox == null||Vector3.Distance(ClsBox.arClsBoxes[ClsBox.scrCurBox.MyNum].myPos,hit.collider.transform.position) > ClsBox.SizeBox)
							{
								StaticMethods.VolDD( VolumeDD.ClickToBox);
								ClsBox.scrCurBox = scrTouchBox;
								if (PodklForBox == null){
									PodklForBox = Instantiate(ClsBox.uoPodklForBox) as GameObject;
								}
								PodklForBox.transform.position = ClsBox.scrCurBox.transform.position;
								PodklForBox.transform.parent = ClsBox.scrCurBox.transform;
								
							}else if (ClsBox.scrCurBox != scrTouchBox)
							{
								StaticMethods.VolDD( VolumeDD.ChangePlacesBoxes);
								// Clearing the selection after the swap means the next touch
								// starts fresh.
								ClsBox.ReVerseBoxes(ClsBox.scrCurBox, scrTouchBox, false);
								ClsBox.scrCurBox = null;

								if (PodklForBox != null){
									Destroy(PodklForBox);}
							}
						}else if (scrTouchBox.MyGroup > eGroupBoxes.BoxIronOre && scrTouchBox.MyGroup <= eGroupBoxes.BoxBonus27_Shovel)
						{
							// Touching a bonus while the hint mouse is shown uses up one help.
							// Tracing from 1: it becomes 0, then is pushed to -1 and saved, so
							// CreateMouseForBonuses, which needs a value above 0, stops showing
							// hints.
							if (ClsBox.goMouseForBonus != null)
							{
								ClsBox.CountHelpMouseForBonuses--;
								
								if (ClsBox.CountHelpMouseForBonuses == 0){
									ClsBox.CountHelpMouseForBonuses--;}
								
								PreviewLabs.PlayerPrefs.SetInt("CountHelpMouseForBonuses",ClsBox.CountHelpMouseForBonuses);	
								Destroy(ClsBox.goMouseForBonus);
							}
							if (ClsBox.goArrowForBox != null)
							{
								Destroy(ClsBox.goArrowForBox);
							}
							scrTouchBox.OnHit(1);
						}
					}
				}
			}
        }

        /// <summary>
        /// With a box already selected, holding the button is enough, so dragging onto a neighbour
        /// swaps. Without a selection, only the press frame counts. Both cases are blocked while
        /// boxes walk up or TimeGoUp is true.
        /// </summary>
        static bool IMayCast()
        {
            if (ClsBox.scrCurBox != null)
             return Input.GetKey(KeyCode.Mouse0) && !ClsBox.bBoxesWalkToUp && !ClsBox.TimeGoUp();

            return Input.GetMouseButtonDown(0) && !ClsBox.bBoxesWalkToUp && !ClsBox.TimeGoUp();

        }

        #region SpawnBoxes
        /// <summary>
        /// For each column i, the scan runs j = i+56 down to i in steps of 8, covering rows 7 to 0;
        /// column 2, for example, visits 58, 50, …, 2. Only slots flagged bNeedNewBox are filled,
        /// and the flag is cleared.
        /// </summary>
        public static void AddBoxes()
        {
			float _z;
            for (int i = 0; i < 8; ++i)
            {
               	// On first creation, each new box in a column spawns one SizeBox further in z,
               	// starting from 34.5.
               	_z = 34.5f;
                for (int j = i + 7*8; j > -1; j -= 8)
                {
					if (ClsBox.arClsBoxes[j].bNeedNewBox)
                    {
						ClsBox.arClsBoxes[j].bNeedNewBox = false;
						clsBox = ClsBox.arClsBoxes[j];

                        if (bFirstCreateBoxes)
                        {
							goBox = Instantiate(ClsBox.uoBox, new Vector3(-22.5f + i * ClsBox.SizeBox, 0, _z), Quaternion.identity) as GameObject;
							_z+=ClsBox.SizeBox;
                        }
                        else
                        {
                            // On later refills, the box spawns two SizeBox beyond the z of the box
                            // in slot j+8.
                            goBox = Instantiate(ClsBox.uoBox, new Vector3(-22.5f + i * ClsBox.SizeBox, 0, ClsBox.arClsBoxes[j + 1*8].scrBox.transform.position.z + ClsBox.SizeBox * 2f), Quaternion.identity) as GameObject;
                        }

						// The sample flag is set true again for every new box.
						if (!bNeedSampleBox)
						{
							bNeedSampleBox = true;
						}

                        if (bFirstCreateBoxes)
                        {
							// && binds tighter than ||. With iCountSampleLayer 2, slots above 23
							// always clear the flag, slots 18–23 clear it half the time, and slots
							// 0–17 keep it.
							if (j > (ClsBox.iCountSampleLayer + 1)*8 - 1 || j > (ClsBox.iCountSampleLayer + 1)*8 -7 && UnityEngine.Random.Range(0, 2) > 0)
                            {
								bNeedSampleBox = false;
                            }
                        }
						// РАНДОМНО УСТАНОВИТЬ ЗАДАННЫЙ ТИП СВОЙСТВ НОВОГО КВАДРАТА

						clsBox.scrBox = goBox.GetComponent<ScrBox>();

						clsBox.MyGroup = ClsBox.GetNextGroupBox(bNeedSampleBox,j);

						clsBox.scrBox.AddEffect(clsBox.MyGroup);

						// Gold ore gets 1 health and iron ore 2, and both roll for resources.
						switch(clsBox.MyGroup){
						case eGroupBoxes.BoxGoldOre:
							clsBox.scrBox.Health = 1;
							CreateResources(clsBox.scrBox);
							break;
						case eGroupBoxes.BoxIronOre:
							clsBox.scrBox.Health = 2;
							CreateResources(clsBox.scrBox);
							break;
						}

                      //==================ГРУППА===================//
						clsBox.scrBox.MyGroup = clsBox.MyGroup;
						

						//=================НОМЕР=====================//
						clsBox.scrBox.MyNum = j;

                      //==================ТЕКСТУРА===================//
						clsBox.scrBox.SetMaterial();
						
                       //==================ПОЗИЦИЯ===================//

                        if (bFirstCreateBoxes)
                        {
							// Placed instantly on first creation; otherwise GoUpDown moves the box
							// to its slot.
							clsBox.scrBox.transform.position = clsBox.myPos;
                        }
                        else
                        {
							clsBox.scrBox.GoUpDown(clsBox.myPos,false);
                        }

							
                    }
                }

            }
            if (bFirstCreateBoxes)
            {
				bFirstCreateBoxes = false;
            }
        }
        #endregion SpawnBoxes

        /// <summary>
        /// Random.Range(1,101) gives 1..100, so "&lt; n" succeeds (n-1)% of the time. In normal
        /// mode with gold under 3 and iron under 10, the base is 12%, geology adds 2 and IronEnter
        /// adds 6 (up to 20%); past either cap it is 3%, or 7% with IronEnter. In gold mode it is
        /// 7% (8% with geology) while gold is under 5, then 1%.
        /// </summary>
        public static void CreateResources(ScrBox scrBox)
        {
			int prob = 0;
			if (!ClsBox.GoldEnter){
				if (ClsBox.CountGoldOre < 3 && ClsBox.CountIronOre < 10){
					if(Skill.state(TypeSkill.geology)){prob = 2;}
					if (ClsBox.IronEnter){prob += 6;}
					if (UnityEngine.Random.Range(1,101) < 13+prob){
						scrBox.CreateResources();
					}
				}else{
					int rnd = UnityEngine.Random.Range(1,101);
					if (!ClsBox.IronEnter && rnd < 4)
					{
						scrBox.CreateResources();
					}else if (ClsBox.IronEnter && rnd < 8)
					{
						scrBox.CreateResources();
					}
				}
			}else{
				if (ClsBox.CountGoldOre < 5){	
					if(Skill.state(TypeSkill.geology)){prob = 1;}
					if (UnityEngine.Random.Range(1,101) < 8+prob){
						scrBox.CreateResources();
					}
				}else if (UnityEngine.Random.Range(1,101) < 2)
				{
					scrBox.CreateResources();
				}
			}
        }
        #region InstantBox, CreateBore, CreateShovel
        internal static GameObject InstantBox(Vector3 pos)
        {
                return Instantiate(ClsBox.uoBox, pos, Quaternion.identity) as GameObject;
        }

        /// <summary>
        /// Raises the in-flight counter, then aims a rocket at the box in slot NumBox.
        /// </summary>
        internal static void CreateRocket(int NumBox, Vector3 FinishPos, Vector3 StartPos)
        {
            ClsBox.iCountBoxesInFly++;

            GameObject goRocket = Instantiate(ClsBox.uoRocket, StartPos, Quaternion.identity) as GameObject;
            goRocket.GetComponent<ScrRocket>().SetDestination(ClsBox.arClsBoxes[NumBox].scrBox);
        }

        /// <summary>
        /// Raises the in-flight counter, then hands the bore its route of target boxes.
        /// </summary>
        internal static void CreateBore(ScrBox[] arScrTargetBoxes, Vector3 InstPos)
        {
            ClsBox.iCountBoxesInFly++;

            GameObject goBore = Instantiate(ClsBox.uoBore, InstPos, Quaternion.identity) as GameObject;
            goBore.GetComponent<ScrBore>().SetRoute(arScrTargetBoxes);
        }

        /// <summary>
        /// Raises the in-flight counter, then gives the shovel the boxes it damages.
        /// </summary>
        internal static void CreateShovel(ScrBox[] arScrDamageBoxes, Vector3 StartPos)
        {
            ClsBox.iCountBoxesInFly++;

            GameObject goShovel = Instantiate(ClsBox.uoShovel, StartPos, Quaternion.identity) as GameObject;
            goShovel.GetComponent<ScrShovel>().SetArScrDamBoxes(arScrDamageBoxes);
        }
        #endregion

		#region LightingPick
		/// <summary>
		/// Only one lightning pick exists at a time: any previous one is destroyed first. The
		/// hammer effect is parented to it, so it follows the pick and is destroyed with it.
		/// </summary>
		internal static void CreateLightingPick(ScrBox _scrBox){
			
			Vector3 _pos = _scrBox.transform.position;
			// удаляем если Lighting еще существует
			if (ClsBox.scrLightingPick != null)
			{
				Destroy(ClsBox.scrLightingPick.gameObject);
			}
			// создаем новый
			GameObject go = Instantiate(ClsBox.uoLightingPick, _pos, Quaternion.identity) as GameObject;
			ClsBox.scrLightingPick = go.GetComponent<ScrLightingPick>();

			GameObject goEF = Instantiate(ClsBox.uoFX_LHammer, go.transform.position,Quaternion.Euler(270,0,0)) as GameObject;
			goEF.transform.parent = go.transform;
		}
		#endregion LightingPick
		

        /// <summary>
        /// Points are count×10, and the number's scale is -0.5 + 0.003×points. Count 50 gives 500
        /// points and scale 1.0; count 10 gives 100 points and scale -0.2.
        /// </summary>
        internal static void InstanceNumber(int count, Vector3 posInstance)
        {
			count *=10;
			ClsBox.Score += count;

			GameObject goNum = Instantiate(ClsBox.uoNumber,posInstance, Quaternion.Euler(90,0,0)) as GameObject;

			float scaleBig = -0.5f;
			scaleBig += (count * 0.003f);
			goNum.GetComponent<myBonus>().StartInit(count,string.Empty,scaleBig,5,1.7f);

			if (ScrMyGui.myThis != null){
				ScrMyGui.myThis.SetScore(ClsBox.Score+string.Empty);
			}
		}

        /// <summary>
        /// Every slot whose box lies within 1.8 SizeBox of any damaged box is pulsed once. That
        /// covers the damaged boxes, their side and diagonal neighbours, but not boxes two slots
        /// away. Null entries are skipped, and the break stops a second pulse.
        /// </summary>
        internal static void BabahEf(ScrBox[] arScrDamBoxes)
        {
            for (int i = 0; i < ClsBox.arClsBoxes.Length; ++i)
            {
                for (int j = 0; j < arScrDamBoxes.Length; ++j)
                {
                    if (arScrDamBoxes[j] == null)
                    {
                        continue;
                    }
                    if (Vector3.Distance(ClsBox.arClsBoxes[i].scrBox.transform.position, arScrDamBoxes[j].transform.position) < ClsBox.SizeBox * 1.8f)
                    {
                        ClsBox.arClsBoxes[i].scrBox.AddScale(10, 0.03f);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Destroys only when the reference is not null by Unity's comparison, which also treats
        /// destroyed objects as null.
        /// </summary>
        internal static void DestrGo(GameObject _gameObject)
        {
            if (_gameObject != null)
            {
                Destroy(_gameObject);
            }
        }
		
		/// <summary>
		/// Plays the dynamite explosion at the box and removes it after 2.5 s.
		/// </summary>
		internal static void CreateEfExplosionDynamite(Transform tScrBox)
		{
			GameObject goEf = Instantiate(ClsBox.uoFX_ExplosionDynamite,tScrBox.position, Quaternion.Euler(270,0,0)) as GameObject;
			Destroy(goEf,2.5f);
		}
    }
