/*
 * A VIP information panel: a top bar shows the player's current VIP icon and, below the maximum
 * level, the next level with a progress arrow and the amount still needed. Below it are pages of
 * per-level detail cards, and the back and next buttons cycle through them. V_Create reads the
 * maximum level and the player data, builds the top bar and every page, then hides the panel. VIP
 * notifications reread the player data, jump to the page holding the player's level and rebuild
 * what changed. A level-up while hidden also shows the panel and registers it with EscapeManager,
 * and closing unregisters and hides it.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;


public class cs_ngui_vip_info : cs_ngui_base
{
    /// <summary>
    /// Stays -1 until SetMaxVipLv runs, so it must be set before UpdateVipInfo clamps against it or
    /// CreatePageInfoContent counts pages.
    /// </summary>
    int _MaxVipLv = -1;

    GameObject _btn_close = null;
    GameObject _btn_back = null;
    GameObject _btn_next = null;
    GameObject _btn_by_coins = null;

    GameObject _content_page = null;

    //top bar data
    int _top_bar_vip_icon_start = 15;
    int _top_bar_vip_icon_betweenNext = 5;

    int _page_main_vip_icon_bg_start = 5;
    int _page_main_vip_icon_bg_betweenNext = 10;

    /// <summary>
    /// Tracks whether the last CheckVipLevel saw the player at the cap; _is_change_ui is raised
    /// when that flips, telling RefreshTopBar to rebuild from the other prefab.
    /// </summary>
    bool _is_vip_level_max = false;
    bool _is_change_ui = false;

    UIScrollBar _scroll_menu_bar = null;
    /// <summary>
    /// The page currently shown; _myVipPage is the page holding the player's level and is set only
    /// on VIP notifications.
    /// </summary>
    int _cur_pageID = 0;
    int _myVipPage = 0;

    int _palyer_vip_level = 0;
    double _palyer_total_pay = 0d;

    GameObject _top_bar = null;
    UISprite _now_vip = null;
    UISprite _next_vip = null;
    GameObject _now_vip_lable = null;
    GameObject _next_vip_lable = null;
    UISprite _top_arrow = null;
    UILabel _label_up_lv_info = null;

    //page_info
    GameObject _page_info = null;
    List<GameObject> _page_info_data = new List<GameObject>();
    /// <summary>
    /// Cards per page; the four masks in RefreshVipMaskOpen and the division by 4 in V_OnNguiBridge
    /// use the same count.
    /// </summary>
    int page_info_project_max_num = 4;

    /// <summary>
    /// Filled lazily on the first RefreshVipMaskOpen from the page_info children vip_black_mask_0
    /// to vip_black_mask_3.
    /// </summary>
    GameObject[] _vip_black_masks = null;

    public cs_ngui_vip_info()
        : base()
    {
        _prefabName = "VIP/panel_vip";
        _pixelPerfect = false;

        this.attachObesrvCb(CommonObs.Instance);
    }

    override protected void V_Create()
    {
        // Order matters: the max level must be known before UpdateVipInfo clamps to it, and the
        // player level must be read before RefreshTopBar picks its prefab.
        this.SetMaxVipLv();
        this.UpdateVipInfo();

        _btn_back = bindGameObject("button_back");
        _btn_close = bindGameObject("button_close");
        _btn_next = bindGameObject("button_next");
        _btn_by_coins = bindGameObject("button_by_coins");

        _content_page = bindGameObject("content_page");

        _page_info = bindGameObject("content_page/page_info");

        this.RefreshTopBar();

        this.CreatePageInfoContent();

        base.setOrder(DefNguiOrder.VIP);
        // All pages stay at the off-screen position until RefreshTable runs from a button press or
        // a VIP notification.
        base.visible = false;
    }

    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_back))
            {
                // Back wraps from page 0 to the last page; next wraps from the last page to 0.
                _cur_pageID--;
                if (_cur_pageID < 0)
                {
                    _cur_pageID = _page_info_data.Count - 1;
                }
                this.RefreshTable();
            }
            else if (e.fromGameObj.Equals(_btn_next))
            {
                _cur_pageID++;
                if (_cur_pageID >= _page_info_data.Count)
                {
                    _cur_pageID = 0;
                }
                this.RefreshTable();
            }
            else if (e.fromGameObj.Equals(_btn_close))
            {
                this.EscapeHandle();
            }
            else if (e.fromGameObj.Equals(_btn_by_coins))
            {
                cs_main.getInstance.getCsIAP.requestPayment();
            }

            // Every click counts as handled, even on unrecognised objects; other event types
            // return false.
            return true;
        }//if (e.evnetType == NguiEventType.onClick)

        return false;
    }

    override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case DefCommonNotify.VIP_LEVEL_UP:
                case DefCommonNotify.UPDATE_VIP:
                    this.UpdateVipInfo();

                    //強制回到我的VIP.
                    _myVipPage = Mathf.Max(0, Mathf.CeilToInt((float)_palyer_vip_level / 4) - 1);
                    _cur_pageID = _myVipPage;

                    this.RefreshTopBar();
                    this.RefreshTable();

                    // Only a level-up opens a hidden panel; UPDATE_VIP just refreshes its
                    // contents.
                    if (!this.visible)
                    {
                        if (notify_kind == DefCommonNotify.VIP_LEVEL_UP)
                        {
                            this.visible = true;
                            EscapeManager.Instance.Register(this);
                        }
                    }
                    break;
            }
        }//if(suject.getSubjectKind() == SubjectKind.COMMON)
    }

    override protected void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    override protected void V_Destroy()
    {
    }

    override public void EscapeHandle()
    {
        EscapeManager.Instance.Unregister(this);
        this.visible = false;
    }

    void UpdateVipInfo()
    {
        _palyer_vip_level = cs_player_self_data.getInstance.vip_level;

        // Keeps the level at or below _MaxVipLv, so icon and threshold lookups never go past the
        // cap.
        if (_palyer_vip_level > _MaxVipLv)
        {
            _palyer_vip_level = _MaxVipLv;
        }

        _palyer_total_pay = cs_player_self_data.getInstance.total_pay;

        this.CheckVipLevel();
    }

    void RefreshTopBar()
    {
        // The bar is destroyed and rebuilt only when CheckVipLevel reported a crossing to or from
        // the cap, because the two prefabs have different children.
        if (_top_bar != null && _is_change_ui)
        {
            GameObject.Destroy(_top_bar);
            _top_bar = null;
        }

        if (_top_bar == null)
        {
            GameObject prefab;
            if (_palyer_vip_level < _MaxVipLv)
            {
                prefab = ResourcesBundleLoader.Load("_prefab/ngui/vip/top_bar_not_to_max", typeof(GameObject)) as GameObject;
            }
            else
            {
                prefab = ResourcesBundleLoader.Load("_prefab/ngui/vip/top_bar_max", typeof(GameObject)) as GameObject;
            }

            _top_bar = GameObject.Instantiate(prefab) as GameObject;
            _top_bar.transform.parent = _panelGameObj.transform;
            _top_bar.transform.localPosition = prefab.transform.localPosition;
            _top_bar.transform.localScale = prefab.transform.localScale;

            _now_vip = _top_bar.transform.Find("now_lv").GetComponent<UISprite>();

            _now_vip_lable = _top_bar.transform.Find("now_lv_lable").gameObject;

            // These children exist only in the below-cap bar, and the fields are used only while
            // the player is below the cap.
            if (_palyer_vip_level < _MaxVipLv)
            {
                _next_vip = _top_bar.transform.Find("next_lv").GetComponent<UISprite>();

                _next_vip_lable = _top_bar.transform.Find("next_lv_lable").gameObject;

                _top_arrow = _top_bar.transform.Find("top_arrow").GetComponent<UISprite>();

                _label_up_lv_info = _top_bar.transform.Find("label_up_lv_info").GetComponent<UILabel>();
            }
        }

        _now_vip.spriteName = DefVIP.IconName(_palyer_vip_level);

        // The label sprite is offset by 10 up to level 10 and by 12 above it: level 3 uses
        // vip_word_13, and level 11 uses vip_word_23.
        int sprite_i = 0;
        if (_palyer_vip_level <= 10)
        {
            sprite_i = 10;
        }
        else
        {
            sprite_i = 12;
        }
        _now_vip_lable.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", _palyer_vip_level + sprite_i);

        if (_palyer_vip_level < _MaxVipLv)
        {
            _next_vip.spriteName = DefVIP.IconName(_palyer_vip_level + 1);

            sprite_i = 0;
            if (_palyer_vip_level + 1 <= 10)
            {
                sprite_i = 10;
            }
            else
            {
                sprite_i = 12;
            }
            _next_vip_lable.GetComponent<UISprite>().spriteName = string.Format("vip_word_{0}", _palyer_vip_level + 1 + sprite_i);

            int start_level_value = cs_xml_data.getInstance.getVipData(_palyer_vip_level).Threshold;
            int up_level_value = cs_xml_data.getInstance.getVipData(_palyer_vip_level + 1).Threshold;

            // Progress within the current band: with thresholds 1000 and 3000 and a total pay of
            // 2500, the fill is 1 - 500/2000 = 0.75.
            _top_arrow.fillAmount = 1.0f - (float)(up_level_value - _palyer_total_pay) / (float)(up_level_value - start_level_value);

            // The remaining amount is divided by 100 before it is formatted into localized string
            // 9021.
            _label_up_lv_info.text = string.Format(GMethod.getLocalizeString("9021"), (up_level_value - _palyer_total_pay) / 100.0d);
        }
    }

    void CreatePageInfoContent()
    {
        // Pages cover levels 1 to _MaxVipLv; a max of 10 gives ceil(2.5) = 3 pages.
        int max_page = Mathf.CeilToInt((float)_MaxVipLv / (float)page_info_project_max_num);

        int need_new = _MaxVipLv;
        int new_num = 0;

        int start_level = 1;
        GameObject vip_project_info_prefb = ResourcesBundleLoader.Load("_prefab/ngui/vip/vip_project_info", typeof(GameObject)) as GameObject;
        for (int i = 0; i < max_page; i++)
        {
            GameObject obj = new GameObject("page" + i.ToString());
            obj.transform.parent = _page_info.transform.Find("scroll_menu/content").transform;
            // Each page starts parked at x = 2500; RefreshTable moves only the current page to the
            // origin.
            obj.transform.localPosition = new Vector3(2500, 0, 0);
            obj.transform.localScale = Vector3.one;

            // For a max of 10, need_new goes 10 to 6 to 2, so the pages get 4, 4 and 2 cards.
            if (need_new >= page_info_project_max_num)
            {
                new_num = page_info_project_max_num;
                need_new = need_new - page_info_project_max_num;
            }
            else
            {
                new_num = need_new;
            }

            for (int j = 0; j < new_num; j++)
            {
                GameObject vip_project_info = GameObject.Instantiate(vip_project_info_prefb) as GameObject;

                vip_project_info.transform.parent = obj.transform;
                // Cards sit 220 units apart horizontally, starting at the prefab's position.
                vip_project_info.transform.localPosition = new Vector3(vip_project_info_prefb.transform.localPosition.x + (j * 220), vip_project_info_prefb.transform.localPosition.y, vip_project_info_prefb.transform.localPosition.z);
                vip_project_info.transform.localScale = vip_project_info_prefb.transform.localScale;

                vip_project_info.transform.Find("vip_image").GetComponent<UISprite>().spriteName = DefVIP.IconName(start_level);

                // Fills label0 to label16 from display types 1 to 17 of this level's VIP data.
                for (int l = 0; l < 17; l++)
                {
                    vip_project_info.transform.Find("label" + l.ToString()).GetComponent<UILabel>().text = cs_xml_data.getInstance.getVipData(start_level).getDisplayStringFromType((uint)(l + 1));
                }

                // start_level carries across pages, so page i holds levels 4i+1 to 4i+4.
                start_level++;
            }

            obj.transform.localPosition = new Vector3(2500, 0, 0);

            _page_info_data.Add(obj);
        }//for (int i = 0; i < max_page; i++)
    }

    void RefreshTable()
    {
        for (int i = 0; i < _page_info_data.Count; i++)
        {
            _page_info_data[i].transform.localPosition = new Vector3(2500, 0, 0);
        }

        // Needs at least one page and an in-range _cur_pageID, which the wrap logic and the
        // notification handler keep.
        _page_info_data[_cur_pageID].transform.localPosition = Vector3.zero;

        this.RefreshVipMaskOpen();
    }

    void RefreshVipMaskOpen()
    {
        if (_vip_black_masks == null)
        {
            _vip_black_masks = new GameObject[4];
            for (int i = 0; i < _vip_black_masks.Length; i++)
            {
                _vip_black_masks[i] = _page_info.transform.Find("vip_black_mask_" + i.ToString()).gameObject;
            }
        }

        // The slot of the level within its page: level 6 gives 2, and level 8 gives 0, which maps
        // to 4, so mask index 3 is the one hidden.
        int floor = _palyer_vip_level % 4;
        if (floor == 0)
        {
            floor = 4;
        }

        for (int i = 0; i < _vip_black_masks.Length; i++)
        {
            _vip_black_masks[i].SetActive(true);
        }

        // Every mask stays shown except, on the player's own page, the one over the player's card.
        if (_cur_pageID == _myVipPage)
        {
            _vip_black_masks[floor - 1].SetActive(false);
        }
    }

    void CheckVipLevel()
    {
        // Only crossings raise _is_change_ui; staying on the same side clears it, so the top bar
        // is rebuilt once per crossing.
        if (_palyer_vip_level == _MaxVipLv && !_is_vip_level_max)
        {
            _is_vip_level_max = true;
            _is_change_ui = true;
        }
        else if (_is_vip_level_max == true && _palyer_vip_level < _MaxVipLv)
        {
            _is_vip_level_max = false;
            _is_change_ui = true;
        }
        else
        {
            _is_change_ui = false;
        }
    }

    void SetMaxVipLv()
    {
        _MaxVipLv = cs_main.getInstance.getVipMaxLv;
    }
}
