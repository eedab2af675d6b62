/*
 * Queues message panels and shows them one at a time, holding at most one live panel in
 * _message_obj. addMessage and AddGenericMessage wrap the caller's ArrayList in a MessageInfo,
 * store it in _message_buffer with its callback in _message_callbacks, and call showMessage.
 * showMessage returns at once while a panel is live; otherwise it dequeues one entry and builds
 * the panel chosen by its id. clearMessage destroys the live panel and calls showMessage again, so
 * the queue moves on each time a panel is cleared. A static skin table, filled by AddSkin and
 * shared by every instance, lets several win and reward panels use a custom GameObject instead of
 * the stock look.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_g_message_manager : MonoBehaviour
{
    /// <summary>
    /// Last message taken from the buffer by showMessage. It stays set after its panel is cleared,
    /// so GetMsgType and GetUserRsponse report that message until the next one is dequeued.
    /// </summary>
    private MessageInfo info;
    /// <summary>
    /// Callback of the message in info. showMessage passes it only to the PanelMessageYesNoControl,
    /// PanelMessageYesNoURLControl, cs_ngui_message_generic and cs_ngui_message_machine_jp
    /// constructors.
    /// </summary>
    private DelegateMsgCallback _callback;

    /// <summary>
    /// Static, so skins registered once are shared by every manager instance and outlive scene
    /// loads until ClearAllSkin runs. Holds one GameObject per MsgSkin value.
    /// </summary>
    private static Dictionary<MsgSkin, GameObject> _skinObjs = new Dictionary<MsgSkin, GameObject>();


    /// <summary>
    /// Registers or replaces the skin for a type. A null obj is ignored, so any skin already stored
    /// for that type is kept rather than removed.
    /// </summary>
    public static void AddSkin(MsgSkin type, GameObject obj)
    {
        if (obj != null)
        {
            // Replaces the entry in place, because Dictionary.Add throws ArgumentException when
            // the key already exists.
            if (_skinObjs.ContainsKey(type))
            {
                _skinObjs[type] = obj;
            }
            else
            {
                _skinObjs.Add(type, obj);
            }
        }
    }
    /// <summary>
    /// Walks all MsgSkin values and maps each listed one to its bundle key in a SlotRequest. Values
    /// with no case here, such as MessageBingoReward, MessageFishHunterReward and
    /// MessageXiangqimjReward, are not loaded by this method. Any other request type only logs an
    /// error and registers nothing.
    /// </summary>
    public static void AddSkin(GameBundleRequest req)
    {
        if (req is SlotRequest)
        {
            // When GetGameObject yields null for a key, AddSkin ignores it. A skin stored by an
            // earlier request then stays in place unless ClearAllSkin runs first.
            foreach (MsgSkin item in System.Enum.GetValues(typeof(MsgSkin)))
            {
                switch (item)
                {
                    case MsgSkin.ParticleCoin:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.particleCoin.ToString()));
                        break;
                    case MsgSkin.ParticleOtherCoin:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.particleOtherCoin.ToString()));
                        break;
                    case MsgSkin.MessageFreeSpinEnd:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelFreeSpinEnd.ToString()));
                        break;
                    case MsgSkin.MessageSlotFeverEnd:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageFeverEnd.ToString()));
                        break;
                    case MsgSkin.MessageNSFeverEnd:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageNSFeverEnd.ToString()));
                        break;
                    case MsgSkin.MessageBigWin:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageBigWin.ToString()));
                        break;
                    case MsgSkin.MessageGrandWin:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageGrandWin.ToString()));
                        break;
                    case MsgSkin.MessageJackPot:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageJackPot.ToString()));
                        break;
                    case MsgSkin.MessageMajorWin:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageMajorWin.ToString()));
                        break;
                    case MsgSkin.MessageMegaWin:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageMegaWin.ToString()));
                        break;
                    case MsgSkin.MessageMiniWin:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageMiniWin.ToString()));
                        break;
                    case MsgSkin.MessageMinorWin:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageMinorWin.ToString()));
                        break;
                    case MsgSkin.MessageMJP5Win:
                        AddSkin(item, req.GetGameObject(SlotRequest.Key.panelMessageMJP5Win.ToString()));
                        break;
                }
            }
        }
        else
        {
            Debug.LogError("錯誤的req");
        }
    }
    public static bool IsContainsSkin(MsgSkin type)
    {
        return _skinObjs.ContainsKey(type);
    }
    /// <summary>
    /// Returns null when the type has no skin. The machine jackpot case in showMessage relies on
    /// this and checks skin1 for null instead of calling IsContainsSkin.
    /// </summary>
    public static GameObject GetSkin(MsgSkin type)
    {
        if (_skinObjs.ContainsKey(type))
        {
            return _skinObjs[type];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Empties the shared table for all instances. Panels built afterwards get IsCustomUI false and
    /// a null skin until skins are added again.
    /// </summary>
    public static void ClearAllSkin()
    {
        _skinObjs.Clear();
    }

    /// <summary>
    /// 訊息物件
    /// </summary>
    private MessageObj _message_obj = null;

    /// <summary>
    /// 訊息資訊
    /// </summary>
    private class MessageInfo
    {
        private int _id;
        private MsgUniqueType _type;
        private bool _is_login_before;
        /// <summary>
        /// The caller's list itself, not a copy. For each message id, the casts in showMessage fix
        /// which element types it must hold.
        /// </summary>
        private ArrayList _text;

        /// <summary>
        /// Set only by AddGenericMessage and read only by the generic panel case in showMessage.
        /// </summary>
        public string GenericBigIconName;
        public string GenericNumberIconName;
        public string GenericNumberText;
        public string GenericButtonGText;

        private MsgUserResponse _user_response;

        public int id { get { return _id; } }
        public MsgUniqueType type { get { return _type; } }

        public bool isLoginBefore { get { return _is_login_before; } }
        /// <summary>
        /// Logs an error and returns null when init was given a null list.
        /// </summary>
        public ArrayList text
        {
            get
            {
                if (_text == null)
                {
                    Debug.LogError("ArrayList text == Null");
                    return null;
                }

                return _text;
            }
        }
        public MsgUserResponse UserResponse { get { return _user_response; } }

        public MessageInfo()
        { }
        /// <summary>
        /// The id and text must be stored before checkLoginBefore runs, because checkLoginBefore
        /// reads _text[0] for some ids.
        /// </summary>
        public void init(int id, ArrayList text, MsgUniqueType type)
        {
            _id = id;
            _text = text;
            _type = type;

            // Computed once here, so later changes to the caller's list do not change
            // isLoginBefore.
            _is_login_before = checkLoginBefore();
        }

        /// <summary>
        /// 判斷要不要登入前做
        /// </summary>
        /// <returns></returns>
        public bool checkLoginBefore()
        {
            bool ret = false;
            switch (_id)
            {
                case 0:
                case 1:
                case 2:
                case 8:
                    // For these ids the text must be non-null and hold a boxed int at index 0.
                    // Unboxing any other type throws InvalidCastException.
                    if ((int)_text[0] == 1)
                    {
                        ret = true;
                    }
                    break;

                default:
                    ret = true;
                    break;
            }

            return ret;
        }
    }

    /// <summary>
    /// 訊息物件管理
    /// </summary>
    private class MessageObj
    {
        private IOldNGUIBase _cs_ngui_message;
        /// <summary>
        /// Copied from the entry's isLoginBefore in showMessage. checkClearMessage clears the live
        /// panel when this is true.
        /// </summary>
        private bool _change_scene_destory;
        private MsgUniqueType _type;

        public MessageObj(IOldNGUIBase cs_ngui_message, bool change_scene_destory, MsgUniqueType type)
        {
            _cs_ngui_message = cs_ngui_message;
            _change_scene_destory = change_scene_destory;
            _type = type;
        }

        public IOldNGUIBase CsNguiMessage { get { return _cs_ngui_message; } }
        public bool isDestory { get { return _change_scene_destory; } }
        public MsgUniqueType type { get { return _type; } }
    }

    /// <summary>
    /// 訊息Buffer
    /// </summary>
    private List<MessageInfo> _message_buffer = new List<MessageInfo>();
    /// <summary>
    /// 訊息Callback
    /// </summary>
    private Dictionary<MessageInfo, DelegateMsgCallback> _message_callbacks = new Dictionary<MessageInfo, DelegateMsgCallback>();

    void Awake()
    {
        _message_obj = null;
        // Keeps this manager, its queue and its live panel reference alive across scene loads.
        // checkClearMessage is what prunes them afterwards.
        DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
    }
    /// <summary>
    /// 確認是否有訊息再工作
    /// </summary>
    /// <returns>True表示正在工作</returns>
    public bool isWorkMsg()
    {
        // The live panel reference is the only busy flag. It is set in showMessage and cleared
        // only by clearMessage, clearTournamentMessage and Awake.
        if (_message_obj == null)
            return false;
        else
            return true;
    }
    /// <summary>
    /// 加入訊息到Buffer中
    /// </summary>
    /// <param name="id"></param>
    /// <param name="text"></param>
    public void addMessage(int id, ArrayList text, MsgUniqueType type = MsgUniqueType.NORMAL, DelegateMsgCallback callback = null)
    {
        // NORMAL messages skip this block, so duplicate NORMAL messages are always queued. Other
        // types are checked against the live panel and, unless a tournament panel is live, against
        // the buffer as well.
        if (type != MsgUniqueType.NORMAL && isWorkMsg())
        {
            // A live tournament panel is destroyed at once to make room. The new message then
            // skips the buffer duplicate check below and is queued and shown.
            if (_message_obj.type == MsgUniqueType.TOURNAMENT)
            {
                clearTournamentMessage();
            }
            else if (_message_obj.type == MsgUniqueType.GATHERINFOTMATION)
            {
                // The new message is dropped, not queued: showMessage returns immediately because
                // the panel that is still live keeps isWorkMsg true.
                showMessage();
                return;
            }
            else
            {
                // Duplicate check. A non-NORMAL type that is already live or waiting makes this
                // call return without queuing. For example, adding UNIONSBATTLE while a
                // UNIONSBATTLE panel is shown, or while one is buffered, does nothing.
                if (_message_obj.type == type)
                {
                    if (GameConfig.DEBUG)
                    {
                        Debug.LogError("_message_obj.type == type...return");
                    }

                    return;
                }

                for (int i = 0; i < _message_buffer.Count; ++i)
                {
                    var tempMsg = _message_buffer[i];
                    if (tempMsg.type == type)
                    {
                        if (GameConfig.DEBUG)
                        {
                            Debug.LogError("tempMsg.type == type...return");
                        }

                        return;
                    }
                }
            }
        }

        // Reached by NORMAL messages and by non-NORMAL messages that passed the checks above.
        MessageInfo tempMessageInfo = new MessageInfo();
        tempMessageInfo.init(id, text, type);

        if (type == MsgUniqueType.REWORD_GATHERINFOTMATION)
        {
            // Placed at the front, so it is the next entry taken after lobby entry, ahead of
            // anything queued earlier. Before lobby entry, showMessage still skips it if its
            // isLoginBefore is true.
            _message_buffer.Insert(0, tempMessageInfo);
            // Callbacks are keyed by the MessageInfo reference, which is new on each call, so Add
            // never meets an existing key. A null callback is stored as is.
            _message_callbacks.Add(tempMessageInfo, callback);
        }
        else if (type == MsgUniqueType.UNIONSBATTLE)
        {
            // For non-NORMAL types a live tournament panel was already cleared above. This repeat
            // matters for NORMAL messages, which also displace a live tournament panel.
            if (isWorkMsg() && _message_obj.type == MsgUniqueType.TOURNAMENT)
            {
                clearTournamentMessage();
            }

            _message_buffer.Add(tempMessageInfo);
            _message_callbacks.Add(tempMessageInfo, callback);
        }
        else
        {
            if (isWorkMsg() && _message_obj.type == MsgUniqueType.TOURNAMENT)
            {
                clearTournamentMessage();
            }

            _message_buffer.Add(tempMessageInfo);
            _message_callbacks.Add(tempMessageInfo, callback);
        }

        // Shows the new entry only when no panel is live; otherwise it waits until clearMessage
        // runs.
        showMessage();
    }

    /// <summary>
    /// 加入通用訊息到Buffer中
    /// </summary>
    public void AddGenericMessage(ArrayList text, string numberText, DelegateMsgCallback callBack = null, string bigIconName = "", string numberIconName = "", string buttonGText = "")
    {
        MessageInfo tempMessageInfo = new MessageInfo();
        tempMessageInfo.init((int)MessageId.Generic, text, MsgUniqueType.NORMAL);
        tempMessageInfo.GenericNumberText = numberText;
        tempMessageInfo.GenericBigIconName = bigIconName;
        tempMessageInfo.GenericNumberIconName = numberIconName;
        tempMessageInfo.GenericButtonGText = buttonGText;
        _message_buffer.Add(tempMessageInfo);
        _message_callbacks.Add(tempMessageInfo, callBack);

        showMessage();
    }

    /// <summary>
    /// 根據訊息資訊 顯示或等待登入後在顯示訊息
    /// </summary>
    public void showMessage()
    {
        // Defaults to the stock look. Cases that find a registered skin set both values before
        // building their panel.
        bool IsCustomUI1 = false;
        GameObject skin1 = null;

        // Allows only one panel at a time: with a live panel the queue waits, and an empty queue
        // has nothing to show.
        if (_message_buffer.Count == 0 || isWorkMsg())
        {
            return;
        }

        //取得進入大廳完成前的訊息然後顯示
        int i = -1;
        // Before lobby entry, only entries whose isLoginBefore is false can be shown, taken in
        // queue order; after it, the head of the queue is taken. For example, buffer [A(true),
        // B(false)] before lobby entry shows B and leaves A queued.
        if (cs_player_self_data.getInstance.isFinishEnterLobby == false)
        {
            for (int count = 0; count < _message_buffer.Count; ++count)
            {
                if (_message_buffer[count].isLoginBefore == false)
                {
                    i = count;
                    break;
                }
            }
        }
        else
        {
            i = 0;
        }

        // No entry can be shown before lobby entry, so everything stays queued until a later
        // showMessage call.
        if (i == -1)
        {
            return;
        }

        // The entry and its callback leave both collections together, which keeps the buffer and
        // the callback map in step. They are kept in info and _callback for the panel built below
        // and for GetMsgType and GetUserRsponse.
        info = _message_buffer[i];
        _callback = _message_callbacks[info];
        _message_buffer.RemoveAt(i);
        _message_callbacks.Remove(info);

        if (GameConfig.DEBUG)
        {
            Debug.Log("剩餘訊息數量:" + _message_buffer.Count);
        }

        // Each id builds one panel type, wraps it in a MessageObj with the entry's isLoginBefore
        // and type, and creates it; some cases also register it with EscapeManager. The casts on
        // info.text set the element types the caller must supply for each id, because unboxing to
        // a different type throws InvalidCastException.
        switch (info.id)
        {
            case 2://跑馬燈
            case 4:
            case 5://去更新
            case 6://回維護
                // Registered with EscapeManager here. clearMessage unregisters it before
                // destroying it.
                _message_obj = new MessageObj(new cs_ngui_message_0(info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_ngui_message_0");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.NoCoinsPanel:        //帶有兩個按鈕的訊息面板
                _message_obj = new MessageObj(new PanelMessageYesNoControl(info.text, _callback), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create();
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.NoCoinsLottery: //只有一個按鈕的訊息面板
                _message_obj = new MessageObj(new PanelMessageYesControl(info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create();
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.Generic://通用訊息
                // Receives the stored callback and the generic strings. Unlike the cases around
                // it, this panel is not registered with EscapeManager.
                _message_obj = new MessageObj(new cs_ngui_message_generic(info.text, info.GenericNumberText, _callback, info.GenericBigIconName, info.GenericNumberIconName, info.GenericButtonGText), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_generic");
                break;
            case 8://兩個按鈕訊息面板
                _message_obj = new MessageObj(new PanelMessageYesNoURLControl(info.text, _callback), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create();
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.Achievement:
                _message_obj = new MessageObj(new PanelMessageAchInfoControl((int)info.text[0]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create();
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.Item:
                _message_obj = new MessageObj(new PanelMessageItemInfoControl((IResourceItem)info.text[0]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create();
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.LevelUp:
                // Expects text[0] as a PanelMessageLevelUpControl.Type and text[1] as an int.
                _message_obj = new MessageObj(new PanelMessageLevelUpControl((PanelMessageLevelUpControl.Type)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create();
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.VipUp://Vip升級訊息
                _message_obj = new MessageObj(new PanelMessageVipUpControl((int)info.text[0]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create();
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.GetRewardTournament://錦標賽獲得獎勵
                _message_obj = new MessageObj(new cs_ngui_message_getReward(RewardType.TOURNAMENT, info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_getReward_new");
                break;
            case (int)MessageId.FreeSpinEnd://帶上免費遊戲數訊息
                // A registered skin switches the panel to custom UI. Without one, the panel gets
                // IsCustomUI false and a null skin.
                if (IsContainsSkin(MsgSkin.MessageFreeSpinEnd))
                {//有皮
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageFreeSpinEnd);
                }
                // Expects text as (int, double).
                _message_obj = new MessageObj(new cs_ngui_message_FreeSpinEnd((int)info.text[0], (double)info.text[1], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_FreeSpinEnd");
                break;
            case (int)MessageId.FeverUp:
                // The machine checks come before any skin check. SlotMainPrefabMachine85 and
                // SlotMainPrefabMachine87 therefore get their own panels even when fever skins are
                // registered.
                if (FactoryConfig.SlotMainPrefabMachine85==cs_main.getInstance.getCsNSc.MachineID)
                {
                    _message_obj = new MessageObj(new cs_ngui_message_feverEnd((double)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
                    _message_obj.CsNguiMessage.create("panel_message_sherlockFreeSpinEnd");
                }else if (FactoryConfig.SlotMainPrefabMachine87 == cs_main.getInstance.getCsNSc.MachineID)
                {
                    _message_obj = new MessageObj(new cs_ngui_message_feverEnd((double)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
                    _message_obj.CsNguiMessage.create("panel_message_pandaFreeSpinEnd");
                }
                else if (IsContainsSkin(MsgSkin.MessageSlotFeverEnd))
                {//plus玩法不要有轉圈圈
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageSlotFeverEnd);
                    _message_obj = new MessageObj(new cs_ngui_message_SlotFeverEnd((int)info.text[0], (double)info.text[1], true, IsCustomUI1, skin1), info.isLoginBefore, info.type);
                    _message_obj.CsNguiMessage.create("panel_message_SlotFeverEnd");
                }
                else if (IsContainsSkin(MsgSkin.MessageNSFeverEnd))
                {//天天玩法的使用新版寶箱免費遊戲結束框
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageNSFeverEnd);

                    // Reads text[0] and text[2] and skips text[1], so the caller must still supply
                    // at least three elements.
                    _message_obj = new MessageObj(new cs_ngui_message_NSFeverEnd((double)info.text[0], (NineSquareFeverType)info.text[2], skin1), info.isLoginBefore, info.type);
                    _message_obj.CsNguiMessage.create("panel_message_NSFeverEnd");
                }
                else
                {
                    // With no skin and no special machine, text[1] is not read and 0 is passed in
                    // its place.
                    _message_obj = new MessageObj(new cs_ngui_message_feverEnd((double)info.text[0], 0), info.isLoginBefore, info.type);
                    _message_obj.CsNguiMessage.create("panel_message_feverEnd");
                }
                break;
            case (int)MessageId.TypeBigWin:
                // Two elements are read as (double, int). Any other count is read as three
                // elements whose second element is an int in the Plus game and a double otherwise.
                if (info.text.Count == 2)
                {
                    // For two-element messages, the big win skin is used only in the Yaya game and
                    // ignored elsewhere.
                    if (IsContainsSkin(MsgSkin.MessageBigWin)
                        && cs_player_self_data.getInstance.game_id == (int)GameID.Yaya)
                    {//Yaya玩法 有自訂大贏訊息
                        IsCustomUI1 = true;
                        skin1 = GetSkin(MsgSkin.MessageBigWin);
                        _message_obj = new MessageObj(new cs_ngui_message_big_win((double)info.text[0], (int)info.text[1], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                    }
                    else
                    {
                        _message_obj = new MessageObj(new cs_ngui_message_big_win((double)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
                    }
                }
                else
                {
                    if(cs_player_self_data.getInstance.game_id == (int)GameID.Plus)
                    {
                        // The Plus game ignores any registered big win skin.
                        _message_obj = new MessageObj(new cs_ngui_message_big_win((double)info.text[0], (int)info.text[1], 9, (int)info.text[2]), info.isLoginBefore, info.type);
                    }
                    else
                    {
                        if (IsContainsSkin(MsgSkin.MessageBigWin))
                        {
                            IsCustomUI1 = true;
                            skin1 = GetSkin(MsgSkin.MessageBigWin);
                        }
                        _message_obj = new MessageObj(new cs_ngui_message_big_win((double)info.text[0], (double)info.text[1], (int)info.text[2], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                    }
                }

                // Every branch above sets _message_obj, so create runs on whichever panel was
                // chosen.
                _message_obj.CsNguiMessage.create("panel_message_big_win");
                break;
            case (int)MessageId.TypeJackpot:
                if (info.text.Count == 2)
                {//熊貓 會傳 2 個倍率
                    // Two elements are read as (double, int), and this form never uses the jackpot
                    // skin.
                    _message_obj = new MessageObj(new cs_ngui_message_jackpot((double)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
                }
                else
                {
                    if (IsContainsSkin(MsgSkin.MessageJackPot))
                    {
                        IsCustomUI1 = true;
                        skin1 = GetSkin(MsgSkin.MessageJackPot);
                    }
                    _message_obj = new MessageObj(new cs_ngui_message_jackpot((double)info.text[0], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                }
               
                _message_obj.CsNguiMessage.create("panel_message_jackpot");
                break;
            case (int)MessageId.TypeMegaWin:
                if (IsContainsSkin(MsgSkin.MessageMegaWin))
                {
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageMegaWin);
                }
                _message_obj = new MessageObj(new cs_ngui_message_mega_win((double)info.text[0], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_mega_win");
                break;
            case (int)MessageId.Activities:
                _message_obj = new MessageObj(new cs_ngui_message_activities((ActivityDataXml)info.text[0]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_activities");
                break;
            case (int)MessageId.Activities_Adjust:
                _message_obj = new MessageObj(new cs_ngui_message_activities_bridge((ActivityDataXml)info.text[0]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_activities_bridge");
                break;
            case (int)MessageId.LuckyPay:
                // Expects seven elements in the order double, string, int, int, string, int, int.
                _message_obj = new MessageObj(new cs_ngui_message_luckypay((double)info.text[0], (string)info.text[1], (int)info.text[2], (int)info.text[3], (string)info.text[4], (int)info.text[5], (int)info.text[6]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_luckypay");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            // Consumes the entry without building a panel. _message_obj stays null and no further
            // showMessage call happens here, so later entries wait for the next addMessage,
            // AddGenericMessage or clearMessage call.
            case (int)MessageId.LuckyPayNoReward:
                break;
            case (int)MessageId.coinsToWinBack:
                _message_obj = new MessageObj(new cs_ngui_message_CoinsToWinBack((double)info.text[0]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_CoinsToWinBack");
                break;
            case (int)MessageId.rankBonusInfo:
                _message_obj = new MessageObj(new cs_ngui_message_rank_bonus_info(), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_rank_bonus_info");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.rankBonus:
                _message_obj = new MessageObj(new cs_ngui_message_get_rank_bonus((cs_rank_player_info)info.text[0]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_get_rank_bonus");
                break;
            case (int)MessageId.friendReqest:
                _message_obj = new MessageObj(new cs_ngui_message_friend_request((ArrayList)info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_friends_request");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.textPayStore:
                // Expects two longs followed by an int.
                _message_obj = new MessageObj(new cs_ngui_message_check((long)info.text[0], (long)info.text[1], (int)info.text[2]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_check");
                break;
            case (int)MessageId.rank_bonus_club:
                _message_obj = new MessageObj(new cs_ngui_message_club_rank_bonus((ClubInfoRank)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_get_rank_bonus");
                break;
            case (int)MessageId.rank_bonus_club_info:
                _message_obj = new MessageObj(new cs_ngui_message_club_rank_bonus_info(), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_club_rank_bonus_info");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.clubUnlock:
                _message_obj = new MessageObj(new cs_ngui_message_club_unlock(), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("cs_ngui_message_club_unlock");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.billing:
                _message_obj = new MessageObj(new cs_ngui_message_billing((double)info.text[0], (double)info.text[1], (double)info.text[2]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_billing");
                break;
            case (int)MessageId.scratchReward:
                _message_obj = new MessageObj(new cs_ngui_message_scratch_reward((double)info.text[0], (int)info.text[1]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_scratch_reward");
                break;
            case (int)MessageId.racingFirstLoginEnd:
                // Passes its own id, so the panel knows which of the two racing cases it is; each
                // case uses its own prefab.
                _message_obj = new MessageObj(new cs_ngui_message_racing((int)MessageId.racingFirstLoginEnd), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_racing_firstlogin_OK");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.racingLogoutEnd:
                _message_obj = new MessageObj(new cs_ngui_message_racing((int)MessageId.racingLogoutEnd), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_racing_logout_OK");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.TournamentSpinEnd://錦標賽Spin結束
                _message_obj = new MessageObj(new cs_ngui_message_TournamentSpinEnd((int)info.text[0], (double)info.text[1]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_TournamentSpinEnd");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.TournamentLucky://錦標賽幸運轉輪結束
                // text[1] must be a boxed float, not a double.
                _message_obj = new MessageObj(new cs_ngui_message_tournament_lucky((int)info.text[0], (float)info.text[1]), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_tournament_lucky");
                break;
            case (int)MessageId.getItemCard://獲得道具卡
                _message_obj = new MessageObj(new cs_ngui_message_getItem(info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_getItemCard");
                break;
            case (int)MessageId.getItemCardInfo://另外有道具卡觸發提示訊息
                _message_obj = new MessageObj(new cs_ngui_message_getItem_Info(info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_getItemInfo");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.itemCardAlert://道具卡提示訊息
                _message_obj = new MessageObj(new cs_ngui_message_itemcard_alert(info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_ItemCardAlert");
                EscapeManager.Instance.Register(_message_obj.CsNguiMessage);
                break;
            case (int)MessageId.RouletteReward://輪盤獎勵 這是在Slot中的特別設定
                // The skin comes from the slot's current feverObject, not from the static skin
                // table.
                if (cs_slot_main.getInstance.feverObject != null)
                {//visy撒幣 特大獎版面
                    IsCustomUI1 = true;
                    skin1 = cs_slot_main.getInstance.feverObject;
                }
                _message_obj = new MessageObj(new cs_ngui_message_roulette_reward((int)info.text[0], (double)info.text[1], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_RouletteReward");
                break;
            case (int)MessageId.BossFightReward://神秘老人
                _message_obj = new MessageObj(new cs_ngui_message_BossFightReward(info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_BossFightReward");
                break;
            case (int)MessageId.TypeGrandWin://大獎
                if (IsContainsSkin(MsgSkin.MessageGrandWin))
                {
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageGrandWin);
                }
                _message_obj = new MessageObj(new cs_ngui_message_grand_win((double)info.text[0], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_grand_win");
                break;
            case (int)MessageId.TypeMinorWin://小獎
                if (IsContainsSkin(MsgSkin.MessageMinorWin))
                {
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageMinorWin);
                }
                _message_obj = new MessageObj(new cs_ngui_message_minor_win((double)info.text[0], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_minor_win");
                break;
            case (int)MessageId.TypeMajorWin://中獎
                if (IsContainsSkin(MsgSkin.MessageMajorWin))
                {
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageMajorWin);
                }
                _message_obj = new MessageObj(new cs_ngui_message_major_win((double)info.text[0], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_major_win");
                break;
            case (int)MessageId.TypeMachineGrandJackpot://機台大獎
            case (int)MessageId.TypeMachineMajorJackpot://機台特獎
            case (int)MessageId.TypeMachineMinorJackpot://機台中獎
            case (int)MessageId.TypeMachineMiniJackpot://機台1獎
            case (int)MessageId.TypeMachineMJP5Jackpot://機台5獎
                // Each machine jackpot level maps to one skin. GetSkin returns null for a missing
                // skin, so the check below turns on custom UI only when a skin was found.
                switch (info.id)
                {
                    case (int)MessageId.TypeMachineGrandJackpot:
                        skin1 = GetSkin(MsgSkin.MessageGrandWin);
                        break;
                    case (int)MessageId.TypeMachineMajorJackpot:
                        skin1 = GetSkin(MsgSkin.MessageMajorWin);
                        break;
                    case (int)MessageId.TypeMachineMinorJackpot:
                        skin1 = GetSkin(MsgSkin.MessageMinorWin);
                        break;
                    case (int)MessageId.TypeMachineMiniJackpot:
                        skin1 = GetSkin(MsgSkin.MessageMiniWin);
                        break;
                    case (int)MessageId.TypeMachineMJP5Jackpot:
                        skin1 = GetSkin(MsgSkin.MessageMJP5Win);
                        break;
                }
                if (skin1 != null)
                {
                    IsCustomUI1 = true;
                }
                int durationCount = 15; //機台15秒
                // The duration is optional. Text {5000.0, 20} gives 20, and text {5000.0} keeps
                // 15.
                if (info.text.Count > 1)
                {
                    durationCount = (int)info.text[1];
                }

                // The panel gets the stored callback, and the MessageObj holds the value returned
                // by the chained SetDuration call.
                _message_obj = new MessageObj(
                    new cs_ngui_message_machine_jp((double)info.text[0], _callback, IsCustomUI1, skin1)
                    .SetDuration(durationCount),
                    info.isLoginBefore, info.type);

                _message_obj.CsNguiMessage.create("cs_ngui_message_machine_jp");
                break;
            case (int)MessageId.mjBingoReward:
                if (IsContainsSkin(MsgSkin.MessageBingoReward))
                {//Slot-Plus玩法的訊息
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageBingoReward);
                }
                _message_obj = new MessageObj(new cs_ngui_message_mjbingo_reward((double)info.text[0], (int)info.text[1], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("cs_ngui_message_mjbingo_reward");
                break;
            case (int)MessageId.TakeAllGifts:
                _message_obj = new MessageObj(new cs_ngui_message_TakeAllGifts((ArrayList)info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("panel_message_TakeAllGifts");
                break;
            case (int)MessageId.fishhunter_reward:
                if (IsContainsSkin(MsgSkin.MessageFishHunterReward))
                {//漁獵夢想顥的
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageFishHunterReward);
                }
                _message_obj = new MessageObj(new cs_ngui_message_fishhunter_reward((double)info.text[0], (int)info.text[1], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("cs_ngui_message_fishhunter_reward");
                break;
            case (int)MessageId.xiangqimj_reward:
                if (IsContainsSkin(MsgSkin.MessageXiangqimjReward))
                {
                    IsCustomUI1 = true;
                    skin1 = GetSkin(MsgSkin.MessageXiangqimjReward);
                }
                _message_obj = new MessageObj(new cs_ngui_message_xiangqimj_reward((double)info.text[0], (int)info.text[1], IsCustomUI1, skin1), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("cs_ngui_message_xiangqimj_reward");
                break;
            case (int)MessageId.unionsbattle_pickinfo:
                _message_obj = new MessageObj(new cs_ngui_message_unionsbattle_pickinfo(info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("cs_ngui_message_unionsbattle_pickinfo");
                break;
            case (int)MessageId.unionsbattle_reward:
                _message_obj = new MessageObj(new cs_ngui_message_unionsbattle_reward(info.text), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("cs_ngui_message_unionsbattle_reward");
                break;
            case (int)MessageId.FreeSpinAutoEnd://帶上免費遊戲數訊息
                // Uses its own locals, with the same skin lookup as the FreeSpinEnd case.
                bool IsCustomUI2 = false;
                GameObject skin2 = null;
                if (IsContainsSkin(MsgSkin.MessageFreeSpinEnd))
                {//有皮
                    IsCustomUI2 = true;
                    skin2 = GetSkin(MsgSkin.MessageFreeSpinEnd);
                }
                _message_obj = new MessageObj(new cs_ngui_message_FreeSpinEndAuto((int)info.text[0], (double)info.text[1], IsCustomUI2, skin2), info.isLoginBefore, info.type);
                _message_obj.CsNguiMessage.create("cs_ngui_message_FreeSpinEndAuto");
                break;
            // An unknown id is logged and consumed with no panel, which leaves _message_obj null
            // as in the LuckyPayNoReward case.
            default:
                Debug.LogError("未知的Type id " + info.id);
                break;
        }
    }

    /// <summary>
    /// Rebuilds the queue, keeping in order only the entries whose isLoginBefore is false, together
    /// with their callbacks; entries with true are dropped with their callbacks. For example,
    /// [A(true), B(false), C(true)] becomes [B].
    /// </summary>
    void removeNeedDestoryMsg()
    {
        List<MessageInfo> tempMessageBuffer = new List<MessageInfo>();
        Dictionary<MessageInfo, DelegateMsgCallback> tempMessageCallbacks = new Dictionary<MessageInfo, DelegateMsgCallback>();

        for (int i = 0; i < _message_buffer.Count; ++i)
        {
            MessageInfo info = _message_buffer[i];
            if (info.isLoginBefore == false)
            {
                tempMessageBuffer.Add(info);
                tempMessageCallbacks.Add(info, _message_callbacks[info]);
            }
        }

        _message_buffer.Clear();
        _message_buffer = tempMessageBuffer;
        _message_callbacks.Clear();
        _message_callbacks = tempMessageCallbacks;
    }

    /// <summary>
    /// 確認是否有需要清除訊息
    /// </summary>
    public void checkClearMessage()
    {
        // The buffer is pruned first, so the showMessage call inside clearMessage can only pick
        // from the remaining entries.
        removeNeedDestoryMsg();

        // Only a panel built from an entry whose isLoginBefore is true is cleared; any other live
        // panel stays.
        if (_message_obj != null && _message_obj.isDestory == true)
        {
            clearMessage();
        }
    }
    /// <summary>
    /// 清除訊息物件
    /// </summary>
    public void clearMessage()
    {
        // Unregisters, destroys and forgets the live panel, then always tries to show the next
        // entry. Called with no live panel, it only attempts to show the queue.
        if (_message_obj != null)
        {
            EscapeManager.Instance.Unregister(_message_obj.CsNguiMessage);
            _message_obj.CsNguiMessage.destroy();
            _message_obj = null;
        }
        showMessage();
    }
    /// <summary>
    /// 清除錦標賽訊息物件
    /// </summary>
    void clearTournamentMessage()
    {
        // Destroys whatever panel is live without calling showMessage; its callers check for
        // TOURNAMENT first. addMessage then queues the new entry and shows it itself.
        if (_message_obj != null)
        {
            _message_obj.CsNguiMessage.destroy();
            _message_obj = null;
        }
    }
    /// <summary>
    /// Id of the last dequeued message, which may belong to a panel that has already been cleared.
    /// </summary>
    public int GetMsgType()
    {
        return info.id;
    }
    public MsgUserResponse GetUserRsponse()
    {
        // Reports the response of the last dequeued message, or ERROR when nothing has been
        // dequeued yet.
        if (info != null)
        {
            return info.UserResponse;
        }
        else
        {
            return MsgUserResponse.ERROR;
        }
    }

    /// <summary>
    /// 取得訊息物件
    /// </summary>
    public IOldNGUIBase GetNguiMessageObj()
    {
        // Returns null whenever no panel is live, including between clearMessage and the next
        // dequeue.
        if (_message_obj != null)
        {
            return _message_obj.CsNguiMessage;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Drops every queued scratch reward entry together with its callback. A scratch reward panel
    /// that is already live is left alone.
    /// </summary>
    public void removeScratchRewardMsg()
    {
        if (_message_buffer.Count == 0)
        {
            return;
        }
        for (int i = 0; i < _message_buffer.Count; ++i)
        {
            if (_message_buffer[i].id == (int)MessageId.scratchReward)
            {
                _message_callbacks.Remove(_message_buffer[i]);
                _message_buffer.RemoveAt(i);
                // Steps back after RemoveAt so the element that shifted into slot i is also
                // checked. For example, [S, S, X] removes both S entries instead of skipping the
                // second one.
                --i;
            }
        }
    }
}
