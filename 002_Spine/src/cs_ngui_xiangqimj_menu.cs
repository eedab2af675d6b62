/*
 * Drives the menu and control panel of a chess-mahjong slot game: it binds the panel's buttons,
 * labels and effect objects, localizes sprite names, and turns clicks and long presses into spins,
 * flips, bet changes and auto-spin toggles. Game-state notifications from the observer it
 * registers in its constructor arrive in V_OnNguiBridge, which shows or hides the flip and draw
 * buttons, the watch plate, the listen marker, the paytable hand highlights and the win amount.
 * The bet list is empty until NOTIFY_INIT_BETS supplies it, so spinning and bet cycling rely on
 * that notification having come first. Bet choice, spin checks and bet cycling all share
 * _CurrentBetIndex and the level and VIP rules read from the bet setting data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 象棋
/// </summary>
public class cs_ngui_xiangqimj_menu : cs_ngui_base
{
    #region NGUI Function

    /// <summary>
    /// Paytable text objects keyed by two-digit strings "01" to "11", filled once in V_Create.
    /// </summary>
    private Dictionary<string, GameObject> _PaytableTxt = new Dictionary<string, GameObject>();
    /// <summary>
    /// One object per description page; the size 5 matches TOTAL_DESC_PAGE, which the page buttons
    /// use to stop at the ends.
    /// </summary>
    private GameObject[] _objDesc = new GameObject[5];

    /// <summary>
    /// Registering with GameStateObs.Instance is what routes game-state notifications into
    /// V_OnNguiBridge.
    /// </summary>
    public cs_ngui_xiangqimj_menu(cs_xiangqimj_manager Manager, GameObject source)
        : base(false, true, source)
    {
        _pixelPerfect = false;
        _Manager = Manager;
        _ServerConnector = cs_main.getInstance.getCsXiangqiMJ;
        attachObesrvCb(GameStateObs.Instance);
    }

    // 這是固定function
    protected override void V_Create()
    {
        // Bet setting data is keyed by bet value for the current table's game id; IsBetUnusable
        // looks up level and VIP conditions here.
        _PlayerSelfData = cs_player_self_data.getInstance;
        _betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet(_PlayerSelfData.table_Info.game_id, 1);

        //買轉按鈕
        _btnDraw = bindGameObject("MainFunctionBtn/BtnDraw");
        _btnFlip = bindGameObject("MainFunctionBtn/BtnTurn");
        _btnAuto = bindGameObject("MainFunctionBtn/BtnAutoSpin");
        _UIBtnAuto = _btnAuto.GetComponent<UIButton>();
        _FlashBtnAutoSpin = bindGameObject("DescAndPaytable/_FlashAutoSpin");
        _btnBet = bindGameObject("MainFunctionBtn/BtnBet");
        _UIBtnBet = _btnBet.GetComponent<UIButton>();
        _Listen = bindGameObject("Others/Listen");

        _LabelBetMoney = bindGameObject("Others/LabelInfo/LabelBetMoney").GetComponent<UILabel>();
        _LabelFreeTimes = bindGameObject("Others/LabelInfo/LabelFreeTimes").GetComponent<UILabel>();
        _LabelWinMoney = bindGameObject("Others/LabelInfo/LabelWinMoney").GetComponent<UILabel>();

        // 自動開轉跳過動畫設定
        _AutoSkip = bindGameObject("Others/object_auto_skip");
        // The long-press controller slides the auto-skip panel between the two given positions; it
        // is started and stopped from the auto button's press events.
        _LPC = _AutoSkip.GetComponent<FenmeRel_LongPressController>();
        _LPC.SetMovePosition(new Vector3(-800f, -350f, 0f), new Vector3(-365, -350f, 0f));
        _LPC.SetTriggerCallBack(ShowFirstAutoSkipHinetComplete);
        _BtnAutoSkipBigWin = bindGameObject("Others/object_auto_skip/button_skip_big_win");
        // The tick shows the stored auto-skip setting at index 18 so the checkbox matches that
        // setting when the menu opens.
        _BtnAutoSkipBigWin.transform.Find("sprite_tick").gameObject.SetActive(cs_main.getInstance.getCsGc.isAutoSpinSkip[18]);

        // 碼錶
        _WatchPlate = bindGameObject("WatchPlate");
        _Finger = bindGameObject("WatchPlate/Finger");
        _WatchPlateBack = bindGameObject("WatchPlate/PlateFront/Back");
        _WatchPlateWord = bindGameObject("WatchPlate/PlateFront/Word");
        _WatchPlateFX = bindGameObject("WatchPlate/Flash");

        //胡牌字串特效
        var HandTypeFXParent = bindGameObject("DescAndPaytable/PagePaytable/PaytableHandFX");
        var PaytablePageParent = bindGameObject("DescAndPaytable/PagePaytable");
        // Both arrays hold WIN_HAND_MAXIUM entries, so any hand level passed to the paytable
        // highlight methods must stay below that count.
        _PaytableWinTxtFX = new GameObject[_Manager.WIN_HAND_MAXIUM];
        _PaytableWinTxtTween = new TweenFill[_Manager.WIN_HAND_MAXIUM];
        for (int i = 0; i < _Manager.WIN_HAND_MAXIUM; i++)
        {
            // Children are found by the name "HandFX_0" plus the index, e.g. index 3 looks up
            // "HandFX_03".
            _PaytableWinTxtFX[i] = HandTypeFXParent.transform.Find("HandFX_0" + i.ToString()).gameObject;
            _PaytableWinTxtTween[i] = _PaytableWinTxtFX[i].gameObject.GetComponent<TweenFill>();
        }
        WinTxtBackground = bindGameObject("WinTxtBackground");

        //賠率表文字的開啟次數
        _PaytableHandTypeNumber = 11;

        //賠率表文字
        var obj = bindGameObject("DescAndPaytable/PagePaytable/Content");
        // Keys run from "01" to "11" because ToString("00") pads single digits; a missing child
        // with one of these names would throw here.
        for (int i = 1; i <= _PaytableHandTypeNumber; i++)
        {
            string key = i.ToString("00");
            _PaytableTxt.Add(key, obj.transform.Find(key).gameObject);
        }

        //說明竟然有五頁
        _btnPaytable = bindGameObject("DescAndPaytable/BtnPaytable");
        _btnDesc = bindGameObject("DescAndPaytable/BtnDesc");
        _spPaytableBg = bindGameObject("DescAndPaytable/BtnPaytable/Background").GetComponent<UISprite>();
        _spDescBg = bindGameObject("DescAndPaytable/BtnDesc/Background").GetComponent<UISprite>();
        _pagePaytable = bindGameObject("DescAndPaytable/PagePaytable");
        _pageDesc = bindGameObject("DescAndPaytable/PageDesc");
        // All five description pages start hidden; OnChangeDescPage later shows exactly one of
        // them.
        for (int i = 0; i < 5; i++)
        {
            _objDesc[i] = bindGameObject("DescAndPaytable/PageDesc/Content/0" + (i + 1));
            _objDesc[i].SetActive(false);
        }
        _btnDescNext = bindGameObject("DescAndPaytable/PageDesc/BtnNext");
        _btnDescPrev = bindGameObject("DescAndPaytable/PageDesc/BtnPrev");

        // Localization runs before opening the paytable bookmark so the page opens with the
        // language-specific sprites already set.
        SetUILocalization();
        // Opening on the paytable also makes the manager show its win text and restarts every
        // highlight tween.
        OpenBookmarkByType(BOOKMARK_PAYTABLE);
    }

    /// <summary>
    /// 文字選擇語系
    /// </summary>
    private void SetUILocalization()
    {
        // The suffix chosen here is appended to every sprite name below, so each localized sprite
        // must exist under both suffixes.
        string language = String.Empty;
        // Both Chinese variants share the "_tw" art; any other language falls back to "_us".
        if (Localization.language == "Chinese" || Localization.language == "Simplified")
        {
            language = "_tw";
            bindGameObject("Others/_Background/_DescriptionLabel").SetActive(true);
            bindGameObject("Others/_Background/_DescriptionLabel_Eng").SetActive(false);
        }
        else
        {
            language = "_us";
            bindGameObject("Others/_Background/_DescriptionLabel").SetActive(false);
            bindGameObject("Others/_Background/_DescriptionLabel_Eng").SetActive(true);
        }

        //Lable
        bindGameObject("MainFunctionBtn/BtnBet/Label").GetComponent<UISprite>().spriteName = "chessmahjong_totalbet" + language;

        // Both auto-button sprite names are kept so SetAuto can switch the label between start and
        // stop without rebuilding the string.
        _LabelBtnAutoToStartSpriteName = "chessmahjong_auto" + language;
        _LabelBtnAutoToStopSpriteName = "chessmahjong_stop" + language;
        _SpriteLabelBtnAuto = bindGameObject("MainFunctionBtn/BtnAutoSpin/Label").GetComponent<UISprite>();
        _SpriteLabelBtnAuto.spriteName = _LabelBtnAutoToStartSpriteName;

        bindGameObject("Others/_Background/_WinLabel").GetComponent<UISprite>().spriteName = "chessmahjong_win" + language;
        bindGameObject("Others/_Background/_FreeLabel").GetComponent<UISprite>().spriteName = "chessmahjong_freetickets" + language;
        bindGameObject("MainFunctionBtn/BtnDraw/_Background").GetComponent<UISprite>().spriteName = "chessmahjong_start" + language;

        bindGameObject("DescAndPaytable/_DescImage" + language).SetActive(true);
        bindGameObject("DescAndPaytable/_Flash" + language).SetActive(true);

        bindGameObject("DescAndPaytable/BtnPaytable/word").GetComponent<UISprite>().spriteName = "chessmahjong_paytable" + language;
        bindGameObject("DescAndPaytable/BtnDesc/word").GetComponent<UISprite>().spriteName = "chessmahjong_pattern" + language;

        //桌子上的 : 賠率 / 牌面介紹
        bindGameObject("DescAndPaytable/PagePaytable/Content/Title").GetComponent<UISprite>().spriteName = "paytable_title" + language;

        //左右 >> 鈕
        bindGameObject("DescAndPaytable/PageDesc/BtnPrev/word").GetComponent<UISprite>().spriteName = "chessmahjong_back" + language;
        bindGameObject("DescAndPaytable/PageDesc/BtnNext/word").GetComponent<UISprite>().spriteName = "chessmahjong_next" + language;
    }


    /// <summary>
    /// 介面按鈕事件
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Click events are dispatched by comparing the source object with each bound button; only
        // one branch runs per click.
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btnDraw))
            {
                Spin();
            }
            else if (e.fromGameObj.Equals(_btnFlip))
            {
                if (GameConfig.DEBUG)
                {
                    // Flip hides the draw and flip buttons first so the player cannot press again
                    // while the manager runs the flip.
                    Debug.LogWarning("[XiangqiMJ] _btnFlip");
                }
                DisablePlayerOperationUI();
                _Manager.Flip();
            }
            else if (e.fromGameObj.Equals(_BtnAutoSkipBigWin))
            {
                // Returns early, so toggling the skip option leaves the long-press panel where it
                // is instead of retracting it.
                SetAutoSkipFlag(14u, _BtnAutoSkipBigWin);
                return true;
            }
            else if (e.fromGameObj.Equals(_btnAuto))
            {
                // The auto button toggles: it turns auto-spin on when it is off and off when it is
                // on.
                if (_ServerConnector != null)
                {
                    if (!_ServerConnector.AutoSpin)
                    {
                        SetAuto(true);
                    }
                    else
                    {
                        SetAuto(false);
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btnBet))
            {
                // Returns early like the skip toggle, so cycling the bet does not retract the
                // long-press panel.
                ChangeBetNumber();
                return true;
            }
            else if (e.fromGameObj.Equals(_btnDesc))
            {
                OpenBookmarkByType(BOOKMARK_DESC);
            }
            else if (e.fromGameObj.Equals(_btnPaytable))
            {
                OpenBookmarkByType(BOOKMARK_PAYTABLE);
            }
            else if (e.fromGameObj.Equals(_btnDescNext))
            {
                OnChangeDescPage(_pageDescIndex + 1);
            }
            else if (e.fromGameObj.Equals(_btnDescPrev))
            {
                OnChangeDescPage(_pageDescIndex - 1);
            }

            // Any other click retracts the long-press panel once it has been triggered.
            if (_LPC.IsTrigger)
            {
                _LPC.MoveToInitialLocalPosition();
            }
            return true;
        }
        else if (e.evnetType == NguiEventType.onPress)
        {
            // Press-down starts the long-press count and release stops it, but only for the auto
            // button while auto-spin is off.
            if ((bool)e.value == true)
            {
                if (e.fromGameObj.Equals(_btnAuto) && !_ServerConnector.AutoSpin)
                {
                    _LPC.StartLongPressCount();
                }
            }
            else
            {
                if (e.fromGameObj.Equals(_btnAuto) && !_ServerConnector.AutoSpin)
                {
                    _LPC.StopLongPressCount();
                }
            }
            // Reports the press state as handled on press-down and unhandled on release.
            return (bool)e.value;
        }

        return false;
    }

    /// <summary>
    /// 觀察者接收到變換會call
    /// </summary>
    /// <param name="suject"></param>
    /// <param name="notify_kind"></param>
    /// <param name="args"></param>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Only game-state notifications are handled; every other subject kind is ignored.
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                case GameStateObsMag.NOTIFY_ENABLE_FLIP_BUTTON:
                    TurnOnFlipButton();
                    break;
                case GameStateObsMag.NOTIFY_ENABLED_PLAYER_OPERATION:
                    EnablePlayerOperation();
                    break;
                case GameStateObsMag.NOTIFY_WATCHPLATE_INIT:
                    // The number passed to the watch plate chooses its colour and digit sprites.
                    WatchPlateInitSet((int)args[0]);
                    break;
                case GameStateObsMag.NOTIFY_WATCHPLATE_START:
                    WatchPlateStart();
                    break;
                case GameStateObsMag.NOTIFY_WATCHPLATE_END:
                    WatchPlateEnd();
                    break;
                case GameStateObsMag.NOTIFY_SWITCH_LISTEN:
                    SwitchListen((bool)args[0]);
                    break;
                case GameStateObsMag.NOTIFY_PAYTABLE_HAND_TYPE_START:
                    // The first argument selects the hand highlight and the second gives its local
                    // position on the paytable.
                    StartPaytableHandTypeShow((int)args[0], (Vector2)args[1]);
                    break;
                case GameStateObsMag.NOTIFY_PAYTABLE_HAND_TYPE_RESET:
                    ResetPaytableHandTypeShow();
                    break;
                case GameStateObsMag.NOTIFY_WIN_REWARD:
                    // A win shows the amount and its background; a non-win only hides the
                    // background and leaves the last amount on the label.
                    bool isWin = (bool)args[0];
                    if (isWin)
                    {
                        ShowReward((double)args[1], (bool)args[2]);
                        WinTxtBackground.SetActive(true);
                    }
                    else
                    {
                        WinTxtBackground.SetActive(false);
                    }
                    break;
                case GameStateObsMag.NOTIFY_PLAYER_SPIN:
                    Spin();
                    break;
                case GameStateObsMag.NOTIFY_AUTOSPIN_UIACTIVEBUTTON:
                    // Re-enables only the auto button, leaving draw and bet as they are.
                    if (_UIBtnAuto.isEnabled == false)
                    {
                        _UIBtnAuto.isEnabled = true;
                    }
                    break;
                case GameStateObsMag.NOTIFY_UPDATE_FREE_TICKET:
                    // Only the second and third arguments (bet value and new free count) are read
                    // here.
                    UpdateFreeTicket((uint)args[1], (int)args[2]);
                    break;
                case GameStateObsMag.NOTIFY_DESTROY_LISTEN:
                    if (_Listen.activeSelf)
                    {
                        _Listen.SetActive(false);
                    }
                    break;
                case GameStateObsMag.NOTIFY_INIT_BETS:
                    // Bets must be set before any spin or bet change, since both index into the
                    // lists stored here; afterwards the suggested bet becomes current and is
                    // shown.
                    InitData((int)args[0], (uint[])args[1], (int[])args[2]);
                    _CurrentBetIndex = GetSuggestBet();
                    SetBet(_CurrentBetIndex);
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy()
    {
        _Manager = null;
    }


    /// <summary>
    /// 開轉
    /// </summary>
    private void Spin()
    {
        // A bet the player's level or VIP does not allow is not sent; the bet moves on to the next
        // allowed one and the spin is dropped.
        if (IsBetUnusable(_AllBetsList[_CurrentBetIndex], (int)_PlayerSelfData.full_show_info.main_level, _PlayerSelfData.vip_level))
        {
            ChangeBetNumber();
            Debug.LogWarning("[XiangqiMJ] Bet '' " + _AllBetsList[_CurrentBetIndex] + " cant be used ! ");
            return;
        }

        // Spinning needs either enough money for the bet or a free time stored for that bet;
        // otherwise auto-spin stops, the game returns to idle and a discount purchase is
        // triggered.
        if (_PlayerSelfData.full_show_info.money < _AllBetsList[_CurrentBetIndex] && _AllFreeTimesList[_CurrentBetIndex] == 0)
        {
            if (_ServerConnector.AutoSpin)
            {
                SetAuto(false);
                _Manager.SetGameStatus(cs_xiangqimj_manager.GameStatus.Idle);
            }
            DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_8);
            return;
        }

        // Controls are disabled and the win label cleared before the request is sent;
        // EnablePlayerOperation or TurnOnFlipButton brings them back on later notifications.
        DisablePlayerOperationUI();
        _LabelWinMoney.text = "0";
        cs_net_sender_xiangqimj.getInstance.SendSpin(_AllBetsList[_CurrentBetIndex], _ServerConnector.AutoSpin);
    }

    /// <summary>
    /// 打開Flip按鈕
    /// </summary>
    private void TurnOnFlipButton()
    {
        // Clears all controls first so that only the flip button ends up shown.
        DisablePlayerOperationUI();
        if (!_btnFlip.activeSelf)
        {
            _btnFlip.SetActive(true);
        }
    }


    /// <summary>
    /// 啟動玩家操作界面
    /// </summary>
    private void EnablePlayerOperation()
    {
        // Hides both draw and flip first, then shows draw and enables bet and auto, so flip stays
        // hidden.
        DisablePlayerOperationUI();
        if (!_btnDraw.activeSelf)
        {
            _btnDraw.SetActive(true);
        }

        if (!_UIBtnBet.isEnabled)
        {
            _UIBtnBet.isEnabled = true;
        }

        if (!_UIBtnAuto.isEnabled)
        {
            _UIBtnAuto.isEnabled = true;
        }
    }

    /// <summary>
    /// 關閉玩家操作介面 (BtnDraw or BtnFlip)
    /// </summary>
    private void DisablePlayerOperationUI()
    {
        // Each state is checked before it is set, so calling this with the controls already off
        // changes nothing.
        if (_btnDraw.activeSelf)
        {
            _btnDraw.SetActive(false);
        }

        if (_btnFlip.activeSelf)
        {
            _btnFlip.SetActive(false);
        }

        if (_UIBtnBet.isEnabled)
        {
            _UIBtnBet.isEnabled = false;
        }
        if (_UIBtnAuto.isEnabled)
        {
            _UIBtnAuto.isEnabled = false;
        }
    }

    /// <summary>
    /// 判斷甚麼時候開啟聽牌標籤 =/
    /// </summary>
    /// <param name="On"></param>
    private void SwitchListen(bool On)
    {
        if (On)
        {
            // The listen sound only plays when the marker is switched on.
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", (int)cs_gc.audioName.effect_ting), false);
        }
        _Listen.SetActive(On);
    }

    /// <summary>
    /// 碼錶初始設定
    /// </summary>
    /// <param name="WordNumber"></param>
    private void WatchPlateInitSet(int WordNumber)
    {
        if (!_WatchPlate.activeSelf)
        {
            _WatchPlate.SetActive(true);
        }

        // Numbers up to 7 get the black back and 8 and above get the red one.
        if (WordNumber <= 7) //七以下為黑字
        {
            _WatchPlateBack.GetComponent<UISprite>().spriteName = "BlackBlank";
        }
        else
        {
            _WatchPlateBack.GetComponent<UISprite>().spriteName = "RedBlank";
        }

        // The digit sprite name is always two digits: 5 becomes "05", while 12 stays "12".
        if (WordNumber < 10)
        {
            _WatchPlateWord.GetComponent<UISprite>().spriteName = "0" + WordNumber.ToString();
        }
        else
        {
            _WatchPlateWord.GetComponent<UISprite>().spriteName = WordNumber.ToString();
        }
        _WatchPlateFX.SetActive(true);
    }

    /// <summary>
    /// 圖騰要開啟之前 音效
    /// </summary>
    private void WatchPlateStart()
    {
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", (int)cs_gc.audioName.effect_spin), false);
    }

    /// <summary>
    /// 圖騰結束的時候直接關掉圖騰介面並且關掉特效
    /// </summary>
    private void WatchPlateEnd()
    {
        if (_WatchPlate.activeSelf)
        {
            _WatchPlate.SetActive(false);
        }
        _WatchPlateFX.SetActive(false);
    }

    private void ShowFirstAutoSkipHinetComplete()
    {
    }

    protected virtual void SetAutoSkipFlag(uint defExFlag, GameObject gObj)
    {
        // Flips the stored setting at index 18, updates the tick to the new state and sends it to
        // the server as 1 when now on and 0 when now off; the flag argument is not read.
        GameObject gObjTick = gObj.transform.Find("sprite_tick").gameObject;
        bool tmp_onoff = false;
        tmp_onoff = cs_main.getInstance.getCsGc.isAutoSpinSkip[18];
        cs_main.getInstance.getCsGc.isAutoSpinSkip[18] = !tmp_onoff;
        gObjTick.SetActive(!tmp_onoff);
        cs_net_sender.getInstance.sendClientAction(0x2A, 0x0E, tmp_onoff ? 0 : 1);
    }
    #endregion

    #region 自動轉
    /// <summary>
    /// 設定自動轉
    /// </summary>
    /// <param name="isAuto"></param>
    public void SetAuto(bool isAuto)
    {
        // Turning auto on swaps the label to the stop sprite, hides the flash hint and then starts
        // the next step straight away.
        if (isAuto == true)
        {
            _SpriteLabelBtnAuto.spriteName = _LabelBtnAutoToStopSpriteName;
            if (_FlashBtnAutoSpin.activeSelf)
            {
                _FlashBtnAutoSpin.SetActive(false);
            }
            _ServerConnector.AutoSpin = true;

            if (!_ServerConnector.AutoSpin)
            {
                _ServerConnector.AutoSpin = true;
            }

            // An idle game spins at once; a game waiting for a flip is flipped instead, so
            // auto-spin can take over mid-round.
            if (_Manager.IsGameStatusIdle())
            {
                Spin();
            }
            else if (_Manager.IsGameStatusWaitingFlip())
            {
                DisablePlayerOperationUI();
                _Manager.Flip();
            }
        }
        else
        {
            // Turning auto off only changes the label, shows the flash hint again and clears the
            // flag; a spin already sent still finishes.
            _SpriteLabelBtnAuto.spriteName = _LabelBtnAutoToStartSpriteName;
            if (!_FlashBtnAutoSpin.activeSelf)
            {
                _FlashBtnAutoSpin.SetActive(true);
            }
            _ServerConnector.AutoSpin = false;
        }
    }
    #endregion


    #region PaytableShow
    /// <summary>
    /// 開啟胡牌的賠率表特效
    /// </summary>
    private void StartPaytableHandTypeShow(int HandLv, Vector2 Pos)
    {
        // HandLv must be below WIN_HAND_MAXIUM or the array lookup throws.
        if (!_PaytableWinTxtFX[HandLv].gameObject.activeSelf)
        {
            _PaytableWinTxtFX[HandLv].gameObject.SetActive(true);
        }

        // The highlight is placed 10 units to the left of the given position.
        _PaytableWinTxtFX[HandLv].transform.localPosition = new Vector2(Pos.x - 10f, Pos.y);
        // Playing after activation matters, since PlayTweenPaytableHandType skips inactive
        // highlights.
        PlayTweenPaytableHandType(HandLv);
    }

    /// <summary>
    /// 關閉胡牌的賠率表特效
    /// </summary>
    private void ResetPaytableHandTypeShow()
    {
        // Hides every highlight; their tweens are not stopped here.
        for (int i = 0; i < _Manager.WIN_HAND_MAXIUM; i++)
        {
            if (_PaytableWinTxtFX[i].gameObject.activeSelf)
            {
                _PaytableWinTxtFX[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 開啟全部的賠率表特效
    /// </summary>
    private void PlayTweenAllPaytableHandType()
    {
        // Only highlights that are already active actually replay.
        for (int i = 0; i < _Manager.WIN_HAND_MAXIUM; i++)
        {
            PlayTweenPaytableHandType(i);
        }
    }

    /// <summary>
    /// 開啟賠率表上該牌型文字的特效
    /// </summary>
    /// <param name="PaytableHandIndex"></param>
    private void PlayTweenPaytableHandType(int PaytableHandIndex)
    {
        // The tween is reset to its start before playing so a replay always runs from the
        // beginning.
        if (_PaytableWinTxtFX[PaytableHandIndex].gameObject.activeSelf)
        {
            _PaytableWinTxtTween[PaytableHandIndex].enabled = true;
            _PaytableWinTxtTween[PaytableHandIndex].ResetToBeginning();
            _PaytableWinTxtTween[PaytableHandIndex].PlayForward();
        }
    }
    #endregion


    #region BetSystem

    /// <summary>
    /// 初始下注資訊
    /// </summary>
    /// <param name="nTotalBet"> 下注的數量</param>
    /// <param name="dwPlayBet">下注陣列 #EX: 1000, 2000, 3000, 5000 玩家全下注</param>
    /// <param name="nFreeTimes">免費次數陣列</param>
    private void InitData(int nTotalBet, uint[] dwPlayBet, int[] nFreeTimes)
    {
        // The lists are used as given; the free-times list is later changed in place by
        // UpdateFreeTicket.
        _TotalBet = nTotalBet;
        _AllBetsList = dwPlayBet;
        _AllFreeTimesList = nFreeTimes;
    }

    /// <summary>
    /// 獲得建議下注
    /// </summary>
    /// <returns></returns>
    private int GetSuggestBet()
    {
        // The suggestion is the largest bet reached by scanning from index 0 while bets fit within
        // one five-hundredth of the player's money and are allowed; with no player info it stays
        // at index 0.
        double suggestCash = 1;
        int suggestIndex = 0;
        cs_player_full_show_info full_show_info = _PlayerSelfData.full_show_info;
        if (full_show_info != null)
        {
            // Example: money 1,000,000 gives 2,000; with bets 1,000, 2,000, 3,000 the scan keeps
            // index 1 and stops at 3,000.
            suggestCash = full_show_info.money / 500d;
            // The floor of 1 keeps a tiny or zero balance from giving a limit below 1.
            if (suggestCash <= 1)
            {
                suggestCash = 1;
            }

            for (int i = 0; i < _TotalBet; i++)
            {
                if (_AllBetsList[i] <= suggestCash && !IsBetUnusable(_AllBetsList[i], (int)_PlayerSelfData.full_show_info.main_level, _PlayerSelfData.vip_level))
                {
                    suggestIndex = i;
                }
                else
                {
                    // The scan stops at the first bet that is too large or not allowed, even if
                    // later bets would pass.
                    break;
                }
            }
        }
        if (GameConfig.DEBUG)
        {
            Debug.Log("至少可以讓玩家玩: " + suggestCash + " / " + suggestIndex);
        }

        return suggestIndex;
    }

    /// <summary>
    /// 設定下注
    /// </summary>
    /// <param name="betIndex"></param>
    private void SetBet(int betIndex)
    {
        // Updates both labels and tells the manager the new bet so both sides agree on the current
        // value.
        _LabelBetMoney.text = GMethod.conversionCash(_AllBetsList[betIndex], 0);
        _LabelFreeTimes.text = _AllFreeTimesList[betIndex].ToString();
        _Manager.UpdateCurrentBet(_AllBetsList[betIndex]);
    }

    /// <summary>
    /// 改變下注
    /// </summary>
    private void ChangeBetNumber()
    {
        // Bets cycle upward and wrap to index 0 past the end or on the first bet the player may
        // not use.
        _CurrentBetIndex++;

        if (_CurrentBetIndex >= _TotalBet || IsBetUnusable(_AllBetsList[_CurrentBetIndex], (int)_PlayerSelfData.full_show_info.main_level, _PlayerSelfData.vip_level))
        {
            _CurrentBetIndex = 0;
        }
        else if (_AllBetsList[_CurrentBetIndex] >= 2000000u)
        {
            bool bRet = false;
            int nNeedDraw = 0;
            if (_AllBetsList[_CurrentBetIndex] >= 2000000u && _AllBetsList[_CurrentBetIndex] < 10000000u && _PlayerSelfData.full_show_info.money < _AllBetsList[_CurrentBetIndex] * 20u)
            {
                nNeedDraw = 20;
            }
            else if(_AllBetsList[_CurrentBetIndex] >= 10000000u && _PlayerSelfData.full_show_info.money < _AllBetsList[_CurrentBetIndex] * 50u)
            {
                nNeedDraw = 50;
            }
            else
            {
                bRet = true;
            }

            if (!bRet)
            {
                // The message carries the required multiple and the refused bet so the player is
                // told why the bet was not taken.
                ArrayList arr = new ArrayList();
                arr.Add(0);
                arr.Add(2031);
                arr.Add((bool)true);
                arr.Add(new object[] { nNeedDraw, _AllBetsList[_CurrentBetIndex] });
                cs_main.getInstance.getCsMM.addMessage(1, arr, MsgUniqueType.TOURNAMENT, null);
                // A refused high bet returns to the first bet rather than skipping ahead.
                _CurrentBetIndex = 0;
            }
        }

        SetBet(_CurrentBetIndex);
    }

    /// <summary>
    /// 檢查該下注是否可前往下個下注
    /// </summary>
    /// <param name="main_level"></param>
    private bool IsBetUnusable(uint bet_value, int main_level, int vip_lv)
    {
        // A bet with no setting data counts as usable; GetBetsData logs an error for it.
        cs_bet_setting_data_xml betsData = GetBetsData(bet_value);
        if (betsData == null) return false;
        switch (betsData.condition)
        {
            // Condition 1 allows the bet when either the level or the VIP requirement is met.
            case 1:
                if (main_level >= betsData.lv || vip_lv >= betsData.vip_lv)
                {
                    return false;
                }
                break;
            // Condition 2 needs both the level and the VIP requirement.
            case 2:
                if (main_level >= betsData.lv && vip_lv >= betsData.vip_lv)
                {
                    return false;
                }
                break;
            // Any other condition value is logged and the bet is treated as unusable.
            default:
                Debug.LogError("BetSettingDatas there is no such open condition");
                return true;
        }
        return true;
    }

    private cs_bet_setting_data_xml GetBetsData(uint targetBetValue)
    {
        if (_betSettingDatas.ContainsKey(targetBetValue))
        {
            return _betSettingDatas[targetBetValue];
        }
        Debug.LogError("[XiangMJ] _betSettingDatas do not have this bet: " + targetBetValue);
        return null;
    }
    #endregion

    #region 贏分表現
    /// <summary>
    /// 得到的獎勵表現
    /// </summary>
    /// <param name="RewardMoney">下注分數*pl</param>
    /// <param name="IsJP">是否為JP(無條件捨去至百萬)</param>
    private void ShowReward(double RewardMoney, bool IsJP)
    {
        // Jackpot amounts are floored to whole millions: 3,456,789 shows as 3,000,000 and then as
        // 3M.
        if (IsJP)
        {
            RewardMoney = (Math.Floor(RewardMoney / 1000000d)) * 1000000d;
        }
        _LabelWinMoney.text = ConversionCashUnit(RewardMoney);
    }

    /// <summary>
    /// 轉換錢的單位顯示 K or M ending
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private string ConversionCashUnit(double num)
    {
        string cash = string.Empty + num;
        // From one billion up the value is shown in millions without rounding, e.g. 2,500,000,000
        // becomes "2500M".
        if (num >= 1000000000) //10億
        {
            num = num / 1000000;

            cash = num + "M";
        }
        else if (num >= 1000000) //1百萬
        {
            // Exact millions go through checkPoint; other amounts are rounded to three decimals,
            // e.g. 3,456,789 becomes "3.457M".
            if (num % 1000000 <= 0)
            {
                num = num / 1000000;
                cash = GMethod.checkPoint(num, 0) + "M";
            }
            else
            {
                num = Math.Round(num / 1000000d, 3);
                cash = num + "M";
            }
        }
        else if (num >= 1000) //1000
        {
            // The division by a float literal keeps fractions, so 1,500 is passed to checkPoint as
            // 1.5 before "K" is added.
            num = num / 1000f;
            cash = GMethod.checkPoint(num, 0) + "K";
        }
        else
        {
            cash = GMethod.checkPoint(num, 0);
        }
        return cash;
    }
    #endregion

    #region 免費次數更新
    /// <summary>
    /// 更新免費次數
    /// </summary>
    /// <param name="Bet">更新的下注</param>
    /// <param name="FreeTime">更新後免費次數</param>
    private void UpdateFreeTicket(uint Bet, int FreeTime)
    {
        // Only the first bet equal to the given value is updated; the labels refresh only when
        // that bet is the current one.
        for (int i = 0; i < _TotalBet; i++)
        {
            if (_AllBetsList[i] == Bet)
            {
                _AllFreeTimesList[i] = FreeTime;
                if (_CurrentBetIndex == i)
                {
                    SetBet(i);
                }
                break;
            }
        }
    }
    #endregion

    #region 右下賠率表和牌型介紹

    /// <summary>
    /// 藉由此page的類型打開書籤
    /// </summary>
    /// <param name="type">PAGE的類型，1.賠率表 2.牌型介紹</param>
    private void OpenBookmarkByType(int type)
    {

        // Switching tabs swaps the tab backgrounds, shows one page and tells the manager whether
        // to show its paytable win text.
        switch (type)
        {
            case BOOKMARK_DESC:

                _spPaytableBg.spriteName = "bookmark_02";
                _spDescBg.spriteName = "bookmark_01";
                _pagePaytable.SetActive(false);
                _pageDesc.SetActive(true);
                // The description tab always reopens on its first page.
                OnChangeDescPage(0);
                _Manager.SetVisiblePaytableWinTxt(false);
                break;

            case BOOKMARK_PAYTABLE:

                _spPaytableBg.spriteName = "bookmark_03";
                _spDescBg.spriteName = "bookmark_04";
                _pagePaytable.SetActive(true);
                _pageDesc.SetActive(false);
                _Manager.SetVisiblePaytableWinTxt(true);
                // Reopening the paytable replays the active hand highlights from the start.
                PlayTweenAllPaytableHandType();
                break;

            case BOOKMARK_NONE:
                if (GameConfig.DEBUG)
                {
                    Debug.LogWarning("BOOKBARK TPYE IS 0 !!");
                }
                break;
        }
    }


    //牌型介紹分頁介面
    private void OnChangeDescPage(int page)
    {
        // Hides every page before showing the chosen one; page must be from 0 to 4 or the lookup
        // throws, which the page button checks prevent.
        for (int i = 0; i < _objDesc.Length; i++)
        {
            _objDesc[i].SetActive(false);
        }

        _pageDescIndex = page;
        _objDesc[page].SetActive(true);

        CheckDescPageButton();
    }

    /// <summary>
    /// 檢查LEFT和NEXT按鈕，
    /// 不允許按到最左和最右
    /// </summary>
    private void CheckDescPageButton()
    {
        // Next is hidden on the last page and Prev on the first; in the middle both are shown.
        if (_pageDescIndex + 1 >= TOTAL_DESC_PAGE)
        {
            _btnDescNext.SetActive(false);
        }
        else if (_pageDescIndex - 1 < 0)
        {
            _btnDescPrev.SetActive(false);
            _btnDescNext.SetActive(true);
        }
        else
        {
            _btnDescNext.SetActive(true);
            _btnDescPrev.SetActive(true);
        }
    }
    #endregion

    #region Private Variable UI

    private GameObject _btnDraw;
    private GameObject _btnFlip;
    private GameObject _btnBet;
    private UIButton _UIBtnBet;
    private GameObject _Listen;
    private GameObject _btnAuto;
    private UIButton _UIBtnAuto;
    private GameObject _FlashBtnAutoSpin;
    /// <summary>
    /// The panel moved by the long-press controller, holding the auto-skip option.
    /// </summary>
    protected GameObject _AutoSkip;//長按跳出的詢問開關
    protected FenmeRel_LongPressController _LPC;
    protected GameObject _BtnAutoSkipBigWin;


    private GameObject _WatchPlate;//碼錶
    /// <summary>
    /// The finger object covering the watch plate during its spin.
    /// </summary>
    private GameObject _Finger;//轉碼錶時閉住眼的手指
    private GameObject _WatchPlateBack;//碼錶背面
    private GameObject _WatchPlateWord;//數字
    private GameObject _WatchPlateFX;//滚动特效
    /// <summary>
    /// Hand highlights on the paytable, indexed by hand level; paired by index with the tweens
    /// below.
    /// </summary>
    private GameObject[] _PaytableWinTxtFX;
    private GameObject WinTxtBackground;
    private TweenFill[] _PaytableWinTxtTween;
    private int _PaytableHandTypeNumber;

    /// <summary>
    /// Tab buttons, their backgrounds and their pages for the paytable and description bookmarks.
    /// </summary>
    private GameObject _btnPaytable, _btnDesc;
    private UISprite _spPaytableBg, _spDescBg;
    private GameObject _pagePaytable, _pageDesc;
    private int _bookmarkType = BOOKMARK_NONE;
    /// <summary>
    /// Index of the shown description page, kept in range by CheckDescPageButton hiding the edge
    /// buttons.
    /// </summary>
    private int _pageDescIndex = 0;
    private GameObject _btnDescNext, _btnDescPrev;

    /// <summary>
    /// Bookmark types used by OpenBookmarkByType; NONE only logs a warning.
    /// </summary>
    private const int BOOKMARK_NONE = 0;
    private const int BOOKMARK_PAYTABLE = 1;
    private const int BOOKMARK_DESC = 2;
    private const int TOTAL_DESC_PAGE = 5;
    #endregion


    #region Private Variable Setting

    /// <summary>
    /// Number of bets in play; loops over the bet and free-time lists stop at this count.
    /// </summary>
    private int _TotalBet;
    /// <summary>
    /// Bet values from the server; their order decides the bet cycle and the suggested-bet scan.
    /// </summary>
    private uint[] _AllBetsList;
    /// <summary>
    /// Free times per bet, matched to the bet list by index.
    /// </summary>
    private int[] _AllFreeTimesList;

    /// <summary>
    /// Index into the bet lists; Spin, SetBet and ChangeBetNumber all read it.
    /// </summary>
    private int _CurrentBetIndex;

    /// <summary>
    /// Set once in V_Create and looked up by bet value in GetBetsData.
    /// </summary>
    private Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas;
    #endregion

    #region Private Variable Winnig Check

    /// <summary>
    /// 下注分數
    /// </summary>
    private UILabel _LabelBetMoney;
    /// <summary>
    /// 免費次數
    /// </summary>
    private UILabel _LabelFreeTimes;

    /// <summary>
    /// 贏得分數
    /// </summary>
    private UILabel _LabelWinMoney;
    #endregion


    #region Private Variable Auto
    /// <summary>
    /// Auto按鈕上的文字(START的圖片)
    /// </summary>
    private UISprite _SpriteLabelBtnAuto;

    /// <summary>
    /// AutoStart 的圖片名稱
    /// </summary>
    private string _LabelBtnAutoToStartSpriteName;

    /// <summary>
    /// AutoStop 的圖片名稱
    /// </summary>
    private string _LabelBtnAutoToStopSpriteName;
    #endregion

    #region Neeed Class Instance

    /// <summary>
    /// Cleared in V_Destroy; methods reading it afterwards would fail.
    /// </summary>
    private cs_xiangqimj_manager _Manager;
    /// <summary>
    /// Holds the auto-spin flag that both the buttons and the spin request read.
    /// </summary>
    private cs_xiangqimj_control _ServerConnector;
    private cs_player_self_data _PlayerSelfData;
    #endregion
}
