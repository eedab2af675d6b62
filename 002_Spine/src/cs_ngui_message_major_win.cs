/*
 * Shows the major-win message panel. On creation it parents a coin-particle effect to the panel
 * and turns on either a special particle or the gold-coin particles. It then scrolls the won
 * amount for fifteen seconds, with a scroll sound that a timed sequence stops. The two buttons
 * start hidden. hideCoin, called from outside, shows them, tells each running machine main that it
 * may auto-skip this message, and lets the particles finish their current loop. A button click or
 * checkAutoSpinSkip closes the panel through clearMajorWin; a click first calls
 * rejectAutoSpinSkip, so a later checkAutoSpinSkip does nothing.
 */
using UnityEngine;
using Holoville.HOTween;
using LitJson;

public class cs_ngui_message_major_win : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
    // Coin effect of the win (0 copper and 1 silver big win, 2 mega, 3 jackpot, 4 machine jackpots).
    public enum Type
    {
        Major = 4,
    }

    /// <summary>
    /// Both buttons are hidden in V_Create and shown only by hideCoin, so neither can be pressed
    /// before hideCoin runs.
    /// </summary>
    GameObject _btn_enter;
    GameObject _btn_x;

    /// <summary>
    /// Root of the instantiated coin-effect prefab; the five GameObject fields below are its named
    /// children, looked up right after instantiation.
    /// </summary>
    GameObject _effect_coin;
    GameObject _effect_firework;
    GameObject _effect_diamond;
    GameObject _effect_coin_gold = null;
    GameObject _effect_coin_silver = null;
    GameObject _effect_coin_copper = null;

    // 特殊粒子效果
    GameObject _effect_special = null;
    /// <summary>
    /// Set only when a SpecialParticle on Particle_Special lists 5 in PlaceReward; while it stays
    /// null, the gold-coin effect is used instead of _effect_special.
    /// </summary>
    SpecialParticle _scSpecialParticle = null;

    cs_scroll_value _label_coin;
    UILabel _label_ui_coin;
    double _coin;
    /// <summary>
    /// Seconds used both for the label scroll and for the delay before the scroll sound is stopped.
    /// </summary>
    int COIN_SCROLL_TIME = 15;

    /// <summary>
    /// Starts true; rejectAutoSpinSkip clears it, after which checkAutoSpinSkip no longer closes
    /// the panel.
    /// </summary>
    bool _can_autospin_skip = true;

    /// <summary>
    /// Only stores settings; the panel and its effects are built later in V_Create, and the label
    /// scrolls to the stored coin amount.
    /// </summary>
    public cs_ngui_message_major_win(double coin, bool isBundlePrefab = false, GameObject panelPrefab = null) :
        base(true, isBundlePrefab, panelPrefab)
    {
        _prefabName = "message/panel_message_major_win";
        _pixelPerfect = false;
        _coin = coin;
        _specialEventID = 6; // 使用特殊粒子的類型CoinWinType.MajorWin
         
    }

    protected override void V_Create()
    {
        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");

        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);

        _label_coin = _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
        _label_ui_coin = _panelGameObj.transform.Find("label_coin").GetComponent<UILabel>();

        // For MARIO, when FULL is false the panel keeps z, moves 165 left in x and gets y 0, e.g.
        // local position (200, 40, 0) becomes (35, 0, 0); when FULL is true it moves to the
        // origin.
        if (cs_player_self_data.getInstance.game_id == (int)GsGameId.MARIO)
        {
            bool _full = cs_mario_main.getInstance.FULL;
            Vector3 v3 = Vector3.zero;
            if (!_full)
            {
                v3 = new Vector3(_panelGameObj.transform.localPosition.x-165, 0, _panelGameObj.transform.localPosition.z);
            }
            _panelGameObj.transform.localPosition = v3;
        }

        // Uses the coin effect from the message manager's skin first; if the skin is missing or
        // null, the next block loads the default prefab instead.
        if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
        {
            _effect_coin = cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
            }
            else
            {
                // The copy, not the skin template, is parented to the panel; resetting its local
                // position, rotation and scale centres it on the panel at the panel's scale.
                _effect_coin = GameObject.Instantiate(_effect_coin) as GameObject;
                _effect_coin.transform.parent = _panelGameObj.transform;
                _effect_coin.transform.localPosition = Vector3.zero;
                _effect_coin.transform.localEulerAngles = Vector3.zero;
                _effect_coin.transform.localScale = Vector3.one;
                _effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
                _effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
                _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
                _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
            }
        }

        // Fallback when no usable skin was found. The same prefab path and the same child names
        // are expected.
        if (_effect_coin == null)
        {
            string resPath = "_prefab/ngui/message/inner_big_win";
            _effect_coin = ResourcesBundleLoader.Load(resPath, typeof(GameObject)) as GameObject;

            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", resPath));
            }
            else
            {
                _effect_coin = GameObject.Instantiate(_effect_coin) as GameObject;
                _effect_coin.transform.parent = _panelGameObj.transform;
                _effect_coin.transform.localPosition = Vector3.zero;
                _effect_coin.transform.localEulerAngles = Vector3.zero;
                _effect_coin.transform.localScale = Vector3.one;
                _effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
                _effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
                _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
                _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;
            }
        }
        int scroll_time = COIN_SCROLL_TIME;

        // 設置大獎特殊粒子效果 暫不啓動
        GameObject particle_special = _effect_coin.transform.Find("Particle_Special").gameObject;
        // Searched only when Particle_Special has children. The break exits only the PlaceReward
        // loop, so every matching component gets SetLight, and a later match replaces an earlier
        // one in both fields.
        var childCount = particle_special.transform.childCount;
        if (childCount > 0)
        {
            var coms = particle_special.GetComponents<SpecialParticle>();
            foreach (var com in coms)
            {
                if (com.PlaceReward != null)
                {
                    for (int i = 0; i < com.PlaceReward.Length; i++)
                    {
                        if (com.PlaceReward[i] ==5)
                        {
                            // 賦值給變量
                            _scSpecialParticle = com;
                            _scSpecialParticle.SetLight();
                            _effect_special = particle_special.transform.Find(com.ParticleName).gameObject;
                            break;
                        }
                    }
                }
            }
        }

        // 顯示大獎特殊粒子效果
        if (_effect_special != null)
        {
            _effect_special.SetActive(true);
            _effect_coin_gold.SetActive(false);
        }
        else
        {
            _effect_coin_gold.SetActive(true);
        }
        
        // Exactly one of the special and gold effects was turned on above; the diamond, firework,
        // silver and copper children are always off in this panel.
        _effect_diamond.SetActive(false);
        _effect_firework.SetActive(false);
        _effect_coin_silver.SetActive(false);
        _effect_coin_copper.SetActive(false);
        

        // The scroll and the sound start together, and the sequence below stops the sound after
        // the same scroll_time.
        _label_coin.PlayScrollValue(_coin, scroll_time);        

        cs_main.getInstance.getCsAudioM.playEffectSound("slot_scroll_value", false);
        // A single-use sequence that waits scroll_time seconds, calls StopScrollValue once, and is
        // disposed of by HOTween afterwards because of AutoKill.
        Sequence autoEnd = new Sequence(new SequenceParms().AutoKill(true));
        autoEnd.AppendInterval((float)scroll_time);
        autoEnd.AppendCallback(StopScrollValue);
        autoEnd.Play();

        setOrder(DefNguiOrder.MESSAGE);
    }

    /// <summary>
    /// Handles only clicks on the two buttons. Both buttons reject auto-skip before anything else,
    /// so a later checkAutoSpinSkip cannot close the panel a second time.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_enter))
            {
                rejectAutoSpinSkip();
                cs_game_social gs = cs_main.getInstance.getCsGs;
                // Without a social-network login, enter just closes the panel. With publish
                // permission it posts the image and closes. Otherwise it asks for a login with
                // publish permissions and leaves the panel open for another press.
                if (!gs.isFacebookLogin())
                {
                    clearMajorWin();
                    return true;
                }
                if (gs.checkPublishPermissions())
                {
                    gs.postImageToSN();
                    clearMajorWin();
                }
                else
                {
                    gs.LogInWithPublishPermissions();
                }
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                rejectAutoSpinSkip();
                clearMajorWin();
            }

            // Every click is reported as handled, even one on some other object; other event types
            // return false.
            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {

    }

    void clearMajorWin()
    {
        // The listed games and the default branch send the same big-win request; only MARIO
        // differs, calling its own finish handler with MajorWin.
        switch ((GsGameId)cs_player_self_data.getInstance.table_Info.game_id)
        {
            case GsGameId.MUTDRAGONDOOR:
            case GsGameId.SPECIAL_FAFA:
            case GsGameId.MUTJEWELEGYPT:
            case GsGameId.BIANFU:
            case GsGameId.ROMANCE:
            case GsGameId.BUDDHABLESS:
            case GsGameId.PIRATE:
                cs_net_sender_slots.getInstance.sendAction((int)BJLNetCode.CS_ACT_Request_BigWin);
                break;
            case GsGameId.MARIO:
                cs_mario_main.getInstance.OnFinishBigWin((int)MasterEvent.MajorWin);
                break;
            default:
                cs_net_sender_slots.getInstance.sendAction((int)BJLNetCode.CS_ACT_Request_BigWin);
                break;
        }
        // Ngui_Win observers are notified before the message manager clears the current message.
        CommonSubject.Instance.SubjectNotify((int)CsInfos.Ngui_Win, null);
        cs_main.getInstance.getCsMM.clearMessage();
    }

    /// <summary>
    /// Called from outside once the win presentation should end; it does not close the panel, it
    /// only enables closing and winds the effects down.
    /// </summary>
    public void hideCoin()
    {
        // 機台處理端 -- begin
        if (cs_slot_main.getInstance != null)
        {
            // Each machine main that currently exists is told, with true, that the auto-skip
            // message for LDMSGMAJORWIN is allowed.
            cs_slot_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMAJORWIN, true);
        }
        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMAJORWIN, true);
        }
        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMAJORWIN, true);
        }
        if (cs_classic_main.getInstance != null)
        {
            cs_classic_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMAJORWIN, true);
        }
        // 機台處理端 -- end

        cs_main.getInstance.getCsGs.screenPostImage();

        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);

        // If the effect or its firework or diamond child was never found, the buttons still appear
        // but the particles are left running.
        if (_effect_coin == null)
        {
            return;
        }
        if (_effect_firework == null || _effect_diamond == null)
        {
            return;
        }

        // Looping is turned off on the visible effect, special if found, otherwise gold, so each
        // system ends after its current cycle instead of repeating.
        ParticleSystem[] particleSystem;
        if (_effect_special != null)
        {
            particleSystem = this._effect_special.GetComponentsInChildren<ParticleSystem>();
        }
        else {
            particleSystem = this._effect_coin_gold.GetComponentsInChildren<ParticleSystem>();
        }
         
        for (int i = 0; i < particleSystem.Length; i++)
        {
            var main = particleSystem[i].main;
            main.loop = false;
        }
    }

    // 拒絕自動Spin Skip訊息
    public void rejectAutoSpinSkip()
    {
        _can_autospin_skip = false;
        // 機台端的 AutoSpinMsg 初始化
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMAJORWIN, false);
        }
        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMAJORWIN, false);
        }
        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMAJORWIN, false);
        }
        if (cs_classic_main.getInstance != null)
        {
            cs_classic_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMAJORWIN, true);
        }
    }

    /// <summary>
    /// The machines' auto-skip entry point: it closes the panel directly unless a button click has
    /// already rejected skipping.
    /// </summary>
    public void checkAutoSpinSkip() // 如果異常，停止自動Spin
    {
        // 拒絕自動spin skip
        if (_can_autospin_skip == false) return;
        clearMajorWin();
    }

    // 會在message logic 關閉
    public void AutoFireWorkStop()
    {
        _effect_firework.GetComponent<ParticleSystem>().Stop();
    }

    /// <summary>
    /// Ends the scroll sound started in V_Create; the sequence calls it scroll_time seconds after
    /// the scroll begins.
    /// </summary>
    void StopScrollValue()
    {
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_scroll_value");
    }
}
