using UnityEngine;
using System.Collections;

/// <summary>
/// Scene script of the blackjack table: the seat menu, the top and side bars and the link
/// between the table menu and cs_blackjack_control.
/// </summary>
public class cs_blackjack_main : cs_proc_base
{
    private static cs_blackjack_main _instance = null;
    public static cs_blackjack_main getInstance
    {
        get
        {
            if (_instance == null && GameConfig.DEBUG)
                Debug.LogError("blackjack main instance == null");
            return _instance;
        }
    }

    private PanelTopBarControl _cs_ngui_top_bar = null;
    private cs_ngui_side_bar _cs_ngui_side_bar = null;
    private cs_ngui_blackjack_menu _cs_ngui_blackjack_menu = null;
    private int[] _scores = new int[BlackjackDef.SeatNum * BlackjackDef.PileNum];

    private void Awake()
    {
        _instance = this;
        cs_main.getInstance.getPM.objProcNow = this;

        _cs_ngui_top_bar = new PanelTopBarControl();
        _cs_ngui_top_bar.Create().Show();

        _cs_ngui_side_bar = new cs_ngui_side_bar(true);
        _cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
        cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);

        _cs_ngui_blackjack_menu = new cs_ngui_blackjack_menu();
        _cs_ngui_blackjack_menu.create("panel_Bj_menu", true);
    }

    protected override void V_Start()
    {
        // The top bar takes the player's money from PlayInfoSubject (1001), as at roulette.
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        PlayInfoSubject.Instance.SubjectNotify(1001, new ArrayList { self_data.net_id, self_data.full_show_info.money });

        cs_blackjack_control bjc = cs_main.getInstance.getCsBjc;
        bjc.bjMainPrepare = true;
        if (bjc.needInitial)
            sendActivePacketToServer(ActTypeBlackjack.BJ_ACT_TYPE_INFO, 0, 0);
        refreshSeats();
    }

    protected override void V_Destroy()
    {
        cs_blackjack_control bjc = cs_main.getInstance.getCsBjc;
        bjc.bjMainPrepare = false;
        bjc.selfStandUp();
        _cs_ngui_blackjack_menu.destroy();
        _cs_ngui_top_bar.Destroy();
        _cs_ngui_side_bar.destroy();
        cs_main.getInstance.getCsMM.checkClearMessage();
        cs_main.getInstance.getActivityMng.DestoryActivityUI();
        _instance = null;
    }

    public override void onSvrConnectSuccess()
    {
        cs_net_sender.getInstance.sendLogin();
        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
            cs_main.getInstance.getPM.runScene("loadScene");
    }

    /// <summary>
    /// Sends a table action (ActTypeBlackjack: 1 sit down, 2 stand up, ...) for a seat. Sitting
    /// down needs at least the table's minimum buy-in.
    /// </summary>
    public void sendActivePacketToServer(int type, int valueA, int valueB)
    {
        if (type == ActTypeBlackjack.BJ_ACT_TYPE_TRY_SITDOWN)
        {
            double need = cs_main.getInstance.getCsBjc.GameInfo.minBuyin;
            if (cs_player_self_data.getInstance.full_show_info.money < need)
            {
                if (GameConfig.DEBUG)
                    Debug.Log("blackjack buy-in not enough : " + need);
                return;
            }
        }
        cs_net_sender_blackjack.getInstance.sendActive(type, valueA, valueB);
    }

    /// <summary>
    /// Shows the seat buttons as taken or free from the control's seat table.
    /// </summary>
    public void refreshSeats()
    {
        uint[] seats = cs_main.getInstance.getCsBjc.getNetIdFromSeatId;
        for (int i = 0; i < seats.Length; i++)
        {
            if (seats[i] != 0)
                _cs_ngui_blackjack_menu.setEnable(i);
            else
                _cs_ngui_blackjack_menu.leaveSeat(i);
        }
    }

    /// <summary>
    /// Keeps the score of a pile after a card was dealt.
    /// </summary>
    public void showScore(int seat, int pile, int score)
    {
        _scores[seat * BlackjackDef.PileNum + pile] = score;
        if (GameConfig.DEBUG)
            Debug.Log(string.Format("blackjack seat {0} pile {1} score {2}", seat, pile, score));
    }

    /// <summary>
    /// The server's emotion for the local player (REQUIRE EMOTION): valueA the emotion, valueB
    /// its parameter; the emotion panel gets it through EmotionSubject.
    /// </summary>
    public void showMyEmotion(int valueA, int valueB)
    {
        EmotionSubject.Instance.SubjectNotify(EmotionSubject.NotifyKind_SelectEmo, new ArrayList { cs_player_self_data.getInstance.SeatID, valueA, valueB });
    }
}
