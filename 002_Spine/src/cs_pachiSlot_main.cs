using UnityEngine;
using System.Collections;

/// <summary>
/// Scene script of the pachislot table: the top bar, the other players' panel, one
/// cs_pachiSlot_manager per screen slot (0 = the local player), betting and the results that
/// cs_pachiSlot_control passes on.
/// </summary>
public class cs_pachiSlot_main : cs_proc_base
{
    private static cs_pachiSlot_main _instance = null;
    public static cs_pachiSlot_main getInstance
    {
        get
        {
            if (_instance == null && GameConfig.DEBUG)
                Debug.LogError("pachiSlot main instance == null");
            return _instance;
        }
    }

    /// <summary>The seat objects of the scene, slot 0 first; each holds a cs_pachiSlot_manager.</summary>
    public GameObject[] _pachiSlot_game;

    private cs_pachiSlot_manager[] _managers = new cs_pachiSlot_manager[DefPachiSlot.MAX_SEAT_NUM];
    private PanelTopBarControl _cs_ngui_top_bar = null;
    private cs_ngui_pachiSlot_other_menu _cs_ngui_other_menu = null;
    private bool _full = false;
    private bool _bet_open = true;
    private double _win_num = 0;

    /// <summary>Full-screen layout (the other players hidden).</summary>
    public bool FULL { get { return _full; } }
    /// <summary>Icon of the billing message, 1..5; 0 lets the message pick one.</summary>
    public int BillingIcon { get; set; }

    private void Awake()
    {
        Holoville.HOTween.HOTween.Init(true, true, true);
        _instance = this;
        cs_main.getInstance.getPM.objProcNow = this;

        _cs_ngui_top_bar = new PanelTopBarControl();
        _cs_ngui_top_bar.Create().Show();

        _cs_ngui_other_menu = new cs_ngui_pachiSlot_other_menu();
        _cs_ngui_other_menu.create("panel_pachiSlot_other_menu", true);
        for (int ui = 1; ui < DefPachiSlot.MAX_SEAT_NUM; ui++)
            _cs_ngui_other_menu.bindFromSeatID(ui, ui - 1);

        for (int ui = 0; _pachiSlot_game != null && ui < _pachiSlot_game.Length && ui < _managers.Length; ui++)
        {
            _managers[ui] = _pachiSlot_game[ui].GetComponentInChildren<cs_pachiSlot_manager>();
            if (_managers[ui] == null)
                continue;
            _managers[ui].bindPachiSlotPrizeManager();
            _managers[ui].uiID = ui;
        }
    }

    protected override void V_Start()
    {
        cs_pachiSlot_control control = cs_main.getInstance.getCsPachiSlot;
        uint[] seats = control.getNetIdFromSeatId;
        for (int seat = 0; seat < seats.Length; seat++)
        {
            int ui = control.getUIIdFromSeatID(seat);
            if (ui >= 0 && _managers[ui] != null)
                _managers[ui].seatID = seat;
            if (seats[seat] != 0 && seats[seat] != cs_player_self_data.getInstance.net_id)
                InGameTableSubject.Instance.SubjectNotify(InGameTableSubject.NotifyKind_JoinTable, new ArrayList { seats[seat], seat });
        }
    }

    protected override void V_Destroy()
    {
        cs_main.getInstance.getCsPachiSlot.selfStandUp();
        _cs_ngui_other_menu.destroy();
        _cs_ngui_top_bar.Destroy();
        cs_main.getInstance.getCsMM.checkClearMessage();
        Holoville.HOTween.HOTween.Kill();
        _instance = null;
    }

    public override void onSvrConnectSuccess()
    {
        cs_net_sender.getInstance.sendLogin();
        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
            cs_main.getInstance.getPM.runScene("loadScene");
    }

    /// <summary>
    /// Spins with the given bet; ignored while the last result is still open.
    /// </summary>
    public void spin(int play_bet, bool by_auto_spin)
    {
        if (!_bet_open)
            return;
        _bet_open = false;
        cs_net_sender_pachiSlot.getInstance.sendSpin(play_bet, by_auto_spin);
    }

    /// <summary>Betting is allowed again (after a result, or the zero-pay message).</summary>
    public void setBetOpen()
    {
        _bet_open = true;
    }

    /// <summary>Clears the shown win once the billing message closes.</summary>
    public void clearUINum()
    {
        _win_num = 0;
        BillingIcon = 0;
    }

    public override void isGoOutsideScene(bool display)
    {
        _cs_ngui_top_bar.SetPosition(0f, display ? 0f : -1000f);
        _cs_ngui_other_menu.changeMode(_full || !display);
    }

    public void onSpinResult(int reward_no, int[] symbols, double win, int big_win_type, int billing_icon)
    {
        BillingIcon = billing_icon;
        _win_num += win;
        if (_managers[0] != null && big_win_type >= 2)
            _managers[0].OnGetBigWin(win, big_win_type, reward_no);
        if (reward_no < DefPachiSlotReward.PACHISLOT_REWARD_NO_BONUS1)
            setBetOpen();
    }

    public void onOtherSpinResult(int ui_id, int reward_no, double win, int big_win_type)
    {
        if (ui_id <= 0 || ui_id >= _managers.Length || _managers[ui_id] == null)
            return;
        if (big_win_type >= 2)
            _managers[ui_id].OnGetBigWin(win, big_win_type, reward_no);
    }

    /// <summary>The bonus round is over: its billing shows and betting opens again after it.</summary>
    public void onBilling(double bonus, double second_bonus, double total, int type)
    {
        _win_num = total;
        if (_managers[0] != null)
            _managers[0].OnBilling(bonus, second_bonus, total, type);
        setBetOpen();
    }
}
