/*
 * Shows the daily-quest panel: it builds one row per quest from server data, keeps the rows'
 * buttons in step with status pushes, and acts on the buttons a player clicks. The server's quest
 * list arrives through the DAILYQUEST observer. It is turned into quest_info records keyed by
 * server ID, ordered, and then laid out as prefab rows and divider lines in a grid. Clicks are
 * matched back to a record by comparing GameObjects. A one-second timer counts down _times, and
 * the label shows that value when a NOTIFY_UPDATE_TIME notice arrives. Leaving for a game is done
 * in two steps: a Goto click stores _game_id and _slot_id, and a later LOBBY_TABLE MESSAGE_1500
 * notice uses them to join.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 類別:cs_ngui_dailyquest
/// </summary>
public class cs_ngui_dailyquest : cs_ngui_base
{
    /// <summary>
    /// Holds one quest's server data and the row objects that show its state. init fills the data
    /// and initObject fills the objects. initObject must run before UpdateInfo, because UpdateInfo
    /// calls SetActive on the stored objects.
    /// </summary>
    public class quest_info
    {
        /// <summary>
        /// Server-side quest key. It is also the key in _saveIDtoInfo and is sent back in an award
        /// request.
        /// </summary>
        private int _ID;
        /// <summary>
        /// Key into cs_xml_data's daily-quest table, which supplies the block, game ID, texts,
        /// reward type and params.
        /// </summary>
        private int _xmlID;
        /// <summary>
        /// Theme chosen by the server; 0 means none. A Goto click then goes to the slot lobby
        /// instead of a specific slot.
        /// </summary>
        private int _themeID;
        /// <summary>
        /// Status as received: 0 shows Goto, 1 shows Award, 2 shows Awarded.
        /// </summary>
        private int _status;
        /// <summary>
        /// Server value. It is shown through %S1 in the row texts, divided by 100 for blocks 1 and
        /// 8.
        /// </summary>
        private int _value;
        
        /// <summary>
        /// Status objects for the row; at most one of these four is made visible by UpdateInfo.
        /// </summary>
        private GameObject _quest_Goto;
        private GameObject _quest_Award; 
        private GameObject _quest_Awarded;
        private GameObject _quest_NoGoto;
        /// <summary>
        /// Item-card button. UpdateInfo never toggles it; only setDayQuizInfo does.
        /// </summary>
        private GameObject _quest_ItemCard;

        /// <summary>
        /// 取得ID
        /// </summary>
        /// <returns></returns>
        public int getID { get { return _ID; } }
        /// <summary>
        /// 取得xmlID
        /// </summary>
        /// <returns></returns>
        public int getXmlID { get { return _xmlID; } }
        /// <summary>
        /// 取得themeID
        /// </summary>
        /// <returns></returns>
        public int getThemeID { get { return _themeID; } }

        /// <summary>
        /// 取得status
        /// </summary>
        /// <returns></returns>
        public int getStatus { get { return _status; } }
     
        /// <summary>
        /// 取得Value
        /// </summary>
        /// <returns></returns>
        public int getValue { get { return _value; } }

        /// <summary>
        /// 取得前往按鈕物件
        /// </summary>
        /// <returns></returns>
        public GameObject getBtn_Goto { get { return _quest_Goto; } }

        /// <summary>
        /// 取得領獎按鈕物件
        /// </summary>
        /// <returns></returns>
        public GameObject getBtn_Award { get { return _quest_Award; } }

        /// <summary>
        /// 取得狀態已領獎物件
        /// </summary>
        /// <returns></returns>
        public GameObject getAwarded { get { return _quest_Awarded; } }

        /// <summary>
        /// 取得狀態未到物件
        /// </summary>
        /// <returns></returns>
        public GameObject getNoGoto { get { return _quest_NoGoto; } }
        /// <summary>
        /// ItemCard按鈕
        /// </summary>
        public GameObject getBtn_ItemCard { get { return _quest_ItemCard; } }

        /// <summary>
        /// 初始化資料
        /// </summary>
        /// <param name="ID">ID</param>        
        /// <param name="Xml_ID">xmlID</param>
        /// <param name="Theme_ID" >themeID</param>
        /// <param name="Status">status</param>
        /// <param name="Value">Value</param>
        public void init(int ID, int Xml_ID, int Theme_ID, int Status, int Value
          )
        {
            // Plain copy of the server fields; no checks are done here.
            _ID = ID;
            _xmlID = Xml_ID;
            _themeID = Theme_ID; 
            _status = Status;
            _value = Value; 
        }

        /// <summary>
        /// 初始化GameObject
        /// </summary>
        /// <param name="btn_goto">取得前往按鈕物件</param>
        /// <param name="btn_award">取得領獎按鈕物件</param>
        /// <param name="obj_awarded">取得狀態已領獎物件</param>
        /// <param name="obj_nogoto">取得狀態未到物件</param>
        public void initObject(GameObject btn_goto, GameObject btn_award,
          GameObject obj_awarded, GameObject obj_nogoto, GameObject btn_ItemCard)
        {
            // References into the row instantiated by setDayQuizInfo. They are destroyed with the
            // row in RemoveAllFromQuestList.
            _quest_Goto = btn_goto;
            _quest_Award = btn_award; 
            _quest_Awarded = obj_awarded;
            _quest_NoGoto = obj_nogoto;
            _quest_ItemCard = btn_ItemCard;
        }

        /// <summary>
        /// 更新Quest_info狀態
        /// </summary>
        /// <param name="Status">狀態</param>
        public void UpdateInfo(int Status)
        {
            // Shows exactly one of Goto, Award or Awarded for statuses 0 to 2. Any other status
            // matches no case and leaves the current visibility as it is.
            switch(Status)
            {
                case 0:
                    _quest_Goto.SetActive(true);
                    _quest_Award.SetActive(false);
                    _quest_Awarded.SetActive(false);
                    _quest_NoGoto.SetActive(false);
                    break;
                case 1:
                    _quest_Goto.SetActive(false);
                    _quest_Award.SetActive(true);
                    _quest_Awarded.SetActive(false);
                    _quest_NoGoto.SetActive(false);
                    break;
                case 2:
                    _quest_Goto.SetActive(false);
                    _quest_Award.SetActive(false);
                    _quest_Awarded.SetActive(true);
                    _quest_NoGoto.SetActive(false);
                    break; 
            }
            // The overrides below only act on status 0 and replace Goto with the NoGoto marker.
            // This happens for xml ID 1 and for the three game IDs listed.
            cs_dailyquest_xml CsDQX = cs_xml_data.getInstance.GetDailyQuestData(_xmlID);
            if (_xmlID == 1 && Status == 0)
            {               
                _quest_Goto.SetActive(false);
                _quest_NoGoto.SetActive(true);
            }

            if (cs_xml_data.getInstance.GetDailyQuestData(_xmlID).GetGame_ID == "FishHunter" && Status == 0)
            {
                _quest_Goto.SetActive(false);
                _quest_NoGoto.SetActive(true);
            }

            if (cs_xml_data.getInstance.GetDailyQuestData(_xmlID).GetGame_ID == "FishHunter2" && Status == 0)
            {
                _quest_Goto.SetActive(false);
                _quest_NoGoto.SetActive(true);
            }

            if (cs_xml_data.getInstance.GetDailyQuestData(_xmlID).GetGame_ID == "XiangqiMJ" && Status == 0)
            {
                _quest_Goto.SetActive(false);
                _quest_NoGoto.SetActive(true);
            }

            // Block 2 hides all four status objects whatever the status, matching the row set up
            // for block 2 in setDayQuizInfo.
            if (CsDQX.getBlock == 2)
            {
                _quest_Goto.SetActive(false);
                _quest_Award.SetActive(false);
				_quest_Awarded.SetActive(false);
                _quest_NoGoto.SetActive(false);
            }
        } 
    } 


    /// <summary>
    /// 類別:cs_ngui_dailyquest constructor
    /// </summary>
    public cs_ngui_dailyquest() : base(false, false, null)
    {
        // Prefab path the base class loads for this panel; the row and line prefabs are loaded
        // separately.
        _prefabName = "activity/dailyQuest/panel_dailyquest";
        _pixelPerfect = false;

        // Subscribes to the four subjects whose notices reach V_OnNguiBridge. Without a
        // subscription, that subject's events are never seen here.
        attachObesrvCb(PlayInfoObs.Instance);
        attachObesrvCb(CommonObs.Instance);
        attachObesrvCb(DailyQuestObs.Instance);
        attachObesrvCb(LobbyTableObs.Instance);
    }

    /// <summary>
    /// V_Create
    /// </summary>
    protected override void V_Create()
    {
        // The timer fires onDecSec every 1000 ms. It is enabled and then stopped at once, so it
        // stays idle until SERVER_INFO or setRemainSec starts it.
        daily_timer = new PELMEVOTimer();
        daily_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.onDecSec);
        daily_timer.Interval = 1000.0F;
        daily_timer.Enabled = true;
        daily_timer.Stop();

        //QuestList
        _grid = base.bindGameObject("obj_quest_list/obj_scroll_view/grid");
        _btn_x = base.bindGameObject("button_x");       
        _time = _panelGameObj.transform.Find("Label_time_number").GetComponent<UILabel>();        
        base.setOrder(DefNguiOrder.DAILYQUEST);
        // Starts hidden; COMMON_UI_1040 shows it.
        visible = false;        
    }

    /// <summary>
    /// 方法:_OnNguiWndEvent
    /// </summary>
    /// <param name="e">e</param>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {   
        // Any click reaches the return true after the loop, so every click on this panel is
        // treated as handled. Other event types return false.
        if (e.evnetType == NguiEventType.onClick)
        {
            #region close button
            if (e.fromGameObj.Equals(_btn_x))
            {
                EscapeHandle();
                return true; // 這句話代表,這個按鈕的event已經被接住了
            }
            #endregion

            // Walks keys 1 to Count, so it expects the quest keys to run from 1 with no gaps.
            // Clicks are matched by object identity, so the sorted row order does not matter here.
            for (int QuestID = 1; QuestID < (_saveIDtoInfo.Count + 1); QuestID++)
            {
                #region Q_Btn_Goto
                if (e.fromGameObj.Equals(_saveIDtoInfo[QuestID].getBtn_Goto))
                {
                    // Set so that the later MESSAGE_1500 notice may join a game. The panel leaves
                    // the escape stack before it is hidden.
                    _join_game = true;
                    EscapeManager.Instance.Unregister(this);
                    int _QID = _saveIDtoInfo[QuestID].getXmlID;
                    int Theme_ID = _saveIDtoInfo[QuestID].getThemeID;

                    cs_dailyquest_xml CsDQX = cs_xml_data.getInstance.GetDailyQuestData(_QID);
                    string Game_ID = CsDQX.GetGame_ID;
                    // Param 2 of the quest's xml entry picks the destination. Values 0 to 9 have
                    // cases. Values outside that range only lead to the close step below.
                    long _block = CsDQX.getParam(2);

                    if (_block >= 0 && _block <= 9)
                    {
                        switch ((int)_block)
                        {
                            case 0: // 狀態0
                                // With no theme, _block is changed to 1. That makes the close step
                                // below run, just as a direct lobby quest would.
                                if (Theme_ID == 0) // 沒有指定主題
                                {
                                    _block = 1;    // 改為由玩家自己進入Slot大廳
                                    GotoSlotLobby();
                                }
                                else // 有指定主題,進Slot
                                {
                                    // 依據ID給Slot遊戲值
                                    if (Game_ID == "Mario")
                                    {
                                        _game_id = 7;
                                    }
                                    else if (Game_ID == "NineSquare")
                                    {
                                        _game_id = 8;
                                    }
                                    else if (Game_ID == "Sherlock")
                                    {
                                        _game_id = 19;
                                    }
                                    else if (Game_ID == "Classic")
                                    {
                                        _game_id = 14;
                                    }
                                    else if (Game_ID == "Match3")
                                    {
                                        _game_id = 10;
                                    }
                                    else if (Game_ID == "Pachislot")
                                    {
                                        _game_id = 12;
                                    }
                                    else if (Game_ID == "Match4")
                                    {
                                        _game_id = 17;
                                    }
                                    else if (Game_ID == "NSExtra")
                                    {
                                        _game_id = 19;
                                    }
                                    else if (Game_ID == "Cluster")
                                    {
                                        _game_id = 24;
                                    }
                                    else if (Game_ID == "ProbSlot")
                                    {
                                        _game_id = 25;
                                    }
                                    else   // default
                                    {
                                        _game_id = 3;
                                    }

                                    // The theme ID doubles as the slot ID. MESSAGE_1500 compares
                                    // this value with args[0] before joining.
                                    _slot_id = Theme_ID;

                                    // Asks cs_main to change scene for the slot's bet ID. When it
                                    // returns true, the loading page is shown. LOAD_MESSAGE or
                                    // MESSAGE_1502 hides that page again.
                                    bool _isSlotUI = cs_main.getInstance.CheckSceneAndChangeScene(cs_xml_data.getInstance.getBetID(_slot_id), 0);

                                    if (_isSlotUI)
                                    {
                                        bindGameObject("load_page").SetActive(true);
                                    }
                                }
                                break;
                            case 1: // 大廳Slot
                                GotoSlotLobby();
                                break;
                            case 2: // VIP
                                // Inside the lobby, the slot UI is opened through notices.
                                // Elsewhere, the jump to the VIP panel is stored for the return to
                                // the lobby, and a client action is sent only if no message is
                                // being handled and the network is connected. Cases 5 and 6 follow
                                // the same pattern.
                                if (cs_main.getInstance.getPM.scene_name == "_Lobby")
                                {
                                    LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableSubject.EventType.HIDE_MISSION_UI);
                                    LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableSubject.EventType.OPEN_SLOT_UI);
                                }
                                else
                                {
                                    ActivityData.SetBackToLobbyAndOpenPanel((int)ActivityData.OpenPanelJumpKind.VIP_Chest);
                                    if (!cs_main.getInstance.getCsMM.isWorkMsg() && cs_net_sender.getInstance.isNetConnected())
                                    {
                                        cs_net_sender.getInstance.sendClientAction(9u, (Byte)refu.ClientFun.SUB_FORCE_ANN, 0);
                                    }
                                }
                                break;
                            case 3: // Club
                                cs_ngui_club.Create();
                                break;
                            case 4: // 簽到                        
                                cs_main.getInstance.getActivityMng.OpenActUIFromNo(12, 0);
                                break;
                            case 5: // 大廳live
                                if (cs_main.getInstance.getPM.scene_name == "_Lobby")
                                {
                                    SNSInfoSubject.Instance.SubjectNotify((int)SNSInfoSubject.EventType.OPEN_NOTIFICATION);
                                }
                                else
                                {
                                    ActivityData.SetBackToLobbyAndOpenPanel((int)ActivityData.OpenPanelJumpKind.Live);
                                    if (!cs_main.getInstance.getCsMM.isWorkMsg() && cs_net_sender.getInstance.isNetConnected())
                                    {
                                        cs_net_sender.getInstance.sendClientAction(9u, (Byte)refu.ClientFun.SUB_FORCE_ANN, 0);
                                    }
                                }
                                break;
                            case 6: // 大廳SNS
                                if (cs_main.getInstance.getPM.scene_name == "_Lobby")
                                {
                                    SNSInfoSubject.Instance.SubjectNotify((int)SNSInfoSubject.EventType.OPEN_NOTIFICATION);
                                }
                                else
                                {
                                    ActivityData.SetBackToLobbyAndOpenPanel((int)ActivityData.OpenPanelJumpKind.SNS);
                                    if (!cs_main.getInstance.getCsMM.isWorkMsg() && cs_net_sender.getInstance.isNetConnected())
                                    {
                                        cs_net_sender.getInstance.sendClientAction(9u, (Byte)refu.ClientFun.SUB_FORCE_ANN, 0);
                                    }
                                }
                                break;
                            case 7:
                                cs_main.getInstance.getCsIAP.requestPayment();
                                break;
                            case 8:
                                // 前往綁定
                                if (cs_player_self_data.getInstance.IsFacebookBound())
                                {
                                    if (GameConfig.DEBUG)
                                    {
                                        Debug.Log("_btn_bind_fb");
                                    }

                                    ArrayList eData = new ArrayList();
                                    eData.Add(cs_ngui_login.ActiveUI.LoginType);
                                    eData.Add(false);

                                    LoginSubject.Instance.SubjectNotify((int)LoginSubject.EventType.LOGIN_FACEBOOK, eData);
                                }
                                else
                                {
                                    LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableSubject.EventType.HIDE_MISSION_UI);
                                    LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableSubject.EventType.OPEN_SLOT_UI);                                    
                                }
                                break;
                            case 9: // 綁定手機
                                // The order is phone number, false, login type; the
                                // VERFY_PHONE_NUMBER handler reads it in that order.
                                ArrayList NumberData = new ArrayList();
                                NumberData.Add(cs_ngui_login.ActiveUI.PhoneNumber);
                                NumberData.Add(false);
                                NumberData.Add(cs_ngui_login.ActiveUI.LoginType);
                                LoginSubject.Instance.SubjectNotify((int)LoginSubject.EventType.VERFY_PHONE_NUMBER, NumberData);
                                break;
                        }
                    }

                    // 去遊戲,關掉UI
                    if (_block != 0)
                    {
                        // Any block other than 0 clears the rows, stops the countdown and hides
                        // the panel. A themed block-0 quest keeps the panel up with its loading
                        // page.
                        RemoveAllFromQuestList();
                        daily_timer.Stop();
                        visible = false;
                    }



                    return true;
                }
                #endregion

                #region btn_Award
                if (e.fromGameObj.Equals(_saveIDtoInfo[QuestID].getBtn_Award))
                {
                    // The award request carries the server quest key (getID), not the xml ID.
                    int _QuestID = _saveIDtoInfo[QuestID].getID;
                    cs_net_sender.getInstance.sendClientAction(51u, (Byte)refu.CasinoActivityGameAwardFun.SUB_GAME_ACTIVITY_REQ, _QuestID);
                    return true;
                }
                #endregion


                #region btn ItemCard
                if (e.fromGameObj.Equals(_saveIDtoInfo[QuestID].getBtn_ItemCard))
                {
                    // Sends the quest's xml value as the item card to show. There is no return
                    // here, so the loop goes on and the click ends at the return after it.
                    cs_dailyquest_xml CsDQX = cs_xml_data.getInstance.GetDailyQuestData(_saveIDtoInfo[QuestID].getXmlID);
                    cs_net_sender.getInstance.sendClientAction(65u,
                      (Byte)refu.ItemCardOperateFun.SUB_ITEM_CHANGE_SHOW_REQ, CsDQX.getValue);
                }
                #endregion
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 方法:Observer橋
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        #region common
        // COMMON_UI_1040 registers with EscapeManager only when the panel goes from hidden to
        // visible, so a repeated notice does not register it twice.
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case CommonSubject.EventType.COMMON_UI_1040:
                    if (!visible)
                    {
                        visible = true;
                        EscapeManager.Instance.Register(this);
                    }
                    break;
                case CommonSubject.EventType.COMMON_UI_1056:
                    RemoveAllFromQuestList();
                    daily_timer.Stop();
                    visible = false;
                    break;
            }
        }
        #endregion

        #region DailyQuest
        if (suject.getSubjectKind() == SubjectKind.DAILYQUEST)
        {

            switch (notify_kind)
            {
                case DailyQuestSubject.EventType.SERVER_INFO:
                    // args[0] is the remaining seconds, which onDecSec then counts down once per
                    // second.
                    daily_timer.Start();
                    _times = (int)args[0];
                    break;
                    
                #region UI update time
                case DailyQuestSubject.EventType.NOTIFY_UPDATE_TIME:
                    
                    // The label is refreshed only on this notice, not on each timer tick. When the
                    // count has reached 0, the panel is hidden and its rows removed.
                    if (visible)
                    {
                        _time.text = GMethod.getTimeFromSec(_times);
                        if (_times <= 0)
                        {
                            visible = false;
                            RemoveAllFromQuestList();
                        }
                    }
                    break;
                #endregion

                #region UI LoadMessage
                case DailyQuestSubject.EventType.LOAD_MESSAGE:
                    bindGameObject("load_page").SetActive(false);
                    break;
                #endregion
                //--------------------------------------

                #region First SC
                case DailyQuestSubject.EventType.SERVER_INFO_NUMBER:
                    // Old records and rows are cleared first, so a repeat notice rebuilds the list
                    // instead of adding to it.
                    RemoveAllFromQuestList();
                    // Argument layout: 0 count, 1 server keys, 2 xml IDs, 3 statuses, 4 theme IDs,
                    // 5 values. Each array needs at least count entries.
                    int _Qsize = (int)args[0];
                    int[] _skey = (int[])args[1];
                    int[] _xmlID = (int[])args[2];
                    int[] _value = (int[])args[5];
                    int[] _theme_ID = (int[])args[4];
                    int[] _status = (int[])args[3];

                    for (int ans = 0; ans < _Qsize; ans++)
                    {
                        quest_info info = new quest_info();
                        info.init(_skey[ans], _xmlID[ans], _theme_ID[ans],
                             _status[ans], _value[ans]);
                        // Dictionary.Add throws on a repeated key, so the server keys in one
                        // notice must be unique.
                        _saveIDtoInfo.Add(_skey[ans], info);
                    }

					// Display order: quests whose sort param (xml param 3) is below 11 come first,
					// ordered by that param. Then come status 1, then status 0 ordered by the
					// param, then status 2. Example: sort params 3, 20 and 15 with statuses 0, 0
					// and 1 give the order 3, then 15, then 20.
					List<int> _XMLSortIDID = new List<int>();

                    List<int> NewOpenID = new List<int>();
                    List<long> SortNewOpenSortID = new List<long>();
                    List<int> SortStatus0ID = new List<int>();
                    List<int> Status1ID = new List<int>();
                    List<long> SortStatus0SortID = new List<long>();
                    List<int> Status2ID = new List<int>();

                    // Only keys 1 to Count are looked at. A record with a key outside that range
                    // gets no row.
                    for (int n = 1; n < (_saveIDtoInfo.Count + 1); n++)
                    {
                        if (_saveIDtoInfo.ContainsKey(n))
                        {
                            int _QID = _saveIDtoInfo[n].getXmlID;
                            cs_dailyquest_xml _CsDQX = cs_xml_data.getInstance.GetDailyQuestData(_QID);

                            long _sortid = _CsDQX.getParam(3);
                            if (_sortid < 11L)
                            {
                                NewOpenID.Add(n);
                                SortNewOpenSortID.Add(_CsDQX.getParam(3));
                            }
                            else
                            {
                                // A status other than 0, 1 or 2 puts the quest in no list, so it
                                // is not shown.
                                switch (_saveIDtoInfo[n].getStatus)
                                {
							        case 0:
								        SortStatus0ID.Add(n);
								        SortStatus0SortID.Add(_CsDQX.getParam(3));
								        break;
						            case 1:
                                        Status1ID.Add(n);
								        break;
						            case 2:
								        Status2ID.Add(n);
								        break;
                                }
							}
                        }
					}
                    // Only these two groups are sorted; status 1 and status 2 quests keep their
                    // key order.
                    NewOpenID = SortData(NewOpenID, SortNewOpenSortID);
					SortStatus0ID = SortData(SortStatus0ID, SortStatus0SortID);

                   
                        _XMLSortIDID.AddRange(NewOpenID);                    
                        _XMLSortIDID.AddRange(Status1ID);
                        _XMLSortIDID.AddRange(SortStatus0ID);
                        _XMLSortIDID.AddRange(Status2ID);

                    

					// i is the display slot. A divider line goes after every row except the last,
					// so n rows get n-1 lines.
					for (int i = 0; i < _XMLSortIDID.Count; i++)
                    {
                        quest_info quest_info = _saveIDtoInfo[_XMLSortIDID[i]];
                        setDayQuizInfo(i, quest_info);
                        if (i < _XMLSortIDID.Count-1)
                        {
                            SetLine(i);
                        }
                    }
                    // The lists are local and rebuilt on each notice.
                    _XMLSortIDID.Clear();
                    NewOpenID.Clear();
                    SortNewOpenSortID.Clear();
                    Status1ID.Clear();
                    SortStatus0ID.Clear();
                    SortStatus0SortID.Clear();
                    Status2ID.Clear();


                    break;
                #endregion

                #region 點選前往後的push
                //當收到主機push後 更新狀態
                case DailyQuestSubject.EventType.SERVER_PUSH:
                    if (visible)
                    {
                        // args[0] is the server key and args[2] the new status. The key must be
                        // one loaded by SERVER_INFO_NUMBER, or the dictionary lookup throws.
                        int _pusharr = (int)args[1];
                        int _ID = (int)args[0];
                        int _pushstatus = (int)args[2];

                        quest_info info = _saveIDtoInfo[_ID];
                        info.UpdateInfo(_pushstatus);
                    }
                    break;
                #endregion

                #region 領獎後的push
                //傳送領獎內容給Chat
                case DailyQuestSubject.EventType.SEND_TO_CHAT:
                    //(44318, 【每日任務】 達成任務[00bd32]%S2[-]，領取了%S1[FFCC00]碼[-]與現金[ffcc00]$%S3[-]的獎勵。)

                    ArrayList _instance = new ArrayList();
                    // args[0] is the server key of the quest that was awarded and args[1] the coin
                    // amount the server pushed.
                    quest_info _todd_quest_info = _saveIDtoInfo[(int)args[0]];
                    int todd_QuestID = _todd_quest_info.getXmlID;
                    cs_dailyquest_xml todd_CsDQX = cs_xml_data.getInstance.GetDailyQuestData(todd_QuestID);

                    int _getRType = todd_CsDQX.getReward_Type;
                    // Cash shown in the message is the xml value times 0.04; a value of 500 gives
                    // 20.
                    float _cashChange = todd_CsDQX.getValue * 0.04f;
                    var _pushcoin = (Int32)args[1];
                    
                    string _getMessage = string.Empty;

                    // Reward types 1 and 4 build the same system chat message from localized
                    // string 43106. Type 5 puts the item card's name into string 1416 and posts it
                    // as an item-card chat entry.
                    switch (_getRType)
                    {
                        case 1:
                            //(44318, 【每日任務】 達成任務[00bd32]%S2[-]，領取了%S1[FFCC00]碼[-]與現金[ffcc00]$%S3[-]的獎勵。)
                            _getMessage = string.Format(GMethod.getLocalizeString("43106"), _pushcoin, _cashChange);
                            _instance.Add((int)cs_ngui_chat.ChatMsgTag.LINK);
                            _instance.Add(_getMessage);
                            _instance.Add("dayquiz");
                            cs_main.getInstance.getCsMM.addMessage((Int32)cs_message_manager.MSG_ORDER.CHAT_SYS_02, _instance);
                            break;

                        case 4:
                            //(44318, 【每日任務】 達成任務[00bd32]%S2[-]，領取了%S1[FFCC00]碼[-]與現金[ffcc00]$%S3[-]的獎勵。)
                            _getMessage = string.Format(GMethod.getLocalizeString("43106"), _pushcoin, _cashChange);
                            _instance.Add((int)cs_ngui_chat.ChatMsgTag.LINK);
                            _instance.Add(_getMessage);
                            _instance.Add("dayquiz");
                            cs_main.getInstance.getCsMM.addMessage((Int32)cs_message_manager.MSG_ORDER.CHAT_SYS_02, _instance);
                            break;

                        case 5:
                            cs_item_card_data_xml PrizeXmlData = cs_xml_data.getInstance.getItemCardData(todd_CsDQX.getValue);

                            _getMessage = string.Format(
									cs_xml_data.getInstance.getStr(1416).Replace("%gift",
									string.Format(cs_xml_data.getInstance.getStr(PrizeXmlData.name_id))));
                            _instance.Add((int)cs_ngui_chat.ChatMsgTag.LINK);
                            _instance.Add(_getMessage);
                            cs_main.getInstance.getCsMM.addMessage((Int32)cs_message_manager.MSG_ORDER.CHAT_ITEM_CARD, _instance);
                            break;

                        default:
                            Debug.Log("錯誤的獎勵類別");
                            break;
                    }
                    break;
                #endregion       
            }
        }
        #endregion

        #region LobbyTable
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                case LobbyTableSubject.EventType.MESSAGE_1500:
                    // Joins only when the table notice is for the slot picked by the last themed
                    // Goto click, args[2] is true, and a Goto click has set _join_game.
                    if ((int)args[0] == _slot_id &&
                           (bool)args[2] == true &&
                           _join_game)
                    {
                        GMethod.tryJoinGameAreaActivity(_game_id, _slot_id);      
                    }
                    break;

                case LobbyTableSubject.EventType.MESSAGE_1502:
                    // Closes the loading page that was opened when the scene change started.
                    bindGameObject("load_page").SetActive(false);
                    break;
            }
        }
        #endregion
    }

    protected override void V_postVisible(bool isVisible)
    {
        // Showing or hiding is done by toggling the panel's root GameObject.
        _panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// V_Destroy()
    /// </summary>
    protected override void V_Destroy()
    {
    }


    #region UI會用到的TXT相關資料

    /// <summary>
    /// Row and line objects, and their records, live only while the panel shows them;
    /// RemoveAllFromQuestList drops both.
    /// </summary>
    private GameObject _btn_x;
    private GameObject _grid;
    private UILabel _time;
    /// <summary>
    /// Stored by a themed Goto click and read when MESSAGE_1500 arrives.
    /// </summary>
    private int _slot_id;
    private int _game_id;
    private bool _join_game;
    private PELMEVOTimer daily_timer;
    /// <summary>
    /// Seconds left, counted down by onDecSec and written to the label on NOTIFY_UPDATE_TIME.
    /// </summary>
    private int _times;

    /// <summary>
    /// 整理物件改變位置的位置
    /// </summary>
    private List<UnityEngine.GameObject> _inGrid = new List<UnityEngine.GameObject>();
    /// <summary>
    /// SetDayQuizInfo時的儲存內容
    /// </summary>
    private Dictionary<int, quest_info> _saveIDtoInfo = new Dictionary<int, quest_info>();
    
    #endregion

    #region FUNCTION
    /// <summary>
    /// 設置分隔線
    /// </summary>
    /// <param name="number">number</param>
    protected void SetLine(int number)
    {
        GameObject _setup_line;

        // Each line is a new instance of the line prefab. It is recorded in _inGrid so that
        // RemoveAllFromQuestList destroys it.
        GameObject Line = (GameObject)ResourcesBundleLoader.Load(
            "_prefab/ngui/activity/dailyQuest/list_dailyquest_line", typeof(GameObject));
        _setup_line = GameObject.Instantiate(Line) as GameObject;

        _inGrid.Add(_setup_line);

        _setup_line.transform.parent = _grid.transform;
        // Rows sit 140 units apart at -140 × slot. The line for slot n goes halfway between rows n
        // and n+1; for n = 0 it is at -70, between rows at 0 and -140.
        _setup_line.transform.localPosition = new Vector3(
            0f,
            -70 + number * -140,
            0f
            );
        _setup_line.transform.localScale = Vector3.one;
        _setup_line.name = "Line_" + number.ToString();
    }

    
    /// <summary>
    /// 整理_XMLSortIDID的演算法
    /// </summary>
    /// <param name="ItemID">ItemID</param>
    /// <param name="SortID">SortID</param>
    /// <returns></returns>
    public List<int> SortData(List<int> ItemID, List<long> SortID)
    {
        
        // Bubble sort that swaps both parallel lists in place and stops after a pass with no swap.
        // SortID must have at least as many items as ItemID. Equal keys keep their order because
        // the test is strictly less. An empty or single-item list is returned as is. Example:
        // ItemID [4, 2, 7] with SortID [5, 3, 5] gives [2, 4, 7] after one swapping pass and one
        // clean pass.
        int n=ItemID.Count;
        {
            int tempid;
            long tempsortid;           
            int N_over = 1; // N_over stands for is it necessary to over interchange 
            for (int i = 1; i <= n - 1 && N_over == 1; i++)
            {
                N_over = 0;
                for (int j = 1; j <= n - 1; j++)
                {
                    if ((SortID[j] < SortID[j - 1]))
                    {
                        //===============================
                        tempsortid = SortID[j];
                        tempid = ItemID[j];
                        SortID[j] = SortID[j - 1];
                        ItemID[j] = ItemID[j - 1];
                        SortID[j - 1] = tempsortid;
                        ItemID[j - 1] = tempid;
                        //=======================
                        N_over = 1; // there are still some instructions left
                    }
                }
            }
        }
        // Returns the same list object it was given, now reordered.
        return ItemID;
    }
    
    
    /// <summary>
    /// 移除資料
    /// </summary>
    private void RemoveAllFromQuestList()
    {
        // Clears the records and destroys every row and line made since the last clear. Afterwards
        // no click can match an old button.
        _saveIDtoInfo.Clear();

        for (int i = 0; i < _inGrid.Count; i++)
        {
            GameObject.Destroy(_inGrid[i]);
        }
        _inGrid.Clear();
    }
    

    /// <summary>
    /// 每日任務設置
    /// </summary>
    /// <param name="number">number</param>
    /// <param name="info"></param>
    public void setDayQuizInfo(int number, quest_info info)
    {
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning(info.getID + "\t" + info.getXmlID + "\t" + info.getStatus + "\t" +
                info.getThemeID + "\t" + info.getValue);
        }

        // Each row is a new prefab instance placed in the grid and recorded in _inGrid for later
        // removal.
        GameObject Line = (GameObject)ResourcesBundleLoader.Load(
            "_prefab/ngui/activity/dailyQuest/list_dailyquest_info", typeof(GameObject));
        GameObject _quest_info = GameObject.Instantiate(Line) as GameObject;

        _inGrid.Add(_quest_info);

        _quest_info.transform.parent = _grid.transform;
        // Row slot 0 sits at 0, slot 1 at -140, and so on.
        _quest_info.transform.localPosition = new Vector3(
            0f,
            (0 + number * -140),
            0f);
        _quest_info.transform.localScale = Vector3.one;
        // The name Quest_n must be set before the bindGameObject calls below, because their paths
        // go through this name.
        _quest_info.name = "Quest_" + number.ToString();

        //========================
        GameObject _quest_Goto = base.bindGameObject(String.Format(
            "obj_quest_list/obj_scroll_view/grid/{0}/button_Goto", _quest_info.name));

        GameObject _quest_Award = base.bindGameObject(String.Format(
            "obj_quest_list/obj_scroll_view/grid/{0}/button_Award", _quest_info.name));

        GameObject _quest_ItemCard = base.bindGameObject(String.Format(
           "obj_quest_list/obj_scroll_view/grid/{0}/button_ItemCard", _quest_info.name));

        GameObject _quest_Awarded = base.bindGameObject(String.Format(
            "obj_quest_list/obj_scroll_view/grid/{0}/obj_Awarded", _quest_info.name));

        GameObject _quest_NoGoto = base.bindGameObject(String.Format(
            "obj_quest_list/obj_scroll_view/grid/{0}/obj_NoGoto", _quest_info.name));

        UILabel _label_name = base.bindLabel(String.Format(
            "obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_name", _quest_info.name));

        UILabel _label_type = base.bindLabel(String.Format(
            "obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_type", _quest_info.name));

        UILabel _label_exp = base.bindLabel(String.Format(
            "obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_exp", _quest_info.name));

        UILabel _label_coin = base.bindLabel(String.Format(
            "obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_coin", _quest_info.name));

        UITexture _icon = base.bindTexture(String.Format(
            "obj_quest_list/obj_scroll_view/grid/{0}/icon", _quest_info.name));

        cs_dailyquest_xml CsDQX = cs_xml_data.getInstance.GetDailyQuestData(info.getXmlID);

        // Block 2 rows hide all status buttons and the coin and exp texts. Two month labels are
        // shown instead, and the second one's text depends on whether the status is 0.
        if (CsDQX.getBlock == 2) // 出金任務
        {
            _quest_Goto.SetActive(false);
            _quest_Award.SetActive(false);
            _quest_ItemCard.SetActive(false);
            _quest_Awarded.SetActive(false);
            _quest_NoGoto.SetActive(false);
            base.bindGameObject(String.Format("obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_coin", _quest_info.name)).SetActive(false);
            base.bindGameObject(String.Format("obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_exp", _quest_info.name)).SetActive(false);
            base.bindGameObject(String.Format("obj_quest_list/obj_scroll_view/grid/{0}/obj_info/sprite_exp", _quest_info.name)).SetActive(false);
            GameObject _label_month = base.bindGameObject(String.Format("obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_WM1", _quest_info.name));
            _label_month.SetActive(true);
            _label_month.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(9089); // 每月一次            
            _label_month = base.bindGameObject(String.Format("obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_WM2", _quest_info.name));
            _label_month.SetActive(true);
            if (info.getStatus == 0)
            {
                _label_month.GetComponent<UILabel>().text = "( " + cs_xml_data.getInstance.getStr(9086) + " )";
            }
            else
            {
                _label_month.GetComponent<UILabel>().text = "( " + cs_xml_data.getInstance.getStr(9087) + " )";
            }
        }

        // Item-card rewards show the item-card button with the card's icon and hide the coin and
        // exp parts. UpdateInfo at the end still sets the four status objects by status.
        if (CsDQX.getReward_Type == 5) // ItemCard
        {
            _quest_Goto.SetActive(false);
            _quest_Award.SetActive(false);
            _quest_ItemCard.SetActive(true);
            _quest_Awarded.SetActive(false);
            _quest_NoGoto.SetActive(false);

            var SpriteN = cs_xml_data.getInstance.getItemCardData(CsDQX.getValue).icon_id;
            _quest_ItemCard.transform.Find("background").GetComponent<UISprite>().spriteName = SpriteN;

            base.bindGameObject(String.Format("obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_coin", _quest_info.name)).SetActive(false);
            base.bindGameObject(String.Format("obj_quest_list/obj_scroll_view/grid/{0}/obj_info/label_exp", _quest_info.name)).SetActive(false);
            base.bindGameObject(String.Format("obj_quest_list/obj_scroll_view/grid/{0}/obj_info/sprite_exp", _quest_info.name)).SetActive(false);
            base.bindGameObject(String.Format("obj_quest_list/obj_scroll_view/grid/{0}/obj_info/sprite_coin", _quest_info.name)).SetActive(false);
        }


        // Blocks 1 and 8 show the value divided by 100, except for xml ID 1 and for values of 0 or
        // less. For example, 12345 is passed to conversionCash as 123.45 with 2 decimals.
        string NewValue = (info.getValue).ToString();
        if (CsDQX.getBlock == 1 || CsDQX.getBlock == 8)//目前服務的block
        {
            if (info.getXmlID != 1 && info.getValue > 0) // 生日任務不用轉金額
            {
                NewValue = GMethod.conversionCash(
                    (info.getValue / 100d), 2);
            }
        }

        // Param 0 is formatted with 2 decimals as is, and divided by 100 for blocks 1 and 8 under
        // the same conditions as the value.
        string NewParam0 = GMethod.conversionCash(
            (CsDQX.getParam(0)), 2);
        if (CsDQX.getBlock == 1 || CsDQX.getBlock == 8)//目前服務的block
        {
            if (info.getXmlID != 1 && CsDQX.getParam(0) > 0) // 生日任務不用轉金額
            {
                NewParam0 = GMethod.conversionCash(
                    (CsDQX.getParam(0) / 100d), 2);
            }
        }

        string _Theme = string.Empty;
        // Theme text comes from string ID 3000 plus the theme ID, so theme 5 reads string 3005.
        // With no theme, %S3 becomes empty.
        if (info.getThemeID > 0)
        {
            _Theme = (cs_xml_data.getInstance.getStr((3000 + info.getThemeID)));
        }
        else
        {
            _Theme = string.Empty;
        }

        // Param 1 is formatted with 0 decimals for %S4.
        string _NewParam1 = GMethod.conversionCash(
            (CsDQX.getParam(1)), 0);

        string iconname = "itemicon_" + CsDQX.getIcon_ID.ToString();

        // Title and content texts use the same four placeholders. %S1 is the value, %S2 param 0,
        // %S3 the theme and %S4 param 1.
        _label_name.text = (cs_xml_data.getInstance.getStr(CsDQX.getList_Title_ID)
            .Replace("%S1", NewValue)
            .Replace("%S2", NewParam0))
            .Replace("%S3", _Theme)
            .Replace("%S4", _NewParam1);
        
        _label_type.text = (cs_xml_data.getInstance.getStr(CsDQX.getList_Content_ID)
            .Replace("%S1", NewValue)
            .Replace("%S2", NewParam0))
            .Replace("%S3", _Theme)
            .Replace("%S4", _NewParam1);

        // Exp shows 0.04 of the xml value and coin the full value, both with 2 decimals; a value
        // of 500 shows +20 and +500 through conversionCash.
        _label_exp.text = "+" + GMethod.conversionCash(CsDQX.getValue * 0.04, 2);
        _label_coin.text = "+" + GMethod.conversionCash(CsDQX.getValue, 2);
        _icon.mainTexture = ResourcesBundleLoader.Load("_icon/achIcon/" + iconname) as Texture;

        // The row's objects are linked to the record only here, and UpdateInfo then sets the first
        // visibility from the stored status.
        info.initObject(_quest_Goto, _quest_Award, _quest_Awarded, _quest_NoGoto, _quest_ItemCard);
        info.UpdateInfo(info.getStatus);
    }

    /// <summary>
    /// 設置剩餘時間
    /// </summary>
    /// <param name="sec">sec</param>
    public void setRemainSec(int sec)
    {
        // Restarts the timer so the next tick comes a full second from now. A count of 0 or below
        // goes straight to onDecSec, which stops the timer.
        daily_timer.Stop();
        daily_timer.Interval = 1000.0F;
        daily_timer.Start();
        _times = sec;
        if (_times <= 0)
        {
            onDecSec(null, null);
        }
    }

    /// <summary>
    /// onDecSec
    /// </summary>
    /// <param name="source">source</param>
    /// <param name="e">e</param>
    public void onDecSec(System.Object source, System.Timers.ElapsedEventArgs e)
    {
        // Each tick takes one second off and restarts through setRemainSec. From 2 the ticks give
        // 1, then 0, and setRemainSec(0) calls back here, where the timer is stopped.
        if (_times > 0)
        {
            _times = _times - 1;
            setRemainSec(_times);
        }
        else
        {
            daily_timer.Stop();
        }
    }

    /// <summary>
    /// EscapeHandle
    /// </summary>
    public override void EscapeHandle()
    {
        // 移除資料
        RemoveAllFromQuestList();
        // Same cleanup as the close step after a Goto click, and it also removes the panel from
        // the escape stack.
        daily_timer.Stop();
        visible = false;
        EscapeManager.Instance.Unregister(this);
    }

    /// <summary>
    /// GotoSlotLobby
    /// </summary>
    private void GotoSlotLobby()
    {
        // In the lobby scene the slot UI is opened through notices. Elsewhere the jump to the slot
        // panel is stored for the return to the lobby, and a client action is sent if no message
        // is being handled and the network is connected.
        if (cs_main.getInstance.getPM.scene_name == "_Lobby")
        {
            LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableSubject.EventType.HIDE_MISSION_UI);
            LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableSubject.EventType.OPEN_SLOT_UI);
        }
        else
        {
            ActivityData.SetBackToLobbyAndOpenPanel((int)ActivityData.OpenPanelJumpKind.Slot);
            if (!cs_main.getInstance.getCsMM.isWorkMsg() && cs_net_sender.getInstance.isNetConnected())
            {
                cs_net_sender.getInstance.sendClientAction(9u,
                    (Byte)refu.ClientFun.SUB_FORCE_ANN, 0);
            }
        }
    }
    #endregion
}
