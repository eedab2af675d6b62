/*
 * Runs the Super Eight wager panel. initWagerMenu opens it with the starting bank from the
 * notification, resets the round counter and fills the ten-row award table. The run button asks
 * the main controller to play a round, and showwagerBtnAndPrompt re-enables the buttons and
 * advances the table by doubling the bank. The stop button and the message close button pass a
 * bank amount to wagerMenuDoCollectWagerBank, and the three stop_ buttons send a picked index to
 * the server, either from a click or from a system-selected index. Auto-play countdown values from
 * cs_nineSquare_control lock the buttons near the end of the countdown.
 */
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_superEight_wager_menu : cs_ngui_base
{
    //select game
    private const int AWARDS_NUM = 10;
    private const int STOP_BTN_NUM = 3;

    /// <summary>
    /// Set to -1 on open, so the first updateSource shows round 0.
    /// </summary>
    private int _roundCount;
    /// <summary>
    /// After updateSource this holds the doubled amount, not the amount shown as winnings.
    /// </summary>
    private double _gambleBank;

    /// <summary>
    /// Multiplier per award row: row i shows the bank (before doubling) times _magnification[i],
    /// e.g. bank 100 gives 1000 in row 0 and 100 in row 9.
    /// </summary>
    private int[] _magnification = { 10, 9, 7, 5, 4, 3, 2, 2, 1, 1 };

    private LabelSizeCtrl _labelMag;
    private cs_scroll_value[] _scroll_List;

    private GameObject _wager_run_btn;
    private GameObject _wager_run_btn_bg;
    private UISpriteAnimation _runBtnAni;

    private GameObject _wager_stop_btn;
    private GameObject[] _stop_btnGroup = new GameObject[STOP_BTN_NUM];

    private GameObject _prompt;
    private GameObject _message;
    private GameObject _message_closs_btn;

    private cs_pachislot_score_texture _winScore;
    private cs_pachislot_score_texture _winningsScore;
    private cs_pachislot_score_texture _roundScore;
    private cs_pachislot_score_texture _wagerBounsScore;

    private GameObject _auto_prompt;

    public cs_ngui_superEight_wager_menu() : base(false, true)
    {
        _pixelPerfect = false;
        _prefabName = "wager";

        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        btnInit();

        _prompt = bindGameObject("prompt");
        _auto_prompt = bindGameObject("label_auto_prompt");
        scoreInit();

        setOrder(DefNguiOrder.NINESQUARE_FEVERGET);
    }

    /// <summary>
    /// The panel UI comes from the wager_ui entry of the game asset bundle.
    /// </summary>
    protected override GameObject GetBufferUi(cs_g_assetbundle_manager instance)
    {
        return instance.GameBundle.GetGameObject(Slot86Request.ExKey.wager_ui.ToString());
    }

    private void btnInit()
    {
        _wager_run_btn = bindGameObject("wager_run_btn");
        _wager_run_btn_bg = bindGameObject("wager_run_btn/Background");
        // Same Background object as _wager_run_btn_bg; its sprite animation is turned on when the
        // menu opens and off when the round closes.
        _runBtnAni = bindGameObject("wager_run_btn/Background").GetComponent<UISpriteAnimation>();
		   _wager_stop_btn = bindGameObject("wager_stop_btn");

        _message = bindGameObject("panelMessage");
        _message_closs_btn = bindGameObject("panelMessage/button_x");

        for (int i = 0; i < STOP_BTN_NUM; i++)
        {
            _stop_btnGroup[i] = bindGameObject("stop_" + i);
            // initWagerMenu disables these again, and closeWagerMenu re-enables them.
            _stop_btnGroup[i].GetComponent<UIButton>().isEnabled = true;
        }

        _labelMag = bindGameObject("labelGroup").GetComponent<LabelSizeCtrl>();

        _scroll_List = new cs_scroll_value[AWARDS_NUM];
        for (int i = 0; i < AWARDS_NUM; i++)
        {
            GameObject tempScroll = bindGameObject("labelGroup/label_" + i);
            _scroll_List[i] = tempScroll.GetComponent(typeof(cs_scroll_value)) as cs_scroll_value;
        }
    }

    private void scoreInit()
    {
        // Each score display is found by child name and initialised with 1, then set to 0 below.
        _winScore = _panelGameObj.transform.Find("winNum").GetComponent(typeof(cs_pachislot_score_texture)) as cs_pachislot_score_texture;
        _winScore.init(1);
        _winningsScore = _panelGameObj.transform.Find("winningsNum").GetComponent(typeof(cs_pachislot_score_texture)) as cs_pachislot_score_texture;
        _winningsScore.init(1);

        _roundScore = _panelGameObj.transform.Find("roundNum").GetComponent(typeof(cs_pachislot_score_texture)) as cs_pachislot_score_texture;
        _roundScore.init(1);

        _wagerBounsScore = _panelGameObj.transform.Find("wagerBounsNum").GetComponent(typeof(cs_pachislot_score_texture)) as cs_pachislot_score_texture;
        _wagerBounsScore.init(1);


        _winScore.showNumTexture((double)0);
        _winningsScore.showNumTexture((double)0);
        _roundScore.showNumTexture((double)0);
        _wagerBounsScore.showNumTexture((double)0);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_wager_run_btn))
            {
                if (_wager_run_btn.GetComponent<UIButton>().isEnabled)
                {
                    cs_nineSquare_control m_cs_nsc = cs_main.getInstance.getCsNSc;

                    // During auto wager, clicks are ignored once AutoSpinTimer exceeds
                    // AutoSpinDelayFrame minus 10 (e.g. with a delay of 100 the lock starts at
                    // timer 91); otherwise a manual click first cancels auto wager.
                    if (m_cs_nsc.isAutoStarWager &&
                        m_cs_nsc.AutoSpinTimer > m_cs_nsc.AutoSpinDelayFrame - AWARDS_NUM)//當掛機倒數要結束時，把按鈕鎖死
                    {
                        return true;
                    }

                    m_cs_nsc.isAutoStarWager = false;
                    OnRunBtn();
                }

                // Returns true for any run-button click, enabled or not.
                return true;
            }
            else if (e.fromGameObj.Equals(_wager_stop_btn))
            {
                if (_wager_stop_btn.GetComponent<UIButton>().isEnabled)
                {
                    cs_superEight_main main = cs_nineSquare_main.getInstance as cs_superEight_main;

                    // Ignored while SelfisStarWager is true; otherwise both buttons are disabled
                    // so collection is requested only once.
                    if (main.SelfisStarWager())
                    {
                        return true;
                    }

                    _wager_stop_btn.GetComponent<UIButton>().isEnabled = false;
                    _wager_run_btn.GetComponent<UIButton>().isEnabled = false;

                    // Collects half the bank, which after updateSource is already doubled, so it
                    // equals the amount shown as winnings, e.g. 100 shown, bank 200, collects 100.
                    cs_superEight_main.GetMain.wagerMenuDoCollectWagerBank((double)_gambleBank * 0.5);
                }
            }
            else if (e.fromGameObj.Equals(_message_closs_btn))
            {
                _panelGameObj.SetActive(false);
                // Closing the message hides the panel and collects the full bank, which wagerGet
                // set to the guaranteed plus random amounts.
                cs_superEight_main.GetMain.wagerMenuDoCollectWagerBank(_gambleBank);
            }

            // Stop-button and message clicks also reach this loop and end with false, since they
            // match no stop_ button.
            for (int i = 0; i < STOP_BTN_NUM; i++)
            {
                if (e.fromGameObj.Equals(_stop_btnGroup[i]) && _stop_btnGroup[i].GetComponent<UIButton>().isEnabled)
                {
                    cs_nineSquare_control m_cs_nsc = cs_main.getInstance.getCsNSc;

                    // Same end-of-countdown lock as the run button, here for auto selection.
                    if (m_cs_nsc.isAutoSelectWager &&
                        m_cs_nsc.AutoSpinTimer > m_cs_nsc.AutoSpinDelayFrame - AWARDS_NUM)//當掛機倒數要結束時，把按鈕鎖死
                    {
                        return true;
                    }

                    m_cs_nsc.isAutoSelectWager = false;

                    PlayerSelectStop(i);

                    return true;
                }
            }
        }

        return false;
    }

    private void OnRunBtn()
    {
        // Checked again because the slot_WagerSpinbtn countdown also calls this; both buttons are
        // disabled before the request so it is not sent twice.
        if (_wager_run_btn.GetComponent<UIButton>().isEnabled)
        {
            _wager_run_btn.GetComponent<UIButton>().isEnabled = false;
		    _wager_stop_btn.GetComponent<UIButton>().isEnabled = false;
            cs_superEight_main.GetMain.SedSeverActWager();
        }
    }

    private void PlayerSelectStop(int index)
    {
        if (_stop_btnGroup[index].GetComponent<UIButton>().isEnabled)
        {
            // The index sent to the server is 1-based: stop_0 sends 1.
            cs_superEight_main.GetMain.playerSelectIndex = index + 1;
            cs_superEight_main.GetMain.SedSeverSelectIndex();

            // After one pick all stop_ buttons are disabled, and only the picked one shows
            // playerLabel.
            allStopBtnSetEnable(false);
            btnDoSelect(index);
        }
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {

        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            if (notify_kind == NotifyKind.NotifyKind_initWagerMenu)
            {
                // Opening resets the panel: message hidden, prompt shown, stop_ buttons disabled,
                // run and stop buttons enabled, and every stop_ label and background hidden.
                _message.SetActive(false);
                _prompt.SetActive(true);
                _panelGameObj.SetActive(true);
                allStopBtnSetEnable(false);

                _runBtnAni.enabled = true;
                _wager_run_btn.GetComponent<UIButton>().isEnabled = true;
			         _wager_stop_btn.GetComponent<UIButton>().isEnabled = true;

                btnDoSelect(-1);
                // args[0] must be a boxed double.
                _gambleBank = (double)args[0];
                _roundCount = -1;
                _winScore.showNumTexture(_gambleBank);

                _labelMag.Init();
                updateSource();

                cs_nineSquare_control m_cs_nsc = cs_main.getInstance.getCsNSc;

                // The auto prompt is shown only while auto spin is on.
                if (m_cs_nsc.AutoSpinSwitch)
                {
                    _auto_prompt.SetActive(true);
                }else{
                    _auto_prompt.SetActive(false);
                }
            }
            else if (notify_kind == NotifyKind.NotifyKind_closeWagerMenu)
            {
                _wager_run_btn.GetComponent<UIButton>().isEnabled = false;
			          _wager_stop_btn.GetComponent<UIButton>().isEnabled = false;
                _runBtnAni.enabled = false;
                _prompt.SetActive(false);
                // Enables the three stop_ buttons with their backgrounds shown and labels hidden,
                // ready for a pick.
                allStopBtnEnable();
            }
            else if (notify_kind == NotifyKind.NotifyKind_systerSelectWagerIndex)
            {
                int index = (int)args[0];
                // A system-picked index takes the same path as a click, so it is ignored when that
                // button is already disabled.
                PlayerSelectStop(index);
            }
            else if (notify_kind == NotifyKind.NotifyKind_showwagerBtnAndPrompt)
            {
                _wager_run_btn.GetComponent<UIButton>().isEnabled = true;
                _wager_stop_btn.GetComponent<UIButton>().isEnabled = true;
                // Puts the run button at y -359.9 before updateSource advances the round and
                // doubles the bank.
                _wager_run_btn.transform.localPosition = new Vector3(_wager_run_btn.transform.localPosition.x, -359.9f, 0f);
                _prompt.SetActive(true);
                _runBtnAni.enabled = true;

                updateSource();
            }
            else if (notify_kind == NotifyKind.NotifyKind_wagerMenuClose)
            {
                _panelGameObj.SetActive(false);
            }
            else if (notify_kind == NotifyKind.NotifyKind_wagerGet)
            {
                _message.SetActive(true);
                string showMessage = GMethod.getLocalizeString(DefMultiLanguage.ID_44012);
                // Both amounts must be boxed longs; they are formatted by conversionCashPoint and
                // inserted as the two placeholders of the localized message.
                string guarantee = GMethod.conversionCashPoint((double)(long)args[0], 3, ",");
                string random = GMethod.conversionCashPoint((double)(long)args[1], 3, ",");
                showMessage = string.Format(showMessage, guarantee, random);
                _message.transform.Find("label_title").GetComponent<UILabel>().text = showMessage;

                // The bank becomes guaranteed plus random, e.g. 300 and 50 give 350, which the
                // close button then collects in full.
                double wagerScore = (long)args[0] + (long)args[1];
                _gambleBank = wagerScore;

            }
            else if (notify_kind == NotifyKind.NotifyKind_slot_WagerSpinbtn)//倒數自動按WagerSpinbtn
            {
                OnRunBtn();
            }
            else if (notify_kind == NotifyKind.NotifyKind_wagerRunBtnActive)//判斷是否顯示WagerSpinbtn
            {
                WagerBtnShow();
            }
        }
    }

    private void WagerBtnShow()
    {
        // The stop button is disabled in every case; the bounce to y -373 and back runs only when
        // the background's local y is 16 or more.
        _wager_stop_btn.GetComponent<UIButton>().isEnabled = false;

        if (_wager_run_btn_bg.transform.localPosition.y < 16f)
            return;

        Transform tr = _wager_run_btn.transform;

        HOTween.To(_wager_run_btn.transform,//target
            0.2f,//time spped
            new TweenParms()
                .Prop("localPosition", new Vector3(tr.localPosition.x, -373f, 0f))
                .Ease(EaseType.Linear)
                .Loops(2, LoopType.Yoyo)
            );
    }

    private void updateSource()
    {
        // Worked trace from open with bank 100: round -1 becomes 0, winnings show 100, rows show
        // 1000 down to 100, and the bank becomes 200 for the bonus display. The next call shows
        // round 1, winnings 200 and leaves bank 400.
        _roundCount++;
        _winningsScore.showNumTexture(_gambleBank);
        upScorollDate();


        _roundScore.showNumTexture(_roundCount);
        // Doubled after the table is filled, so the bonus display shows the next round's bank.
        _gambleBank *= 2;

        _wagerBounsScore.showNumTexture(_gambleBank);
    }

    private void upScorollDate()
    {
        for (int i = 0; i < AWARDS_NUM; i++)
        {
            _scroll_List[i].PlayScrollValue(_gambleBank * _magnification[i], 1f);
        }
    }

    private void allBtnEnabled()
    {
		_wager_run_btn.GetComponent<UIButton>().isEnabled = true;
		_wager_stop_btn.GetComponent<UIButton>().isEnabled = true;
        allStopBtnSetEnable(true);
    }

    private void allStopBtnSetEnable(bool enabled)
    {
        for (int i = 0; i < STOP_BTN_NUM; i++)
        {
            _stop_btnGroup[i].GetComponent<UIButton>().isEnabled = enabled;
        }
    }

    /// <summary>
    /// select -1 hides every playerLabel; every Background is hidden in all cases.
    /// </summary>
    private void btnDoSelect(int select)
    {
        for (int i = 0; i < STOP_BTN_NUM; i++)
        {
            if (i == select)
            {
                _stop_btnGroup[i].transform.Find("playerLabel").gameObject.SetActive(true);
                _stop_btnGroup[i].transform.Find("Background").gameObject.SetActive(false);
            }
            else
            {
                _stop_btnGroup[i].transform.Find("playerLabel").gameObject.SetActive(false);
                _stop_btnGroup[i].transform.Find("Background").gameObject.SetActive(false);
            }
        }
    }


    private void allStopBtnEnable()
    {
        allStopBtnSetEnable(true);

        for (int i = 0; i < STOP_BTN_NUM; i++)
        {
            _stop_btnGroup[i].transform.Find("Background").gameObject.SetActive(true);
            _stop_btnGroup[i].transform.Find("playerLabel").gameObject.SetActive(false);
        }
    }
}
