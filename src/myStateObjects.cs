using UnityEngine;
using System.Collections;

public class myStateObjects : Fabric {

	[SerializeField] TypeHouse mySubType = TypeHouse.None;

	public bool StartFinishGood; 	// Если стартуем с false
	[SerializeField] InitializeActionPanel myInitAction;
	[SerializeField] InfoRegisterTask myInfoTask;
	[HideInInspector][SerializeField] Renderer IconFaceQuest;
	[HideInInspector][SerializeField] GameObject InstGameFinish;
	[HideInInspector][SerializeField] AddProduction myProduction;
	[SerializeField][HideInInspector] Material[] nextMatIconFace;
	[SerializeField][HideInInspector] MeshFilter myFilter;
	[HideInInspector][SerializeField] InteractExtended myInterExt;
	[HideInInspector][SerializeField] Collider myCol;

	int indexCurMat = -1;
	int countIconFace = -1;

	void Start () {
		InitStart ();
	}

	public override void InitStart () {
		UniqueId += Random.Range (0, 10000); // Для показа при прицеливании, можно сравнивать для защиты игрока от предательства.
		myInitAction.GetFinish = StartFinishGood;
		if (!StartFinishGood) { // Для алтаря - блокированный не онимает
			myInitAction.InitActionType = this;	
		}
		// Cells are freed and blocked before any production registers, so production code does not
		// trigger this itself.
		DestroyMyPlace (); // Перед регистрацией продакшн, чтобы из самих продакшнов не вызвался. Сразу освобождаются и блокируются ячейки.
		// Editor ids below zero mean the object is not tied to a quest, so it stays clickable.
		if (myInfoTask.myId > -1) {	
			StateControlEnabled (EditorJobs.idActiveState (myInfoTask.myId));
		} else { // Если нет ID в редакторе, включить коллайдер по дефолту.
			myCol.enabled = true;
		}
		// Если строим объект, когда есть побочный квестид, который разрешает вспомогательные операции!

		if (myInfoTask.AdditionalIdQuest > -1 && EditorJobs.idFinishQuest (myInfoTask.AdditionalIdQuest) && Player.currentLocation == 4) {
			if (mySubType == TypeHouse.Gates) { // Врата корабля
				ChangeMesh = 6;
				MyMatrix.OpenDoorLoc4 ();
			} else if (myInfoTask.ActiveName.Equals ("Sklep")) {
				ChangeMesh = 7;
			}
		}
	}

	public override void touchClick () {
		// Из вне контролера кликаем
		if (myInitAction.GetFinish) {
			if (myProduction) {
				myProduction.ClickCurrentIcon ();  // если это производство - ClickCurrentIcon ()
			}
			if (myInfoTask.GoToMine) {
				ControlWindow.GoToMine (myInfoTask.ActiveName);
			}
		} else {
			ControlWindow.StartingShowAction (myInitAction);  // если это панелька - ControlWindow.StartingShowAction (myInitAction)
		}
	}

	int CorrectOnHover {
		set {
			// Indices outside 0..countMesh-1 are ignored, so a bad quest value leaves the hover
			// mesh unchanged.
			if (value > -1 && value < Init.countMesh) {
				if (!myInterExt) {
					myInterExt = this.gameObject.GetComponent<InteractExtended> ();
				}
				myInterExt.CorrectOnHover = Init.GetMesh (value);
			}
		}
	}

	void SendExtendedChangeMesh (int valueChange) { // Отправить рассылку для квестового действия
		CorrectOnHover = valueChange;
	}

	void SendChangeMesh (int numMesh) {
		ChangeMesh = numMesh;
	}

	int ChangeMesh {
		set {
			// Same range rule as CorrectOnHover; the MeshFilter is looked up lazily on the
			// renderer object.
			if (value > -1 && value < Init.countMesh) {
				if (!myFilter) {
					myFilter = this.getRend.GetComponent<MeshFilter> ();
				}
				myFilter.mesh = Init.GetMesh (value);
			}
		}
	}
		
	void StateIconQuest (bool state) {
		if (IconFaceQuest != null) {
			if (state) {
				// Material count is cached on first use.
				if (countIconFace < 0) {
					countIconFace = nextMatIconFace.Length;
				}
				// indexCurMat starts at -1, so the first call only shows the icon and later calls
				// walk through nextMatIconFace; past the end the last material stays.
				if (indexCurMat > -1 && indexCurMat < countIconFace) {
					IconFaceQuest.material = nextMatIconFace [indexCurMat];
				}
				indexCurMat++;
			}
			IconFaceQuest.enabled = state;
		}
	}

	IEnumerator deferredAction(float time, int countArbeitMan) {
		int count = 0;
		yield return new WaitForSeconds(time);
		// Runs once per saved worker; each waits up to 10 retries of 0.5 s (about 5 s) for a free
		// man, then starts the action with whatever curMan holds, which may still be null.
		for (int i = 0; i < countArbeitMan; i++) { //Запускаем как х2 работу Мен
			ScrMan curMan = ControlLevel.GetMan;
			while (curMan == null && count < 10) {
				yield return new WaitForSeconds(0.5f); 			// Время ожидания одного мена
				curMan = ControlLevel.GetMan;
				count++;
			}
			// Waiting state is set only before the first worker starts, so a second worker joins
			// an action already marked as waiting.
			if (i == 0) {
				myInitAction.GetStateWaiting = true;			// Получаем того, включаем,
			}
			StaticMethods.initStartAction (myInitAction, ManStatus.Build, curMan);
			count = 0;
			if (countArbeitMan > 1) {
				yield return new WaitForSeconds (time);			// Время ожидания второго мена
			}
		}
		// InputAction is raised by the full count only after every worker has been started, so
		// during the delays it lags behind the men already working.
		myInitAction.InputAction += countArbeitMan;
	}

	void InitStartSubInfo (InfoLine lineInfo) {
		InitStartSettings (lineInfo.indexToPos.Value);
		if (lineInfo.info [1].HasValue) { // Активировать работы
			myInitAction.InitActionType = this;
			int countBalance = lineInfo.info [1].Value;
			// Saved line layout read here: info[1] is remaining time, info[2] is worker count,
			// info[5] is production time; info[2] is read without a HasValue check, so it must be
			// present whenever info[1] is.
			int countArbeitMan = lineInfo.info [2].Value;		// Если работы двое , то даем сразу общее время на 2 активируем сразу двоих. Так будет логично.
			if (countArbeitMan > 1) {
				// Remaining time is scaled by workers and capped at the full action time, e.g. 40
				// left with 2 men gives 80, cut to TimeForAction if that is 60.
				countBalance *= countArbeitMan;
				if (countBalance > myInitAction.TimeForAction) {
					countBalance = (int)myInitAction.TimeForAction;
				}
			}
			myInitAction.ContinueActionBuild = countBalance;	// Выводим общее время работы
			StartCoroutine (deferredAction (0.15f, countArbeitMan));
		} else { 	// Если объект бонусов не стартует процесс, а просто ставит готовым, например платформа сцена 3
			myInitAction.GetFinish = true;
		}
		if (myProduction != null) { 
			if (lineInfo.info [5].HasValue) {
				myProduction.SetTimeContinue = lineInfo.info [5].Value;		// Ставим время для работы
			}
		}
	}

	public override void InitStartSettings (int val) {	
		base.InitStartSettings (val);
		StaticMethods.HouseUpDown (true, pIndex, pWidth, pHeight);
	}

	public override string RetSaveInfo () {
		string str = pIndex.ToString ();
		string str2 = ControlLevel.tW;
		string strDebonus = string.Empty;
		bool changeText = false;
		if (myInitAction.GetModeHand && !myInitAction.GetFinish) { // Работает сам, а не отбора бонусов.
			// Layout must match what InitStartSubInfo reads: after the lW separator, balance
			// (rounded up) becomes info[1] and CountMan info[2]; three more tW separators put the
			// production bonus at info[5].
			str2 = Mathf.CeilToInt (myInitAction.GetBalance) + ControlLevel.tW + myInitAction.CountMan;
			changeText = true;
		} else if (myProduction) {
			strDebonus = myProduction.InfoStateCurrentBonus;
		}
		// With no running hand work and no production bonus, only the index is saved, so on load
		// info[1] has no value and the object is set finished instead of restarting work.
		if (changeText || !string.IsNullOrEmpty (strDebonus)) {
			return (str + ControlLevel.lW + str2 + ControlLevel.tW + ControlLevel.tW + ControlLevel.tW + strDebonus);
		}
		return str;
	}

	void StateControlEnabled (StateTask currentStatus) {
		switch (currentStatus) {
			// Определяет активность коллайдера и состояние строительства
		case StateTask.Start:
		case StateTask.None:
			// Registered objects hand their collider to EditorJobs so it can be enabled once the
			// quest moves on.
			if (myInfoTask.Register) {
				EditorJobs.AddToControlEnable (myInfoTask.myId, myCol);
			}
			// Not yet accepted quests keep the object unclickable.
			myCol.enabled = false; // Выключаем коллайдер 
			break;
			// Включаем coll, а Finish проверяем
		case StateTask.Accept: // Если в процессе - Включен коллайдер, выключен готово !
			myCol.enabled = true;
			bool changeFinish = false;
			if (Player.currentLocation == 1) { // Если локация 1
				if (mySubType == TypeHouse.GoldMine) {
					// The gold mine on location 1 stays unclickable while its quest is only
					// accepted.
					myCol.enabled = false;
				}
			} else if (Player.currentLocation == 2) { // Если локация 2
				if (mySubType == TypeHouse.MineLoc2 && EditorJobs.idFinishCondition (IdentifierQuest.researchMineLoc2, 0)) { // Шахта
					CorrectOnHover = 3; 				// Добавить на другую актив - # Класс InteractExtended
					changeFinish = true;								// Зимняя база #
				} else if (mySubType == TypeHouse.IceCrack) { // Меняем меш ямки.	
					if (EditorJobs.idProcessing (IdentifierQuest.researchMineLoc2) && EditorJobs.idFinishCondition (IdentifierQuest.researchMineLoc2, 1)) {
						ChangeMesh = 4;
						changeFinish = true;
					} else if (EditorJobs.idFinishCondition (IdentifierQuest.CarBuyClimbingGear, 1)) {
						StateIconQuest (true);
						changeFinish = true;
					}
				} 
			} 
			// Any location rule that decided the object is already usable marks it finished so
			// clicks go to production or mine instead of the work panel.
			if (changeFinish) {
				myInitAction.GetFinish = true;
			}
			break;
		case StateTask.Finish:
			myInitAction.GetFinish = true;
			if (myCol) {
				myCol.enabled = true; // включаем всегда.
			}
			if (Player.currentLocation == 1) {
				if (mySubType == TypeHouse.Mine) { // Дом 1// Уборка мертвого
					if (!EditorJobs.idFinishQuest (IdentifierQuest.inspectOneManWounded)) {
						Instantiate (Init.GetEffects (4), new Vector3 (1001.5f, 0.1f, 710.5f), Quaternion.identity); // Могилка
					}				
				} else if (mySubType == TypeHouse.GoldMine) { // Медная руда
					CorrectOnHover = 0;
				} else if (mySubType == TypeHouse.GoldPlant && myProduction) { 
					if (myProduction.TrueAnim) {
						myProduction.StartEffectObject = true;
						Init.plantGold = true;
						if (!Player.LocationCurrent) { // Если на этой локации мы стоим, что вторая заходящая за ресурсами}.
							myProduction.CurrentTimeRestoreBonus = 15;
						}
					}
				}
			} else if (Player.currentLocation == 2) {
				if (mySubType == TypeHouse.Lab) {
					ChangeMesh = 2;
					if (EditorJobs.idFinishQuest (63)) {		// Добавляем воду
						// Resetting to 0 shows the first quest material rather than the bare icon.
						indexCurMat = 0;
						StateIconQuest (true);
					} else if (EditorJobs.idFinishQuest (59)) {
						StateIconQuest (true);
					}
				} else if (mySubType == TypeHouse.MineLoc2) { // Меняем меш шахты
					CorrectOnHover = 3;				} else if (mySubType == TypeHouse.IceCrack) { // Меняем меш ямки.	
					StateIconQuest (true);
				}
			} else if (Player.currentLocation == 3) {
				if (mySubType == TypeHouse.MineLoc3) {
					ChangeMesh = 5; // Меняем руду в мех.выводи
				}
			}
			break;
		}
	}


	public override bool ActionEnded {
		set {
			// Only fires when work ends on an object that is already finished.
			if (value && myInitAction.GetFinish) { // Если покинули работу и объект готов
				EditorJobs.use.CorrectInstantiateObject (myInfoTask.ActiveName, EditorJobs.typeCondition.InputButton, 1); // Отмечаем прошел
				if (Player.currentLocation == 1) {
					if (mySubType == TypeHouse.Mine) {			// уничтожить первого с шахты  #
						// On location 1 the mine consumes its first worker: the man is destroyed,
						// the player's count drops and a grave effect is spawned.
						StaticMethods.DestrMan (myInitAction.FirstMan); // Если объект построен, уничтожаем последнего - пашущего 
						Player.CountManGame--;
						Instantiate (Init.GetEffects (4), new Vector3 (1001.5f, 0.1f, 710.5f), Quaternion.identity);
						myInitAction.FirstMan = null; // Если раненый,отменить работу меню
					}
				} else if (Player.currentLocation == 2) {
					if (mySubType == TypeHouse.Lab) {
						ChangeMesh = 2;
					} else if (mySubType == TypeHouse.MineLoc2) { // Меняем меш шахты
						this.gameObject.GetComponent<InteractExtended> ().CorrectOnHover = Init.GetMesh (3); 
					} else if (mySubType == TypeHouse.IceCrack) {
						StateIconQuest (true);
					} else if (mySubType == TypeHouse.IceRock) {
						AwardsClickControl.use.DeductBonus (new AwardsClick[] { new AwardsClick (GameResources.Water, 500) },
							centrRenderBonus); 	// Выключаем соседние и делаем анимацию чисткиского.
						// The ice rock frees its cells and footprint before destroying itself, so
						// the matrix is not left blocked.
						_MatrixCell.FillBlockMatrix (false, pIndex, pWidth, pHeight);
						StaticMethods.HouseUpDown (false, pIndex, pWidth, pHeight);
						Destroy (this.gameObject);			// Убиваем этот объект
					} 
				} else if (Player.currentLocation == 3) {
					if (myInfoTask.myId == 85) { // Корабль возвращается
						GameObject shipMirage = GameObject.Find ("Boat");
						if (shipMirage) {
							shipMirage.SendMessage ("Active", SendMessageOptions.DontRequireReceiver); 
						}
					}
				}
				// When a finished replacement prefab is set, it takes over this index and this
				// object is destroyed; the production check below still runs this frame because
				// Destroy is deferred.
				if (InstGameFinish) { // Если есть какие то объекты для регистрации при строении
					(Instantiate (InstGameFinish) as GameObject).GetComponent<Fabric> ().StartCorrectNoFoundation (pIndex, false);
					Destroy (this.gameObject); // удаляем себя, если были какие то регистры
				}	
				if (myProduction) {
					if (myProduction.TrueAnim) {
						myProduction.StartEffectObject = true;
					}
				}
			}
		}
	}
}
