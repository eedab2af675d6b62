/*
 * Shows a jackpot win popup that counts the won coins up on a scrolling label, plays a coin scroll
 * sound and coin and firework particles, and then lets the player share or close it. Two
 * constructors pick the prefab: the general jackpot panel, or a poker panel when a game reward
 * value is passed. V_Create builds the visuals and starts the timers, and hideCoin reveals the
 * buttons and lets the particles run out. Closing goes through clearJackpot, from a button click
 * or from checkAutoSpinSkip. A click calls rejectAutoSpinSkip first, so a later auto-spin skip
 * request no longer closes the popup.
 */
using UnityEngine;
using Holoville.HOTween;

public sealed class cs_ngui_message_jackpot : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
    // Coin effect of the win (0 copper and 1 silver big win, 2 mega, 3 jackpot, 4 machine jackpots).
    public enum Type
    {
        JP = 3,
    }

    private GameObject _btn_enter;
    private GameObject _btn_x;

    private UISprite _title;
    private UISprite _light_1;
    private UISprite _light_2;

    Sequence _openSeq;
    /// <summary>
    /// Tick counter for the light blink; only hotween_onDecSec advances it.
    /// </summary>
    int _count;

    private GameObject _effect_coin;
    private GameObject _effect_firework;
    private GameObject _effect_diamond;
    private GameObject _effect_coin_gold;
    private GameObject _effect_coin_silver;
    private GameObject _effect_coin_copper;

    /// <summary>
    /// Stays 0 with the first constructor. It selects the poker layout: the light blink runs only
    /// at 0, and the coin label path changes at 3.
    /// </summary>
    int _fivePokerJp;

    cs_scroll_value _label_coin;
    UILabel _label_ui_coin;

    double _coin;
    /// <summary>
    /// Seconds used for both the label scroll and the delay before the scroll sound is stopped.
    /// </summary>
    int COIN_SCROLL_TIME = 15;

    /// <summary>
    /// Cleared by rejectAutoSpinSkip. Once false, checkAutoSpinSkip no longer closes the popup.
    /// </summary>
    bool _can_autospin_skip = true;

    public cs_ngui_message_jackpot(double coin, bool isBundlePrefab = false, GameObject panelPrefab = null)
        : base(true, isBundlePrefab, panelPrefab)
    {
        _prefabName = "message/panel_message_jackpot";
        _pixelPerfect = false;

        _coin = coin;
    }

    public cs_ngui_message_jackpot(double coin, int gameReward)
        : base(true, false, null)
    {
        // The poker variant always loads from resources, because it passes false and null as the
        // bundle arguments.
        _prefabName = "inGame5Poker/panel_message_royal_flush";
        _pixelPerfect = false;

        _coin = coin;
        _fivePokerJp = gameReward;
    }

    protected override void V_Create()
    {
        if(GameConfig.DEBUG)
            Debug.Log("V_Create : " + _coin+ " [_coin]");

        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");

        _title = bindSprite("Sprite(title)");

        // Both buttons stay hidden until hideCoin shows them, so the player cannot close the popup
        // while the coins are still counting.
        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);

        // The blinking lights are bound only for the general, non-bundle jackpot panel, so
        // _light_1 and _light_2 stay null in the other cases.
        if (_fivePokerJp == 0 && !_isBundlePrefab)
        {
            _light_1 = bindSprite("Sprite(light)_1");
            _light_2 = bindSprite("Sprite(light)_2");

            _light_1.alpha = 0.0f;
            _light_2.alpha = 1.0f;

            float TIME = 0.09f;
            // An endless loop (loops = -1) that calls hotween_onDecSec every 0.09 s. It runs until
            // V_Destroy kills it.
            _openSeq = new Sequence(new SequenceParms().AutoKill(true));
            _openSeq.AppendCallback(hotween_onDecSec);
            _openSeq.AppendInterval(TIME);
            _openSeq.loops = -1;
            _openSeq.Play();
        }
        // With the value 3 the label sits under rewardTarget, and the UILabel reference is not
        // bound, so _label_ui_coin stays null on that path.
        if (_fivePokerJp == 3)
            _label_coin = _panelGameObj.transform.Find("rewardTarget/label_coin").GetComponent<cs_scroll_value>();
        else
        {
            _label_coin = _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
            _label_ui_coin = _panelGameObj.transform.Find("label_coin").GetComponent<UILabel>();
        }

        if (cs_player_self_data.getInstance.game_id == 12 || cs_player_self_data.getInstance.game_id == 7)
        {
            bool isBonusGameFull = false;
            // For game 12 or 7, the panel is moved 165 units left and to y = -79. When that game's
            // bonus is FULL, only y changes and x is kept.
            Vector3 position = new Vector3(_panelGameObj.transform.localPosition.x - 165, -79f, _panelGameObj.transform.localPosition.z);
            if (cs_player_self_data.getInstance.game_id == 12 && cs_pachiSlot_main.getInstance.FULL ||
                (cs_player_self_data.getInstance.game_id == 7 && cs_mario_main.getInstance.FULL))
                isBonusGameFull = true;

            if (cs_player_self_data.getInstance.game_id == 12)
                _title.enabled = false;

            if (isBonusGameFull)
                position = new Vector3(_panelGameObj.transform.localPosition.x, -79f, _panelGameObj.transform.localPosition.z);

            _panelGameObj.transform.localPosition = position;
        }

        _label_coin.PlayScrollValue(_coin, COIN_SCROLL_TIME);

        cs_main.getInstance.getCsAudioM.playEffectSound("slot_scroll_value");

        // One-shot timer that stops the scroll sound after COIN_SCROLL_TIME seconds, timed to
        // match the label scroll length.
        Sequence oneSec = new Sequence(new SequenceParms().AutoKill(true));
        oneSec.AppendInterval(COIN_SCROLL_TIME);
        oneSec.AppendCallback(StopScrollValue);
        oneSec.Play();


        // The message manager's coin skin is used first, and the resource prefab below is the
        // fallback whenever the skin is absent or null.
        if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
        {
            _effect_coin = cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);
            if (_effect_coin == null) { Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null")); }
            else
            {
                _effect_coin = GameObject.Instantiate(_effect_coin) as GameObject;
                // The copy is parented to the panel, and its local transform is reset so it sits
                // at the panel origin at unit scale.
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

        // Runs when no skin was registered or GetSkin returned null.
        if (_effect_coin == null)
        {
            string _bigWinNguiPath = "_prefab/ngui/message/inner_big_win";
            _effect_coin = ResourcesBundleLoader.Load(_bigWinNguiPath, typeof(GameObject)) as GameObject;
            if (_effect_coin == null) { Debug.LogError(string.Format("missing prefab: {0}", _bigWinNguiPath)); }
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

        // In game 12 the gold coin emitter's cycle is set to 7 seconds.
        if (cs_player_self_data.getInstance.game_id == 12)
        {
            ParticleSystem ps = _effect_coin_gold.GetComponent<ParticleSystem>();
            var main = ps.main;
            main.duration = 7f;
        }

        _effect_diamond.SetActive(false);
        // In this popup the firework and gold coins play, and the diamond, silver and copper
        // emitters are hidden.
        _effect_firework.SetActive(true);
        _effect_coin_gold.SetActive(true);
        _effect_coin_silver.SetActive(false);
        _effect_coin_copper.SetActive(false);


        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_enter))
            {
                // Auto-spin skipping is turned off before anything else, so an auto-spin skip
                // request cannot close the popup while sharing is in progress.
                rejectAutoSpinSkip();

                cs_game_social scGs = cs_main.getInstance.getCsGs;

                if (!scGs.isFacebookLogin())
                {
                    clearJackpot();
                    return true;
                }
                else
                {
                    if (scGs.checkPublishPermissions())
                    {
                        scGs.postImageToSN();
                        clearJackpot();
                    }
                    else
                    {
                        // Without publish permission the popup stays open while the permission
                        // login runs. The player can press again or use the close button.
                        scGs.LogInWithPublishPermissions();
                    }
                }
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                rejectAutoSpinSkip();
                clearJackpot();
            }
            // Any click is reported as handled, and every other event type returns false.
            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == false)
            return;

    }

    protected override void V_Destroy()
    {
        if (_openSeq != null)
            _openSeq.Kill();
    }

    void clearJackpot()
    {
        // For these game ids, closing sends action 9 to the slots server. Game 7 instead tells its
        // main object that the big win has finished, with the value 62. Other games only clear the
        // message.
        switch (cs_player_self_data.getInstance.table_Info.game_id)
        {
            case 8:
            case 10:
            case 13:
            case 14:
            case 17:
            case 19:
            case 3:
            case 25:
                cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                break;
            case 7:
                cs_mario_main.getInstance.OnFinishBigWin(62);
                break;
        }
        cs_main.getInstance.getCsMM.clearMessage();
    }

    /// <summary>
    /// Called once the coins have been shown. It passes 3 and true to every game main that exists,
    /// starts the screen image post, and reveals the buttons.
    /// </summary>
    public void hideCoin()
    {
        if (cs_slot_main.getInstance != null)
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(3, true);
        if (cs_mario_main.getInstance != null)
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(3, true);
        if (cs_nineSquare_main.getInstance != null)
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(3, true);

        cs_main.getInstance.getCsGs.screenPostImage();

        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);


        if (_effect_coin == null)
            return;

        if (_effect_coin_gold == null || _effect_firework == null) return;
        var main2 = _effect_coin_gold.GetComponent<ParticleSystem>().main;
        // Turning looping off lets the gold coins and every firework child finish their current
        // cycle and stop emitting, without cutting off particles already in flight.
        main2.loop = false;
        var fw = _effect_firework.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < fw.Length; i++)
        {
            var main3 = fw[i].main;
            main3.loop = false;
        }

    }

    private void hotween_onDecSec()
    {
        // The cycle is 8 ticks of 0.09 s. Light 2 shows on ticks 0 to 2 (0.27 s) and light 1 on
        // ticks 3 to 7 (0.45 s), because the alphas only change at remainders 0 and 3.
        _count++;

        if (_count % 8 == 0)
        {
            _light_1.alpha = 0.0f;
            _light_2.alpha = 1.0f;
        }
        else if (_count % 8 == 3)
        {
            _light_1.alpha = 1.0f;
            _light_2.alpha = 0.0f;
        }
    }

    /// <summary>
    /// Passes 3 and false to each existing game main, the counterpart of the true sent by hideCoin.
    /// </summary>
    public void rejectAutoSpinSkip()
    {
        _can_autospin_skip = false;
        if (cs_slot_main.getInstance != null)
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(3, false);
        if (cs_mario_main.getInstance != null)
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(3, false);
        if (cs_nineSquare_main.getInstance != null)
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(3, false);
    }

    public void checkAutoSpinSkip()
    {
        if (_can_autospin_skip == false)
            return;

        clearJackpot();
    }

    /// <summary>
    /// Stops only the ParticleSystem on the firework object itself, not the ones on its children.
    /// </summary>
    public void AutoFireWorkStop()
    {
        _effect_firework.GetComponent<ParticleSystem>().Stop();
    }

    private void StopScrollValue()
    {
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_scroll_value");
    }
}
