/*
 * Runs the lobby window for gifts and friends, which has three pages that slide sideways: received
 * gifts, the friend list, and friend requests, with recommended players shown when no requests
 * exist. V_Create binds the prefab's widgets and picks up the gift and social systems.
 * V_OnNguiWndEvent routes clicks, presses and drags by the current page, and V_OnNguiBridge reacts
 * to gift, social and player-info notifications by showing the window, rebuilding lists or
 * removing rows. Each page keeps a sorted list of row data that recycled scroll-view rows read by
 * index. The gift and request lists are rebuilt only when the gift system's version number
 * changes. Bulk actions show a loading page and start a countdown timer that hides it again, or an
 * error notification hides it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using System.Text.RegularExpressions;
using System.Timers;

/**The View of GiftAndFriend System. */
public class cs_ngui_gift_and_friend : cs_ngui_base
{
    #region VAR
    /// <summary>
    /// Root of the window; ShowMain grows its localScale from zero to one, and HideMain shrinks it
    /// back to zero before the window is hidden.
    /// </summary>
    GameObject _tween;

    /// <summary>
    /// Both systems are fetched in V_Create, not in the constructor, so every handler that uses
    /// them relies on V_Create having run first.
    /// </summary>
    cs_gift_system _giftSystem;
    cs_game_social _gameSocial;

    /// <summary>
    /// Decremented once per timer tick. Bulk accepts and send-backs set it to _maxLoadingSeconds
    /// (20), and bulk rejects set it to 1, so the loading page closes after that many ticks unless
    /// an error notification zeroes it first.
    /// </summary>
    int _loadingSecondsRemain;
    const int _maxLoadingSeconds = 20;

    /// <summary>
    /// Baseline for the coin animation. InitMain sets it from the player's shown money, and each
    /// own PLAYER_INFO_FULL moves it to the new amount. Example: baseline 500, update 800 plays a
    /// 300 animation and the baseline becomes 800; a later update of 700 plays nothing and the
    /// baseline becomes 700.
    /// </summary>
    double _money_before_update;
    /// <summary>
    /// Configured in the constructor with an interval of 1000 and then left stopped; only the
    /// bulk-action methods start it, and TimerOneClickLoading or StopTimerOneClickLoading stop it.
    /// </summary>
    PELMEVOTimer _timer = new PELMEVOTimer();
    #endregion

    #region OBJECT
    /// <summary>
    /// Copied from the gift system in V_Create and on NOTI_ONECLICKALL.
    /// UpdateOneClickAllButtonActive uses it to decide whether the bulk button or buttons of the
    /// current page are shown.
    /// </summary>
    bool _oneClickAllButtonStatus;

    GameObject _buttonClose;

    GameObject _buttonGift;
    UISprite _buttonGiftIcon;
    UISprite _buttonGiftDot;

    GameObject _buttonFriend;
    UISprite _buttonFriendIcon;

    GameObject _buttonFriendRequest;
    UISprite _buttonFriendRequestIcon;
    UISprite _buttonFriendRequestDot;

    GameObject _buttonHelp;
    GameObject _giftCountInfo;
    UILabel _giftCountText;

    GameObject _friendCountInfo;
    UILabel _friendCountText;
    GameObject _buttonFriendSearch;

    GameObject _giftOneClickAll;

    GameObject _buttonGiftOneClickAll;
    /// <summary>
    /// All UIButton components on the bulk button object, but SetUIButtonsEnabled toggles only the
    /// first one.
    /// </summary>
    UIButton[] _UIBtnGiftOneClickAlls;
    UILabel _buttonGiftOneClickAllText;
    UISprite _iconGiftOneClickAll;
    UILabel _giftSendCountText;

    GameObject _friendRequestOneClickAll;
    GameObject _buttonFriendRequestOneClickAllYes;
    GameObject _buttonFriendRequestOneClickAllNo;
    UIButton[] _UIBtnFriendRequestOneClickAllYes;
    UIButton[] _UIBtnFriendRequestOneClickAllNo;

    /// <summary>
    /// Parent of the three page contents. Moving its local x by one page width switches which page
    /// is inside the visible range.
    /// </summary>
    GameObject _showRangeAnchor;

    #endregion

    #region PUBLIC ENUM
    /// <summary>
    /// Selects what the shared bulk button does. UpdateGiftOneClickTypeInGiftBox picks Accept,
    /// SendBack or SendReject, UpdateGiftOneClickTypeInFriend picks SendDaily, and the click
    /// handlers and the label code switch on the chosen value.
    /// </summary>
    public enum DefGiftOneClickSendType
    {
        None        = 0,
        SendAccept  = 1,
        SendBack    = 2,
        SendReject  = 3,
        SendDaily   = 4,
        SendAsk     = 5,
    }

    DefGiftOneClickSendType _giftOneClickSendType;

    public enum DefPage
    {
        GiftBox         = 0,
        Friend          = 1,
        FriendRequest   = 2,

    }

    /// <summary>
    /// Pages sit 1020 units apart, and the anchor shifts left by one width per page: GiftBox at 0,
    /// Friend at -1020 and FriendRequest at -2040. Adding a page means adding an offset and a case
    /// in SetMain.
    /// </summary>
    DefPage _currentPage = DefPage.GiftBox;
    const float PAGE_GIFT_BOX_POS_X = 0.0f;
    const float PAGE_FRIEND_POS_X = -1020.0f;
    const float PAGE_FRIEND_REQUEST_POS_X = -1020.0f * 2;

    #endregion

    #region GIFT BOX
    /// <summary>
    /// Version of the gift system's received-gift data that the cached rows were last built from.
    /// CheckReceiveGiftUIDatas rebuilds whenever this differs from RecvGiftDataVersion.
    /// </summary>
    int _ReceiveGiftDataVersion;
    /// <summary>
    /// Row data in display order. The scroll view's row index is used directly as an index into
    /// this list.
    /// </summary>
    List<ReceiveGiftItemUIData> _receiveGiftUIDatas
        = new List<ReceiveGiftItemUIData>();

    /// <summary>
    /// Maps each recycled row transform to its widget wrapper. Wrappers are created lazily in
    /// UpdateGiftBoxContent, and clicks find their row through the clicked button's parent
    /// transform.
    /// </summary>
    Dictionary<Transform, ReceiveGiftItemUI> _listReceiveGifts
        = new Dictionary<Transform, ReceiveGiftItemUI>();

    UjScrollView _giftBoxContent;
    GameObject _notAnyGift;

    public const int DELAY_TO_SEND_QUERY_GIFT = 2000;

    /// <summary>
    /// 此值可供外部對話框 或 對象 檢查貨物數量之用
    /// </summary>
    public int QueryFrame;

    #endregion

    #region FRIEND
    public const int  SEND_LV_FRIEND = 0;
    public const int SEND_ALL_FRIEND = 1;

    GameObject _panelSearchFriend;
    GameObject _buttonSearchFriendYes;
    GameObject _buttonSearchFriendNo;
    GameObject _buttonSearchFriendSlicedBlack;
    UILabel _searchFriendIDText;
    UILabel _searchFriendTitleText;

    /// <summary>
    /// Parallel arrays filled in the constructor: index i holds the shop item ID of the i-th item
    /// in page 0 of shop page container 2, and the matching proto ID. Both stay null when the
    /// container is null.
    /// </summary>
    int[] _shop_id = null;
    int[] _proto_id = null;

    public enum DefFriendSortType
    {
        Online      = 0,
        Level       = 1,
        Money       = 2,
        Leaderboard = 3,
        Offline     = 4,
    }

    /// <summary>
    /// The player's own GID. Searchfriend compares it with the typed ID, after dashes are removed,
    /// to refuse a search for oneself.
    /// </summary>
    string _myGID = string.Empty;
    DefFriendSortType _friendSortType = DefFriendSortType.Online;
    ButtonFriendSortController _buttonFriendSortController;
    Dictionary<Transform, FriendItemUI> _listFriendItems
        = new Dictionary<Transform, FriendItemUI>();
    UjScrollView _friendContent;
    /// <summary>
    /// Account IDs in the order currently displayed. Rows read it by index, and the bulk send or
    /// ask confirmation sends to this whole list.
    /// </summary>
    List<uint> _sortFriends;
    GameObject _notAnyFriend;

    //批次自玩家操作上
    GameObject _touchBackground;
    /// <summary>
    /// Long-press controller on the empty background of the friend page; its trigger callback
    /// switches on delete mode.
    /// </summary>
    FenmeRel_LongPressController _LPC;
    /// <summary>
    /// While true, friend rows are updated with the delete flag, normal friend-row clicks are
    /// ignored, and any click other than a row's delete button leaves the mode.
    /// </summary>
    bool _isOpenDeleteMode = false;
    #endregion

    #region FIRNED_REQUEST
    /// <summary>
    /// Same role as _ReceiveGiftDataVersion, but for the request list; it is also compared against
    /// RecvGiftDataVersion.
    /// </summary>
    int _friendRequestDataVersion;
    List<FriendRequestItemUIData> _friendRequestItemUIDatas
        = new List<FriendRequestItemUIData>();

    /// <summary>
    /// Request rows keyed by row transform. Their buttons sit one level deeper than on the gift
    /// rows, so clicks look up the clicked button's grandparent.
    /// </summary>
    Dictionary<Transform, FriendRequestItemUI> _listFriendRequestItems
        = new Dictionary<Transform, FriendRequestItemUI>();

    /// <summary>
    /// Copy of the social system's recommended players, filled when no real requests exist. Entries
    /// are removed together with their rows as each recommendation is answered.
    /// </summary>
    List<cs_game_social_user_data> _recommendPlayers;

    UjScrollView _friendRequestContent;
    GameObject _notAnyFriendRequest;
    UILabel _notAnyFriendRequestText;

    #endregion

    #region HELP
    /// <summary>
    /// One help overlay per page, each with its own back button; at most one is active at a time.
    /// </summary>
    GameObject _helpGiftBox;
    GameObject _helpFriends;
    GameObject _helpMailBox;

    GameObject _helpGiftBoxBack;
    GameObject _helpFriendsBack;
    GameObject _helpMailBoxBack;
    #endregion

    #region Ctor & V_Create()S

    public cs_ngui_gift_and_friend()
        : base(false, false)
    {
        // Prefab path loaded by the base class. Pixel-perfect scaling is turned off for this
        // window.
        _prefabName = "lobby/PanelGiftAndFriend";

        _pixelPerfect = false;

        #region 好友禮物商品的 ShopID 跟 ProtolID
        // Reads shop page container 2, sorts its items, and caches every item of its page 0.
        // Example: three items there give _shop_id and _proto_id both length 3, where _proto_id[i]
        // is the proto of shop item _shop_id[i].
        cs_shop_item_container csCommodity = cs_main.getInstance.getSIC;
        cs_shop_page_container csPageContainer = csCommodity.getShopPageContainer(
            2
        );
        csPageContainer.sortItem();

        if (csPageContainer != null)
        {
            int countInpage = csPageContainer.getPageItemNum(0);

            _shop_id = new int[countInpage];
            _proto_id = new int[countInpage];

            for (int i = 0; i < countInpage; i++)
            {
                _shop_id[i] = csPageContainer.getItemID(
                    0,
                        i
                );

                _proto_id[i] = csCommodity.getShopItemInfo(_shop_id[i]).getItemProto;
            }
        }
        #endregion

        // Enabling and then stopping leaves the timer configured but idle; it first runs when a
        // bulk action calls Start.
        _timer.Elapsed += new ElapsedEventHandler(TimerOneClickLoading);
        _timer.Interval = 1000;
        _timer.Enabled = true;
        _timer.Stop();

        // Each observer registration routes that subject's notifications into V_OnNguiBridge,
        // keyed by subject kind.
        attachObesrvCb(GiftObs.Instance);       //通知 gift 的更改
        attachObesrvCb(SNSInfoObs.Instance);    //直接刷頁面
        attachObesrvCb(PlayInfoObs.Instance);   //檢查是否要做飄金幣動畫
    }

    /// <summary>
    /// The cache is rebuilt only when the gift system's version has moved on. A rebuild clears the
    /// transform-to-row map, so rows are recreated on the next scroll update. Available gift counts
    /// are recomputed before the list is sorted.
    /// </summary>
    private void CheckReceiveGiftUIDatas()
    {
        //判斷是否需檢查雙方的版本
        bool isCheckVersion = false;

        // Any difference counts, not only a larger number, so a reset version in the gift system
        // also triggers a rebuild.
        if (_ReceiveGiftDataVersion != _giftSystem.RecvGiftDataVersion)
        {
            isCheckVersion = true;

            //更新最新版本
            _ReceiveGiftDataVersion = _giftSystem.RecvGiftDataVersion;
        }

        //若是一致 直接跳過
        if (isCheckVersion == true)
        {
            _receiveGiftUIDatas.Clear();
            _listReceiveGifts.Clear();

            Dictionary<double, cs_gift_recv_data> mapgiftRecvDatas = _giftSystem.getMapRecvGiftData;

            // The dictionary's enumeration order does not matter, because the list is sorted with
            // giftSortRule right after.
            foreach (var pair in mapgiftRecvDatas)
            {
                ReceiveGiftItemUIData itemData = new ReceiveGiftItemUIData(pair.Value);

                _receiveGiftUIDatas.Add(itemData);
            }

            //對可領禮物數重算
            _giftSystem.updateAvailableGiftNumber();

            //自訂義排序法則
            _receiveGiftUIDatas.Sort(giftSortRule);
        }
    }
    /// <summary>
    /// Rebuilds the friend request list from the gift system, only when the gift system's version
    /// has moved on, and then sorts it with giftSortRule. It records RecvGiftDataVersion as its own
    /// version and clears the friend row map, not the request row map.
    /// </summary>
    private void CheckFriendRequestItemUIDatas()
    {
        //判斷是否需檢查雙方的版本
        bool isCheckVersion = false;

        if (_friendRequestDataVersion != _giftSystem.RecvGiftDataVersion)
        {
            isCheckVersion = true;

            //更新最新版本
            _friendRequestDataVersion = _giftSystem.RecvGiftDataVersion;
        }

        //若是一致 直接跳過
        if (isCheckVersion == true)
        {
            _friendRequestItemUIDatas.Clear();
            _listFriendItems.Clear();

            // Reads the friend-request map of the gift system, not the received-gift map, although
            // the version it checks is the received-gift version.
            Dictionary<double, cs_gift_recv_data> mapgiftRecvDatas = _giftSystem.getMapRecvFriendRequestGiftData;

            foreach (var pair in mapgiftRecvDatas)
            {
                FriendRequestItemUIData itemData = new FriendRequestItemUIData(pair.Value);

                _friendRequestItemUIDatas.Add(itemData);
            }

            //對追隨邀請的禮物數重算
            _giftSystem.updateFriendRequestGiftNumber();

            //自訂義排序法則
            _friendRequestItemUIDatas.Sort(giftSortRule);
        }
    }

    protected override void V_Create()
    {
        // Every handler below uses these two references, so they must be set before any event or
        // notification arrives.
        _giftSystem = cs_main.getInstance.getCsGy;
        _gameSocial = cs_main.getInstance.getCsGs;

        _oneClickAllButtonStatus = _giftSystem.OneClickAllStatus;

        #region BINDING
        _tween = bindGameObject("Tween");

        _buttonClose = bindGameObject("Tween/Anchor/Main/ButtonClose");

        _buttonGift = bindGameObject("Tween/Anchor/Main/ButtonGift");
        _buttonGiftIcon = bindSprite("Tween/Anchor/Main/ButtonGift/Icon");
        _buttonGiftDot = bindSprite("Tween/Anchor/Main/ButtonGift/Dot");

        _buttonFriend = bindGameObject("Tween/Anchor/Main/ButtonFriend");
        _buttonFriendIcon = bindSprite("Tween/Anchor/Main/ButtonFriend/Icon");

        _buttonFriendRequest = bindGameObject("Tween/Anchor/Main/ButtonFriendRequest");
        _buttonFriendRequestIcon = bindSprite("Tween/Anchor/Main/ButtonFriendRequest/Icon");
        _buttonFriendRequestDot = bindSprite("Tween/Anchor/Main/ButtonFriendRequest/Dot");

        _buttonHelp = bindGameObject("Tween/Anchor/Main/ButtonHelp");

        _giftCountInfo = bindGameObject("Tween/Anchor/Main/GiftCountInfo");
        _giftCountText = bindLabel("Tween/Anchor/Main/GiftCountInfo/Count");

        _friendCountInfo = bindGameObject("Tween/Anchor/Main/FriendCountInfo");
        _friendCountText = bindLabel("Tween/Anchor/Main/FriendCountInfo/Count");
        _buttonFriendSearch = bindGameObject("Tween/Anchor/Main/FriendCountInfo/ButtonFriendSearch");

        _giftOneClickAll = bindGameObject("Tween/Anchor/Main/GiftOneClickAll");
        _giftSendCountText = bindLabel("Tween/Anchor/Main/GiftOneClickAll/Count");
        _buttonGiftOneClickAll = bindGameObject("Tween/Anchor/Main/GiftOneClickAll/Button");
        // GetComponents returns every UIButton on the object; SetUIButtonsEnabled later toggles
        // only element 0.
        _UIBtnGiftOneClickAlls = _buttonGiftOneClickAll.GetComponents<UIButton>();
        _buttonGiftOneClickAllText = bindLabel("Tween/Anchor/Main/GiftOneClickAll/Button/Label");
        _iconGiftOneClickAll = bindSprite("Tween/Anchor/Main/GiftOneClickAll/Icon");

        _friendRequestOneClickAll = bindGameObject("Tween/Anchor/Main/FriendRequestOneClickAll");
        _buttonFriendRequestOneClickAllYes = bindGameObject("Tween/Anchor/Main/FriendRequestOneClickAll/ButtonYes");
        _buttonFriendRequestOneClickAllNo = bindGameObject("Tween/Anchor/Main/FriendRequestOneClickAll/ButtonNo");
        _UIBtnFriendRequestOneClickAllYes = _buttonFriendRequestOneClickAllYes.GetComponents<UIButton>();
        _UIBtnFriendRequestOneClickAllNo = _buttonFriendRequestOneClickAllNo.GetComponents<UIButton>();

        _showRangeAnchor = bindGameObject("Tween/Anchor/Main/ShowRange/Anchor");

        _panelSearchFriend = bindGameObject("Tween/Anchor/Main/PanelSearchFriend");
        #endregion

        #region INIT
        // The red dots start hidden, and only SetGiftCount and SetFriendRequestDot turn them on,
        // for positive counts.
        _buttonGiftDot.enabled = false;
        _buttonFriendRequestDot.enabled = false;

        //禮物盒
        _giftBoxContent = bindGameObject("Tween/Anchor/Main/ShowRange/Anchor/GiftBox/Content").GetComponent<UjScrollView>();
        _giftBoxContent.Reposition(null);//確保卷軸物件建置完成
        _notAnyGift = bindGameObject("Tween/Anchor/Main/ShowRange/Anchor/GiftBox/NotAnyGift");

        //搜尋好友介面
        _panelSearchFriend = bindGameObject("Tween/Anchor/Main/PanelSearchFriend");
        _buttonSearchFriendYes = bindGameObject("Tween/Anchor/Main/PanelSearchFriend/Tween/Anchor/ButtonYes");
        _buttonSearchFriendNo = bindGameObject("Tween/Anchor/Main/PanelSearchFriend/Tween/Anchor/ButtonNo");
        _searchFriendIDText = bindLabel("Tween/Anchor/Main/PanelSearchFriend/Tween/Anchor/Input/Label");
        _buttonSearchFriendSlicedBlack = bindGameObject("Tween/Anchor/Main/PanelSearchFriend/SlicedBlack");

        _searchFriendTitleText = bindLabel("Tween/Anchor/Main/PanelSearchFriend/Tween/Anchor/Title");
        _searchFriendTitleText.text = cs_xml_data.getInstance.getStr(7010);

        //好友
        _myGID = cs_player_self_data.getInstance.GID;
        _friendSortType = DefFriendSortType.Online;

        // The sort controller builds one button per child of the anchor and starts hidden; SetMain
        // shows it only on the friend page.
        _buttonFriendSortController = new ButtonFriendSortController(bindGameObject("Tween/Anchor/Main/FriendSortAnchor"));

        _friendContent = bindGameObject("Tween/Anchor/Main/ShowRange/Anchor/Friend/Content").GetComponent<UjScrollView>();
        _friendContent.Reposition(null);//確保卷軸物件建置完成

        _notAnyFriend = bindGameObject("Tween/Anchor/Main/ShowRange/Anchor/Friend/NotAnyFriend");

        _touchBackground = bindGameObject("Tween/Anchor/Main/ShowRange/Anchor/Friend/TouchBackground");
        _LPC = _touchBackground.GetComponent<FenmeRel_LongPressController>();
        // The controller does not start counting on its own; the press and drag handlers below
        // start and stop it for _touchBackground, and a completed long press calls
        // EnableDeleteFriendMode.
        _LPC.SetControllerSelf(false);
        _LPC.SetTriggerCallBack(EnableDeleteFriendMode);

        //好友邀請
        _friendRequestContent = bindGameObject("Tween/Anchor/Main/ShowRange/Anchor/FriendRequest/Content").GetComponent<UjScrollView>();
        _friendRequestContent.Reposition(null);//確保卷軸物件建置完成
        _notAnyFriendRequest = bindGameObject("Tween/Anchor/Main/ShowRange/Anchor/FriendRequest/NotAnyFriendRequest");
        _notAnyFriendRequestText = bindLabel("Tween/Anchor/Main/ShowRange/Anchor/FriendRequest/NotAnyFriendRequest/Label");

        //教學訊息介面
        _helpGiftBox = bindGameObject("Tween/Anchor/Main/HelpGiftBox");
        _helpFriends = bindGameObject("Tween/Anchor/Main/HelpFriends");
        _helpMailBox = bindGameObject("Tween/Anchor/Main/HelpMailBox");

        _helpGiftBoxBack = bindGameObject("Tween/Anchor/Main/HelpGiftBox/ButtonBackToGame");
        _helpFriendsBack = bindGameObject("Tween/Anchor/Main/HelpFriends/ButtonBackToGame");
        _helpMailBoxBack = bindGameObject("Tween/Anchor/Main/HelpMailBox/ButtonBackToGame");

        // All help overlays start closed; the help button opens only the one that matches the
        // current page.
        _helpGiftBox.SetActive(false);
        _helpFriends.SetActive(false);
        _helpMailBox.SetActive(false);
        #endregion

        //設定NGUI層級
        setOrder(DefNguiOrder.FRIENDS_MENU);
        // The window starts hidden. It first shows through ShowMain, when the full gift data or
        // the first friend data notification arrives.
        visible = false;

        //更新可領取的禮物數量
        _giftSystem.updateAvailableGiftNumber();
        _giftSystem.updateFriendRequestGiftNumber();

    }
    #endregion
    #region #EVENTS
    /// <summary>
    /// Branch order matters: close, page, search, help and help-back buttons are tested before the
    /// search-panel branch, so they work even while the search panel is open. Page-specific clicks
    /// are handled only when that panel is closed. Only click events return true.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            #region Event-檢測關閉與切換頁面按鈕
            // Closing logs the button to the server first, then runs the shrink animation, whose
            // completion hides the window.
            if (e.fromGameObj.Equals(_buttonClose))
            {
                //通知插旗服務器: 關閉好友禮物介面
                cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.FriendClose, 0);

                HideMain();
            }
            else if (e.fromGameObj.Equals(_buttonGift))
            {
                RefreshMain(DefPage.GiftBox);
            }
            else if (e.fromGameObj.Equals(_buttonFriend))
            {
                RefreshMain(DefPage.Friend);
            }
            else if (e.fromGameObj.Equals(_buttonFriendRequest))
            {
                RefreshMain(DefPage.FriendRequest);
            }
            else if (e.fromGameObj.Equals(_buttonFriendSearch))
            {
                ShowPanelSearchFriend();
            }
            #endregion

            #region Event-檢測教學或培訓按鈕
            else if (e.fromGameObj.Equals(_buttonHelp))
            {
                switch (_currentPage)
                {
                    case DefPage.GiftBox:
                        _helpGiftBox.SetActive(true);
                        _helpFriends.SetActive(false);
                        _helpMailBox.SetActive(false);

                        break;
                    case DefPage.Friend:
                        _helpGiftBox.SetActive(false);
                        _helpFriends.SetActive(true);
                        _helpMailBox.SetActive(false);

                        break;
                    case DefPage.FriendRequest:
                        _helpGiftBox.SetActive(false);
                        _helpFriends.SetActive(false);
                        _helpMailBox.SetActive(true);

                        break;
                }

            }
            else if(e.fromGameObj.Equals( _helpGiftBoxBack )
                 || e.fromGameObj.Equals( _helpFriendsBack )
                 || e.fromGameObj.Equals( _helpMailBoxBack ) )
            {
                _helpGiftBox.SetActive( false );
                _helpFriends.SetActive( false );
                _helpMailBox.SetActive( false );

            }
            #endregion

            #region Panel-檢測搜尋好友事件
            else if ( _panelSearchFriend.activeSelf )
            {
                if (e.fromGameObj.Equals(_buttonSearchFriendYes)){
                    Searchfriend();
                }
                
                else if (e.fromGameObj.Equals(_buttonSearchFriendNo)||
                        e.fromGameObj.Equals(_buttonSearchFriendSlicedBlack))
                {
                    HidePanelSearchFriend();
                }
            }
            #endregion

            #region 依照不同的子頁面 進行 點擊事件處理
            else
            {
                switch (_currentPage)
                {
                    case DefPage.GiftBox:
                        #region EVENT-禮物盒頁面
                        // The shared bulk button does what _giftOneClickSendType says, and that
                        // type was chosen when the page was last refreshed. Reject reuses the
                        // send-back path with isYes false.
                        if (e.fromGameObj.Equals(_buttonGiftOneClickAll))
                        {
                            switch (_giftOneClickSendType)
                            {
                                case DefGiftOneClickSendType.SendAccept:
                                    GiftOneClickAcceptAll();
                                    break;
                                case DefGiftOneClickSendType.SendBack:
                                    GiftOneClickSendBackAll(true);
                                    break;
                                case DefGiftOneClickSendType.SendReject:
                                    GiftOneClickSendBackAll(false);
                                    break;
                            }
                        }
                        else if (_listReceiveGifts.ContainsKey(e.fromGameObj.transform.parent))
                        {
                            ReceiveGiftItemUI UI = _listReceiveGifts
                                [e.fromGameObj.transform.parent];

                            // Accept answers the gift immediately, while Yes and No go through
                            // SendHandleAskGift, which may show a dialog instead of sending.
                            if (e.fromGameObj.Equals(UI.ButtonAccept))
                            {
                                _giftSystem.sendHandleGift
                                    (UI.GiftUIData.GetGiftID(), true);
                            }
                            else if (e.fromGameObj.Equals(UI.ButtonYes))
                            {
                                SendHandleAskGift(UI.GiftUIData, true);
                            }
                            else if (e.fromGameObj.Equals(UI.ButtonNo))
                            {
                                SendHandleAskGift(UI.GiftUIData, false);
                            }
                        }
                        #endregion
                        break;
                    case DefPage.Friend:
                        #region EVENT-好友頁面

                        // Two separate ifs: the first handles normal clicks outside delete mode,
                        // the second handles clicks once delete mode is on. Nothing in the first
                        // block switches the mode, so a click is never handled by both.
                        if (!_isOpenDeleteMode)
                        {
                            if (e.fromGameObj.Equals(_buttonGiftOneClickAll))
                            {
                                HandleGiftOneClickSendOrAskAll();
                            }
                            else if (_buttonFriendSortController.Handle(e.fromGameObj))
                            {
                                _friendSortType = _buttonFriendSortController.GetSelectSortType();
                                SetSortFriendContent();
                            }
                            else if (_listFriendItems.ContainsKey(e.fromGameObj.transform.parent))
                            {
                                FriendItemUI UI = _listFriendItems[e.fromGameObj.transform.parent];

                                if (e.fromGameObj.Equals(UI.ButtonGift))
                                {
                                    HandleSendOrAskGift(UI.AccID, UI.CurrentSendType);
                                }
                                else if (e.fromGameObj.Equals(UI.ButtonMachine))
                                {
                                    JoinFriendPlayMachine(UI.AccID);
                                }
                                else if (e.fromGameObj.Equals(UI.ButtonFriendFace))
                                {
                                    OpenFriendInfo(UI.AccID);
                                }
                            }
                        }

                        // Delete buttons sit two levels below the row root. Any click that is not
                        // on a row's delete button, including clicks on other row buttons or
                        // outside the rows, leaves delete mode.
                        if (_isOpenDeleteMode)
                        {
                            if (_listFriendItems.ContainsKey(e.fromGameObj.transform.parent.parent))
                            {
                                FriendItemUI UI = _listFriendItems[e.fromGameObj.transform.parent.parent];

                                if (e.fromGameObj.Equals(UI.ButtonDelete))
                                {
                                    AskDeleteFriend(UI.AccID);
                                }
                                else
                                {
                                    DisableDeleteFriendMode();
                                }
                            }
                            else
                            {
                                DisableDeleteFriendMode();
                            }
                        }
                        #endregion
                        break;
                    case DefPage.FriendRequest:
                        #region EVENT-好友邀請頁面
                        if (e.fromGameObj.Equals(_buttonFriendRequestOneClickAllYes))
                        {
                            HandleFirnedRequestOneClickAll(true);
                        }
                        else if (e.fromGameObj.Equals(_buttonFriendRequestOneClickAllNo))
                        {
                            HandleFirnedRequestOneClickAll(false);
                        }
                        else if (_listFriendRequestItems.ContainsKey(e.fromGameObj.transform.parent.parent))
                        {
                            FriendRequestItemUI UI = _listFriendRequestItems[e.fromGameObj.transform.parent.parent];

                            if (e.fromGameObj.Equals(UI.ButtonFriendFace))
                            {
                                OpenFriendInfo(UI.FRUIData.GetAccID());
                            }
                            else if (e.fromGameObj.Equals(UI.ButtonAccept))
                            {
                                // A Request row answers a pending gift by its gift ID. A Recommend
                                // row has no gift, so it is answered with the player's account ID,
                                // login web type and UID.
                                switch (UI.FRUIData.FriendRequestMode)
                                {
                                    case FriendRequestItemUIData.DefFriendRequestMode.Request:
                                        HandleFirnedRequestGift(UI.FRUIData.GetGiftID(), true);
                                        break;
                                    case FriendRequestItemUIData.DefFriendRequestMode.Recommend:
                                        HandleRecommendFirend(
                                            UI.FRUIData.GetAccID(),
                                            UI.FRUIData.GetSenderLoginWebType(),
                                            UI.FRUIData.GetSenderUID(),
                                            true
                                        );
                                        break;
                                }

                            }
                            else if (e.fromGameObj.Equals(UI.ButtonReject))
                            {
                                switch (UI.FRUIData.FriendRequestMode)
                                {
                                    case FriendRequestItemUIData.DefFriendRequestMode.Request:
                                        HandleFirnedRequestGift(UI.FRUIData.GetGiftID(), false);
                                        break;
                                    case FriendRequestItemUIData.DefFriendRequestMode.Recommend:
                                        HandleRecommendFirend(
                                            UI.FRUIData.GetAccID(),
                                            UI.FRUIData.GetSenderLoginWebType(),
                                            UI.FRUIData.GetSenderUID(),
                                            false
                                        );
                                        break;
                                }
                            }
                        }
                        #endregion
                        break;
                }
            }
            #endregion
            return true;
        }

        // For presses, e.value is a bool: true on press down starts the long-press count, and
        // false on release stops it. A long press on a friend's face also ends in
        // EnableDeleteFriendMode.
        if (e.evnetType == NguiEventType.onPress)
        {
            switch (_currentPage)
            {
                case DefPage.Friend:
                    #region EVENT-好友頁面
                    if (e.fromGameObj.Equals(_touchBackground))
                    {
                        if ((bool)e.value)
                        {
                            _LPC.StartLongPressCount();
                        }
                        else
                        {
                            _LPC.StopLongPressCount();
                        }
                    }

                    else if (_listFriendItems.ContainsKey(e.fromGameObj.transform.parent))
                    {
                        FriendItemUI UI = _listFriendItems[e.fromGameObj.transform.parent];

                        if (e.fromGameObj.Equals(UI.ButtonFriendFace))
                        {
                            if ( (bool)e.value )
                            {
                                // The callback is set again before every press, because each row's
                                // controller is reused by whichever friend the recycled row shows.
                                UI.LongPressController.SetTriggerCallBack(EnableDeleteFriendMode);
                                UI.LongPressController.StartLongPressCount();
                            }
                            else
                            {
                                UI.LongPressController.StopLongPressCount();
                            }
                        }
                    }
                    #endregion
                    break;
            }
        }

        // Dragging cancels any running long-press count, so scrolling the list does not turn on
        // delete mode.
        if (e.evnetType == NguiEventType.onDrag)
        {
            switch (_currentPage)
            {
                case DefPage.Friend:
                    #region EVENT-好友頁面
                    if (e.fromGameObj.Equals(_touchBackground))
                    {
                        _LPC.StopLongPressCount();
                    }

                    else if (_listFriendItems.ContainsKey(e.fromGameObj.transform.parent))
                    {
                        FriendItemUI UI = _listFriendItems[e.fromGameObj.transform.parent];

                        if (e.fromGameObj.Equals(UI.ButtonFriendFace))
                        {
                            UI.LongPressController.StopLongPressCount();
                        }
                    }
                    #endregion
                    break;
            }
        }

        // Press and drag events fall through to false, so the caller treats them as not consumed.
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.GIFT)
        {
            switch (notify_kind)
            {
                case GiftObs.NOTI_Q_GIFT: break;
                case GiftObs.NOTI_SEND_GIFT: break;
                case GiftObs.NOTI_SEND_ASK_GIFT: break;
                // Full gift data opens the window on the gift page without the slide tween, so the
                // anchor snaps straight to offset 0.
                case GiftObs.NOTI_FULL_RECV_GIFT: //收到滿版的禮物資料
                    {
                        ShowMain();
                        RefreshMain(DefPage.GiftBox, false);
                    }
                    break;
                case GiftObs.NOTI_INIT_GIFT_BOX:
                    {
                        // InitGiftBox clears the cached rows but leaves _ReceiveGiftDataVersion
                        // alone, so the list stays empty until the gift system's version changes
                        // again.
                        InitGiftBox();
                    }
                    break;
                case GiftObs.NOTI_STATUS_RECV_GIFT: break;

                case GiftObs.NOTI_REMOVE_GIFT_FROM_GIFT_BOX: //通知需從GiftBox移除被停權人的禮物
                    {
                        // args[0] carries the gift IDs to drop as a List<double>.
                        RemoveGiftFromGiftBox( (List<double>)args[0]);
                    }
                    break;
                case GiftObs.NOTI_SET_GIFT_COUNT:
                    {
                        SetGiftCount((int)args[0]);
                    }
                    break;
                case GiftObs.NOTI_HANDLE_GIFT_RESULT:
                    {
                        DisplayHandleGiftResultText((double)args[0], args[1].ToString());
                    }
                    break;
                case GiftObs.NOTI_RECEIVE_GIFT_FINISH:
                    {
                        ReceiveGiftFinish((double)args[0]);
                    }
                    break;
                case GiftObs.NOTI_FRIEND_SEND_GIFT_TYPE_CHANGE:
                    {
                        UpdateFriendSendGiftType();
                    }
                    break;
                case GiftObs.NOTI_INIT_FRIEND_REQUEST:
                    {
                        InitFriendRequest();
                    }
                    break;
                case GiftObs.NOTI_SET_FRIEND_REQUEST_COUNT:
                    {
                        // args[1] is the count; the dot shows only for counts above zero. Example:
                        // the bulk reject path posts ("0", 0), which hides the dot.
                        SetFriendRequestDot( (int)args[1] > 0 );
                    }
                    break;
                case GiftObs.NOTI_GIVE_FRIEND_REQUEST_BUT_LIST_FULL:
                    break;
                case GiftObs.NOTI_GIVE_RECOMMAND_FRIEND_REQUEST_BUT_LIST_FULL:
                    break;
                case GiftObs.NOTI_GIVE_FRIEND_REQUEST_BUT_HAS_GOT:
                    break;

                case GiftObs.NOTI_REMOVE_FRIEND_REQUEST_FROM_FRIEND_REQUEST_CONTENT:
                    {
                        RemoveFirnedRequestFromFirnedRequests( (double)args[0] );
                    }
                    break;
                case GiftObs.NOTI_REMOVE_ALL_FRIEND_REQUEST_FROM_FRIEND_REQUEST_CONTENT:
                    {
                        RemoveAllFirnedRequestFromFirnedRequests();
                    }
                    break;

                // Any error kind ends the bulk-action wait at once: the countdown is zeroed and
                // the loading page hidden.
                case GiftObs.NOTI_REQ_ERR:
                case GiftObs.NOTI_BUG:
                case GiftObs.NOTI_RT_ERR:
                    {
                        StopTimerOneClickLoading();
                    }
                    break;
                case GiftObs.NOTI_ONECLICKALL:
                    {
                        if (_giftSystem != null)
                        {
                            _oneClickAllButtonStatus = _giftSystem.OneClickAllStatus;
                            UpdateOneClickAllButtonActive();
                        }
                    }
                    break;
            }
        }

        else if (suject.getSubjectKind() == SubjectKind.SNS_INFO)
        {
            switch (notify_kind)
            {
                case SNSInfoObs.NOTI_FRIEND_ITEM_CHANGE: break;
                // The first friend data opens the window on the friend page without the slide
                // tween.
                case SNSInfoObs.NOTI_FIRST_GET_FRIEND_DATA:
                    {
                        ShowMain();
                        RefreshMain(DefPage.Friend, false);
                    }
                    break;
                // A changed friend list is re-sorted only when the friend page is visible; the
                // other pages pick it up the next time the friend page is opened through
                // RefreshMain.
                case SNSInfoObs.NOTI_UPDATE_FRIEND_LIST:
                    {
                        if (_currentPage == DefPage.Friend)
                        {
                            SetSortFriendContent();
                        }
                    }
                    break;
                case SNSInfoObs.NOTI_WAIT_FRIEND_UPDATE: break;
                case SNSInfoObs.NOTI_BE_REMOVED_FRIEND: break;
                case SNSInfoObs.NOTI_UPDATE_FRIEND_COUNT:
                    {
                        // The count label updates on every page, but the bulk type, send count and
                        // list are refreshed only while the friend page is showing.
                        UpdateFriendCountText();
                        if (_currentPage == DefPage.Friend)
                        {
                            UpdateGiftOneClickType();
                            UpdateGiftSendCount();
                            SetSortFriendContent();
                        }
                    }
                    break;
            }
        }

        else if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
        {
            switch (notify_kind)
            {
                case PlayInfoObs.NOTI_PLAYER_INFO_FULL:
                    {
                        #region 使用查玩家Id取其金幣資料做比較 是否須播放飄金幣

                        // args[0] is the net ID and args[1] the money. Only the local player's
                        // updates are compared against the baseline.
                        uint net_id = (uint)args[0];

                        if (net_id == cs_player_self_data.getInstance.net_id)
                        {
                            double money = (double)args[1];

                            double dm = money - _money_before_update;

                            if (dm > 0)
                            {
                                GMethod.setAddMoneyAnime(_panelGameObj, dm);
                            }

                            _money_before_update = money;
                        }

                        #endregion
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// The base class calls this when visibility changes, so the whole panel object is activated or
    /// deactivated together with visible.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy(){}
    #endregion
    #region PUBLIC FUNCTION
    /// <summary>
    /// The order matters: InitMain switches every page-specific widget off, SetMain switches on the
    /// ones of nextPage and moves the anchor, and RefreshPage fills the data. Refreshing before
    /// SetMain would refresh the old page.
    /// </summary>
    void RefreshMain(DefPage nextPage, bool isUseTween = true)
    {
        InitMain();
        SetMain(nextPage, isUseTween);
        RefreshPage();
    }
    #endregion
    #region PRIVATE FUNCTION - COMMON about VIEW
    void InitMain()
    {
        _buttonGiftIcon.spriteName = "icon_gift";
        _buttonFriendIcon.spriteName = "icon_friend";
        _buttonFriendRequestIcon.spriteName = "icon_friendmail";

        _giftCountInfo.SetActive(false);
        _friendCountInfo.SetActive(false);

        _buttonGiftOneClickAll.SetActive(false);
        _giftOneClickAll.SetActive(false);

        _friendRequestOneClickAll.SetActive(false);

        _buttonFriendSortController.Hide();

        _panelSearchFriend.SetActive(false);

        // Switching pages also leaves delete mode if a long press had triggered it.
        if (_LPC.IsTrigger)
            DisableDeleteFriendMode();

        // Resets the coin-animation baseline on every page switch, so only money gained while this
        // page is open is animated.
        _money_before_update = cs_player_self_data.getInstance.full_show_info.money;
    }
    void SetMain(DefPage nextPage, bool isUseTween)
    {
        _currentPage = nextPage;

        // Called after _currentPage is set, because it decides between the gift bulk button and
        // the request bulk pair by page.
        UpdateOneClickAllButtonActive();

        switch (_currentPage)
        {
            case DefPage.GiftBox:
                _giftCountInfo.SetActive(true);
                _giftOneClickAll.SetActive(true);
                _buttonGiftIcon.spriteName = "icon_gift_light";
                RangeAnchorToPosX(PAGE_GIFT_BOX_POS_X, isUseTween);
                break;
            case DefPage.Friend:
                _friendCountInfo.SetActive(true);
                _giftOneClickAll.SetActive(true);
                _buttonFriendIcon.spriteName = "icon_friend_light";
                RangeAnchorToPosX(PAGE_FRIEND_POS_X, isUseTween);
                _buttonFriendSortController.Show();
                break;
            // The request page keeps _giftOneClickAll hidden; its bulk actions use the Yes and No
            // pair instead.
            case DefPage.FriendRequest:
                _friendCountInfo.SetActive(true);
                _buttonFriendRequestIcon.spriteName = "icon_friendmail_light";
                RangeAnchorToPosX(PAGE_FRIEND_REQUEST_POS_X, isUseTween);
                break;
            default:
                Debug.LogError("好友禮物系統沒有這個頁面");
                break;
        }
    }
    /// <summary>
    /// Moves the page anchor to posX, with y and z set to zero: a 0.3-second HOTween slide when
    /// tweened, otherwise an immediate jump.
    /// </summary>
    void RangeAnchorToPosX(float posX, bool isUseTween)
    {
        if (isUseTween)
        {
            HOTween.To
            (
                _showRangeAnchor.transform,
                0.3f,
                new TweenParms().
                    Prop("localPosition", new Vector3(posX, 0f))
            );
        }
        else
        {
            _showRangeAnchor.transform.localPosition = new Vector3(posX, 0.0f);
        }
    }

    void RefreshPage()
    {
        switch (_currentPage)
        {
            case DefPage.GiftBox:
                RefreshGiftBox();
                break;
            case DefPage.Friend:
                RefreshFriend();
                break;
            case DefPage.FriendRequest:
                RefreshFriendRequest();
                break;
        }
    }
    public bool IsVisiable() { return visible; }
    /// <summary>
    /// Runs only while the window is hidden. It resets the scale to zero, makes the window visible,
    /// tweens the scale to one over 0.3 seconds, and registers the window with EscapeManager so the
    /// escape key reaches EscapeHandle.
    /// </summary>
    void ShowMain()
    {
        if (!IsVisiable())
        {
            _tween.transform.localScale = Vector3.zero;
            visible = true;
            HOTween.To
            (
                _tween.transform,
                0.3f,
                    new TweenParms()
                    .Prop("localScale", new Vector3(1f, 1f, 1f))        
            );

            EscapeManager.Instance.Register( this );
        }
    }
    /// <summary>
    /// Hides the sort menu, then shrinks the window over 0.2 seconds. The actual hiding happens in
    /// Leave, after the tween completes.
    /// </summary>
    void HideMain()
    {
        _buttonFriendSortController.Hide();
        HOTween.To
        (
            _tween.transform,
            0.2f,
                new TweenParms()
                .Prop("localScale", new Vector3(0f, 0f, 0f))
                .OnComplete(OnComplete)
        );
    }
    void OnComplete()
    {
        Leave();
    }
    /// <summary>
    /// Asks the gift system for a new gift query, hides the window, which deactivates the panel
    /// through V_postVisible, and unregisters it from EscapeManager, matching the registration in
    /// ShowMain.
    /// </summary>
    void Leave()
    {
        _giftSystem.sendQueryGift();
        visible = false;

        EscapeManager.Instance.Unregister( this );
    }
    #endregion
    #region PRIVATE FUNCTIONS - GiftOneClickSendAll
    /// <summary>
    /// Only the first button component is toggled, and an empty array is ignored.
    /// </summary>
    void SetUIButtonsEnabled(UIButton[] targets, bool enabled)
    {
        if (targets.Length > 0)
            targets[0].isEnabled = enabled;
    }
    /// <summary>
    /// Fills the count next to the bulk button. Daily shows calMaxRecipients(_SENDING), SendBack
    /// shows calMaxRecipients(2), and Accept or Reject compute the _SENDING value but leave the
    /// text empty, as do None and Ask. Example: Daily with 5 recipients left shows "5".
    /// </summary>
    void UpdateGiftSendCount()
    {
        int giftCount = 0;
        string giftCountText = string.Empty;

        switch (_giftOneClickSendType)
        {
            case DefGiftOneClickSendType.SendAccept:
            case DefGiftOneClickSendType.SendReject:
                {
                    giftCount = _giftSystem.calMaxRecipients( (int)DefGiftBW._SENDING );
                    break;
                }
            case DefGiftOneClickSendType.SendDaily:
                {
                    giftCount = _giftSystem.calMaxRecipients( (int)DefGiftBW._SENDING );
                    giftCountText = giftCount.ToString();
                    break;
                }
            case DefGiftOneClickSendType.SendBack:
                {
                    giftCount = _giftSystem.calMaxRecipients( 2 );
                    giftCountText = giftCount.ToString();
                    break;
                }
        }

        _giftSendCountText.text = giftCountText;
    }

    /// <summary>
    /// First chooses the bulk type for the gift or friend page; on the request page the type is
    /// left as it was. It then sets the label and icon for that type. Only SendAsk uses the request
    /// icon.
    /// </summary>
    void UpdateGiftOneClickType()
    {
        switch (_currentPage)
        {
            case DefPage.GiftBox:
                UpdateGiftOneClickTypeInGiftBox();
                break;
            case DefPage.Friend:
                UpdateGiftOneClickTypeInFriend();
                break;
        }

        string giftIconName = "icon_gift";
        string requestIconName = "icon_gift_request";

        switch (_giftOneClickSendType)
        {
            case DefGiftOneClickSendType.SendAccept:           
                _buttonGiftOneClickAllText.text = cs_xml_data.getInstance.getStr(10852);
                _iconGiftOneClickAll.spriteName = giftIconName;
                break;
            case DefGiftOneClickSendType.SendBack:
                _buttonGiftOneClickAllText.text = cs_xml_data.getInstance.getStr(10879);
                _iconGiftOneClickAll.spriteName = giftIconName;
                break;
            case DefGiftOneClickSendType.SendReject:
                _buttonGiftOneClickAllText.text = cs_xml_data.getInstance.getStr(10885);
                _iconGiftOneClickAll.spriteName = giftIconName;
                break;
            case DefGiftOneClickSendType.SendDaily:
                _buttonGiftOneClickAllText.text = cs_xml_data.getInstance.getStr(10851);
                _iconGiftOneClickAll.spriteName = giftIconName;
                break;
            case DefGiftOneClickSendType.SendAsk:
                _buttonGiftOneClickAllText.text = cs_xml_data.getInstance.getStr(10853);
                _iconGiftOneClickAll.spriteName = requestIconName;
                break;
        }
    }

    /// <summary>
    /// Timer callback, one tick per interval. It counts down, and at zero or below it stops the
    /// timer, hides the loading page and clears both one-click lists of the gift system. Example:
    /// started at 20, it finishes on the 20th tick; started at 1, on the first tick.
    /// </summary>
    void TimerOneClickLoading(object source, ElapsedEventArgs e)
    {
        --_loadingSecondsRemain;

        if (_loadingSecondsRemain <= 0)
        {
            _timer.Stop();
            cs_main.getInstance.getNguiLoadPage.hideLoadPage();
            _giftSystem.OneClickAcceptList.Clear();
            _giftSystem.OneClickSendBackList.Clear();
        }
    }
    /// <summary>
    /// The early stop used for error notifications zeroes the countdown, stops the timer and hides
    /// the loading page, but leaves the one-click lists as they are.
    /// </summary>
    void StopTimerOneClickLoading()
    {
        _loadingSecondsRemain = 0;
        _timer.Stop();
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
    }

    /// <summary>
    /// The gift and friend pages share one bulk button, while the request page has its own Yes and
    /// No pair. Both follow _oneClickAllButtonStatus.
    /// </summary>
    void UpdateOneClickAllButtonActive()
    {
        switch (_currentPage)
        {
            case DefPage.GiftBox:
            case DefPage.Friend:
                _buttonGiftOneClickAll.SetActive(_oneClickAllButtonStatus);
                break;
            case DefPage.FriendRequest:
                _friendRequestOneClickAll.SetActive(_oneClickAllButtonStatus);                
                break;
        }
    }
    #endregion
    #region PUBLIC FUNCTIONS - ESC HANDLE
    /// <summary>
    /// Escape closes the innermost layer first: any open help overlay, then the search panel, and
    /// only then the whole window.
    /// </summary>
    public override void EscapeHandle()
    {
        /// 若教學視窗有開啟 
        /// 並且 會後 回到 禮物盒、好友 或 消息欄
        if (_helpGiftBox.activeSelf ||
            _helpFriends.activeSelf ||
            _helpMailBox.activeSelf )
        {
            _helpGiftBox.SetActive(false);
            _helpFriends.SetActive(false);
            _helpMailBox.SetActive(false);
        }

        else if (_panelSearchFriend.activeSelf)
        {
            _panelSearchFriend.SetActive(false);
        }

        else
        {
            /// 檢查禮物系統
            ///     Query
            /// 關閉視窗
            HideMain();
        }
    }
    #endregion
    #region PRIVATE FUNCTIONS - GiftBox
    /// <summary>
    /// The type is chosen before the count, because UpdateGiftSendCount reads
    /// _giftOneClickSendType.
    /// </summary>
    void RefreshGiftBox()
    {
        UpdateGiftOneClickType();
        UpdateGiftSendCount();
        SetGiftBoxContent();
    }
    /// <summary>送禮排序的規則</summary>
    int giftSortRule(FriendRequestItemUIData x , FriendRequestItemUIData y)
    {
        int judge = -x.GetGiftData.sortLevel.
            CompareTo(y.GetGiftData.sortLevel);

        if ( judge == 0 )
        {
            if ( x.GetGiftData.reason == 6 && y.GetGiftData.reason != 6 )
            {
                judge = -1;
            }
            else if ( x.GetGiftData.reason != 6 && y.GetGiftData.reason == 6 )
            {
                judge = 1;
            }

            //最後如果都一樣類型就以giftID排序
            else
            {
                judge = x.GetGiftData.giftID.CompareTo(y.GetGiftData.giftID);
            }
        }

        return judge;
    }
    /// <summary>
    /// Same ordering as the overload above, applied to received-gift rows.
    /// </summary>
    int giftSortRule(ReceiveGiftItemUIData x , ReceiveGiftItemUIData y)
    {
        int judge = -x.GetGiftData.sortLevel.
            CompareTo(y.GetGiftData.sortLevel);

        if ( judge == 0 )
        {
            if ( x.GetGiftData.reason == 6 && y.GetGiftData.reason != 6 )
            {
                judge = -1;
            }
            else if ( x.GetGiftData.reason != 6 && y.GetGiftData.reason == 6 )
            {
                judge = 1;
            }

            //最後如果都一樣類型就以giftID排序
            else
            {
                judge = x.GetGiftData.giftID.CompareTo(y.GetGiftData.giftID);
            }
        }

        return judge;
    }

    /// <summary>
    /// Refreshes the cache, then sets the scroll view's row count. An empty list shows the "no
    /// gifts" placeholder with zero rows.
    /// </summary>
    void SetGiftBoxContent()
    {
        //快取處理
        CheckReceiveGiftUIDatas();

        if (_receiveGiftUIDatas != null && _receiveGiftUIDatas.Count > 0)
        {
            _notAnyGift.SetActive(false);
            _giftBoxContent.SetContent(_receiveGiftUIDatas.Count, UpdateGiftBoxContent, false);
        }
        else
        {
            _notAnyGift.SetActive(true );
            _giftBoxContent.SetContent(0, UpdateGiftBoxContent, false);
        }
    }
    /// <summary>
    /// Callback for each visible row. The cache is checked first, so a version change made after
    /// SetContent is picked up before binding. An index past the end leaves the row untouched, and
    /// the row data updates itself before the widget reads it.
    /// </summary>
    void UpdateGiftBoxContent(Transform t, int index)
    {
        //快取處理
        CheckReceiveGiftUIDatas();

        if (index < _receiveGiftUIDatas.Count)
        {
            if (!_listReceiveGifts.ContainsKey(t))
            {
                ReceiveGiftItemUI UI = new ReceiveGiftItemUI(t);

                _listReceiveGifts.Add(t, UI);
            }

            _receiveGiftUIDatas[index].Update();

            _listReceiveGifts[t].Update(_receiveGiftUIDatas[index]);
        }
    }

    /// <summary>
    /// Empties both the row data and the row map. The version is not changed, so the next cache
    /// check rebuilds only if the gift system's version has moved on.
    /// </summary>
    void InitGiftBox()
    {
        if (_receiveGiftUIDatas != null)
        {
            _receiveGiftUIDatas.Clear();
        }

        if (_listReceiveGifts != null)
        {
            _listReceiveGifts.Clear();
        }
    }

    /// <summary>
    /// Writes the count and shows the dot only for counts above zero. Example: 0 hides the dot and
    /// 3 shows it.
    /// </summary>
    void SetGiftCount(int num)
    {
        _giftCountText.text = num.ToString();

        if (num > 0)
        {
            _buttonGiftDot.enabled = true;
        }
        else
        {
            _buttonGiftDot.enabled = false;
        }
    }
    /// <summary>
    /// Appends rows without sorting them or changing the version. When the window is visible,
    /// SetGiftBoxContent runs the cache check first, which replaces these rows if the gift system's
    /// version has moved on.
    /// </summary>
    void UpdateGiftDatasToGiftBox(List<cs_gift_recv_data> giftRecvDatas)
    {
        if (_receiveGiftUIDatas == null)
        {
            _receiveGiftUIDatas = new List<ReceiveGiftItemUIData>();
        }
        
        for (int i = 0; i < giftRecvDatas.Count; i++)
        {
            ReceiveGiftItemUIData itemData = new ReceiveGiftItemUIData(giftRecvDatas[i]);

            _receiveGiftUIDatas.Add(itemData);
        }

        if (IsVisiable())
        {
            SetGiftBoxContent();
        }

    }

    /// <summary>
    /// 顯示處理禮物的結果
    /// </summary>
    /// <remarks>
    /// 此通知不再使用來改變 _receiveGiftUIDatas._showInfo
    /// </remarks>
    void DisplayHandleGiftResultText(double giftID, string Info)
    {
        CheckReceiveGiftUIDatas();

        for (int i = 0; i < _receiveGiftUIDatas.Count; i++)
        {
            if (_receiveGiftUIDatas[i].GetGiftID() == giftID)
            {
                //顯示領取成功與否的結果 優先於禮物類型描述
                _receiveGiftUIDatas[i].TextContent = Info;
                return;
            }
        }

        Debug.LogError("錯誤!!找不到對應的禮物或禮物不再顯示範圍內: "
                       + giftID
                       + "/"
                       + Info);
    }

    /// <summary>
    /// Wraps the single finished gift in a list so it takes the same removal path as bulk removals.
    /// </summary>
    void ReceiveGiftFinish(double giftID)
    {
        List<double> giftIDs = new List<double>() { giftID };

        RemoveGiftFromGiftBox(giftIDs);
    }

    /// <summary>
    /// The friend page's bulk button always ends as SendDaily. It is enabled only when
    /// calMaxRecipients(_SENDING) is above zero and sending to friends is allowed. Example: 0
    /// recipients left disables it whatever the ask check returns.
    /// </summary>
    void UpdateGiftOneClickTypeInFriend()
    {
        _giftOneClickSendType = DefGiftOneClickSendType.None;

        int dailyGiftRemain = _giftSystem.calMaxRecipients( (int)DefGiftBW._SENDING );
        bool isCanSendDaily = _giftSystem.checkCanSendOrAskGiftFriend( (int)DefGiftBW._SENDING );

        if ( dailyGiftRemain <= 0 || !isCanSendDaily )
        {
            bool isCanAsk = _giftSystem.checkCanSendOrAskGiftFriend( (int)DefGiftBW._ASKING );
            if (!isCanAsk)
            {
                _giftOneClickSendType = DefGiftOneClickSendType.SendDaily;
                SetUIButtonsEnabled( _UIBtnGiftOneClickAlls, false );
            }
            else
            {
                _giftOneClickSendType = DefGiftOneClickSendType.SendDaily;
                SetUIButtonsEnabled( _UIBtnGiftOneClickAlls, false );
            }
        }
        else
        {
            //還沒到達上限
            _giftOneClickSendType = DefGiftOneClickSendType.SendDaily;
            SetUIButtonsEnabled( _UIBtnGiftOneClickAlls, true );
        }
    }
    /// <summary>
    /// Chooses by priority. Accept wins if any System or mode-0 row allows one-click receiving.
    /// Otherwise SendBack wins if any FriendAsk row has SendBankType above zero. Otherwise Reject
    /// is chosen when rows exist. An empty list gives Accept with the button disabled.
    /// </summary>
    void UpdateGiftOneClickTypeInGiftBox()
    {
        //快取處理
        CheckReceiveGiftUIDatas();

        _giftOneClickSendType = DefGiftOneClickSendType.None;

        if ( _receiveGiftUIDatas == null ||  _receiveGiftUIDatas.Count == 0 )
        {
            _giftOneClickSendType = DefGiftOneClickSendType.SendAccept;
            SetUIButtonsEnabled( _UIBtnGiftOneClickAlls, false );
        }
        else
        {
            // can accerpt
            for (int i = 0; i < _receiveGiftUIDatas.Count; i++)
            {
                if (_receiveGiftUIDatas[i].GiftMode == ReceiveGiftItemUIData.DefGiftMode.System ||
                    (int)_receiveGiftUIDatas[i].GiftMode == 0
                    )
                {
                    if (_receiveGiftUIDatas[i].CanNotOneClickAllReceive == false)
                    {
                        _giftOneClickSendType = DefGiftOneClickSendType.SendAccept;
                        break;
                    }
                }
            }

            //  can send back
            if (_giftOneClickSendType == DefGiftOneClickSendType.None)
            {
                for (int i = 0; i < _receiveGiftUIDatas.Count; i++)
                {
                    // Each row is updated before its SendBankType is read. The loop runs to the
                    // end even after SendBack is chosen, so every row still gets its update.
                    _receiveGiftUIDatas[i].Update ();
                    if (_giftOneClickSendType != DefGiftOneClickSendType.SendBack && _receiveGiftUIDatas[i].GiftMode == ReceiveGiftItemUIData.DefGiftMode.FriendAsk && _receiveGiftUIDatas[i].SendBankType > 0)
                    {                       
                        _giftOneClickSendType = DefGiftOneClickSendType.SendBack;                 
                    }
                }
            }

            //  can send reject 
            if ( _giftOneClickSendType == DefGiftOneClickSendType.None )
            {
                if (_receiveGiftUIDatas.Count > 0)
                    _giftOneClickSendType = DefGiftOneClickSendType.SendReject;
            }

            switch (_giftOneClickSendType)
            {
                case DefGiftOneClickSendType.SendAccept:
                case DefGiftOneClickSendType.SendBack:
                case DefGiftOneClickSendType.SendReject:
                    SetUIButtonsEnabled( _UIBtnGiftOneClickAlls, true );
                    break;
                case DefGiftOneClickSendType.None:
                    _giftOneClickSendType = DefGiftOneClickSendType.SendAccept;
                    SetUIButtonsEnabled( _UIBtnGiftOneClickAlls, false );
                    break;
            }
        }
    }
    /// <summary>
    /// Each ID removes at most its first matching row, and IDs that are not found are ignored.
    /// Example: rows [A, B, C] and IDs [B, X] leave [A, C]. The bulk type and count are then
    /// recomputed, and the scroll view is resized.
    /// </summary>
    void RemoveGiftFromGiftBox(List<double> giftIDs)
    {
        //快取處理
        CheckReceiveGiftUIDatas();

        for (int i = 0; i < giftIDs.Count; i++)
        {
            for (int j = 0; j < _receiveGiftUIDatas.Count; j++)
            {
                if (_receiveGiftUIDatas[j].GetGiftID() == giftIDs[i])
                {
                    _receiveGiftUIDatas.RemoveAt(j);
                    break;
                }
            }
        }

        UpdateGiftOneClickType();
        UpdateGiftSendCount();

        _giftBoxContent.SetContent(_receiveGiftUIDatas.Count, UpdateGiftBoxContent);

        // The placeholder is only switched on here; SetGiftBoxContent is what hides it when rows
        // come back.
        if (_receiveGiftUIDatas.Count == 0)
        {
            _notAnyGift.SetActive(true);
        }

    }
    /// <summary>
    /// Shows the loading page, starts a 20-tick countdown and asks the gift system to accept
    /// everything. The loading page closes on timeout or on an error notification.
    /// </summary>
    void GiftOneClickAcceptAll()
    {
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);

        _loadingSecondsRemain = _maxLoadingSeconds;
        _timer.Start();

        _giftSystem.sendAcceptAllGift();
    }
    /// <summary>
    /// Yes shows the loading page, starts the countdown and clears the send-back list first; No
    /// sends without a loading page. Every FriendAsk row is included whatever its SendBankType, and
    /// the request is sent even when the list is empty.
    /// </summary>
    void GiftOneClickSendBackAll(bool isYes)
    {
        if (isYes)
        {
            cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
            _loadingSecondsRemain = _maxLoadingSeconds;
            _timer.Start();

            _giftSystem.OneClickSendBackList.Clear();
        }

        //快取處理
        CheckReceiveGiftUIDatas();

        List<double> giftIDs = new List<double>();

        for (int i = 0; i < _receiveGiftUIDatas.Count; i++)
        {
            ReceiveGiftItemUIData UI = _receiveGiftUIDatas[i];

            if (UI.GiftMode == ReceiveGiftItemUIData.DefGiftMode.FriendAsk)
            {
                giftIDs.Add(UI.GetGiftID());
            }
        }

        _giftSystem.sendHandleAskGifts(giftIDs, isYes);
    }
    /// <summary>
    /// Answering yes to a row whose SendBankType is -1 or 0 only shows a message dialog (ids 1414
    /// and 1338) and returns without sending. Any other value, and every "no", sends the answer.
    /// Example: SendBankType 3 with yes sends the request.
    /// </summary>
    void SendHandleAskGift(ReceiveGiftItemUIData RGIUIData, bool isYes)
    {
        if (isYes) {
            ArrayList dialog_content = new ArrayList();
            switch
            (RGIUIData.SendBankType)
            {
                #region 借條 : 對方兌獎池額度不足
                /// 
                /// 借條 : 對方兌獎池額度不足
                case -1:
                    {
                        dialog_content.Add (1);		//OK按鈕
                        dialog_content.Add (1414);	//訊息內容 Msg id
                        dialog_content.Add (false);	// msg中的內容 是否要置換 false

                        cs_main.getInstance.getCsMM.addMessage (1, dialog_content, MsgUniqueType.NORMAL, null);
                    }
                    return;
                #endregion

                #region 借條 : 對方兌獎池額度充足
                /// 
                /// 借條 : 對方兌獎池額度充足
                case 0:
                    {
                        dialog_content.Add (0);		//OK按鈕
                        dialog_content.Add (1338);	//訊息內容 Msg id
                        dialog_content.Add (false);	// msg中的內容 是否要置換 false

                        cs_main.getInstance.getCsMM.addMessage (1, dialog_content, MsgUniqueType.NORMAL, null);
                    }
                    return;
                #endregion
            }
        }

        //依照 轉借條 贈送借條 的判斷，進行 對話框 處理 或 送出請求
        _giftSystem.sendHandleAskGift (RGIUIData.GetGiftID (), isYes);
    }

    #endregion
    #region PRIVATE FUNCTIONS - Friend

    /// <summary>
    /// Opening the panel always resets the input to the placeholder text.
    /// </summary>
    void ShowPanelSearchFriend()
    {
        _panelSearchFriend.SetActive(true);
        InitSearchfriend();
    }
    void HidePanelSearchFriend()
    {
        _panelSearchFriend.SetActive(false);
    }

    /// <summary>
    /// An input still equal to the placeholder means nothing was typed, so the method returns
    /// without a dialog. Otherwise dashes are removed and the result is checked: first against the
    /// player's own GID, then for being all digits and longer than 8.
    /// </summary>
    void Searchfriend()
    {
        if (_searchFriendIDText.text == cs_xml_data.getInstance.getStr(7012))
        {
            return;
        }

        string myGID = _searchFriendIDText.text.Replace("-", string.Empty);

        if (_myGID == myGID )
        {
            ArrayList dialog_content = new ArrayList();
            dialog_content.Add(1);		                //OK按鈕
            dialog_content.Add(7024);	                //訊息內容 Msg id
            dialog_content.Add(false);                 // msg中的內容 是否要置換 false
            cs_main.getInstance.getCsMM.addMessage(1, dialog_content, MsgUniqueType.NORMAL, null);
        }
        else if(myGID != string.Empty && myGID.Length > 8 && !Regex.IsMatch(myGID, @"[^0-9]"))
        {

            _gameSocial.sendSearchPlayer(myGID);
            HidePanelSearchFriend();
        }
        else
        {
            ArrayList dialog_content = new ArrayList();
            dialog_content.Add(1);		                //OK按鈕
            dialog_content.Add(7014);	                //訊息內容 Msg id
            dialog_content.Add(false);                 // msg中的內容 是否要置換 false
            cs_main.getInstance.getCsMM.addMessage(1, dialog_content, MsgUniqueType.NORMAL, null);
        }


        // Every path that gets here resets the input, including a search already sent.
        InitSearchfriend();
    }

    void InitSearchfriend()
    {
        _searchFriendIDText.text = cs_xml_data.getInstance.getStr(7012);
    }

    /// <summary>
    /// Count text, bulk type, then send count (which depends on the type), then the sorted list.
    /// </summary>
    void RefreshFriend()
    {
        UpdateFriendCountText();
        UpdateGiftOneClickType();
        UpdateGiftSendCount();
        SetSortFriendContent();
    }



    void UpdateFriendCountText()
    {
        // Shows the roster count over the maximum friend count, as "current/max".
        _friendCountText.text = string.Format("{0}/{1}" ,    _gameSocial.getFriendRosterCount().ToString() , _gameSocial.getMaxFrinedCount()    );
    }

    /// <summary>
    /// If _gameSocial is null, the previous _sortFriends is kept and redrawn. A non-empty list is
    /// set with the third argument true, while the empty case passes false.
    /// </summary>
    void SetSortFriendContent()
    {
        if (_gameSocial != null)
        {
            _sortFriends = SortFriendsByType(_friendSortType, _gameSocial.getFriendRoster());
        }

        if (_sortFriends != null && _sortFriends.Count > 0)
        {
            _notAnyFriend.SetActive(false);
            _friendContent.SetContent(_sortFriends.Count, UpdateFriendContent, true);
        }
        else
        {
            _notAnyFriend.SetActive(true);
            _friendContent.SetContent(0, UpdateFriendContent, false);
        }
    }
    /// <summary>
    /// Same lazy row pattern as the gift box, with the delete-mode flag passed along so rows can
    /// show their delete buttons.
    /// </summary>
    void UpdateFriendContent(Transform t, int index)
    {
        if (index < _sortFriends.Count)
        {
            if (!_listFriendItems.ContainsKey(t))
            {
                FriendItemUI UI = new FriendItemUI(t);

                _listFriendItems.Add(t, UI);
            }

            _listFriendItems[t].Update(_sortFriends[index] , _isOpenDeleteMode);
        }
    }
    /// <summary>
    /// Builds one SortItem per account ID with social data, in roster order, sorts the items, and
    /// returns only the account IDs in the new order.
    /// </summary>
    List<uint> SortFriendsByType(DefFriendSortType sortType , List<uint> friends)
    {
        List<SortItem> sortItems = new List<SortItem>();

        cs_game_social_user_data GSUData = null;
        SortItem sItem = null;

        // Roster order is kept for friends with social data; the sort afterwards decides the final
        // order.
        for (int i = 0; i < friends.Count; i++)
        {
            uint accID = friends[i];

            GSUData = _gameSocial.getGameSocialUserDataByAccID(accID);

            sItem = GetSortItem(GSUData);

            if (sItem != null)
                sortItems.Add(sItem);
        }

        List<uint> sortAccIDs = Sort(sortItems, sortType);

        return sortAccIDs;
    }
    /// <summary>
    /// Returns null when the social data for an account is missing. SortFriendsByType leaves that
    /// friend out of the list until the data has arrived.
    /// </summary>
    SortItem GetSortItem(cs_game_social_user_data GSUData)
    {
        if (GSUData == null)
            return null;

        SortItem sItem = new SortItem();
        sItem.accID = GSUData.getAccID();
        double nowUTCTime = GMethod.getNowUTCTime();
        double lastLogoutTime = GSUData.getLogoutTime();

        // A negative logout time is kept as it is, so in Online order it sorts ahead of every real
        // elapsed time. A logout time later than now is clamped to 1, and otherwise the elapsed
        // time is used. Example: now 1000 and logout 400 give 600; logout 1200 gives 1; logout -1
        // stays -1.
        if (lastLogoutTime < 0)
        {
            sItem.logOutTime = lastLogoutTime;
        }
        else
        {
            sItem.logOutTime = (lastLogoutTime > nowUTCTime) ? 1 : nowUTCTime - lastLogoutTime;
        }
        sItem.mainExp = GSUData.getMainExp();
        sItem.totalMoney = GSUData.getMoney();
        sItem.rank = GSUData.getRank();

        return sItem;
    }

    /// <summary>
    /// Flattened sort keys for one friend, so the comparers do not query the social system during
    /// the sort.
    /// </summary>
    class SortItem
    {
        public uint accID;

        public double logOutTime;
        public double mainExp;
        public double totalMoney;
        public double rank;
    }

    /// <summary>
    /// Sorts the items in place with the comparer of the chosen type, then copies out only the
    /// account IDs. List.Sort is not stable, so items that compare equal on every key may change
    /// places between sorts.
    /// </summary>
    List<uint> Sort(List<SortItem> sortingDatas, DefFriendSortType sortType)
    {
        switch (sortType)
        {
            case DefFriendSortType.Online:
                sortingDatas.Sort(FriendCompareOnline);
                break;
            case DefFriendSortType.Level:
                sortingDatas.Sort(FriendCompareMainExp);
                break;
            case DefFriendSortType.Money:
                sortingDatas.Sort(FriendCompareTotalMoney);
                break;
            case DefFriendSortType.Leaderboard:
                sortingDatas.Sort(FriendCompareRank);
                break;
            case DefFriendSortType.Offline:
                sortingDatas.Sort(FriendCompareOffline);
                break;

        }

        List<uint> sortAccIDs = new List<uint>();

        for (int i = 0; i < sortingDatas.Count; i++)
        {
            sortAccIDs.Add(sortingDatas[i].accID);
        }

        return sortAccIDs;
    }
    /// <summary>
    /// Online order: smallest logOutTime first (most recently online), then higher mainExp, higher
    /// totalMoney, and finally lower rank. Example: times 5 and 600 put the friend at 5 first,
    /// whatever their experience.
    /// </summary>
    int FriendCompareOnline(SortItem x, SortItem y)
    {
        int judgeDoubel = x.logOutTime.CompareTo(y.logOutTime);

        if (judgeDoubel == 0)
        {
            judgeDoubel = -x.mainExp.CompareTo(y.mainExp);

            if (judgeDoubel == 0)
            {
                judgeDoubel = -x.totalMoney.CompareTo(y.totalMoney);

                if (judgeDoubel == 0)
                {
                    judgeDoubel = x.rank.CompareTo(y.rank);
                }
            }
        }

        return judgeDoubel;
    }
    /// <summary>
    /// Level order: higher mainExp first, then more recently online, then more money, then lower
    /// rank.
    /// </summary>
    int FriendCompareMainExp(SortItem x, SortItem y)
    {
        int judgeDoubel = -x.mainExp.CompareTo(y.mainExp);

        if (judgeDoubel == 0)
        {
            judgeDoubel = x.logOutTime.CompareTo(y.logOutTime);

            if (judgeDoubel == 0)
            {
                judgeDoubel = -x.totalMoney.CompareTo(y.totalMoney);

                if (judgeDoubel == 0)
                {
                    judgeDoubel = x.rank.CompareTo(y.rank);
                }
            }
        }

        return judgeDoubel;
    }
    /// <summary>
    /// Money order: higher totalMoney first, then more recently online, higher mainExp, and lower
    /// rank.
    /// </summary>
    int FriendCompareTotalMoney(SortItem x, SortItem y)
    {
        int judgeDoubel = -x.totalMoney.CompareTo(y.totalMoney);

        if (judgeDoubel == 0)
        {
            judgeDoubel = x.logOutTime.CompareTo(y.logOutTime);

            if (judgeDoubel == 0)
            {
                judgeDoubel = -x.mainExp.CompareTo(y.mainExp);

                if (judgeDoubel == 0)
                {
                    judgeDoubel = x.rank.CompareTo(y.rank);
                }
            }
        }

        return judgeDoubel;
    }
    /// <summary>
    /// Leaderboard order: higher rank value first, then more recently online, higher mainExp, and
    /// higher totalMoney.
    /// </summary>
    int FriendCompareRank(SortItem x, SortItem y)
    {
        int judgeDoubel = -x.rank.CompareTo(y.rank);

        if (judgeDoubel == 0)
        {
            judgeDoubel = x.logOutTime.CompareTo(y.logOutTime);

            if (judgeDoubel == 0)
            {
                judgeDoubel = -x.mainExp.CompareTo(y.mainExp);

                if (judgeDoubel == 0)
                {
                    judgeDoubel = -x.totalMoney.CompareTo(y.totalMoney);
                }
            }
        }

        return judgeDoubel;
    }
    /// <summary>
    /// Offline order: largest logOutTime first, so the friend away longest is on top, then higher
    /// mainExp, higher money, and lower rank.
    /// </summary>
    int FriendCompareOffline(SortItem x, SortItem y)
    {
        int judgeDoubel = -x.logOutTime.CompareTo(y.logOutTime);

        if (judgeDoubel == 0)
        {
            judgeDoubel = -x.mainExp.CompareTo(y.mainExp);

            if (judgeDoubel == 0)
            {
                judgeDoubel = -x.totalMoney.CompareTo(y.totalMoney);

                if (judgeDoubel == 0)
                {
                    judgeDoubel = x.rank.CompareTo(y.rank);
                }
            }
        }

        return judgeDoubel;
    }

    /// <summary>
    /// Maps the row's send type to a gift reason; any other type sends with reason 0. A single
    /// recipient is wrapped in a list for the shared call.
    /// </summary>
    void HandleSendOrAskGift(uint accID, FriendItemUI.DefSendType sendType)
    {
        int sendReason = 0;

        switch (sendType)
        {
            case FriendItemUI.DefSendType.Send:
                sendReason = (int)DefGiftBW._SENDING;
                break;
            case FriendItemUI.DefSendType.Ask:
                sendReason = (int)DefGiftBW._ASKING;
                break;
        }
        List<uint> accIDs = new List<uint>() { accID };
        _giftSystem.sendOrAskGifts(accIDs, sendReason);
    }
    /// <summary>
    /// Recomputes the bulk type and count, then redraws the rows of both scroll views so each row's
    /// send or ask state matches the gift system.
    /// </summary>
    void UpdateFriendSendGiftType()
    {
        UpdateGiftOneClickType();
        UpdateGiftSendCount();
        _giftBoxContent.UpdateContent(null);
        _friendContent.UpdateContent(null);
    }

    /// <summary>
    /// Asks for confirmation with the message for the current bulk type. The reason is captured
    /// when the dialog opens, but _sortFriends is read when the player confirms, so a re-sort in
    /// between changes only the order, not the recipients.
    /// </summary>
    void HandleGiftOneClickSendOrAskAll()
    {
        int sendReason = 0;
        int contentID = 0;

        switch (_giftOneClickSendType)
        {
            case DefGiftOneClickSendType.SendDaily:
                sendReason = (int)DefGiftBW._SENDING;
                contentID = 10872;
                break;
            case DefGiftOneClickSendType.SendAsk:
                sendReason = (int)DefGiftBW._ASKING;
                contentID = 10873;
                break;
        }

        ArrayList dialog_content = new ArrayList();
        dialog_content.Add(1);		                //OK按鈕
        dialog_content.Add(contentID);	            //訊息內容 Msg id
        dialog_content.Add(false);                 // msg中的內容 是否要置換 false

        cs_main.getInstance.getCsMM.addMessage(
            0, 
            dialog_content, 
            MsgUniqueType.NORMAL, 
            (response) => {
                if (response == MsgUserResponse.CONFIRM) 
                {
                    _giftSystem.sendOrAskGifts(_sortFriends, sendReason);
                }
            }
        );
    }

    /// <summary>
    /// The flag is set before the redraw, so the redrawn rows receive delete mode through
    /// UpdateFriendContent.
    /// </summary>
    void EnableDeleteFriendMode()
    {
        _isOpenDeleteMode = true;

        _friendContent.UpdateContent(null);
    }

    /// <summary>
    /// Cancels the trigger first, so a later long press can trigger again, then redraws the rows
    /// without delete buttons.
    /// </summary>
    void DisableDeleteFriendMode()
    {
        _LPC.CanceltTrigger();

        _isOpenDeleteMode = false;

        _friendContent.UpdateContent(null);
    }

    /// <summary>
    /// The friend is removed only after the player confirms; the list itself is refreshed later
    /// through the social notifications.
    /// </summary>
    void AskDeleteFriend(uint accID)
    {
        ArrayList dialog_content = new ArrayList();
        dialog_content.Add(1);		                //OK按鈕
        dialog_content.Add(7015);	                //訊息內容 Msg id
        dialog_content.Add(false);                 // msg中的內容 是否要置換 false

        cs_main.getInstance.getCsMM.addMessage(
                0, 
                dialog_content, 
                MsgUniqueType.NORMAL, 
                (response) => {
                    if ( response == MsgUserResponse.CONFIRM ) {
                        _gameSocial.sendDeleteFriend(accID);
                    }
                }
            );
    }

    void OpenFriendInfo(uint accID)
    {
        /// 顯示使用者資訊
        PanelPlayerInfoControl.ShowProfile( (int)accID );
    }

    /// <summary>
    /// Looks up the friend's current game and bet IDs and asks to join that game.
    /// </summary>
    void JoinFriendPlayMachine(uint accID)
    {
        cs_game_social_user_data gsudata = _gameSocial.getGameSocialUserDataByAccID(accID);

        cs_main.getInstance.sendRequestForVisitFriendsGame(gsudata.getAccID(),
                                                           gsudata.getOnlineGameID(),
                                                           gsudata.getOnlineBetID());
    }
    #endregion
    #region PRIVATE FUNCTIONS - FRIEND_REQUEST

    /// <summary>
    /// Clears the request data and the friend row map. The version is left unchanged, as in
    /// InitGiftBox.
    /// </summary>
    void InitFriendRequest()
    {
        if (_friendRequestItemUIDatas != null)
        {
            _friendRequestItemUIDatas.Clear();
        }

        if (_listFriendItems != null)
        {
            _listFriendItems.Clear();
        }

    }

    void SetFriendRequestDot(bool enable)
    {
        _buttonFriendRequestDot.enabled = enable;
    }

    void RefreshFriendRequest()
    {
        UpdateFriendCountText();
        SetFriendRequestContent();
    }

    /// <summary>
    /// Real requests are shown when the first row is not a recommendation. Otherwise the
    /// placeholder is shown and the list is refilled with recommended players.
    /// </summary>
    void SetFriendRequestContent()
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        if (_friendRequestItemUIDatas != null &&
            _friendRequestItemUIDatas.Count > 0 &&
            _friendRequestItemUIDatas[0].FriendRequestMode != FriendRequestItemUIData.DefFriendRequestMode.Recommend)
        {
            _notAnyFriendRequest.SetActive(false);
            _friendRequestContent.SetContent(_friendRequestItemUIDatas.Count , UpdateFriendRequestContent, false);
            SetUIButtonsEnabled(_UIBtnFriendRequestOneClickAllYes, true);
            SetUIButtonsEnabled(_UIBtnFriendRequestOneClickAllNo, true);

            //UIScrollView的SetContent沒有把content的位置重置 需要重設回原點
            _friendRequestContent.transform.localPosition = Vector3.zero;
        }
        else
        {
            _notAnyFriendRequest.SetActive(true);
            InitRecommendFirnedToFirnedRequests();
        }
    }

    /// <summary>
    /// Same lazy row pattern as the other pages, keyed by the request row transforms.
    /// </summary>
    void UpdateFriendRequestContent(Transform t, int index)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        if (index < _friendRequestItemUIDatas.Count)
        {
            if (!_listFriendRequestItems.ContainsKey(t))
            {
                FriendRequestItemUI UI = new FriendRequestItemUI(t);

                _listFriendRequestItems.Add(t, UI);
            }

            _listFriendRequestItems[t].Update(_friendRequestItemUIDatas[index]);
        }
    }

    /// <param name="firnedRequests">朋友邀請禮物</param>
    void UpdateFirnedRequestToFirnedRequests(List<cs_gift_recv_data> firnedRequests)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        // Existing request rows are dropped and replaced with fresh rows from the given gifts, in
        // the given order, without sorting.
        if (_friendRequestItemUIDatas == null)
        {
            _friendRequestItemUIDatas = new List<FriendRequestItemUIData>();
        }

        _friendRequestItemUIDatas.Clear();

        for (int i = 0; i < firnedRequests.Count; i++)
        {
            FriendRequestItemUIData itemData = new FriendRequestItemUIData(firnedRequests[i]);

            _friendRequestItemUIDatas.Add(itemData);
        }

        if (IsVisiable())
        {
            SetFriendRequestContent();
        }
    }

    /// <summary>
    /// Replaces the request rows with one row per recommended player. The bulk buttons and the
    /// placeholder text follow the count: text 10870 with the buttons disabled when there are none,
    /// text 10871 with them enabled otherwise. The placeholder set by the caller stays active.
    /// </summary>
    void InitRecommendFirnedToFirnedRequests()
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        if (_friendRequestItemUIDatas == null)
        {
            _friendRequestItemUIDatas = new List<FriendRequestItemUIData>();
        }

        if (_recommendPlayers == null)
        {
            _recommendPlayers = new List<cs_game_social_user_data>();
        }

        _friendRequestItemUIDatas.Clear();
        _recommendPlayers.Clear();

        List<cs_game_social_user_data> address = _gameSocial.getRecommendPlayers();

        if (address != null)
        {
            for (int i = 0; i < address.Count; i++)
            {
                _recommendPlayers.Add(address[i]);

                FriendRequestItemUIData itemData = new FriendRequestItemUIData(_recommendPlayers[i]);

                _friendRequestItemUIDatas.Add(itemData);
            }
        }

        if (_friendRequestItemUIDatas.Count == 0)
        {
            SetUIButtonsEnabled(_UIBtnFriendRequestOneClickAllYes, false);
            SetUIButtonsEnabled(_UIBtnFriendRequestOneClickAllNo, false);
            _notAnyFriendRequestText.text = cs_xml_data.getInstance.getStr(10870);
        }
        else
        {
            SetUIButtonsEnabled(_UIBtnFriendRequestOneClickAllYes, true);
            SetUIButtonsEnabled(_UIBtnFriendRequestOneClickAllNo, true);
            _notAnyFriendRequestText.text = cs_xml_data.getInstance.getStr(10871);
        }

        _friendRequestContent.SetContent(_friendRequestItemUIDatas.Count, UpdateFriendRequestContent, false);
    }

    void RemoveFirnedRequestFromFirnedRequests(double giftID)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        // Removes the first row with a matching gift ID. If none matches, the whole page is
        // rebuilt instead.
        for (int index = 0; index < _friendRequestItemUIDatas.Count; ++index)
        {
            if (_friendRequestItemUIDatas[index].GetGiftID() == giftID)
            {
                RemoveFirnedRequests(index);
                return;
            }
        }

        // The gift system drops the request before it tells the window, so the list rebuilt above is already without it.
        SetFriendRequestContent();
    }

    /// <summary>
    /// 點選接受或拒絕時，進行推薦好友的刪除行為
    /// </summary>
    void RemoveRecommendFirnedFromFirnedRequestContent(uint accID)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        _gameSocial.removeRecommendPlayers(accID);

        for (int index = 0; index < _recommendPlayers.Count; ++index)
        {
            if (_recommendPlayers[index].getAccID() == accID)
            {
                _recommendPlayers.RemoveAt(index);
                break;
            }
        }

        for (int index = 0; index < _friendRequestItemUIDatas.Count; ++index)
        {
            if (_friendRequestItemUIDatas[index].GetAccID() == accID)
            {
                RemoveFirnedRequests(index);
                break;
            }
        }
    }

    /// <summary>
    /// Removes one row and resizes the scroll view. When the list becomes empty, the placeholder
    /// shows text 10870 and both bulk buttons are disabled.
    /// </summary>
    void RemoveFirnedRequests(int index)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        _friendRequestItemUIDatas.RemoveAt(index);

        _friendRequestContent.SetContent(_friendRequestItemUIDatas.Count, UpdateFriendRequestContent);

        if (_friendRequestItemUIDatas.Count == 0)
        {
            _notAnyFriendRequest.SetActive(true);
            SetUIButtonsEnabled(_UIBtnFriendRequestOneClickAllYes, false);
            SetUIButtonsEnabled(_UIBtnFriendRequestOneClickAllNo, false);
            _notAnyFriendRequestText.text = cs_xml_data.getInstance.getStr(10870);
        }
    }

    /// <summary>
    /// Empties all rows and shows the placeholder with text 10871; the bulk buttons are left as
    /// they were.
    /// </summary>
    void RemoveAllFirnedRequestFromFirnedRequests()
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        _friendRequestItemUIDatas.Clear();
        _friendRequestContent.SetContent(_friendRequestItemUIDatas.Count, UpdateFriendRequestContent, false);

        _notAnyFriendRequest.SetActive(true);
        _notAnyFriendRequestText.text = cs_xml_data.getInstance.getStr(10871);
    }

    /// <param name="isAccept">是否全部接受</param>
    void HandleFirnedRequestOneClickAll(bool isAccept)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        int count = 0;

        //若是接受打招呼的 需要計算可新增的好友人數
        if (isAccept)
        {
            count = Mathf.Min(_gameSocial.checkCanAddFriendCount(), _friendRequestItemUIDatas.Count);

            if (count < 1)
            {
                ArrayList dialog_content = new ArrayList();
                dialog_content.Add((int)1); //OK按鈕
                dialog_content.Add((int)7023);   //訊息內容 Msg id
                dialog_content.Add(false); // msg中的內容 是否要置換 false
                cs_main.getInstance.getCsMM.addMessage(
                    1, dialog_content, MsgUniqueType.NORMAL, null);

                return;
            }
        }
        else
            count = _friendRequestItemUIDatas.Count;

        if (_friendRequestItemUIDatas.Count > 0)
        {
            if (_friendRequestItemUIDatas[0].FriendRequestMode == FriendRequestItemUIData.DefFriendRequestMode.Request)
            {
                HandleAllFirnedRequestGifts(count, isAccept);
            }
            else if (_friendRequestItemUIDatas[0].FriendRequestMode == FriendRequestItemUIData.DefFriendRequestMode.Recommend)
            {
                HandleAllRecommendFirends(count, isAccept);
            }
        }
    }
    /// <summary>
    /// Accepting needs at least one free friend slot, otherwise message 7023 is shown and nothing
    /// is sent. A reject is sent and the gift is also dropped from the gift system right away.
    /// </summary>
    void HandleFirnedRequestGift(double giftID, bool isAccept)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        if (isAccept)
        {
            int count = Mathf.Min(_gameSocial.checkCanAddFriendCount(), _friendRequestItemUIDatas.Count);

            if (count < 1)
            {
                ArrayList dialog_content = new ArrayList();
                dialog_content.Add((int)1); //OK按鈕
                dialog_content.Add((int)7023);   //訊息內容 Msg id
                dialog_content.Add(false); // msg中的內容 是否要置換 false
                cs_main.getInstance.getCsMM.addMessage(
                    1, dialog_content, MsgUniqueType.NORMAL, null);

                return;
            }
        }

        _giftSystem.sendHandleFriendRequestGift(giftID, isAccept);

        if (isAccept == false)
        {
            _giftSystem.removeFriendRequestGiftAndDestory(giftID);
        }

    }

    /// <summary>
    /// Accepting with a free slot sends an invite. Accept and reject both remove the recommendation
    /// row, but a refused accept returns before the removal, so that row stays.
    /// </summary>
    void HandleRecommendFirend(uint accID, int senderLoginWebType, string SenderUID,  bool isAccept)
    {
        CheckFriendRequestItemUIDatas();

        if (isAccept)
        {
            int count = UnityEngine.Mathf.Min(_gameSocial.checkCanAddFriendCount(), _friendRequestItemUIDatas.Count);

            if (count < 1)
            {
                ArrayList dialog_content = new ArrayList();
                dialog_content.Add((int)1); //OK按鈕
                dialog_content.Add((int)7023);   //訊息內容 Msg id
                dialog_content.Add(false); // msg中的內容 是否要置換 false
                cs_main.getInstance.getCsMM.addMessage(
                    1, dialog_content, MsgUniqueType.NORMAL, null);

                return;
            }

            _giftSystem.sendInvite(accID, senderLoginWebType, SenderUID);
        }

        RemoveRecommendFirnedFromFirnedRequestContent(accID);
    }

    /// <summary>
    /// Sends one request per gift for the first count rows. Rejecting clears all requests in the
    /// gift system, runs a one-tick loading page and posts a zero request count, which hides the
    /// dot. Accepting runs a 20-tick loading page and records the accepted gift IDs in
    /// OneClickAcceptList.
    /// </summary>
    void HandleAllFirnedRequestGift(int count, bool isAccept)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        FriendRequestItemUIData tempData = null;

        for (int i = 0; i < count; ++i)
        {
            tempData = _friendRequestItemUIDatas[i];

            _giftSystem.sendHandleFriendRequestGift(tempData.GetGiftID(), isAccept);
        }

        if (isAccept == false)
        {
            _giftSystem.removeAllFriendRequestGiftAndDestory();

            //由於是在此代開需要關閉的loadpage 所以採用 先開啟後關閉且等待1秒 才執行沒問題的方法
            cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
            _loadingSecondsRemain = 1;   //等待1秒 當開始執行計時時 禮物系統已經刪除 接收中的資料 並停止自動發送Query的動作
            _timer.Start();

            ArrayList arrl = new ArrayList ();
            arrl.Add ("0");
            arrl.Add (0);
            GiftSubject.Instance.SubjectNotify ( GiftObs.NOTI_SET_FRIEND_REQUEST_COUNT , arrl );
        }
        else
        {
            cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);

            _loadingSecondsRemain = _maxLoadingSeconds;
            _timer.Start();

            _giftSystem.OneClickAcceptList.Clear();

            for (int i = 0; i < count; ++i)
            {
                _giftSystem.OneClickAcceptList.Add(_friendRequestItemUIDatas[i].GetGiftID());
            }
        }
    }

    /// <summary>
    /// Batch version: the first count gift IDs go out in one request. Rejecting runs a one-tick
    /// loading page and posts a zero count; accepting runs a 20-tick loading page and records the
    /// same IDs in OneClickAcceptList.
    /// </summary>
    void HandleAllFirnedRequestGifts(int count, bool isAccept)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        FriendRequestItemUIData tempData = null;

        List<double> giftIDs = new List<double>();
        for (int i = 0; i < count; ++i)
        {
            tempData = _friendRequestItemUIDatas[i];

            giftIDs.Add(tempData.GetGiftID());
        }

        _giftSystem.sendHandleFriendRequestGifts(giftIDs, isAccept);

        if (!isAccept)
        {
            cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
            _loadingSecondsRemain = 1;   //等待1秒 當開始執行計時時 禮物系統已經刪除 接收中的資料 並停止自動發送Query的動作
            _timer.Start();

            ArrayList arrl = new ArrayList();
            arrl.Add("0");
            arrl.Add(0);
            GiftSubject.Instance.SubjectNotify(GiftObs.NOTI_SET_FRIEND_REQUEST_COUNT, arrl);
        }
        else
        {
            cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);

            _loadingSecondsRemain = _maxLoadingSeconds;
            _timer.Start();

            _giftSystem.OneClickAcceptList.Clear();

            for (int i = 0; i < count; ++i)
            {
                _giftSystem.OneClickAcceptList.Add(giftIDs[i]);
            }
        }

    }

    /// <summary>
    /// Accepting first clears the three recommendation tracking lists. Each pass always takes row
    /// 0, because the removal at the end of the pass shifts the next row to the front. Example:
    /// count 2 with rows [P, Q, R] handles P, then Q, and leaves R.
    /// </summary>
    void HandleAllRecommendFirends(int count, bool isAccept)
    {
        //快取處理
        CheckFriendRequestItemUIDatas();

        FriendRequestItemUIData tempData = null;

        if (isAccept)
        {
            _giftSystem.OneClickRecommandAcceptList.Clear();
            _giftSystem.OneClickRecommandAcceptACKList.Clear();
            _giftSystem.OneClickRecommandAcceptReasonList.Clear();
        }

        for (int i = 0; i < count; ++i)
        {
            
            if (_friendRequestItemUIDatas.Count > 0)
            {
                tempData = _friendRequestItemUIDatas[0];

                //若打招呼是接受的話 送出送禮物的請求
                if (isAccept)
                {
                    _giftSystem.sendInvite(tempData.GetAccID(), tempData.GetSenderLoginWebType(), tempData.GetSenderUID());
                    _giftSystem.OneClickRecommandAcceptList.Add(tempData.GetAccID());
                }

                //重複的會有特別處理 不用擔心 數量正確性

                RemoveRecommendFirnedFromFirnedRequestContent(tempData.GetAccID());
            }
        }
    }
    #endregion
    #region PRIVATE CLASS - ButtonFriendType
    /// <summary>
    /// Drop-down of sort buttons, one per child of the anchor, named Button0, Button1 and so on.
    /// Button i starts with sort type i. Button0 sits at the origin, and the others start 1000
    /// units up until the expansion animation brings them in.
    /// </summary>
    class ButtonFriendSortController
    {
        ButtonFriendSort[] _buttonFriendSorts;
        GameObject _friendSortAnchor;
        Animation _friendSortAnimation;

        bool _isHandle;
        bool _isNotExpand = true;
        DefFriendSortType _currentType;
        List<DefFriendSortType> _sorts;

        public ButtonFriendSortController(GameObject friendSortAnchor)
        {
            _friendSortAnchor = friendSortAnchor;
            _friendSortAnimation = _friendSortAnchor.GetComponent<Animation>();

            _buttonFriendSorts = new ButtonFriendSort[_friendSortAnchor.transform.childCount];
            _sorts = new List<DefFriendSortType>();

            for (int i = 0; i < _buttonFriendSorts.Length; i++)
            {
                _sorts.Add((DefFriendSortType)i);

                _buttonFriendSorts[i] = new ButtonFriendSort(_friendSortAnchor.transform.Find("Button" + i).gameObject);

                if (i == 0)
                {
                    _buttonFriendSorts[i].GameObject.transform.localPosition = Vector3.zero;
                }
                else {
                    _buttonFriendSorts[i].GameObject.transform.localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
                }

                _buttonFriendSorts[i].Type = (DefFriendSortType)i;
            }
            _isNotExpand = true;
            _friendSortAnchor.SetActive(false);
        }

        public void Init()
        {

        }

        public void Show()
        {
            _friendSortAnchor.SetActive(true);
        }

        public void Hide()
        {
            _friendSortAnchor.SetActive(false);
        }

        /// <summary>
        /// When collapsed, a click on button 0 plays the expansion forward. Otherwise, a click on
        /// any sort button selects its type, reorders the types so the selection comes first,
        /// reassigns them to the buttons and plays the animation backward to collapse. Returns true
        /// only when the click was one of these buttons.
        /// </summary>
        public bool Handle(GameObject fromGameObj)
        {
            _isHandle = false;

            if (_isNotExpand && _buttonFriendSorts[0].GameObject.Equals(fromGameObj))
            {
                _friendSortAnimation["ButtonStageExpansion"].time = 0f;
                _friendSortAnimation["ButtonStageExpansion"].speed = 1f;
                _friendSortAnimation.Play();

                _isNotExpand = false;

                _isHandle = true;
            }
            else
            {
                bool findButton = false;

                for (int i = 0; i < _buttonFriendSorts.Length; i++)
                {
                    if (_buttonFriendSorts[i].GameObject.Equals(fromGameObj))
                    {
                        _currentType = _buttonFriendSorts[i].Type;
                        findButton = true;
                        break;
                    }
                }

                if (findButton)
                {
                    SortData();

                    for (int i = 0; i < _buttonFriendSorts.Length; i++)
                    {
                        _buttonFriendSorts[i].Type = _sorts[i];
                    }

                    _friendSortAnimation["ButtonStageExpansion"].time = _friendSortAnimation["ButtonStageExpansion"].length;
                    _friendSortAnimation["ButtonStageExpansion"].speed = -1f;
                    _friendSortAnimation.Play();

                    _isNotExpand = true;

                    _isHandle = true;
                }
            }

            return _isHandle;
        }

        /// <summary>
        /// Puts the selected type first and keeps the rest in enum order. Example: selecting Money
        /// turns [Online, Level, Money, Leaderboard, Offline] into [Money, Online, Level,
        /// Leaderboard, Offline], so button 0 shows the active type.
        /// </summary>
        void SortData()
        {
            _sorts.Sort();
            _sorts.Remove(_currentType);
            _sorts.Insert(0, _currentType);
        }

        public DefFriendSortType GetSelectSortType()
        {
            return _currentType;
        }
    }

    /// <summary>
    /// Wraps one sort button; setting Type also swaps its icon, and an undefined type logs an error
    /// and leaves the icon unchanged.
    /// </summary>
    class ButtonFriendSort
    {
        UISprite _icon;

        DefFriendSortType _type;

        public ButtonFriendSort(GameObject gameObject)
        {
            GameObject = gameObject;
            _icon = GameObject.transform.Find("Icon").GetComponent<UISprite>();
        }

        public GameObject GameObject { get; private set; }

        public DefFriendSortType Type
        {
            set
            {
                _type = value;
                SetIcon(_type);
            }
            get
            {
                return _type;
            }
        }
        void SetIcon(DefFriendSortType type)
        {
            switch (type)
            {
                case DefFriendSortType.Online:
                    _icon.spriteName = "icon_sort_stroke";
                    break;
                case DefFriendSortType.Level:
                    _icon.spriteName = "icon_sort_star";
                    break;
                case DefFriendSortType.Money:
                    _icon.spriteName = "icon_sort_mony";
                    break;
                case DefFriendSortType.Leaderboard:
                    _icon.spriteName = "icon_sort_prize";
                    break;
                case DefFriendSortType.Offline:
                    _icon.spriteName = "icon_sort_time";
                    break;
                default:
                    Debug.LogError("沒有定義的 DefFriendSortType");
                    break;
            }
        }
    }
    #endregion

    

}
