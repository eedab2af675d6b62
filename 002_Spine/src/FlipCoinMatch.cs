/*
 * Runs a pick-and-match bonus round on a board of PRIZE_COUNT × MATCH_TO_WIN coins, which is 12
 * with the defaults. Init maps the game-play id to the prize that must win, builds a shuffled
 * reveal sequence in which that prize completes first, and starts the countdown. Init calls Create
 * once to bind the board, and Play moves START to CHOOSE. Touches, and AutoFlip once the timer
 * runs out, call FlipCoin, which reveals the next sequence entry whatever coin was chosen. On the
 * winning flip PlayCoinAnim sends the collect request, and ShowMachineJPCoinMessage shows the win,
 * waits, then Close resets the board.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlipCoinMatch : cs_AbstractBonusGameBase
{
    /// <summary>
    /// These set the board size and the hits needed to win; the prize lists in Init and its check
    /// for 12 entries assume the defaults.
    /// </summary>
    public int PRIZE_COUNT = 4;
    public int MATCH_TO_WIN = 3;
    public int SlotID = 0;

    /// <summary>
    /// Set in Init before Create runs, because Create, Reset and AutoFlip all loop over this many
    /// coins.
    /// </summary>
    private int NUM_MAX_COIN = 0;

    private int _prizeIndex = 0;

    private long _winning = 0;
    private long _curBet = 0;

    // gameObject
    private List<GameObject> _listCollideObj = null;
    private List<GameObject> _listCoin = null;
    private List<GameObject> _listCoinAnimObj = null;
    private List<Animator> _listCoinAnim = null;
    private List<GameObject> _listCoinEffectObj = null;
    /// <summary>
    /// Per coin, one renderer per prize value; Reset hides them all and PlayCoinAnim enables the
    /// one for the revealed prize.
    /// </summary>
    private List<List<Renderer>> _nestedListPrize = null;
    private List<UITweener> _listTweenEffect = null;

    // state & flag
    private State _state = State.DEFAULT;

    // prize part
    private List<int> _prizeSequence;
    /// <summary>
    /// Coin positions in flip order; entry k pairs with _prizeSequence[k], which the win highlight
    /// in PlayCoinAnim relies on.
    /// </summary>
    private List<int> _flipedPosition;
    private const int MINI_0 = 0;
    private const int MINOR_1 = 1;
    private const int MAJOR_2 = 2;
    private const int GRAND_3 = 3;
    /// <summary>
    /// Maps the gamePlay id passed to Init to the prize that must win; ids not listed fall back to
    /// MINI_0.
    /// </summary>
    private Dictionary<int, int> _storyID2PrizeID = new Dictionary<int, int> {
        { 2, 0 },
        { 3, 1 },
        { 5, 2 },
        { 4, 3 }};

    /// <summary>
    /// Number of reveals so far, and the index of the next entry taken from _prizeSequence.
    /// </summary>
    private int _flipCounter = 0;
    /// <summary>
    /// Reveal count per prize value, keyed 0 to PRIZE_COUNT - 1 by Reset.
    /// </summary>
    private Dictionary<int, int> _prizeMatchCounter = null;

    // time part
    private long _countDown = 0;
    private long _autoTimer = 0;
    /// <summary>
    /// Set by EndBonusGame; suppresses the collect and leave requests sent after a win.
    /// </summary>
    private bool _forceEnd = false;
    private bool _collected = false;
    /// <summary>
    /// True while the win message is open; the message callback clears it and
    /// ShowMachineJPCoinMessage waits on it.
    /// </summary>
    private bool _waitMachineJPMessageClose = false;
    private DateTime _receivedTime;
    private DateTime _serverStartTime;

    /// <summary>
    /// Non-null while AutoFlip runs, which keeps Update and End from starting a second one.
    /// </summary>
    private Coroutine autoFlipCoroutine = null;
    private bool ended = false;
    TMPro.TextMeshPro _countDownTextLeft;
    TMPro.TextMeshPro _countDownTextRight;

    void Start()
    {
    }

    override public void Init(int gameLevel, int gamePlay, long[] rewardParams, int maxContainerNum)
    {
        cs_main.getInstance.getCsAudioM.playBGMusic(4);

        if (_storyID2PrizeID.ContainsKey(gamePlay))
        {
            _prizeIndex = _storyID2PrizeID[gamePlay];
        }
        else
        {
            _prizeIndex = 0;
        }

        _receivedTime = DateTime.UtcNow;

        NUM_MAX_COIN = PRIZE_COUNT * MATCH_TO_WIN;

        if (!_isCreate)
        {
            Create();
        }

        // rewardParams holds winnings, bet, server start time in Unix seconds and the auto timer
        // in milliseconds; 15000 ms gives _autoTimer 15.
        _winning = rewardParams[0];
        _curBet = rewardParams[1];
        long _serverStartTimeSec = rewardParams[2];
        _autoTimer = rewardParams[3] / 1000; // second

        _serverStartTime = new DateTime(1970, 1, 1).AddSeconds(_serverStartTimeSec);

        // With the auto-spin skip options on, the configured skip time replaces the timer and
        // _countDown keeps its old value; otherwise the countdown is the timer minus the time
        // since the server start.
        if (cs_main.getInstance.getCsGc.AutoSpinSwitch && cs_main.getInstance.getCsGc.isAutoSpinSkipMsg && cs_main.getInstance.getCsGc.isAutoSpinSkip[(int)SLOT_ID.BONUS_6_SLOT_ID] && cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0)
        {
            _autoTimer = (int)cs_main.getInstance.getCsGc.BonusGameStartSkipTime;
        }
        else
            _countDown = _autoTimer - DateTime.UtcNow.Subtract(_serverStartTime).Seconds;

        if (_countDown >= 0)
        {
            _countDownTextLeft.text = _countDown.ToString();
            _countDownTextRight.text = _countDown.ToString();
        }

        _prizeSequence = new List<int>();

        int count;
        // The bet sets the prize tiers in play, three copies each: 50000 or more uses all four,
        // 10000 or more drops GRAND, and less keeps MINI and MINOR.
        if (_curBet >= 50000)
        {
            count = PRIZE_COUNT;
            _prizeSequence = new List<int> { MINI_0, MINI_0, MINI_0, MINOR_1, MINOR_1, MINOR_1, MAJOR_2, MAJOR_2, MAJOR_2, GRAND_3, GRAND_3, GRAND_3 };
        }
        else if (_curBet >= 10000)
        {
            count = PRIZE_COUNT - 1;
            _prizeSequence = new List<int> { MINI_0, MINI_0, MINI_0, MINOR_1, MINOR_1, MINOR_1, MAJOR_2, MAJOR_2, MAJOR_2 };
        }
        else
        {
            count = PRIZE_COUNT - 2;
            _prizeSequence = new List<int> { MINI_0, MINI_0, MINI_0, MINOR_1, MINOR_1, MINOR_1 };
        }

        UJ_ScriptTool.Shuffle(_prizeSequence);

        // After the shuffle, one copy of each non-target prize moves to the end, so the target
        // gets its third copy first. With two tiers and target MINOR, the first five entries hold
        // three MINOR and two MINI, so MINOR wins by the fifth flip.
        List<int> forceToMove = new List<int>();
        for (int i = 0; i < count; ++i)
        {
            if (i == _prizeIndex)
                continue;
            bool removeResult = _prizeSequence.Remove(i);
            if (removeResult)
            {
                forceToMove.Add(i);
            }
            else
            {
                // A missing copy stops the moving early and is logged only when GameConfig.DEBUG
                // is set.
                if (GameConfig.DEBUG)
                    Debug.LogError("remove failed: " + i);
                break;
            }
        }

        for (int i = 0; i < forceToMove.Count; ++i)
        {
            _prizeSequence.Add(forceToMove[i]);
        }

        forceToMove.Clear();

        // Pads with MINI_0 after the moved copies up to NUM_MAX_COIN entries; censorLoop caps the
        // loop at that many passes.
        int censorLoop = NUM_MAX_COIN;
        while (_prizeSequence.Count < NUM_MAX_COIN && censorLoop > 0)
        {
            censorLoop--;
            _prizeSequence.Add(MINI_0);
        }

        if (_prizeSequence.Count != 12 && GameConfig.DEBUG)
            Debug.LogError("_prizeSequence error");
        if (!_prizeSequence.Contains(_prizeIndex) && GameConfig.DEBUG)
            Debug.LogError("_prizeSequence no prize");

        skipBonusStart();

        var args = new System.Collections.ArrayList();
        args.Add(cs_player_self_data.getInstance.SeatID);
        GameStateSubject.Instance.SubjectNotify(DefCommonCmd.ENTER_BONUS_COINBANK, args);

        StartCoroutine("CheckSkipStart");
    }

    override public void Create()
    {
        _isCreate = true;

        _listCollideObj = new List<GameObject>();
        _listCoin = new List<GameObject>();
        _listCoinAnimObj = new List<GameObject>();
        _listCoinAnim = new List<Animator>();
        _listCoinEffectObj = new List<GameObject>();
        _nestedListPrize = new List<List<Renderer>>();
        _listTweenEffect = new List<UITweener>();

        for (int i = 0; i < NUM_MAX_COIN; i++)
        {
            // A coin's index in _listCollideObj is its board position, which TouchAction recovers
            // with IndexOf.
            GameObject collide = _middle.transform.Find("Options/" + i.ToString("00")).gameObject;
            _listCollideObj.Add(collide);
            _listCoin.Add(collide.transform.Find("Option").gameObject);
            _listCoinAnimObj.Add(collide.transform.Find("Ani").gameObject);
            _listCoinAnim.Add(_listCoinAnimObj[i].gameObject.GetComponent<Animator>());

            _listCoinEffectObj.Add(collide.transform.Find("Effect").gameObject);
            _listTweenEffect.Add(collide.transform.Find("Prize").GetComponent<UITweener>());

            var contPrize = new List<Renderer>();
            for (int j = 0; j < PRIZE_COUNT; j++)
            {
                Renderer prize = collide.transform.Find("Prize/" + j.ToString("00")).GetComponent<Renderer>();
                contPrize.Add(prize);
            }
            _nestedListPrize.Add(contPrize);

            _listCoinAnimObj[i].SetActive(false);
            _listCoinEffectObj[i].SetActive(false);
        }

        _countDownTextLeft = _background.transform.Find("CountDown/Left").GetComponent<TMPro.TextMeshPro>();
        _countDownTextRight = _background.transform.Find("CountDown/Right").GetComponent<TMPro.TextMeshPro>();

        Reset();
    }

    override public void Play()
    {
        // Only a round in START can begin; any other state is logged and left unchanged.
        if (_state == State.START)
        {
            _state = State.CHOOSE;
        }
        else
        {
            Debug.LogError("Play but state = " + _state);
        }
    }

    void Update()
    {
        if (_state == State.CHOOSE)
        {
            // Auto-flip starts once the local elapsed time exceeds the timer, so with _autoTimer
            // 15 it starts after 15 s.
            if (DateTime.UtcNow.Subtract(_receivedTime).TotalSeconds > _autoTimer && autoFlipCoroutine == null)
            {
                autoFlipCoroutine = StartCoroutine(AutoFlip());
            }

            // The shown value is one below the remaining seconds: at 3 s elapsed with a timer of
            // 15 the text reads 11, and negatives are not written.
            long check = _autoTimer - DateTime.UtcNow.Subtract(_receivedTime).Seconds - 1;
            if (_countDown != check)
            {
                _countDown = check;
                if (_countDown >= 0)
                {
                    _countDownTextLeft.text = _countDown.ToString();
                    _countDownTextRight.text = _countDown.ToString();
                }
            }
        }
    }

    public override void TouchAction(cs_TouchBoxParam Param)
    {
        // Only presses during CHOOSE count, so touches in AUTO and END do nothing.
        if (_state == State.CHOOSE)
        {
            switch (Param._mouseMode)
            {
                case "Down":
                    int position = _listCollideObj.IndexOf(Param._gameObject);
                    FlipCoin(position);
                    break;
            }
        }
    }

    /// <summary>
    /// The prize comes from the next sequence entry, not the touched coin, so Init fixes the
    /// outcome and only which coins show it varies.
    /// </summary>
    void FlipCoin(int position)
    {
        // An already flipped coin is ignored, so repeated touches don't use up sequence entries.
        if (_flipedPosition.Contains(position))
        {
            return;
        }

        _flipedPosition.Add(position);

        if (_flipCounter >= _prizeSequence.Count)
        {
            Debug.LogError("[FlipCoinMatch] prizeSequence out of bound.");
            return;
        }

        bool win = false;
        int prize = _prizeSequence[_flipCounter];
        _prizeMatchCounter[prize]++;

        // Reaching MATCH_TO_WIN switches to END at once, which blocks touches and stops AutoFlip
        // before the animation finishes.
        if (_prizeMatchCounter[prize] >= MATCH_TO_WIN)
        {
            _state = State.END;
            win = true;
        }

        StartCoroutine(PlayCoinAnim(position, _flipCounter, win));

        _flipCounter++;
    }

    IEnumerator PlayCoinAnim(int position, int index, bool win)
    {
        _listCoin[position].gameObject.SetActive(false);
        _listCoinAnimObj[position].SetActive(true);
        _listCoinAnim[position].Play("coinFlip");
        // SE_bonus_1
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("bonus_{0}", 1), false);
        // The prize face appears 0.35 s into the flip animation.
        yield return new WaitForSeconds(0.35f);

        int prize = _prizeSequence[index];
        _nestedListPrize[position][prize].enabled = true;

        yield return new WaitForSeconds(0.2f);

        if (win)
        {
            // Flip k landed on _flipedPosition[k] and revealed _prizeSequence[k], so each matching
            // entry marks a coin showing the winning prize.
            for (int i = 0; i < _flipedPosition.Count; i++)
            {
                if (i < _prizeSequence.Count)
                {
                    if (_prizeSequence[i] == prize)
                    {
                        _listTweenEffect[_flipedPosition[i]].PlayForward();
                        _listCoinEffectObj[_flipedPosition[i]].SetActive(true);
                    }
                }
            }

            yield return new WaitForSeconds(2.0f);

            // The collect request goes out at most once per round, and not after EndBonusGame
            // forced an end.
            if (!_collected && !_forceEnd)
            {
                _collected = true;
                cs_net_sender_slots.getInstance.sendCollectBonusGame(_winning);
            }

            // GRAND_3 - _prizeIndex turns the prize into a message offset: GRAND gives 0, MAJOR 1,
            // MINOR 2, MINI 3.
            StartCoroutine(ShowMachineJPCoinMessage(GRAND_3 - _prizeIndex));
        }
    }

    IEnumerator AutoFlip()
    {
        // Setting AUTO first blocks touches; the unflipped coins are then shuffled and flipped one
        // every 0.1 s until the state leaves AUTO.
        _state = State.AUTO;

        List<int> autoPosition = new List<int>();
        for (int i = 0; i < NUM_MAX_COIN; i++)
        {
            if (!_flipedPosition.Contains(i))
                autoPosition.Add(i);
        }

        UJ_ScriptTool.Shuffle(autoPosition);

        for (int i = 0; i < NUM_MAX_COIN; i++)
        {
            if (_state == State.AUTO)
            {
                FlipCoin(autoPosition[i]);
            }
            else
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    public override void End()
    {
        if (ended)
            return;
        ended = true;

        // Starts auto-flip only while the player is still choosing and none is running; in any
        // other state End just marks the round ended.
        if (_state == State.CHOOSE
            && autoFlipCoroutine == null)
        {
            autoFlipCoroutine = StartCoroutine(AutoFlip());
        }
    }

    IEnumerator ShowMachineJPCoinMessage(int jpIndex)
    {
        if (!_forceEnd)
        {
            cs_net_sender_slots.getInstance.sendLeaveBonusGame(_winning);
        }

        GameStateSubject.Instance.SubjectNotify(DefCommonData.RECVBONUSCOIN, new System.Collections.ArrayList { cs_player_self_data.getInstance.SeatID, (double)_winning });
        _waitMachineJPMessageClose = true;
        System.Collections.ArrayList args = new System.Collections.ArrayList();
        args.Add((double)_winning);
        args.Add((int)6);
        // The callback runs when the player answers the message and clears the flag the loop
        // further down polls.
        cs_main.getInstance.getCsMM.addMessage(DefCommonMsg.SLOT_BONUS_WIN_GRAND + jpIndex, args, MsgUniqueType.NORMAL, (MsgUserResponse response) =>
        {
            _waitMachineJPMessageClose = false;
            AlterMessageSubject.Instance.SubjectNotify(DefCommonCmd.TURN_OFF_SPIN_M5, new ArrayList { false });
        });

        GMethod.askRateUs();

        // Polls every 0.3 s until this win message is the one shown, so the sound and timers start
        // with it.
        while (cs_main.getInstance.getCsMM.GetMsgType() != DefCommonMsg.SLOT_BONUS_WIN_GRAND + jpIndex)
            yield return new WaitForSeconds(0.3f);

        ICoinMessage msg = cs_main.getInstance.getCsMM.GetNguiMessageObj() as ICoinMessage;

        int coin_type = jpIndex;

        playSound_winBigWin(coin_type);
        yield return new WaitForSeconds(6.0f);
        msg.HideCoin();
        stopSound_winBigWin(coin_type);

        // GRAND and MAJOR wins, and any win without auto-spin, wait for the player to close the
        // message; other wins under auto-spin close by timer after 2.5 s.
        if (jpIndex == 0 || jpIndex == 1 || cs_main.getInstance.getCsGc.AutoSpinSwitch == false)
        {
            while (_waitMachineJPMessageClose)
                yield return new WaitForSeconds(0.3f);
        }
        else
        {
            yield return new WaitForSeconds(2.5f);
            AlterMessageSubject.Instance.SubjectNotify(DefCommonCmd.CLOSE_TRIGGERED_BY_TIMER, null);
        }

        Close();

        _isStart = false;
    }

    public override void Close()
    {
        // Reset runs before OnShowSlot, so the board is back in START when the slot view returns.
        Reset();

        if (OnShowSlot != null)
            OnShowSlot();

        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
    }

    override public void Reset()
    {
        ended = false;
        _state = State.START;
        _flipCounter = 0;
        _prizeMatchCounter = new Dictionary<int, int>();
        // Every prize value in _prizeSequence needs a key here, or the increment in FlipCoin
        // throws KeyNotFoundException.
        for (int i = 0; i < PRIZE_COUNT; i++)
        {
            _prizeMatchCounter.Add(i, 0);
        }

        for (int i = 0; i < NUM_MAX_COIN; i++)
        {
            _listCoin[i].SetActive(true);
            _listCoinAnimObj[i].SetActive(false);

            _listCoinEffectObj[i].SetActive(false);
            _listTweenEffect[i].ResetToBeginning();

            for (int j = 0; j < _nestedListPrize[i].Count; j++)
            {
                _nestedListPrize[i][j].enabled = false;
            }
        }

        // A new list with _flipCounter at 0 keeps positions and sequence entries aligned from the
        // first flip.
        _flipedPosition = new List<int>();
        autoFlipCoroutine = null;
        _forceEnd = false;
        _collected = false;
    }

    public override void SetAutoEndScore()
    {

    }

    public override void EndBonusGame()
    {
        // Before the round leaves START nothing has been sent, so only later calls mark a forced
        // end.
        if (_state != State.START)
            _forceEnd = true;
    }

    /// <summary>
    /// Types 0 and 1 (GRAND, MAJOR) use the silver clip; pair with stopSound_winBigWin using the
    /// same type so the same clip stops.
    /// </summary>
    public void playSound_winBigWin(int coinType = 0)
    {
        if (coinType == 0 || coinType == 1)
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver", false);
        else
            cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper", false);
    }

    public void stopSound_winBigWin(int coinType = 0)
    {
        if (coinType == 0 || coinType == 1)
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
        else
            cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
    }

    private enum State
    {
        /// <summary>
        /// DEFAULT lasts only until the first Reset; rounds then go START, CHOOSE, optionally AUTO,
        /// then END.
        /// </summary>
        DEFAULT = 0,
        START,
        CHOOSE,
        AUTO,
        END
    }
}
