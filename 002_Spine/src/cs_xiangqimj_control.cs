/// <summary>
/// xiangqimj Net Ctrl
/// </summary>

using System.Collections.Generic;
using System.Collections;

using System;
using TcpNet;

using UnityEngine;

/// <summary>
/// Xiangqimj Control
/// </summary>
public class cs_xiangqimj_control
{
    /// <summary>
    /// Cleared by both Init and LeaveGame, so auto spin never carries over into a new session of
    /// this controller.
    /// </summary>
    private bool _AutoSpin;

    public bool AutoSpin
    {
        set { _AutoSpin = value; }
        get { return _AutoSpin; }
    }

    /// <summary>
    /// 管理器 指標
    /// </summary>
    private cs_xiangqimj_manager _Manager;

    private int _QuickPlayID = -1;
    public int QuickPlayID // -1=isn't quick play game  0=isQP No result yet
    {
        set { _QuickPlayID = value; }
        get { return _QuickPlayID; }
    }

    /// <summary>
    /// 遊戲控制的Request回應方法集合(使用Dictionary:方便Response識別)
    /// </summary>
    private Dictionary<int, ResponseFun> _GameCtrlResponseFunc = new Dictionary<int, ResponseFun>();

    /// <summary>
    /// Initialize
    /// </summary>
    public void Init()
    {
        _AutoSpin = false;
    }

    /// <summary>
    /// Before Leave Game object be destroied
    /// </summary>
    public void LeaveGame()
    {
        _AutoSpin = false;
    }

    /// <summary>
    /// Get Manager
    /// </summary>
    /// <param name="Mgr">xiangqimj Mananger</param>
    public void SetManager(cs_xiangqimj_manager Mgr)
    {
        _Manager = Mgr;
    }

    #region Net Fun

    /// <summary>
    /// 通知客戶端可以執行的工作
    /// </summary>
    /// <param name="game_ctrl_prtType">game_ctrl_prtType</param>
    /// <param name="prt">FlashResponseBase</param>
    public void OnSvrGameCtrlResponse(int game_ctrl_prtType, FlashResponseBase prt)
    {
        // Dispatches on the packet type by dictionary lookup. The dictionary stays empty until
        // InitNetCallbackFunctions has run, so any packet that arrives before that is only logged
        // as unregistered, and no exception is raised.
        if (_GameCtrlResponseFunc.ContainsKey(game_ctrl_prtType) == true)
        {
            _GameCtrlResponseFunc[game_ctrl_prtType](prt);
        }
        else
        {
            Debug.LogError(string.Format("onSvrGameCtrlResponse 尚未註冊[{0}]", game_ctrl_prtType));
        }
    }

    /// <summary>
    /// 註冊操作方法
    /// </summary>
    /// <param name="recv_type">Recv Type</param>
    /// <param name="pCallbackFunc">Callback Function</param>
    private void SetNetGameCtrlCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
    {
        // Dictionary.Add throws ArgumentException on a duplicate key, so InitNetCallbackFunctions
        // must run only once per controller instance.
        _GameCtrlResponseFunc.Add(recv_type, new ResponseFun(pCallbackFunc));
    }

    /// <summary>
    /// 將對應的 Request 方法註冊到指定type
    /// </summary>
    public void InitNetCallbackFunctions()
    {
        // Registers seven packet types (2 through 8). Any other type number falls into the
        // error-log branch of OnSvrGameCtrlResponse.
        SetNetGameCtrlCallbackFunc(7, OnSvrRecvGameState);        //新增遊戲狀態
        SetNetGameCtrlCallbackFunc(2, OnSvrRecvJoinGame);
        SetNetGameCtrlCallbackFunc(3, OnSvrRecvLeaveGame);
        SetNetGameCtrlCallbackFunc(4, OnSvrRecvSpin);                  //新增Spin
        SetNetGameCtrlCallbackFunc(5, OnSvrRecvSpinFinish);      //新增SpinFinish
        SetNetGameCtrlCallbackFunc(8, OnSvrRecvNextStatus);      //新增下一個 status 
        SetNetGameCtrlCallbackFunc(6, OnSvrRecvUpdateFreeTicket);    //新增 免費次數
    }

    /// <summary>
    /// 遊戲開啟/關閉狀態
    /// </summary>
    /// <param name="prt">FlashResponseBase 物件</param>
    public void OnSvrRecvGameState(FlashResponseBase prt)
    {
        // The payload is an int count followed by that many WORD game ids.
        int _Num = prt.readC_int();

        if (GameConfig.DEBUG)
        {
            Debug.Log("[XiangqiMJ] OnSvrRecvGameState ! Game is " + (_Num > 1 ? "Open" : "Close"));
        }

        for (int i = 0; i < _Num; i++)
        {
            // Each iteration has to consume one WORD so that later reads stay aligned. Every
            // iteration sends the same notice with 110001, so a count of 3 produces three
            // identical GameState notices, and a count of 0 produces none.
            int _GameID = prt.readC_WORD();

            ArrayList _NoticeList = new ArrayList();
            _NoticeList.Add(110001); //通知按鈕出現
            LobbyTableSubject.Instance.SubjectNotify(NoticeType.GameState, _NoticeList);
        }
    }

    /// <summary>
    /// 加入遊戲
    /// </summary>
    /// <param name="prt">FlashResponseBase 物件</param>
    public void OnSvrRecvJoinGame(FlashResponseBase prt)
    {
        // Layout is a WORD game id, an int count, and then count pairs of DWORD player id and int
        // money. A negative count makes the array allocations throw OverflowException before any
        // pair is read.
        int game_id = prt.readC_WORD();

        var win_lst_cnt = prt.readC_int();

        uint[] win_lst_player_id = new uint[win_lst_cnt];
        int[] win_lst_money = new int[win_lst_cnt];

        for (int i = 0; i < win_lst_cnt; i++)
        {
            win_lst_player_id[i] = prt.readC_DWORD();
            win_lst_money[i] = prt.readC_int();
        }

        ArrayList noticeList = new ArrayList();
        // The order of these Add calls fixes the list positions: count at 0, ids at 1, amounts at
        // 2.
        noticeList.Add(win_lst_cnt);        //win_lst_cnt
        noticeList.Add(win_lst_player_id);  //win_lst_player_id[]
        noticeList.Add(win_lst_money);      //win_lst_money[]
        GameStateSubject.Instance.SubjectNotify(NoticeType.GetWinnerLst, noticeList);
    }

    /// <summary>
    /// 離開遊戲 
    /// </summary>
    /// <param name="prt">FlashResponseBase 物件</param>
    public void OnSvrRecvLeaveGame(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("[XiangqiMJ] Leave Game");
        }
    }

    #region Spin

    /// <summary>
    /// 接收 Spin Response
    /// </summary>
    /// <param name="prt">FlashResponseBase Class prt</param> 
    public void OnSvrRecvSpin(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("[XiangqiMJ] OnSvrRecvSpin");
        }

        // Clears the manager's previous result before any new values are stored, so data from two
        // spins never mixes.
        _Manager.ResetData();

        // The header is game id, player id and free tickets. It is sent as a Spin notice before
        // the plate data is even read.
        int game_id = prt.readC_WORD();
        uint player_id = prt.readC_DWORD();
        int free_tickt = prt.readC_int();

        ArrayList noticeList = new ArrayList();
        noticeList.Add(game_id);
        noticeList.Add(player_id);
        noticeList.Add(free_tickt);

        GameStateSubject.Instance.SubjectNotify(NoticeType.Spin, noticeList);

        // A single byte gives the plate count, so at most 255 plates follow, one byte each. The
        // count and the array are handed over together.
        int PlateNum = prt.readC_BYTE();
        int[] PlateArray = new int[PlateNum];

        for (int i = 0; i < PlateNum; i++)
        {
            PlateArray[i] = prt.readC_BYTE();
        }

        _Manager.SetPlateResult(PlateNum, PlateArray);

        // The 64-bit reward is stored as a double. Values above 2^53 lose precision in that
        // conversion.
        double reward_credit = prt.readC_DWORDLONG();
        _Manager.SetGameRewardMoney(reward_credit);
        
        // The jackpot byte is passed on even when it is 0. Only values above 0 are logged as a
        // jackpot.
        int JackpotType = prt.readC_BYTE();

        if (GameConfig.DEBUG && JackpotType > 0)
        {
            Debug.Log("[Xiangqi] 中~~~~大~~~~獎 ! 獎項名 ：" + JackpotType);
        }

        _Manager.IsBigWinToCoinShow(JackpotType);   //If Big Win Play Coin shower

        // The remaining winner fields are present in the stream only when this flag is true: a
        // pair-type bool, a DWORD hand type, a position count byte, and then that many position
        // bytes.
        bool IsWinner = prt.readC_BOOL();
        if (IsWinner)
        {
            bool WinPairType = prt.readC_BOOL();
            _Manager.SetWinningHandType(prt.readC_DWORD());

            int WinPositionCount = prt.readC_BYTE();
            int[] WinPositionAry = null;

            // With a position count of 0 the array stays null, and the manager receives a count of
            // 0 together with a null array.
            if (WinPositionCount > 0)
            {
                WinPositionAry = new int[WinPositionCount];
                for (int i = 0; i < WinPositionCount; i++)
                {
                    WinPositionAry[i] = prt.readC_BYTE();
                }
            }
                
            _Manager.SetWinningPlatePosition(WinPairType, WinPositionCount, WinPositionAry);
        }
        else
        {
            _Manager.LoseThisGame();
        }

        // Switching to Draw comes last, after the plates, reward, jackpot and win or lose data
        // have all been stored in the manager.
        _Manager.SetGameStatus(cs_xiangqimj_manager.GameStatus.Draw);
    }

    /// <summary>
    /// 接收 Spin Finish Response
    /// </summary>
    /// <param name="prt">FlashResponseBase Class prt</param> 
    public void OnSvrRecvSpinFinish(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("[XiangqiMJ] OnSvrRecvSpinFinish ");
        }
        // The payload is not read. This response only advances the status to ShowReward.
        _Manager.SetGameStatus(cs_xiangqimj_manager.GameStatus.ShowReward);
    }
    #endregion

    /// <summary>
    /// 接收遊戲結束通知
    /// </summary>
    public void OnSvrRecvNextStatus(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("[XiangqiMJ] Return To Idle");
        }

        // Moves the manager back to Idle and ignores the payload.
        _Manager.SetGameStatus(cs_xiangqimj_manager.GameStatus.Idle);
    }

    public void OnSvrRecvUpdateFreeTicket(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("[XiangqiMJ] OnSvrRecvUpdateFreeSpin");
        }

        // The reads run left to right inside the Add calls and match the spin header layout. The
        // result is published under NoticeType.Spin, so free-ticket updates arrive in the same
        // form as a spin header.
        ArrayList noticeList = new ArrayList();
        noticeList.Add(prt.readC_WORD()); //game_id
        noticeList.Add(prt.readC_DWORD()); //player_id
        noticeList.Add(prt.readC_int());    //free_tickt
        GameStateSubject.Instance.SubjectNotify(NoticeType.Spin, noticeList);
    }
    #endregion
}
