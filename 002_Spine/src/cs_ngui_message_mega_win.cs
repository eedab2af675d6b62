/*
 * Shows the mega-win message panel, built like the major-win panel but with its own effect mix. It
 * shows either a special particle or the diamond particles, always with fireworks, while the
 * amount scrolls for ten seconds. A special particle that was found is shown only when
 * IsUseSpecial allows it; that check excludes one product on one game. hideCoin shows the buttons,
 * marks the auto-skip message as allowed on each running machine main, and stops the particles
 * from looping. A button click or checkAutoSpinSkip then closes the panel through clearMegaWin,
 * which reports the win, may add a hint, clears the message and resets the special particle's
 * light.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public sealed class cs_ngui_message_mega_win : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
    // Coin effect of the win (0 copper and 1 silver big win, 2 mega, 3 jackpot, 4 machine jackpots).
    public enum Type
    {
        Mega = 2,
    }

    /// <summary>
    /// Hidden in V_Create and shown only by hideCoin, so neither button can be pressed while the
    /// amount is still scrolling.
    /// </summary>
    GameObject _btn_enter;
    GameObject _btn_x;

    /// <summary>
    /// Root of the instantiated coin-effect prefab; the five GameObject fields after it are
    /// children found by name right after instantiation.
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
    /// Set when a SpecialParticle on Particle_Special lists 2 in PlaceReward. clearMegaWin calls
    /// ResetLight on it, undoing the SetLight call made in V_Create.
    /// </summary>
    SpecialParticle _scSpecialParticle = null;

    cs_scroll_value _label_coin;
    UILabel _label_ui_coin;
    double _coin;

    /// <summary>
    /// Starts true; rejectAutoSpinSkip clears it so checkAutoSpinSkip stops closing the panel.
    /// </summary>
    bool _can_autospin_skip = true;

    /// <summary>
    /// Only stores the amount and settings; the panel is built later in V_Create. The value 2 for
    /// _specialEventID matches the Mega enum value.
    /// </summary>
    public cs_ngui_message_mega_win(double coin, bool isBundlePrefab = false, GameObject panelPrefab = null) :
        base(true, isBundlePrefab, panelPrefab)
    {
        _prefabName = "message/panel_message_mega_win";
        _pixelPerfect = false;
        _coin = coin;
        _specialEventID = 2;
         
    }

    protected override void V_Create()
    {
        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");

        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);

        _label_coin = _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
        _label_ui_coin = _panelGameObj.transform.Find("label_coin").GetComponent<UILabel>();

        // For MARIO, when FULL is false the panel shifts 165 left and gets y 0, e.g. x 300 becomes
        // 135 with z kept; when FULL is true it goes to the origin.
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

        // The skin's coin effect is preferred; if it is absent or null, _effect_coin stays null
        // and the fallback below loads the default prefab.
        if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
        {
            _effect_coin = cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
            }
            else
            {
                // Instantiating keeps the skin template itself out of the panel; the copy gets a
                // reset local transform so it is centred under the panel.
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


        // Fallback load of the default coin effect, which must contain the same five named
        // children.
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

        // Ten seconds here, against fifteen in the major-win panel; the same value drives the
        // scroll and the sound stop.
        int scroll_time = 10;

        // 設置大金額特殊粒子效果 暫不啓動
        GameObject particle_special = _effect_coin.transform.Find("Particle_Special").gameObject;
        // Searched only when Particle_Special has children. The break leaves just the PlaceReward
        // loop, so each matching component gets SetLight and the last match ends up in both
        // fields.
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
                        if (com.PlaceReward[i] == 2)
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

        // 顯示大金額特殊粒子效果
        if (_effect_special != null && IsUseSpecial() == true)
        {
            // The special effect replaces the diamonds only when it was found and IsUseSpecial
            // agrees. Otherwise the diamonds are shown and a found special effect is explicitly
            // switched off.
            _effect_special.SetActive(true);
            _effect_diamond.SetActive(false);
        }
        else
        {
            _effect_diamond.SetActive(true);
            if (_effect_special)
            {
                _effect_special.SetActive(false);
            }
        }

        // The firework always plays in this panel, while the gold, silver and copper coins stay
        // off.
        _effect_coin_gold.SetActive(false);
        _effect_firework.SetActive(true);
        _effect_coin_silver.SetActive(false);
        _effect_coin_copper.SetActive(false);

        // The scroll sound starts with the label scroll, and the sequence below stops it after the
        // same ten seconds.
        _label_coin.PlayScrollValue(_coin, scroll_time);        

        cs_main.getInstance.getCsAudioM.playEffectSound("slot_scroll_value", false);
        // A single-use sequence: a ten-second wait, one StopScrollValue callback, then disposal by
        // HOTween because of AutoKill.
        Sequence autoEnd = new Sequence(new SequenceParms().AutoKill(true));
        autoEnd.AppendInterval((float)scroll_time);
        autoEnd.AppendCallback(StopScrollValue);
        autoEnd.Play();

        setOrder(DefNguiOrder.MESSAGE);
    }

    /// <summary>
    /// Each button click first rejects auto-skip, so the machines cannot close the panel again
    /// after the player has acted.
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
                // permission it posts the image and closes. Otherwise it starts a login with
                // publish permissions and keeps the panel open.
                if (!gs.isFacebookLogin())
                {
                    clearMegaWin();
                    return true;
                }
                if (gs.checkPublishPermissions())
                {
                    gs.postImageToSN();
                    clearMegaWin();
                }
                else
                {
                    gs.LogInWithPublishPermissions();
                }
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                rejectAutoSpinSkip();
                clearMegaWin();
            }

            // Any click counts as handled, including clicks on other objects; non-click events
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

    /// <summary>
    /// 是否使用特殊粒子效果
    /// </summary>
    bool IsUseSpecial()
    {
        // Returns true for every game except PIRATECAPTAIN, where the table's bet ID is mapped to
        // a slot ID. Only PRODUCT_541034_SHIN turns the special particle off; every other product
        // keeps it.
        bool isUse = true;
        // 並非所有機台都需要使用特殊粒子(鑽石粒子)
        int gameID = cs_player_self_data.getInstance.game_id;
        switch ((GsGameId)gameID)
        {
            case GsGameId.PIRATECAPTAIN:
                int tableId = (int)cs_player_self_data.getInstance.table_Info.getBetID();
                int slotID = cs_xml_data.getInstance.getSlotID(tableId);
                switch ((GsProductId)slotID)
                {
                    // 六彩新船是插槽式的特殊大獎02鑽石粒子與無改版效果
                    case GsProductId.PRODUCT_541034_SHIN:
                        isUse = false;
                        break;
                }
                break;
            default:
                break;
        }

        return isUse;
    }

    void clearMegaWin()
    {
        // The listed games send the big-win request, and MARIO calls its finish handler with
        // BigWin. There is no default branch, so any other game sends nothing here and only the
        // notification below runs.
        switch ((GsGameId)cs_player_self_data.getInstance.table_Info.game_id)
        {
            case GsGameId.MUTDRAGONDOOR:
            case GsGameId.SPECIAL_FAFA:
            case GsGameId.MUTJEWELEGYPT:
            case GsGameId.BIANFU:
            case GsGameId.ROMANCE:
            case GsGameId.BUDDHABLESS:
            case GsGameId.PIRATECAPTAIN:
            case GsGameId.STEALTHY:
            case GsGameId.PIRATE:
                cs_net_sender_slots.getInstance.sendAction((int)BJLNetCode.CS_ACT_Request_BigWin);
                break;
            case GsGameId.MARIO:
                cs_mario_main.getInstance.OnFinishBigWin((int)MasterEvent.BigWin);
                break;
        }
        CommonSubject.Instance.SubjectNotify((int)CsInfos.Ngui_Win, null);

        // 完成大獎蒐集
        if (cs_main.getInstance.getActivityMng.getEvtBigWinCollect != null)
        {
            HintManager.AddHint(NoticeHint.Default(1, 10652));
        }

        cs_main.getInstance.getCsMM.clearMessage();

        // Null when no special particle was found, so ResetLight runs only for the component whose
        // light V_Create turned on.
        if (_scSpecialParticle != null)
        {
            _scSpecialParticle.ResetLight();
        }
    }

    /// <summary>
    /// Called from outside to end the presentation. It does not close the panel; it only enables
    /// the buttons and winds the effects down.
    /// </summary>
    public void hideCoin()
    {
        // 機台處理端 -- begin
        if (cs_slot_main.getInstance != null)
        {
            // Each machine main that currently exists is told, with true, that the LDMSGMEGAWIN
            // auto-skip message is allowed.
            cs_slot_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMEGAWIN, true);
        }
        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMEGAWIN, true);
        }
        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMEGAWIN, true);
        }
        if (cs_classic_main.getInstance != null)
        {
            cs_classic_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMEGAWIN, true);
        }
        // 機台處理端 -- end

        cs_main.getInstance.getCsGs.screenPostImage();

        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);

        // If the effect or its firework or diamond child was never found, the buttons are still
        // shown and the particles keep looping.
        if (_effect_coin == null)
        {
            return;
        }
        if (_effect_firework == null || _effect_diamond == null)
        {
            return;
        }
      
        ParticleSystem[] particleSystem;
        // A found special effect is chosen even when IsUseSpecial hid it, in which case its
        // inactive particle systems are the ones changed.
        if (_effect_special != null)
        {
            particleSystem = this._effect_special.GetComponentsInChildren<ParticleSystem>();
        }
        else
        {
            particleSystem = this._effect_diamond.GetComponentsInChildren<ParticleSystem>();
        }
        for (int i = 0; i < particleSystem.Length; i++)
        {
            var main = particleSystem[i].main;
            main.loop = false;
        }

        // The firework is always active in this panel, so its looping is switched off as well and
        // it finishes its current cycle.
        particleSystem = this._effect_firework.GetComponentsInChildren<ParticleSystem>();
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
            cs_slot_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMEGAWIN, false);
        }
        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMEGAWIN, false);
        }
        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMEGAWIN, false);
        }
        if (cs_classic_main.getInstance != null)
        {
            cs_classic_main.getInstance.checkAutoSpinSkipMsg((int)LdMsgKey.LDMSGMEGAWIN, false);
        }
    }

    /// <summary>
    /// The machines' auto-skip entry point: it closes the panel at once unless a button click has
    /// already rejected skipping.
    /// </summary>
    public void checkAutoSpinSkip() // 如果異常，停止自動Spin
    {
        // 拒絕自動spin skip
        if (_can_autospin_skip == false) return;
        clearMegaWin();
    }

    // _effect_diamond會在message logic 關閉時被關閉
    public void AutoFireWorkStop()
    {
        _effect_firework.GetComponent<ParticleSystem>().Stop();
    }

    /// <summary>
    /// Ends the scroll sound started in V_Create; the ten-second sequence calls it when the scroll
    /// is due to finish.
    /// </summary>
    void StopScrollValue()
    {
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_scroll_value");
    }
}
