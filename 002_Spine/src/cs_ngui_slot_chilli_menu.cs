/*
 * Extends the base slot menu for this machine. V_Create binds the wheel, poke, free-spin and
 * jackpot objects and pushes the wheel and jackpot panels behind the news layer. V_OnNguiBridge
 * receives the scatter and bonus game objects through notifications 1126 and 1128, caches them and
 * hands them their UI roots. V_OnNguiWndEvent forwards wheel-spin and poke clicks to those cached
 * objects, so it relies on the notifications having arrived first. Notifications 1003 and 1113
 * share _freespintimes for the free-spin counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_ngui_slot_chilli_menu : cs_ngui_slot_menu
{
    private GameObject _line_obj;

    private cs_ScatterGameChilli _cs_scatter_chilli = null;
    private GameObject _wheel_root = null;
    private GameObject _wheel_spin_btn = null;

    private cs_BonusGameChilli _cs_bonus_chilli = null;
    private GameObject _poke_root = null;
    private Transform _poke_middle = null;
    private List<GameObject> _poke_btns = new List<GameObject>();

    private UILabel _free_spin_num_label;
    /// <summary>
    /// Only declared here; getSlotMgrs does not fill it.
    /// </summary>
    private cs_slot_manager_chilli[] _cs_slots_chilli_mgrs;

    public cs_ngui_slot_chilli_menu(int slot_id, bool changeSprite = false) :
        base(slot_id, changeSprite)
    {

    }


    protected override void V_Create()
    {
        base.V_Create();
        _wheel_root = bindGameObject("wheel_root");
        // Runs right after binding so the wheel's panel depths are shifted before anything else
        // uses them.
        SetDepthBehindNews(_wheel_root);

        _wheel_spin_btn = bindGameObject("wheel_root/wheel_spin_btn");

        _line_obj = bindGameObject("menu_info/line_obj");

        _poke_root = bindGameObject("poke_root");
        // Clicks on any direct child of this transform are treated as poke prize buttons.
        _poke_middle = _poke_root.transform.Find("middle");

        _free_spin_num_label = bindGameObject("free_spin_info/free_spin_times_bg/free_spin_times_num").GetComponent<UILabel>();

        GameObject machineJP = bindGameObject("menu_info/machineJP");
        SetDepthBehindNews(machineJP);
    }

    private void SetDepthBehindNews(GameObject obj)
    {
        //戽斗 wheel盤子也是 在news後面 #17920
        UIPanel panel = obj.AddComponent<UIPanel>();
        // Moves each panel one step past the negated news order, e.g. an enum value of 5 gives an
        // offset of -6.
        int offset = ((int)DefNguiOrder.NEWS + 1) * -1;

        // The panel just added is included, so obj itself is shifted too, and inactive children
        // are shifted as well.
        UIPanel[] panels = panel.GetComponentsInChildren<UIPanel>(true);

        foreach (UIPanel p in panels)
        {
            p.depth += offset;
        }
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        // Notifications of any other subject kind are dropped here and never reach the base
        // handler.
        if (suject.getSubjectKind() == SubjectKind.GAME_STATE)   //由遊戲狀態發出的notify
        {
            switch (notify_kind)
            {
                case 1126:
                    if (_cs_scatter_chilli == null)
                    {
                        // Only the first instance is kept; later 1126 notifications reuse it but
                        // still re-run InitWheelUI.
                        _cs_scatter_chilli = (cs_ScatterGameChilli)args[0];
                    }
                    _cs_scatter_chilli.InitWheelUI(_wheel_root, _line_obj);
                    break;
                case 1128:
                    if (_cs_bonus_chilli == null)
                    {
                        _cs_bonus_chilli = (cs_BonusGameChilli)args[0];
                    }
                    _cs_bonus_chilli.InitPokeUI(_poke_root, _line_obj);
                    break;
                case 1003:
                    int seatIDStart = (int)args[0];
                    if (seatIDStart == cs_player_self_data.getInstance.SeatID)
                    {
                        _free_spin_num_label.text = args[1].ToString();
                        // Stored so that notification 1113 can add its count on top of this total.
                        _freespintimes = (int)args[1];
                        _object_free_spin.SetActive(true);
                    }
                    break;
                case 1113:
                    int seatIDWin = (int)args[0];
                    if (seatIDWin == cs_player_self_data.getInstance.SeatID)
                    {
                        // Shows the stored count plus the new amount, e.g. 5 plus 3 displays 8;
                        // the sum is not written back to _freespintimes.
                        _free_spin_num_label.text = ((int)args[1] + _freespintimes).ToString();
                        _object_free_spin.SetActive(true);
                    }
                    break;
                case 1001:
                    int seatID = (int)args[0];
                    if (seatID == cs_player_self_data.getInstance.SeatID)
                    {
                        hideAllButton(false);

                        bool isAutoSpin = (bool)args[1];
                        if (isAutoSpin)
                        {
                            int autoSpinTimes = (int)args[2];
                            // A count of zero or less turns the auto-spin switch off, but the
                            // counter is still updated below.
                            if (autoSpinTimes <= 0)
                            {
                                _game_control.AutoSpinSwitch = false;
                            }

                            setAutoSpinCount(true, autoSpinTimes);
                        }
                    }
                    break;
                default:
                    base.V_OnNguiBridge(suject, notify_kind, args);
                    break;
            }
        }
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // A click on the wheel button while it is disabled falls through to the base handler.
            if (e.fromGameObj.Equals(_wheel_spin_btn) && _wheel_spin_btn.GetComponent<UIButtonColor>().isEnabled)
            {
                _cs_scatter_chilli.OnWheelSpinBtnClick();
                return true;
            }
            else if (e.fromGameObj.transform.parent == _poke_middle)
            {
                // Returning true marks the click as handled, so the base handler does not see it.
                _cs_bonus_chilli.PrizeBtnClick(e.fromGameObj);
                return true;
            }
        }
        return base.V_OnNguiWndEvent(e);
    }
    private cs_slot_manager_chilli[] getSlotMgrs()
    {
        cs_slot_manager[] mgrs = cs_slot_main.getInstance.getCsSlotManagers;
        cs_slot_manager_chilli[] mgrs_Chilli = new cs_slot_manager_chilli[mgrs.Length];

        for (int i = 0; i < mgrs.Length; i++)
        {
            mgrs_Chilli[i] = (cs_slot_manager_chilli)mgrs[i];
        }
        return mgrs_Chilli;
    }
}
