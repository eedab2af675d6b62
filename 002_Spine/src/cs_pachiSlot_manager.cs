/*
 * Plays the win presentations for one table seat. OnGetBigWin and OnBilling store the amounts and
 * choose a numeric state. Update polls that state each frame and, after a 50-frame delay, starts
 * one coroutine per win kind. For the local seat, each coroutine queues a numbered NGUI message,
 * waits until it shows, plays and stops a sound, then reports display end. For other seats, it has
 * the child prize manager spray particles on otherPlayTargetForNgui, which needs
 * bindPachiSlotPrizeManager to have run first. The amount fields are shared between the setters
 * and the coroutines.
 */
using System.Collections;
using UnityEngine;

public class cs_pachiSlot_manager : MonoBehaviour
{
    /// <summary>
    /// 記錄 座位號碼
    /// </summary>
    private int _seat_id = -1;
    public int seatID
    {
        get
        {
            return _seat_id;
        }
        set
        {
            _seat_id = value;
        }
    }

    /// <summary>
    /// UI 號碼
    /// 0 玩家
    /// 1 左邊玩家
    /// 2 右邊玩家
    /// </summary>
    private int _ui_id = -1;
    public int uiID
    {
        get
        {
            return _ui_id;
        }
        set
        {
            _ui_id = value;
        }
    }


    /// <summary>
    /// big win 錢數
    /// </summary>
    private double bigWinCoin = 0;
    /// <summary>
    /// Win kind, read by playBigWinCoin when it starts: 3 gives coin type 1 and the silver sound, 2
    /// gives coin type 0 and the copper sound, and any other value ends that coroutine before
    /// anything is shown.
    /// </summary>
    private int bigWinType = 0;
    private int bigWinPrefab = 0; //後端所傳進來的 會播放的 Prefab 類型

    /// <summary>
    /// Set only by OnBilling and sent with bigWinSBonus and bigWinCoin, in that order, as the
    /// arguments of message 105.
    /// </summary>
    private double bigWinBonus;
    private double bigWinSBonus;

    /// <summary>
    /// 其他玩家要想播放獲得特效 需要給他們 other class _pachiSlot_prize_manager
    /// </summary>
    private GameObject _pachiSlot_prize_manager; //這只 bind 給其他玩家

    /// <summary>
    /// 其他玩家要想播放獲得特效 需要給他們 other parent 讓他們知道是要播給誰看的
    /// </summary>
    private GameObject _otherPlayTargetForNgui;
    public GameObject otherPlayTargetForNgui
    {
        get
        {
            return _otherPlayTargetForNgui;
        }
        set
        {
            _otherPlayTargetForNgui = value;
        }
    }

    /// <summary>
    /// _cs_pachiSlot_prize_manager 
    /// </summary>
    private cs_pachiSlot_prize_manager _cs_pachiSlot_prize_manager;
    /// <summary>
    /// get _cs_pachiSlot_prize_manager
    /// </summary>
    /// <returns></returns>
    private cs_pachiSlot_prize_manager getCsPachiSlotPrizeManager()
    {
        // The component is looked up on first use and cached. _pachiSlot_prize_manager is assigned
        // only by bindPachiSlotPrizeManager, so calling this before that dereferences a null field
        // and throws.
        if (_cs_pachiSlot_prize_manager == null)
        {
            _cs_pachiSlot_prize_manager = _pachiSlot_prize_manager.GetComponent<cs_pachiSlot_prize_manager>();
        }

        return _cs_pachiSlot_prize_manager;
    }

    /// <summary>
    /// 啟動orin布林動畫的狀態
    /// </summary>
    private int _state;
    /// <summary>
    /// Frame counter for states 2, 3 and 5. changeState resets it to 0, and it stops advancing at
    /// 50, so each changeState starts the matching coroutine at most once.
    /// </summary>
    private int _state_frame;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Only states 1, 2, 3 and 5 do work here; 4 and 6 to 10 pass changeState but are ignored
        // each frame.
        switch (_state)
        {
            case 1: //結算
                {
                    if (GameConfig.DEBUG) Debug.Log("顯示結算");

                    // For the local seat, playBilling clears _state, so billing runs once; for
                    // other seats it does nothing and _state stays 1.
                    playBilling(isPlayer());
                }
                break;
            case 2: //播放 big win
                {
                    // Example: after changeState(2) the counter climbs 1, 2 … 50 over fifty
                    // frames, and the coroutine starts on the frame it reaches 50; after that this
                    // test fails, so nothing restarts until changeState is called again.
                    if (_state_frame < 50)
                    {
                        _state_frame++;
                        if (_state_frame >= 50)
                        {
                            if (GameConfig.DEBUG) Debug.Log("顯示 big win");

                            StartCoroutine(playBigWinCoin(isPlayer()));
                        }
                    }
                }
                break;
            case 5: //播放 mega win
                {
                    // A net id of 0 for this seat drops the state without showing anything;
                    // because _state stays 5, this test also runs every frame after the coroutine
                    // has started, but it does not stop that coroutine.
                    if (cs_main.getInstance.getCs5Poker.getNetIdFromSeatId[_seat_id] == 0) //設定了大獎 但是使用者離開了
                    {
                        _state = 0;
                        return;
                    }

                    if (_state_frame < 50)
                    {
                        _state_frame++;
                        if (_state_frame >= 50)
                        {
                            if (GameConfig.DEBUG) Debug.Log("顯示 mega win");

                            StartCoroutine(playMegaWinCoin(isPlayer()));
                        }
                    }
                }
                break;
            case 3: //播放 jackpot
                {
                    if (_state_frame < 50)
                    {
                        _state_frame++;
                        if (_state_frame >= 50)
                        {
                            if (GameConfig.DEBUG) Debug.Log("顯示 Jackpot");

                            StartCoroutine(playJackpotCoin(isPlayer()));
                        }
                    }
                }
                break;
        }
    }

    /*
     * 
     * for 5 Poker
     * 
     */

    /// <summary>
    /// 結算時動作
    /// </summary>
    /// <param name="isPlayer"></param>
    void playBilling(bool isPlayer)
    {
        if (isPlayer)
        {
            // Boxing copies the doubles into args, so later writes to these fields do not change
            // the queued message.
            ArrayList args = new ArrayList();
            args.Add(bigWinBonus);
            args.Add(bigWinSBonus);
            args.Add(bigWinCoin);
            cs_main.getInstance.getCsMM.addMessage(105, args, MsgUniqueType.NORMAL);

            _state = 0;
        }
        else
        {
        }
    }

    IEnumerator playBigWinCoin(bool isPlayer)
    {
        // Example: bigWinType 3 gives coin_type 1 and bigWinType 2 keeps coin_type 0, both with 5
        // s, so the effect runs wait_time * 1.1 = 5.5 s.
        int coin_type = 0; //銅幣

        float wait_time = 5; //5秒

        if (bigWinType == 3)
        {
            coin_type = 1; //金幣

            wait_time = 5;
        }
        else if (bigWinType == 2)
        {
            coin_type = 0; //銅幣
        }
        else
        {
            yield break; //停止
        }

        ArrayList args = new ArrayList();
        cs_ngui_message_big_win _cs_ngui_message_big_win = null;

        //自己玩家
        if (isPlayer)
        {
            if(GameConfig.DEBUG) Debug.LogWarning(bigWinType);
            args.Add(bigWinCoin);
            args.Add(bigWinType);
            args.Add(bigWinPrefab);
            // The values were already boxed into args, so clearing the fields right after queuing
            // leaves the message intact and a later OnGetBigWin starts from fresh values.
            cs_main.getInstance.getCsMM.addMessage(61, args, MsgUniqueType.NORMAL); //主畫面的大獎訊息

            bigWinCoin = 0; //清除暫存的金錢
            bigWinType = 0; //清除暫存的大獎類型
            bigWinPrefab = 0; //清除後端所傳進來的 會播放的 Prefab 類型

            GMethod.askRateUs();

            // Polls every 0.3 s until message 61 is the one the manager shows, so the object
            // fetched next belongs to this win; if it never becomes current, the loop runs until
            // initPachiSlotAniState stops all coroutines.
            while (cs_main.getInstance.getCsMM.GetMsgType() != 61)
            {
                yield return new WaitForSeconds(0.3f);
            }
            // The as-cast yields null when the current object is not a cs_ngui_message_big_win;
            // that case is handled after the wait below.
            _cs_ngui_message_big_win = (cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win);
            playSound_winBigWin(coin_type);
        }
        else
        {
            //他人玩家
            getCsPachiSlotPrizeManager()
                .showCoin(_otherPlayTargetForNgui, coin_type, wait_time * 1.1f); //特效
        }

        System.Collections.ArrayList tempArgs = new System.Collections.ArrayList();
        tempArgs.Add(_ui_id);
        // Sent for the local and other seats alike, with the seat's UI number as the only
        // argument.
        GameStateSubject.Instance.SubjectNotify(EventEnumDefine.HugeProfitBegin, tempArgs);

        // Uses the same duration passed to showCoin, so for other seats the prize manager's own
        // timer ends the effect and nothing further happens here.
        yield return new WaitForSeconds(wait_time * 1.1f); //等待 5 秒停止 coin 噴射 (為了顯示 smoke 渲染)
        if (isPlayer)
        {
            if (_cs_ngui_message_big_win != null)
            {
                if (GameConfig.DEBUG) Debug.Log("停止 big win : (hideCoin now !!)");
                _cs_ngui_message_big_win.hideCoin();

                // Display end is reported only after hideCoin ran; on the null branch it is never
                // sent for this win.
                onBigWinSpinComplete(); //NOW we can complete everything
            }
            else
            {
                Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }

            stopSound_winBigWin(coin_type); //停止音樂
        }

        yield return new WaitForSeconds(3.0f); //等待 3 秒 (為了顯示 smoke 渲染)
    }


    IEnumerator playMegaWinCoin(bool isPlayer)
    {
        // Mega win always uses coin type 3 (banknote particles) and 10 s, so the effect runs 11 s;
        // message 65 carries only the amount.
        int coin_type = 3; //鈔票

        float wait_time = 10; //10秒
        ArrayList args = new ArrayList();
        cs_ngui_message_mega_win mega_win = null;

        //自己玩家
        if (isPlayer)
        {
            if (GameConfig.DEBUG) Debug.Log(bigWinCoin);
            args.Add(bigWinCoin);
            cs_main.getInstance.getCsMM.addMessage(65, args, MsgUniqueType.NORMAL);

            // Only the amount is cleared here; bigWinType and bigWinPrefab keep their values.
            bigWinCoin = 0; //清除暫存的金錢

            GMethod.askRateUs();

            while (cs_main.getInstance.getCsMM.GetMsgType() != 65)
            {
                yield return new WaitForSeconds(0.3f);
            }
            mega_win = (cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_mega_win);
            playSound_winMegaWin();
        }
        else
        {
            //他人玩家
            getCsPachiSlotPrizeManager()
                .showCoin(_otherPlayTargetForNgui, coin_type, wait_time * 1.1f); //特效
        }

        System.Collections.ArrayList tempArgs = new System.Collections.ArrayList();
        tempArgs.Add(_ui_id);
        GameStateSubject.Instance.SubjectNotify(EventEnumDefine.MegaProfitBegin, tempArgs);

        yield return new WaitForSeconds(wait_time * 1.1f); //等待 10 秒停止 coin 噴射 (為了顯示 smoke 渲染)
        if (isPlayer)
        {
            if (mega_win != null)
            {
                if (GameConfig.DEBUG) Debug.Log("停止 Jackpot : (hideCoin now !!)");
                mega_win.hideCoin();

                onMegaSpinComplete(); //NOW we can complete everything
            }
            else
            {
                Debug.LogError("MegaWin can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }

            stopSound_winMegaWin(); //停止音樂
        }

        yield return new WaitForSeconds(3.0f); //等待 3 秒 (為了顯示 smoke 渲染)
    }

    IEnumerator playJackpotCoin(bool isPlayer)
    {
        // Jackpot uses coin type 2 (gold particles) and 6 s, giving 6.6 s of effect; message 62
        // carries only the amount.
        int coin_type = 2; //金幣

        float wait_time = 6; //6秒

        ArrayList args = new ArrayList();
        cs_ngui_message_jackpot _cs_ngui_message_jackpot = null;

        //自己玩家
        if (isPlayer)
        {
            if(GameConfig.DEBUG) Debug.Log("playJackpotCoin");
            args.Add(bigWinCoin);
            cs_main.getInstance.getCsMM.addMessage(62, args, MsgUniqueType.NORMAL); //主畫面的大獎訊息

            bigWinCoin = 0; //清除暫存的金錢
            bigWinPrefab = 0; //清除後端所傳進來的 會播放的 Prefab 類型

            GMethod.askRateUs();

            while (cs_main.getInstance.getCsMM.GetMsgType() != 62)
            {
                yield return new WaitForSeconds(0.3f);
            }
            _cs_ngui_message_jackpot = (cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_jackpot);
            // This loop clip starts once the popup is up; the separate playSound_winJackpot clip
            // was already played when state 3 was set.
            playSound_winJackpot_sound();
        }
        else
        {
            //他人玩家
            getCsPachiSlotPrizeManager()
                .showCoin(_otherPlayTargetForNgui, coin_type, wait_time * 1.1f); //特效
        }

        System.Collections.ArrayList tempArgs = new System.Collections.ArrayList();
        tempArgs.Add(_ui_id);
        GameStateSubject.Instance.SubjectNotify(EventEnumDefine.JackpotProfitBegin, tempArgs);

        yield return new WaitForSeconds(wait_time *1.1f); //等待 6 秒停止 coin 噴射 (為了顯示 smoke 渲染)
        if (isPlayer)
        {
            if (_cs_ngui_message_jackpot != null)
            {
                if (GameConfig.DEBUG) Debug.Log("停止 Jackpot : (hideCoin now !!)");
                _cs_ngui_message_jackpot.hideCoin();

                // onJackpotSpinComplete only logs, so unlike big and mega wins no display end is
                // sent for a jackpot.
                onJackpotSpinComplete(); //NOW we can complete everything
            }
            else
            {
                Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
            }

            stopSound_winJackpot_sound(); //停止音樂
        }

        yield return new WaitForSeconds(3.0f); //等待 3 秒 (為了顯示 smoke 渲染)
    }


    /// <summary>
    /// 判斷是否為 自己
    /// </summary>
    /// <returns></returns>
    public bool isPlayer()
    {
        // UI number 0 is the local player; every sound method below does nothing for seats 1 and
        // 2.
        if (_ui_id == 0)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// 給其他玩家使用
    /// </summary>
    public void bindPachiSlotPrizeManager()
    {
        // transform.Find returns null when no direct child has this name, and reading gameObject
        // then throws, so the prize manager must be a direct child of this object.
        _pachiSlot_prize_manager =
            transform.Find("pachiSlot_prize_manager").gameObject;
    }

    /// <summary>
    /// 初始化 Pachi Slot 相關動畫狀態
    /// </summary>
    public void initPachiSlotAniState()
    {
        // Stops running win coroutines but leaves _state and _state_frame untouched, so a state
        // whose counter is still below 50 will still start its coroutine.
        StopAllCoroutines();
    }

    /// <summary>
    /// 改變狀態
    /// 
    /// 這裡的狀態是為了要改變顯示 big win jackpot 等效果
    /// </summary>
    /// <param name="state"></param>
    public void changeState(int state)
    {
        // Accepts 1 through 10; 0, negatives and 11 or more are ignored, so this method cannot
        // return the manager to idle state 0.
        if (state <= 0 || state >= 11)
        {
            return;
        }

        _state = state;
        _state_frame = 0;
    }

    public void OnGetBigWin(double fGetMoney, int cBigWinType, int _bigWinPrefab)
    {
        if (GameConfig.DEBUG) Debug.Log("OnGetBigWin");

        // All three values are stored for every win type, but only type 4 changes the state here.
        bigWinType = cBigWinType;
        bigWinCoin = fGetMoney;
        bigWinPrefab = _bigWinPrefab; //後端所傳進來的 會播放的 Prefab 類型

        switch (cBigWinType)
        {
            case 0: //暫時 都沒使用
                {
                }
                break;
            case 1: //暫時 都沒使用
                {
                }
                break;

            case 2: //銅幣?
            case 3: //銀幣?
                {
                }
                break;

            case 5:
                {
                }
                break;

            case 4:
                {
                    // Type 4 selects jackpot state 3: the music is lowered and the first jackpot
                    // clip plays at once, while the popup follows 50 frames later.
                    changeState(3);

                    if (isPlayer())
                    {
                        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
                        playSound_winJackpot();
                    }
                }
                break;
        }
    }
    /// <summary>
    /// bigWinCoin is shared with the win coroutines, so a billing call made before a pending win
    /// reaches frame 50 changes the amount that win queues. Only type 1 starts the billing state.
    /// </summary>
    public void OnBilling(double fbonus, double fsbonus, double ftotalmoney, int _cBigWinType)
    {
        bigWinBonus = fbonus;
        bigWinSBonus = fsbonus;
        bigWinCoin = ftotalmoney;

        switch (_cBigWinType)
        {
            case 1: //正常
                {
                    changeState(1);
                }
                break;
        }
    }

    /// <summary>
    /// big win spin 動畫完成
    /// </summary>
    /// 
    public void onBigWinSpinComplete()
    {
        if(GameConfig.DEBUG) Debug.Log("bigwin callback");
        // Reports this seat's display as finished; mega win sends the same value 3.
        cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
    }

    /// <summary>
    /// mega win spin 動畫完成
    /// </summary>
    public void onMegaSpinComplete()
    {
        if (GameConfig.DEBUG) Debug.Log("megawin callback");
        cs_net_sender_5Poker.getInstance.sendDisplayEnd(3);
    }

    /// <summary>
    /// jackpot spin 動畫完成
    /// </summary>
    public void onJackpotSpinComplete()
    {
        if(GameConfig.DEBUG) Debug.Log("jp callback");
    }


    /// <summary>
    /// Bonus完成後的動畫播放
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    IEnumerator IEShowJPAni(float time)
    {
        // After the delay, does what OnGetBigWin does for type 4: it enters state 3 and, for the
        // local seat, lowers the music and plays the first jackpot clip.
        yield return new WaitForSeconds(time);

        changeState(3);

        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
            playSound_winJackpot();
        }
        yield break;
    }

    ////---------------------------------------------------------------------------//

    /// <summary>
    /// play sound when slot stop
    /// </summary>
    public void playSound_reelStop()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_stop", false);
        }
    }

    public void playSound_winJackpot()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 11), false);
        }
    }

    public void playSound_winBonus()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_bonus", false);
        }
    }

    public void playSound_winScatter()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_free", false);
        }
    }

    /// <summary>
    /// A coinType above 0 selects the silver clip, and 0 or below the copper clip; playBigWinCoin
    /// passes 1 for bigWinType 3 and 0 for type 2.
    /// </summary>
    public void playSound_winBigWin(int coinType = 0)
    {
        if (isPlayer())
        {
            if (coinType > 0)
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver", false);
            }
            else
            {
                cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper", false);
            }
        }
    }

    //add 320 需求
    public void stopSound_winBigWin(int coinType = 0)
    {
        // Needs the same coinType as the matching play call, since the clip to stop is chosen by
        // the same test.
        if (isPlayer())
        {
            if (coinType > 0)
            {
                cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
            }
            else
            {
                cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
            }
        }
    }

    public void playSound_winMegaWin()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
        }
    }

    public void stopSound_winMegaWin()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
        }
    }

    /// <summary>
    /// Started by playJackpotCoin once message 62 shows, and stopped by stopSound_winJackpot_sound
    /// after the 6.6 s effect.
    /// </summary>
    public void playSound_winJackpot_sound()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
        }
    }
    
    public void stopSound_winJackpot_sound()
    {
        if (isPlayer())
        {
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
        }
    }
}
