/*
 * The lobby's table-selection panel. V_Create binds the sub-menu buttons, notification badges and
 * collect-bonus button, then builds the lobby tiles from the XML machine list. V_OnNguiWndEvent
 * turns clicks and presses into actions: ad links, menu screens, opening a hall, entering a
 * downloaded game or starting a download. V_OnNguiBridge reacts to lobby-table, collect-bonus,
 * gift, rank, chat and club notifications by switching between the normal lobby and the halls,
 * updating badges and tile state. The backlasthouse flag links the IsGoTo… methods to
 * BackLastHouse: IsGoToSelectTable2 resets it to true, so it has to run before the other IsGoTo
 * methods for their clearing of the flag to last.
 */
using System.Collections;
using UnityEngine;

//
// 提供商場牆、進入遊戲房間按鈕、進入動態CG按鈕
//
public sealed partial class cs_ngui_select_table_UI : cs_ngui_select_table_base
{
    #region 按鈕
    /// <summary>
    /// 點擊切換到個人訊息介面按鈕(玩家資訊)
    /// </summary>
    GameObject _btn_info;
    /// <summary>
    /// 點擊切換到個人訊息介面按鈕(個人好友)
    /// </summary>
    GameObject _btn_friend;
    /// <summary>
    /// 點擊切換到個人訊息介面按鈕(贈送禮物)
    /// </summary>
    GameObject _btn_give_gift;
    /// <summary>
    /// 點擊切換到個人訊息介面按鈕(購買金幣)
    /// </summary>
    GameObject _btn_inAppPurchase;
    /// <summary>
    /// 點擊切換到成長系統介面按鈕
    /// </summary>
    GameObject _btn_tournament;
    /// <summary>
    /// 成長系統加倍活動顯示
    /// </summary>
    GameObject _obj_tournamentBonus;
    /// <summary>
    /// VIP進入按鈕
    /// </summary>
    GameObject _btn_vip;
    /// <summary>
    /// 聊天室按鈕
    /// </summary>
    GameObject _btn_chatRoom;
    /// <summary>
    /// 集團專案
    /// </summary>
    GameObject _btn_club;
    /// <summary>
    /// 集團專案通知Obj
    /// </summary>
    GameObject _obj_club_notify;
    /// <summary>
    /// 贈送禮物通知Obj
    /// </summary>
    GameObject _obj_gift_notify;
    /// <summary>
    /// 個人好友通知number
    /// </summary>
    GameObject _obj_friend_request_notify;
    /// <summary>
    /// 排行榜訊息按鈕
    /// </summary>
    GameObject _obj_rank_info;
    /// <summary>
    /// 顯示選房二個字
    /// </summary>
    GameObject _obj_choose_text;
    /// <summary>
    /// 集點領獎訊息按鈕
    /// </summary>
    collect_bonus_info _collect_bonus_info;
    /// <summary>
    /// Scroll Bar
    /// </summary>
    GameObject _obj_scroll_bar;
    /// <summary>
    /// 成長系統倍率標籤
    /// </summary>
    UILabel _label_tournamentBonusRate;
    #endregion

    /// <summary>
    /// Obj Sprite陰影
    /// </summary>
    GameObject[] _icon_shadows = new GameObject[6];

    int _activity_account;
    public int checkInt = 0;

    /// <summary>
    /// Stays true unless one of the IsGoTo… methods has already sent the player to a specific hall.
    /// BackLastHouse only acts while it is true, so a redirect and a return to the previous hall
    /// never both happen.
    /// </summary>
    bool backlasthouse = true;

    /// <summary>
    /// Sets the prefab path and paging values before the base class creates the panel. _maxCount
    /// starts equal to the number of lobby machine entries in the XML data, and _curTable starts at
    /// the first table. The panel is registered with eight observer instances. V_OnNguiBridge then
    /// branches on the lobby-table, collect-bonus, gift, rank, chat and club subject kinds.
    /// </summary>
    public cs_ngui_select_table_UI()
    {
        _prefabName = "lobby/panel_select_table";
        _pixelPerfect = false;
        _numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES;
        _xmlCount = cs_xml_data.getInstance.XmlLobbyMachineList.Count;
        _maxCount = _xmlCount;
        _curTable = 0;
        attachObesrvCb(CollectBonusObs.Instance);
        attachObesrvCb(LobbyTableObs.Instance);
        attachObesrvCb(GiftObs.Instance);
        attachObesrvCb(RankObs.Instance);
        attachObesrvCb(ChatObs.Instance);
        attachObesrvCb(ClubObs.Instance);
        attachObesrvCb(CommonObs.Instance);
        attachObesrvCb(MonopolyObs.Instance);
    } //cs_ngui_select_table

    /// <summary>
    /// Binds children by path under the panel prefab, so every path string must match the prefab
    /// hierarchy or the following SetActive calls fail. Buttons and badges start hidden or
    /// disabled, and are then turned on from config flags, XML data and manager state. The last
    /// steps build the page, the lobby tiles and the ad display, and set the draw order.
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
        // The title stays hidden in the normal lobby. Notification cases 1008, 1013 and 1014 show
        // it when a hall is entered.
        _obj_choose_text.SetActive(false);
        _obj_scroll_bar = bindGameObject("obj_scroll_bar");

        // The VIP button starts hidden. Only setVipLobbyShow(true) shows it, which also hides the
        // club and tournament buttons.
        _btn_vip.SetActive(false);

        // 成长系统
        _btn_tournament.SetActive(false);
        _obj_tournamentBonus.SetActive(false);

        // With TOURNAMENT_LOBBY on, the tournament button takes the place of the corner purchase
        // button. When the tournament is not open, the button stays visible but disabled and its
        // shine is turned off.
        if (GameConfig.TOURNAMENT_LOBBY)
        {
            _btn_tournament.SetActive(true);
            _btn_inAppPurchase.SetActive(false);      // 設定session先隱藏角落的Buy按鈕

            if (!cs_xml_data.getInstance.isTournamentOpen())
            {
                _btn_tournament.GetComponent<UIButton>().isEnabled = false;
                _btn_tournament.transform.Find("BackgroundShine").gameObject.SetActive(false);
            }
            else
            {
                // Sets up the bonus badge. If the three rates are equal, the badge appears only
                // when they are above 1.0 and shows that rate: all three at 1.5 give "$x1.5".
                // Equal rates of 1.0 or less leave it hidden. If any rate differs, the badge
                // always appears and shows "$xN".
                float bonusRate01 = cs_xml_data.getInstance.getTournamentBonusRate(1);
                float bonusRate02 = cs_xml_data.getInstance.getTournamentBonusRate(2);
                float bonusRate03 = cs_xml_data.getInstance.getTournamentBonusRate(3);

                if (bonusRate01 == bonusRate02 && bonusRate02 == bonusRate03)
                {
                    if(bonusRate01 > 1.0f)
                    {
                        _obj_tournamentBonus.SetActive(true);
                        _label_tournamentBonusRate.text = "$x" + bonusRate01.ToString();
                    }
                    
                }
                else
                {
                    _obj_tournamentBonus.SetActive(true);
                    _label_tournamentBonusRate.text = "$xN";
                }

                // The type of tournament 1 picks the button's sprite pair. Type 1 and type 0 each
                // have their own shine and background sprites; any other value keeps the prefab's
                // sprites.
                int type = cs_xml_data.getInstance.getTournamentType(1);
                if (type == 1)
                {
                    _btn_tournament.transform.Find("BackgroundShine").GetComponent<UISprite>().spriteName = "slotTournament_icon2";
                    _btn_tournament.transform.Find("Background").GetComponent<UISprite>().spriteName = "btn_tournament";
                }
                else if(type == 0)
                {
                    _btn_tournament.transform.Find("BackgroundShine").GetComponent<UISprite>().spriteName = "mainpage_icon_tournament_group_glow";
                    _btn_tournament.transform.Find("Background").GetComponent<UISprite>().spriteName = "mainpage_icon_tournament_group_noglow";
                }
            }
        }
        // 聊天室判斷 集團按鈕
        if (cs_main.getInstance.getCC.isSystemOpen)
        {
            // The club button is enabled here only when the system is open. Otherwise it keeps the
            // prefab's state until a CLUB 1031 notification calls SetClubOpen.
            SetClubOpen(true);
        }
        // The chat button is enabled unless chat is stopped. Because isFirst defaults to true,
        // opening it here can also move the chat manager into RoomFirst.
        setChatOpen(!cs_main.getInstance.getChatMgr.IsStopChat);
        
        // The shadow icons are looked up only for the year lobby theme. With any other theme the
        // array keeps its null entries, so IconShadowShow needs this branch to have filled them.
        if (cs_xml_data.getInstance.getThemesData("_lobby_theme").getFileName.Equals("_lobby_year_theme"))
        {
           for(int i=0;i<_icon_shadows.Length;i++)
            {
                // GameObject.Find searches the whole scene by name, not only this panel. The loop
                // fetches icon_shadow_0 through icon_shadow_5, one per array slot.
                _icon_shadows[i] = GameObject.Find("icon_shadow_" + i);
            }
        }

        //==通知要塞的東西===================
        _obj_club_notify = bindGameObject("sub_menu/button_club/obj_notify");
        // Each badge starts hidden. The notify-number methods show it again once a nonzero count
        // arrives.
        _obj_club_notify.SetActive(false);

        _obj_gift_notify = bindGameObject("sub_menu/button_giveGift/obj_notify");
        _obj_gift_notify.SetActive(false);
        _obj_friend_request_notify = bindGameObject("sub_menu/button_friend/obj_notify");
        _obj_friend_request_notify.SetActive(false);
        _obj_rank_info = bindGameObject("sub_menu/button_info/obj_rank_info");
        // The rank badge starts hidden, and CheckShowRankHint decides whether it appears.
        _obj_rank_info.SetActive(false);
        //=====================================

        //收集BONUS vip
        _collect_bonus_info = new collect_bonus_info();
        // The collect-bonus button starts disabled. It becomes clickable only when a COLLECT_BONUS
        // 1001 notification calls canTake.
        _collect_bonus_info.init(bindGameObject("sub_menu/button_collectBonus"));
        _collect_bonus_info.getBtn.GetComponent<UIButton>().isEnabled = false;

        // 計算排名提示訊息是否出現
        CheckShowRankHint();

        // Builds the page and the tiles from the same XML machine list whose count set _xmlCount
        // in the constructor, then prepares the ad display. The click handler below reads
        // _btn_lobby, _all_sort_id, _btn_game and _pnAdShow.
        initOnePage();
        initLobbyTable(cs_xml_data.getInstance.XmlLobbyMachineList);
        GetAdShowComponent();

        setOrder(DefNguiOrder.BASE);		// 遊戲選台所有的Panel制定Order為BASE
    } //V_Create

    /// <summary>
    /// Every click returns true, even one that matched nothing. A press returns true only when it
    /// hits an ad image. Other presses, and all other event types, return false. During a click the
    /// ad checks run first and do not stop the button chain that follows. At most one menu-button
    /// branch then runs, and the game-tile search is the final fallback.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            #region AD
            // Ad page dots are checked only when there is at least one ad. Any dot whose GetPoint
            // is the clicked object calls OnPointClick with that dot's index; null slots are
            // skipped.
            if (_pnAdShow.GetAdNum != 0)
            {
                // 點選左右兩側的小點點
                for (int i = 0; i < _pnAdShow.GetScrollItemPointArray.Length; i++)
                {
                    if (_pnAdShow.GetScrollItemPointArray[i] != null &&
                        e.fromGameObj.Equals(_pnAdShow.GetScrollItemPointArray[i].GetPoint ))
                    {
                        _pnAdShow.OnPointClick(i);
                    }
                }
            }

            // 點選上方廣告圖片就構成連結
            // 取名方式 AD_NAME_PREFIX_XX (XX => int)
            if (e.fromGameObj.name.IndexOf("AD_NAME_PREFIX_") != -1)
            {
                string text = e.fromGameObj.name;
                // The ID is taken from the last textLen characters of the name. For
                // "AD_NAME_PREFIX_12" (17 characters), textLen is 17 − 15 = 2, so the substring
                // "12" gives ad ID 12. A suffix that is not a number is only logged.
                int textLen = e.fromGameObj.name.Length - "AD_NAME_PREFIX_".Length;
                string adIDStr = text.Substring(e.fromGameObj.name.Length - textLen, textLen);
                int adID = 0;
                if (int.TryParse(adIDStr, out adID))
                {
                    _pnAdShow.OnAdClick(adID);
                }
                else
                    Debug.Log("Select Table Slot last word isn't a ID");
            }
            #endregion
            //個人訊息
            if (e.fromGameObj.Equals(_btn_info))
            {
                // The profile request carries the player's own account ID. Opening the profile
                // also hides the rank hint badge.
                ArrayList list = new ArrayList();
                list.Add(cs_player_self_data.getInstance.full_show_info.accID);
                CommonSubject.Instance.SubjectNotify(1001, list);
                setHintShow(false);
            }
            else //好友訊息
            if (e.fromGameObj.Equals(_btn_friend))
            {
                cs_lobby_main.getInstance.showSNSBar();
            }
            else //贈送禮物
            if (e.fromGameObj.Equals(_btn_give_gift))
            {
                GiftSubject.Instance.SubjectNotify(1001, null);
            }
            else // 成長系統
            if (e.fromGameObj.Equals(_btn_tournament))
            {
                // Makes the same two calls as IsGoTournamentLobby: first it sends client action
                // 41, then it opens the tournament menu.
                cs_net_sender.getInstance.sendClientAction(41, 0, 0);
                cs_lobby_main.getInstance.ShowTournamentMenu();
            }
        
            else //購買金幣
            if (e.fromGameObj.Equals(_btn_inAppPurchase))
            {
                cs_main.getInstance.getCsIAP.requestPayment();
            }
            else //VIP
            if (e.fromGameObj.Equals(_btn_vip))
            {
                CommonSubject.Instance.SubjectNotify(1005, null);        
            }
            else //聊天室
            if (e.fromGameObj.Equals(_btn_chatRoom))
            {
                // The room is set to open first only from None (stand-by). Any other chat state is kept as
                // it is when the panel is shown.
                if (cs_main.getInstance.getChatMgr.Status == cs_chat_manager.ChatStatus.None)
                    cs_main.getInstance.getChatMgr.Status = cs_chat_manager.ChatStatus.RoomFirst;

                cs_lobby_main.getInstance.showChat();
            }
            else //集團
            if (e.fromGameObj.Equals(_btn_club))
            {
                // 等級偏低就跳等級提示訊息
                if (cs_player_self_data.getInstance.full_show_info.main_level < 15)
                {
                    // Players below main level 15 get a queued message built from these three
                    // arguments instead of the club notification. Players at level 15 or above
                    // open the club.
                    ArrayList arr = new ArrayList();
                    arr.Add(1);
                    arr.Add(7321);
                    arr.Add(false);
                    cs_main.getInstance.getCsMM.addMessage(1, arr, MsgUniqueType.NORMAL);
                }
                else
                {
                    ClubSubject.Instance.SubjectNotify(1000, null);
                }
            }
            else //集幣獎勵按鈕
            if (e.fromGameObj.Equals(_collect_bonus_info.getBtn))
            {
                // The collect-bonus request is sent only while the network is connected. Otherwise
                // the click does nothing.
                if (cs_net_sender.getInstance.isNetConnected())
                {
                    cs_net_sender.getInstance.sendClientAction(13, 0, 0);
                }
            }
            #region 遊戲按鈕
            else
            {
                // Tile search. _all_sort_id maps position i to a sort ID, and _btn_lobby is
                // indexed by that sort ID; null entries are skipped. A matched tile is resolved to
                // its slot ID and XML lobby data, and its game type and theme decide what happens
                // next.
                for (int i = 0; i < btn_lobby.Count; i++)
                {
                    if (_btn_lobby[_all_sort_id[i]] == null)
                        continue;
                    if (e.fromGameObj.Equals(_btn_lobby[_all_sort_id[i]].getBtn))
                    {
                        int nSlotID = cs_xml_data.getInstance.SortIDgetID(_all_sort_id[i]);
                        cs_lobby_data_xml xml_data = null;     //大台機制必須在選台前做區別
                        xml_data = cs_xml_data.getInstance.getLobbyData(nSlotID);
                        string gameType = xml_data.getType;
                        string slotTheme = xml_data.getTheme;
                        // Ads and the scroll bar are hidden for every matched tile. Only the
                        // "slots" game house turns the ads back on.
                        _pnAdShow.Hide();
                        _obj_scroll_bar.SetActive(false);
                        // Game-house tiles open a hall chosen by theme: "slots" sends 1013,
                        // "circleslots" sends 1014 and "viproom" sends 1008. An unknown theme
                        // opens nothing and leaves ads and scroll bar hidden. This path does not
                        // return here, so the loops below still run.
                        if (gameType == "gamehouse")
                        {
                            if (slotTheme == "slots")
                            {
                                LobbyTableSubject.Instance.SubjectNotify(1013, null);
                                _pnAdShow.Show();
                            }
                            else if (slotTheme == "circleslots")
                            {
                                LobbyTableSubject.Instance.SubjectNotify(1014, null);
                            }
                            else if (slotTheme == "viproom")
                            {
                                LobbyTableSubject.Instance.SubjectNotify(1008, null);
                            }
                        }
                        else
                        {
                            // Slot tiles are handled in order. A locked tile shows a message and
                            // logs an error. A downloaded tile joins the game area by bet ID, but
                            // only if the money check passes. Otherwise a download starts, but
                            // only when the download button's collider has a nonzero size. Every
                            // outcome returns true.
                            if (slotTheme == "slot") //此版本另做處理
                            {
                                if (_btn_lobby[_all_sort_id[i]].isLock)
                                {
                                    ArrayList arr = new ArrayList();
                                    arr.Add(0);
                                    arr.Add(2021);
                                    arr.Add(false);
                                    cs_main.getInstance.getCsMM.addMessage(1, arr, MsgUniqueType.NORMAL);
                                    Debug.LogError("鎖了應該就不能點選 " + cs_xml_data.getInstance.getBetID(xml_data.getSlot_id));
                                }
                                else if (_btn_lobby[_all_sort_id[i]].isDownload)
                                {
                                    if (GMethod.checkMoneyEnoughJoinGame())
                                    {
                                        GMethod.tryJoinGameArea(cs_xml_data.getInstance.getBetID(xml_data.getSlot_id));
                                    }
                                }
                                else if (_btn_lobby[_all_sort_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) //按步驟下載
                                {
                                    downloadBundle2(i);
                                }
                                return true;
                            } //slot
                            else if (_btn_game.ContainsKey(10000) && e.fromGameObj.Equals(_btn_game[10000].getBtn))
                            {
                                if (_btn_game[10000].isDownload)
                                {
                                    // ChangeSelevtTable2 hides the lobby and sends 1006 carrying
                                    // this key.
                                    ChangeSelevtTable2(10000);
                                }
                                else if (_btn_game[10000].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) //按步驟下載
                                {
                                    _btn_game[10000].setDownloadState(true);
                                    cs_main.getInstance.getCsAM.addDownloadFromWeb(10000);
                                }
                                return true;
                            } //SUPERSTAR
                            else if (_btn_game.ContainsKey(20000) && e.fromGameObj.Equals(_btn_game[20000].getBtn))
                            {
                                if (_btn_game[20000].isDownload)
                                {
                                    ChangeSelevtTable2(20000);
                                }
                                else if (_btn_game[20000].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) //按步驟下載
                                {
                                    _btn_game[20000].setDownloadState(true);
                                    cs_main.getInstance.getCsAM.addDownloadFromWeb(20000);
                                }
                                return true;
                            } //五龍戲珠
                            else if (_btn_game.ContainsKey(40000) && e.fromGameObj.Equals(_btn_game[40000].getBtn)) //樂透
                            {
                                if (_btn_game[40000].isDownload)
                                {
                                    // The lottery scene is loaded directly, with no money check.
                                    cs_main.getInstance.getPM.next_scene = "_InGameLottery";
                                    cs_main.getInstance.getPM.runScene("loadLotteryWithAssetbundle");
                                }
                                else if (_btn_game[40000].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) //按步驟下載
                                {
                                    _btn_game[40000].setDownloadState(true);
                                    cs_main.getInstance.getCsAM.addDownloadFromWeb(40000);
                                }
                                return true;
                            } //lottery
                            else if (_btn_game.ContainsKey(30000) && e.fromGameObj.Equals(_btn_game[30000].getBtn))
                            {
                                if (_btn_game[30000].isDownload)
                                {
                                    // After the money check, this game joins through
                                    // cs_main.tryJoinGameArea rather than the GMethod bet-ID path.
                                    if (GMethod.checkMoneyEnoughJoinGame())
                                    {
                                        cs_main.getInstance.tryJoinGameArea(9, 1, 0);
                                    }
                                }
                                else if (_btn_game[30000].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) //按步驟下載
                                {
                                    _btn_game[30000].setDownloadState(true);
                                    cs_main.getInstance.getCsAM.addDownloadFromWeb(30000);
                                }
                                return true;
                            }
                            else if (_btn_game.ContainsKey(60000) && e.fromGameObj.Equals(_btn_game[60000].getBtn))                  //賓果
                            {
                                if (_btn_game[60000].isDownload)
                                {
                                    // Opens the bingo lobby that is already instantiated next to
                                    // this panel.
                                    ShowBingoLobby(60000);
                                }
                                else if (_btn_game[60000].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) //按步驟下載
                                {
                                    _btn_game[60000].setDownloadState(true);
                                    cs_main.getInstance.getCsAM.addDownloadFromWeb(60000);
                                }
                                return true;
                            }
                            else if (_btn_game.ContainsKey(70000) && e.fromGameObj.Equals(_btn_game[70000].getBtn))                  //刮刮樂
                            {
                                // Scratch has no download or money check. It requests all scratch
                                // info, sets game_id 15 and loads the scene through the plain
                                // loader.
                                cs_net_sender.getInstance.sendAskGetScratchAllInfo();
                                cs_player_self_data.getInstance.table_Info.game_id = 15;
                                cs_main.getInstance.getPM.next_scene = "_InGameScratch";
                                cs_main.getInstance.getPM.runScene("loadScene");
                                return true;
                            } // SCRATH
                            else if (_btn_game.ContainsKey(80000) && e.fromGameObj.Equals(_btn_game[80000].getBtn))                  //賽馬
                            {
                                if (_btn_game[80000].isDownload)
                                {
                                    if (GMethod.checkMoneyEnoughJoinGame())
                                    {
                                        // game_id 16 is set before the scene change, and only when
                                        // the money check passes.
                                        cs_player_self_data.getInstance.table_Info.game_id = 16;
                                        cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
                                        cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
                                    }
                                }
                                else if (_btn_game[80000].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) //按步驟下載
                                {
                                    _btn_game[80000].setDownloadState(true);
                                    cs_main.getInstance.getCsAM.addDownloadFromWeb(80000);
                                }
                                return true;
                            }
                            else if (_btn_game.ContainsKey(80001) && e.fromGameObj.Equals(_btn_game[80001].getBtn))                 //大富翁
                            {
                                if (_btn_game[80001].isDownload)
                                {
                                    // This game shows the load page and sends its settings
                                    // request; no scene change happens in this branch.
                                    cs_main.getInstance.getNguiLoadPage.showLoadPage();
                                    cs_net_sender.getInstance.SendMonopolySettings();
                                }
                                else if (_btn_game[80001].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero)
                                {
                                    _btn_game[80001].setDownloadState(true);
                                    cs_main.getInstance.getCsAM.addDownloadFromWeb(80001);
                                }
                                return true;
                            }
                            else if (_btn_game.ContainsKey(90001) && e.fromGameObj.Equals(_btn_game[90001].getBtn))                  //MJ賓果
                            {
                                if (_btn_game[90001].isDownload)
                                {
                                    // Ads are hidden even if the money check then fails and no
                                    // scene loads.
                                    _pnAdShow.Hide();
                                    if (GMethod.checkMoneyEnoughJoinGame())
                                    {
                                        // game_id 20 is set before loading the bundle scene.
                                        cs_player_self_data.getInstance.table_Info.game_id = 20;
                                        cs_main.getInstance.getPM.next_scene = "_InGameMJBingo";
                                        //開始進入MJ賓果專案的遊戲世界
                                        cs_main.getInstance.getPM.runScene("loadMJBingoWithAssetbundle");
                                    }
                                }
                                else if (_btn_game[90001].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) //按步驟下載
                                {
                                    _btn_game[90001].setDownloadState(true);
                                    cs_main.getInstance.getCsAM.addDownloadFromWeb(90001);
                                }
                                return true;
                            }
                        }
                    }
                }
                // 一顆一顆找略顯笨重，因為我們是用字典去將點擊事件丟出去的
                // 資料丟進KeyValue Map裡面，反向找Key就變更慢，但是使用方便，現階段先這麼做
                for (int i = 0; i < _all_sort_id.Count; i++)
                {
                    // This second pass handles clicks on download buttons rather than tile
                    // buttons. The _btn_game checks do not depend on i, so they resolve on the
                    // first non-null tile. Only the last branch compares the click with tile i's
                    // own download button and passes position i to downloadBundle2. Key 70000 has
                    // no download branch.
                    if (_btn_lobby[_all_sort_id[i]] == null)
                        continue;
                    
                    if (_btn_game.ContainsKey(10000) && e.fromGameObj.Equals(_btn_game[10000].getBtnDownload)) //按步驟下載
                    {
                        _btn_game[10000].setDownloadState(true);
                        cs_main.getInstance.getCsAM.addDownloadFromWeb(10000);
                        return true;
                    }
                    else if (_btn_game.ContainsKey(20000) && e.fromGameObj.Equals(_btn_game[20000].getBtnDownload)) //按步驟下載
                    {
                        _btn_game[20000].setDownloadState(true);
                        cs_main.getInstance.getCsAM.addDownloadFromWeb(20000);
                        return true;
                    }    //五龍戲珠
                    else if (_btn_game.ContainsKey(40000) && e.fromGameObj.Equals(_btn_game[40000].getBtnDownload)) //按步驟下載
                    {
                        _btn_game[40000].setDownloadState(true);
                        cs_main.getInstance.getCsAM.addDownloadFromWeb(40000);
                        return true;
                    } //樂透
                    else if (_btn_game.ContainsKey(30000) && e.fromGameObj.Equals(_btn_game[30000].getBtnDownload)) //按步驟下載
                    {
                        _btn_game[30000].setDownloadState(true);
                        cs_main.getInstance.getCsAM.addDownloadFromWeb(30000);
                        return true;
                    }
                    else if (_btn_game.ContainsKey(60000) && e.fromGameObj.Equals(_btn_game[60000].getBtnDownload)) //按步驟下載
                    {
                        _btn_game[60000].setDownloadState(true);
                        cs_main.getInstance.getCsAM.addDownloadFromWeb(60000);
                        return true;
                    } //賓果
                    else if (_btn_game.ContainsKey(80000) && e.fromGameObj.Equals(_btn_game[80000].getBtnDownload)) //按步驟下載
                    {
                        _btn_game[80000].setDownloadState(true);
                        cs_main.getInstance.getCsAM.addDownloadFromWeb(80000);
                        return true;
                    } //賽馬
                    else if (_btn_game.ContainsKey(80001) && e.fromGameObj.Equals(_btn_game[80001].getBtnDownload)) //按步驟下載
                    {
                        _btn_game[80001].setDownloadState(true);
                        cs_main.getInstance.getCsAM.addDownloadFromWeb(80001);
                        return true;
                    } //大富翁
                    else if (_btn_game.ContainsKey(90001) && e.fromGameObj.Equals(_btn_game[90001].getBtnDownload)) //按步驟下載
                    {
                        _btn_game[90001].setDownloadState(true);
                        cs_main.getInstance.getCsAM.addDownloadFromWeb(90001);
                        return true;
                    }//MJ賓果
                    else if (e.fromGameObj.Equals(_btn_lobby[_all_sort_id[i]].getBtnDownload)) //所有slots遊戲按步驟下載
                    {
                        downloadBundle2(i);
                        return true;                      
                    }
                }
                    
            }
            #endregion
            return true;
        } // end click event
        else if (e.evnetType == NguiEventType.onPress)
        {
            // Pressing the ad drag area, or an ad image whose name contains the prefix followed by
            // an index below GetAdNum, hooks _pnAdShow's press and drag handlers onto that object
            // through UIEventListener. With three ads, names containing the prefix plus 0, 1 or 2
            // match.
            if (e.fromGameObj.Equals(_pnAdDragArea))
            {
                UIEventListener.Get(e.fromGameObj).onPress = _pnAdShow.OnPress;
                UIEventListener.Get(e.fromGameObj).onDrag = _pnAdShow.OnDrag;
            }
            else
            {
                for (int i = 0; i < _pnAdShow.GetAdNum; i++)
                {
                    if (e.fromGameObj.name.IndexOf("AD_NAME_PREFIX_" + i.ToString()) != -1)
                    {
                        Debug.Log("Here we GO!");
                        UIEventListener.Get(e.fromGameObj).onPress = _pnAdShow.OnPress;
                        UIEventListener.Get(e.fromGameObj).onDrag = _pnAdShow.OnDrag;
                        return true;
                    }
                }

            }
        }
        return false;
    } //V_OnNguiWndEvent

    /// <summary>
    /// Dispatches first on subject kind, then on notification code. A code only has meaning within
    /// its subject: 1000, for example, is handled differently for LOBBY_TABLE, COLLECT_BONUS, RANK
    /// and CHAT. Unlisted codes are ignored. Arguments are unboxed by position, so senders must
    /// supply exactly these types in this order.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        #region  LobbyTableSubject
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                case 1000:      // setProcess
                    // args[0] is a slot ID, translated to the bet ID that keys _btn_game. args[1]
                    // is the progress value and args[2] a flag, both passed to setProgress. A
                    // missing key ends the method. For key 80001 with the flag true, the tile's
                    // jackpot container is shown and its scroller reorganized.
                    int betID = cs_xml_data.getInstance.getBetID((int)args[0]);
                    if (!_btn_game.ContainsKey(betID))
                        return;
                    _btn_game[betID].setProgress((int)args[1], (bool)args[2]);
                    if (betID == 80001 && (bool)args[2])
                    {
                        _btn_game[betID].getBtn.transform.Find("GameJPContainer").gameObject.SetActive(true);
                        FenmeRel_Scroller temp = _btn_game[betID].getBtn.GetComponentInChildren<FenmeRel_Scroller>();
                        temp.Reorganize();
                    }
                    break;

                case 1001:
                    int betID2 = cs_xml_data.getInstance.getBetID((int)args[0]);
                    if (!_btn_game.ContainsKey(betID2))
                        return;
                    _btn_game[betID2].setDownloadState(false);
                    break;

                case 1002:
                    // Unlike 1000 and 1001, this case uses args[0] directly as the _btn_game key,
                    // with no bet-ID translation. The unlock mark is cleared. If checkCacheData
                    // reports cached data, progress is set to 100 with the flag on.
                    int gameHouseID = (int)args[0];
                    if (!_btn_game.ContainsKey(gameHouseID))
                        return;
                    _btn_game[gameHouseID].setUnlockLevel(false);
                    if (checkCacheData(gameHouseID, false))
                    {
                        _btn_game[gameHouseID].setProgress(100, true);
                    }
                    break;

                case 1003:
                    setGameBtnVisible((int)args[0], true);	// giveGame時候雖然是true但是後面會檢查setDownloadState
                    break;
                
                case 1004:
                    setGameBtnVisible((int)args[0], true);
                    break;
                

                case 1006:
                    // Leaves the lobby page for a hall opened by ChangeSelevtTable2. The title is
                    // hidden, last_house is reset to NONE and the lobby panel is turned off.
                    _obj_choose_text.SetActive(false);
                    cs_ngui_top_bar.last_house = cs_ngui_top_bar.LASTHOUSE.NONE;
                    _panelGameObj.SetActive(false);
                    break;

                case 1007:          // 回普通大廳
                    // Returns to the normal lobby. It plays background music 2, shows the panel,
                    // hides the hall view, and restores ads and the scroll bar. The VIP buttons
                    // are reset only when VIPSLOTS_OPEN is set.
                    cs_main.getInstance.getCsAudioM.playBGMusic(2);
                    cs_ngui_top_bar.last_house = cs_ngui_top_bar.LASTHOUSE.NONE;
                    _obj_choose_text.SetActive(false);
                    _panelGameObj.SetActive(true);
                    setGameHouseShow(false);
                    if (GameConfig.VIPSLOTS_OPEN)
                    {
                        //vip大厅按钮开关
                        setVipLobbyShow(false);
                    }
                    _pnAdShow.Show();
                    _obj_scroll_bar.SetActive(true);
                    break;

                case 1008:  // 其他遊戲大廳
                    // Enters the VIP hall. It shows the title, plays music 8 and shows the VIP
                    // button whatever VIPSLOTS_OPEN says, which also hides the club and tournament
                    // buttons.
                    _obj_choose_text.SetActive(true);
                    cs_main.getInstance.getCsAudioM.playBGMusic(8);
                    cs_ngui_top_bar.last_house = cs_ngui_top_bar.LASTHOUSE.NONE;
                    setGameHouseShow(true);
                    setVipLobbyShow(true);
                    break;

                #region use_in_game_bundle
                // 因為只能在dll外部去呼叫 所以只能用這個方法
                // 這個notify是只呼叫update的部分
                // 在樂透內部沒辦法做到這部分，所以只能在這邊動手腳
                case 1009:
                    // Only refreshes the lottery tile's "text" label. It returns early when the
                    // bet ID for 40000 is -1. The label shows the remaining time when the user has
                    // bought and _nLastTime is nonzero, and is emptied otherwise.
                    if (cs_xml_data.getInstance.getBetID(40000) == -1)
                        return;
                    if (cs_main.getInstance.getCsLo._nType == (int)DEF_LOTTERY_STATE.ALREADY_BUY && cs_main.getInstance.getCsLo._nLastTime != 0)        // 如果user購買過 然後大於第零期
                    {
                        _btn_game[cs_xml_data.getInstance.getBetID(40000)].root.transform.Find("text").GetComponent<UILabel>().text = GMethod.getWordTimeFromSec(cs_main.getInstance.getCsLo._nLastTime, 1);
                    }
                    else
                    {
                        _btn_game[cs_xml_data.getInstance.getBetID(40000)].root.transform.Find("text").GetComponent<UILabel>().text = string.Empty;
                    }
                    break;
                #endregion

                case 1010:
                    // 這邊改為開啟Bundle中的Ngui元件 以及改變Ngui動畫
                    _panelGameObj.transform.parent.Find("panel_bingo_lobby(Clone)").gameObject.SetActive(true);
                    // The bingo lobby is found under this panel's parent by its instantiated name,
                    // so it must exist before this notification arrives.
                    _panelGameObj.SetActive(false);
                    break;

                case 1013:  // slot大廳
                    // The slot hall shows the title, plays music 9 and switches to the hall view
                    // with the scroll bar hidden.
                    _obj_choose_text.SetActive(true);
                    cs_ngui_top_bar.last_house = cs_ngui_top_bar.LASTHOUSE.NONE;   
                    cs_main.getInstance.getCsAudioM.playBGMusic(9);
                    _panelGameObj.SetActive(true);
                    _obj_scroll_bar.SetActive(false);
                    setGameHouseShow(true);
                    if (GameConfig.VIPSLOTS_OPEN)
                    {
                        setVipLobbyShow(false);
                    }
                    break;

                case 1014:          // 轉轉大廳
                    // Same as 1013, except that the ads are also hidden.
                    _obj_choose_text.SetActive(true);
                    cs_ngui_top_bar.last_house = cs_ngui_top_bar.LASTHOUSE.NONE;
                    cs_main.getInstance.getCsAudioM.playBGMusic(9);
                    _panelGameObj.SetActive(true);
                    _obj_scroll_bar.SetActive(false);
                    setGameHouseShow(true);
                    _pnAdShow.Hide();
                    if (GameConfig.VIPSLOTS_OPEN)
                    {
                        setVipLobbyShow(false);
                    }
                    break;


                #region 遊戲隨意調動尋找房間
                case 1015:
                    // Same as 1006, plus CommonSubject 1035 and hiding the loading page opened
                    // elsewhere.
                    CommonSubject.Instance.SubjectNotify(1035, null);
                    _obj_choose_text.SetActive(false);
                    cs_ngui_top_bar.last_house = cs_ngui_top_bar.LASTHOUSE.NONE;
                    _panelGameObj.SetActive(false);
                    cs_main.getInstance.getNguiLoadPage.hideLoadPage();
                    break;
                #endregion

                #region 大富翁遊戲中(非大廳)的JP部分
                case 1016:      //遊戲中(非大廳)的JP
                    int type = (int)args[0];	//1是銅，2是銀
                    double endValue = (double)args[1];
                    // Only types 1 and 2 update. Type 1 uses the GameJP_MonopolyC child and type 2
                    // uses GameJP_MonopolyD. args[1] must be a boxed double. If the child is not
                    // found under the 80001 tile, the case does nothing.
                    if (type == 1 || type == 2)
                    {
                        string jpText = type == 1 ? "GameJP_MonopolyC" : "GameJP_MonopolyD";
                        Transform findJPScrollValue = _btn_game[80001].getBtn.transform.Find("GameJPContainer/Content/" + jpText);
                        if(findJPScrollValue != null )
                        {
                            findJPScrollValue.GetComponentInChildren<cs_scroll_value>().PlayScrollValue(endValue);
                        }
                    }
                    break;
                    #endregion
            }
        } //LOBBY_TABLE
        #endregion

        #region collect bonus
        else if (suject.getSubjectKind() == SubjectKind.COLLECT_BONUS)
        {
            switch (notify_kind)
            {
                case 1000:
                    // 1000 disables the button and shows args[0] as the time text. 1001 makes it
                    // claimable. 1002 plays the coin particles.
                    _collect_bonus_info.canNotTake(args[0].ToString());
                    break;

                case 1001:
                    _collect_bonus_info.canTake();
                    break;

                case 1002:
                    _collect_bonus_info.playCoinEffect();
                    break;
            }
        }
        #endregion

        #region gift
        else if (suject.getSubjectKind() == SubjectKind.GIFT)
        {
            switch (notify_kind)
            {
                case 1007:
                    // Counts arrive as strings in args[0]. The gift count goes to the gift badge
                    // and the friend-request count to the friend badge.
                    setGiftNotifyNum(args[0].ToString());
                    break;
                case 1013:
                    setFriendRequestNotifyNum(args[0].ToString());
                    break;
            }
        }
        #endregion

        #region rank
        else if (suject.getSubjectKind() == SubjectKind.RANK)
        {
            switch (notify_kind)
            {
                case 1000:
                    // Re-evaluates the rank badge whenever the rank subject sends 1000.
                    CheckShowRankHint();
                    break;
            }
        }
        #endregion

        #region chat
        else if (suject.getSubjectKind() == SubjectKind.CHAT)
        {
            switch (notify_kind)
            {
                case 1001:
                    // Lights the chat button only under callChatBtnShine's conditions.
                    callChatBtnShine();
                    break;

                case 1000:      //聊天關閉
                    // A result of 0 reopens chat; any other value closes it and clears the chat
                    // buffer. isFirst is false here, so reopening never changes the chat status.
                    int result = (int)args[0];
                    setChatOpen(result == 0 ? true : false, false);
                    break;

                
            }
        }
        #endregion

        #region club
        else if (suject.getSubjectKind() == SubjectKind.CLUB)
        {
            switch (notify_kind)
            {
                case 1031:
                    // 1031 carries the server's open flag as a boxed bool. Codes 1032 and 1035
                    // both carry the club notification count.
                    bool open = (bool)args[0];
                    SetClubOpen(open);
                    if(GameConfig.DEBUG)
                        Debug.Log("club button is " + open + "by server");
                    break;
                case 1032:
                case 1035:
                    int num = (int)args[0];
                    setClubNotifyNum(num);
                    break;
            }
        }
        #endregion
    } //onBridge

    protected override void V_postVisible(bool isVisible)
    {
    } //V_postVisible

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// Only enables or disables the button. Its visibility is controlled separately by
    /// setVipLobbyShow.
    /// </summary>
    private void SetClubOpen(bool open)
    {
        _btn_club.GetComponent<UIButton>().isEnabled = open;
    }

    /// <summary>
    /// Always turns the shine off first. Opening with isFirst true, as V_Create does, sets
    /// RoomFirst when a lobby instance exists and RoomID is at least 1. Closing clears the chat
    /// buffer.
    /// </summary>
    private void setChatOpen(bool open, bool isFirst = true)
    {
        _btn_chatRoom.GetComponent<UIButton>().isEnabled = open;
        setChatBtnShine(false);
        if (open)
        {
            // IsInstance is checked first, so getInstance is only read once an instance exists.
            if (cs_lobby_main.IsInstance &&
                cs_lobby_main.getInstance != null &&
                isFirst &&
                cs_main.getInstance.getChatMgr.RoomID >= 1)       // 解鎖前可以去聊天室逛逛
            {
                cs_main.getInstance.getChatMgr.Status = cs_chat_manager.ChatStatus.RoomFirst;
            }
                
        }
        else
        {
            cs_main.getInstance.getChatMgr.clearChatBuf();
        }
    }

    //chat 
    public void callChatBtnShine()
    {
        // Nothing changes while chat is stopped. Otherwise the shine is on when the chat window is
        // not visible, and off when it is.
        if (!cs_main.getInstance.getChatMgr.IsStopChat)
        {
            if (!cs_lobby_main.getInstance.getNguiChat.visible)
            {
                setChatBtnShine(true);
            }
            else
                setChatBtnShine(false);
        }
    }

    /// <summary>
    /// 點擊聊天室之後，關閉此shine效果
    /// </summary>
    /// <param name="shine"></param>
    public void setChatBtnShine(bool shine)
    {
        // The shine is the button's BackgroundShine child, toggled by active state.
        _btn_chatRoom.transform.Find("BackgroundShine").gameObject.SetActive(shine);
    }

    #region Sprite Shadow和陰影的圖
    /// <summary>
    /// 顯示或隱藏陰影圖
    /// </summary>
    private void IconShadowShow(bool isShow)
    {
        // Sets every slot filled in V_Create, all to the same state.
        for (int i = 0; i < _icon_shadows.Length; i++)
            _icon_shadows[i].SetActive(isShow);
    }
    #endregion


    #region SetShowDetail
    /// <summary>
    /// 切換遊戲廳與大廳頁面的顯示
    /// </summary>
    private void setGameHouseShow(bool show)
    {
        // Showing a hall first sends CommonSubject 1035. The drag panel and every page object are
        // hidden while a hall is shown and restored when it is not. panel_drag is bound again on
        // each call.
        if(show)
            CommonSubject.Instance.SubjectNotify(1035, null);
        GameObject b = bindGameObject("panel_drag");
        b.SetActive(!show);
        for (int i = 0; i < _page_data.Count; i++)
        {
            _page_data[i].SetActive(!show);
        }
    }

    /// <summary>
    /// The VIP button and the club/tournament pair are shown alternately. With true, the VIP button
    /// appears and club and tournament are hidden; with false, the reverse. False therefore shows
    /// the tournament button even when V_Create left it hidden because TOURNAMENT_LOBBY was off.
    /// </summary>
    private void setVipLobbyShow(bool show)
    {
        //vip小廳按鍵是否顯示
        _btn_vip.SetActive(show);

        //vip入口按钮关闭状态下
        _btn_club.SetActive(!show);
        _btn_tournament.SetActive(!show);
    }

    /// <summary>
    /// Always passes true to the base as vipEnable, whatever value the caller gives.
    /// </summary>
    protected override void setGameBtnVisible(int index, bool vipEnable = true)
    {
        base.setGameBtnVisible(index, true);
    }
    #endregion


    #region 通知相關
    /// <summary>
    /// 集團通知小數字
    /// </summary>
    private void setClubNotifyNum(int num)
    {
        // A count of 0 hides the badge; any other value shows it as text. A count of 3 shows "3".
        if (num != 0)
        {
            _obj_club_notify.transform.Find("Label_notify").GetComponent<UILabel>().text = num.ToString();
            _obj_club_notify.SetActive(true);
        }
        else
            _obj_club_notify.SetActive(false);

    }

    /// <summary>
    /// 顯示通知小數字數量
    /// <param name="num">數量</param>
    /// </summary>
    private void setGiftNotifyNum(string num)
    {
        // Only the exact string "0" hides the badge; any other string is shown as is.
        if (!num.Equals("0"))
        {
            _obj_gift_notify.transform.Find("Label_notify").GetComponent<UILabel>().text = num;
            _obj_gift_notify.SetActive(true);
        }
        else
            _obj_gift_notify.SetActive(false);

    }

    /// <summary>
    /// 顯示好友請求數量
    /// <param name="num">數量</param>
    /// </summary>
    private void setFriendRequestNotifyNum(string num)
    {
        // Same rule as the gift badge: only "0" hides it.
        if (!num.Equals("0"))
        {
            _obj_friend_request_notify.transform.Find("Label_notify").GetComponent<UILabel>().text = num;
            _obj_friend_request_notify.SetActive(true);
        }
        else
            _obj_friend_request_notify.SetActive(false);
    }
    #endregion

    /// <summary>
    /// 可領獎時顯示領獎文字，排名在1到50000之間時顯示名次，其餘不顯示提示
    /// </summary>
    private void CheckShowRankHint()
    {
        // Without a rank manager the method returns at once and the badge keeps its current state.
        cs_rank_manager RM = cs_main.getInstance.getCsRM;
        if (RM == null)
            return;
        // 已開過排行榜就不再顯示提示
        if (RM.HasBeenOpenRank)
        {
            setHintShow(false);
            return;
        }
        // A claimable award takes priority over the rank. With CanAward true and rank 120, the
        // badge shows localized string 260 as words, not 120. Without an award, a rank from 1 to
        // 50000 is shown as a number. Zero, negative and larger ranks hide the badge.
        int rank = RM.RankThisWeek;
        bool canAward = RM.CanAward;
       
        if (canAward)
        {
            showRankHintText(GMethod.getLocalizeString("260"), false);
        }
        else if (rank > 0 && rank <= 50000)
        {
            string rankText = cs_rank_def.GetRankStr(rank);
            showRankHintText(rankText, true);
        }
        else
        {
            setHintShow(false);
          
        }

    }


    /// <summary>
    /// 提示按鈕有兩種型態：顯示名次數字，或顯示文字
    /// </summary>
    /// <param name="strRank"></param>
    private void showRankHintText(string strRank , bool isNum)
    {
        // Writes to Label_notify_num for a rank number, or to Label_notify_word for text, then
        // activates that label. The whole badge is shown at the end either way.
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

    private void setHintShow(bool bShow)
    {
        // Toggles the whole badge. The two inner labels keep their own active states.
        _obj_rank_info.SetActive(bShow);
    }


    #region 遊戲隨意調動尋找房間
    /// <summary>
    /// 切換到指定的遊戲廳
    /// </summary>
    /// <param name="gameType"></param>
    private void ChangeSelevtTable2(int gameType)
    {
        // Hides the lobby panel and the scroll bar, then sends LobbyTableSubject 1006 with the
        // hall key as its only argument.
        CommonSubject.Instance.SubjectNotify(1035, null);
        _panelGameObj.SetActive(false);
        _obj_scroll_bar.SetActive(false);
        ArrayList arr = new ArrayList();
        arr.Add(gameType);
        LobbyTableSubject.Instance.SubjectNotify(1006, arr);
    }

    // User是否有需要回到上一個遊戲廳
    public void IsGoToSelectTable2()
    {
        // Resets the flag to true before deciding, so an earlier clear is undone.
        backlasthouse = true;
        int lastGameType = cs_player_self_data.getInstance.lastGameTypeID;
        // lastGameTypeID 4 maps to key 20000 and 5 maps to key 10000. That hall is then opened and
        // the flag cleared. The initial 0 is never used, because only 4 or 5 enter this branch.
        if (lastGameType == 4 || lastGameType == 5)
        {
            int gameType = 0;       // 0是正常大廳
            // 4 代表來自slot大廳
            if (lastGameType == 4)
                gameType = 20000;
            // 5 代表來自轉轉大廳
            if (lastGameType == 5)
                gameType = 10000;
            ChangeSelevtTable2(gameType);
            backlasthouse = false;
        }
        // 63 returns to the normal lobby through 1007 and CommonSubject 1034, and clears the flag.
        // Any other type leaves the flag true for BackLastHouse.
        if (lastGameType == 63)
        {
            LobbyTableSubject.Instance.SubjectNotify(1007, null);
            CommonSubject.Instance.SubjectNotify(1034, null);
            backlasthouse = false;
        }
    }

    /// <summary>
    /// 上一個遊戲是VIP機台時回到VIP大廳
    /// </summary>
    public void IsGoToSelectVipTable()
    {
        // Acts only for lastGameTypeID 3 or 10, with a recorded slot ID other than -1 that
        // isVipSlot reports as above zero. It then shows the VIP buttons, clears the flag and
        // sends 1008.
        int lastGameType = cs_player_self_data.getInstance.lastGameTypeID;
        if (lastGameType == 3 || lastGameType == 10)
        {
            int isSlotID = cs_player_self_data.getInstance.lastGameSlotID;
            if (isSlotID != -1)
            {
                bool isVipSlot = cs_xml_data.getInstance.isVipSlot(isSlotID) > 0 ? true : false;
                if (isVipSlot)
                {
                    setVipLobbyShow(true);
                    backlasthouse = false;
                    LobbyTableSubject.Instance.SubjectNotify(1008, null);
                }
            }
        }
    }

    /// <summary>
    /// 賓果房
    /// </summary>
    /// <param name="gameType"></param>
    public void ShowBingoLobby(int gameType)
    {
        // Sends 1035, activates the instantiated bingo lobby found under the parent, then sends
        // 1010 with the key. The 1010 case in V_OnNguiBridge activates the same object again and
        // hides the lobby panel.
        CommonSubject.Instance.SubjectNotify(1035, null);
        //取得Parent 並且找到已經實體化的Bundle Lobby 開啟Active
        _panelGameObj.transform.parent.Find("panel_bingo_lobby(Clone)").gameObject.SetActive(true);
        ArrayList arr = new ArrayList();
        arr.Add((int)gameType);
        LobbyTableSubject.Instance.SubjectNotify(1010, arr);
    }

    public void IsGoToBingoLobby()
    {
        // lastGameTypeID 11 reopens the bingo lobby with key 60000 and clears the flag.
        int lastGameType = cs_player_self_data.getInstance.lastGameTypeID;
        if (lastGameType == 11)
        {
            int gameType = 60000;
            backlasthouse = false;
            ShowBingoLobby(gameType);
        }
    }
    #endregion
    //成長系統
    public bool IsGoTournamentLobby()
    {
        // 不在大廳進遊戲時不用執行
        if (!cs_player_self_data.getInstance.isTournamentStarGo)
        {
            // Returns false and does nothing unless isTournamentStarGo is set.
            return false;
        }
            
        // 回到大廳flag啟動，馬上發request取得資料
        cs_player_self_data.getInstance.isTournamentStarGo = false;
        // The flag is cleared before the request is sent, so each setting opens the menu only
        // once.
        cs_net_sender.getInstance.sendClientAction(41, 0, 0);
        cs_lobby_main.getInstance.ShowTournamentMenu();


        return true;
    }

    #region 回到上一個遊戲廳
    /// <summary>
    /// Acts only while backlasthouse is true. The hall is chosen from cs_ngui_top_bar.last_house:
    /// NONE sends 1007 plus CommonSubject 1034, SLOT sends 1013, CIRCLE_SLOT sends 1014 and
    /// VIP_SLOT sends 1008. Those LOBBY_TABLE cases themselves reset last_house to NONE.
    /// </summary>
    public void BackLastHouse()
    {
        int lastGameType = cs_player_self_data.getInstance.lastGameTypeID;
        // 回到上次遊戲的狀況 正常大廳
        if (backlasthouse)
        {
            switch (cs_ngui_top_bar.last_house)    	// 這邊的Last House對應到跳出廳的按下去後方法
            {
                case cs_ngui_top_bar.LASTHOUSE.NONE:
                    LobbyTableSubject.Instance.SubjectNotify(1007, null);
                    CommonSubject.Instance.SubjectNotify(1034, null); 
                    break;
                case cs_ngui_top_bar.LASTHOUSE.SLOT: 
                    LobbyTableSubject.Instance.SubjectNotify(1013, null);
                    break;
                case cs_ngui_top_bar.LASTHOUSE.CIRCLE_SLOT:
                    LobbyTableSubject.Instance.SubjectNotify(1014, null);
                    break;
                case cs_ngui_top_bar.LASTHOUSE.VIP_SLOT: 
                    LobbyTableSubject.Instance.SubjectNotify(1008, null);
                    break;

            }
        }
    }
    #endregion
}
