using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// класс отвечает за общие методы влияющие друг на друга
/// </summary>
public class StaticMethods:MonoBehaviour {

    private float NextSecond;    //хранителище таймера

    public static ScrMan linkMan;   //префаб человека    
    private static int currentIndexMan; //текущий индекс создаваемого человека
    private static int Num;  //счетчик для создания Floatа счетчик испол. пишется в имени
    public static bool startingRepairRadio; //запущен ремонт рации - нельзя включать другие миниигры
    public static bool startingPuzzleMG; //запущены пазлы - нельзя включать другие миниигры
    public static bool startingObeliskMG; //запущен обелиск - нельзя включать другие миниигры

    public static float TimeToExitFromMiniGame = -1f;

    public static void EfSpeed(bool bOn) {
        
        ScrMan.bEfTea = bOn;  //включить эфект для чайников

    }

    public static void EfFishSoup(bool bOn) {
        for (int Ind = 0; Ind < StaticValues.lstScrMans.Count; Ind++) {
            if(bOn) {
                StaticValues.lstScrMans[Ind].bEfFishSoup = true; //для каждого включить эфект ухи
            } else
            {
                StaticValues.lstScrMans[Ind].bEfFishSoup = false; //для каждого выключить эфект ухи
            }
        }
    }

/// <summary>
/// метод для создание новых человечков
/// </summary>
/// <param name="posNewMan">позиция нового человечка</param>
/// <returns>ссылка на ScrMan новосозданного человека</returns>
    public static ScrMan AddMan(Vector3 posNewMan) {
        posNewMan = new Vector3(Mathf.Round(posNewMan.x), 0, Mathf.Round(posNewMan.z));

        if (linkMan == null) {
            linkMan = (
                (GameObject)Resources.Load("Prefab/Man")
                ).GetComponent<ScrMan>();
        }
        ScrMan ScrInstMan = Instantiate(linkMan, posNewMan, Quaternion.identity) as ScrMan;
        #if (UNITY_FLASH)
        ScrInstMan.GetComponent<BoxCollider2D>().enabled = false;
        #endif

        ScrInstMan.name = "Man_" + currentIndexMan;
        StaticValues.lstScrMans.Add(ScrInstMan);
        SetCountFreeMan();
        currentIndexMan++;
        return ScrInstMan;
    }

/// <summary>
/// спавн врага в точке InitPos с именем nameEnemy
/// </summary>
/// <param name="InitPos">позиция врага</param>
/// <param name="nameEnemy">имя врага</param>
    public static void CreateEnemy(Vector3 InitPos, string nameEnemy) {
        InitPos = new Vector3((float)System.Math.Round(InitPos.x, 0), 0, (float)System.Math.Round(InitPos.z, 0));
        UnityEngine.Object LoadEnemy = Resources.Load("Prefab/Enemy"); //взять префаб

        //спавн префаба
        GameObject CreateEnemy = (GameObject)Instantiate(LoadEnemy, InitPos, Quaternion.identity);
        CreateEnemy.name = nameEnemy;
        #if UNITY_FLASH
        CreateEnemy.AddComponent(typeof(ScrEnemyEventTriggers));
        #endif
    }

    void Update() {
       
        if (TimeToExitFromMiniGame != -1 && TimeToExitFromMiniGame < Time.time) {
            TimeToExitFromMiniGame = -1;
            if (StaticValues.Radio != null) {
                Destroy(StaticValues.Radio);
                msCamera.StateGameGUI = true;
                StaticValues.RadioOn = false;
            } else if (StaticValues.Obelisk != null) {
                Destroy(StaticValues.Obelisk);
                StaticValues.ObeliskOn = false;
                msCamera.StateGameGUI = true;
            }
        }

        if (NextSecond < Time.time) {  //если прошла секунда - отработать активность окон
            NextSecond++;
            RefreshTimers();
        }
    }
/// <summary>
/// включить MainMenu_GUI
/// </summary>
public static void ActivMainMenu_GUI() {
        if (!StaticValues.MainMenu_GUIOn) {
            StaticValues.MainMenu_GUI = (GameObject)Instantiate(Resources.Load("Prefab/MainMenu_GUI"), new Vector3(20, 0, 1200), Quaternion.identity);
            StaticValues.MainMenu_GUIOn = true;
            msCamera.StateGameGUI = false;
        }
    }
    /// <summary>
    /// выключить MainMenu_GUI
    /// </summary>
    public static void DeActivMainMenu_GUI() {
        Application.Quit();
    }
/// <summary>
/// включить mini-game обелиск
/// </summary>
public static void ActivObelisk() {
        if (StaticValues.Obelisk != null) {
            Destroy(StaticValues.Obelisk);
        }

        StaticValues.ObeliskOn = true;
        msCamera.StateGameGUI = false;
        StaticValues.Obelisk = Instantiate(Resources.Load("Prefab/Obelisk/Obelisk_Minigame")) as GameObject;

        SoundManager.PlayGUI = msTrack.winOpen;
        SoundManager.PlayAmbient = msTrack.MGAmbientObelisk;
        SoundManager.offsetListener = true;
    }
    /// <summary>
    /// отключить mini-game обелиск
    /// </summary>
    public static void DeActivObelisk(bool btnExit = false) {

        if (!btnExit) {
            TimeToExitFromMiniGame = Time.time + 4f;
            ControlWindow.StateObeliskGame = false;
        } else {
            if (StaticValues.Obelisk != null) {
                Destroy(StaticValues.Obelisk);
            }
            StaticValues.ObeliskOn = false;
            msCamera.StateGameGUI = true;
            SoundManager.PlayGUI = msTrack.winClose;
            SoundManager.PlayAmbient = msTrack.GameAmbient;
            SoundManager.offsetListener = false;
        }
    }
    /// <summary>
    /// включить mini-game пазлы
    /// </summary>
    public static void ActivatedPuzzles() {
        if (StaticValues.Puzzles != null) {
            Destroy(StaticValues.Puzzles);
        }
        msCamera.StateGameGUI = false; //отключит гуи игры
        StaticValues.Puzzles = Instantiate(Resources.Load("Prefab/Puzzle_minigame")) as GameObject;  //подгружает префаб GUI
        StaticValues.PuzzlesOn = true;

        SoundManager.PlayGUI = msTrack.winOpen;
        SoundManager.PlayAmbient = msTrack.MGAmbientPuzzle;
        SoundManager.offsetListener = true;
    }

    /// <summary>
    /// деактивировать mini-game пазлы
    /// </summary>
    public static void DeActivatedPuzzles() {
        if (StaticValues.Puzzles != null) {
            msCamera.StateGameGUI = true;   //включить гуи игры
            Destroy(StaticValues.Puzzles);
            ControlWindow.StatePuzzleGame = false;     //спрятижка панели управления
            StaticValues.PuzzlesOn = false;
        }
    }

    /// <summary>
    /// метод включает данные в сцене для рыбалки
    /// </summary>
    public static void ActivatedFishing() {
        if (StaticValues.Sea == null) { StaticValues.SeaOffered = true; return; }	// the sea loads 2 s after the start (StaticValues.StartLoad): it opens then
        if (!StaticValues.Sea.active) {
            Num++;  //счетчик(для создания новых моделей, т.к. они с одинаковыми именами будут генерироваться)

            FishControl.CurStatus = FishControl.FloatStatus.OutSea; //ставим начальное положение
            FishControl.countFishCatch = 0; //сбрасываем кол-во пойманной рыбы
            ControlWindow.StateFishingPanel = true; //активируем панель управления
            StaticValues.Sea.SetActiveRecursively(true);    //активируем море
            StaticValues.ScrFloat.gameObject.active = false;  //отключим осесть для того, чтоб он вернулся в начальную позицию!
            StaticValues.ScrFloat.transform.position = StaticValues.vecStartFloat; //возвращаем осесть в начальную позицию
            FishControl.CreateFishes(15);   //вызываем добавление рыбы

            if (FishControl.scrFishIndicator == null) {
                FishControl.scrFishIndicator = StaticValues.Sea.transform.FindChild("FishIndicator").GetComponent<ScrFishIndicator>();
            }
            FishControl.scrFishIndicator.Sleep();
            if (Animat.goThis != null) {
                Animat.goThis.active = false;   //скрываем аниматика
            }
        }
    }

    /// <summary>
    /// метод который отключает данные из сцены для рыбалки
    /// </summary>
    public static void DeActivatedFishing() {
        if (StaticValues.Sea.active) {

            GameObject[] FishArrays = GameObject.FindGameObjectsWithTag("Fish");
            for (int Ind = 0; Ind < FishArrays.Length; Ind++) {
                if (FishArrays[Ind] != null) {
                    Destroy(FishArrays[Ind]);
                }
            }
            StaticValues.ScrFloat.MyEfGoToMe(); //включаем эффект поплавка
            ScrFishIndicator.SetTextButtonCatch(1); //ставим начальные данные UI
            StaticValues.Sea.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// задача: играет аудио в соответствии со статусом человечка
    /// </summary>
    /// <param name="manStatus">действие человека</param>
    /// <param name="myAudio">аудиомодель человека</param>
    public static void VolMan(ManStatus manStatus, AudioSource myAudio) {
        switch (manStatus) {
            case ManStatus.GetBerry:
            case ManStatus.GetMushroom:
            case ManStatus.GetWater:
            case ManStatus.GetForest:
            case ManStatus.GetNuts:
            case ManStatus.GetGrass:
                SoundManager.PlayGameScene(myAudio, msTrack.clickGoWood);
                break;
            case ManStatus.GetResourcesGrass:
            case ManStatus.GetResources:
                SoundManager.PlayGameScene(myAudio, msTrack.ManGathering, loop: true);
                break;
            case ManStatus.CutTree:
                SoundManager.PlayGameScene(myAudio, msTrack.ManAxing, loop: true);
                break;
            case ManStatus.GetResourcesStone:
                SoundManager.PlayGameScene(myAudio, msTrack.ManStones, loop: true);
                break;
            case ManStatus.BigIce:
            case ManStatus.GetResourcesAic:
                SoundManager.PlayGameScene(myAudio, msTrack.ManDrift, loop: true);
                break;
            case ManStatus.FreeFriendSpeak:
                SoundManager.PlayGameScene(myAudio, msTrack.ManTalk, loop: true);
                break;
            case ManStatus.Attack:
                SoundManager.PlayGameScene(myAudio, msTrack.ManAttak);
                break;
            case ManStatus.Doctor:
                SoundManager.PlayGameScene(myAudio, msTrack.ManHeal, loop: true);
                break;
            case ManStatus.Build:
                SoundManager.PlayGameScene(myAudio, msTrack.ManBuild, loop: true);
                break;
            case ManStatus.UpGradeBuild:
                SoundManager.PlayGameScene(myAudio, msTrack.ManUpgrade, loop: true);
                break;
            case ManStatus.ReSearch:
            case ManStatus.GetQuestObject:
                SoundManager.PlayGameScene(myAudio, msTrack.ManResearch, loop: true);
                break;
            case ManStatus.Repair:
                SoundManager.PlayGameScene(myAudio, msTrack.ManRepair, loop: true);
                break;
            default:
                break;
        }
    }

/// <summary>
/// включить режим глубинка
/// </summary>
public static void ActivatedDeepDive(bool GoldEnter, bool IronEnter) {
        if (!ScrMainBox.DeepDiveOn) {   //если глубинка выключена...
            if (ClsBox.goGui == null) {
                ClsBox.goGui = (GameObject)Instantiate(ClsBox.uoGui, new Vector3(0, 100, 0), Quaternion.identity);
            }

            ClsBox.bFuryOn = false; //обнуляем фурию
            msCamera.StateGameGUI = false;  //убирает гуи игрока

            Init.use.StateDataPrefabsOptimization(Player.currentLocation, false); //отключаем данные всех локаций

            if (ClsBox.scrLightingPick != null) { //если молния есть
                Destroy(ClsBox.scrLightingPick.gameObject); //удалить
            }
            ScrMainBox.ActivChild(GoldEnter);   //включить необходимое солнце и луну
            ScrCamera.bWalk = false;

            ScrCamera.TimeAddSeeDist = -1;  //ВРЕМЯ ДЛЯ ДОБАВЛЕНИЯ ПОЛЯ ЗРЕНИЯ
            ScrMyGui.arInfo = null;
            ClsBox.bTimeEnd = false;
            ClsBox.GoldEnter = GoldEnter;   //специальный флаг для заграузки bMyEffects во всех боксах
            ClsBox.IronEnter = IronEnter;   //специальный флаг для заграузки bMyEffects во всех боксах
            ClsBox.CountGoldOre = 0;    //счет золотой руды
            ClsBox.CountIronOre = 0;    //счет железной руды
            ClsBox.DistanceToDown = 0;  //дистанция до низу (и +1 за каждый квадратик,меньше 8 за оставшиеся два квадрата)
            ScrCamera.SeeDist = ClsBox.DistanceToDown;  //расстояние до низу

            ScrMainBox.bFirstCreateBoxes = true;    //первое создание всех боксов
            ClsBox.CreateClsBox(8, 8);  //создание класс-ссылок на боксы
            ScrMainBox.AddBoxes();  //добавить боксы рандомно

            //создание бэкграунда (искусственный космос)
            ClsBox.goFX_BackGround = (GameObject)Instantiate(
                Resources.Load("Prefab/DeepDive/Effects/FX_BackGround"),
                new Vector3(4, -24, 12),
                Quaternion.Euler(270, 0, 0));
            
            ClsBox.Score = 0;   //обнуление счета
            ClsBox.iCountBoxesInFly = 0;    //кол-во квадратов "в полете"
            ClsBox.WaterCount = ClsBox.StartWaterCount; //сбросить стартовую воду
            ClsBox.CountDeadBoxes = 0;  //счетчик уничтоженных квадратов

            int valueArrowForBoxes = PreviewLabs.PlayerPrefs.GetInt("CountHelpArrowForBoxes");  //считываем настройку подсказки указательного пальца для боксов
            if (valueArrowForBoxes == 0) {  //если данных нет, то создаем подсказку с 3 попыток (и вначале игры всегда включится)
                ClsBox.CountHelpArrowForBoxes = 3;
            } else {    //если есть, то продолжаем с количества оставшихся попыток
                ClsBox.CountHelpArrowForBoxes = valueArrowForBoxes;
            }

            int valueMouseForBonuses = PreviewLabs.PlayerPrefs.GetInt("CountHelpMouseForBonuses");  //считываем настройку подсказки для бонусов
            if (valueMouseForBonuses == 0) {  //если данных нет, то создаем подсказку с 3 попыток (и вначале игры всегда включится)
                ClsBox.CountHelpMouseForBonuses = 3;
            } else {    //если есть, то продолжаем с количества оставшихся попыток
                ClsBox.CountHelpMouseForBonuses = valueMouseForBonuses;
            }

            int valueMatchToHelpWindow = PreviewLabs.PlayerPrefs.GetInt("CountMatchForHelpWindow");  //считываем кол-во матчей необходимое пройти перед подсказкой указательного пальца для боксов
            if (valueMatchToHelpWindow == 0) {  //если данных нет, то ставим 9 матчей
                ClsBox.CountMatchForHelpWindow = 9;
            } else {    //если есть, то продолжаем с количества оставшихся матчей
                ClsBox.CountMatchForHelpWindow = valueMatchToHelpWindow;
            }

            ScrMyGui.bHelpWindowGoUp = true;    //подъем окна подсказки
            ScrMyGui.bLblExplosive_modeAdd = 0;     //не показывать предупреждение "показать все взрывы" во время игры
            ScrMainBox.CreateArrowForBoxes();   //метод создания подсказки указательного пальца для боксов
            ScrMainBox.CreateMouseForBonuses(); //метод создания подсказки для бонусов
            ClsBox.CountCompleteMatch = 0;  //счетчик комплитных матчей
            ScrMyGui.bWalkLblQuest_windowOut = true;    //подъем lblQuest_window
            ScrMyGui.bWalkLblQuest_window = false;  //опускание lblQuest_window

            ScrMainBox.DeepDiveOn = true;

            SoundManager.PlayAmbient = msTrack.Mine;
            SoundManager.offsetListener = true;
            VolDD(VolumeDD.EnterDD);
        }
    }

    /// <summary>
    /// метод для обращения к табличке громкости
    /// </summary>
    /// <param name="element">ключ игрового функционала</param>
    public static void VolDD(VolumeDD element) {
        switch (element) {
            case VolumeDD.EnterDD:
                // вход в мини игру
                SoundManager.PlayGUI = msTrack.MineOpen;

                break;
            case VolumeDD.ClickToBox:
                // нажатие на бокс
                SoundManager.PlayGUI = msTrack.MineBlockSelect;

                break;
            case VolumeDD.ChangePlacesBoxes:
                // изменение мест боксов
                SoundManager.PlayGUI = msTrack.MineBlockMove;

                break;
            case VolumeDD.Match3:
                // mathc 3
                SoundManager.PlayGUI = msTrack.MineMatch3; 

                break;
            case VolumeDD.Match4:
                // mathc 4
                SoundManager.PlayGUI = msTrack.MineMatch4;

                break;
            case VolumeDD.Match5:
                // mathc 5
                SoundManager.PlayGUI = msTrack.MineMatch5;

                break;
            case VolumeDD.GetBonus:
                // получить бонус
                SoundManager.PlayGUI = msTrack.MineGetBonus;

                break;
            case VolumeDD.ShootLight:
                // удар молнии
                SoundManager.PlayGUI = msTrack.MineShootBolt;

                break;
            case VolumeDD.BoomDinamite:
                // взорвать динамата
                SoundManager.PlayGUI = msTrack.MineBoomDinamite;

                break;
            case VolumeDD.BoomRocket:
                // взорвать ракету
                SoundManager.PlayGUI = msTrack.MineBoomRocket;

                break;
            case VolumeDD.RocketFly:
                // полет ракеты
                SoundManager.PlayGUI = msTrack.MineRocketFly;

                break;
            case VolumeDD.WorkDrill:
                // работа сверла
                SoundManager.PlayGUI = msTrack.MineWorkDrill;

                break;
            case VolumeDD.WorkDisk:
                // работа диска
                SoundManager.PlayGUI = msTrack.MineWorkDisk;

                break;
            case VolumeDD.MineDeeper:
                // спускаемся глубже
                SoundManager.PlayGUI = msTrack.MineDeeper;

                break;
            case VolumeDD.HaveIron:
                // набрано железо
                SoundManager.PlayGUI = msTrack.MineGetOre;

                break;
            case VolumeDD.HaveGold:
                // набрано золото
                SoundManager.PlayGUI = msTrack.MineGetGold;

                break;
            case VolumeDD.EndWater:
                // конец воды
                SoundManager.PlayGUI = msTrack.MineFinish;

                break;
            default:
                break;
        }
    }
/// <summary>
/// деактивация deepDive mini-game
/// </summary>
public static void DeActivatedDeepDive() {
        if (ScrMainBox.DeepDiveOn) {    //если режим глубинка включен...
            SoundManager.PlayAmbient = msTrack.GameMusik;
            SoundManager.offsetListener = false;

            ClsBox.CountFuryPoint = 0;  //сканция фурии обнулить
            ScrMyGui.myThis.AddFurySlider(); //запизать гуи фурии

            ScrMainBox.DeActivChild();  //отключить солнце и луну

            if (ClsBox.goFX_BackGround != null) {   //если есть эффект космоса...
                Destroy(ClsBox.goFX_BackGround);    //удалить
            }

            if (ClsBox.goGui != null) {   //если есть интерфейс...
                Destroy(ClsBox.goGui);    //удалить
            }

            if (ClsBox.goArrowForBox != null) { //если есть подсказка на боксах...
                Destroy(ClsBox.goArrowForBox);
            }

            if (ClsBox.goMouseForBonus != null) { //если есть подсказка бонусов...
                Destroy(ClsBox.goMouseForBonus);
            }

            for (int IndClsBox = 0; IndClsBox < ClsBox.arClsBoxes.Length; IndClsBox++) {    //...удалить все данные из памяти
                if (ClsBox.arClsBoxes[IndClsBox].scrBox != null) {
                    Destroy(ClsBox.arClsBoxes[IndClsBox].scrBox.gameObject); 
                    ClsBox.arClsBoxes[IndClsBox] = null;
                }
            }
            
            ScrMainBox.ScrTimer.CreateText(string.Empty);   //стираем табло таймера
            ScrMainBox.DeepDiveOn = false;  //ок глубинка выключена

            Init.use.StateDataPrefabsOptimization(Player.currentLocation, true); //включаем данные всех локаций

            msCamera.StateGameGUI = true;   //включаем гуи игры

            ResultMinePanel.StartEnableResult(ClsBox.Score, ClsBox.CountIronOre, ClsBox.CountGoldOre, ClsBox.DistanceToDown, ClsBox.CountDeadBoxes);
            Player.CountGoToMine++; //кол-во выходов из мини игры в шахту
            Resources.UnloadUnusedAssets();
        }
    }

/// <summary>
/// включить MiniGameRadio
/// </summary>
public static void ActivRadioRepair() {
        if (StaticValues.Radio == null) {
            msCamera.StateGameGUI = false;
            StaticValues.RadioOn = true;

            StaticValues.Radio = Instantiate(Resources.Load("Prefab/RadioRepair/RadioMain")
                , new Vector3(3000, 1000, 45)
                , Quaternion.identity) as GameObject;
        }
    }
    /// <summary>
    /// удалить MiniGameRadio
    /// </summary>
    public static void DeActivRadioRepair(bool btnExit = false) {
        if (StaticValues.Radio != null) {
            if (!btnExit) {
                TimeToExitFromMiniGame = Time.time + 4f;
                ControlWindow.StateRadioGame = false;

            } else {
                SoundManager.PlayGUI = msTrack.clickButton;
                Destroy(StaticValues.Radio);
                msCamera.StateGameGUI = true;
                StaticValues.RadioOn = false;

                SoundManager.PlayGUI = msTrack.winClose;
                SoundManager.offsetListener = false;
                SoundManager.PlayAmbient = msTrack.GameAmbient;
            }
        }
    }

/// <summary>
/// включить Comics
/// </summary>
internal static void ActivComics(bool lastCommics) {
        if (StaticValues.Comics == null) {
            msCamera.StateGameGUI = false;
            StaticValues.ComicsOn = true;
            StaticValues.Comics = (GameObject)Instantiate(Resources.Load("Prefab/Comics/ComicsMain")
                , new Vector3(9000, 0, 0)
                , Quaternion.identity);
            StaticValues.Comics.GetComponent<ScrComics>().BrameRoStart(lastCommics);
        }
    }

    /// <summary>
    /// начать переключение комиксы
    /// </summary>
    internal static void DeActivComics() {    
        SoundManager.PlayGUI = msTrack.clickButton;
        Control.StateComics = -1;     //запускаем переключение во вне
    }

    /// <summary>
    /// включена ли одна из минигра?
    /// </summary>
    /// <returns>true - есть мини игра</returns>
    public static bool isMinigame
    {
        get 
        {
            if (StaticValues.RadioOn || StaticValues.PuzzlesOn || StaticValues.ObeliskOn)
                return true;
            return false;
        }
    }
    

    /// <summary>
    /// проверка включена ли одна из миниигр
    /// </summary>
    /// <returns>true - мини игра включена</returns>
    public static bool MiniGameIsOn() {
        if (StaticValues.RadioOn || ScrMainBox.DeepDiveOn || StaticValues.PuzzlesOn || StaticValues.ComicsOn || StaticValues.ObeliskOn) {
            return true;
        }
        return false;
    }

    /// <summary>
    ///  проверка наличия свободного человека
    /// </summary>
    /// <returns>true - есть свободный человек</returns>
    public static bool GetFreeMan() {
        ScrMan ScrMan;
        for (int manInd = 0; manInd < StaticValues.lstScrMans.Count; manInd++) { //для каждого человека найти
            ScrMan = StaticValues.lstScrMans[manInd];
            if (ScrMan.bAutoControl) {   //если человек свободен
                return true;    //значит человек есть
            }

        }
        SoundManager.PlayGUI = msTrack.NoneFreeMan;
        return false;
    } //GetFreeMan()

    /// <summary>
    /// поиск ближайшего человека
    /// </summary>
    /// <param name="EndPoint">отправное место</param>
    /// <returns>координаты ближайшего человека</returns>
    public static Vector3 GetNearestManPos(Vector3 EndPoint) {
        ScrMan NearestMan = null;   //буффер для хранения ссылки на ближайшего человека
        ScrMan ScrMan = null;       //итератор для поиска
        float MinDistance = float.MaxValue;
        float CurDistance;
        for (int Ind = 0; Ind < StaticValues.lstScrMans.Count; Ind++) {
            ScrMan = StaticValues.lstScrMans[Ind];  //взять ссылку
            CurDistance = Vector3.Distance(ScrMan.transform.position, EndPoint);   //проверить от места клика до каждой человека

            if (CurDistance < MinDistance) {    //если точка меньше 
                MinDistance = CurDistance;  //забить
                NearestMan = ScrMan;    //перезаписать куда надо идти
            }
        } //for lstScrMans

        if (NearestMan != null) {
            return NearestMan.transform.position;   //вернуть куда идти
        } else {
            Debug.LogError("Нет людей. Вообще нет");
            return Vector3.zero;
        }
    }

    static Vector3 posHouse;
    internal static void HouseUpDownPlaceForSleep(bool HouseGoDown, int Index, int CountFreePlaces) {
        if (CountFreePlaces > 0) {
            posHouse = _MatrixCell.mC[Index].posCell; //позиция ячейки дома
            posHouse.x -= 0.5f;
            posHouse.y = 0;
            posHouse.z -= 0.5f;
            
            if (HouseGoDown) {  //если дом поставлен - добавить место для сна
                StaticValues.lstTents.Add(new TentBrameRo(CountFreePlaces, posHouse));
            } else {        //если дом убран...
                for (int i = 0; i < StaticValues.lstTents.Count; i++) {  //найти палатку
                    if (StaticValues.lstTents[i].PosEnter == posHouse) {
                        for (int manInd = 0; manInd < StaticValues.lstScrMans.Count; manInd++) {    //проверить всех человек
                            if (StaticValues.lstScrMans[manInd].myCurTent != null && StaticValues.lstScrMans[manInd].myCurTent.PosEnter == posHouse) {     //узнать спит ли человек здесь
                                StaticValues.lstScrMans[manInd].SetRandomDestination();           //если спит, то отправиться гулять
                            }
                        }
                        StaticValues.lstTents.Remove(StaticValues.lstTents[i]);  //и удалить палатку
                        break;
                    }
                }
            }
        }
    }

    public static int _Count = 0;   //счетчик вызовов HouseUpDown

    static Vector3 tempVect;        //временная хранитель координат
    internal static void HouseUpDown(bool HouseGoDown, int Index, int Width, int Height) {
        _Count++;
        Vector3[] ArrHousePos = new Vector3[(Height - 1) * (Width - 1)]; //разобаться какая именно высота ширина для дома
        int Curv = 0;   //итератор для пути

        if (Height > 1 && Width > 1) {      //если дом имеет размер...
            posHouse = _MatrixCell.mC[Index].posCell; //позиция ячейки дома
            posHouse.x += 0.5f;
            posHouse.y = 0;
            posHouse.z -= 0.5f;

            tempVect = posHouse;    

            for (int iH = 0; iH < Height - 1; iH++) {       //расчитать позиционирование дома влево вправо
                for (int iW = 0; iW < Width - 1; iW++) {
                    ArrHousePos[Curv] = tempVect;
                    Curv++;
                    tempVect.x += 1;
                }
                tempVect.x = posHouse.x;
                tempVect.z -= 1;
            }


            for (int i = 0; i < MyMatrix.Height; i++) {  //изменить карту 
                for (int j = 0; j < MyMatrix.Weight; j++) {
                    for (int index = 0; index < ArrHousePos.Length; index++) {
                        if (ArrHousePos[index] == MyMatrix.arPoints[i, j].myPos) {
                            if (HouseGoDown) {
                                MyMatrix.arPoints[i, j].Status = -2;
                            } else {
                                MyMatrix.arPoints[i, j].Status = -1;
                            }
                        }
                    }
                }
            }


            for (int manInd = 0; manInd < StaticValues.lstScrMans.Count; manInd++) {    //проверить у всех людей
                StaticValues.lstScrMans[manInd].CheckUpRoute(ArrHousePos, Width - 1);
            }
        }
    }

    /// <summary>
    /// Принимает класс постройки,улучшения и стартует работу человека
    /// </summary>
    /// <param name="myAction">Класс постройки,улучшения</param>
    /// <param name="myStatus"></param>
    public static void StartAction(InitializeUpgradePanel myAction, ManStatus myStatus) {
        Vector3 correctedPos = myAction.GetPosition;
        correctedPos.x -= 0.5f;
        correctedPos.z += 0.5f;
        correctedPos.y = 0;

        ScrMan ScrClosestAvailablemMan = null;    //буффер для хранения ссылки на ближайшего человека
        ScrMan ScrTempItem = null;       //итератор для поиска

        float CurDistance;

        float MinDistance = float.MaxValue;

        for (int i = 0; i < StaticValues.lstScrMans.Count; i++) {  //поиск ближайшего свободного человека
            ScrTempItem = StaticValues.lstScrMans[i];
            CurDistance = Vector3.Distance(ScrTempItem.transform.position, correctedPos);
            if (ScrTempItem.bAutoControl && CurDistance < MinDistance) {
                MinDistance = CurDistance;
                ScrClosestAvailablemMan = ScrTempItem;
            }
        }

        if (ScrClosestAvailablemMan != null) {
            if (myAction.GetModeHand) {
                correctedPos.x++;
            }
            myAction.ManAction = ScrClosestAvailablemMan;
            ScrClosestAvailablemMan.DurationStructureAction = myAction.WorkTime;
            ScrClosestAvailablemMan.myActionObject = null;
            ScrClosestAvailablemMan.myUpgradeObject = myAction;
            ScrClosestAvailablemMan.StructureOrder(correctedPos, myStatus);    //отправить человека к зданию
        }
    }

    /// <summary>
    /// принимает класс постройки, улучшения и стартует действие человека
    /// </summary>
    /// <param name="myAction">Класс постройки,улучшения</param>
    /// <param name="myStatus">ID действия</param>
    public static void StartAction(InitializeActionPanel myAction, ManStatus myStatus) {
        Vector3 correctedPos = myAction.GetPosition;
        correctedPos.x -= 0.5f;
        correctedPos.z += 0.5f;
        correctedPos.y = 0;

        ScrMan ScrClosestAvailablemMan = null;    //буффер для хранения ссылки на ближайшего человека
        ScrMan ScrTempItem = null;       //итератор для поиска

        float CurDistance;

        float MinDistance = float.MaxValue;

        for (int i = 0; i < StaticValues.lstScrMans.Count; i++) {  //поиск ближайшего свободного человека
            ScrTempItem = StaticValues.lstScrMans[i];
            CurDistance = Vector3.Distance(ScrTempItem.transform.position, correctedPos);
            if (ScrTempItem.bAutoControl && CurDistance < MinDistance) {
                MinDistance = CurDistance;
                ScrClosestAvailablemMan = ScrTempItem;
            }
        }

        if (ScrClosestAvailablemMan != null) {
            if (myAction.GetModeHand) {
                correctedPos.x++;
            }
            myAction.ManAction = ScrClosestAvailablemMan;
            ScrClosestAvailablemMan.DurationStructureAction = myAction.WorkTime;
            ScrClosestAvailablemMan.myUpgradeObject = null;
            ScrClosestAvailablemMan.myActionObject = myAction;
            if (myAction.CostFood > 0) {
                ScrClosestAvailablemMan.SetCountNeedFood = (myStatus != ManStatus.Build || myAction.InputAction != 0 ? -myAction.lastCostFood : -100);           //задать кол-во еды для одной минуты действия
            } else {
                Debug.LogError("Count: " + myAction.CostFood + " Cur.Location: " + Player.currentLocation + " Pos:" + correctedPos);
            }
#if UNITY_FLASH
            myAction.UpdateSignsAndIcons();
#endif
            ScrClosestAvailablemMan.StructureOrder(correctedPos, myStatus);    //передать координаты и статус человеку для работы
        }
    }

    //Принимает класс постройки,улучшения и стартует работу человека
    public static void initStartAction(InitializeUpgradePanel myAction, ManStatus myStatus, ScrMan FreeMan) {
        if (FreeMan != null) {
            Vector3 correctedPos = myAction.GetPosition;
            correctedPos.x -= 0.5f;
            correctedPos.z += 0.5f;
            correctedPos.y = 0;

            myAction.ManAction = FreeMan;
            FreeMan.DurationStructureAction = myAction.WorkTime;
            FreeMan.myActionObject = null;
            FreeMan.myUpgradeObject = myAction;
            FreeMan.SetCountNeedFood = -100;           //задать кол-во еды для одной минуты действия
            FreeMan.TeleportToStructure(correctedPos);
            FreeMan.StructureOrder(correctedPos, myStatus);    //отправить человека к зданию
        }
    }

    /// <summary>
    /// Принимает класс постройки,улучшения и стартует работу человека
    /// </summary>
    /// <param name="myAction">Класс постройки,улучшения</param>
    /// <param name="myStatus"></param>
    public static void initStartAction(InitializeActionPanel myAction, ManStatus myStatus, ScrMan FreeMan) {

        if (FreeMan != null) {
            Vector3 correctedPos = myAction.GetPosition;
            correctedPos.x -= 0.5f;
            correctedPos.z += 0.5f;
            correctedPos.y = 0;
            if (myAction.CountMan > 0) {
                correctedPos.x += 1;
            }
            myAction.ManAction = FreeMan;
            FreeMan.DurationStructureAction = myAction.WorkTime;
            FreeMan.myUpgradeObject = null;
            FreeMan.myActionObject = myAction;
            FreeMan.SetCountNeedFood = -100;           //задать кол-во еды для одной минуты действия
            FreeMan.TeleportToStructure(correctedPos);
            FreeMan.StructureOrder(correctedPos, myStatus);    //передать координаты и статус человеку для работы
        }
    }

    /// <summary>
    /// проверка таймеров (для возврата человека в лагерь и убирание его с карты) и удаление их
    /// </summary>
    void RefreshTimers() {
        for (int i = 0; i < StaticValues.lstTimerObject.Count; i++) {
            if (StaticValues.lstTimerObject[i].timeToReturn - 1 > 0) {  //наличие обьекта у структуры таймера времени
                StaticValues.lstTimerObject[i].timeToReturn--;
            } else {
                StaticValues.lstTimerObject[i].scrMan.gameObject.SetActiveRecursively(true);  //человек снова становиться видимым
                StaticValues.lstTimerObject[i].scrMan.ReturnInCamp();   //возвращение в лагерь               
                StaticValues.lstTimerObject.Remove(StaticValues.lstTimerObject[i]);    //удаление его из списка
                i--;
            }
        }
    }

    /// <summary>
    /// метод который скрывает обьект на таймер и возвращает в лагерь
    /// </summary>
    /// <param name="timeToReturn">таймер возврата</param>
    /// <param name="scrMan">человек</param>
    internal static void SeeTimerAndWaitForReturn(float timeToReturn, ScrMan scrMan) {
        new TimerObject(timeToReturn, scrMan);
    }

/// <summary>
/// поиск врача по требованию человека
/// </summary>
/// <param name="scrSickMan">link больного</param>
/// <param name="correctPos">позиция больного</param>
/// <returns>true - есть свободный человек</returns>
public static bool SearchDoctor(myIcon scrSickMan, Vector3 correctPos) {
        ScrMan freeMan = GetFreeman(correctPos);
        if (freeMan == null) {
            return false;
        }
        freeMan.GoToSickMan(scrSickMan, correctPos);
        return true;
    }

    /// <summary>
    /// метод для очистки всех списков и стирания object из памяти
    /// </summary>
    public static void ClearLocation() {
        ScrMan ScrItemMan = null;
        for (int i = 0; i < StaticValues.lstScrMans.Count; i++) {
            ScrItemMan = StaticValues.lstScrMans[i];
            if (ScrItemMan.CurOrder == ManStatus.FreeInTent && ScrItemMan.myCurTent != null) {
                ScrItemMan.myCurTent.CountNotFreePlaces--;
                if (ScrItemMan.myCurTent.CountNotFreePlaces == 0 && ScrItemMan.myCurTent.goZzzz != null) {
                    Destroy(ScrItemMan.myCurTent.goZzzz);
                }
                ScrItemMan.myCurTent = null;
            }
            Destroy(ScrItemMan.gameObject);
        }
        StaticValues.lstTimerObject.Clear();
        StaticValues.lstTents.Clear();
        StaticValues.lstScrMans.Clear();
    }

    /// <summary>
    /// метод для удаления человека из списка и памяти
    /// </summary>
    /// <param name="_scrMan">link человека</param>
    public static void DestrMan(ScrMan _scrMan) {
        if (_scrMan != null) {
            string DestroyManNameAll = _scrMan.name;    //стираем человека
            ScrMan Man = null;     //буффер
            for (int i = 0; i < StaticValues.lstScrMans.Count; i++) {
                Man = StaticValues.lstScrMans[i];
                if (Man.name == DestroyManNameAll) {
                    if (Man.CurOrder == ManStatus.FreeFriendSpeak ||
                        Man.CurOrder == ManStatus.FreeGoToFriend ||
                        Man.CurOrder == ManStatus.FreeWaitFriend) {
                        if (Man.scrMyFriend != null) {
                            Man.scrMyFriend.SetRandomDestination();
                        }
                    } else if (Man.CurOrder == ManStatus.FreeInTent && Man.myCurTent != null) {
                        Man.myCurTent.CountNotFreePlaces--;
                        if (Man.myCurTent.CountNotFreePlaces == 0 && Man.myCurTent.goZzzz != null) {
                            Destroy(Man.myCurTent.goZzzz);
                        }
                        Man.myCurTent = null;
                    }
                    Destroy(Man.gameObject);
                    StaticValues.lstScrMans.Remove(Man);
                    SetCountFreeMan();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// обновить данные игрока для "свободных жителей"
    /// </summary>
    public static void SetCountFreeMan() {
        int CountFreeMan = 0;
        for (int itemMan = 0; itemMan < StaticValues.lstScrMans.Count; itemMan++) {
            if (StaticValues.lstScrMans[itemMan].bAutoControl) {
                CountFreeMan++;
            }

        }
        Player.FreeMan = CountFreeMan;
    }

    /// <summary>
    /// получить свободного человека
    /// </summary>
    /// <param name="EndPoint"></param>
    /// <returns>ссылка на человека</returns>
    public static ScrMan GetFreeman(Vector3 EndPoint) {
        ScrMan ReturnMan = null;
        ScrMan ScrMan = null;   //буффер для хранения ссылки на ближайшего Человека
        float MinDistance = float.MaxValue;
        float CurDistance;
        for (int Ind = 0; Ind < StaticValues.lstScrMans.Count; Ind++) {
            ScrMan = StaticValues.lstScrMans[Ind];  //взять ссылку
            CurDistance = Vector3.Distance(ScrMan.transform.position, EndPoint);   //проверить от места клика до каждой

            //если человек свободен и ближе других, то записать
            if (ScrMan.bAutoControl && CurDistance < MinDistance) {
                MinDistance = CurDistance;
                ReturnMan = ScrMan;    
            }
        }

        if(!ReturnMan) {
            SoundManager.PlayGUI = msTrack.NoneFreeMan;
        }
        return ReturnMan;
    }

    /// <summary>
    /// получить друга
    /// </summary>
    /// <param name="EndPoint"></param>
    /// <returns>ссылка на человека</returns>
    public static ScrMan GetFriend(Vector3 EndPoint) {
        ScrMan ScrFriend = null;   //буффер для хранения ссылки на ближайшего Человека
        ScrMan ScrMan = null;       //итератор для поиска
        float MinDistance = float.MaxValue;
        float CurDistance;
        for (int Ind = 0; Ind < StaticValues.lstScrMans.Count; Ind++) {
            ScrMan = StaticValues.lstScrMans[Ind];  //взять Человека ссылку
            CurDistance = Vector3.Distance(ScrMan.transform.position, EndPoint);   //проверить от места клика до каждой человека

            if (ScrMan.bAutoControl && CurDistance < MinDistance && //если не занят другом...
                ScrMan.CurOrder != ManStatus.FreeFriendSpeak &&
                ScrMan.CurOrder != ManStatus.FreeGoToFriend &&
                ScrMan.CurOrder != ManStatus.FreeWaitFriend &&
                ScrMan.CurOrder != ManStatus.FreeToTent &&
                ScrMan.CurOrder != ManStatus.FreeInTent &&
                ScrMan.CurPos != EndPoint) {  //если человек ближе других, то записать

                MinDistance = CurDistance;
                ScrFriend = ScrMan;
            }
        }
        return ScrFriend;
    }
} //class StaticMethods
