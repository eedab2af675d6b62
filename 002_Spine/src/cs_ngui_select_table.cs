/*
 * Drives the lobby's table-selection window: it binds the sub-menu buttons and game tiles of the
 * "lobby/panel_select_table" prefab, routes clicks on them to scene loads, downloads, server
 * actions and observer messages, and updates badges, progress bars and views when observer
 * notifications arrive. The constructor attaches eight observers. V_Create binds and initialises
 * every widget, and the click handler and V_OnNguiBridge rely on those bindings. The static
 * cs_ngui_top_bar.last_house and the private backlasthouse flag are shared by the view handlers
 * and BackLastHouse, which reopens the last house view only when no IsGoTo* method has already
 * redirected. The nested collect_bonus_info wraps the collect-bonus button and its enabled, label,
 * glow and coin-particle states.
 */
using LitJson;
using System;
using System.Collections;
using UnityEngine;

public sealed class cs_ngui_select_table : cs_ngui_select_table_base
{
    #region variable

    /// <summary>
    /// Sub-menu buttons bound in V_Create. The click handler matches the clicked object against
    /// each of them with Equals, so all must be bound before the first click arrives.
    /// </summary>
    private GameObject _btn_info;
    private GameObject _btn_friend;
    private GameObject _btn_give_gift;
    private GameObject _btn_inAppPurchase;
    private GameObject _btn_tournament;
    /// <summary>
    /// Bonus badge under the tournament button. It starts hidden and V_Create shows it only when
    /// the tournament lobby is configured, a tournament is open and the bonus rates call for it.
    /// </summary>
    private GameObject _obj_tournamentBonus;

    private GameObject _btn_vip;
    private GameObject _btn_chatRoom;
    private GameObject _btn_club;
    /// <summary>
    /// Count badges on the club, gift and friend buttons. Each starts hidden and is shown with a
    /// number only while its count differs from zero.
    /// </summary>
    private GameObject _obj_club_notify;
    private GameObject _obj_gift_notify;
    private GameObject _obj_friend_request_notify;
    /// <summary>
    /// Rank hint container on the info button. CheckShowRankHint decides whether it shows a word, a
    /// number or nothing, and clicking the info button hides it again.
    /// </summary>
    private GameObject _obj_rank_info;
    /// <summary>
    /// Title sprite shown in the slot-house and VIP views and hidden in the main lobby view. Its x
    /// position depends on which view is opened.
    /// </summary>
    private GameObject _obj_choose_text;

    /// <summary>
    /// Collect-bonus button wrapper. It is disabled at creation and enabled only by the
    /// collectBonusCanTake notification.
    /// </summary>
    private collect_bonus_info _collect_bonus_info;

    /// <summary>
    /// Six shadow slots, filled in V_Create only when the lobby theme file is the year theme.
    /// Otherwise every slot keeps its default null.
    /// </summary>
    private GameObject[] _icon_shadows = new GameObject[6];

    UILabel _label_tournamentBonusRate;

    private int _activity_account;  //機台個數 活動機台

    public int checkInt;

    /// <summary>
    /// Cleared by the IsGoTo* methods whenever they already redirected the lobby, so that
    /// BackLastHouse does not open a second view on top. IsGoToSelectTable2 sets it back to true
    /// first, so each pass starts from "go back".
    /// </summary>
    private bool backlasthouse = true;

    #endregion variable

    #region public functions
    /// <summary>
    /// Sets the base-class paging values before the window is created: the page size comes from
    /// DefBetID.PLAYAREA_NUM_OF_PAGES, and both the item count and the maximum count equal the
    /// number of lobby machine entries read from the XML data, with the first table selected.
    /// </summary>
    public cs_ngui_select_table()
    {

        _prefabName = "lobby/panel_select_table";

        _pixelPerfect = false;

        _numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES;
        _xmlCount = cs_xml_data.getInstance.XmlLobbyMachineList.Count;

        _maxCount = _xmlCount;
        _curTable = 0;

        // Subscribes to eight observers. Only the subject kinds handled in V_OnNguiBridge (lobby
        // table, collect bonus, gift, rank, chat and club) change this window.
        attachObesrvCb(CollectBonusObs.Instance);
        attachObesrvCb(LobbyTableObs.Instance);
        attachObesrvCb(GiftObs.Instance);
        attachObesrvCb(RankObs.Instance);
        attachObesrvCb(ChatObs.Instance);
        attachObesrvCb(ClubObs.Instance);
        attachObesrvCb(CommonObs.Instance);
        attachObesrvCb(MonopolyObs.Instance);
    }

    #endregion public functions

    #region private functions
    /// <summary>
    /// Binds every widget in the prefab and sets its starting state. Buttons and badges are bound
    /// before CheckShowRankHint, initOnePage and initLobbyTable run, because those steps and later
    /// events touch the bound objects.
    /// </summary>
    protected override void V_Create()
    {
        _btn_info = bindGameObject("sub_menu/button_info");
        _btn_friend = bindGameObject("sub_menu/button_friend");
        _btn_give_gift = bindGameObject("sub_menu/button_giveGift");
        _btn_inAppPurchase = bindGameObject("sub_menu/button_inAppPurchase");
        _btn_tournament = bindGameObject("sub_menu/button_tournament");
        _obj_tournamentBonus = bindGameObject("sub_menu/button_tournament/Bonus");
        _label_tournamentBonusRate = bindLabel("sub_menu/button_tournament/Bonus/Label_rate");

        _btn_vip = bindGameObject("sub_menu/button_vip");
        _btn_chatRoom = bindGameObject("sub_menu/button_chat");
        _btn_club = bindGameObject("sub_menu/button_club");

        _obj_choose_text = bindGameObject("title(sprite)");
        // The title sprite and the VIP button start hidden. The slot-house and VIP handlers in
        // V_OnNguiBridge turn them on when those views open.
        _obj_choose_text.SetActive(false);
        _btn_vip.SetActive(false);

        // The tournament button and its badge start hidden and are shown only under
        // GameConfig.TOURNAMENT_LOBBY, which also hides the in-app purchase button so that the
        // tournament button takes its place.
        _btn_tournament.SetActive(false);
        _obj_tournamentBonus.SetActive(false);
        if (GameConfig.TOURNAMENT_LOBBY)
        {
            _btn_tournament.SetActive(true);
            _btn_inAppPurchase.SetActive(false);

            // With no open tournament the button stays visible but disabled, and its shine child
            // is turned off.
            if (cs_xml_data.getInstance.isTournamentOpen() == false)
            {
                _btn_tournament.GetComponent<UIButton>().isEnabled = false;
                _btn_tournament.transform.Find("BackgroundShine").gameObject.SetActive(false);
            }
            else
            {
                // Reads the bonus rate for tournament slots 1 to 3. When all three agree and
                // exceed 1, the badge shows that rate: 1.5, 1.5 and 1.5 give "$x1.5". When they
                // agree at 1 or below, the badge stays hidden. When any of them differ, the badge
                // shows the generic "$xN".
                float rate_1 = cs_xml_data.getInstance.getTournamentBonusRate(1);
                float rate_2 = cs_xml_data.getInstance.getTournamentBonusRate(2);
                float rate_3 = cs_xml_data.getInstance.getTournamentBonusRate(3);

                if(rate_1 == rate_2 && rate_2 == rate_3)
                {
                    if (rate_1 > 1.0f)
                    {
                        _obj_tournamentBonus.SetActive(true);
                        _label_tournamentBonusRate.text = "$x" + rate_1.ToString();
                    }
                }
                else
                {
                    _obj_tournamentBonus.SetActive(true);
                    _label_tournamentBonusRate.text = "$xN";
                }
                // Only the type of tournament 1 picks the button art. A SLOT type and a PERSONAL
                // type each get their own background and shine sprites, and any other type keeps
                // the prefab's sprites.
                int tournamentType = cs_xml_data.getInstance.getTournamentType(1);
                if(tournamentType == (int)TournamentType.SLOT)
                {
                    _btn_tournament.transform.Find("BackgroundShine").GetComponent<UISprite>().spriteName = @"slotTournament_icon2";
                    _btn_tournament.transform.Find("Background").GetComponent<UISprite>().spriteName = @"btn_tournament";
                }
                else if (tournamentType == (int)TournamentType.PERSONAL)
                {
                    _btn_tournament.transform.Find("BackgroundShine").GetComponent<UISprite>().spriteName = @"mainpage_icon_tournament_group_glow";
                    _btn_tournament.transform.Find("Background").GetComponent<UISprite>().spriteName = @"mainpage_icon_tournament_group_noglow";
                }
            }
        }

        // The club button keeps the prefab's enabled state unless the club system is open. Later
        // clubSwitchOpen notifications can change it either way.
        if(cs_main.getInstance.getCC.isSystemOpen)
        {
            SetClubOpen(true);
        }

        // The chat button is enabled only while chat is not stopped. This uses the default isFirst
        // of true, so the chat status may also be moved to RoomFirst.
        setChatOpen(!cs_main.getInstance.getChatMgr.IsStopChat);
        if (cs_xml_data.getInstance.getThemesData("_lobby_theme").getFileName.Equals("_lobby_year_theme"))
        {
            //icon陰影
            for (int i = 0; i < _icon_shadows.Length; i++)
            {
                // GameObject.Find searches the whole scene by name, giving icon_shadow_0 to
                // icon_shadow_5. A slot stays null when no object of that name exists.
                _icon_shadows[i] = GameObject.Find("icon_shadow_" + i.ToString());
            }
        }

        _obj_club_notify = bindGameObject("sub_menu/button_club/obj_notify");
        _obj_club_notify.SetActive(false);
        _obj_gift_notify = bindGameObject("sub_menu/button_giveGift/obj_notify");
        _obj_gift_notify.SetActive(false);
        _obj_friend_request_notify = bindGameObject("sub_menu/button_friend/obj_notify");
        _obj_friend_request_notify.SetActive(false);
        _obj_rank_info = bindGameObject("sub_menu/button_info/obj_rank_info");
        _obj_rank_info.SetActive(false);

        // The collect-bonus wrapper must be initialised before its button is disabled here. It
        // then stays disabled until the collect-bonus notifications change its state.
        _collect_bonus_info = new collect_bonus_info();
        _collect_bonus_info.init(bindGameObject("sub_menu/button_collectBonus"));
        _collect_bonus_info.getBtn.GetComponent<UIButton>().isEnabled = false;
        // Runs after _obj_rank_info is bound and hidden, because the check may show it again.
        CheckShowRankHint();

        // The page setup runs before the lobby table is filled with the XML machine list.
        initOnePage();
        initLobbyTable(cs_xml_data.getInstance.XmlLobbyMachineList);

        GetAdShowComponent();

        setOrder(DefNguiOrder.BASE);
    }

    /// <summary>
    /// Handles NGUI events from this window. Every onClick returns true. onPress and onDrag return
    /// true only for advert items and otherwise fall through to false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        switch (e.evnetType)
        {
            case NguiEventType.onClick:
                // Ad pager dots: each non-null scroll point whose object was clicked reports its
                // index to the ad show. Null entries are skipped.
                if (_pnAdShow.GetAdNum != 0)
                {
                    for (int i = 0; i < _pnAdShow.GetScrollItemPointArray.Length; i++)
                    {
                        if (_pnAdShow.GetScrollItemPointArray[i] == null)
                            continue;


                        if (e.fromGameObj.Equals(_pnAdShow.GetScrollItemPointArray[i].GetPoint))
                        {
                            _pnAdShow.OnPointClick(i);
                        }
                    }
                }

                // Advert items carry their numeric id after the fifteen-character prefix. For
                // "AD_NAME_PREFIX_12" the name length is 17, nameLength is 2 and Substring(15, 2)
                // gives "12", so OnAdClick(12) runs. A suffix that does not parse only logs.
                if (e.fromGameObj.name.IndexOf("AD_NAME_PREFIX_") != -1)
                {
                    string str = e.fromGameObj.name;
                    int nameLength = e.fromGameObj.name.Length - "AD_NAME_PREFIX_".Length;
                    string adID_str = str.Substring(e.fromGameObj.name.Length - nameLength, nameLength);
                    int adID;
                    if (Int32.TryParse(adID_str, out adID))
                        _pnAdShow.OnAdClick(adID);
                    else
                    {
                        Debug.Log("Select Table Slot last word isn't a ID");
                    }
                }

                // The named sub-menu buttons are tested in turn. Only the first match runs, and
                // the lobby tile search in the final else runs only when no named button matched.
                if (e.fromGameObj.Equals(_btn_info))
                {
                    ArrayList argvList = new ArrayList();
                    argvList.Add(cs_player_self_data.getInstance.full_show_info.accID);
                    CommonSubject.Instance.SubjectNotify(CommonSubject.Msg.showPlayerInfo, argvList);
                    // Opening the player info also hides the rank hint until CheckShowRankHint
                    // shows it again.
                    setHintShow(false);
                }
                else if (e.fromGameObj.Equals(_btn_friend))
                {
                    cs_lobby_main.getInstance.showSNSBar();
                }
                else if (e.fromGameObj.Equals(_btn_give_gift))
                {
                    GiftSubject.Instance.SubjectNotify(GiftSubject.Msg.showGiftPalyer, null);
                }
                else if (e.fromGameObj.Equals(_btn_tournament))
                {
                    // Reports the tournament visit to the server before the menu opens.
                    // IsGoTournamentLobby follows the same order.
                    cs_net_sender.getInstance.sendClientAction((uint)cs_recv_client_action.TournamentVisitFromPersonalTour, 0, 0);

                    cs_lobby_main.getInstance.ShowTournamentMenu();
                }
                else if (e.fromGameObj.Equals(_btn_inAppPurchase))
                {
                    cs_main.getInstance.getCsIAP.requestPayment();
                }
                else if (e.fromGameObj.Equals(_btn_vip))
                {
                    CommonSubject.Instance.SubjectNotify(CommonSubject.Msg.showVIP, null);
                }
                else if (e.fromGameObj.Equals(_btn_chatRoom))
                {
                    // A chat status of None is moved to RoomFirst before the chat opens. Any other
                    // status is left as it is.
                    if (cs_main.getInstance.getChatMgr.Status == cs_chat_manager.ChatStatus.None)
                        cs_main.getInstance.getChatMgr.Status = cs_chat_manager.ChatStatus.RoomFirst;
                    cs_lobby_main.getInstance.showChat();
                }
                else if (e.fromGameObj.Equals(_btn_club))
                {
                    // Players below main level 15 only get a message and the club page is not
                    // opened. Level 15 and above pass.
                    if (cs_player_self_data.getInstance.full_show_info.main_level < 15)
                    {
                        ArrayList argvList = new ArrayList();
                        argvList.Add(1);
                        argvList.Add(7321);   //等級不足無法使用
                        argvList.Add(false);
                        cs_main.getInstance.getCsMM.addMessage(DefMessage.SHOW_BY_ID, argvList, MsgUniqueType.NORMAL);
                        return true;
                    }
                    ClubSubject.Instance.SubjectNotify(ClubSubject.Msg.showClubPageViaTableBtn, null);
                }
                else if (e.fromGameObj.Equals(_collect_bonus_info.getBtn))
                {
                    // The collect request is sent only while the network is connected. Otherwise
                    // the click does nothing.
                    if (cs_net_sender.getInstance.isNetConnected())
                        cs_net_sender.getInstance.sendClientAction((uint)cs_recv_client_action.ClubCollectBonus, 0, 0);
                }
                else
                {
                    // Looks up which lobby tile was clicked through the sort-id order. Null tile
                    // slots are skipped, and the tile's XML data decides what the click does.
                    for (int i = 0; i < base.btn_lobby.Count; i++)
                    {
                        if (_btn_lobby[_all_sort_id[i]] == null)
                            continue;
                        if (e.fromGameObj.Equals(_btn_lobby[_all_sort_id[i]].getBtn))
                        {
                            // The sort id is first mapped to the XML id, and that id then selects
                            // the lobby data whose type and theme are compared below.
                            int id = cs_xml_data.getInstance.SortIDgetID(_all_sort_id[i]);
                            cs_lobby_data_xml data = null;
                            data = cs_xml_data.getInstance.getLobbyData(id);
                            string type = data.getType;
                            string theme = data.getTheme;

                            // A "gamehouse" tile opens a house view through a lobby-table message.
                            // The adverts are hidden first, and only the "slots" house shows them
                            // again.
                            if (type == "gamehouse")
                            {
                                _pnAdShow.Hide();

                                if (theme == "slots")
                                {
                                    LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.showSlotsSelfLight, null);
                                    _pnAdShow.Show();
                                }
                                else if (theme == "circleslots")
                                    LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.showSlotsCircleSelfLight, null);
                                else if (theme == "viproom")
                                    LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.vipLobbyShow, null);
                            }
                            else
                            {
                                if (theme == "slot")
                                {
                                    // A locked slot tile only shows a message and logs an error
                                    // with its bet id. A downloaded one hides the adverts and
                                    // joins the game area when GMethod.checkMoneyEnoughJoinGame
                                    // passes. Otherwise a download starts unless the download
                                    // collider has zero size. Each case returns true.
                                    if (_btn_lobby[_all_sort_id[i]].isLock)
                                    {
                                        ArrayList argvList = new ArrayList();
                                        argvList.Add(0);
                                        argvList.Add(2021);   //請去餐廳拿取鑰匙
                                        argvList.Add(false);
                                        cs_main.getInstance.getCsMM.addMessage(DefMessage.SHOW_BY_ID, argvList, MsgUniqueType.NORMAL);
                                        Debug.LogError("鎖了應該就不能點選 " + cs_xml_data.getInstance.getBetID(data.getSlot_id));
                                    }
                                    else if (_btn_lobby[_all_sort_id[i]].isDownload)
                                    {
                                        _pnAdShow.Hide();

                                        if (GMethod.checkMoneyEnoughJoinGame())
                                        {
                                            GMethod.tryJoinGameArea(cs_xml_data.getInstance.getBetID(data.getSlot_id));
                                        }
                                    }
                                    else if (_btn_lobby[_all_sort_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                    {
                                        downloadBundle2(i);
                                    }
                                    return true;
                                }
                                else if (btn_game.ContainsKey(DefBundleID.BINGO) && e.fromGameObj.Equals(_btn_game[DefBundleID.BINGO].getBtn))
                                {
                                    if (_btn_game[DefBundleID.BINGO].isDownload)
                                    {
                                        _pnAdShow.Hide();

                                        ChangeSelevtTable2(DefBundleID.BINGO);
                                    }
                                    else if (_btn_game[DefBundleID.BINGO].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                    {//下載按鈕
                                        _btn_game[DefBundleID.BINGO].setDownloadState(true);
                                        cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.BINGO);
                                    }
                                    return true;
                                }//排球id = 20000
                                else if (btn_game.ContainsKey(DefBundleID.VOLLEYBALL) && e.fromGameObj.Equals(_btn_game[DefBundleID.VOLLEYBALL].getBtn))
                                {
                                    if (_btn_game[DefBundleID.VOLLEYBALL].isDownload)
                                    {
                                        _pnAdShow.Hide();

                                        ChangeSelevtTable2(DefBundleID.VOLLEYBALL);
                                    }
                                    else if (_btn_game[DefBundleID.VOLLEYBALL].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                    {//下載按鈕
                                        _btn_game[DefBundleID.VOLLEYBALL].setDownloadState(true);
                                        cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.VOLLEYBALL);
                                    }
                                    return true;
                                }
                                else if (btn_game.ContainsKey(DefBundleID.LOTTERY) && e.fromGameObj.Equals(_btn_game[DefBundleID.LOTTERY].getBtn))
                                {
                                    if (_btn_game[DefBundleID.LOTTERY].isDownload)
                                    {
                                        _pnAdShow.Hide();

                                        // Lottery opens by naming the next scene and then running
                                        // its loading scene. The scratch, horse racing and MJ
                                        // Bingo branches use the same two-step order.
                                        cs_main.getInstance.getPM.next_scene = "_InGameLottery";
                                        cs_main.getInstance.getPM.runScene("loadLotteryWithAssetbundle");
                                    }
                                    else if (_btn_game[DefBundleID.LOTTERY].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                    {//下載按鈕
                                        _btn_game[DefBundleID.LOTTERY].setDownloadState(true);
                                        cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.LOTTERY);
                                    }
                                    return true;
                                }
                                else if (btn_game.ContainsKey(DefBundleID.KOF) && e.fromGameObj.Equals(_btn_game[DefBundleID.KOF].getBtn))
                                {
                                    if (_btn_game[DefBundleID.KOF].isDownload)
                                    {
                                        _pnAdShow.Hide();
                                        if (GMethod.checkMoneyEnoughJoinGame())
                                            cs_main.getInstance.tryJoinGameArea(9, 1, 0);
                                    }
                                    else if (_btn_game[DefBundleID.KOF].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                    {//下載按鈕
                                        _btn_game[DefBundleID.KOF].setDownloadState(true);
                                        cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.KOF);
                                    }
                                    return true;
                                }
                                else if (btn_game.ContainsKey(DefBundleID.LOBBY_BINGO) && e.fromGameObj.Equals(_btn_game[DefBundleID.LOBBY_BINGO].getBtn))
                                {
                                    if (_btn_game[DefBundleID.LOBBY_BINGO].isDownload)
                                    {
                                        _pnAdShow.Hide();

                                        ShowBingoLobby(DefBundleID.LOBBY_BINGO);
                                    }
                                    else if (_btn_game[DefBundleID.LOBBY_BINGO].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                    {//下載按鈕
                                        _btn_game[DefBundleID.LOBBY_BINGO].setDownloadState(true);
                                        cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.LOBBY_BINGO);
                                    }
                                    return true;
                                }
                                else if (btn_game.ContainsKey(DefBundleID.LOBBY_SCRATCH) && e.fromGameObj.Equals(_btn_game[DefBundleID.LOBBY_SCRATCH].getBtn))
                                {
                                    // Scratch has no download check. It asks the server for the
                                    // scratch info, sets the table game id and loads the scene
                                    // directly.
                                    cs_net_sender.getInstance.sendAskGetScratchAllInfo();
                                    cs_player_self_data.getInstance.table_Info.game_id = 15;
                                    cs_main.getInstance.getPM.next_scene = "_InGameScratch";
                                    cs_main.getInstance.getPM.runScene("loadScene");
                                    return true;
                                }
                                else if (btn_game.ContainsKey(DefBundleID.HORSE_RACING) && e.fromGameObj.Equals(_btn_game[DefBundleID.HORSE_RACING].getBtn))
                                {
                                    if (_btn_game[DefBundleID.HORSE_RACING].isDownload)
                                    {
                                        _pnAdShow.Hide();
                                        if (GMethod.checkMoneyEnoughJoinGame())
                                        {
                                            cs_player_self_data.getInstance.table_Info.game_id = 16;
                                            cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
                                            cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
                                        }
                                    }
                                    else if (_btn_game[DefBundleID.HORSE_RACING].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                    {//下載按鈕
                                        _btn_game[DefBundleID.HORSE_RACING].setDownloadState(true);
                                        cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.HORSE_RACING);
                                    }
                                    return true;
                                }
                                else if (btn_game.ContainsKey(DefBundleID.MONOPOLY) && e.fromGameObj.Equals(_btn_game[DefBundleID.MONOPOLY].getBtn))
                                {
                                    if (_btn_game[DefBundleID.MONOPOLY].isDownload)
                                    {
                                        _pnAdShow.Hide();

                                        // Monopoly shows the load page and sends the settings
                                        // request. This branch neither sets a scene nor switches
                                        // one.
                                        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
                                        cs_net_sender.getInstance.SendMonopolySettings(); ;
                                    }
                                    else if (_btn_game[DefBundleID.MONOPOLY].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                    {
                                        _btn_game[DefBundleID.MONOPOLY].setDownloadState(true);
                                        cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.MONOPOLY);
                                    }
                                    return true;
                                }
                                else if (btn_game.ContainsKey(DefBundleID.MJBINGO) && e.fromGameObj.Equals(_btn_game[DefBundleID.MJBINGO].getBtn))
                                {
                                    if (_btn_game[DefBundleID.MJBINGO].isDownload)
                                    {
                                        _pnAdShow.Hide();

                                        if (GMethod.checkMoneyEnoughJoinGame())
                                        {
                                            cs_player_self_data.getInstance.table_Info.game_id = 20;
                                            cs_main.getInstance.getPM.next_scene = "_InGameMJBingo";
                                            cs_main.getInstance.getPM.runScene("loadMJBingoWithAssetbundle");
                                        }
                                    }
                                    else if (_btn_game[DefBundleID.MJBINGO].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                    {
                                        _btn_game[DefBundleID.MJBINGO].setDownloadState(true);
                                        cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.MJBINGO);
                                    }
                                    return true;
                                }
                            }
                        }
                    }


                    // Download-button clicks come here when no tile button matched. The shared
                    // game download buttons are tested on each pass, and the first match queues
                    // its download and returns. A tile's own download button calls downloadBundle2
                    // with the loop index.
                    for (int i = 0; i < _all_sort_id.Count; i++)
                    {
                        if (_btn_lobby[_all_sort_id[i]] == null)
                            continue;

                        if (btn_game.ContainsKey(DefBundleID.BINGO) && e.fromGameObj.Equals(_btn_game[DefBundleID.BINGO].getBtnDownload))
                        {//下載按鈕
                            _btn_game[DefBundleID.BINGO].setDownloadState(true);
                            cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.BINGO);
                            return true;
                        }
                        else if (btn_game.ContainsKey(DefBundleID.VOLLEYBALL) && e.fromGameObj.Equals(_btn_game[DefBundleID.VOLLEYBALL].getBtnDownload))
                        {//下載按鈕
                            _btn_game[DefBundleID.VOLLEYBALL].setDownloadState(true);
                            cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.VOLLEYBALL);
                            return true;
                        }
                        else if (btn_game.ContainsKey(DefBundleID.LOTTERY) && e.fromGameObj.Equals(_btn_game[DefBundleID.LOTTERY].getBtnDownload))
                        {//下載按鈕
                            _btn_game[DefBundleID.LOTTERY].setDownloadState(true);
                            cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.LOTTERY);
                            return true;
                        }
                        else if (btn_game.ContainsKey(DefBundleID.KOF) && e.fromGameObj.Equals(_btn_game[DefBundleID.KOF].getBtnDownload))
                        {//下載按鈕
                            _btn_game[DefBundleID.KOF].setDownloadState(true);
                            cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.KOF);
                            return true;
                        }
                        else if (btn_game.ContainsKey(DefBundleID.LOBBY_BINGO) && e.fromGameObj.Equals(_btn_game[DefBundleID.LOBBY_BINGO].getBtnDownload))
                        {//下載按鈕
                            _btn_game[DefBundleID.LOBBY_BINGO].setDownloadState(true);
                            cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.LOBBY_BINGO);
                            return true;
                        }
                        else if (btn_game.ContainsKey(DefBundleID.HORSE_RACING) && e.fromGameObj.Equals(_btn_game[DefBundleID.HORSE_RACING].getBtnDownload))
                        {//下載按鈕
                            _btn_game[DefBundleID.HORSE_RACING].setDownloadState(true);
                            cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.HORSE_RACING);
                            return true;
                        }
                        else if (btn_game.ContainsKey(DefBundleID.MONOPOLY) && e.fromGameObj.Equals(_btn_game[DefBundleID.MONOPOLY].getBtnDownload))
                        {//下載按鈕
                            _btn_game[DefBundleID.MONOPOLY].setDownloadState(true);
                            cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.MONOPOLY);
                            return true;
                        }
                        else if (btn_game.ContainsKey(DefBundleID.MJBINGO) && e.fromGameObj.Equals(_btn_game[DefBundleID.MJBINGO].getBtnDownload))
                        {//下載按鈕
                            _btn_game[DefBundleID.MJBINGO].setDownloadState(true);
                            cs_main.getInstance.getCsAM.addDownloadFromWeb(DefBundleID.MJBINGO);
                            return true;
                        }
                        else if (e.fromGameObj.Equals(_btn_lobby[_all_sort_id[i]].getBtnDownload))
                        {//下載按鈕
                            downloadBundle2(i);
                            return true;
                        }
                    }
                }
                return true;
            case NguiEventType.onPress:
                // UIEventListener.Get adds the listener component when it is missing. The
                // assignment replaces any earlier onPress delegate, so repeated presses do not
                // stack handlers.
                if (e.fromGameObj.name.IndexOf("AD_NAME_PREFIX_") != -1)
                {
                    UIEventListener.Get(e.fromGameObj).onPress = _pnAdShow.OnPress;
                    return true;
                }
                break;
            case NguiEventType.onDrag:
                if (e.fromGameObj.name.IndexOf("AD_NAME_PREFIX_") != -1)
                {
                    UIEventListener.Get(e.fromGameObj).onDrag = _pnAdShow.OnDrag;
                    return true;
                }
                break;
        }

        return false;
    }

    /// <summary>
    /// Applies observer notifications to the window. The outer switch picks the subject kind and
    /// the inner switch picks the message. Arguments come in an untyped ArrayList, so each cast
    /// assumes the sender's argument order.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        switch (suject.getSubjectKind())
        {
            case SubjectKind.LOBBY_TABLE:
                switch (notify_kind)
                {
                    // Arguments are the XML id, the progress value and a finished flag. Finished
                    // ids from 70001 to 79999 enter the scratch game only when a quick-play id is
                    // set, and always return without updating a tile. For example, 75000 with true
                    // returns at once, while 75000 with false goes on to the tile update.
                    case LobbyTableSubject.Msg.changeProgressBar:
                        int temp_id = (int)args[0];
                        if (((bool)args[2]==true) && temp_id>70000 && temp_id<80000)
                        {
                            if(cs_main.getInstance.getCsScratch.QuickPlayID != -1)
                            {
                                cs_net_sender.getInstance.sendAskGetScratchAllInfo();
                                cs_player_self_data.getInstance.table_Info.game_id = 15;
                                cs_main.getInstance.getPM.next_scene = "_InGameScratch";
                                cs_main.getInstance.getPM.runScene("loadScene");
                            }
                            return;
                        }

                        // The finished ids 80000 and 90001 may load their scene when a quick-play
                        // id is set, but they still fall through to the tile progress update
                        // below.
                        if (((bool)args[2] == true) && temp_id == 80000)
                        {
                            if (cs_main.getInstance.getCsHorseRacing.QuickPlayID != -1)
                            {
                                cs_player_self_data.getInstance.table_Info.game_id = 16;
                                cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
                                cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
                            }
                        }
                        else if (((bool)args[2] == true) && temp_id == 90001)
                        {
                            if (cs_main.getInstance.getCsMJBingo.QuickPlayID != -1)
                            {
                                cs_player_self_data.getInstance.table_Info.game_id = 20;
                                cs_main.getInstance.getPM.next_scene = "_InGameMJBingo";
                                cs_main.getInstance.getPM.runScene("loadMJBingoWithAssetbundle");
                            }
                        }

                        // The XML id is mapped to a bet id. Ids with no game button are ignored.
                        int A_id = cs_xml_data.getInstance.getBetID((int)args[0]);
                        if (!_btn_game.ContainsKey(A_id))
                            return;

                        _btn_game[A_id].setProgress((int)args[1], (bool)args[2]);

                        // When Monopoly finishes, its jackpot container is shown and its scroller
                        // is rebuilt so that the revealed content is laid out.
                        if ((bool)args[2] && A_id == DefBundleID.MONOPOLY)
                        {    //糗事JP可視化開放
                            _btn_game[A_id].getBtn.transform.Find("GameJPContainer").gameObject.SetActive(true);

                            FenmeRel_Scroller scroller = _btn_game[A_id].getBtn.GetComponentInChildren<FenmeRel_Scroller>();
                            scroller.Reorganize();
                        }
                        break;
                    case LobbyTableSubject.Msg.changeButtonPics:
                        // Resets the download state of the game button for this XML id. Ids with
                        // no button are ignored.
                        int id = cs_xml_data.getInstance.getBetID((int)args[0]);
                        if (!_btn_game.ContainsKey(id))
                            return;
                        _btn_game[id].setDownloadState(false);
                        break;
                    case LobbyTableSubject.Msg.setUnlockLevel:
                        // The unlock message carries the button key directly and does not map it
                        // through getBetID. When cached data for that key is found, the tile is
                        // also marked complete at 100.
                        int lv_id = (int)args[0];
                        if (!_btn_game.ContainsKey(lv_id))
                            return;

                        bool unLock = (bool)args[1];
                        _btn_game[lv_id].setUnlockLevel(unLock);
                        if (checkCacheData(lv_id, false))
                        {
                            _btn_game[lv_id].setProgress(100, true);
                        }
                        break;
                    case LobbyTableSubject.Msg.vipLobbyOver:
                        // Both messages call the setGameBtnVisible override, which always passes
                        // vipEnable as true.
                        setGameBtnVisible((int)args[0]);
                        break;
                    case LobbyTableSubject.Msg.showCoinNeeds:
                        setGameBtnVisible((int)args[0]);
                        break;
                    case LobbyTableSubject.Msg.showMainLobby:
                        _obj_choose_text.SetActive(false);
                        // Every view change resets last_house to 0, so BackLastHouse later returns
                        // to the slot list unless last_house is changed again.
                        cs_ngui_top_bar.last_house = 0;
                        _panelGameObj.SetActive(false);
                        break;
                    // Returns to the slot list: plays the lobby music, hides the title, shows the
                    // panel with its drag area and pages, hides the VIP button when VIP slots are
                    // on, and shows the adverts.
                    case LobbyTableSubject.Msg.showSlotsSelf:
                        cs_main.getInstance.getCsAudioM.playBGMusic((int)AUDIO_ITEM_ID.BGM_LOBBY);
                        cs_ngui_top_bar.last_house = 0;
                        _obj_choose_text.SetActive(false);
                        _obj_choose_text.transform.localPosition = new Vector3(0.0f, 256.0f, 0.0f);
                        _panelGameObj.SetActive(true);
                        setGameHouseShow(false);
                        if (GameConfig.VIPSLOTS_OPEN)
                            setVipLobbyShow(false);

                        _pnAdShow.Show();
                        break;
                    // Opens the VIP house: shows the title, plays the VIP music, hides the drag
                    // area and pages, shows the VIP button in place of the club and tournament
                    // buttons, and hides the adverts.
                    case LobbyTableSubject.Msg.vipLobbyShow:
                        _obj_choose_text.SetActive(true);
                        cs_main.getInstance.getCsAudioM.playBGMusic((int)AUDIO_ITEM_ID.BGM_VIP_SELETE_PAGE);
                        cs_ngui_top_bar.last_house = 0;
                        setGameHouseShow(true);

                        setVipLobbyShow(true);
                        _pnAdShow.Hide();
                        break;
                    case LobbyTableSubject.Msg.showSlotsCircleSelf:
                        // The lottery tile text shows the remaining time only when the lottery
                        // type is 1 and the remaining seconds are not zero, and is cleared
                        // otherwise. The getBetID check of -1 skips this when no lottery entry
                        // exists.
                        if(cs_xml_data.getInstance.getBetID(DefBundleID.LOTTERY) != -1)
                        {
                            if (cs_main.getInstance.getCsLo._nType == 1 && cs_main.getInstance.getCsLo._nLastTime != 0)
                                _btn_game[cs_xml_data.getInstance.getBetID(DefBundleID.LOTTERY)].root.transform.Find("text").GetComponent<UILabel>().text = GMethod.getWordTimeFromSec(cs_main.getInstance.getCsLo._nLastTime, 1);
                            else
                                _btn_game[cs_xml_data.getInstance.getBetID(DefBundleID.LOTTERY)].root.transform.Find("text").GetComponent<UILabel>().text = string.Empty;
                        }
                        break;
                    case LobbyTableSubject.Msg.showBingoLobby:
                        // The bingo lobby is a sibling object named "panel_bingo_lobby(Clone)"
                        // under the same parent. It is shown and this panel is hidden.
                        _panelGameObj.transform.parent.Find("panel_bingo_lobby(Clone)").gameObject.SetActive(true);
                        _panelGameObj.SetActive(false);
                        break;
                    // The title moves to x = 200 in this view, against x = 0 in the slot list
                    // view.
                    case LobbyTableSubject.Msg.showSlotsSelfLight:
                        _obj_choose_text.SetActive(true);
                        _obj_choose_text.transform.localPosition = new Vector3(200.0f, 256.0f, 0.0f);
                        cs_ngui_top_bar.last_house = 0;
                        cs_main.getInstance.getCsAudioM.playBGMusic((int)AUDIO_ITEM_ID.BGM_SLOT_MACHINE);
                        _panelGameObj.SetActive(true);
                        setGameHouseShow(true);
                        if (GameConfig.VIPSLOTS_OPEN)
                            setVipLobbyShow(false);
                        break;
                    case LobbyTableSubject.Msg.showSlotsCircleSelfLight:
                        _obj_choose_text.SetActive(true);
                        cs_ngui_top_bar.last_house = 0;
                        cs_main.getInstance.getCsAudioM.playBGMusic((int)AUDIO_ITEM_ID.BGM_SLOT_MACHINE);
                        _panelGameObj.SetActive(true);
                        setGameHouseShow(true);
                        _pnAdShow.Hide();
                        if (GameConfig.VIPSLOTS_OPEN)
                            setVipLobbyShow(false);
                        break;
                    // Closes the progress popup, resets the view to the main lobby with this panel
                    // hidden, and hides the load page.
                    case LobbyTableSubject.Msg.showLotteryExitFromGame:
                        {
                            CommonSubject.Instance.SubjectNotify(CommonSubject.Msg.popMsgProgress, null);
                            cs_ngui_top_bar.last_house = 0;
                            _obj_choose_text.SetActive(false);
                            _panelGameObj.SetActive(false);
                            cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                        }
                        break;
                    case LobbyTableSubject.Msg.changeMonopolyPrice:
                        {
                            // Only the Grand and Poseidon jackpot types update a label, Grand
                            // through the "C" label and Poseidon through the "D" label. Other
                            // types are ignored, and a label that cannot be found is skipped.
                            int Cash_to_Show = (int)args[0];
                            double JackpotPrice = (double)args[1];
                            if (Cash_to_Show == (int)JPType.Grand || Cash_to_Show == (int)JPType.Poseidon)
                            {
                                string JpTxt = (Cash_to_Show == (int)JPType.Grand) ? "GameJP_MonopolyC" : "GameJP_MonopolyD";
                                var targetTf = _btn_game[DefBundleID.MONOPOLY].getBtn.transform.Find("GameJPContainer/Content/" + JpTxt);
                                if (targetTf != null)
                                {
                                    targetTf.GetComponentInChildren<cs_scroll_value>().PlayScrollValue(JackpotPrice);
                                }
                            }
                        }
                        break;
                }
                break;
            case SubjectKind.COLLECT_BONUS:
                switch (notify_kind)
                {
                    case CollectBonusSubject.Msg.collectBonusSetTime:
                        // The first argument is the remaining time text, shown while the button is
                        // disabled.
                        _collect_bonus_info.canNotTake(args[0].ToString());
                        break;
                    case CollectBonusSubject.Msg.collectBonusCanTake:
                        _collect_bonus_info.canTake();
                        break;
                    case CollectBonusSubject.Msg.collectBonusEffect:
                        _collect_bonus_info.playCoinEffect();
                        break;
                }
                break;
            case SubjectKind.GIFT:
                switch (notify_kind)
                {
                    case GiftSubject.Msg.changeGiftNotify:
                        // Gift and friend-request counts arrive as strings. The badge is hidden
                        // only for the exact text "0".
                        setGiftNotifyNum(args[0].ToString());
                        break;
                    case GiftSubject.Msg.changeFriendRequestNotify:
                        setFriendRequestNotifyNum(args[0].ToString());
                        break;
                }
                break;
            case SubjectKind.RANK:
                switch (notify_kind)
                {
                    case RankSubject.Msg.changeRankNotify:
                        CheckShowRankHint();
                        break;
                }
                break;
            case SubjectKind.CHAT:
                switch(notify_kind)
                {
                    case ChatSubject.Msg.newMessageShine:
                        callChatBtnShine();
                        break;
                    case ChatSubject.Msg.chatSetting:
                        // A setting type of 0 opens chat and any other value closes it. isFirst is
                        // false here, so this path never changes the chat status.
                        int type = (int)args[0];
                        setChatOpen(((type == 0) ? true : false),false);
                        break;
                }
                break;
            case SubjectKind.CLUB:
                switch(notify_kind)
                {
                    case ClubSubject.Msg.clubSwitchOpen:
                        bool isOpen = (bool)args[0];
                        SetClubOpen(isOpen);
                        if(GameConfig.DEBUG)
                            Debug.Log("club button is " + isOpen + "by server");
                        break;
                    case ClubSubject.Msg.setNotifyNum:
                    // Both club messages carry the badge count in args[0].
                    case ClubSubject.Msg.addClubInvite:
                        int num = (int)args[0];
                        setClubNotifyNum(num);
                        break;
                }
                break;
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {
        // The ad show gets its own teardown call when this window is destroyed.
        _pnAdShow.OnDestroy();
    }

    /// <summary>
    /// Disabling the club button leaves it visible. setVipLobbyShow is what hides it.
    /// </summary>
    private void SetClubOpen(bool open)
    {
        _btn_club.GetComponent<UIButton>().isEnabled = open;
    }

    /// <summary>
    /// Enables or disables the chat button and always clears its shine. When opened for the first
    /// time while the lobby instance exists, a room id at or above Slot sets the status to
    /// RoomFirst. Closing clears the chat buffer.
    /// </summary>
    private void setChatOpen(bool open, bool isFirst = true)
    {
        _btn_chatRoom.GetComponent<UIButton>().isEnabled = open;

        setChatBtnShine(false);
        if (open)
        {
            if (cs_lobby_main.IsInstance && cs_lobby_main.getInstance != null && isFirst)
            {
                if (cs_main.getInstance.getChatMgr.RoomID >= (int)ChatUtlity.RoomID.Slot)
                    cs_main.getInstance.getChatMgr.Status = cs_chat_manager.ChatStatus.RoomFirst;
            }

        }
        else
        {
            cs_main.getInstance.getChatMgr.clearChatBuf();
        }
    }

    /// <summary>
    /// The chat button shines only while chat is not stopped and the chat window is not visible. An
    /// open chat window clears the shine instead, and a stopped chat leaves it unchanged.
    /// </summary>
    public void callChatBtnShine()
    {
        if (!cs_main.getInstance.getChatMgr.IsStopChat)
        {
            if (!cs_lobby_main.getInstance.getNguiChat.visible)
            {
                setChatBtnShine(true);
            }
            else
            {
                setChatBtnShine(false);
            }
        }
    }

    public void setChatBtnShine(bool shine)
    {
        _btn_chatRoom.transform.Find("BackgroundShine").gameObject.SetActive(shine);
    }

    /// <summary>
    /// Each of the six shadow slots is toggled in turn.
    /// </summary>
    private void IconShadowShow(bool isShow)
    {
        for (int i = 0; i < _icon_shadows.Length; i++)
        {
            _icon_shadows[i].SetActive(isShow);
        }
    }

    /// <summary>
    /// 設定 slot table 開啟或關閉
    /// </summary>
    private void setGameHouseShow(bool show)
    {
        // Opening a house also sends popMsgProgress. The drag area and every page object are shown
        // exactly when the house is hidden, so the two views never show together.
        if (show)
        {
            CommonSubject.Instance.SubjectNotify(CommonSubject.Msg.popMsgProgress, null);
        }

        var dragObj = bindGameObject("panel_drag");

        dragObj.SetActive(!show);

        for (int i = 0; i < _page_data.Count; i++)
        {
            _page_data[i].SetActive(!show);
        }
    }

    /// <summary>
    /// 設定 slot table 開啟或關閉
    /// </summary>
    private void setVipLobbyShow(bool show)
    {
        // The VIP button and the club and tournament buttons are mutually exclusive: each call
        // shows one side and hides the other.
        _btn_vip.SetActive(show);
        _btn_club.SetActive(!show);
        _btn_tournament.SetActive(!show);
    }

    /// <summary>
    /// Whatever vipEnable the caller passes, the base method always receives true.
    /// </summary>
    protected override void setGameBtnVisible(int index, bool vipEnable = true)
    {
        base.setGameBtnVisible(index, true);
    }

    /// <summary>
    /// 顯示排行提示文字
    /// </summary>
    /// <param name="strRank">string value data</param>
    /// <param name="isNum">is use word or num</param>
    private void showRankHintText(string strRank, bool isNum)
    {
        // Numbers use the number label and text uses the word label. Either way the whole rank
        // hint is shown afterwards.
        if (isNum)
        {
            _obj_rank_info.transform.Find("Label_notify_num").GetComponent<UILabel>().text = strRank;
            _obj_rank_info.transform.Find("Label_notify_num").gameObject.SetActive(true);
        }
        else
        {
            _obj_rank_info.transform.Find("Label_notify_word").GetComponent<UILabel>().text = strRank;
            _obj_rank_info.transform.Find("Label_notify_word").gameObject.SetActive(true);
        }
        setHintShow(true);
    }

    private void setClubNotifyNum(int num)
    {
        // A count of 0 hides the club badge, and any other value, negative ones included, is shown
        // as written.
        if (num != 0)
        {
            _obj_club_notify.transform.Find("Label_notify").GetComponent<UILabel>().text = num.ToString();
            _obj_club_notify.SetActive(true);
        }
        else
        {
            _obj_club_notify.SetActive(false);
        }
    }

    private void setGiftNotifyNum(string num)
    {
        if (!num.Equals("0"))
        {
            _obj_gift_notify.transform.Find("Label_notify").GetComponent<UILabel>().text = num;
            _obj_gift_notify.SetActive(true);
        }
        else
        {
            _obj_gift_notify.SetActive(false);
        }
    }

    private void setFriendRequestNotifyNum(string num)
    {
        if (!num.Equals("0"))
        {
            _obj_friend_request_notify.transform.Find("Label_notify").GetComponent<UILabel>().text = num;
            _obj_friend_request_notify.SetActive(true);
        }
        else
        {
            _obj_friend_request_notify.SetActive(false);
        }
    }

    /// <summary>
    /// Priority order: with no rank manager nothing changes, a rank page that was already opened
    /// hides the hint, an available award shows a word, and a weekly rank from 1 to 50000 shows
    /// that rank formatted by GetRankStr. Anything else hides it. For example, rank 120 with no
    /// award shows the number, while rank 0 or 60000 hides the hint.
    /// </summary>
    private void CheckShowRankHint()
    {
        cs_rank_manager ranManager = cs_main.getInstance.getCsRM;
        if (ranManager == null) return;

        if (ranManager.HasBeenOpenRank)
        {
            setHintShow(false);
            return;
        }

        int iRank = ranManager.RankThisWeek;

        bool canAward = ranManager.CanAward;


        if (canAward)
        {
            showRankHintText(GMethod.getLocalizeString("260"), false);
            return;
        }

        if (iRank > 0 && iRank <= 50000)
        {
            string rankValue = cs_rank_def.GetRankStr(iRank);
            showRankHintText(rankValue, true);
            return;
        }

        setHintShow(false);
    }

    private void setHintShow(bool bShow)
    {
        _obj_rank_info.SetActive(bShow);
    }

    /// <summary>
    /// Sends popMsgProgress, hides this panel and sends showMainLobby with the game bundle id as
    /// the only argument.
    /// </summary>
    private void ChangeSelevtTable2(int gameType)
    {
        CommonSubject.Instance.SubjectNotify(CommonSubject.Msg.popMsgProgress, null);
        _panelGameObj.SetActive(false);
        ArrayList argvList = new ArrayList();
        argvList.Add(gameType);
        LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.showMainLobby, argvList);
    }

    /// <summary>
    /// On return to the lobby, decides whether to redirect based on the last game played. It resets
    /// backlasthouse to true, and clears it again only when it redirects. A last game that matches
    /// no branch leaves the flag true for BackLastHouse.
    /// </summary>
    public void IsGoToSelectTable2()
    {
        backlasthouse = true;
        int lastGameType = cs_player_self_data.getInstance.lastGameTypeID;
        if (lastGameType == (int)cs_data_game_table.eMainID.BINGO || lastGameType == (int)cs_data_game_table.eMainID.VOLLEYBALL)
        {
            int gameId = 0;
            switch (lastGameType)
            {
                // A last game of BINGO opens the VOLLEYBALL bundle's table, and a last game of
                // VOLLEYBALL opens the BINGO one. Both use ChangeSelevtTable2.
                case (int)cs_data_game_table.eMainID.BINGO: gameId = DefBundleID.VOLLEYBALL; break;
                case (int)cs_data_game_table.eMainID.VOLLEYBALL:
                    {
                        gameId = DefBundleID.BINGO;
                        // The kick message is queued at most once, because the roulette kick flag
                        // is cleared right after it is queued.
                        if (cs_main.getInstance.isKickFromRoulette)
                        {
                            ArrayList argvList = new ArrayList();
                            argvList.Add(1);
                            argvList.Add(60);
                            argvList.Add(true);
                            argvList.Add(new object[] { msg_promptmsg.PromptType.KICK, 0 });
                            cs_main.getInstance.getCsMM.addMessage(DefMessage.SHOW_BY_ID, argvList, MsgUniqueType.NORMAL);
                            cs_main.getInstance.isKickFromRoulette = false;
                        }
                    }
                    break;
            }

            ChangeSelevtTable2(gameId);
            backlasthouse = false;
        }
        else if (lastGameType == (int)cs_data_game_table.eMainID.KOF)
        {
            LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.showSlotsSelf, null);
            CommonSubject.Instance.SubjectNotify(CommonSubject.Msg.removeWndUIPage, null);
            backlasthouse = false;
        }
    }

    public void IsGoToSelectVipTable()
    {
        // Only slot and circle-slot games can return to the VIP house. A last slot id of -1 or a
        // non-VIP slot leaves backlasthouse unchanged.
        int lastGameType = cs_player_self_data.getInstance.lastGameTypeID;
        if (lastGameType == (int)cs_data_game_table.eMainID.SLOT || lastGameType == (int)cs_data_game_table.eMainID.CIRCLE_SLOT)
        {
            int slotId = cs_player_self_data.getInstance.lastGameSlotID;
            if (slotId == -1)
                return;
            bool isVipSlot = (cs_xml_data.getInstance.isVipSlot(slotId) > 0) ? true : false;
            if (isVipSlot)
            {
                setVipLobbyShow(true);
                backlasthouse = false;
                LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.vipLobbyShow, null);
            }
        }
    }

    /// <summary>
    /// Sends popMsgProgress, shows the sibling bingo lobby panel and then sends showBingoLobby.
    /// That message's handler in V_OnNguiBridge also hides this panel.
    /// </summary>
    public void ShowBingoLobby(int gameType)
    {
        CommonSubject.Instance.SubjectNotify(CommonSubject.Msg.popMsgProgress, null);

        _panelGameObj.transform.parent.Find("panel_bingo_lobby(Clone)").gameObject.SetActive(true);
        ArrayList argvList = new ArrayList();
        argvList.Add(gameType);

        LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.showBingoLobby, argvList);
    }

    public void IsGoToBingoLobby()
    {
        int lastGameType = cs_player_self_data.getInstance.lastGameTypeID;
        if (lastGameType == (int)cs_data_game_table.eMainID.BINGOMAIN)
        {
            int gameId = DefBundleID.LOBBY_BINGO;
            backlasthouse = false;
            ShowBingoLobby(gameId);
        }
    }

    /// <summary>
    /// Consumes a one-shot tournament flag. When it is set, the flag is cleared, the visit is
    /// reported and the tournament menu opens, returning true. Otherwise nothing happens and false
    /// is returned.
    /// </summary>
    public bool IsGoTournamentLobby()
    {
        if (cs_player_self_data.getInstance.isTournamentStarGo == false)
            return false;

        cs_player_self_data.getInstance.isTournamentStarGo = false;
        cs_net_sender.getInstance.sendClientAction((uint)cs_recv_client_action.TournamentVisitFromPersonalTour, 0, 0);

        cs_lobby_main.getInstance.ShowTournamentMenu();

        return true;
    }

    /// <summary>
    /// Reopens the view stored in last_house only while backlasthouse is still true. The values 0
    /// to 3 map to the slot list, the lit slot house, the lit circle-slot house and the VIP house.
    /// Any other value does nothing.
    /// </summary>
    public void BackLastHouse()
    {
        int lastGameType = cs_player_self_data.getInstance.lastGameTypeID;
        if (backlasthouse)
        {
            switch (cs_ngui_top_bar.last_house)
            {
                case 0:
                    LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.showSlotsSelf, null);
                    CommonSubject.Instance.SubjectNotify(CommonSubject.Msg.removeWndUIPage, null);
                    break;
                case 1:
                    LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.showSlotsSelfLight, null);
                    break;
                case 2:
                    LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.showSlotsCircleSelfLight, null);
                    break;
                case 3:
                    LobbyTableSubject.Instance.SubjectNotify(LobbyTableSubject.Msg.vipLobbyShow, null);
                    break;
            }
        }
    }

    #endregion private functions

    #region class

    /// <summary>
    /// Holds references to the collect-bonus button's parts. init must run before any other member
    /// is used, since getBtn returns null before then and the state methods dereference the cached
    /// parts.
    /// </summary>
    public class collect_bonus_info
    {
        private GameObject _button;
        private UIButton _ui_btn;
        private UISprite _bg;
        private GameObject _bgLight;
        private UILabel _time;
        private GameObject _coin_effect;

        /// <summary>
        /// Particle start lifetime used only on screens narrower than the 1.60 aspect ratio.
        /// </summary>
        private float hSliderValue = 0.68f;

        public collect_bonus_info()
        {
        }

        public GameObject getBtn
        {
            get
            {
                return _button;
            }
        }

        public Vector3 _timeLocalPos
        {
            get
            {
                return _time.transform.localPosition;
            }
            set
            {
                _time.transform.localPosition = value;
            }
        }

        /// <summary>
        /// Caches the button, its UIButton and its named children, then sets the coin particles'
        /// render queue through ParticleAdjustRenderQueue with 1000.
        /// </summary>
        public void init(GameObject CB_btn)
        {
            _button = CB_btn;
            _ui_btn = _button.GetComponent<UIButton>();
            _bg = _button.transform.Find("Background").GetComponent<UISprite>();
            _bgLight = _button.transform.Find("BackgroundLight").gameObject;
            _time = _button.transform.Find("Label_time").GetComponent<UILabel>();

            _coin_effect = _button.transform.Find("Effect_particle").gameObject;
            GMethod.ParticleAdjustRenderQueue(_coin_effect, 1000);

            // At 1024x768 the ratio is 1.333, below 1.60, so the particles are rotated and their
            // lifetime is set to 0.68. At 1920x1080 the ratio is 1.778 and the prefab settings
            // stay.
            if ((float)Screen.width / (float)Screen.height < 1.60f) //4:3
            {
                _coin_effect.transform.localEulerAngles = new Vector3(325.50f, 270.00f, 90.00f);
                var particleMain = _coin_effect.GetComponent<ParticleSystem>().main;
                particleMain.startLifetime = hSliderValue;
            }
        }

        /// <summary>
        /// Shows the countdown text, disables the button, turns the glow off and greys the text
        /// effect colour.
        /// </summary>
        public void canNotTake(string time)
        {
            _time.text = time;
            _ui_btn.isEnabled = false;
            _bgLight.SetActive(false);
            _time.effectColor = Color.gray;
        }

        /// <summary>
        /// Shows the localized "ready" text, enables the button, turns the glow on and sets the
        /// text effect colour to white.
        /// </summary>
        public void canTake()
        {
            _time.text = string.Format(GMethod.getLocalizeString("1106"));
            _ui_btn.isEnabled = true;
            _bgLight.SetActive(true);
            _time.effectColor = Color.white;
        }

        public void playCoinEffect()
        {
            // Activates the particle object before playing it, so the effect also plays when it
            // had been switched off.
            _coin_effect.SetActive(true);
            _coin_effect.GetComponent<ParticleSystem>().Play();
        }
    }

    #endregion class
}
