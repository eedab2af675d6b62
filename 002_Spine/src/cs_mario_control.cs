/*
 * Runs the client side of a five-seat slot table. It registers handlers for numbered server
 * messages and reads each message's fields in a fixed order. It stores table, seat and spin state,
 * then passes results on as notifications through GameStateSubject, InGameTableSubject and
 * PlayInfoSubject, or by calling cs_mario_main and cs_main's getPM. OnInfoInit fills the layout,
 * odds, light and bet data and then asks for a seat through checkSitDown. Seats are tracked as net
 * ids in a five-entry array in which 0 marks a free seat. Handlers for the local player write into
 * one shared result object, while handlers for other players build a new result per message and
 * find the seat from the sender's net id.
 */
using UnityEngine ;
using System ;
using System.Collections ;
using System.Collections.Generic ;
using TcpNet ;

public class cs_mario_control : GameControlBase
{
    /// <summary>
    /// Local seat index; it starts at -1 and is exposed through PlayerSeat.
    /// </summary>
    private int _nSeat = -1 ;
    /// <summary>
    /// Shared result object for the local player's spins; each self spin handler overwrites it and
    /// then passes it to getPM.setSpinInfo.
    /// </summary>
    private cs_mario_result_data _MarioResultData = new cs_mario_result_data () ;
    /// <summary>
    /// True from a self spin result until DoSpinEnd or OnStateWait clears it; OnInfoInit also
    /// resets it.
    /// </summary>
    private bool _is_spin = false ;
    public bool isSpin { get{ return this._is_spin ; } set{ this._is_spin = value ; } }
    
    public const uint MARIO_STATE_SEAT_SELECT = 0 ;
    public const uint MARIO_STATE_PLAYING = 1 ;
    
    /// <summary>
    /// Set by OnGambleOpen and cleared by every self spin handler. OnGetMoney reads it to choose
    /// between the normal payout path and the gamble payout path, and clears it after a gamble
    /// payout.
    /// </summary>
    private bool _is_gamble = false;
    /// <summary>
    /// When true, the end-of-spin paths arm _is_autospin and reset the timer instead of sending a
    /// spin-ready notification. The self spin handlers also count _auto_spin_count down while it
    /// holds.
    /// </summary>
    private bool _autospin_switch = false;
    public bool AutoSpinSwitch { get{ return this._autospin_switch ; } set{ this._autospin_switch = value ; } }

    /// <summary>
    /// DoSpinEnd sets this to 60 whether or not the spin had income.
    /// </summary>
    private int _autospin_delay_frame = 0;
    public int AutoSpinDelayFrame { get{ return this._autospin_delay_frame ; } set{ this._autospin_delay_frame = value ; } }

    private int _autospin_timer = 0;
    public int AutoSpinTimer { get{ return this._autospin_timer ; } set{ this._autospin_timer = value ; } }

    /// <summary>
    /// Set only by OnStateWait and DoSpinEnd when auto spin is switched on; Initialize clears it.
    /// </summary>
    private bool _is_autospin = false;
    public bool isAutoSpin { get{ return this._is_autospin ; } set{ this._is_autospin = value ; } }
    /// <summary>
    /// Remaining auto spins. Each self spin result lowers it by one while the switch is on and the
    /// count is at least 1, so a count of 3 becomes 2 and is reported in the notification.
    /// </summary>
    private int _auto_spin_count = 0;
    public int autoSpinCount { get{ return this._auto_spin_count ; } set{ this._auto_spin_count = value ; } }
    
    private cs_mario_layout_data _MarioLayoutData;
    /// <summary>
    /// Five entries indexed by seat, created in OnInfoInit; it is null before that message arrives.
    /// </summary>
    private cs_mario_light_data[] _MarioDataLight = null;
    private cs_mario_odds_data _MarioOddsData = null;
    /// <summary>
    /// Net id of the player in each seat 0–4, with 0 meaning empty. OnInfoInit replaces the whole
    /// array, and the sit and stand handlers update single entries.
    /// </summary>
    private uint[] _mario_seat_buf = new uint[5];
    /// <summary>
    /// Other players' data keyed by net id. OnStandUp empties it.
    /// </summary>
    private Dictionary<uint,cs_player_data> _mario_player_data = new Dictionary<uint,cs_player_data>();
    private cs_mario_bet_data _cs_mario_bet_data;
    /// <summary>
    /// Resets only the auto spin state; seat, layout and bet data are left as they are.
    /// </summary>
    public override void Initialize()
    {
        this._autospin_switch = false;
        this._autospin_timer = 0;
        this._is_autospin = false;
        this._auto_spin_count = 0;
    }
    
    public cs_mario_control (int type) : base (type)
    {
    }

    public int PlayerSeat { get { return this._nSeat ; } }
    public cs_mario_bet_data BetData
    {
        get
        {
            // The bet data is assigned only in OnInfoInit, so before that this logs an error and
            // still returns null.
            if ( this._cs_mario_bet_data == null )
                Debug.LogError ("_cs_mario_bet_data is null") ;
            return this._cs_mario_bet_data ;
        }
    }
    public cs_mario_odds_data OddsDate { get { return this._MarioOddsData ; } }

    public cs_mario_layout_data LayoutData { get { return this._MarioLayoutData ; } }
    public cs_mario_result_data ResultData { get { return this._MarioResultData ; } }
    /// <summary>
    /// Indexes the light array directly, so it needs OnInfoInit to have run and nSeat to be in 0–4.
    /// </summary>
    public cs_mario_light_data GetMachineLightData ( int nSeat )
    {
        return this._MarioDataLight[ nSeat ] ;
    }
    public uint[] getNetIdFromSeatId
    {
        get{ return this._mario_seat_buf ; }
    }
    /// <summary>
    /// Scans the five seats and returns the first index whose net id matches, or -1 if none
    /// matches. Callers that index by the result check the 0–4 range first.
    /// </summary>
    public int getSeatIdFromNetId ( uint net_id )
    {
        for ( int i = 0 ; i < 5 ; ++i )
        {
            if ( this._mario_seat_buf[i] == net_id )
                return i ;
        }
        return -1 ;
    }
    /// <summary>
    /// Keeps at most one entry per net id. An existing entry is removed before the new one is
    /// added, so Add does not throw on a duplicate key, and debug builds log a warning.
    /// </summary>
    public void addMarioPlayerData ( uint net_id , cs_player_data player_data )
    {
        if ( this._mario_player_data.ContainsKey ( net_id ) )
        {
            if ( GameConfig.DEBUG )
                Debug.LogWarning ("其他玩家資訊尚未被清除") ;
            this._mario_player_data.Remove ( net_id ) ;
        }
        this._mario_player_data.Add ( net_id , player_data ) ;
    }
    /// <summary>
    /// The local player is checked first, so asking for your own net id returns the self singleton
    /// and never touches the dictionary. For other net ids it looks the id up in the dictionary,
    /// and an unknown id logs an error and returns null.
    /// </summary>
    public cs_player_data getMarioPlayerData ( uint net_id )
    {
        cs_player_self_data player_self_data = cs_player_self_data.getInstance ;
        if ( player_self_data.net_id == net_id )
            return player_self_data ;
        if ( this._mario_player_data == null )
        {
            Debug.LogError ("_mario_player_data is null") ;
            return null ;
        }
        if ( !this._mario_player_data.ContainsKey ( net_id ) )
        {
            Debug.LogError ( string.Format ("_mario_player_data unknow key {0}" , net_id ) ) ;
            return null ;
        }
        return this._mario_player_data[ net_id ] ;
    }
    private bool _is_sitdown = false ;
    public bool isSitDown { get{ return this._is_sitdown ; } }
    /// <summary>
    /// Maps each server message number to its handler. Numbers 1–15 and 28, 30, 32, 33 are for the
    /// local player. Numbers 16–26, 29, 31 and 34 report other players, and 35 carries per-machine
    /// jackpot values.
    /// </summary>
    protected override void InitCallbackFunctions ()
    {
        this.SetCallbackFunc ( 1 , new ResponseFun ( this.OnInfoInit ) );
        this.SetCallbackFunc ( 2 , new ResponseFun ( this.OnInfoJP ) );
        this.SetCallbackFunc ( 3 , new ResponseFun ( this.OnStateWait ) );
        
        this.SetCallbackFunc ( 4 , new ResponseFun ( this.OnSitDown ) );
        this.SetCallbackFunc ( 5 , new ResponseFun ( this.OnStandUp ) );

        // 轉
        this.SetCallbackFunc ( 6 , new ResponseFun ( this.OnSpin ) ) ;
        this.SetCallbackFunc ( 7 , new ResponseFun ( this.OnSpinNothing ) ) ;
        this.SetCallbackFunc ( 8 , new ResponseFun ( this.OnSpinScatter ) ) ;
        this.SetCallbackFunc ( 9 , new ResponseFun ( this.OnSpinTrain ) ) ;
        this.SetCallbackFunc ( 10 , new ResponseFun ( this.OnSpinJP ) ) ;
        this.SetCallbackFunc ( 11 , new ResponseFun ( this.OnSpinEnd ) ) ;
        // 賭博
        this.SetCallbackFunc ( 12 , new ResponseFun ( this.OnGambleOpen ) ) ;
        this.SetCallbackFunc ( 13 , new ResponseFun ( this.OnGambleResult ) ) ;
        this.SetCallbackFunc ( 14 , new ResponseFun ( this.OnGambleEnd ) ) ;
        this.SetCallbackFunc ( 15 , new ResponseFun ( this.OnGetMoney ) ) ;
        

        SetCallbackFunc ( 16 , new ResponseFun ( OnOtherSitDown ) ) ;
        SetCallbackFunc ( 17 , new ResponseFun ( OnOtherStandUp ) ) ;
        SetCallbackFunc ( 18 , new ResponseFun ( OnOtherSpin ) ) ;
        SetCallbackFunc ( 19 , new ResponseFun ( OnOtherSpinNothing ) ) ;
        SetCallbackFunc ( 20 , new ResponseFun ( OnOtherSpinScatter ) ) ;
        SetCallbackFunc ( 21 , new ResponseFun ( OnOtherSpinTrain ) ) ;
        SetCallbackFunc ( 22 , new ResponseFun ( OnOtherSpinJP ) ) ;
        SetCallbackFunc ( 23 , new ResponseFun ( OnOtherGambleStart ) ) ;
        SetCallbackFunc ( 24 , new ResponseFun ( OnOtherGambleEnd ) ) ;
        SetCallbackFunc ( 25 , new ResponseFun ( OnOtherGetMoney ) ) ;
        SetCallbackFunc ( 26 , new ResponseFun ( OnOtherEndGibWin ) ) ;

        SetCallbackFunc ( 28 , new ResponseFun ( OnSpinSlot ) ) ;
        SetCallbackFunc ( 29 , new ResponseFun ( OnOtherSpinSlot ) ) ;
        SetCallbackFunc ( 30 , new ResponseFun ( OnSpinResultMario3 ) ) ;
        SetCallbackFunc ( 31 , new ResponseFun ( OnOtherSpinReusltMario3 ) ) ;
        SetCallbackFunc ( 33 , new ResponseFun ( OnGetFreeLightMoney ) ) ;
        SetCallbackFunc ( 34 , new ResponseFun ( OnOtherGetFreeLightMoney ) ) ;
        SetCallbackFunc ( 32 , new ResponseFun ( OnGambleResultMario3 ) ) ;
        SetCallbackFunc ( 35 , new ResponseFun ( this.onSvr_doShowMachineJpInfo ) ) ;
    }
    /// <summary>
    /// Asks the server for the table data that OnInfoInit later parses.
    /// </summary>
    private void ReqInitData ()
    {
        cs_net_sender_mario.getInstance.SendReqInitInfo ( ) ;
    }

    /// <summary>
    /// Reads fields strictly in wire order: player count, bar, 5 seat net ids, 5 triples of light
    /// flags, 24 layout icons, 11 odds words, the minimum spin, then one bet base per player.
    /// Reordering any read shifts every field after it.
    /// </summary>
    protected void OnInfoInit ( FlashResponseBase prt )
    {
        int nPlayer = prt.readByte () ;
        int nBar = prt.readByte () ;
        uint[] mario_seat = new uint[5] ;
        int sdata ;
        for ( int i = 0 ; i < 5 ; ++i )
        {
            mario_seat[i] = prt.readC_DWORD () ;
        }
        this._mario_seat_buf = mario_seat ;
        this._MarioDataLight = new cs_mario_light_data[5] ;
        for ( int i = 0 ; i < 5 ; ++i )
        {
            int faultFlag = prt.readByte () ; // faultflag
            int payFlag = prt.readByte () ; // payflag
            int payTimes = prt.readByte () ; // paytimes
            this._MarioDataLight[i] = new cs_mario_light_data ( faultFlag , payFlag , payTimes ) ;
        }
        // The 24 passed here matches the number of icon bytes read by the loop below.
        this._MarioLayoutData = new cs_mario_layout_data ( nBar , 24 , 14 ) ;
        for ( int i = 0 ; i < 24 ; ++i )
        {
            sdata = prt.readByte () ;
            this._MarioLayoutData.SetLayoutIcon ( i , sdata ) ;
        }
        // The odds object is sized to the 11 words read below.
        this._MarioOddsData = new cs_mario_odds_data ( 11 ) ;
        for ( int i = 0 ; i < 11 ; ++i )
        {
            sdata = prt.readC_WORD () ;
            this.OddsDate.SetOddsByOrder ( i , sdata ) ;
        }

        uint min_spin = prt.readC_DWORD () ;
        // The array is sized by the nPlayer byte read first; with nPlayer 0 no bet bases are read
        // and the array is empty.
        uint[] bet_base = new uint[nPlayer] ;
        for ( int i = 0 ; i < nPlayer ; ++i )
        {
            bet_base[i] = prt.readC_DWORD () ;
        }
        // The bet id from the table info is mapped to a slot data index through cs_xml_data, and
        // the bet data object is built for this game id.
        long bet_data = cs_player_self_data.getInstance.table_Info.getBetID () ;
        int SlotDataIdx = cs_xml_data.getInstance.getSlotID ( ( int ) bet_data ) ;
        this._cs_mario_bet_data = new cs_mario_bet_data ( cs_player_self_data.getInstance.table_Info.game_id , SlotDataIdx ) ;
        this.BetData.SetBetBase ( bet_base ) ;
        this.BetData.SetBetLimit ( ( int ) min_spin ) ;

        this._is_spin = false;

        // Seat selection runs only after the seat buffer is filled, because checkSitDown searches
        // it for free entries.
        checkSitDown ( ) ;
    }
    protected void OnInfoJP ( FlashResponseBase prt )
    {
        // The 64-bit pool value is converted to double before it is published, so the notification
        // list holds a single double.
        Int64 pool_jp = prt.readC_DWORDLONG () ; 
        ArrayList info_list = new ArrayList () ;
        info_list.Add ( ( double ) pool_jp ) ;
        PlayInfoSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_JP , info_list ) ;
    }
    /// <summary>
    /// Ends a wait state. With auto spin off it sends the spin-ready notification and turns
    /// background music volume down. With auto spin on it arms _is_autospin and zeroes the timer
    /// instead.
    /// </summary>
    protected void OnStateWait ( FlashResponseBase prt )
    {
        this._is_spin = false;

        if ( !this._autospin_switch )
        {
            GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_SET_SPIN , null ) ;
            cs_main.getInstance.getCsAudioM.closeBGMusicVol ( true ) ;
        }
        else
        {
            this._is_autospin = true ;
            this._autospin_timer = 0 ;
        }
    }
    // 坐下
    protected void OnSitDown ( FlashResponseBase prt )
    {
        if ( GameConfig.DEBUG )
            Debug.Log ("自己坐下");

        int seat_id = prt.readByte () ;
        
        cs_player_self_data player_self_data = cs_player_self_data.getInstance ;
        // Clearing ReadySeatID here matters because OnOtherSitDown compares incoming seats against
        // it to detect that another player took the requested seat.
        player_self_data.ReadySeatID = -1 ;
        player_self_data.SeatID = seat_id ;
        this._is_sitdown = true ;
        // A successful sit resets the counter that tryJoinOtherRoom grows, so the next room change
        // starts again from 1.
        this.resetTryJoinOtherCounter () ;
        // The seat_id byte indexes the buffer directly, so it must be 0–4.
        this._mario_seat_buf[ seat_id ] = player_self_data.net_id ;
    }
    /// <summary>
    /// The packet parameter is optional and nothing is read from it, so this can also be called
    /// locally without a message.
    /// </summary>
    public void OnStandUp ( FlashResponseBase prt = null )
    {
        if ( GameConfig.DEBUG )
            Debug.Log ("自己離桌");
        
        cs_player_self_data player_self_data = cs_player_self_data.getInstance ;
        
        //  設定狀態
        player_self_data.SeatID = -1 ;
        this._is_sitdown = false ;
        this._joinOtherTable = false ;
        // Other players' cached data is dropped, because it belongs to the table being left.
        this._mario_player_data.Clear () ;
    }

    /// <summary>
    /// Shared by OnSpin, OnSpinNothing and OnSpinSlot. It reads the bet byte, type byte and cost
    /// word, then 3 symbol bytes unless slotWin is true. In the slotWin case no symbol bytes are
    /// read and a null layout is stored in the result.
    /// </summary>
    private void SetNormalData ( FlashResponseBase prt, bool slotWin = false )
    {
        cs_main.getInstance.getCsAudioM.playBGMusic ( ( int ) GameConfig.Audio.OPENING ) ;
        cs_main.getInstance.getCsAudioM.openBGMusicVol ( true ) ;

        int nBet = prt.readByte () ;
        int nType = prt.readByte () ;

        // spin cost
        int spin_cost = prt.readC_WORD () ;
        
        byte[] layout_symbol_index = null ;
        if ( !slotWin )
        {
            layout_symbol_index = new byte[3] ;
            layout_symbol_index = prt.readByteArray ( 3 ) ;
        }
        this.ResultData.SetNormalData ( spin_cost , nType , nBet , layout_symbol_index ) ;
        
        this._is_spin = true;
        this._is_gamble = false;

        ArrayList param = new ArrayList () ;
        param.Add ( cs_player_self_data.getInstance.SeatID ) ;
        // The notification list is [seat, true, remaining count] while auto spin is running and
        // the count is at least 1, otherwise [seat, false]. For example, a count of 1 sends [seat,
        // true, 0].
        if ( this._autospin_switch && this._auto_spin_count >= 1  )
        {
            param.Add ( ( bool ) true ) ;
            this._auto_spin_count-- ;
            param.Add ( this._auto_spin_count ) ;
        }
        else
        {
            param.Add ( false ) ;
        }
        GameStateSubject.Instance.SubjectNotify ( ( int ) GameConfig.TableAction.SPIN , param ) ;

        // Self spin handlers pass -1 as the seat here, while other-player handlers pass a seat
        // index found from the net id.
        cs_main.getInstance.getPM.setSpinInfo ( -1 , ResultData , -1 ) ;
    }
    protected void OnSpin ( FlashResponseBase prt )
    {
        if ( GameConfig.DEBUG )
            Debug.LogWarning ( "====== OnSpin ======" ) ;
        SetNormalData ( prt , false ) ;
    }
    protected void OnSpinNothing ( FlashResponseBase prt )
    {
        if ( GameConfig.DEBUG )
            Debug.LogWarning ( "====== OnSpinNothing ======" ) ;
        SetNormalData ( prt , false ) ;
    }
    protected void OnSpinSlot ( FlashResponseBase prt )
    {
        if ( GameConfig.DEBUG )
            Debug.LogWarning ( "====== OnSpinSlot ======" ) ;

        SetNormalData ( prt , true ) ;
    }
    /// <summary>
    /// Reads the count of winning symbols first, then type and cost, and then that many symbol
    /// bytes; a count of 0 yields an empty array.
    /// </summary>
    protected void OnSpinScatter ( FlashResponseBase prt )
    {
        cs_main.getInstance.getCsAudioM.playBGMusic ( ( int ) GameConfig.Audio.OPENING ) ;
        cs_main.getInstance.getCsAudioM.openBGMusicVol ( true ) ;

        int i;
        int spinGetFish = prt.readC_BYTE () ;
        int nType = prt.readC_BYTE () ;
        // spin cost
        int spin_cost = prt.readC_WORD () ;
        int[] spinWinSymbol = new int[ spinGetFish ];
        for ( i = 0 ; i < spinGetFish ; ++i )
        {
            spinWinSymbol[ i ] = prt.readC_BYTE ();
        }
        
        this.ResultData.SetScatterData ( spin_cost , nType , spinWinSymbol );

        this._is_spin = true ;
        this._is_gamble = false ;

        ArrayList param = new ArrayList () ;
        param.Add ( cs_player_self_data.getInstance.SeatID ) ;
        if ( this._autospin_switch && this._auto_spin_count >= 1 )
        {
            param.Add ( ( bool ) true ) ;
            this._auto_spin_count-- ;
            param.Add ( this._auto_spin_count ) ;
        }
        else
        {
            param.Add ( false ) ;
        }
        GameStateSubject.Instance.SubjectNotify ( ( int ) GameConfig.TableAction.SPIN , param ) ;
        
        cs_main.getInstance.getPM.setSpinInfo ( -1 , ResultData , -1 ) ;
    }
    /// <summary>
    /// Train results carry type, row or column and symbol bytes before the cost word, in that
    /// order.
    /// </summary>
    protected void OnSpinTrain ( FlashResponseBase prt )
    {
        cs_main.getInstance.getCsAudioM.playBGMusic ( ( int ) GameConfig.Audio.OPENING ) ;
        cs_main.getInstance.getCsAudioM.openBGMusicVol ( true ) ;

        int type_id = prt.readC_BYTE () ;
        int row_col = prt.readC_BYTE () ;
        int symbol = prt.readC_BYTE () ;

        // spin cost
        int spin_cost = prt.readC_WORD () ;

        ResultData.SetTrainData ( spin_cost , symbol , row_col , type_id ) ;

        this._is_spin = true ;
        this._is_gamble = false ;

        ArrayList param = new ArrayList () ;
        param.Add ( cs_player_self_data.getInstance.SeatID ) ;
        if ( this._autospin_switch && this._auto_spin_count >= 1 )
        {
            param.Add ( ( bool ) true ) ;
            this._auto_spin_count-- ;
            param.Add ( this._auto_spin_count ) ;
        }
        else
        {
            param.Add ( false ) ;
        }
        GameStateSubject.Instance.SubjectNotify ( ( int ) GameConfig.TableAction.SPIN , param ) ;

        cs_main.getInstance.getPM.setSpinInfo ( -1 , ResultData , -1 ) ;
    }
    /// <summary>
    /// Jackpot results carry only the cost word.
    /// </summary>
    protected void OnSpinJP ( FlashResponseBase prt )
    {
        cs_main.getInstance.getCsAudioM.playBGMusic ( ( int ) GameConfig.Audio.OPENING ) ;
        cs_main.getInstance.getCsAudioM.openBGMusicVol ( true ) ;

        // spin cost
        int spin_cost = prt.readC_WORD () ;
        
        this.ResultData.SetJPData ( spin_cost ) ;

        this._is_spin = true ;
        this._is_gamble = false ;

        ArrayList param = new ArrayList () ;
        param.Add ( cs_player_self_data.getInstance.SeatID ) ;
        if ( this._autospin_switch && this._auto_spin_count >= 1 )
        {
            param.Add ( ( bool ) true ) ;
            this._auto_spin_count-- ;
            param.Add ( this._auto_spin_count ) ;
        }
        else
        {
            param.Add ( false ) ;
        }
        GameStateSubject.Instance.SubjectNotify ( ( int ) GameConfig.TableAction.SPIN , param ) ;
        
        cs_main.getInstance.getPM.setSpinInfo ( -1 , ResultData , -1 ) ;
    }

    /// <summary>
    /// Ends the local spin. Without auto spin it sends SET_SPIN_WITH_INCOME when bCanGamble is true
    /// and SET_SPIN otherwise, then turns the music volume down. With auto spin on it only arms
    /// _is_autospin and resets the timer.
    /// </summary>
    public void DoSpinEnd ( bool bCanGamble , bool bHasIncome )
    {
        
        this._is_spin = false ;

        if ( bHasIncome )
        {
            this._autospin_delay_frame = 60 ;
        }
        else
        {
            this._autospin_delay_frame = 60 ;
        }

        if ( !this._autospin_switch )
        {
            if ( bCanGamble )
            {
                GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_SET_SPIN_WITH_INCOME , null ) ;
            }
            else
            {
                GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_SET_SPIN , null ) ;
            }
            cs_main.getInstance.getCsAudioM.closeBGMusicVol ( true ) ;
        }
        else
        {
            this._is_autospin = true ;
            this._autospin_timer = 0 ;
        }
    }

    protected void OnSpinEnd ( FlashResponseBase prt )
    {
        // Both flag bytes are read before the early return below, so the message is fully read
        // whatever EnableSpinEnd returns.
        bool bCanGamble = prt.readC_BYTE () == 1 ;
        bool bHasIncome = prt.readC_BYTE () == 1 ;

        // 停止還在輸出特效 的 如果為true就繼續執行下去
        if ( !cs_mario_main.getInstance.EnableSpinEnd () )
            return ;

        cs_main.getInstance.getCsAudioM.playBGMusic ( ( int ) GameConfig.Audio.OPENING ) ;
        cs_main.getInstance.getCsAudioM.closeBGMusicVol ( false ) ;
        
        DoSpinEnd ( bCanGamble , bHasIncome ) ;
    }

    /// <summary>
    /// Publishes the rotation value for the gamble display and marks the gamble as open, which
    /// sends the next OnGetMoney payout down the gamble branch.
    /// </summary>
    protected void OnGambleOpen ( FlashResponseBase prt )
    {
        double gamble_rotation_res = prt.readDouble () ;

        ArrayList open_double_params = new ArrayList () ;
        open_double_params.Add ( gamble_rotation_res ) ;
        
        GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_OPEN_DOUBLE , open_double_params ) ;

        this._is_gamble = true ;
    }
    protected void OnGambleResult ( FlashResponseBase prt )
    {
        int gamble_result = prt.readByte () ;
        double winmoney = prt.readDouble () ;
        bool isSuccess = false ;
        bool canGamble = true ;

        // Result 3 gives success with no further gamble, 2 gives failure with gambling still
        // allowed, and 4 gives success with gambling allowed. Any other value keeps the defaults:
        // not successful, gamble allowed.
        switch ( gamble_result )
        {
            case 3 :
                isSuccess = true;
                canGamble = false;
                break;
            case 2 :
                isSuccess = false;
                canGamble = true;
                break;
            case 4 :
                isSuccess = true;
                canGamble = true;
                break;
        }

        // The list order [isSuccess, canGamble, winmoney] is the order the CLOSE_DOUBLE
        // notification carries.
        ArrayList param = new ArrayList () ;
        param.Add ( isSuccess ) ;
        param.Add ( canGamble ) ;
        param.Add ( winmoney ) ;
        GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_CLOSE_DOUBLE , param ) ;
    }

    protected void OnGambleEnd ( FlashResponseBase prt )
    {
    }
    
    protected void OnGetMoney ( FlashResponseBase prt )
    {
        cs_main.getInstance.getCsAudioM.closeBGMusicVol ( true ) ;

        // The credit double comes before the firework byte in this message, unlike
        // OnOtherGetMoney, where the byte fields come first.
        double creadit = prt.readDouble () ;

        int wonFireworkType = prt.readByte () ;
        
        // Outside a gamble the payout goes to cs_mario_main. After a gamble it is published as
        // EARN_MONEY, and the gamble flag is cleared so the next payout takes the normal path.
        if ( !this._is_gamble )
        {
            cs_mario_main.getInstance.OnGetMoney ( creadit , wonFireworkType ) ;
        }
        else
        {
            ArrayList param_earn_money = new ArrayList () ;
            param_earn_money.Add ( creadit ) ;
            GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_EARN_MONEY , param_earn_money ) ;
            this._is_gamble = false ;
        }
    }
    protected void OnGetFreeLightMoney ( FlashResponseBase prt )
    {
        double creadit = prt.readDouble () ;
        int wonFireworkType = prt.readByte () ;

        // The last argument is true only when the firework type is positive.
        cs_mario_main.getInstance.OnGetFreeLightMoney ( creadit , wonFireworkType , wonFireworkType > 0 ? true : false ) ;
    }
    protected void OnOtherGetFreeLightMoney ( FlashResponseBase prt )
    {
        uint net_id = prt.readC_DWORD () ;

        // The seat byte must be read to keep the packet position, but the seat is found from the
        // net id below instead.
        int seatId = prt.readByte () ; // seatId

        double creadit = prt.readDouble () ;

        int wonFireworkType = prt.readByte () ;

        // The null check comes after all the reads, so the packet is fully read even when no main
        // instance exists.
        if ( cs_mario_main.getInstance == null )
            return ;

        cs_mario_main.getInstance.OnOtherGetMoney ( creadit , wonFireworkType , this.getSeatIdFromNetId ( net_id ) ) ;
    }


    protected void OnOtherSitDown ( FlashResponseBase prt )
    {
        uint net_id = prt.readC_DWORD () ;
        int seat_id = prt.readByte () ;
        if ( GameConfig.DEBUG )
        {
            Debug.Log ( "server 通知 client 有玩家坐下 net id: " + net_id + " seat id: " + seat_id ) ;
        }

        cs_player_self_data player_self_data = cs_player_self_data.getInstance ;
        // If another player took the seat this client had requested, the seat search is skipped
        // and checkSitDown goes straight to the change-room path. The method then returns before
        // any seat notification or seat buffer update.
        if ( player_self_data.net_id != net_id && player_self_data.ReadySeatID == seat_id )
        {
            this.checkSitDown ( true ) ;
            return ;
        }


        ArrayList param = new ArrayList () ;
        param.Add ( net_id ) ;
        param.Add ( seat_id ) ;
        
        InGameTableSubject.Instance.SubjectNotify ( ( int ) GameConfig.SeatAction.SIT_DOWN , param ) ;

        param = new ArrayList () ;
        param.Add ( seat_id ) ;
        GameStateSubject.Instance.SubjectNotify ( ( int ) GameConfig.TableAction.SIT_DOWN , param ) ;
        // The seat buffer is updated only after both notifications are sent.
        this._mario_seat_buf[ seat_id ] = net_id ;
    }
    protected void OnOtherStandUp ( FlashResponseBase prt )
    {
        uint net_id = prt.readC_DWORD () ;
        int seat_id = prt.readByte () ;
        if ( GameConfig.DEBUG )
            Debug.Log ( "server 通知 client 有玩家離座 net id: " + net_id + " seat id: " + seat_id ) ;
        // The seat's display info is reset and its buffer entry set to 0, so later seat searches
        // see it as free.
        cs_main.getInstance.getPM.initDisplayInfo ( seat_id ) ;
        
        ArrayList param = new ArrayList () ;
        param.Add ( seat_id ) ;
        InGameTableSubject.Instance.SubjectNotify ( ( int ) GameConfig.SeatAction.STAND_UP , param ) ;
        this._mario_seat_buf[ seat_id ] = 0 ;
    }

    /// <summary>
    /// Field order is net id, bet, type, then a 64-bit win unless isNothing is true (the win then
    /// stays 0), then the cost word and 3 symbol bytes unless slotWin is true.
    /// </summary>
    private void SetOtherNormalData ( FlashResponseBase prt,bool slotWin=false ,bool isNothing = false)
    {
        uint net_id = prt.readC_DWORD () ;
        
        int nBet = prt.readByte () ;
        int nType = prt.readByte () ;
        Int64 win = 0 ;
        if ( !isNothing )
            win = prt.readC_DWORDLONG () ;
        
        int spin_cost = prt.readC_WORD () ;
        
        byte[] layout_symbol_index = null ;
        if ( !slotWin )
        {
            layout_symbol_index = new byte[3] ;
            layout_symbol_index = prt.readByteArray ( 3 ) ;
        }

        cs_mario_result_data result_data = new cs_mario_result_data () ;

        result_data.SetNormalData ( spin_cost , nType , nBet , layout_symbol_index ) ;
        int seat_id = this.getSeatIdFromNetId ( net_id ) ;


        // An unknown net id gives -1, which skips setSpinInfo. The notification below is still
        // sent with that -1 as the seat.
        if ( 0 <= seat_id && seat_id < 5 )
        {
            cs_main.getInstance.getPM.setSpinInfo ( seat_id , result_data , win ) ;
        }

        ArrayList param = new ArrayList () ;
        param.Add ( seat_id ) ;

        // Slot wins use the SLOT_WIN notification, and all other normal spins use the plain SPIN
        // action.
        if ( !slotWin )
        {
            GameStateSubject.Instance.SubjectNotify ( ( int ) GameConfig.TableAction.SPIN , param ) ;
        }
        else
        {
            GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_SLOT_WIN , param ) ;
        }
    }
    protected void OnOtherSpin ( FlashResponseBase prt )
    {
        SetOtherNormalData ( prt , false , false ) ;
    }
    protected void OnOtherSpinNothing ( FlashResponseBase prt )
    {
        SetOtherNormalData ( prt , false , true ) ;
    }
    protected void OnOtherSpinSlot ( FlashResponseBase prt )
    {
        SetOtherNormalData ( prt , true , false ) ;
    }
    /// <summary>
    /// Unlike the local scatter message, this one carries a 64-bit win between the type and cost
    /// fields, followed by nCount symbol bytes.
    /// </summary>
    protected void OnOtherSpinScatter ( FlashResponseBase prt )
    {
        int i;
        uint net_id = prt.readC_DWORD () ;
        int nCount = prt.readC_BYTE () ;
        
        int nType = prt.readC_BYTE () ;
        Int64 win = prt.readC_DWORDLONG () ;
        int spin_cost = prt.readC_WORD () ;
        int[] spinWinSymbol = new int[ nCount ];
        for ( i = 0 ; i < nCount ; ++i )
        {
            spinWinSymbol[ i ] = prt.readC_BYTE ();
        }

        cs_mario_result_data result_data = new cs_mario_result_data () ;

        result_data.SetScatterData ( spin_cost , nType , spinWinSymbol ) ;

        int seat_id = this.getSeatIdFromNetId ( net_id ) ;

        if ( 0 <= seat_id && seat_id < 5 )
        {
            cs_main.getInstance.getPM.setSpinInfo ( seat_id , result_data , win ) ;
        }

        ArrayList param = new ArrayList () ;
        param.Add ( seat_id ) ;
        GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_SCATTER_WIN , param ) ;
    }
    /// <summary>
    /// Field order is net id, type, row or column, symbol, 64-bit win, then the cost word.
    /// </summary>
    protected void OnOtherSpinTrain ( FlashResponseBase prt )
    {
        uint net_id = prt.readC_DWORD () ;

        int type_id = prt.readByte () ;
        int row_col = prt.readByte () ;
        int symbol = prt.readByte () ;
        
        Int64 win = prt.readC_DWORDLONG () ;
        int spin_cost = prt.readC_WORD () ;

        cs_mario_result_data result_data = new cs_mario_result_data () ;
        
        result_data.SetTrainData ( spin_cost , symbol , row_col , type_id ) ;

        int seat_id = this.getSeatIdFromNetId ( net_id ) ;

        if ( 0 <= seat_id && seat_id < 5 )
        {
            cs_main.getInstance.getPM.setSpinInfo ( seat_id , result_data , win ) ;
        }

        ArrayList param = new ArrayList () ;
        param.Add ( seat_id ) ;
        GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_TRAIN_WIN , param ) ;
    }
    /// <summary>
    /// Carries only net id, win and cost, and is published with the plain SPIN action.
    /// </summary>
    protected void OnOtherSpinJP ( FlashResponseBase prt )
    {
        uint net_id = prt.readC_DWORD () ;
        
        Int64 win = prt.readC_DWORDLONG () ;
        int spin_cost = prt.readC_WORD () ;

        cs_mario_result_data result_data = new cs_mario_result_data () ;
        result_data.SetJPData ( spin_cost ) ;
        int seat_id = this.getSeatIdFromNetId ( net_id ) ;

        if ( 0 <= seat_id && seat_id < 5 )
        {
            cs_main.getInstance.getPM.setSpinInfo ( seat_id , result_data , win ) ;
        }

        ArrayList param = new ArrayList () ;
        param.Add ( seat_id ) ;
        GameStateSubject.Instance.SubjectNotify ( ( int ) GameConfig.TableAction.SPIN , param ) ;
    }

    protected void OnOtherGambleStart ( FlashResponseBase prt )
    {
    }

    protected void OnOtherGambleEnd ( FlashResponseBase prt )
    {
    }

    /// <summary>
    /// The second byte is read only to advance past it. The firework byte and then the credit
    /// double follow, an order that differs from OnGetMoney.
    /// </summary>
    protected void OnOtherGetMoney ( FlashResponseBase prt )
    {
        uint net_id = prt.readC_DWORD () ;
        prt.readByte () ; // win_multiple Not Use
        int wonFireworkType = prt.readByte () ;

        double creadit = prt.readDouble () ;
        
        if ( cs_mario_main.getInstance == null )
            return ;

        cs_mario_main.getInstance.OnOtherGetMoney ( creadit , wonFireworkType , this.getSeatIdFromNetId ( net_id ) ) ;
    }
    protected void OnOtherEndGibWin ( FlashResponseBase prt )
    {
    }
    
    /// <summary>
    /// Four bytes (symbol, bet, type, light) are followed by a double win. The cast to Int64 drops
    /// the fraction toward zero, so 12.9 becomes 12.
    /// </summary>
    protected void OnSpinResultMario3 ( FlashResponseBase prt )
    {
        int symbol = prt.readC_BYTE () ;
        int bet = prt.readC_BYTE () ;
        int type = prt.readC_BYTE () ;
        int light = prt.readC_BYTE () ;
        double WinMoney = prt.readDouble () ;
        Int64 winmoney = ( Int64 ) WinMoney ;

        if ( GameConfig.DEBUG )
        {
            Debug.Log("OnSpinResultMario3 " );
            Debug.Log( "> symbol : "+symbol+" , bet: "+bet+ " , type: "+type + "\n, light: "+light+" win money: "+WinMoney);
        }

        // The last argument is true only when the type byte is 9.
        this.ResultData.SetMario3Result ( symbol , bet , type , light, winmoney , type == 9 ) ;

        this._is_spin = true ;
        this._is_gamble = false ;

        ArrayList param = new ArrayList () ;
        param.Add ( cs_player_self_data.getInstance.SeatID ) ;
        if ( this._autospin_switch && this._auto_spin_count >= 1 )
        {
            param.Add ( ( bool ) true ) ;
            // Types 5, 6 and 8 do not use up an auto spin; the remaining count is still reported
            // unchanged.
            if ( type != 5 && type != 6 && type != 8 )
                this._auto_spin_count-- ;
            param.Add ( this._auto_spin_count ) ;
        }
        else
        {
            param.Add ( false ) ;
        }

        // Background music is restarted for every type except 5 and 6.
        if ( type != 5 && type != 6 )
        {
            cs_main.getInstance.getCsAudioM.playBGMusic ( ( int ) GameConfig.Audio.OPENING ) ;
            cs_main.getInstance.getCsAudioM.openBGMusicVol ( true ) ;
        }

        GameStateSubject.Instance.SubjectNotify ( ( int ) GameConfig.TableAction.SPIN , param ) ;

        cs_main.getInstance.getPM.setSpinInfo ( -1 , ResultData , winmoney ) ;
    }

    /// <summary>
    /// Builds its own result for the sender's seat and publishes WIN_INCOME with [seat,
    /// isFreeSpin]. isFreeSpin is false only for types 5 and 6.
    /// </summary>
    protected void OnOtherSpinReusltMario3 ( FlashResponseBase prt )
    {
        uint uid = prt.readC_DWORD () ;
        int symbol = prt.readC_BYTE () ;
        int bet = prt.readC_BYTE () ;
        int type = prt.readC_BYTE () ;
        int light = prt.readC_BYTE () ;
        double WinMoney = prt.readDouble () ;
        Int64 winmoney = ( Int64 ) WinMoney ;
        
        cs_mario_result_data result_data = new cs_mario_result_data () ;
        result_data.SetMario3Result ( symbol , bet , type , light , winmoney , type == 9 ) ;

        int seatId = this.getSeatIdFromNetId ( uid ) ;

        if ( 0 <= seatId && seatId < 5 )
        {
            cs_main.getInstance.getPM.setSpinInfo ( seatId , result_data , winmoney ) ;
        }

        ArrayList param = new ArrayList () ;
        param.Add ( seatId ) ;
        
        bool isFreeSpin = true;
        if ( type == 5 || type == 6 )
        {
            isFreeSpin = false;
        }
        param.Add ( isFreeSpin ) ;
        
        GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_WIN_INCOME , param ) ;

        // The same list is reused. Types 5 and 6 also publish SCATTER_WIN, type 8 also publishes
        // TRAIN_WIN, and other types send nothing more.
        switch ( type )
        {
            case 5 :
            case 6 :
                GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_SCATTER_WIN , param ) ;
                break;
            case 8 :
                GameStateSubject.Instance.SubjectNotify ( ( int ) EntityDefine.NOTIFY_SUBJECT_TRAIN_WIN , param ) ;
                break;
        }
    }

    protected void OnGambleResultMario3 ( FlashResponseBase prt )
    {
        int gamble_result = prt.readC_BYTE () ;
        // The win double is cut to a whole number before being passed on, so 7.5 becomes 7.
        Int64 winmoney = ( Int64 ) prt.readDouble () ;
        
        cs_mario_main.getInstance.setMario3Gamble ( gamble_result , winmoney ) ;
    }

    /// <summary>
    /// Reads a count and then that many pairs of machine type and value. The machine type is read
    /// only to advance past it, so the published array keeps just the values in arrival order. A
    /// count of 2 reads int, double, int, double and yields a two-element array.
    /// </summary>
    protected void onSvr_doShowMachineJpInfo ( FlashResponseBase prt )
    {
        int jp_num = prt.readInt() ;
        double[] jp_value_buf = new double[jp_num] ;

        for ( int i = 0 ; i < jp_num ; ++i )
        {
            int nMachineType = prt.readInt();
            jp_value_buf[i] = prt.readDouble () ;
        }

        ArrayList param = new ArrayList () ;
        param.Add ( jp_value_buf ) ;
        
        GameStateSubject.Instance.SubjectNotify ( ( int ) MarioDefine.MARIO_SET_JP , param ) ;

    }

    public void OnTryBetUnsafe ( int nNextBet )
    {
        cs_player_self_data m = cs_player_self_data.getInstance ;
        if ( m == null )
            return ;
    }
    /// <summary>
    /// With check_room false it first tries the reconnect seat if that seat is below 5 and free,
    /// then the lowest free seat from 0 to 4, and sends one sit request and returns. ReadySeatID is
    /// set before the request so OnOtherSitDown can detect a lost race. When no seat is free, or
    /// check_room is true, it falls through and sets _change_room.
    /// </summary>
    private void checkSitDown ( bool check_room = false )
    {
        if( !check_room )
        {
            if ( cs_main.getInstance.getReConnectData.isEnableReConnect )
            {
                int nSeat = cs_main.getInstance.getReConnectData.lastSeatID ;
                if ( nSeat < 5 && this._mario_seat_buf[ nSeat ] == 0 )
                {
                    if ( GameConfig.DEBUG )
                        Debug.Log ( "Reconnect跟server請求坐下 seat id : " + nSeat ) ;
                    cs_player_self_data.getInstance.ReadySeatID = nSeat ;
                    cs_net_sender_mario.getInstance.SendTrySitDown ( nSeat ) ;
                    return;
                }
            }


            for ( int i = 0 ; i < 5 ; ++i )
            {
                if(this._mario_seat_buf[i]==0)
                {
                    if ( GameConfig.DEBUG )
                        Debug.Log ( "跟server請求坐下 seat id : " + i ) ;
                    cs_player_self_data.getInstance.ReadySeatID = i ;
                    cs_net_sender_mario.getInstance.SendTrySitDown ( i ) ;
                    return;
                }
            }
        }
        
        if ( GameConfig.DEBUG )
            Debug.LogWarning ("沒空位了 ,換桌") ;
        this._change_room = true ;

        

        // The user message is queued only when _joinOtherTable is set. OnStandUp clears that flag.
        if ( this._joinOtherTable )
        {
            ArrayList param = new ArrayList () ;
            param.Add ( 0 ) ;
            param.Add ( ( int ) GameConfig.MSG_NOTIFY_USER_2040 ) ;
            param.Add ( false ) ;
            cs_main.getInstance.getCsMM.addMessage ( 1 , param , MsgUniqueType.NORMAL , null ) ;
        }
    }
    private int _try_join_other_counter = 1 ;
    public void resetTryJoinOtherCounter ()
    {
        this._try_join_other_counter = 1 ;
    }
    /// <summary>
    /// The counter starts at 1 and grows by 50 per call while it is below 10000, and the new value
    /// is sent. Calls therefore send 51, 101 and so on up to 10001 after 200 calls, after which
    /// 10001 is sent each time until resetTryJoinOtherCounter is called.
    /// </summary>
    public void tryJoinOtherRoom ()
    {
        if ( this._try_join_other_counter < 10000 )
            this._try_join_other_counter += 50 ;
        cs_net_sender.getInstance.sendTryJoinOtherRoom ( this._try_join_other_counter ) ;
    }
}
