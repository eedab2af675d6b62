/*
 * Drives the seat panel UI. FH2MenuPlayerPanel binds its child objects under one root and creates
 * one FH2MenuInfoCard per seat. It routes NGUI clicks first to its own buttons and then to every
 * card. Seat numbers from FH2Data are remapped so the local player's seat lands in the front half
 * of the slots, and both classes use the same mapping. The panel holds the filtered, bet-sorted
 * bullet bet list, the chosen bet index, auto mode, the weapon shoot/cancel state and a one-second
 * countdown, and reports choices through FH2Event and the network senders. FH2SkillButton
 * separately runs one skill button's cooldown mask and its duration event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using Holoville.HOTween;
using LitJson;
using UnityEngine;

/// <summary>
/// 個人展示牌
/// </summary>
public class FH2MenuInfoCard
{
    // ex: 0 or 2 or 4 or 8
    private   readonly GameObject         _gameObj;
    /// <summary>
    /// _simple and _detail are the two faces of one card; InitInfoCard starts them opposite and
    /// ChangeInfoCard flips both, so one of them is visible at a time.
    /// </summary>
    private   GameObject                  _simple;
    private   GameObject                  _detail;
    private   UILabel                     _simpleLabelPearl;
    private   UILabel                     _simpleLabelMoney;
    private   UILabel                     _simpleLabelName;
    private   GameObject                  _simpleFace;
    private   UILabel                     _detailLabelLevel;
    private   UILabel                     _detailLabelPearl;
    private   UILabel                     _detailLabelMoney;
    private   UILabel                     _detailLabelName;
    private   GameObject                  _detailFace;
    private   UILabel                     _labelLevel;
    private   UILabel                     _labelMoney;
    private   UILabel                     _labelFriend;
    private   UILabel                     _lbAlreadyFriend;
    private   GameObject                  _btnFriend;
    /// <summary>
    /// False only for the card whose slot holds the local player, so clicks on that card never flip
    /// between the simple and detail faces.
    /// </summary>
    private   bool                        _bOpenDetail = true;
    private   int                         _seatID;
    /// <summary>
    /// Set once the friend state and face images are applied; updateProfileImage skips that work
    /// while it is true, and InitInfoCard clears it so the next occupant of the slot gets fresh
    /// images.
    /// </summary>
    private   bool                        _bProfileSetting;
    /// <summary>
    /// Last info passed to updateProfileImage; the face and friend clicks read its accID, so they
    /// depend on that call having happened first.
    /// </summary>
    private   cs_player_full_show_info    _fullInfo;

    /// <summary>
    /// 個人展示牌
    /// </summary>
    /// <param name="gameObj"></param>
    public FH2MenuInfoCard(GameObject gameObj, int seatID)
    {
        _gameObj = gameObj;
        _seatID  = seatID;

        // The local seat is remapped before the comparison: with seat_max_number 4 and local seat
        // 3, ConverRealSeat gives 1, so only card 1 keeps the detail face closed.
        if (_seatID == ConverRealSeat(FH2Data.GetSeatID()))
        {
            _bOpenDetail = false;
        }
        // InitInfoCard uses _simple and _detail, so both are bound before it runs.
        _simple = bindGameObject("Simple");
        _detail = bindGameObject("Detail");

        // 初始展示卡
        InitInfoCard();

        // 顯示卡片
        _simpleLabelPearl    = bindGameObject("Simple/label_pearl").GetComponent<UILabel>();
        _simpleLabelMoney    = bindGameObject("Simple/label_money").GetComponent<UILabel>();
        _simpleLabelName     = bindGameObject("Simple/label_name").GetComponent<UILabel>();
        _simpleFace          = bindGameObject("Simple/sp_face");

        _detailLabelLevel    = bindGameObject("Detail/label_star").GetComponent<UILabel>();
        _detailLabelMoney    = bindGameObject("Detail/label_money").GetComponent<UILabel>();
        _detailLabelName     = bindGameObject("Detail/label_name").GetComponent<UILabel>();
        _detailLabelPearl    = bindGameObject("Detail/label_pearl").GetComponent<UILabel>();
        _detailFace          = bindGameObject("Detail/sprite_face");
        _btnFriend           = bindGameObject("Detail/btnFriend");
        _labelFriend         = bindGameObject("Detail/btnFriend/label_friend").GetComponent<UILabel>();
        // Button and already-friend labels get their text once here from cs_xml_data string ids;
        // updateProfileImage later decides which of the two is visible.
        _labelFriend.text    = cs_xml_data.getInstance.getStr(11161);
        _lbAlreadyFriend     = bindGameObject("Detail/label_alreadyFriend").GetComponent<UILabel>();
        _lbAlreadyFriend.text= cs_xml_data.getInstance.getStr(11163);
    }

    /// <summary>
    /// 取得初始化資訊卡
    /// </summary>
    public GameObject GetSimpleInfo()
    {
        return _simple;
    }

    /// <summary>
    /// 取得詳細資訊卡
    /// </summary>
    public GameObject GetDetailInfo()
    {
        return _detail;
    }

    /// <summary>
    /// 是否為自己
    /// </summary>
    public bool OnMySelf(int id)
    {
        // _seatID is the card's slot index, so id must already be remapped with ConverRealSeat.
        return id == _seatID;
    }

    /// <summary>
    /// Nguiの事情私人訂製
    /// </summary>
    public void OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Each click is compared with this card's own objects, so the panel can forward the
            // same event to every card and only the matching card reacts.
            if (e.fromGameObj.Equals(_simple) || e.fromGameObj.Equals(_detail))
            {
                if (_bOpenDetail)
                {
                    // 切換展示卡
                    ChangeInfoCard();
                }
            }
            else if (e.fromGameObj.Equals(_simpleFace) || e.fromGameObj.Equals(_detailFace))
            {
                // 玩家頭像點選
                //整併玩家頭像資訊面板
                PanelPlayerInfoControl.ShowProfile((int)_fullInfo.accID);

            }
            else if (e.fromGameObj.Equals(_btnFriend))
            {
                // 加為好友
                cs_net_sender.getInstance.sendGetGID(_fullInfo.accID, CallbackGIDToAdd);
            }
        }
    }
    /// <summary>
    /// AccID 轉 GID 之後
    /// </summary>
    public void CallbackGIDToAdd(uint accID, string gID)
    {
        // Only gID is used; the accID argument is not read.
        cs_net_sender.getInstance.sendSearchPlayer(gID);
    }

    /// <summary>
    /// 更新玩家頭像
    /// </summary>
    public void updateProfileImage( cs_player_full_show_info full_info )
    {            
        // Stored on every call, even when the image work below is skipped, so later face and
        // friend clicks use the newest account id.
        _fullInfo = full_info;
        
        if (!_bProfileSetting)
        {   
            //整併玩家頭像設定
            if (cs_main.getInstance.getCsGs.CheckAlreadyFriend(_fullInfo.accID))
            {
                _btnFriend.SetActive(false);
                _lbAlreadyFriend.gameObject.SetActive(true);                    
            }
            else
            {
                _btnFriend.SetActive(true);
                _lbAlreadyFriend.gameObject.SetActive(false);
            }

            // login_web_type 0 renames both face objects to the login UID and then calls
            // showProfileImage on them; any other type uses a local image index, with Guest fixed
            // to 98.
            if (full_info.login_web_type == 0)
            {
                _simpleFace.name = full_info.login_web_UID;
                _detailFace.name = full_info.login_web_UID;
                cs_main.getInstance.getCsWS.showProfileImage(_simpleFace, 1);
                cs_main.getInstance.getCsWS.showProfileImage(_detailFace, 1);
            }
            else if (full_info.nickname.Trim('\0').CompareTo("Guest") != 0)
            {
                GMethod.showLocalProfileImage(_simpleFace, full_info.profileImage, 1);
                GMethod.showLocalProfileImage(_detailFace, full_info.profileImage, 1);
            }
            else
            {
                //Guest的頭像固定是98
                GMethod.showLocalProfileImage(_simpleFace, 98, 1);
                GMethod.showLocalProfileImage(_detailFace, 98, 1);
            }
            _bProfileSetting = true;
        }
    }

    /// <summary>
    /// 初始化展示卡
    /// </summary>
    public void InitInfoCard()
    {
        // Resets to the simple face and clears _bProfileSetting; run by the constructor and again
        // by the panel when a player leaves the seat.
        _simple.SetActive(true);
        _detail.SetActive(false);
        _bProfileSetting = false;
    }

    /// <summary>
    /// 切換展示卡
    /// </summary>
    public void ChangeInfoCard()
    {
        _simple.SetActive(!_simple.activeSelf);
        _detail.SetActive(!_detail.activeSelf);
    }

    /// <summary>
    /// 設定顯示
    /// </summary>
    public void SetVisable(bool value)
    {
        // Shows or hides the whole card root; which face is active underneath is kept.
        _gameObj.SetActive(value);
    }

    /// <summary>
    /// 設定玩家等級
    /// </summary>
    public void SetPlayerLevel(uint level)
    {
        _detailLabelLevel.text = level.ToString();
    }

    /// <summary>
    /// 設定玩家籌碼
    /// </summary>
    public void SetMoney(double money)
    {
        // Both faces show the same text, so the value is formatted once and written to the simple
        // and detail labels.
        string str = GMethod.conversionCashPoint(money, 3, ",");
        _simpleLabelMoney.text = str;
        _detailLabelMoney.text = str;
    }

    /// <summary>
    /// 設定玩家名稱
    /// </summary>
    public void SetName(string name)
    {
        _simpleLabelName.text = name;
        _detailLabelName.text = name;
    }

    /// <summary>
    /// 設定珍珠數
    /// </summary>
    public void SetPearl(int pearl)
    {
        string str = GMethod.conversionCashPoint(pearl, 3, ",");
        _simpleLabelPearl.text = str;
        _detailLabelPearl.text = str;
    }

    /// <summary>
    /// 設定珍珠數捲動
    /// </summary>
    public void SetPearlScroll(int pearl)
    {
        // Both pearl labels are expected to carry cs_scroll_value. Display starts at pearl minus 5
        // and scrolls up to pearl: for pearl 120 the labels show 115 first and then count to 120,
        // with .5 and 4f passed to PlayScrollValue.
        cs_scroll_value simpleScroll = _simpleLabelPearl.GetComponent<cs_scroll_value>();
        cs_scroll_value detailScroll = _detailLabelPearl.GetComponent<cs_scroll_value>();
        simpleScroll.InitDisplayValue(pearl - 5);
        detailScroll.InitDisplayValue(pearl - 5);
        _simpleLabelPearl.GetComponent<cs_scroll_value>().PlayScrollValue(pearl, .5, 4f);
        _detailLabelPearl.GetComponent<cs_scroll_value>().PlayScrollValue(pearl, .5, 4f);
    }
    /// <summary>
    /// 綁定GameObject
    /// </summary>
    private GameObject bindGameObject(string path)
    {
        return GMethod.bindGameObject(_gameObj, path);
    }

    /// <summary>
    /// 正確座位對應
    /// </summary>
    private int ConverRealSeat(int seatID)
    {
        // Swaps front and back halves when the local seat is in the back half, so the local player
        // is drawn in the front half. With seat_max_number 4 and local seat 2: seat 2 maps to 0, 3
        // to 1, 0 to 2 and 1 to 3; with local seat 1 each seat maps to itself.
        int real = 0;
        if (FH2Data.GetSeatID() >= FH2Data.seat_max_number / 2)
        {
            real = seatID >= FH2Data.seat_max_number / 2 ? seatID - FH2Data.seat_max_number / 2 : seatID + FH2Data.seat_max_number / 2;
        }
        else {
            real = seatID;
        }
        return real;
    }
}

/// <summary>
/// 選單面板
/// </summary>
public class FH2MenuPlayerPanel
{
    private   cs_player_self_data          _playerSelfData;
    private   GameObject                   _main;
    /// <summary>
    /// Indexed by remapped slot (ConverRealSeat), not by server seat; _emptySeatItemGroup,
    /// _playerBet, _playerBetLab, _bigWin and _megaWin use the same index.
    /// </summary>
    private   FH2MenuInfoCard[]            _infoGroup = new FH2MenuInfoCard[FH2Data.seat_max_number];
    private   GameObject[]                 _emptySeatItemGroup = new GameObject[FH2Data.seat_max_number];
    private   GameObject                   _btnAuto;
    private   GameObject                   _btnWeaponCancel;
    private   GameObject                   _btnWeaponShoot;
    private   UILabel                      _lbWeaponShoot;
    private   GameObject                   _btnBetGroup;
    private   GameObject                   _btnAddBet;
    private   GameObject                   _btnMinusBet;
    private   GameObject[]                 _playerBet = new GameObject[FH2Data.seat_max_number];
    private   UILabel[]                    _playerBetLab = new UILabel[FH2Data.seat_max_number];
    /// <summary>
    /// Weapon bet labels and start arrows belong only to the local player, so these arrays have
    /// half as many entries and are indexed by ConverOnlyFrontSeat.
    /// </summary>
    private   GameObject[]                 _weaponBet = new GameObject[FH2Data.seat_max_number/2];
    private   UILabel[]                    _weaponBetLab = new UILabel[FH2Data.seat_max_number/2];
    private   GameObject                   _weaponTip;
    private   UILabel                      _labelWeaponTip;
    /// <summary>
    /// Slot i is bound to child mapCannonPreView/(i + 1), so GetMapCannonPerview(0) returns child
    /// 1.
    /// </summary>
    private   GameObject[]                 _mapCannonPreview = new GameObject[5];
    private   GameObject[]                 _mapCannonPreviewBg = new GameObject[5];
    private   GameObject[]                 _startArrow = new GameObject[FH2Data.seat_max_number/2];

    private   int                          _betIndex;
    /// <summary>
    /// Seconds left in the weapon countdown; OnDecSec lowers it each tick and StopWeaponTimer sets
    /// it to 0.
    /// </summary>
    private   int                          _times = 0;
    private   PELMEVOTimer                     _timer = new PELMEVOTimer();
    private   GameObject                   _btnAutoOn;
    private   GameObject                   _btnAutoOff;
    private   UILabel                      _lbBtnAutoOn;
    private   UILabel                      _lbBtnAutoOff;
    private   GameObject[]                 _bigWin = new GameObject[FH2Data.seat_max_number];
    private   GameObject[]                 _megaWin = new GameObject[FH2Data.seat_max_number];
    /// <summary>
    /// _bWeaponPanel is true while the weapon bet UI replaces the normal bet UI; the two button
    /// flags remember whether shoot and cancel should show, so SetPlayerSeatItemPosition can
    /// restore them after it hides the buttons.
    /// </summary>
    private   bool                         _bWeaponPanel = false;
    private   bool                         _bWeaponBtnShoot = false;
    private   bool                         _bWeaponBtnCancel = false;

    /// <summary>
    /// Rebuilt by FilterBulletBetData and sorted ascending by bet, so index 0 holds the smallest
    /// allowed bet.
    /// </summary>
    private   List<FH2XmlDataBulletBet>    _bulletBetData = new List<FH2XmlDataBulletBet>();
    /// <summary>
    /// 100 is only an upper bound; the constructor shortens the array at the first boss result
    /// child it cannot bind.
    /// </summary>
    private   GameObject[]                 _bossResult = new GameObject[100];

    /// <summary>
    /// Last pearl count the local animation ran for; it starts at 0, so a first count of 0 plays no
    /// animation.
    /// </summary>
    private   int                          _tmpSelfPearl = 0;

    /// <summary>
    /// 選單面板
    /// </summary>
    public FH2MenuPlayerPanel(GameObject main)
    {
        _main = main;
        _playerSelfData = cs_player_self_data.getInstance;
        _btnAuto = bindGameObject("btnAuto");
        _btnWeaponCancel = bindGameObject("btnWeaponCancel");
        _btnWeaponShoot = bindGameObject("btnWeaponShoot");
        _lbWeaponShoot = bindGameObject("btnWeaponShoot/label").GetComponent<UILabel>();
        _btnBetGroup = bindGameObject("btnBetChoose");
        _btnAddBet = bindGameObject("btnBetChoose/btnAddBet");
        _btnMinusBet = bindGameObject("btnBetChoose/btnMinusBet");
        _btnAutoOn = bindGameObject("btnAuto/on");
        _lbBtnAutoOn = bindLabel("btnAuto/on/label_name");
        _btnAutoOff = bindGameObject("btnAuto/off");
        _lbBtnAutoOff = bindLabel("btnAuto/off/label_name");

        // Every start arrow starts hidden; SetPlayerSeatItemPosition shows the local player's and
        // CloseStartArrow hides it again.
        for (int j = 0; j < _startArrow.Length; ++j)
        {
            _startArrow[j] = bindGameObject("arrow/" + j);
            _startArrow[j].SetActive(false);
        }

        for (int i = 0; i < _infoGroup.Length; ++i)
        {
            GameObject infoCardObj = bindGameObject("infoCard/" + i);
            // Each seat starts with a hidden card and a visible empty-seat marker; ShowInfoCard
            // and HideInfoCard swap the two as players come and go.
            _infoGroup[i] = new FH2MenuInfoCard(infoCardObj, i);
            _infoGroup[i].SetVisable(false);

            _emptySeatItemGroup[i] = bindGameObject("infoCard_no/" + i);
            _emptySeatItemGroup[i].SetActive(true);
            UILabel label = bindGameObject("infoCard_no/" + i + "/label").GetComponent<UILabel>();
            label.text = cs_xml_data.getInstance.getStr(11175);

            _playerBet[i] = bindGameObject("infoBet/" + i);
            _playerBet[i].SetActive(false);
            // The bet label is the UILabel on the infoBet object itself, not on a child.
            _playerBetLab[i] = _playerBet[i].GetComponent<UILabel>();
        }

        for (int i = 0; i < _weaponBet.Length; ++i)
        {
            _weaponBet[i] = bindGameObject("weaponInfo/" + i);
            _weaponBet[i].SetActive(false);
            _weaponBetLab[i] = bindLabel("weaponInfo/" + i + "/label");
        }

        for (int i = 0; i < _mapCannonPreview.Length; ++i)
        {
            _mapCannonPreview[i] = bindGameObject("mapCannonPreView/" + (i + 1));
            _mapCannonPreview[i].SetActive(false);
            _mapCannonPreviewBg[i] = bindGameObject("mapCannonPreView/" + (i + 1) + "/bg");
            _mapCannonPreviewBg[i].SetActive(false);
        }

        for (int i = 0; i < _bigWin.Length; ++i)
        {
            _bigWin[i] = bindGameObject("bigWin/" + i);
        }

        for (int i = 0; i < _megaWin.Length; ++i)
        {
            _megaWin[i] = bindGameObject("megaWin/" + i);
        }

        // boss result
        for (int i = 0; i < _bossResult.Length; ++i)
        {
            // Children are bound in order until one is missing; Array.Resize then cuts the array
            // to i + 1 entries, so only indexes below i hold objects.
            var obj = bindGameObject("bossResult/" + i);
            if (obj == null)
            {
                Array.Resize(ref _bossResult, i + 1);
                break;
            } 
            _bossResult[i] = obj;
        }

        // 武器倒數計時
        _timer = new PELMEVOTimer();
        // Setting Enabled and then calling Stop leaves the timer stopped after construction; it
        // ticks every 1000 ms only after SetWeaponTimerStart.
        _timer.Elapsed += new ElapsedEventHandler(OnDecSec);
        _timer.Interval = 1000;
        _timer.Enabled = true;
        _timer.Stop();
        _weaponTip = bindGameObject("weaponTip");
        _labelWeaponTip = bindGameObject("weaponTip/label").GetComponent<UILabel>();
        _lbWeaponShoot.text = cs_xml_data.getInstance.getStr(11187);

        // The bet list is built here so SetOtherPlayerBet and SetInitBet have data before any bet
        // button is clicked.
        FilterBulletBetData();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Returns at once while FH2Data.bFisrtInCompleteMenu is set, and sets it at the end. Cards
        // are filled first, then the local layout, then pearls, then the local bet, whose
        // ChooseBet call also dispatches event 111.
        if (FH2Data.bFisrtInCompleteMenu)
            return;

        InitPlayerInfoCard();
        SetPlayerSeatItemPosition();
        UpdateAllPearl();
        SetInitBet();
        FH2Data.bFisrtInCompleteMenu = true;
    }

    public GameObject GetMapCannonPerview(int weaponID)
    {
        // weaponID is used directly as the array index 0 to 4, which is preview child weaponID +
        // 1.
        return _mapCannonPreview[weaponID];
    }

    public GameObject GetBossResult(int bossID)
    {
        return _bossResult[bossID];
    }

    public void SetWeaponCancelEnable(bool bEnable)
    {
        // The flag and the object change together, so SetPlayerSeatItemPosition can later restore
        // exactly what was shown.
        _bWeaponBtnCancel = bEnable;
        _btnWeaponCancel.SetActive(bEnable);
    }

    public void SetWeaponShootEnable(bool bEnable)
    {
        _bWeaponBtnShoot = bEnable;
        _btnWeaponShoot.SetActive(bEnable);
    }

    /// <summary>
    /// 設定後50秒武器狀態
    /// </summary>
    public void SaveWaeponState(int seatID, int weaponType)
    {
        // Only the local seat with weapon type 1, 4 or 5 sets the shoot flag; the button itself is
        // shown when SetPlayerSeatItemPosition restores weapon mode.
        if (seatID == FH2Data.GetSeatID())
        {
            if (weaponType == 1 || weaponType == 5 || weaponType == 4)
            {
                _bWeaponBtnShoot = true;
            }
        }
    }

    /// <summary>
    /// 射武器的時候使用
    /// </summary>
    public void ShowWeaponBetUI(int seatID, long bet)
    {
        if (seatID != FH2Data.GetSeatID())
            return;

        // For the local seat only, swaps the bet buttons and normal bet label for the weapon bet
        // label, hides cancel and marks weapon mode; HideWeaponFortUI reverses the label swap.
        int real_seat = ConverOnlyFrontSeat();
        _btnBetGroup.SetActive(false);
        _playerBet[real_seat].SetActive(false);
        _weaponBet[real_seat].SetActive(true);
        SetWeaponCancelEnable(false);
        _bWeaponPanel = true;
        _weaponBetLab[real_seat].text = GMethod.conversionCash(bet, 0);
    }

    /// <summary>
    /// 隱藏武器對應底射面板
    /// </summary>
    public void HideWeaponFortUI(int seatID)
    {
        if (seatID != FH2Data.GetSeatID())
            return;
        
        int real_seat = ConverOnlyFrontSeat();
        // Restores the bet buttons and the normal bet label and clears _bWeaponPanel; weapon
        // buttons and the countdown are left as they are.
        _btnBetGroup.SetActive(true);
        _playerBet[real_seat].SetActive(true);
        _weaponBet[real_seat].SetActive(false);
        _bWeaponPanel = false;
    }

    /// <summary>
    /// 顯示玩家資訊卡
    /// </summary>
    public void ShowInfoCard(int seatID)
    {
        // Marks a slot occupied: bet label and card shown, empty marker hidden.
        int real_seat = ConverRealSeat(seatID);
        _playerBet[real_seat].SetActive(true);
        _infoGroup[real_seat].SetVisable(true);
        _emptySeatItemGroup[real_seat].SetActive(false);
    }

    /// <summary>
    /// 設定玩家底射
    /// </summary>
    public void SetOtherPlayerBet(int seatID)
    {
        // Other seats show the smallest allowed bet, entry 0 of the sorted list.
        SetBet(seatID, _bulletBetData[0].GetBet());
    }

    /// <summary>
    /// 更新玩家資訊卡
    /// </summary>
    public void UpdateInfoCard(int seatID, string nickName, uint mainLv, double money)
    {
        int real_seat = ConverRealSeat(seatID);
        FH2MenuInfoCard cardInfo = _infoGroup[real_seat];
        cardInfo.SetName(nickName);
        cardInfo.SetPlayerLevel(mainLv);
        cardInfo.SetMoney(money);
        // Player data is looked up in FH2Data by the server seatID, while the card is found by the
        // remapped slot.
        cs_player_full_show_info fullinfo = FH2Data.GetPlayerDataFromSeatID(seatID).full_show_info;
        cardInfo.updateProfileImage(fullinfo);
    }

    /// <summary>
    /// 更新玩家珍珠數
    /// </summary>
    public void UpdatePearl(int seatID, int pearl, bool anim = false)
    {
        int real_seat = ConverRealSeat(seatID);
        FH2MenuInfoCard cardInfo = _infoGroup[real_seat];
        // With anim the label scrolls up to the value; otherwise it is set directly.
        if (anim)
        {
            cardInfo.SetPearlScroll(pearl);
        }
        else
        {
            cardInfo.SetPearl(pearl);
        }
    }

    /// <summary>
    /// 玩家離開隱藏資訊卡
    /// </summary>
    public void HideInfoCard(int seatID)
    {
        int real_seat = ConverRealSeat(seatID);
        FH2MenuInfoCard cardInfo = _infoGroup[real_seat];
        cardInfo.SetVisable(false);
        _emptySeatItemGroup[real_seat].SetActive(true);
        _playerBet[real_seat].SetActive(false);
        // InitInfoCard clears the profile flag, so the next player in this slot gets images and
        // friend state applied again.
        cardInfo.InitInfoCard();
    }

    /// <summary>
    /// 上座位物件座標
    /// 上上座位物件座標
    /// </summary>
    public void SetPlayerSeatItemPosition()
    {
        // Layout follows the local player's front-half index; each position table is indexed by it
        // and mirrors the layout across x, e.g. the auto button sits at x 690 for index 0 and -690
        // for index 1.
        int real_seat = ConverOnlyFrontSeat();
        // main position
        Vector3[] autoPositionGroup = new Vector3[]
        {
            new Vector3(690, -275, 0),
            new Vector3(-690, -275, 0)
        };
        _btnAuto.transform.localPosition = autoPositionGroup[real_seat];
        _btnAuto.SetActive(true);

        // 武器取消/射🔫
        Vector3[] weaponPositionGroup = new Vector3[]
        {
            new Vector3(249, -305, 0),
            new Vector3(-446, -305, 0)
        };
        _btnWeaponCancel.transform.localPosition = weaponPositionGroup[real_seat];
        // Weapon buttons are hidden during layout; the block at the end shows them again from the
        // saved flags when weapon mode is on.
        _btnWeaponCancel.SetActive(false);
        Vector3[] shootPositionGroup = new Vector3[]
        {
            new Vector3(404, -365, 0),
            new Vector3(-284, -365, 0)
        };
        _btnWeaponShoot.transform.localPosition = shootPositionGroup[real_seat];
        _btnWeaponShoot.SetActive(false);

        Vector3[] betPositionGroup = new Vector3[]
        {
            new Vector3(251, -358, 0),
            new Vector3(-456, -365, 0)
        };
        _btnBetGroup.transform.localPosition = betPositionGroup[real_seat];
        _btnBetGroup.SetActive(true);

        _lbBtnAutoOn.text = cs_xml_data.getInstance.getStr(11164);
        _lbBtnAutoOff.text = cs_xml_data.getInstance.getStr(11165);

        _startArrow[real_seat].SetActive(true);

        // Restores weapon mode after a relayout: bet buttons and normal bet label hidden, weapon
        // bet label shown, and both weapon buttons set from _bWeaponBtnCancel and
        // _bWeaponBtnShoot.
        if (_bWeaponPanel)
        {
            _btnBetGroup.SetActive(false);
            _playerBet[real_seat].SetActive(!_bWeaponPanel);
            _weaponBet[real_seat].SetActive(_bWeaponPanel);
            SetWeaponCancelEnable(_bWeaponBtnCancel);
            SetWeaponShootEnable(_bWeaponBtnShoot);
        }

    }
    /// <summary>
    /// Nguiの事情私人訂製
    /// </summary>
    public void OnNguiWndEvent(aNguiEvent e)
    {
        // Only clicks are handled. Panel buttons are matched first; any other click goes to every
        // info card, and each card ignores objects that are not its own.
        if (e.evnetType == NguiEventType.onClick)
        {
            // autobtn
            if (e.fromGameObj.Equals(_btnAuto))
            {
                // Auto mode toggles only when CheckMoneyAndToPayment returns true; the new state
                // is shown and dispatched as event 103 with the data from CreatFishMasterData.
                if (FH2Tool.CheckMoneyAndToPayment())
                {
                    var b = GetAutoState();
                    EnableBtnAuto(!b);
                    FH2Event.DispatchEvent(103, FH2Tool.CreatFishMasterData(!b));
                }
            }
            else if (e.fromGameObj.Equals(_btnWeaponShoot))
            {
                // 武器發射
                _bWeaponBtnShoot = false;
                // Shoot and cancel both clear the saved flags, hide both buttons and stop the
                // countdown. Shoot dispatches event 115, the same event the countdown sends when
                // it runs out, while cancel sends a cancel request through NetSenderFH2.
                _bWeaponBtnCancel = false;
                _btnWeaponCancel.SetActive(false);
                _btnWeaponShoot.SetActive(false);
                FH2Event.DispatchEvent(115, null);
                StopWeaponTimer();
            }
            else if (e.fromGameObj.Equals(_btnWeaponCancel))
            {
                _bWeaponBtnShoot = false;
                _bWeaponBtnCancel = false;
                _btnWeaponCancel.SetActive(false);
                _btnWeaponShoot.SetActive(false);
                NetSenderFH2.getInstance.sendCancelWeapon();
                StopWeaponTimer();
            }
            else if (e.fromGameObj.Equals(_btnAddBet))
            {
                ToUpBet();
            }
            else if (e.fromGameObj.Equals(_btnMinusBet))
            {
                ToDownBet();
            }
            else
            {
                // 個人資訊卡
                for (int i = 0; i < _infoGroup.Length; ++i)
                {
                    _infoGroup[i].OnNguiWndEvent(e);
                }
            }
        }
    }

    /// <summary>
    /// 往上選
    /// </summary>
    private void ToUpBet()
    {
        // The list is rebuilt first, so level and VIP changes since the last step are applied; the
        // next index wraps from the last entry back to 0.
        FilterBulletBetData();

        int tmpIndex = _betIndex + 1;
        tmpIndex = tmpIndex >= _bulletBetData.Count ? 0 : tmpIndex;


        // Required money is the bet times AUTO_ALLOW_SHOOT_NUMBER, e.g. a bet of 10 with that
        // constant at 200 needs more than 2000. If money is not above it, a message list holding
        // 0, 2031, true and both numbers is queued, and the bet stays unchanged.
        long need_money = _bulletBetData[tmpIndex].GetBet() * FH2Tool.AUTO_ALLOW_SHOOT_NUMBER;    //發射的文字從800發改成200發
        if (_playerSelfData.full_show_info.money <= need_money)
        {
            var funcObjList = new ArrayList();
            funcObjList.Add(0);
            funcObjList.Add(2031);
            funcObjList.Add(true);
            object[] param = new object[2];
            param[0] = FH2Tool.AUTO_ALLOW_SHOOT_NUMBER;
            param[1] = _bulletBetData[tmpIndex].GetBet();
            funcObjList.Add(param);
            cs_main.getInstance.getCsMM.addMessage(1
                                                 , funcObjList
                                                 , MsgUniqueType.TOURNAMENT);
        }
        else
        {
            _betIndex = tmpIndex;
            ChooseBet();
        }

        
    }

    /// <summary>
    /// 往下選
    /// </summary>
    private void ToDownBet()
    {
        FilterBulletBetData();
        int tmpIndex = _betIndex - 1;
        // Stepping down wraps from 0 to the last entry, the largest bet, and only that wrap checks
        // money; every other step down lowers the bet and is applied directly.
        tmpIndex = tmpIndex < 0 ? _bulletBetData.Count - 1 : tmpIndex;
        long need_money = _bulletBetData[tmpIndex].GetBet() * FH2Tool.AUTO_ALLOW_SHOOT_NUMBER;      //發射的文字從800發改成200發
        if (tmpIndex == _bulletBetData.Count - 1 && _playerSelfData.full_show_info.money <= need_money)
        {
            var funcObjList = new ArrayList();
            funcObjList.Add(0);
            funcObjList.Add(2031);
            funcObjList.Add(true);
            object[] param = new object[2];
            param[0] = FH2Tool.AUTO_ALLOW_SHOOT_NUMBER;
            param[1] = _bulletBetData[tmpIndex].GetBet();
            funcObjList.Add(param);
            cs_main.getInstance.getCsMM.addMessage(1
                                                 , funcObjList
                                                 , MsgUniqueType.TOURNAMENT);
        }
        else
        {
            _betIndex = tmpIndex;
            ChooseBet();
        }

        
    }

    /// <summary>
    /// 選擇底注
    /// </summary>
    private void ChooseBet()
    {
        // Clamps an index left over from a longer list before reading it; the chosen bet updates
        // the local bet label and is dispatched as event 111 together with its interval.
        if (_betIndex >= _bulletBetData.Count)
        {
            _betIndex = _bulletBetData.Count - 1;
        }
        SetBet(FH2Data.GetSeatID(), _bulletBetData[_betIndex].GetBet());
        FH2Event.DispatchEvent(111,
                                  new FH2EventStruct.ChangeBetData(_bulletBetData[_betIndex].GetBet(),
                                                                           _bulletBetData[_betIndex].GetInterval()));
    }

    /// <summary>
    /// 設定底注UI
    /// </summary>
    public void SetBet(int seatID, long bet)
    {
        // The seat is remapped here, so callers pass server seat ids.
        _playerBetLab[ConverRealSeat(seatID)].text = GMethod.conversionCash(bet, 0);
    }
    
    /// <summary>
    /// 玩家舊有的判斷
    /// 兩個同時使用
    /// 未選
    /// </summary>
    public void OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Only PLAYER_INFO notifications are handled. 1001 carries a net id and money, 1000 a net
        // id and level; for another player args[1] is written into that player's info, while the
        // local player's info is used as stored. The card updates only when the seat has player
        // data.
        if (suject.getSubjectKind() != SubjectKind.PLAYER_INFO)
            return;

        switch (notify_kind)
        {
            //玩家籌碼變動
            case 1001:
                uint tmp_net_id = (uint)args[0];
                cs_player_full_show_info tmp_full = cs_main.getInstance.getFH2Services.GetPlayDataFromNetID(tmp_net_id).full_show_info;
                // The local player is matched by net id and uses GetSeatID; other players are
                // looked up from their net id.
                int seatID = tmp_net_id != cs_player_self_data.getInstance.net_id ? FH2Data.GetSeatIDFromNetID(tmp_net_id) : FH2Data.GetSeatID();
                
                if (tmp_net_id != cs_player_self_data.getInstance.net_id)
                    tmp_full.money = (double)args[1];

                if(FH2Data.GetPlayerDataFromSeatID(seatID) != null)
                    UpdateInfoCard(seatID, tmp_full.nickname, tmp_full.main_level, tmp_full.money);

                break;
            //玩家升級
            case 1000:
                uint tmp_NetID = (uint)args[0];
                cs_player_full_show_info tmp_Full_showInfo = cs_main.getInstance.getFH2Services.GetPlayDataFromNetID(tmp_NetID).full_show_info;
                int showSeatID = tmp_NetID != cs_player_self_data.getInstance.net_id ? FH2Data.GetSeatIDFromNetID(tmp_NetID) : FH2Data.GetSeatID();

                if (tmp_NetID != cs_player_self_data.getInstance.net_id)
                    tmp_Full_showInfo.main_level = (uint)args[1];

                if (FH2Data.GetPlayerDataFromSeatID(showSeatID) != null)
                    UpdateInfoCard(showSeatID, tmp_Full_showInfo.nickname, tmp_Full_showInfo.main_level, tmp_Full_showInfo.money);

                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 更新玩家珍珠
    /// </summary>
    public void UpdateAllPearl()
    {
        // Other seats are updated at once without animation; the local seat goes through
        // PlaySelfUpdatePearlAnim, handed to CoroutineV2 with 1.7f and started on the main canvas.
        for (int i = 0; i < FH2Data.pearlList.Length; ++i)
        {
            if (i == FH2Data.GetSeatID())             
            {   //如果是菜單進來的話，播放持續遞增動畫
                CoroutineV2.Action(PlaySelfUpdatePearlAnim, 1.7f).Start(FH2Data.mainCanvas);
            }
            else
            {
                UpdatePearl(i, FH2Data.pearlList[i]);   //一般情況直接更新自己以外的座位
            }
        }
    }

    private void PlaySelfUpdatePearlAnim()
    {
        // Animates only when the count differs from the last one animated, then stores the new
        // count.
        if (_tmpSelfPearl != FH2Data.pearlList[FH2Data.GetSeatID()])
        {
            UpdatePearl(FH2Data.GetSeatID(), FH2Data.pearlList[FH2Data.GetSeatID()], true);  //如果有改變珍珠的話，播放動畫跳出
            _tmpSelfPearl = FH2Data.pearlList[FH2Data.GetSeatID()];
        }
    }

    public void CloseStartArrow()
    {
        // For the local seat this gives the same slot as ConverOnlyFrontSeat, so it hides the
        // arrow SetPlayerSeatItemPosition showed.
        int real_seat = ConverRealSeat(FH2Data.GetSeatID());
        _startArrow[real_seat].SetActive(false);
    }

    /// <summary>
    /// 自動開關
    /// </summary>
    public void EnableBtnAuto(bool bValue)
    {
        // Auto on is shown by the off child being active, and GetAutoState reads the on child, so
        // EnableBtnAuto(true) makes GetAutoState return true.
        _btnAutoOff.SetActive(bValue);
        _btnAutoOn.SetActive(!bValue);
    }

    public bool GetAutoState()
    {
        return !_btnAutoOn.activeSelf;
    }
    /// <summary>
    /// Resets the interval, starts ticking and shows the tip; the tip text is first written on the
    /// first tick.
    /// </summary>
    public void SetWeaponTimerStart(int sec)
    {
        _timer.Interval = 1000;
        _timer.Start();
        _times = sec;
        _weaponTip.SetActive(true);
    }

    private void OnDecSec(System.Object source, ElapsedEventArgs e)
    {
        // Each tick lowers _times and rewrites the tip from string 11176, with literal \n turned
        // into line breaks and the count as format argument. The tick after it reaches 0 stops the
        // timer, hides tip and weapon buttons, clears weapon state and dispatches 115.
        // SetWeaponTimerStart(3) shows 2, 1, 0 and expires on the fourth tick.
        if (_times > 0)
        {
            _times--;
            //倒數計時的文字	
            string tmp = cs_xml_data.getInstance.getStr(11176);
            tmp = tmp.Replace("\\n", "\n");
            _labelWeaponTip.text = string.Format(tmp, _times.ToString());
        }
        else
        {
            _timer.Stop();
            _weaponTip.SetActive(false);
            _btnWeaponCancel.SetActive(false);
            _btnWeaponShoot.SetActive(false);
            _bWeaponBtnShoot = false;
            _bWeaponBtnCancel = false;

            _bWeaponPanel = false;

            FH2Event.DispatchEvent(115, null);
        }
    }
    public void StopWeaponTimer()
    {
        // Used by the shoot and cancel handlers; unlike expiry it dispatches nothing and leaves
        // the weapon buttons to the caller.
        _times = 0;
        _timer.Stop();
        _weaponTip.SetActive(false);
    }

    public void ShowBigWin(int seatID)
    {
        int realSeatID = ConverRealSeat(seatID);
        // Big and mega win are exclusive per slot. A repeat while the banner is active is ignored,
        // and the other banner is hidden first. The scale tween on the bg child restarts, and
        // HideBigWin is handed to CoroutineV2 with the tween's duration.
        if (!_bigWin[realSeatID].activeSelf)
        {
            if (_megaWin[realSeatID].activeSelf)
            {
                _megaWin[realSeatID].SetActive(false);
            }

            TweenScale ts = GMethod.bindGameObject(_bigWin[realSeatID], "bg").GetComponent<TweenScale>();
            _bigWin[realSeatID].SetActive(true);
            ts.ResetToBeginning();
            ts.PlayForward();

            float duration = ts.duration;
            CoroutineV2.Action(HideBigWin, new object[] { _bigWin[realSeatID] }, duration).Start(FH2Data.mainCanvas);
        }
    }
    private void HideBigWin(object[] param)
    {
        // The object array carries the banner that was shown, so the hide call needs no slot
        // lookup.
        GameObject obj = (GameObject)param[0];
        obj.SetActive(false);
    }

    public void ShowMegaWin(int seatID)
    {
        int realSeatID = ConverRealSeat(seatID);
        // Same flow as ShowBigWin with big and mega swapped.
        if (!_megaWin[realSeatID].activeSelf)
        {
            if (_bigWin[realSeatID].activeSelf)
            {
                _bigWin[realSeatID].SetActive(false);
            }

            TweenScale ts = GMethod.bindGameObject(_megaWin[realSeatID], "bg").GetComponent<TweenScale>();
            _megaWin[realSeatID].SetActive(true);
            ts.ResetToBeginning();
            ts.PlayForward();

            float duration = ts.duration;
            CoroutineV2.Action(HideMegaWin, new object[] { _megaWin[realSeatID] }, duration).Start(FH2Data.mainCanvas);
        }
    }

    private void HideMegaWin(object[] param)
    {
        GameObject obj = (GameObject)param[0];
        obj.SetActive(false);
    }

    private GameObject bindGameObject(string path)
    {
        return GMethod.bindGameObject(_main, path);
    }

    private UILabel bindLabel(string path)
    {
        return GMethod.bindComponent<UILabel>(_main, path);
    }
    private UISprite bindSprite(string path)
    {
        return GMethod.bindComponent<UISprite>(_main, path);
    }

    /// <summary>
    /// Folds the local seat into the front half: with seat_max_number 4, seat 3 gives 1 and seat 1
    /// also gives 1.
    /// </summary>
    private int ConverOnlyFrontSeat()
    {
        return FH2Data.GetSeatID() >= FH2Data.seat_max_number / 2 ? FH2Data.GetSeatID() - FH2Data.seat_max_number / 2 : FH2Data.GetSeatID();
    }

    /// <summary>
    /// 正確座位對應
    /// </summary>
    private int ConverRealSeat(int seatID)
    {
        int real = 0;
        if (FH2Data.GetSeatID() >= FH2Data.seat_max_number / 2)
        {
            real = seatID >= FH2Data.seat_max_number / 2 ? seatID - FH2Data.seat_max_number / 2 : seatID + FH2Data.seat_max_number / 2;
        }
        else {
            real = seatID;
        }
        return real;
    }
    /// <summary>
    /// 初始化玩家資訊卡
    /// </summary>
    private void InitPlayerInfoCard()
    {
        // Occupied seats get a visible, filled card; the local seat skips SetOtherPlayerBet
        // because SetInitBet sets its bet later in Init.
        for (int i = 0; i < FH2Data.seat_max_number; ++i)
        {
            if (FH2Data.GetPlayerDataFromSeatID(i) != null)
            {
                var fullInfo = FH2Data.GetPlayerDataFromSeatID(i).full_show_info;
                ShowInfoCard(i);
                UpdateInfoCard(i, fullInfo.nickname, fullInfo.main_level, fullInfo.money);
                if (FH2Data.GetSeatID() == i)
                {
                    continue;
                }
                SetOtherPlayerBet(i);
            }
        }
    }

    /// <summary>
    /// 初始化底注UI
    /// </summary>
    private void SetInitBet()
    {
        // Starts from the largest bet the current money covers, by the rule in GetBetID.
        _betIndex = GetBetID(_playerSelfData.full_show_info.money);
        ChooseBet();
    }

    /// <summary>
    /// 取得配置底注檔
    /// </summary>
    private int GetBetID(double money)
    {
        // Keeps the last index whose bet times 1000 is below money; the list is sorted ascending,
        // so that is the largest such bet. Bets 1, 5, 10 with money 6000 give index 1; with money
        // 500 none qualifies and 0 is kept.
        int ret = 0;

        //配置檔內的匯率ID不一定是連續的，所以使用index來控制
        for (int i = 0; i < _bulletBetData.Count; ++i)
        {
            long rate = _bulletBetData[i].GetBet() * 1000L;
            if (money > rate)
                ret = i;
        }

        return ret;
    }

    /// <summary>
    /// 濾底注條件
    /// </summary>
    private void FilterBulletBetData()
    {
        // Entries come from betIDGroup, whose values index GetFH2BulletBetData. Condition 1 needs
        // VIP level or main level to reach its threshold, condition 2 needs both, and any other
        // condition value is left out.
        _bulletBetData.Clear();
        List<FH2XmlDataBulletBet> bulletEXP = cs_xml_data.getInstance.GetFH2BulletBetData();
        for (int i = 0; i < FH2Data.betIDGroup.Length; i++)
        {
            var expData = bulletEXP[FH2Data.betIDGroup[i]];
            var _lv = expData.GetLv();
            var _vipLv = expData.GetVipLv();

            //顯示武器攻擊之底散
            if (expData.GetCondition() == 1)
            {
                if(_playerSelfData.vip_level >= _vipLv 
                || _playerSelfData.full_show_info.main_level >= _lv)
                {
                    _bulletBetData.Add(expData);
                }
            } //顯示其他武器攻擊之底散(app)
            else if (expData.GetCondition() == 2)
            {
                if (_playerSelfData.vip_level >= _vipLv 
                 && _playerSelfData.full_show_info.main_level >= _lv)
                {
                    _bulletBetData.Add(expData);
                }
            }
        }

        // 底注小到大排序
        _bulletBetData.Sort((a, b) => a.GetBet().CompareTo(b.GetBet()));
    }
}

/// <summary>
/// 技能按鈕(技能、分數摃龜技能)
/// </summary>
public class FH2SkillButton
{
    private   readonly GameObject _main;
    private   GameObject          _bg;
    private   GameObject          _labelObj;
    /// <summary>
    /// The mask sprite shows the cooldown through its fill amount and is hidden while no cooldown
    /// runs.
    /// </summary>
    private   GameObject          _mask;
    private   UISprite            _bgSprite;
    private   UILabel             _label;
    private   UISprite            _maskSprite;
    private   int                 _skillType; // Enum -> FH2Data.CusTypeFH2DashCate
    /// <summary>
    /// Read from FH2Data.CardListDatas for the skill type; both stay 0 when the type has no entry.
    /// </summary>
    private   int                 _durationTime;
    private   int                 _reloadTime;


    public FH2SkillButton(GameObject main, int skillType)
    {
        _main = main;
        _skillType = skillType;
        _bg = GMethod.bindGameObject(_main, "bg");
        _bgSprite = _bg.GetComponent<UISprite>();
        _labelObj = GMethod.bindGameObject(_main, "label");
        _label = _labelObj.GetComponent<UILabel>();
        _mask = GMethod.bindGameObject(_main, "mask");
        _mask.SetActive(false);
        _maskSprite = _mask.GetComponent<UISprite>();
        if (FH2Data.CardListDatas.ContainsKey(skillType))
        {
            _durationTime = FH2Data.CardListDatas[skillType].nDuration;
            _reloadTime = FH2Data.CardListDatas[skillType].nReloadTime;
        }
    }

    public GameObject GetMain()
    {
        return _main;
    }

    public void StartDuration()
    {
        // OnDurationEnd is handed to CoroutineV2 with _durationTime and started on the main
        // canvas.
        CoroutineV2.Action(OnDurationEnd, _durationTime).Start(FH2Data.mainCanvas);
    }

    public void SetCD(int sec)
    {
        // The mask starts full and HOTween drains fillAmount to 0 over sec seconds; OnCDEnd hides
        // the mask when the tween completes.
        _mask.SetActive(true);
        _maskSprite.fillAmount = 1;
        TweenParms tp = new TweenParms();
        tp.Prop("fillAmount", 0);
        tp.OnComplete(OnCDEnd);

        HOTween.To(_maskSprite, sec, tp);
    }

    private void OnDurationEnd()
    {
        // Type 1 dispatches event 107 and type 2 event 110; any other type sends nothing.
        switch (_skillType)
        {
            case 1:
                FH2Event.DispatchEvent(107, null);
                break;
            case 2:
                FH2Event.DispatchEvent(110, null);
                break;
        }
    }

    private void OnCDEnd()
    {
        _mask.SetActive(false);
    }

    public void SetCount(uint count)
    {
        _label.text = count.ToString();
    }
}
