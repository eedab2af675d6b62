/*
 * Shows the player's VIP tier screen. The top bar shows the current tier and, below the maximum,
 * the next tier with a progress arrow. Below it are pages of tier cards, four per page. V_Create
 * reads the maximum tier, wires the buttons, builds all card pages once and calls UpdateAllInfo.
 * UpdateAllInfo re-reads the player data, picks the player's page and refreshes the bar and pages.
 * It runs again on each CASH_CHANGE notification and whenever the panel becomes visible.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using Holoville.HOTween;
using TMPro;

public class PanelVipControl:UIBasePanelControl
{
    private bool _is_vip_level_max = false;//是不是最高等级
    /// <summary>
    /// Set by CheckVipLevel when the player crosses into or out of the maximum tier. It tells
    /// RefreshTopBar to replace the bar with the other prefab.
    /// </summary>
    private bool _is_change_ui = false;

    private const int _top_bar_vip_icon_start = 15;
    private const int _top_bar_vip_icon_betweenNext = 5;

    private const int _page_main_vip_icon_bg_start = 5;
    private const int _page_main_vip_icon_bg_betweenNext = 10;

    /// <summary>
    /// Stays -1 until SetMaxVipLv runs in V_Create.
    /// </summary>
    private int _MaxVipLv = -1;
    private int _cur_pageID = 0;
    /// <summary>
    /// The page that holds the player's own tier. Its card is the only one that can be unmasked.
    /// </summary>
    private int _myVipPage = 0;
    /// <summary>
    /// The player's level, clamped to _MaxVipLv by UpdateVipInfo.
    /// </summary>
    private int _palyer_vip_level = 0;
    private double _palyer_total_pay = 0;

    /// <summary>
    /// The instantiated top bar, either the below-max or the max variant. It is kept between
    /// refreshes unless the variant has to change.
    /// </summary>
    private GameObject _top_bar;

    private UISprite _now_vip;
    private UISprite _next_vip;
    private GameObject _now_vip_lable;
    private GameObject _next_vip_lable;
    private UISprite _top_arrow;
    private UILabel _label_up_lv_info;
    /// <summary>
    /// The four card masks, one per card slot on a page. They are looked up on first use.
    /// </summary>
    private GameObject[] _vip_black_masks;

    /// <summary>
    /// One root per page. Hidden pages are parked at x 2500 instead of being deactivated.
    /// </summary>
    private List<GameObject> _page_info_data = new List<GameObject>();
    private int page_info_project_max_num = 4;

    private PanelVip _panelVip;

    public PanelVipControl(System.Object[] param) : base(false, false, null)
    {
        // Subscribes to the common subject so V_OnNguiBridge receives CASH_CHANGE.
        AttachObesrvCb(CommonObs.Instance);
    }

    /// <summary>
    /// 子类务必实现本方法.<br/>
    /// 自身提供给管理器的资源prefab路径.
    /// </summary>
    protected override string PrefabName
    {
        get
        {
            return "share/Vip/PanelVip";
        }
    }

    protected override void V_Create()
    {
        base.V_Create();

        _panelVip = (PanelVip)_uiObj;
        // Must run before CreatePageInfoContent and UpdateAllInfo, since both size their work by
        // _MaxVipLv.
        SetMaxVipLv();

        _panelVip.ButtonBack.AddEvent(OnClickBack);
        _panelVip.ButtonClose.AddEvent(OnClickClose);
        _panelVip.ButtonNext.AddEvent(OnClickNext);
        _panelVip.ButtonBuy.AddEvent(OnClickBuy);

        CreatePageInfoContent();
        UpdateAllInfo();
        _panelVip.SetOrder(DefNguiOrder.VIP);
    }

    //更新数据
    void UpdateAllInfo()
    {
        UpdateVipInfo();
        // Pages hold four tiers, so tiers 1-4 map to page 0 and 5-8 to page 1. Example: level 5
        // gives ceil(1.25)-1 = 1. Level 0 is held at page 0 so RefreshTable gets a valid index.
        _myVipPage = Mathf.Max(Mathf.CeilToInt((float)_palyer_vip_level / 4) - 1, 0);
        _cur_pageID = _myVipPage;

        RefreshTopBar();
        RefreshTable();
    }

    public static void ShowUI()
    {
        // Creates the panel through the current process's CreatePanel and shows it only if
        // creation returned a controller.
        var ctrl = cs_main.getInstance.getPM.objProcNow.CreatePanel<PanelVipControl>(null);
        if (ctrl != null)
        {
            ctrl.Show();
        }
    }

    //点击向左拨框
    void OnClickBack(GameObject button)
    {
        // Wraps to the last page when going back from page 0.
        _cur_pageID--;
        if (_cur_pageID < 0)
        {
            _cur_pageID = _page_info_data.Count - 1;
        }
        RefreshTable();
    }

    //点击向右拨框
    void OnClickNext(GameObject button)
    {
        _cur_pageID++;
        if (_cur_pageID >= _page_info_data.Count)
        {
            _cur_pageID = 0;
        }
        RefreshTable();
    }

    //点击关闭
    void OnClickClose(GameObject button)
    {
        // Logs the close before hiding through the escape path.
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.VipClose, 0);
        EscapeHandle();
    }

    void OnClickBuy(GameObject button)
    {
        cs_main.getInstance.getCsIAP.requestPayment();
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {

        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                // Payments change the total pay and possibly the tier, so everything is
                // recomputed.
                case (int)CommonNotifyKind.CASH_CHANGE:
                    //更新数据
                    UpdateAllInfo();
                    break;

            }
        }
    }
    
    protected override void V_PostVisible(bool isVisible, params object[] param)
    {
        if (isVisible)
        {
            UpdateAllInfo();
            // The panel is registered while visible and unregistered when hidden, so escape only
            // reaches EscapeHandle while the panel is shown.
            EscapeManager.Instance.Register(this);
        }
        else
        {
            EscapeManager.Instance.Unregister(this);
        }
    }

    public override void EscapeHandle()
    {
        Hide();
    }

    //玩家VIP信息
    void UpdateVipInfo()
    {
        //vip上限
        _palyer_vip_level = cs_player_self_data.getInstance.vip_level;
        if (_palyer_vip_level > _MaxVipLv)
        {
            _palyer_vip_level = _MaxVipLv;
        }
        _palyer_total_pay = cs_player_self_data.getInstance.total_pay;
        // Must follow the clamp, since the max-tier check compares the clamped level.
        CheckVipLevel();
    }

    //刷新瀏Bar
    void RefreshTopBar()
    {
        // The existing bar is destroyed only when the max-tier state flipped. Otherwise it is
        // reused and just relabelled below.
        if (_top_bar != null && _is_change_ui)
        {
            UnityEngine.Object.Destroy(_top_bar);
            _top_bar = null;
        }

        // On first use, or after that destroy, the prefab matching the player's state is loaded.
        // Only the below-max variant has next-tier parts.
        if (_top_bar == null)
        {
            GameObject load_prefab = null;
            if (_palyer_vip_level < _MaxVipLv)
            {
                load_prefab = ResourcesBundleLoader.Load("_prefab/ngui/vip/top_bar_not_to_max", typeof(GameObject)) as GameObject;
            }
            else
            {
                load_prefab = ResourcesBundleLoader.Load("_prefab/ngui/vip/top_bar_max", typeof(GameObject)) as GameObject;
            }

            _top_bar = UnityEngine.Object.Instantiate(load_prefab) as GameObject;
            _top_bar.transform.parent = _panelVip.transform;
            // The copied local position and scale keep the prefab's layout after reparenting under
            // the panel.
            _top_bar.transform.localPosition = load_prefab.transform.localPosition;
            _top_bar.transform.localScale = load_prefab.transform.localScale;

            _now_vip = _top_bar.transform.Find("now_lv").GetComponent<UISprite>();
            _now_vip_lable = _top_bar.transform.Find("now_lv_lable").gameObject;
            // The next-tier fields are filled only for the below-max variant, and they are read
            // only under the same condition.
            if (_palyer_vip_level < _MaxVipLv)
            {
                _next_vip = _top_bar.transform.Find("next_lv").GetComponent<UISprite>();
                _next_vip_lable = _top_bar.transform.Find("next_lv_lable").gameObject;
                _top_arrow = _top_bar.transform.Find("top_arrow").GetComponent<UISprite>();
                _label_up_lv_info = _top_bar.transform.Find("label_up_lv_info").GetComponent<UILabel>();
            }
        }

        _now_vip.spriteName = DefVIP.IconName(_palyer_vip_level);
        // Label sprite numbers are offset by 10 up to level 10 and by 12 above it. Example: level
        // 3 uses vip_word_13 and level 11 uses vip_word_23.
        int vip_word_id = _palyer_vip_level <= 10 ? 10 : 12;
        _now_vip_lable.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", _palyer_vip_level + vip_word_id);
        if (_palyer_vip_level < _MaxVipLv)
        {
            _next_vip.spriteName = DefVIP.IconName(_palyer_vip_level + 1);
            vip_word_id = (_palyer_vip_level + 1) <= 10 ? 10 : 12;
            _next_vip_lable.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", _palyer_vip_level + 1 + vip_word_id);

            var cur_vip_data = cs_xml_data.getInstance.getVipData(_palyer_vip_level);
            var next_vip_data = cs_xml_data.getInstance.getVipData(_palyer_vip_level + 1);
            // Progress between the two thresholds. Example: current 1000, next 5000, total pay
            // 2000 gives 1 - 3000/4000 = 0.25.
            _top_arrow.fillAmount = 1 - (float)(next_vip_data.Threshold - _palyer_total_pay) / (next_vip_data.Threshold - cur_vip_data.Threshold);

            if (_top_arrow.GetComponent<UISprite_MultiLang>() != null)
            {
                // A UISprite_MultiLang, when present, gets the same fill value.
                _top_arrow.GetComponent<UISprite_MultiLang>().fill_amount = _top_arrow.fillAmount;
            }

            // The remaining amount is divided by 100 before formatting. Example: 3000 remaining
            // prints as 30.
            _label_up_lv_info.text = string.Format(GMethod.getLocalizeString("9021"), (next_vip_data.Threshold - _palyer_total_pay) / 100d);
        }
    }

    void CreatePageInfoContent()
    {
        // Pages are rounded up. Example: a maximum of 10 gives 3 pages holding 4, 4 and 2 cards.
        int page_max = Mathf.CeilToInt((float)_MaxVipLv / page_info_project_max_num);
        int vip_lv_num = _MaxVipLv;
        int owner_create_num = 0;
        int vip_lv = 1;
        GameObject load_prefab = ResourcesBundleLoader.Load("_prefab/ngui/vip/vip_project_info", typeof(GameObject)) as GameObject;

        for (int i = 0; i < page_max; i++)
        {
            GameObject page_temp = new GameObject("page" + i.ToString());
            page_temp.transform.parent = _panelVip.ObjPageInfo.transform.Find("scroll_menu/content").transform;
            // Each new page starts parked off-screen, and RefreshTable later brings one page to
            // the origin.
            page_temp.transform.localPosition = new Vector3(2500, 0f, 0f);
            page_temp.transform.localScale = Vector3.one;

            // This takes the smaller of the remaining tiers and 4. vip_lv_num can go negative
            // after the last page, but it is not read again.
            owner_create_num = vip_lv_num >= page_info_project_max_num ? page_info_project_max_num : vip_lv_num;
            vip_lv_num -= page_info_project_max_num;

            for (int j = 0; j < owner_create_num; j++)
            {
                GameObject panel_vip_project_info = UnityEngine.Object.Instantiate(load_prefab) as GameObject;
                panel_vip_project_info.transform.parent = page_temp.transform;
                // Cards are spaced 220 units apart along x, starting from the prefab's own
                // position.
                panel_vip_project_info.transform.localPosition = new Vector3(load_prefab.transform.localPosition.x + j * 220, load_prefab.transform.localPosition.y, load_prefab.transform.localPosition.z);
                panel_vip_project_info.transform.localScale = load_prefab.transform.localScale;

                // vip_lv runs on across pages, so the cards show tiers 1 to _MaxVipLv in order.
                panel_vip_project_info.transform.Find("vip_image").GetComponent<UISprite>().spriteName = DefVIP.IconName(vip_lv);

                // Labels label0 to label16 receive the tier's display strings for types 1 to 17.
                for (int k = 0; k < 17; k++)
                {
                    panel_vip_project_info.transform.Find("label" + k.ToString()).GetComponent<UILabel>().text = cs_xml_data.getInstance.getVipData(vip_lv).getDisplayStringFromType((uint)(k + 1));
                }

                vip_lv++;

            }

            page_temp.transform.localPosition = new Vector3(2500, 0f, 0f);

            _page_info_data.Add(page_temp);
        }
    }

    //刷新表格
    void RefreshTable()
    {
        for (int i = 0; i < _page_info_data.Count; i++)
        {
            // Every page is parked first, so exactly one page sits at the origin afterwards.
            _page_info_data[i].transform.localPosition = new Vector3(2500, 0f, 0f);
        }
        // Throws if _cur_pageID is out of range.
        _page_info_data[_cur_pageID].transform.localPosition = Vector3.zero;

        // The masks depend on the current page, so they are refreshed after every page change.
        RefreshVipMaskOpen();
    }

    void RefreshVipMaskOpen()
    {
        if (_vip_black_masks == null)
        {
            _vip_black_masks = new GameObject[4];

            for (int i = 0; i < _vip_black_masks.Length; i++)
            {
                _vip_black_masks[i] = _panelVip.ObjPageInfo.transform.Find("vip_black_mask_" + i.ToString()).gameObject;
            }
        }


        // This finds the player's card slot within its page. Example: level 6 gives 2 and unmasks
        // index 1, while level 8 gives 0, mapped to 4, so index 3.
        int my_get_mask_vip_count = _palyer_vip_level % 4;
        if (my_get_mask_vip_count == 0)
        {
            my_get_mask_vip_count = 4;
        }

        for (int i = 0; i < _vip_black_masks.Length; i++)
        {
            // All cards are masked by default. Only the player's own tier card is revealed.
            _vip_black_masks[i].SetActive(true);
        }

        // Level 0 has no card, so every mask stays on. On other pages every mask stays on as well.
        if (_cur_pageID == _myVipPage && _palyer_vip_level > 0)
        {
            _vip_black_masks[my_get_mask_vip_count - 1].SetActive(false);
        }
    }

    void CheckVipLevel()
    {
        // Example: the first call with the player already at maximum sets both flags, so the max
        // bar replaces any below-max bar.
        if (_palyer_vip_level == _MaxVipLv && _is_vip_level_max == false)
        {
            _is_vip_level_max = true;
            _is_change_ui = true;

        }
        else if (_is_vip_level_max && _palyer_vip_level < _MaxVipLv)
        {
            _is_vip_level_max = false;
            _is_change_ui = true;
        }
        else
        {
            // With no state flip, the bar is kept and only relabelled.
            _is_change_ui = false;
        }
    }

    private void SetMaxVipLv()
    {
        _MaxVipLv = cs_main.getInstance.getVipMaxLv;
    }
}
