/*
 * Shows the table info of the other players at a five-card poker table: each seat's level, gold,
 * profile face and one of four win banners. The constructor subscribes to the table, player-info
 * and game-state observers, and V_OnNguiBridge routes each notification to a menu_info held in
 * _info_buf. An entry exists only after bindFromSeatID has been called for it, so a notification
 * whose key was never bound is dropped with an error log from isContainsKey. Player-info and table
 * events look entries up by the UI index mapped from the seat, while game-state events use the
 * seat id from their arguments as the key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// nggui : 五筆撲克桌面 資訊
/// </summary>
public class cs_ngui_5Poker_other_menu : cs_ngui_base
{
    /// <summary>按鈕 : 自動比牌</summary>
    private GameObject _btn_auto;
    /// <summary>文字 : 下注金額顯示</summary>
    private UILabel _label_bet;

    /// <summary>位置狀態 記錄 key : seat id</summary>
    private Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info>();

    /// <summary>keeper</summary>
    public cs_ngui_5Poker_other_menu()
        : base(false, false)
    {
        // Prefab for this panel; the per-seat children that bindFromSeatID looks up, such as
        // info_0/button_face, are expected to exist inside it.
        _prefabName = "inGame5Poker/panel_5Poker_other_menu";
        _pixelPerfect = false;

        // attach callback
        attachObesrvCb(InGameTableObs.Instance);
        // These subscriptions, with the table observer above, deliver the PLAYER_INFO,
        // IN_GAME_TABLE and GAME_STATE notifications handled in V_OnNguiBridge.
        attachObesrvCb(PlayInfoObs.Instance);
        attachObesrvCb(GameStateObs.Instance);
    }

    /// <summary>
    /// @breif 初始化 ngui 物件
    /// </summary>
    protected override void V_Create()
    {
        // Only the draw order is set here; no seat widgets are bound. bindFromSeatID must be
        // called for each seat before its notifications can update anything.
        setOrder(DefNguiOrder.BASE);
    }

    /// <summary>
    /// @biref bridge for suject say something.
    /// </summary>
    /// <param name="suject">傳誰</param>
    /// <param name="notify_kind">訊息種類</param>
    /// <param name="args">變數們</param>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // from : cs_player_info
        if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO)
        {
            // Player-info events can name any player, so the local player's net id is filtered out
            // first in both cases and only other players are updated.
            switch (notify_kind)
            {
                case PlayInfoObs.NotifyExpChange: // 角色 經驗值 與 等級
                    {
                        uint i_netid = (uint)args[0];
                        if (i_netid == cs_player_self_data.getInstance.net_id) { break; }

                        // The net id is mapped to a seat and then to the UI index that serves as
                        // the dictionary key. A seat id of -1 is treated as no seat and stops the
                        // update.
                        int seat_id = cs_main.getInstance.getCs5Poker.getSeatIdFromNetId(i_netid);
                        int ui_id = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID(seat_id);

                        // args[2] is the level gain; a non-zero gain also spawns a '+ N XP' jump
                        // label in menu_info.setLevel.
                        if (seat_id != -1 && isContainsKey(ui_id) == true)
                        {
                            // args { netid, level, add_level }
                            _info_buf[ui_id].setLevel((uint)args[1], (int)args[2]);
                        }

                        break;
                    }
                case PlayInfoObs.NotifyGoldChange: // 角色 持有金額 與 鑽石
                    {
                        uint i_netid = (uint)args[0];
                        if (i_netid == cs_player_self_data.getInstance.net_id) { break; }

                        int seat_id = cs_main.getInstance.getCs5Poker.getSeatIdFromNetId(i_netid);
                        int ui_id = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID(seat_id);


                        // Only the gold text changes here; the yellow rising amount comes from
                        // NotifyPayCountAddGold.
                        if (seat_id != -1 && isContainsKey(ui_id) == true)
                        {
                            // args { netid, gold }
                            _info_buf[ui_id].setGold((double)args[1]);
                        }
                        break;
                    }
            }
        }
        // from : cs_in_game_table
        else if (suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE)
        {
            switch (notify_kind)
            {
                // args { netid, seat_id }. The player data is fetched by net id, and if none is
                // found the seat's bar is left as it is.
                case (int)Mj_GameTable_Notify.Player_Enter: // 玩家進入桌面上一個空位置
                    {
                        uint i_netid = (uint)args[0];
                        int seat_id = (int)args[1];
                        var player_data = cs_main.getInstance.getCs5Poker.getPlayerData(i_netid);

                        if (player_data != null)
                        {
                            int ui_index = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID(seat_id);

                            if (isContainsKey(ui_index) == true)
                            {
                                // set namebar
                                _info_buf[ui_index].setGold(player_data.full_show_info.money);
                                // A gain of 0 is passed so that entering the table never spawns an
                                // XP jump label.
                                _info_buf[ui_index].setLevel(player_data.full_show_info.main_level, 0);
                                // Activates the face button and hands the full show info to the
                                // face control.
                                _info_buf[ui_index].showFace(player_data.full_show_info);
                            }
                        }

                        break;
                    }
                case (int)Mj_GameTable_Notify.Player_Leave: // 玩家離開桌面
                    {
                        // args { seat id }
                        int seat_id = (int)args[0];
                        int ui_index = cs_main.getInstance.getCs5Poker.getUIIdFromSeatID(seat_id);

                        if (isContainsKey(ui_index) == true)
                        {
                            // Puts the bar back into the blank state it had right after binding:
                            // labels '0', face hidden and all banners off.
                            _info_buf[ui_index].init();
                        }
                        break;
                    }
            }
        }
        // from : FiveGame
        else if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            // Game-state events carry the seat id and use it directly as the _info_buf key. Every
            // case skips seat 0 before the key check, so seat 0 never produces an error log.
            switch (notify_kind)
            {
                case FiveGameObs.NotifyPayCountEffectStop: // 輪贏跑分 結束
                    {
                        // args { seat_id }
                        int seat_id = (int)args[0];
                        if (seat_id == 0) { break; }

                        // The end of the pay-count effect and the end of the reward animation both
                        // clear all four banners, so no banner outlives the score animation.
                        if (isContainsKey(seat_id) == true)
                        {
                            // Bonus Game
                            _info_buf[seat_id].showBonusGame(false);
                            // Big Win
                            _info_buf[seat_id].showBigWin(false);
                            // jackpot
                            _info_buf[seat_id].showJackpot(false);
                            // MWGA
                            _info_buf[seat_id].showMwgaWin(false);
                        }
                        break;
                    }
                case FiveGameObs.NotifyPayCountAddGold: // 輪贏跑分 增加點數
                    {
                        // args { seat_id, gold }
                        int seat_id = (int)args[0];
                        if (seat_id == 0) { break; }

                        // args[1] must be a boxed double; an unboxing cast from any other numeric
                        // type throws InvalidCastException, and the same holds for the int seat id
                        // in args[0].
                        double gold = (double)args[1];

                        if (isContainsKey(seat_id) == true)
                        {
                            // showAddGold ignores zero, so a zero gain shows nothing.
                            _info_buf[seat_id].showAddGold(gold);
                        }
                        break;
                    }
                case FiveGameObs.NotifyRewardStop: // 跑分動畫結束
                    {
                        // args { seat_id }
                        int seat_id = (int)args[0];
                        if (seat_id == 0) { break; }

                        if (isContainsKey(seat_id) == true)
                        {
                            // Bonus Game
                            _info_buf[seat_id].showBonusGame(false);
                            // Big Win
                            _info_buf[seat_id].showBigWin(false);
                            // jackpot
                            _info_buf[seat_id].showJackpot(false);
                            // MWGA
                            _info_buf[seat_id].showMwgaWin(false);
                        }
                        break;
                    }
                case FiveGameObs.NotifyBonusGame: // 通知 : 免費遊戲
                    {
                        // args { seat_id }
                        int seat_id = (int)args[0];
                        if (seat_id == 0) { break; }

                        if (isContainsKey(seat_id) == true)
                        {
                            // The bonus game only switches its own banner on and leaves the other
                            // three as they are.
                            _info_buf[seat_id].showBonusGame(true);
                        }
                        break;
                    }
                case FiveGameObs.NotifyBigWin: // 通知 : bigwin
                    {
                        // args { seat_id }
                        int seat_id = (int)args[0];
                        if (seat_id == 0) { break; }

                        // Big win, jackpot and MWGA keep the banners mutually exclusive: each
                        // turns its own banner on and the other three off.
                        if (isContainsKey(seat_id) == true)
                        {
                            // Big Win
                            _info_buf[seat_id].showBigWin(true);
                            // Bonus Game
                            _info_buf[seat_id].showBonusGame(false);
                            // jackpot
                            _info_buf[seat_id].showJackpot(false);
                            // MWGA
                            _info_buf[seat_id].showMwgaWin(false);
                        }

                        break;
                    }
                case FiveGameObs.NotifyJackpot: // 通知 : Jackpot
                    {
                        // args { seat_id, jp_id }
                        int seat_id = (int)args[0];
                        if (seat_id == 0) { break; }

                        // Same pattern as big win, with the jackpot banner as the one left on.
                        if (isContainsKey(seat_id) == true)
                        {
                            // jackpot
                            _info_buf[seat_id].showJackpot(true);
                            // Big Win
                            _info_buf[seat_id].showBigWin(false);
                            // Bonus Game
                            _info_buf[seat_id].showBonusGame(false);
                            // MWGA
                            _info_buf[seat_id].showMwgaWin(false);
                        }
                        break;
                    }
                case FiveGameObs.NotifyMegaWinGrandAward: // 通知 : MWGA
                    {
                        // args { seat_id }
                        int seat_id = (int)args[0];
                        if (seat_id == 0) { break; }

                        if (isContainsKey(seat_id) == true)
                        {
                            // Same pattern, with the MWGA banner as the one left on.
                            _info_buf[seat_id].showMwgaWin(true);
                            // Big Win
                            _info_buf[seat_id].showBigWin(false);
                            // Bonus Game
                            _info_buf[seat_id].showBonusGame(false);
                            // jackpot
                            _info_buf[seat_id].showJackpot(false);
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// @breif 顯示狀態 改變時 處理
    /// </summary>
    /// <param name="isVisible">true : 顯示</param>
    protected override void V_postVisible(bool isVisible)
    {
        // Visibility is applied by activating or deactivating the whole panel root.
        _panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// @breif 銷毀 時 處理
    /// </summary>
    protected override void V_Destroy()
    { }

    //______________________________________________________________
    // funciton
    //______________________________________________________________
    /// <summary>
    /// @breif 綁定物件
    /// </summary>
    /// <param name="seat_id">座位 id</param>
    /// <param name="ui_index">位置 id</param>
    public void bindFromSeatID(int seat_id, int ui_index)
    {
        // The dictionary key is the seat id, while the child paths use ui_index. For example,
        // bindFromSeatID(2, 1) stores seat 2's entry built from the info_1/... children.
        // Dictionary.Add throws ArgumentException if the same seat id is bound twice.
        _info_buf.Add(seat_id, new menu_info(bindGameObject(string.Format("info_{0}/button_face", ui_index)),
                                             bindLabel(string.Format("info_{0}/label_level_num", ui_index)),
                                             bindLabel(string.Format("info_{0}/label_gold_num", ui_index)),
                                             bindGameObject(string.Format("info_{0}/anim_root", ui_index)),
                                             bindGameObject(string.Format("info_{0}/bonus_obj", ui_index)),
                                             bindGameObject(string.Format("info_{0}/bigwin_obj", ui_index)),
                                             bindGameObject(string.Format("info_{0}/jackpot_obj", ui_index)),
                                             bindGameObject(string.Format("info_{0}/megawin_obj", ui_index))));
    }
   

    /// <summary>
    /// @breif 判斷 key 是否存在
    /// </summary>
    /// <returns></returns>
    private bool isContainsKey(int seat_id)
    {
        // Each miss is logged as an error with the key before false is returned.
        if (_info_buf.ContainsKey(seat_id) == true) { return true; }

        Debug.LogError("_info_buf overflow : " + seat_id);

        return false;
    }

    /// <summary>
    /// @breif 設定 當前模式
    /// </summary>
    public void changeMode(bool isFull)
    {
        // Full mode places the panel at y = -1000. The other mode restores x and y to 0 and sets z
        // to -2.
        if (isFull == true)
        {
            _panelGameObj.transform.localPosition = new Vector3(0, -1000, 0);
        }
        else
        {
            _panelGameObj.transform.localPosition = new Vector3(0, 0, -2);
        }
    }

    /// <summary>
    /// class : 每個角色狀態資訊
    /// </summary>
    private class menu_info
    {
        /// <summary>
        /// The face button; init hides it, showFace shows it, and the ObjectFaceControl below is
        /// built on it.
        /// </summary>
        public GameObject _btn_face;
        /// <summary>頭像 控制</summary>
        private ObjectFaceControl _face;

        public UILabel _label_level;

        public UILabel _label_gold;

        /// <summary>
        /// Parent for the spawned jump labels, so XP and gold pop-ups appear under this seat's
        /// info.
        /// </summary>
        public GameObject _anim_obj;

        private GameObject _bonus_obj;
        private GameObject _bigwin_obj;
        private GameObject _jackpot_obj;
        private GameObject _megawin_obj;

        public menu_info(GameObject btn_face,
                         UILabel label_level,
                         UILabel label_gold,
                         GameObject anim_obj,
                         GameObject bonus_obj,
                         GameObject bigwin_obj,
                         GameObject jackpot_obj,
                         GameObject megawin_obj)
        {
            _btn_face = btn_face;
            // The face control is built on the button with GoToProfile as its target type and
            // created once here.
            _face = new ObjectFaceControl(_btn_face, ObjectFaceControl.GotoType.GoToProfile);
            _face.Create();
            _label_level = label_level;
            _label_gold = label_gold;
            _anim_obj = anim_obj;

            _bonus_obj = bonus_obj;
            _bigwin_obj = bigwin_obj;
            _jackpot_obj = jackpot_obj;
            _megawin_obj = megawin_obj;

            // Calling init last puts a freshly bound seat into the blank state.
            init();
        }

        /// <summary>
        /// @breif 重整
        /// </summary>
        public void init()
        {
            // Used both after construction and when a player leaves. It hides the face through the
            // control with no callback and switches all four banners off.
            _label_level.text = "0";
            _label_gold.text = "0";
            _btn_face.SetActive(false);
            _face.Hide(false, null);
            _bonus_obj.SetActive(false);
            _bigwin_obj.SetActive(false);
            _jackpot_obj.SetActive(false);
            _megawin_obj.SetActive(false);
        }

        /// <summary>
        /// @breif 設定 : 金幣
        /// </summary>
        /// <param name="num"></param>
        public void setGold(double num)
        {
            // The number is formatted by GMethod.conversionCash.
            _label_gold.text = GMethod.conversionCash(num);
        }

        public void setLevel(uint num,
                             int add_num)
        {
            // The level text is always replaced; the jump label is added only for a non-zero gain.
            // For example, setLevel(12, 3) shows '12' and spawns '+ 3 XP'.
            _label_level.text = "" + num;

            // 等級跳 經驗值 顯示
            if (add_num != 0)
            {
                string path = "_prefab/jump_label";
                // The jump-label prefab is loaded on every call and a new instance is made each
                // time. A missing prefab is only logged.
                GameObject _prefab = (GameObject)ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

                if (_prefab == null)
                {
                    Debug.LogError(string.Format("missing prefab: {0}", path));
                }

                GameObject _jump_label = (GameObject)GameObject.Instantiate(_prefab);
                // The label is parented under _anim_obj and then given the prefab's local scale,
                // position and rotation, which places it relative to this seat.
                _jump_label.transform.parent = _anim_obj.transform;
                _jump_label.transform.localScale = _prefab.transform.localScale;
                _jump_label.transform.localPosition = _prefab.transform.localPosition;
                _jump_label.transform.localRotation = _prefab.transform.localRotation;

                // The prefab must have a child named 'Label' that carries a UILabel.
                UILabel _label = _jump_label.transform.FindChild("Label").GetComponent<UILabel>();
                _label.text = "+ " + add_num + " XP";
            }
        }

        /// <summary>
        /// @breif 顯示動畫金幣跳出
        /// </summary>
        /// <param name="num"></param>
        public void showAddGold(double num)
        {
            // A zero amount spawns nothing. Any other amount reuses the jump-label prefab, tinted
            // yellow and showing the raw double, so 1500 gives '+ 1500'.
            if (num != 0)
            {
                string path = "_prefab/jump_label";

                GameObject _prefab = (GameObject)ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;

                if (_prefab == null)
                {
                    Debug.LogError(string.Format("missing prefab: {0}", path));
                }

                GameObject _jump_label = (GameObject)GameObject.Instantiate(_prefab);
                _jump_label.transform.parent = _anim_obj.transform;
                _jump_label.transform.localScale = _prefab.transform.localScale;
                _jump_label.transform.localPosition = _prefab.transform.localPosition;
                _jump_label.transform.localRotation = _prefab.transform.localRotation;

                UILabel _label = _jump_label.transform.FindChild("Label").GetComponent<UILabel>();
                _label.color = Color.yellow;
                _label.text = "+ " + num;
            }
        }

        public void showFace(cs_player_full_show_info fullInfo)
        {
            // Activating the button before Show and SetData undoes the hidden state left by init.
            _btn_face.SetActive(true);
            _face.Show(null);
            _face.SetData(fullInfo);
        }

        /// <summary>
        /// @breif 顯示 Bonus Game 游戏名稱
        /// </summary>
        /// <param name="show"></param>
        public void showBonusGame(bool show)
        {
            // Each show method only toggles its own banner. Keeping a single banner on at a time
            // is handled by the callers in V_OnNguiBridge.
            _bonus_obj.SetActive(show);
        }

        /// <summary>
        /// @breif 顯示  Big Win 游戏名稱
        /// </summary>
        /// <param name="show"></param>
        public void showBigWin(bool show)
        {
            _bigwin_obj.SetActive(show);
        }

        /// <summary>
        /// @breif 顯示  jackpot 游戏名稱
        /// </summary>
        /// <param name="show"></param>
        public void showJackpot(bool show)
        {
            _jackpot_obj.SetActive(show);
        }

        /// <summary>
        /// @breif 顯示  MWGA 游戏名稱
        /// </summary>
        /// <param name="show"></param>
        public void showMwgaWin(bool show)
        {
            _megawin_obj.SetActive(show);
        }
    }
}
