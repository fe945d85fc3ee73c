/*
 * Drives the main menu's popup windows and player profiles. Each frame, Update casts a ray from
 * the mouse against layer 23 colliders and passes the hit collider's name to a CastTo handler
 * chosen by the static curWindow, so only the buttons of the current window respond. The handlers
 * open and close popups through ActivNeedMenu and DeActivMenu, which also set curWindow and play
 * open or close sounds. Profile names live in the shared six-slot Player.Profieles array, kept
 * packed from index 0. Warnings go through clsMessage.Speak, which stores the text and the window
 * to return to.
 */
using UnityEngine;
using System;
//Скрипт отображения интерфейса и реализация его главных функций
public class ScrMainMenu_GUI : MonoBehaviour
{
#region добавка 23-04-12
    /// <summary>
    /// Static so clsMessage.Speak can copy it into oldWindow before a warning opens; Update routes
    /// each mouse release only to the handler for this value.
    /// </summary>
    public static eWindow curWindow = eWindow.Main;
    /// <summary>
    /// Sets every menu label from LangXML the first time it is called; isLocalise turns every later
    /// call into a no-op, so these texts are not refreshed again.
    /// </summary>
    public void LocalizeMainMenu()
    {
        if (!isLocalise)
        {
            isLocalise = true;
            uilBtnExit.text = LangXML.Label(170);
            uilBtnOptions.text = LangXML.Label(182);
            uilBtnPlay.text = LangXML.Label(183);
            uilOk.text = LangXML.Label(171);
            uilOk2.text = LangXML.Label(171);
            uilMMCancel.text = LangXML.Label(184);
            uilMesSetNamePlayer.text = LangXML.Label(185);
            uilNewPlayer.text = LangXML.Label(186);
            uilDelete.text = LangXML.Label(187);
            uilChoise.text = LangXML.Label(188);
            uilPlayers.text = LangXML.Label(189);
            // The chained assignments give an Options label and an optionsGameLabel entry the same
            // text; optionsGameLabel needs at least nine elements because indexes up to 8 are
            // written.
            optionsGameLabel[0].text = uilOptions.text = LangXML.Label(182);
            optionsGameLabel[1].text = uilVolume_name.text = LangXML.Label(190);
            optionsGameLabel[2].text = uilSound_name.text = LangXML.Label(191);
            optionsGameLabel[3].text = uilMusic_name.text = LangXML.Label(192);
            optionsGameLabel[4].text = uilVoVesEkran.text = LangXML.Label(193);
            uilOk3.text = LangXML.Label(171);
            optionsGameLabel[5].text = LangXML.Label(387);
            optionsGameLabel[6].text = optionsGameLabel[7].text = LangXML.Label(390);
            uilNo.text = LangXML.Label(194);
            uilOk4.text = LangXML.Label(171);
            uilQuestion.text = LangXML.Label(195);
            uilOk5.text = LangXML.Label(171);
            uilNo2.text = LangXML.Label(194);
            uilQuestExit.text = LangXML.Label(347);
            credistLoc[0].text = LangXML.Label(388);
            credistLoc[1].text = LangXML.Label(389);
            optionsGameLabel[0].text = LangXML.Label(182);//опции
            optionsGameLabel[8].text = LangXML.Label(1108);//Если вы запутались
        }
    }
    #endregion

    //Проверка профиля
    public void AttentionBadProfile()
    {
        // Speak must run before ActivNeedMenu: it sets CurMessage, which ActivNeedMenu copies into
        // the Attention label, and it saves curWindow as oldWindow so closing the popup returns to
        // the window that was open.
        clsMessage.Speak(6);
        ActivNeedMenu(eWindow.Attention);
    }
    #region Отдельный метод для Sound Card
    /// <summary>
    /// Same sequence as AttentionBadProfile, using warning number 7.
    /// </summary>
    public void AttentionNoSoundCard()
    {
        clsMessage.Speak(7);
        ActivNeedMenu(eWindow.Attention);
    }
    #endregion

    /// <summary>
    /// Remembers the unselected row colour from the first profile row so a deselected row can be
    /// restored; the first element must be assigned before Start runs.
    /// </summary>
    void Start()
    {
        //default
        StartColorLine = arUIColorLabelProfiles[0].color;
    }

    #region присвоить значения полям-профилей
    /// <summary>
    /// Must run before input is handled: it fills arWindows with the five popup roots and hides any
    /// that are active. With no saved profiles it starts the first-run flow that leaves only name
    /// entry open; otherwise it shows Player.Name as the current player.
    /// </summary>
    public void SetDataProfieles()
    {
        arWindows[0] = Attention_Error;
        arWindows[1] = Enter_name;
        arWindows[2] = Options;
        arWindows[3] = Profiles_window;
        arWindows[4] = Question1;

        //null strt
        for (int i = 0; i < arWindows.Length; i++)
            if (arWindows[i].active)
                arWindows[i].SetActiveRecursively(false);


        //Нажатие в кнопке
        CountProfiles = Player.CountProfiles;
        if (CountProfiles == 0)
        {
            //BtnMain 
            FirstStart = true;//первое начало игры - первый запуск
            // Replays the clicks a user would make: BtnCurPlayer opens the profile chooser, then
            // BtnNP opens name entry and focuses the input.
            CastToMain("BtnCurPlayer");
            //BtnPlayer
            CastToChoisePlayer("BtnNP");
            //BtnEnter
            DeActivMenu(eWindow.ChoisePlayer);
            // DeActivMenu has just set curWindow to Main; this overrides it so clicks reach the
            // name-entry handlers while only that window is visible.
            curWindow = eWindow.Enter_name;
            myInputName.selected = true;
            myInputName.text = LangXML.Label(344);
        }
        else
        {
            // CurPlayer is later compared with Player.Name on BtnChoice to decide whether
            // switching profile needs a save and a data load.
            CurPlayer = Player.Name;
            lblCurPlayer.text = CurPlayer;
        }
    }
    #endregion

    #region UI Удаление профиля
    /// <summary>
    /// Needs more than one profile and a selected name, otherwise it shows warning 4. It blanks the
    /// first slot holding the name, closes the gap by shifting later names down, redraws the rows
    /// and moves the selection and highlight to the first row.
    /// </summary>
    void RemoveProfile(string nameRemoveProfile)
    {
        if (CountProfiles > 1 && hitCurPlayer != string.Empty)
        {
            bool isReal = false;
            //delet
            for (int i = 0; i < AllCountProfieles; i++)
                if (!string.IsNullOrEmpty(Player.Profieles[i]) && Player.Profieles[i].Equals(nameRemoveProfile))
                {
                    Player.Profieles[i] = "";
                    CountProfiles--;
                    isReal = true;
                    break;
                }
            //swap//перезаписывание массива, при наличии пустого поля
            for (int i = 1; i < AllCountProfieles; i++)
                if (string.IsNullOrEmpty(Player.Profieles[i - 1]))
                {
                    // One pass closes the single gap left by the removal. Example: removing "A"
                    // from A,B,C,-,-,-: i=1 moves B to slot 0, i=2 moves C to slot 1, and the rest
                    // move empties, giving B,C,-,-,-,-.
                    Player.Profieles[i - 1] = Player.Profieles[i];
                    Player.Profieles[i] = "";
                }
            // Redraws after shifting so the label rows match the packed array.
            RefreshDataInProfileWindow();
            //Переназначение линии
            hitCurPlayer = Player.Profieles[0];
            // Stored data is removed only when a slot actually held the name; the shift and
            // selection reset run either way.
            if (isReal)
            {
                //remove
                SaveLoad.RemoveProfieles(nameRemoveProfile);
            }

            //линия
            curLine.color = StartColorLine;
            // The highlight moves to row 0 to match hitCurPlayer, which is now Profieles[0].
            curLine = arUIColorLabelProfiles[0];
            curLine.color = HitColorLine;
        }
        else
        {
            clsMessage.Speak(4);
            ActivNeedMenu(eWindow.Attention);
        }
    }
    #endregion


    #region UI Добавление профиля
    /// <summary>
    /// Rejects the prompt text of label 185, an empty name or "|" with warning 2, and an existing
    /// name with warning 3. Otherwise it puts the name into the first empty slot, selects and
    /// highlights it, saves, and closes name entry. If all six slots are used, it shows warning 1.
    /// </summary>
    void AddNewProfile(string nameNewProfile)
    {
        if (nameNewProfile != LangXML.Label(185) && nameNewProfile != "" && nameNewProfile != "|")
        {
            #region //1 проверка наличия в базе
            bool isReal = false;
            for (int i = 0; i < AllCountProfieles; i++)
            {
                if (!string.IsNullOrEmpty(Player.Profieles[i]) && Player.Profieles[i] == nameNewProfile)
                {
                    isReal = true;//Да, имя валидно и есть в БД
                    clsMessage.Speak(3);
                    // When this warning is closed, DeActivMenu returns to Enter_name through
                    // oldWindow and calls EnterCarat, so the user can type again.
                    ActivNeedMenu(eWindow.Attention);
                    break;
                }
            }
            #endregion

            #region //2 проверка на выявление дыры
            if (!isReal)
            {
                bool isRealEmpty = false;
                for (int i = 0; i < AllCountProfieles; i++)
                {
                    if (string.IsNullOrEmpty(Player.Profieles[i]))
                    {
                        // Because slots are packed, the first empty index equals the current
                        // count, so the new name goes after the last one and index i is also its
                        // label row.
                        Player.Profieles[i] = nameNewProfile;
                        CountProfiles++;
                        hitCurPlayer = nameNewProfile;
                        if (curLine != null)
                            curLine.color = StartColorLine;
                        curLine = arUIColorLabelProfiles[i];
                        curLine.color = HitColorLine;
                        isRealEmpty = true;
                        // The updated profile list is saved at once, before the window closes.
                        Player.SaveStartInfo();
                        break;
                    }
                }
                if (isRealEmpty)
                {
                    RefreshDataInProfileWindow();
                    DeActivMenu(eWindow.Enter_name);
                    // On first run, DeActivMenu has already sent curWindow to Main because
                    // FirstStart was still true; the BtnChoice replay then makes the new profile
                    // current, writes Player.Name and loads its data.
                    if (FirstStart)
                    {
                        FirstStart = false;
                        CastToChoisePlayer("BtnChoice");
                    }
                }
                else
                {
                    // Reached only when no slot is empty, meaning all six profiles exist.
                    clsMessage.Speak(1);
                    ActivNeedMenu(eWindow.Attention);
                }
            }
            #endregion
        }
        else
        {
            clsMessage.Speak(2);
            ActivNeedMenu(eWindow.Attention);
        }
    }
    #endregion

    //Отрисовка профиля
    void RefreshDataInProfileWindow()
    {
        // Clears every row first so rows after the last name show nothing. The second loop then
        // stops at the first empty slot, which relies on the array staying packed.
        for (int i = 0; i < arUILabelProfiles.Length; i++)
            arUILabelProfiles[i].text = "";

        for (int i = 0; i < AllCountProfieles; i++)
        {
            if (string.IsNullOrEmpty(Player.Profieles[i]))
                break;
            arUILabelProfiles[i].text = Player.Profieles[i];
        }
    }

    #region Update()
    /// <summary>
    /// A press while Options is open records which slider collider was hit. A release counts only
    /// if more than 0.25 s of real time has passed since the last counted release; its ray reaches
    /// 100 units and tests layer 23 only.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && curWindow == eWindow.Options)
        {
            if (Physics.Raycast(myCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0)), out hit, 100, 1 << 23))
            {
                string nameTmp = hit.collider.name;
                if (nameTmp.Equals("Sl_Music") || nameTmp.Equals("Sl_Sound"))
                {
                    nameOptDown = nameTmp;
                }
            }
        }
        if (Input.GetMouseButtonUp(0) && Time.realtimeSinceStartup > lastTap)
        {
            bool isClickOptUp = false;
            // Real time since startup is not affected by Time.timeScale, so the debounce still
            // works if the game is paused.
            lastTap = Time.realtimeSinceStartup + 0.25f;

            if (Physics.Raycast(myCamera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0)), out hit, 100, 1 << 23))
            {
                _name = hit.collider.name;

                if (curWindow == eWindow.Main)
                {
                    CastToMain(_name);
                }
                else
                    if (curWindow == eWindow.ChoisePlayer)
                    {
                        CastToChoisePlayer(_name);
                    }
                    else
                        if (curWindow == eWindow.Enter_name)
                        {
                            CastToEnter_name(_name);
                        }
                        else
                            if (curWindow == eWindow.Attention)
                            {
                                CastToAttention(_name);
                            }
                            else
                                if (curWindow == eWindow.Question)
                                {
                                    CastToQuestion(_name);
                                }
                                else
                                    if (curWindow == eWindow.Options)
                                    {
                                        // CastToOptions returns false when the release lands on a
                                        // slider and true otherwise. If the press began on a
                                        // slider but the release lands on another collider, the
                                        // slider handler runs once more with nameOptDown. If the
                                        // ray hits nothing, isClickOptUp stays false and nothing
                                        // runs.
                                        isClickOptUp = CastToOptions(_name);
                                    }
                                    else
                                        if (curWindow == eWindow.QuestExit)
                                        {
                                            CastToQuestExit(_name);
                                        }
            }

            //Для отдельного обработчика кликов в Options
            if (isClickOptUp && !string.IsNullOrEmpty(nameOptDown))
                CastToOptions(nameOptDown);
            // Cleared after every counted release, so a slider press is used for one release at
            // most.
            nameOptDown = "";
        }
        // While name entry is open, Return, Escape or any click sets the input as selected again,
        // which keeps keyboard focus on the name field.
        if (curWindow == eWindow.Enter_name)
        {
            if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Escape) || Input.GetMouseButtonUp(0))
            {
                myInputName.selected = true;
            }
        }
    }
    #endregion

    #region Выход
    /// <summary>
    /// OkQE plays the click sound and hands over to StaticMethods.DeActivMainMenu_GUI; NoQE only
    /// closes the dialog.
    /// </summary>
    void CastToQuestExit(string _name)
    {
        if (_name.Equals("OkQE"))
        {
            SoundManager.PlayGUI = msTrack.clickButton;//Кнопка
            StaticMethods.DeActivMainMenu_GUI();
        }
        else
            if (_name.Equals("NoQE"))
            {
                DeActivMenu(eWindow.QuestExit);
            }
    }
    #endregion
    #region Опции
    //Методы для Опций
    bool CastToOptions(string _name)
    {
        // OkO closes Options and clears Control.StatePanelOptions. Ch and ChCur set
        // Control.UpdateInfoOptions to 3 or 4, and the sliders set 1 or 2. The return value tells
        // Update whether a recorded slider press should be replayed.
        if (_name.Equals("OkO"))
        {
            DeActivMenu(eWindow.Options);
            Control.StatePanelOptions = false;
        }
        else if (_name.Equals("Ch"))
        {
            Control.UpdateInfoOptions = 3;
            SoundManager.PlayGUI = msTrack.clickButton;
        }
        else if (_name.Equals("ChCur"))
        {
            Control.UpdateInfoOptions = 4;
            SoundManager.PlayGUI = msTrack.clickButton;
        }
        else
            if (_name.Equals("Sl_Music"))
            {
                Control.UpdateInfoOptions = 1;
                SoundManager.PlayGUI = msTrack.clickButton;
                return false;
            }
            else
                if (_name.Equals("Sl_Sound"))
                {
                    Control.UpdateInfoOptions = 2;
                    SoundManager.PlayGUI = msTrack.clickButton;
                    return false;
                }
        return true;
    }
    #endregion

    #region MainMenu
    //Методы для вопросов
    void CastToQuestion(string _name)
    {
        // Confirms deletion of the highlighted profile (hitCurPlayer), then closes the question,
        // which returns curWindow to the profile chooser.
        if (_name.Equals("OkQ"))
        {
            //Удаление профиля
            RemoveProfile(hitCurPlayer);
            DeActivMenu(eWindow.Question);
        }
        else
            if (_name.Equals("NoQ"))
            {
                DeActivMenu(eWindow.Question);
            }
    }
    //Методы для предупреждений
    void CastToAttention(string _name)
    {
        // The Attention popup has one button; DeActivMenu restores the window stored in oldWindow.
        if (_name.Equals("OkAt"))
        {
            DeActivMenu(eWindow.Attention);
        }
    }
    //Методы для ввода имени
    void CastToEnter_name(string _name)
    {
        // OkEn submits the typed text to AddNewProfile. NoEn cancels only when a profile already
        // exists; on first run it shows warning 5 instead, so a profile must be created.
        if (_name.Equals("OkEn"))
        {
            SoundManager.PlayGUI = msTrack.clickButton;//Кнопка
            AddNewProfile(uiEnterName.text);
        }
        else
            if (_name.Equals("NoEn"))
            {
                if (CountProfiles > 0)
                {
                    DeActivMenu(eWindow.Enter_name);
                }
                else
                {
                    clsMessage.Speak(5);
                    ActivNeedMenu(eWindow.Attention);
                }
            }
            else
                if (_name.Equals("btn_EntName"))
                {
                    SoundManager.PlayGUI = msTrack.clickButton;//Кнопка

                }
    }
    //Методы профилей
    void CastToChoisePlayer(string _name)
    {
        // BtnChoice makes the highlighted name current and closes the chooser.
        if (_name.Equals("BtnChoice"))
        {
            CurPlayer = hitCurPlayer;
            lblCurPlayer.text = CurPlayer;
            DeActivMenu(eWindow.ChoisePlayer);

            // Only a different name is saved as Player.Name and causes the profile's extra data to
            // load, so choosing the same player again does nothing more.
            if (!CurPlayer.Equals(Player.Name))
            {
                Player.Name = CurPlayer;
                Player.SaveStartInfo();
                SaveLoad.AdditionalData(ModeInfo.Load, 1);
            }
        }
        else
            if (_name.Equals("BtnDel"))
            {
                // Deleting is only offered when more than one profile exists, so at least one
                // profile always remains.
                if (CountProfiles > 1)
                {
                    ActivNeedMenu(eWindow.Question);
                }
                else
                {
                    clsMessage.Speak(4);
                    ActivNeedMenu(eWindow.Attention);
                }
            }
            else
                if (_name.Equals("BtnNP"))
                {
                    // Opens name entry and sets focus and starting text through EnterCarat.
                    ActivNeedMenu(eWindow.Enter_name);
                    EnterCarat();
                }
                else
                {
                    //CurProfile
                    int hitProfile = -1;
                    try
                    {
                        // Row colliders end in a digit that is their slot index; a name ending in
                        // '3' selects slot 3. A name not ending in a digit throws, the exception
                        // is ignored, and hitProfile stays -1, so nothing changes. Clicks on empty
                        // slots are also ignored.
                        hitProfile = Convert.ToInt32(_name[_name.Length - 1] + "");
                    }
                    catch
                    {
                    };
                    if (hitProfile != -1)
                        if(!string.IsNullOrEmpty(Player.Profieles[hitProfile]))
                    {
                        if (curLine != null)
                            curLine.color = StartColorLine;
                        curLine = arUIColorLabelProfiles[hitProfile];
                        hitCurPlayer = Player.Profieles[hitProfile];
                        arUIColorLabelProfiles[hitProfile].color = HitColorLine;
                    }
                }
    }
    #endregion

    //Методы для главного меню
    void CastToMain(string _name)
    {
        // The Awards and Credits panels open without changing curWindow, so their close and paging
        // buttons are handled here with the Main buttons.
        if (_name.Equals("BtnExit"))
        {
            ActivNeedMenu(eWindow.QuestExit);
        }
        else
            if (_name.Equals("BtnOptions"))
            {
                ActivNeedMenu(eWindow.Options);
                Control.StatePanelOptions = true;
            }
            else
                if (_name.Equals("BtnPlay"))
                {
                    SoundManager.PlayGUI = msTrack.clickButton;//Кнопка
                    Control.InstantLocation();
                }
                else
                    if (_name.Equals("BtnCurPlayer"))
                    {
                        ActivNeedMenu(eWindow.ChoisePlayer);
                    }
                    else
                        if (_name.Equals("BtnAwards"))
                        {
                            Control.menuAwardsPanel.StateCurrentPanel = true;
                        }
                        else
                            if (_name.Equals("BtnCredits"))
                            {
                                SoundManager.PlayGUI = msTrack.clickButton;//Кнопка
                                CreditsWin.SetActiveRecursively(true);
                                SoundManager.PlayMusik = msTrack.Credits;
                            }
                            else
                                if (_name.Equals("CloseCredits"))
                                {
                                    CreditsWin.SetActiveRecursively(false);
                                    SoundManager.PlayMusik = msTrack.MainMenu;
                                }
                                else
                                    if (_name.Equals("CloseAwards"))
                                    {
                                        Control.menuAwardsPanel.StateCurrentPanel = false;
                                    }
                                    else
                                        if (_name.Equals("btnLeftAw"))
                                        {
                                            SoundManager.PlayGUI = msTrack.clickButton;//Кнопка
                                            Control.menuAwardsPanel.LeftDown();
                                        }
                                        else
                                            if (_name.Equals("btnRightAw"))
                                            {
                                                SoundManager.PlayGUI = msTrack.clickButton;//Кнопка
                                                Control.menuAwardsPanel.RightDown();
                                            }
    }
    //Фокус на окно имени
    void EnterCarat()
    {
        myInputName.selected = true;
        // With existing profiles the field starts empty; on first run it shows the prompt of label
        // 344.
        myInputName.text = (CountProfiles > 0) ? "" : (myInputName.text = LangXML.Label(344));
    }


    #region Новое окно из MainMenu
    /// <summary>
    /// Sets curWindow before showing the window, so the next click goes to its handler. Attention
    /// copies the text set by Speak; ChoisePlayer redraws the rows and highlights the current
    /// player's row; Question adds hitCurPlayer to its text. The open sound plays on every call,
    /// even an unhandled one.
    /// </summary>
    void ActivNeedMenu(eWindow _window)
    {
        curWindow = _window;

        if (_window == eWindow.Attention)
        {
            uiAttention.text = clsMessage.CurMessage;
            Attention_Error.SetActiveRecursively(true);
        }
        else
            if (_window == eWindow.ChoisePlayer)
            {
                Profiles_window.SetActiveRecursively(true);
                RefreshDataInProfileWindow();
                if (CurPlayer != string.Empty)
                    for (int j = 0; j < AllCountProfieles; j++)
                        if (CurPlayer == Player.Profieles[j])
                        {
                            hitCurPlayer = CurPlayer;
                            curLine = arUIColorLabelProfiles[j];
                            curLine.color = HitColorLine;
                            break;
                        }
            }
            else
                if (_window == eWindow.Enter_name)
                {
                    Enter_name.SetActiveRecursively(true);
                }
                else
                    if (_window == eWindow.Question)
                    {
                        uiQuestion.text = LangXML.Label(195) + " " + hitCurPlayer + " ? ";
                        Question1.SetActiveRecursively(true);
                    }
                    else
                        if (_window == eWindow.Options)
                        {
                            Options.SetActiveRecursively(true);
                        }
                        else
                            if (_window == eWindow.QuestExit)
                            {
                                QuestExit.SetActiveRecursively(true);
                            }
                            else
                            {
                                Debug.LogError("Не обработан запрос ActivNeedMenu !" + _window + "!");
                            }


        SoundManager.PlayGUI = msTrack.winOpen;//Окошки

    }
    /// <summary>
    /// Hides the window and chooses the window that receives clicks next. Enter_name returns to the
    /// chooser, or to Main on first run because the chooser is closed then. Attention returns to
    /// oldWindow and puts focus back on the name input if that window is name entry.
    /// </summary>
    private void DeActivMenu(eWindow _window)
    {
        if (_window == eWindow.Enter_name)
        {
            Enter_name.SetActiveRecursively(false);
            if (!FirstStart)
                curWindow = eWindow.ChoisePlayer;
            else
                curWindow = eWindow.Main;
        }
        else
            if (_window == eWindow.ChoisePlayer)
            {
                Profiles_window.SetActiveRecursively(false);
                curWindow = eWindow.Main;
            }
            else
                if (_window == eWindow.Attention)
                {
                    Attention_Error.SetActiveRecursively(false);
                    curWindow = oldWindow;
                    if (curWindow == eWindow.Enter_name)
                        EnterCarat();
                }
                else
                    if (_window == eWindow.Question)
                    {
                        Question1.SetActiveRecursively(false);
                        curWindow = eWindow.ChoisePlayer;
                    }
                    else
                        if (_window == eWindow.Options)
                        {
                            Options.SetActiveRecursively(false);
                            curWindow = eWindow.Main;
                        }
                        else
                            if (_window == eWindow.QuestExit)
                            {
                                QuestExit.SetActiveRecursively(false);
                                curWindow = eWindow.Main;
                            }
                            else
                            {
                                Debug.LogError("LannoNia Не обработан запрос DeActivNeedMenu !" + _window + "!");
                            }

        SoundManager.PlayGUI = msTrack.winClose;//Close
    }
    #endregion

    #region public lable
    /// <summary>
    /// Labels whose text is set at runtime: current player name, typed name, warning text and
    /// question text.
    /// </summary>
    public UILabel lblCurPlayer,// Label Текущего и зарегестрированных игроков
               uiEnterName,
               uiAttention,
               uiQuestion;
    #endregion

    //Память
    string hitCurPlayer = string.Empty;//Новый выбранный игрок в ChoicePlayer
    #region Необходимые объекты
    #region Camera && Null
    public Camera myCamera;
    public GameObject Attention_Error,// ошибки
        Enter_name,//Имя
        Options,//Опции
        Profiles_window,//Окно профиля
        Question1,//Вопрос
        QuestExit,//Выход
        CreditsWin;
    #endregion


    #region Служебные
    /// <summary>
    /// Name field; its text is what OkEn submits through uiEnterName.
    /// </summary>
    public UIInput myInputName;
    private Color StartColorLine;
    /// <summary>
    /// Colour given to the highlighted profile row.
    /// </summary>
    private Color HitColorLine = new Color(0, 255, 0, 255);
    /// <summary>
    /// Currently highlighted row sprite; it is null until a row is first highlighted, which is why
    /// some paths check it before restoring its colour.
    /// </summary>
    private UISlicedSprite curLine;

    /// <summary>
    /// Local count of profiles; AddNewProfile and RemoveProfile change it along with
    /// Player.Profieles.
    /// </summary>
    private int CountProfiles;//Всего профилей
    /// <summary>
    /// Number of profile slots; it sizes the row arrays and bounds every loop over
    /// Player.Profieles.
    /// </summary>
    private const int AllCountProfieles = 6;
    /// <summary>
    /// Name shown as current; BtnChoice compares it with Player.Name.
    /// </summary>
    private string CurPlayer;//Player.Name в начале игры
    #endregion

    /// <summary>
    /// Only used by SetDataProfieles to hide every popup at startup.
    /// </summary>
    GameObject[] arWindows = new GameObject[5];
    #endregion

    #region текст надписей локализованы
    public UILabel uilBtnExit, uilBtnOptions, uilBtnPlay, uilOk, uilOk2, uilMMCancel, uilMesSetNamePlayer, uilNewPlayer, uilDelete, uilChoise, uilPlayers, uilOptions,
                   uilVolume_name, uilSound_name, uilMusic_name, uilVoVesEkran, uilOk3, uilNo, uilOk4, uilQuestion, uilQuestExit, uilOk5, uilNo2;
    public UILabel[] arUILabelProfiles = new UILabel[AllCountProfieles];
    public UISlicedSprite[] arUIColorLabelProfiles = new UISlicedSprite[AllCountProfieles];
    public UILabel[] optionsGameLabel;
    #endregion


    #region флаг первого запуска для отображения меню имени
    /// <summary>
    /// True from the moment no profile is found until the first profile is added; it changes where
    /// closing name entry returns.
    /// </summary>
    bool FirstStart = false;
    #endregion

    #region UI объекты и их обработка
    private Ray r;
    private RaycastHit hit;
    private string _name;
    /// <summary>
    /// Real time before which a mouse release is ignored.
    /// </summary>
    private float lastTap = 0.0f;

    private bool inputComb = false;
    #endregion

    [SerializeField]
    private UILabel[] credistLoc;
    private bool isLocalise = false;

    /// <summary>
    /// Window to return to when the Attention popup closes; set by clsMessage.Speak.
    /// </summary>
    public static eWindow oldWindow;
    public enum eWindow
    {
        Main,
        ChoisePlayer,
        Enter_name,
        Attention,
        Question,
        Options,
        QuestExit
    }

    /// <summary>
    /// Slider collider pressed in Options, kept until the next counted release.
    /// </summary>
    private string nameOptDown = string.Empty;
}
