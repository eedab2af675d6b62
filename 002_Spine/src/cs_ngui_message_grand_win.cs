/*
 * Shows the grand-win popup, which counts up the won coins over 15 seconds with a coin particle
 * effect and then offers an enter button and a close button. V_Create uses a coin effect from a
 * message skin if one is registered, and otherwise loads a prefab. It then prefers a special
 * particle tagged with reward place 5 over the gold coins. The enter and close buttons stay hidden
 * until an outside caller runs hideCoin. That call also stops the particles from looping. Both
 * buttons turn off auto-spin skipping, then close the popup through clearGrandWin. clearGrandWin
 * sends the game-specific finish action and closes the message.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

public class cs_ngui_message_grand_win : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
    // Coin effect of the win (0 copper and 1 silver big win, 2 mega, 3 jackpot, 4 machine jackpots).
    public enum Type
    {
        Grand = 4,
    }

    private GameObject _btn_enter;
    private GameObject _btn_x;

    private GameObject _effect_coin = null;
    private GameObject _effect_firework = null;
    private GameObject _effect_diamond = null;
    private GameObject _effect_coin_gold = null;
    private GameObject _effect_coin_silver = null;
    private GameObject _effect_coin_copper = null;
    private GameObject _effect_special = null;

    private SpecialParticle _scSpecialParticle = null;

    /// <summary>
    /// Seconds the coin label takes to count up; the same value times the sequence that stops the
    /// counting sound.
    /// </summary>
    private int COIN_SCROLL_TIME = 15;

    private cs_scroll_value _label_coin;
    private UILabel _label_ui_coin;
    private double _coin;

    /// <summary>
    /// Cleared by rejectAutoSpinSkip; while true, checkAutoSpinSkip closes the popup by itself.
    /// </summary>
    private bool _can_autospin_skip = true;

    public cs_ngui_message_grand_win(double coin, bool isBundlePrefab = false, GameObject panelPrefab = null) : base(true, isBundlePrefab, panelPrefab)
    {
        _prefabName = "message/panel_message_grand_win";
        _pixelPerfect = false;
        _coin = coin;
        // Special event ID 5 for this popup, the same value matched against PlaceReward further
        // down.
        _specialEventID = 5;
    }

    protected override void V_Create()
    {
        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");

        // Both buttons stay hidden until hideCoin turns them on, so the player cannot close the
        // popup while the coins are counting up.
        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);

        _label_coin = _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();
        _label_ui_coin = _panelGameObj.transform.Find("label_coin").GetComponent<UILabel>();

        // In game 7, the panel moves 165 to the left when the mario main is not FULL. Otherwise
        // its local position is set to zero.
        if (cs_player_self_data.getInstance.game_id == 7)
        {
            bool mgFull = cs_mario_main.getInstance.FULL;
            Vector3 posBigwin = Vector3.zero;
            if (mgFull == false)
                posBigwin = new Vector3(_panelGameObj.transform.localPosition.x - 165, 0, _panelGameObj.transform.localPosition.z);
            _panelGameObj.transform.localPosition = posBigwin;
        }

        if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
        {
            _effect_coin = cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("cs_main.getInstance.ParticleCoin == null"));
            }
            else
            {
                // Works on a copy of the skin object, parented under the panel with position,
                // rotation and scale reset so it overlays the popup.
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

        // Falls back to loading the prefab from resources when no skin was registered or the skin
        // lookup returned null.
        if (_effect_coin == null)
        {
            string effectPath = "_prefab/ngui/message/inner_big_win";
            _effect_coin = ResourcesBundleLoader.Load(effectPath, typeof(GameObject)) as GameObject;


            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", effectPath));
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


        int timeCount = COIN_SCROLL_TIME;

        GameObject gocSpecial = _effect_coin.transform.Find("Particle_Special").gameObject;
        int cntSpecial = gocSpecial.transform.childCount;
        // Goes through every SpecialParticle on the container. The break only leaves the inner
        // loop, so if several scripts list place 5, the last one wins.
        if (cntSpecial > 0)
        {
            SpecialParticle[] arrSPScripts = gocSpecial.GetComponents<SpecialParticle>();
            for (int i=0; i<arrSPScripts.Length; i++)
            {
                SpecialParticle sPScript = arrSPScripts[i];
                if (sPScript.PlaceReward != null)
                {
                    for (int j=0; j< sPScript.PlaceReward.Length; j++)
                    {
                        if (sPScript.PlaceReward[j] == 5)   //grand win
                        {
                            _scSpecialParticle = sPScript;
                            _scSpecialParticle.SetLight();
                            _effect_special = gocSpecial.transform.Find (sPScript.ParticleName).gameObject;
                            break;
                        }
                    }
                }
            }

        }

        // A special particle replaces the gold coins; in every case the diamond, firework, silver
        // and copper effects start hidden.
        if (_effect_special != null)
        {
            _effect_special.SetActive(true);
            _effect_coin_gold.SetActive(false);
        } else
        {
            _effect_coin_gold.SetActive(true);
        }
        _effect_diamond.SetActive(false);
        _effect_firework.SetActive(false);
        _effect_coin_silver.SetActive(false);
        _effect_coin_copper.SetActive(false);


        _label_coin.PlayScrollValue(_coin, timeCount);

        cs_main.getInstance.getCsAudioM.playEffectSound("slot_scroll_value", false);

        // Waits the same 15 seconds as the label count-up, then stops the counting sound; AutoKill
        // disposes of the sequence afterwards.
        Sequence mySequence = new Sequence(new SequenceParms().AutoKill(true));
        mySequence.AppendInterval(timeCount);
        mySequence.AppendCallback(StopScrollValue);
        mySequence.Play();
        
        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // With no Facebook login, enter just closes the popup. Without publish permission, it
            // asks for login with that permission and leaves the popup open, so the player can
            // press enter again.
            if (e.fromGameObj.Equals(_btn_enter))
            {
                rejectAutoSpinSkip();
                cs_game_social GameSocial = cs_main.getInstance.getCsGs;
                if (GameSocial.isFacebookLogin() == false)
                {
                    clearGrandWin();
                    return true;
                }

                if (GameSocial.checkPublishPermissions())
                {
                    GameSocial.postImageToSN();
                    clearGrandWin();
                }
                else
                    GameSocial.LogInWithPublishPermissions();
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                rejectAutoSpinSkip();
                clearGrandWin();
            }
            return true;
        }
        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {

        }
    }

    protected override void V_Destroy()
    {
    }

    private void clearGrandWin()
    {
        // Games 3, 8, 10, 13, 14, 17, 19 and 25 send slot action 9, game 7 finishes the big win in
        // the mario main with 108, and other games send nothing. Notification 1062 and the close
        // of the message follow in every case.
        switch (cs_player_self_data.getInstance.table_Info.game_id)
        {
        case 8:
        case 10:
        case 13:
        case 14:
        case 17:
        case 19:
        case 3:
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            break;
        case 25:
            cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
            break;
        case 7:
            cs_mario_main.getInstance.OnFinishBigWin(108);
            break;
        default:
            break;
        }
        CommonSubject.Instance.SubjectNotify(1062, null);

        cs_main.getInstance.getCsMM.clearMessage();
    }

    /// <summary>
    /// Each game main that exists gets checkAutoSpinSkipMsg(14, true). A call to screenPostImage
    /// follows and the buttons are shown. Turning off looping on the visible effect's particle
    /// systems lets them play out instead of stopping at once.
    /// </summary>
    public void hideCoin()
    {
        cs_slot_main Main = cs_slot_main.getInstance;
        if (Main != null)
            Main.checkAutoSpinSkipMsg(14, true);
        cs_mario_main Main2 = cs_mario_main.getInstance;
        if (Main2 != null)
            Main2.checkAutoSpinSkipMsg(14, true);
        cs_nineSquare_main MainNineSquare = cs_nineSquare_main.getInstance;
        if (MainNineSquare != null)
            MainNineSquare.checkAutoSpinSkipMsg(14, true);
        cs_classic_main Main3 = cs_classic_main.getInstance;
        if (Main3 != null)
            Main3.checkAutoSpinSkipMsg(14, true);
        
        cs_main.getInstance.getCsGs.screenPostImage();
        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);

        if (_effect_coin == null) return;

        // Particles are left looping if the effect or its firework or diamond child was not found.
        if (_effect_firework == null || _effect_diamond == null) return;
        
        ParticleSystem[] particleSystem;
        if (_effect_special != null)
            particleSystem = _effect_special.GetComponentsInChildren<ParticleSystem>();
        else
            particleSystem = _effect_coin_gold.GetComponentsInChildren<ParticleSystem>();
        for (int i=0; i<particleSystem.Length; i++)
        {
            ParticleSystem.MainModule pm = particleSystem[i].main;
            pm.loop = false;
        }
    }

    /// <summary>
    /// Clearing the flag makes any later checkAutoSpinSkip call do nothing, so a popup the player
    /// has already answered is not closed a second time by auto-spin.
    /// </summary>
    public void rejectAutoSpinSkip()
    {
        _can_autospin_skip = false;
        cs_slot_main Main = cs_slot_main.getInstance;
        if (Main != null)
            Main.checkAutoSpinSkipMsg(14, false);
        cs_mario_main Main2 = cs_mario_main.getInstance;
        if (Main2 != null)
            Main2.checkAutoSpinSkipMsg(14, false);
        cs_nineSquare_main MainNineSquare = cs_nineSquare_main.getInstance;
        if (MainNineSquare != null)
            MainNineSquare.checkAutoSpinSkipMsg(14, false);
        cs_classic_main Main3 = cs_classic_main.getInstance;
        if (Main3 != null)
            Main3.checkAutoSpinSkipMsg(14, true);
    }

    public void checkAutoSpinSkip()
    {
        // Closes the popup only while the player has not pressed either button.
        if (_can_autospin_skip == false)
            return;

        clearGrandWin();
    }

    public void AutoFireWorkStop()
    {
        _effect_firework.GetComponent<ParticleSystem>().Stop();
    }

    /// <summary>
    /// Called by the sequence set up in V_Create when the count-up time ends.
    /// </summary>
    private void StopScrollValue()
    {
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_scroll_value");
    }
}
