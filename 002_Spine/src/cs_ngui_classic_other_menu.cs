/// <summary>
/// 154 = 右下角菜單列，我與別人真實綁定處理
/// 可觀察:行為與狀態(聲音符號增減)，改變
/// 
/// 新增自定義機台JpIcon判斷
/// </summary>

using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps a per-seat strip of other players' info (face, level, gold and result icons) on a
/// classic-table panel and updates it from observer notifications. Seats are first registered
/// through bindFromSeatID or bindFromSeatIDCustomMachineJp, which wrap the prefab's info_N widgets
/// in a menu_info stored in _info_buf under the seat id. Every later update looks the seat up there
/// and is dropped, with an error log, if that seat was never bound. V_OnNguiBridge sends level and
/// money changes by net id, and join, leave and game-state events by seat id. All of these handlers
/// except join and leave skip the local player. Several state events show one icon on the seat and
/// hide the others.
/// </summary>
public sealed class cs_ngui_classic_other_menu : cs_ngui_base {

    private GameObject _btn_auto = null;
    private UILabel _label_bet = null;

    /// <summary>
    /// Per-seat widget groups, keyed by seat id rather than by the UI slot index. Only the two bind
    /// methods fill this map, and isContainsKey guards each read in the notification handler.
    /// </summary>
    private Dictionary<int, menu_info> _info_buf = new Dictionary<int, menu_info>();

    /// <summary>
    /// Sets the prefab path and registers with three observable singletons. Their notifications
    /// reach V_OnNguiBridge, which handles the subject kinds PLAYER_INFO, IN_GAME_TABLE and
    /// GAME_STATE.
    /// </summary>
    public cs_ngui_classic_other_menu() : base(false, false) {
        _prefabName = "inGameClassic/panel_classic_other_menu";
        _pixelPerfect = false;
        //這是實體，更新資訊來源
        attachObesrvCb(InGameTableObs.Instance);
        attachObesrvCb(PlayInfoObs.Instance);
        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create() {
        setOrder(DefNguiOrder.BASE);
    }

    //觀察者通知行為
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
        // Player-info events carry a net id in args[0], which getSeatIdFromNetId maps to a seat. A
        // result of -1 means no seat and the event is ignored. Events for the local player's own
        // net id are ignored too.
        if (suject.getSubjectKind() == SubjectKind.PLAYER_INFO) {
            switch(notify_kind) {
            case (int)player_info_obj_kind.LEVEL:
                uint net_id_a = (uint)args[0];
                if(net_id_a != cs_player_self_data.getInstance.net_id) {
                    int seat_id_a = cs_main.getInstance.getCsClassic.getSeatIdFromNetId(net_id_a);
                    if(seat_id_a != -1 && isContainsKey(seat_id_a)) {
                        // args[1] is the new level and args[2] is the gain; a nonzero gain also
                        // spawns a floating "+ N XP" label in setLevel.
                        _info_buf[seat_id_a].setLevel((uint)args[1], (int)args[2]);
                    }
                }
                break;
            case (int)player_info_obj_kind.MONEY:
                uint net_id_b = (uint)args[0];
                if (net_id_b != cs_player_self_data.getInstance.net_id) {
                    int seat_id_b = cs_main.getInstance.getCsClassic.getSeatIdFromNetId(net_id_b);
                    if (seat_id_b != -1 && isContainsKey(seat_id_b)) {
                        // args[1] is the new total, which replaces the gold label outright; gains
                        // are animated separately by the MWINU case.
                        _info_buf[seat_id_b].setGold((double)args[1]);
                    }
                }
                break;
            }
        } else if (suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE) {
            switch (notify_kind) {
            // Table events carry the seat id directly. Join (args: net id, seat id) fills gold and
            // level from full_show_info and shows the face. It passes 0 as the level gain, so no
            // floating label appears. Unlike the other handlers, there is no self check here.
            case (int)obj_kind.PLAYER_JOIN:
                uint net_id_c = (uint)args[0];
                int seat_id_c = (int)args[1];
                cs_player_data csPlayerData_c = cs_main.getInstance.getCsClassic.getSlotsPlayerData(net_id_c);
                // A net id with no player data skips the seat, leaving whatever it showed before.
                if(csPlayerData_c != null && isContainsKey(seat_id_c)) {
                    _info_buf[seat_id_c].setGold(csPlayerData_c.full_show_info.money);
                    _info_buf[seat_id_c].setLevel(csPlayerData_c.full_show_info.main_level, 0);
                    _info_buf[seat_id_c].showFace(csPlayerData_c.full_show_info);
                }
                break;
            case (int)obj_kind.PLAYER_LEAVE:
                int seat_id_d = (int)args[0];
                // Leave goes through init, which sets both labels back to "0" and hides the face
                // and all eight icons, so the next player to join this seat starts blank.
                if(isContainsKey(seat_id_d)) {
                    /// 跳出游戏把所有氣泡狀態隱藏
                    _info_buf[seat_id_d].init();
                }
                break;
            }
        } else if (suject.getSubjectKind() == SubjectKind.GAME_STATE) {
            switch (notify_kind) {
            /*   模式視窗切換顯示   */
            case (int)state_kind.FREE_GAME_ST:
                break;
            case (int)state_kind.BASE_GAME_ST:
                break;
            /*  玩家輪到/處理中/離開  */
            case (int)state_kind.END_TURN:
                // End of turn hides every result icon for the seat except free spin. Free spin
                // stays until MWINU, one of the win events below, or a leave clears it.
                int seat_id_e = (int)args[0];
                if(seat_id_e != cs_player_self_data.getInstance.SeatID) {
                    if(isContainsKey(seat_id_e)) {
                        _info_buf[seat_id_e].showBonusGame(false);
                        _info_buf[seat_id_e].showBigWin(false);
                        _info_buf[seat_id_e].showJackpot(false);
                        _info_buf[seat_id_e].showMwgaWin(false);

                        _info_buf[seat_id_e].showGrandWin(false);
                        _info_buf[seat_id_e].showMinorWin(false);
                        _info_buf[seat_id_e].showMajorWin(false);
                    }
                }
                break;
            case (int)state_kind.MWINU:
                int seat_id_f = (int)args[0];
                if (seat_id_f != cs_player_self_data.getInstance.SeatID) {
                    // args[1] is the amount won. showAddGold only animates it and does not touch
                    // the gold label, which changes only on MONEY and join events.
                    double num_a = (double)args[1];
                    if(isContainsKey(seat_id_f)) {
                        _info_buf[seat_id_f].showAddGold(num_a);
                        _info_buf[seat_id_f].showFreeSpin(false);
                    }
                }
                break;
            case (int)state_kind.FREE_GAME:
                // Free game shows the free-spin icon and hides all the other icons.
                int seat_id_g = (int)args[0];
                if(seat_id_g != cs_player_self_data.getInstance.SeatID) {
                    if(isContainsKey(seat_id_g)) {
                        _info_buf[seat_id_g].showFreeSpin(true);

                        _info_buf[seat_id_g].showBonusGame(false);
                        _info_buf[seat_id_g].showBigWin(false);
                        _info_buf[seat_id_g].showJackpot(false);
                        _info_buf[seat_id_g].showMwgaWin(false);

                        _info_buf[seat_id_g].showGrandWin(false);
                        _info_buf[seat_id_g].showMinorWin(false);
                        _info_buf[seat_id_g].showMajorWin(false);
                    }
                }
                break;
            case (int)state_kind.BONUS_GAME:
                // Bonus game only turns the bonus icon on and leaves every other icon as it was.
                int seat_id_h = (int)args[0];
                if (seat_id_h != cs_player_self_data.getInstance.SeatID) {
                    if (isContainsKey(seat_id_h)) {
                        _info_buf[seat_id_h].showBonusGame(true);
                    }
                }
                break;
            case (int)state_kind.SHOW_BIG_WIN_DIALOG:
                // Big win, jackpot and mega win each show their own icon and hide the other seven,
                // free spin included.
                int seat_id_i = (int)args[0];
                if (seat_id_i != cs_player_self_data.getInstance.SeatID) {
                    if (isContainsKey(seat_id_i)) {
                        _info_buf[seat_id_i].showBigWin(true);

                        _info_buf[seat_id_i].showBonusGame(false);
                        _info_buf[seat_id_i].showFreeSpin(false);
                        _info_buf[seat_id_i].showJackpot(false);
                        _info_buf[seat_id_i].showMwgaWin(false);

                        _info_buf[seat_id_i].showGrandWin(false);
                        _info_buf[seat_id_i].showMinorWin(false);
                        _info_buf[seat_id_i].showMajorWin(false);
                    }
                }
                break;
            case (int)state_kind.SHOW_JACKPOT_DIALOG:
                int seat_id_j = (int)args[0];
                if (seat_id_j != cs_player_self_data.getInstance.SeatID) {
                    if(isContainsKey(seat_id_j)) {
                        _info_buf[seat_id_j].showJackpot(true);

                        _info_buf[seat_id_j].showBonusGame(false);
                        _info_buf[seat_id_j].showFreeSpin(false);
                        _info_buf[seat_id_j].showBigWin(false);
                        _info_buf[seat_id_j].showMwgaWin(false);

                        _info_buf[seat_id_j].showGrandWin(false);
                        _info_buf[seat_id_j].showMinorWin(false);
                        _info_buf[seat_id_j].showMajorWin(false);
                    }
                }
                break;
            case (int)state_kind.MEGA_WIN:
                int seat_id_k = (int)args[0];
                if (seat_id_k != cs_player_self_data.getInstance.SeatID) {
                    if (isContainsKey(seat_id_k)) {
                        _info_buf[seat_id_k].showMwgaWin(true);

                        _info_buf[seat_id_k].showBonusGame(false);
                        _info_buf[seat_id_k].showFreeSpin(false);
                        _info_buf[seat_id_k].showBigWin(false);
                        _info_buf[seat_id_k].showJackpot(false);

                        _info_buf[seat_id_k].showGrandWin(false);
                        _info_buf[seat_id_k].showMinorWin(false);
                        _info_buf[seat_id_k].showMajorWin(false);
                    }
                }
                break;
            // The three jackpot-level events map level 3 to the grand icon, level 2 to major and
            // level 1 to minor, and each hides every other icon on the seat.
            case (int)state_kind.SLOT_INIT_JP_LEVEL3_WIN:
                int seat_id_l = (int)args[0];
                if (seat_id_l != cs_player_self_data.getInstance.SeatID) {
                    if (isContainsKey(seat_id_l)) {
                        _info_buf[seat_id_l].showMwgaWin(false);

                        _info_buf[seat_id_l].showBonusGame(false);
                        _info_buf[seat_id_l].showFreeSpin(false);
                        _info_buf[seat_id_l].showBigWin(false);
                        _info_buf[seat_id_l].showJackpot(false);

                        _info_buf[seat_id_l].showGrandWin(true);
                        _info_buf[seat_id_l].showMinorWin(false);
                        _info_buf[seat_id_l].showMajorWin(false);
                    }
                }
                break;
            case (int)state_kind.SLOT_INIT_JP_LEVEL2_WIN:
                int seat_id_m = (int)args[0];
                if (seat_id_m != cs_player_self_data.getInstance.SeatID) {
                    if (isContainsKey(seat_id_m)) {
                        _info_buf[seat_id_m].showMwgaWin(false);

                        _info_buf[seat_id_m].showBonusGame(false);
                        _info_buf[seat_id_m].showFreeSpin(false);
                        _info_buf[seat_id_m].showBigWin(false);
                        _info_buf[seat_id_m].showJackpot(false);

                        _info_buf[seat_id_m].showGrandWin(false);
                        _info_buf[seat_id_m].showMinorWin(false);
                        _info_buf[seat_id_m].showMajorWin(true);
                    }
                }
                break;
            case (int)state_kind.SLOT_INIT_JP_LEVEL1_WIN:
                int seat_id_n = (int)args[0];
                if (seat_id_n != cs_player_self_data.getInstance.SeatID) {
                    if (isContainsKey(seat_id_n)) {
                        _info_buf[seat_id_n].showMwgaWin(false);

                        _info_buf[seat_id_n].showBonusGame(false);
                        _info_buf[seat_id_n].showFreeSpin(false);
                        _info_buf[seat_id_n].showBigWin(false);
                        _info_buf[seat_id_n].showJackpot(false);

                        _info_buf[seat_id_n].showGrandWin(false);
                        _info_buf[seat_id_n].showMinorWin(true);
                        _info_buf[seat_id_n].showMajorWin(false);
                    }
                }
                break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible) {
        // Visibility is applied by toggling the whole panel object.
        _panelGameObj.SetActive(isVisible);
    }

    protected override void V_Destroy() {
    }

    //用自身的編號做實體綁定，方便往後的判斷處理等
    public void bindFromSeatID(int seat_id, int ui_index) {
        // Every widget path uses info_{ui_index}, so seat 3 bound with ui_index 0 reads
        // info_0/button_face and so on. Dictionary.Add throws if the seat id is already bound, so
        // bind each seat only once. The menu_info constructor immediately resets all the widgets
        // to zeroed labels and hidden objects.
        _info_buf.Add(
            seat_id,
            new menu_info(
                bindGameObject(string.Format("info_{0}/button_face", ui_index)),
                bindLabel(string.Format("info_{0}/label_level_num", ui_index)),
                bindLabel(string.Format("info_{0}/label_gold_num", ui_index)),
                bindGameObject(string.Format("info_{0}/anim_root", ui_index)),
                bindGameObject(string.Format("info_{0}/bonus_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/freespin_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/bigwin_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/jackpot_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/megawin_obj", ui_index)),

                bindGameObject(string.Format("info_{0}/grand_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/minor_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/major_obj", ui_index))
            )
        );
    }

    /// <summary>
    /// Works like bindFromSeatID, except for the grand, minor and major icons. For each one, a copy
    /// of the like-named object under a fixed scene path is instantiated inside this seat's
    /// matching info_N slot. The slot itself is handed to menu_info, so toggling the slot shows or
    /// hides the copy.
    /// </summary>
    public void bindFromSeatIDCustomMachineJp(int seat_id, int ui_index)
    {
        string tempPath = @"UILayer_Root/UILayer_Camera/UILayer_Anchor/ui(Clone)/other_object/";
        string[] arrayJpString = new string[] { @"grand_obj", @"minor_obj", @"major_obj" };

        GameObject[] jpObject = new GameObject[arrayJpString.Length];
        GameObject[] sourceObject = new GameObject[arrayJpString.Length];

        for (int j = 0; j < jpObject.Length; j++)
        {
            // For example, ui_index 2 with "grand_obj" gives the path "info_2/grand_obj".
            jpObject[j] = bindGameObject(string.Format(@"info_{0}/" + arrayJpString[j], ui_index));
            // GameObject.Find only returns active objects, so the source objects must be active in
            // the scene when this runs.
            sourceObject[j] = GameObject.Find(tempPath + arrayJpString[j]);

            // The copy is reset to unit scale and zero local offset so it sits at the slot's
            // origin, and it is left active. The parent slot's state then controls whether it
            // shows, and init deactivates that slot.
            GameObject g = GameObject.Instantiate(sourceObject[j]);
            g.transform.parent = jpObject[j].transform;
            g.transform.localScale = Vector3.one;
            g.transform.localPosition = Vector3.zero;
            g.SetActive(true);
        }

        // Same widget set as bindFromSeatID, with the three slots that now hold the copies passed
        // in place of a fresh lookup.
        _info_buf.Add(
            seat_id,
            new menu_info(
                bindGameObject(string.Format("info_{0}/button_face", ui_index)),
                bindLabel(string.Format("info_{0}/label_level_num", ui_index)),
                bindLabel(string.Format("info_{0}/label_gold_num", ui_index)),
                bindGameObject(string.Format("info_{0}/anim_root", ui_index)),
                bindGameObject(string.Format("info_{0}/bonus_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/freespin_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/bigwin_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/jackpot_obj", ui_index)),
                bindGameObject(string.Format("info_{0}/megawin_obj", ui_index)),

                jpObject[0],
                jpObject[1],
                jpObject[2]
            )
        );
    }

    /// <summary>
    /// Lets callers skip an unbound seat with a logged error instead of throwing
    /// KeyNotFoundException on the indexer.
    /// </summary>
    private bool isContainsKey(int seat_id) {
        if(_info_buf.ContainsKey(seat_id)) {
            return true;
        }
        Debug.LogError("_info_buf overflow : " + seat_id);
        return false;
    }

    //及時改變模式，不然會遮到東西
    public void changeMode(bool isFull) {
        // Full mode moves the panel down by 1000 local units instead of deactivating it, so its
        // objects stay active; non-full mode puts it back at the origin.
        if (isFull) {
            _panelGameObj.transform.localPosition = new Vector3(0, -1000, 0);
        } else {
            _panelGameObj.transform.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Holds one seat's widgets. Every field is assigned once in the constructor, and the show
    /// methods only toggle objects or labels. The same instance is therefore reused as players
    /// leave and join the seat.
    /// </summary>
    private class menu_info {
        public GameObject _btn_face = null;
        private ObjectFaceControl _face = null;

        public UILabel _label_level = null;
        public UILabel _label_gold = null;

        public GameObject _anim_obj = null;

        private GameObject _bonus_obj = null;
        private GameObject _freespin_obj = null;
        private GameObject _bigwin_obj = null;
        private GameObject _jackpot_obj = null;
        private GameObject _megawin_obj = null;

        private GameObject _grand_obj = null;
        private GameObject _minor_obj = null;
        private GameObject _major_obj = null;

        public menu_info(GameObject btn_face, UILabel label_level, UILabel label_gold, GameObject anim_obj,
            GameObject bonus_obj, GameObject freespin_obj, GameObject bigwin_obj, GameObject jackpot_obj, GameObject megawin_obj
            , GameObject grand_obj, GameObject minor_obj, GameObject major_obj) {
            _btn_face = btn_face;
            // The face control is built over the face button with the GoToProfile type and created
            // once here; later calls only show, hide or set its data.
            _face = new ObjectFaceControl(_btn_face, ObjectFaceControl.GotoType.GoToProfile);
            _face.Create();
            _label_level = label_level;
            _label_gold = label_gold;

            _anim_obj = anim_obj;

            _bonus_obj = bonus_obj;
            _freespin_obj = freespin_obj;
            _bigwin_obj = bigwin_obj;
            _jackpot_obj = jackpot_obj;
            _megawin_obj = megawin_obj;

            _grand_obj = grand_obj;
            _minor_obj = minor_obj;
            _major_obj = major_obj;

            // Calling init last makes a newly bound seat start with "0" labels and everything
            // hidden.
            init();
        }

        public void init() {
            // Used both at bind time and on player leave.
            _label_level.text = "0"; _label_gold.text = "0";
            _btn_face.SetActive(false); _face.Hide(false, null);
            _bonus_obj.SetActive(false); _freespin_obj.SetActive(false); _bigwin_obj.SetActive(false); _jackpot_obj.SetActive(false); _megawin_obj.SetActive(false);
            _grand_obj.SetActive(false); _minor_obj.SetActive(false); _major_obj.SetActive(false);
        }

        public void setGold(double num) {
            _label_gold.text = GMethod.conversionCash(num, 0);
        }

        public void setLevel(uint num, int add_num) {
            // Concatenating with an empty string turns the uint into text, so 12 becomes "12".
            _label_level.text = string.Empty + num;
            // A nonzero gain spawns a floating label from the jump_label prefab under _anim_obj.
            // For example, add_num 50 gives "+ 50 XP".
            if(add_num != 0) {
                string path = "_prefab/jump_label";
                GameObject pre_a = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
                if (pre_a == null) {
                    Debug.LogError(string.Format("missing prefab: {0}", path));
                }
                GameObject obj_a = GameObject.Instantiate(pre_a);
                // Assigning transform.parent keeps world values. The prefab's own local scale,
                // position and rotation are copied afterwards so the label sits where the prefab
                // defines it inside _anim_obj.
                obj_a.transform.parent = _anim_obj.transform;
                obj_a.transform.localScale = pre_a.transform.localScale;
                obj_a.transform.localPosition = pre_a.transform.localPosition;
                obj_a.transform.localRotation = pre_a.transform.localRotation;

                // The prefab must have a child named "Label" with a UILabel component.
                UILabel label_a = obj_a.transform.Find("Label").GetComponent<UILabel>();
                label_a.text = "+ " + add_num + " XP";
            }
        }

        //因為資料名稱是Add，容易誤會
        public void showAddGold(double num) {
            // Same floating label as setLevel, but yellow and with no suffix. A num of 250.5 gives
            // "+ 250.5" in double's default string form, and zero spawns nothing.
            if(num != 0) {
                string path = "_prefab/jump_label";
                GameObject pre_a = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
                if (pre_a == null) {
                    Debug.LogError(string.Format("missing prefab: {0}", path));
                }
                GameObject obj_a = GameObject.Instantiate(pre_a);
                obj_a.transform.parent = _anim_obj.transform;
                obj_a.transform.localScale = pre_a.transform.localScale;
                obj_a.transform.localPosition = pre_a.transform.localPosition;
                obj_a.transform.localRotation = pre_a.transform.localRotation;

                UILabel label_a = obj_a.transform.Find("Label").GetComponent<UILabel>();
                label_a.color = Color.yellow;
                label_a.text = "+ " + num;
            }
        }

        public void showFace(cs_player_full_show_info fullInfo) {
            // The face control is shown and given the player's data before the button is
            // activated.
            _face.Show(null);
            _face.SetData(fullInfo);
            _btn_face.SetActive(true);
        }

        public void showFreeSpin(bool show) {
            // Each of these toggles sets only its own object; hiding the others is left to the
            // notification handler.
            _freespin_obj.SetActive(show);
        }

        public void showBonusGame(bool show) {
            _bonus_obj.SetActive(show);
        }

        public void showBigWin(bool show) {
            _bigwin_obj.SetActive(show);
        }

        public void showJackpot(bool show) {
            _jackpot_obj.SetActive(show);
        }

        public void showMwgaWin(bool show) {
            _megawin_obj.SetActive(show);
        }

        public void showGrandWin(bool show) {
            _grand_obj.SetActive(show);
        }

        public void showMinorWin(bool show) {
            _minor_obj.SetActive(show);
        }

        public void showMajorWin(bool show) {
            _major_obj.SetActive(show);
        }
    }
}
