/*
 * Shows a big-win panel that scrolls the won amount and plays a coin particle effect chosen by the
 * size of the win. The constructor used sets the mode through _slot_id. A real slot id compares
 * coin divided by total bet with that slot's silver and copper multipliers; -1 picks the effect
 * from type (3 gold, 2 silver); -2 loads a five-poker prefab and hides the amount. hideCoin,
 * called from outside, reveals the share and close buttons and stops the effects looping. A click
 * or checkAutoSpinSkip closes the panel through clearBigWin, which reports the finished win to the
 * current game and then clears the message.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
/// <summary>
/// 得大獎時跳出的訊息
/// Create Date : 2015.03.16
/// </summary>
public sealed class cs_ngui_message_big_win : cs_ngui_base, cs_ngui_message_autospinskip_interface
{
    // Coin effect of the win (0 copper and 1 silver big win, 2 mega, 3 jackpot, 4 machine jackpots).
    public enum Type
    {
        Copper = 0,
        Silver = 1,
    }

    #region game_obj
    private GameObject _btn_enter = null;
    private GameObject _btn_x = null;
    #endregion

    #region particlesystem
    //滿版震動
    private GameObject _effect_coin = null;
    private GameObject _effect_coin_firework = null;
    private GameObject _effect_coin_diamond = null;
    private GameObject _effect_coin_gold = null;
    private GameObject _effect_coin_silver = null;
    private GameObject _effect_coin_copper = null;
    /// <summary>
    /// Set in V_Create to the particle child that matches the tier; hideCoin stops looping only on
    /// this one and returns early while it is null.
    /// </summary>
    private GameObject _effect_coin_now = null;
    /// <summary>
    /// Assigned only by FindSpecialObject, and shown only for slot 115 through IsUseSpecial.
    /// </summary>
    private GameObject _effect_special = null;
    private SpecialParticle _scSpecialParticle;
    #endregion

    #region 鉅額獎黑底
    /// <summary>
    /// FindSpecialBlock hides both blocks, then the slot-mode tier shows at most one of them.
    /// </summary>
    private GameObject _specialSilverBlock = null;
    private GameObject _specialCopperBlock = null;
    #endregion

    private cs_scroll_value _label_coin = null;

    private double _coin = 0.0d;
    private double _total_bet = (double)(-1);
    /// <summary>
    /// -1 marks type mode and -2 five-poker mode; any other value is a slot id passed to
    /// getSlotData.
    /// </summary>
    private int _slot_id = -1;

    /// <summary>
    /// 用於推播視窗，贏錢大於一定乘數時，會跳此訊息
    /// </summary>
    private int _type_for_mario = 0;

    //2016.6.1
    private bool _can_autospin_skip = true;

    public cs_ngui_message_big_win(double coin,
                                   int type,
                                   bool isBundlePrefab = false,
                                   GameObject panelPrefab = null)
        : base(true, isBundlePrefab, panelPrefab)
    {
        _prefabName = "message/panel_message_big_win";
        _pixelPerfect = false;
        _coin = coin;
        _total_bet = (double)(-1);
        _slot_id = -1;
        // Type mode: there is no total bet, so V_Create picks the effect from type alone.
        _type_for_mario = type;
    }


    //for 五虎賭
    public cs_ngui_message_big_win(double coin,
                                   int type,
                                   int newGameType,
                                   int prefabType)
        : base(true)
    {
        // Only newGameType 9 sets a prefab here: prefabType 4 picks the five-of-a-kind prefab, 5
        // the straight-flush prefab and any other value the four-of-a-kind prefab.
        if (newGameType == 9)
        {
            if (prefabType == 4)
            {
                _prefabName = "inGame5Poker/panel_message_five_of_a_kind";
            }
            else if (prefabType == 5)
            {
                _prefabName = "inGame5Poker/panel_message_straight_flush";
            }
            else
            {
                _prefabName = "inGame5Poker/panel_message_four_of_a_kind";
            }

            _pixelPerfect = false;
        }

        _coin = coin;
        _total_bet = (double)(-1);
        // -2 makes V_Create hide the coin label and skip the scroll and its sound.
        _slot_id = -2;
        _type_for_mario = type;
    }


    public cs_ngui_message_big_win(double coin,
                                   double total_bet,
                                   int slot_id,
                                   bool isBundlePrefab = false,
                                   GameObject panelPrefab = null)
        : base(true, isBundlePrefab, panelPrefab)
    {
        _prefabName = "message/panel_message_big_win";
        _pixelPerfect = false;
        _coin = coin;
        _total_bet = total_bet;
        _slot_id = slot_id;
        // -1 here has no effect on the choice, because V_Create takes the slot branch before it
        // looks at the type.
        _type_for_mario = -1;
    }

    override protected void V_Create()
    {
        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");
        // The buttons stay hidden until hideCoin shows them.
        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);

        _label_coin = _panelGameObj.transform.Find("label_coin").GetComponent<cs_scroll_value>();

        if (cs_player_self_data.getInstance.game_id == 7)
        {
            // For game 7 the panel moves to (x - 165, 0, z) when not in FULL mode, so x 0 becomes
            // -165; in FULL mode it moves to the origin.
            bool weather_full = cs_mario_main.getInstance.FULL;

            Vector3 newPos = Vector3.zero;

            if (!weather_full)
            {
                newPos = new Vector3(_panelGameObj.transform.localPosition.x - 165.0f, 0.0f, _panelGameObj.transform.localPosition.z);
            }

            _panelGameObj.transform.localPosition = newPos;
        }

        //2016.4.20
        FindSpecialBlock();


        //大獎新版特效與git hub master同步
        if (cs_g_message_manager.IsContainsSkin(MsgSkin.ParticleCoin))
        {
            // A skin registered with the message manager takes precedence. Its clone is parented
            // under the panel and the five particle children are looked up by name; the prefab
            // load below runs only when no skin was found.
            _effect_coin = cs_g_message_manager.GetSkin(MsgSkin.ParticleCoin);

            _effect_coin = GameObject.Instantiate(_effect_coin) as GameObject;
            _effect_coin.transform.parent = _panelGameObj.transform;
            _effect_coin.transform.localPosition = Vector3.zero;
            _effect_coin.transform.localEulerAngles = Vector3.zero;
            _effect_coin.transform.localScale = Vector3.one;

            _effect_coin_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
            _effect_coin_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
            _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
            _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
            _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;

        }


        if (_effect_coin == null)
        {
            //directory prefab
            string path_effect_coin = "_prefab/ngui/message/inner_big_win";
            _effect_coin = ResourcesBundleLoader.Load(path_effect_coin, typeof(GameObject)) as GameObject;
            if (_effect_coin == null)
            {
                Debug.LogError(string.Format("missing prefab: {0}", path_effect_coin));
            }
            else
            {
                _effect_coin = GameObject.Instantiate(_effect_coin) as GameObject;
                _effect_coin.transform.parent = _panelGameObj.transform;
                _effect_coin.transform.localPosition = Vector3.zero;
                _effect_coin.transform.localEulerAngles = Vector3.zero;
                _effect_coin.transform.localScale = Vector3.one;

                _effect_coin_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
                _effect_coin_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
                _effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
                _effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
                _effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;

            }
        }

        // Every branch keeps speed_mul at 5; it is used both as the scroll time and as the delay
        // before the scroll sound stops.
        int speed_mul = 5;
        _effect_coin_now = null;

        // FindSpecialObject reads Particle_Special under _effect_coin, so it must come after the
        // lookups above.
        FindSpecialObject();

        //slots
        if (_slot_id != -1 && _slot_id != -2)
        {
            cs_slots_data_xml slot_data_xml = cs_xml_data.getInstance.getSlotData(_slot_id);
            if (GameConfig.DEBUG)
            {
                Debug.Log("SilverBigWinMul : " + slot_data_xml.getSilverBigWinMul + " CopperBigWinMul : " + slot_data_xml.getCopperBigWinMul);

            }
            // Silver is tested first, so a ratio that meets both thresholds takes silver. Example:
            // coin 5000 on a total bet of 100 gives 50; with silver at 40 the win is silver, and
            // with silver at 60 and copper at 30 it is copper. A total bet of 0 gives infinity for
            // a positive coin, which passes as silver; a coin of 0 then gives NaN, which fails
            // both tests.
            if (_coin / _total_bet >= slot_data_xml.getSilverBigWinMul)
            {
                speed_mul = 5;

                //2016.4.20
                if (_specialSilverBlock != null)
                {
                    _specialSilverBlock.SetActive(true);
                }

                _effect_coin_diamond.SetActive(false);
                if (IsUseFirework())
                {
                    _effect_coin_firework.SetActive(true);
                }
                else
                    _effect_coin_firework.SetActive(false);

                _effect_coin_gold.SetActive(false);
                _effect_coin_silver.SetActive(true);
                _effect_coin_copper.SetActive(false);


                if (_effect_special != null && IsUseSpecial())
                {
                    _effect_special.SetActive(true);
                }

                _effect_coin_now = _effect_coin_silver;

            }
            else if (_coin / _total_bet >= slot_data_xml.getCopperBigWinMul)
            {
                speed_mul = 5;


                //2016.4.20
                if (_specialCopperBlock != null)
                {
                    _specialCopperBlock.SetActive(true);
                }

                _effect_coin_diamond.SetActive(false);
                if (IsUseFirework())
                {
                    _effect_coin_firework.SetActive(true);
                }
                else
                    _effect_coin_firework.SetActive(false);
                _effect_coin_gold.SetActive(false);
                _effect_coin_silver.SetActive(false);
                _effect_coin_copper.SetActive(true);

                if (_effect_special != null && IsUseSpecial())
                {
                    _effect_special.SetActive(true);
                }

                _effect_coin_now = _effect_coin_copper;
            }
            else
            {
                // Below the copper multiplier no child is toggled and _effect_coin_now stays null.
                Debug.LogError("big win effect error");
            }
        }
        //mario
        else if (_type_for_mario == 3)
        {
            // Type 3 shows gold and type 2 silver, with no firework, block or special effect; any
            // other type logs an error and leaves _effect_coin_now null.
            speed_mul = 5;
            _effect_coin_firework.SetActive(false);
            _effect_coin_diamond.SetActive(false);
            _effect_coin_gold.SetActive(true);
            _effect_coin_silver.SetActive(false);
            _effect_coin_copper.SetActive(false);
            _effect_coin_now = _effect_coin_gold;
        }
        else if (_type_for_mario == 2)
        {
            speed_mul = 5;
            _effect_coin_firework.SetActive(false);
            _effect_coin_diamond.SetActive(false);
            _effect_coin_gold.SetActive(false);
            _effect_coin_silver.SetActive(true);
            _effect_coin_copper.SetActive(false);
            _effect_coin_now = _effect_coin_silver;
        }
        else
        {
            Debug.LogError("big win effect error");
        }

        // -2 hides the amount entirely instead of scrolling it.
        if (_slot_id == -2)
        {
            _label_coin.enabled = false;
            _label_coin.gameObject.SetActive(false);
            bindSprite("rewardTarget/RewardTitle");
        }
        else
        {
            _label_coin.PlayScrollValue(_coin, (double)speed_mul);
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_scroll_value", false);

            // The sequence only waits speed_mul seconds and then stops the scroll sound; AutoKill
            // disposes of it once it finishes.
            Sequence qsequence = new Sequence(new SequenceParms().AutoKill(true));
            qsequence.AppendInterval(speed_mul);
            qsequence.AppendCallback(StopScrollValue);
            qsequence.Play();
        }


        setOrder(DefNguiOrder.MESSAGE);
    }

    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (NguiEventType.onClick == e.evnetType)
        {
            if (e.fromGameObj.Equals(_btn_enter))
            {
                // Auto-skip is rejected first, so checkAutoSpinSkip cannot close the panel while
                // sharing is under way. Without a Facebook login the panel simply closes; with
                // publish permission it posts the image and closes; otherwise it asks for
                // permission and stays open for another click.
                rejectAutoSpinSkip();
                cs_game_social gs = cs_main.getInstance.getCsGs;

                //先login facebook
                if (!gs.isFacebookLogin())
                {
                    clearBigWin();
                    return true;
                }


                if (gs.checkPublishPermissions())
                {
                    gs.postImageToSN();
                    clearBigWin();
                }
                else
                {
                    gs.LogInWithPublishPermissions();
                }
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                rejectAutoSpinSkip();
                clearBigWin();
            }

            return true;
        }

        return false;
    }

    override protected void V_postVisible(bool isVisible)
    {
        if (isVisible == true)
        {
        }
    }

    override protected void V_Destroy()
    {
    }

    /// <summary>
    /// 清除大獎視窗
    /// </summary>
    private void clearBigWin()
    {
        //全套送完大獎確定封包 in consume_over
        switch (cs_player_self_data.getInstance.table_Info.game_id)
        {
            // These game ids send action 9 through cs_net_sender_slots, and game 7 reports through
            // OnFinishBigWin; any other game sends nothing here.
            case 8:
            case 10:
            case 13:
            case 14:
            case 17:
            case 19:
            case 24:
            case 25:
            case 3:
                {
                    cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
                    break;
                }
            case 7:
                {
                    cs_mario_main.getInstance.OnFinishBigWin(61);
                    break;
                }
        }

        // Notice 1062 and the optional hint run before clearMessage, which is kept last.
        CommonSubject.Instance.SubjectNotify(1062, null);
        

		#region 得大獎過後判斷有沒有 蒐集資料活動
        if (cs_main.getInstance.getActivityMng.getEvtBigWinCollect != null)
        {
            //跳出通知泡泡提醒玩家留下資料
            HintManager.AddHint(NoticeHint.Default(1, 10652));
        }
		#endregion

        cs_main.getInstance.getCsMM.clearMessage();
    }

    /// <summary>
    /// Each running game main gets checkAutoSpinSkipMsg(1, true), then the image is captured and
    /// the buttons are shown. Setting loop to false on the chosen effect, and on the special and
    /// firework effects for slot 115, lets their particles finish instead of repeating.
    /// </summary>
    public void hideCoin()
    {
        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }

        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }

        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }

        if (cs_classic_main.getInstance != null)
        {
            cs_classic_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }

        if (cs_5Poker_main.getInstance != null)
        {
            cs_5Poker_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }

        cs_main.getInstance.getCsGs.screenPostImage();

        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);

        if (_effect_coin == null)
        {
            return;
        }

        if (_effect_coin_now == null)
        {
            return;
        }


        ParticleSystem[] ps = _effect_coin_now.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < ps.Length; i++)
        {
            ParticleSystem.MainModule main = ps[i].main;
            main.loop = false;
        }

        if (_effect_special != null && IsUseSpecial())
        {
            ParticleSystem[] ps2 = _effect_special.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < ps2.Length; i++)
            {
                ParticleSystem.MainModule main = ps2[i].main;
                main.loop = false;
            }
        }

        if (IsUseFirework())
        {
            ParticleSystem[] ps2 = _effect_coin_firework.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < ps2.Length; i++)
            {
                ParticleSystem.MainModule main = ps2[i].main;
                main.loop = false;
            }

        }

    }


    //2016.6.1
    public void rejectAutoSpinSkip()
    {
        // Nothing in this class sets the flag back to true, so once it is false checkAutoSpinSkip
        // ignores every later call.
        _can_autospin_skip = false;

        if (cs_slot_main.getInstance != null)
        {
            cs_slot_main.getInstance.checkAutoSpinSkipMsg(1, false);
        }

        if (cs_mario_main.getInstance != null)
        {
            cs_mario_main.getInstance.checkAutoSpinSkipMsg(1, false);
        }

        if (cs_nineSquare_main.getInstance != null)
        {
            cs_nineSquare_main.getInstance.checkAutoSpinSkipMsg(1, false);
        }

        if (cs_classic_main.getInstance != null)
        {
            cs_classic_main.getInstance.checkAutoSpinSkipMsg(1, false);
        }

        if (cs_5Poker_main.getInstance != null)
        {
            cs_5Poker_main.getInstance.checkAutoSpinSkipMsg(1, true);
        }
    }

    public void checkAutoSpinSkip()
    {
        //autospin還沒處理完 值還沒回來則不反應
        if (!_can_autospin_skip)
        {
            return;
        }

        clearBigWin();
    }

    private void StopScrollValue()
    {
        cs_main.getInstance.getCsAudioM.stopEffectSound("slot_scroll_value");
    }


    #region Find Special Effect 12/09


    //是否播鞭炮
    private bool IsUseSpecial()
    {
        // Only slot 115 returns true; every other id, including -1 and -2, returns false.
        bool isUse = false;
        switch (_slot_id)
        {
            case 115:
                isUse = true;
                break;
        }

        return isUse;
    }

    //是否播橘子雨
    private bool IsUseFirework()
    {
        // Same rule as IsUseSpecial: true only for slot 115.
        bool isUse = false;
        switch (_slot_id)
        {
            case 115:
                isUse = true;
                break;
        }

        return isUse;
    }
    #endregion


    #region 鉅額獎黑底特效
    /// <summary>
    /// Both blocks are optional; a missing one is skipped here and in the tier branches.
    /// </summary>
    private void FindSpecialBlock()
    {
        _specialSilverBlock = bindGameObject("SpecialSilverBlock");
        _specialCopperBlock = bindGameObject("SpecialCopperBlock");

        if (_specialSilverBlock != null)
        {
            _specialSilverBlock.SetActive(false);
        }

        if (_specialCopperBlock != null)
        {
            _specialCopperBlock.SetActive(false);
        }

    }

    #endregion
    #region Special Effect - Chenge Particle Like NewGame

    private void FindSpecialObject()
    {
        // Only a Particle_Special that has children is scanned. Each SpecialParticle component
        // whose PlaceReward holds a 2 gets SetLight and becomes the chosen special. The break
        // leaves only the PlaceReward loop, so a later match replaces an earlier one.
        GameObject _special = _effect_coin.transform.Find("Particle_Special").gameObject;

        int childCount = _special.transform.childCount;
        if (childCount > 0)
        {
            var setLightArray = _special.GetComponents<SpecialParticle>();

            foreach (SpecialParticle item in setLightArray)
            {
                //for PlaceReward for 藍白富翁
                if (item.PlaceReward != null)
                {
                    for (int i = 0; i < item.PlaceReward.Length; i++)
                    {
                        if (item.PlaceReward[i] == 2)
                        {
                            _scSpecialParticle = item;
                            _scSpecialParticle.SetLight();
                            _effect_special = _special.transform.Find(item.ParticleName).gameObject;
                            break;
                        }

                    }
                }
            }
        }

    }
    #endregion
}
