/*
 * Holds reconnect state. That covers whether automatic reconnect is on, the retry budget and
 * delay, and the game, bet, table and seat to rejoin. It also keeps per-game settings (lines, bet
 * index, coins, fast spin, auto spin and game-specific values) stored by the save methods and read
 * back through the getters. EnableReConnect arms it with defaults. Callers then poll
 * IsNeedReConnect, count tries with descReConnectTimes, classify server failures with
 * dealWithReConnectFail, and rejoin through tryEnterLastGame.
 */
using UnityEngine; //for print


public class cs_reconnect_data
{
    public cs_reconnect_data()
    {
    }

    /// <summary>
    /// Defaults applied by EnableReConnect: 20 tries and a retryReConnectSec of 3. They replace the
    /// field starting values of 10 and 5.0.
    /// </summary>
    public const float DEFAULT_RECONNECT_PERIOD = 3;
    public const int DEFAULT_RECONNECT_TIMES = 20;

    bool _isEnableReConnect = false;
    bool _isReConnecting = false;
    int _retryReConnectTimes = 10;
    float _retryReConnectSec = 5.0f;
    /// <summary>
    /// Cleared by failure acks 2 and 5 in dealWithReConnectFail and set again by EnableReConnect.
    /// </summary>
    bool _retryReConnectQuickly = true;
    int _lastLoginType = -1;
    int _lastGameID = 0;
    int _lastBetID = 0;
    int _lastGameTableID = 0;
    int _lastSeatID = 0;

    int _current_line_num = 1;
    int _current_bet_index = 0;
    int _current_coin_num = 0;
    int _lastItemCardID = 0;
    
    bool _isFastSpin = false;

    /// <summary>
    /// Fixed at nine entries. saveMarioData copies into it element by element, and the getter
    /// returns this same array.
    /// </summary>
    int[] _mario_bet_value = new int[9];

    int _five_poker_AI = 0;

    int _pachiSlot_state = 0;

    bool _autospin_switch = false;
    int _auto_spin_count = 0;

    public bool isEnableReConnect { get { return _isEnableReConnect; } }
    public bool isReConnecting { get { return _isReConnecting; } set { _isReConnecting = value; } }
    public int retryReConnectTimes { get { return _retryReConnectTimes; } set { _retryReConnectTimes = value; } }
    public float retryReConnectSec { get { return _retryReConnectSec; } set { _retryReConnectSec = value; } }
    public bool retryReConnectQuickly { get { return _retryReConnectQuickly; } }
    public int lastLoginType { get { return _lastLoginType; } set { _lastLoginType = value; } }
    public int lastGameID { get { return _lastGameID; } }
    public int lastBetID { get{ return _lastBetID; } }
    public int lastGameTableID { get { return _lastGameTableID; } set { _lastGameTableID = value; } }
    public int lastSeatID { get { return _lastSeatID; } }
    public int current_line_num { get { return _current_line_num; } }
    public int current_bet_index { get { return _current_bet_index; } }
    public int current_coin_num { get { return _current_coin_num; } }
    public int lastItemCardID { get { return _lastItemCardID; } set { _lastItemCardID = value; } }
    public bool isFastSpin { get { return _isFastSpin; } }
    public int[] mario_bet_value { get { return _mario_bet_value; } }
    public int five_poker_AI { get { return _five_poker_AI; } }
    public int pachiSlot_state { get { return _pachiSlot_state; } }
    public bool autospin_switch { get { return _autospin_switch; } }
    public int auto_spin_count { get { return _auto_spin_count; } }

    public void saveReConnectAutoSpin(bool autospin_switch,int auto_spin_count)
    {
        _autospin_switch = autospin_switch;
        _auto_spin_count = auto_spin_count;
    }

    public void saveSlotData(int current_line_num, int current_bet_index, int current_coin_num, bool isFastSpin)
    {
        _current_line_num = current_line_num;
        _current_bet_index = current_bet_index;
        _current_coin_num = current_coin_num;
        _isFastSpin       = isFastSpin;
    }

    public void saveNineSquareData(int current_bet_index, bool isFastSpin)
    {
        _current_bet_index = current_bet_index;
        _isFastSpin = isFastSpin;
    }

    /// <summary>
    /// Copies exactly nine values. mario_bet_value must hold at least nine elements or an
    /// IndexOutOfRangeException is thrown; any extra elements are ignored.
    /// </summary>
    public void saveMarioData(int current_bet_index,int[] mario_bet_value)
    {
        _current_bet_index = current_bet_index;
        for (int i = 0; i < 9; i++) 
            _mario_bet_value[i] = mario_bet_value[i];
    }

    public void saveFivePokerData(int current_bet_index ,int five_poker_AI)
    {
        _current_bet_index = current_bet_index;
        _five_poker_AI = five_poker_AI;
    }

    public void savePachiSlotData(int current_bet_index, int pachislot_state)
    {
        _current_bet_index = current_bet_index;
        _pachiSlot_state = pachislot_state;
    }

    //斷線重連
    public void EnableReConnect(int lastGameID , uint lastBetID = 0 , int lastSeatID = 0)
    {
        //重設資訊
        _isEnableReConnect = true;
        // Every enable restores quick retry and the full default retry budget.
        _retryReConnectQuickly = true;
        _retryReConnectTimes = DEFAULT_RECONNECT_TIMES;
        _retryReConnectSec = cs_reconnect_data.DEFAULT_RECONNECT_PERIOD;

        _lastGameID = lastGameID;
        // The uint bet ID is cast to int.
        _lastBetID = (int)lastBetID;
        // A negative seat keeps the previously stored seat.
        if (lastSeatID >= 0) _lastSeatID = lastSeatID;
    }


    /// <summary>
    /// Clears game and bet so tryEnterLastGame cannot rejoin; table, seat and saved settings are
    /// kept.
    /// </summary>
    public void DisableReConnect()
    {
        _isEnableReConnect = false;
        _lastGameID = 0;
        _lastBetID = 0;
    }

    /// <summary>
    /// True only when enabled, retries remain, and no attempt is in progress. When the budget is
    /// exactly zero, it disables reconnect and calls initGameData(true) before returning false.
    /// Because reconnect is then off, that reset runs once.
    /// </summary>
    public bool IsNeedReConnect()
    {
        if (!_isEnableReConnect) return false;
        if (_retryReConnectTimes == 0)
        {
            _isEnableReConnect = false;
            cs_main.getInstance.initGameData(true);
            return false;
        }
        if (_isReConnecting) return false;
        return true;
    }

    public void descReConnectTimes()
    {
        // No floor here; IsNeedReConnect reacts only to exactly zero.
        _retryReConnectTimes--;
    }

    public void tryEnterLastGame()
    {
        if (!_isEnableReConnect) return; //預防萬一
        // A zero game or bet leaves nothing to rejoin, so reconnect is switched off instead.
        if (_lastGameID == 0 || _lastBetID == 0)
        {
            _isEnableReConnect = false;
            return;
        }

        cs_main.getInstance.getCsAudioM.playBGMusic(0);

        //七龍珠處理原本是光輪和時空輪會帳幀差兩格，這邊處理成和劇情輪一樣
        if (_lastGameID == 7 && _lastBetID > 200)
        {
            _lastBetID -= 200;
        }

        cs_main.getInstance.tryJoinGameArea(_lastGameID, _lastBetID, _lastGameTableID);
    }

    /// <summary>
    /// Returns true when reconnect should go on. Acks 1 and 3 retry unchanged. Acks 2 and 5 turn
    /// off quick retry and log out of the social network first. Ack 4 and every other code disable
    /// reconnect and return false.
    /// </summary>
    public bool dealWithReConnectFail(int ack)
    {
        switch (ack)
        {
            //10001:網路異常
            case 1:
            //10003:場次人數額滿
            case 3:
                return true;

            //10005:簽到認證失敗
            case 2:
            //10006:已加入遊戲中，嘗試進入中
            case 5:
                _retryReConnectQuickly = false;
                cs_main.getInstance.getCsGs.logoutFromSocialNetwork();
                return true;

            //10004:場次不存在，或場次不為有效狀態
            case 4:
            default:
                _isEnableReConnect = false;
                return false;
        }
    }

    /// <summary>
    /// Records the login type. Passing true also disables reconnect, without clearing the stored
    /// game or bet.
    /// </summary>
    public void recordLoginBySelf(int loginType , bool disableReConnect)
    {
        _lastLoginType = loginType;
        if (disableReConnect) _isEnableReConnect = false;
    }
    
}
