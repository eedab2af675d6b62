/*
 * Runs the lottery scene as a process object. Awake builds the menu, bars, login, rename, purchase
 * and club panels, loads the music patch and pay table, and registers itself as both the current
 * process and the static instance. V_Start then tags the player's table as the LOTTO game, pushes
 * the player's level and money to PlayInfoSubject listeners, and requests the frequency chart. The
 * Send/Require methods each write one server request with a fixed field order. isGoOutsideScene
 * hides or restores the scene by moving its roots 1000 units down or back. V_Destroy stands the
 * player up, destroys every panel, unloads audio and stops all tweens.
 */
using UnityEngine;
using TcpNet;
using System;
using System.Collections;
using Holoville.HOTween;
using Game.Core.Data;
using Game.Core.Common;

public class cs_lottery_main : cs_proc_base
{
    #region private member
    //玩家所有資料
    public cs_lottery_data _cs_lottery_data;

    //使用到的UI
    private cs_ngui_lottery_menu _cs_ngui_lottery_menu;
    private PanelTopBarControl _cs_ngui_top_bar;
    private cs_ngui_side_bar _cs_ngui_side_bar;
    private cs_ngui_rename _cs_ngui_rename;
    private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;
    private cs_ngui_paytable_lottery _cs_ngui_paytable;
    private cs_ngui_club _cs_ngui_club;

    private cs_ngui_login_type _cs_ngui_login_type;
    private cs_ngui_phone_login _cs_ngui_phone_login;
    private GameObject _main;
    private Vector3 _mainLocalPosition;
    #endregion

    #region property
    public cs_ngui_lottery_menu getNguilotteryMenu
    {
        get { return _cs_ngui_lottery_menu; }
    }
    /// <summary>
    /// 上方menu
    /// </summary>
    public PanelTopBarControl getNguiTopBar
    {
        get { return _cs_ngui_top_bar; }
    }
    /// <summary>
    /// 側邊button UI
    /// </summary>
    public cs_ngui_side_bar getNguiSideBar
    {
        get { return _cs_ngui_side_bar; }
    }
    /// <summary>
    /// rename ui
    /// </summary>
    public cs_ngui_rename getNguiRename
    {
        get { return _cs_ngui_rename; }
    }
    /// <summary>
    /// 購買規則panel 
    /// </summary>
    public cs_ngui_InAppPurchase getNguiInAppPurchase
    {
        get { return _cs_ngui_InAppPurchase; }
    }
    /// <summary>
    /// 解釋規則panel
    /// </summary>
    public cs_ngui_paytable_lottery getNguiPayTable
    {
        get { return _cs_ngui_paytable; }
    }
    /// <summary>
    /// 新增俱樂部
    /// </summary>
    public cs_ngui_club getNguiClub
    {
        get { return _cs_ngui_club; }
    }

    /// <summary>
    /// Set at the end of Awake and cleared in V_Destroy, so getInstance is null outside the scene's
    /// lifetime.
    /// </summary>
    private static cs_lottery_main _instance = null;
    /// <summary>
    /// 屬性
    /// </summary>
    public static cs_lottery_main getInstance
    {
        get
        {
            if (_instance == null && GameConfig.DEBUG)
                Debug.LogError("lottery main instance == null");
            return _instance;
        }
    }
    #endregion

    #region Unity functions calling order
    /// <summary>
    /// 1. 每次載入遊戲會呼叫Awake1次
    /// </summary>
    void Awake()
    {
        // HOTween is initialized before any panel that might start a tween is created.
        HOTween.Init(true, true, true);

        // The scene root is found by name. The code that follows uses _main without a null check.
        _main = GameObject.Find("lottery_main_game");
        if (cs_main.getInstance != null)
        {
            _cs_lottery_data = cs_main.getInstance.getCsLo;
        }
        MainGameScaleForceToOldSetting(GameObject.Find("lottery_main_game"));
        // Captured after the scale adjustment. isGoOutsideScene restores this exact position.
        _mainLocalPosition = _main.transform.localPosition;

        _cs_ngui_lottery_menu = new cs_ngui_lottery_menu();
        _cs_ngui_lottery_menu.create(DefNguiNameID.LOTTERY_MENU, true);

        GameObject obj_main = _main.transform.Find("main_object").gameObject;

        _cs_ngui_top_bar = new PanelTopBarControl();
        _cs_ngui_top_bar.Create().Show(null);

        _cs_ngui_side_bar = new cs_ngui_side_bar(true);
        _cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
        // Hands the new side bar to the shared side bar manager so it manages this scene's
        // instance.
        cs_main.getInstance.getSideBarMng.setSideBarContent(_cs_ngui_side_bar);

        _cs_ngui_login_type = new cs_ngui_login_type(true);
        _cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);

        _cs_ngui_phone_login = new cs_ngui_phone_login(true);
        _cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
        // Phone-login results are forwarded to cs_main.HandleBind.
        _cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;

        _cs_ngui_rename = new cs_ngui_rename();
        _cs_ngui_rename.create(DefNguiNameID.RENAME, false);

        _cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
        _cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);

        _cs_ngui_club = new cs_ngui_club();
        _cs_ngui_club.create(DefNguiNameID.CLUB, true);

        // Runs after the panels exist. It loads music and builds the pay table panel.
        loadPatchData();

        if (cs_main.getInstance != null)
        {
            // Makes this object the process manager's current process.
            cs_main.getInstance.getPM.objProcNow = this;
        }

        _instance = gameObject.GetComponent<cs_lottery_main>();
    }

    /// <summary>
    /// 2. 後面還有Start和Update
    /// </summary>
    protected override void V_Start()
    {
        // Day rewards are disabled, and the table is tagged with the LOTTO game id before the
        // notifications go out.
        cs_player_self_data.getInstance.canGetDayReward = false;
        cs_player_self_data.getInstance.table_Info.game_id = (int)GameKindEnum.LOTTO;

        cs_main main = cs_main.getInstance;
        if (cs_main.getInstance == null)
            Debug.LogError("cs_main is null");
        cs_player_self_data self_data = cs_player_self_data.getInstance;

        // The level notification payload is net id, main level and 0. The money payload below is
        // net id and money.
        ArrayList cb_arry = new ArrayList() { self_data.net_id, self_data.full_show_info.main_level, 0 };
        PlayInfoSubject.Instance.SubjectNotify((int)PLAYER_INFO.LEVEL, cb_arry);

        cb_arry = new ArrayList();
        cb_arry.Add(self_data.net_id);
        cb_arry.Add(self_data.full_show_info.money);
        PlayInfoSubject.Instance.SubjectNotify((int)PLAYER_INFO.MONEY, cb_arry);
        // getInstance is already set by Awake, so this frequency-chart request goes out on scene
        // start using the lottery data's timestamp.
        getInstance.RequireFrequencyChart(cs_main.getInstance.getCsLo._lTimeStamp);
    }

    /// <summary>
    /// 3. UI在Awake()時打開，要等到Start()載入後Enable才會是True(開啟)
    /// </summary>
    void OnEnable()
    {
        int seat_id = cs_player_self_data.getInstance.SeatID;
    }

    protected override void V_Destroy()
    {
        // The player is stood up before the UI is torn down.
        cs_main.getInstance.getCsRc.selfStandUp();
        _cs_ngui_lottery_menu.destroy();
        _cs_ngui_top_bar.Destroy();
        _cs_ngui_side_bar.destroy();
        _cs_ngui_rename.destroy();
        _cs_ngui_InAppPurchase.destroy();
        _cs_ngui_club.destroy();
        _cs_ngui_login_type.destroy();
        _cs_ngui_phone_login.destroy();
        cs_main.getInstance.getCsMM.checkClearMessage();

        cs_main.getInstance.getCsAudioM.unloadPatchData();

        HOTween.Pause();
        HOTween.Kill();

        cs_main.getInstance.getActivityMng.DestoryActivityUI();
        _instance = null;
        if (GameConfig.DEBUG)
        {
            Debug.Log("in game was destroyed");
        }
    }

    void Update()
    {
        // The club panel ticks every frame. The lottery menu and activity manager tick in
        // FixedUpdate instead.
        if (_cs_ngui_club != null)
            _cs_ngui_club.Update();
    }

    void FixedUpdate()
    {
        if (_cs_ngui_lottery_menu != null)
        {
            _cs_ngui_lottery_menu.FixedUpdate();
        }

        cs_main.getInstance.getActivityMng.FixedUpdate();
    }
    #endregion

    //讀取下載patch以及遊戲音樂
    private void loadPatchData()
    {
        // The asset manager may be missing. The music patch is then skipped, but the pay table is
        // still created.
        cs_g_assetbundle_manager game_assetbundle_manager = null;
        if (cs_main.getInstance != null)
        {
            game_assetbundle_manager = cs_main.getInstance.getCsAM;
        }

        if (game_assetbundle_manager != null)
        {
            GameObject bundleObj = game_assetbundle_manager.GameBundle.GetGameObject(LotteryRequest.Key.patch_music.ToString());
            cs_main.getInstance.getCsAudioM.loadPatchData(bundleObj);
        }

        //init pay table panel
        _cs_ngui_paytable = new cs_ngui_paytable_lottery("paytable/panel_paytable_lottery");
        _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
        //創建遊戲規則內容
        _cs_ngui_paytable.creatContent();

        if (game_assetbundle_manager != null)
        {
            game_assetbundle_manager.clearBuffer();
        }
    }

    public void showPaytable()
    {
        _cs_ngui_paytable.Show();
    }
    //50, 送出號碼
    public void SendNumber(long timeStamp, int count, int[] number)
    {
        Debug.Log("SendNumber");
        // Message 50 layout: a dword timestamp, a byte count, then count single-byte numbers.
        // Example: count 3 with {5, 12, 30} writes a dword, a byte 3, then bytes 5, 12, 30.
        FlashRequestWithStr req = new FlashRequestWithStr(50);
        // The long timestamp is cast to uint, which keeps only its low 32 bits.
        req.writeDword((uint)timeStamp);
        req.writeByte(count);
        // number must hold at least count entries.
        for (int index = 0; index < count; index++)
        {
            req.writeByte(number[index]);
        }
        cs_net_agent.getInstance.send(req);
    }
    //57, 送出randomOdds
    public void SendManyNumber(long timeStamp, int count)
    {
        Debug.Log("SendManyNumber");
        FlashRequestWithStr req = new FlashRequestWithStr(57);
        req.writeDword((uint)timeStamp);
        // Unlike SendNumber, the count goes out as an int, not a byte.
        req.writeInt(count);
        cs_net_agent.getInstance.send(req);
    }
    //52, 要求最近的遊戲結果
    public void RequireHistory(int page, int items)
    {
        Debug.Log("RequireHistory");
        FlashRequestWithStr req = new FlashRequestWithStr(52);
        req.writeInt(page);
        // page is written as an int and items as a byte.
        req.writeByte(items);
        cs_net_agent.getInstance.send(req);
    }
    //51, 要求該年月的遊戲結果
    public void RequireResults(int year, int month, int page, int items)
    {
        Debug.Log("RequireResults");
        FlashRequestWithStr req = new FlashRequestWithStr(51);
        // year is an int; month, page and items are each a byte.
        req.writeInt(year);
        req.writeByte(month);
        req.writeByte(page);
        req.writeByte(items);
        cs_net_agent.getInstance.send(req);
    }
    //54, 要求頻率表
    public void RequireFrequencyChart(long timeStamp)
    {
        FlashRequestWithStr req = new FlashRequestWithStr(54);
        req.writeDword((uint)timeStamp);
        cs_net_agent.getInstance.send(req);
    }
    /// <summary>
    /// 在每期遊戲結果完成之後
    /// </summary>
    public void ShowLottery()
    {
        // Reactivates the scene root, reinitializes the pay table and shows the menu. It then
        // starts background track 3 and calls closeBGMusicVol(false).
        _main.SetActive(true);
        _cs_ngui_paytable.Init();
        _cs_ngui_lottery_menu.visible = true;
        cs_main.getInstance.getCsAudioM.playBGMusic(3);
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
    }
    //SvrConnectSuccess
    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("從遊戲聽切換server : LOGIN OK");
        }
        // Login is resent on every successful connect. The scene changes only when the next scene
        // is the lobby.
        cs_net_sender.getInstance.sendLogin();

        //如果程式下一個是lobby，就讓他跳換場景
        if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
        {
            cs_main.getInstance.getPM.runScene("loadScene");
        }
    }
    //SvrConnectClose
    public override void onSvrConnectClose(bool is_client_drive)
    {
    }

    public override void initDisplayInfo(int seat_id)
    {
    }

    public override void isGoOutsideScene(bool display)
    {
        // true restores the saved positions; false moves both bars and _main 1000 units down
        // instead of disabling them.
        if (display)
        {
            _cs_ngui_top_bar.SetPosition(0f, 0f);
            _cs_ngui_lottery_menu.setPosition(0f, 0f);
            _main.transform.localPosition = _mainLocalPosition;
        }
        else
        {
            // Hiding moves the panels 1000 units down instead of disabling them; showing again
            // restores the bars and _main.
            _cs_ngui_top_bar.SetPosition(0f, -1000f);
            _cs_ngui_lottery_menu.setPosition(0f, -1000f);
            _main.transform.localPosition = new Vector3(-162f, -1000f, 0f);
        }
    }
}
