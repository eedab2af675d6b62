/*
 * Builds and runs an in-game paytable window. Each create method fills `_page_data` with page
 * objects, using the panel's `panel_page_N` children, shared icon prefabs and values from the slot
 * XML data, then calls `createEnd`, which moves page 0 into view. The last and next buttons step
 * through the pages, wrapping at both ends, and `refreshTable` parks every page except the current
 * one at a far position. Slots whose pages are remote images record their page targets through
 * `registDownloadImageInfo`, and `showSlotDownloadInfoImage` later requests those images once.
 * Rule-creation notifications build image-only tables through `CreateSimpleContent`, and common
 * notifications hide the window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 檢視遊戲的賠率資訊
/// </summary>
public sealed class cs_ngui_paytable : cs_ngui_base
{
    // PaytableCreateSubject code that opens the paytable from a table.
    public enum DefPaytabletSubjectStep
    {
        /// <summary>
        /// The value is copied from `PaytableCreateSubject`, so casting this member to int gives
        /// the same notify code that subject uses for the slot paytable.
        /// </summary>
        OpenPanel = PaytableCreateSubject.NotifyKind_PCSlot,
    }

    // download image path of slot.
    private const string PATH_INFO_IMAGE_SLOT = "paytable/slotid/{0}_{1}/info_0{2}_{3}.jpg";
    // download image path of scratch.
    private const string PATH_INFO_IMAGE_SCRATCH = "paytable/scratch/{0}_info_0{1}_{2}.jpg";
    // download image path of unionsbattle.
    private const string PATH_INFO_IMAGE_UNIONSBATTLE = "paytable/unionsbattle/info_0{0}_{1}.jpg";

    /// <summary>
    /// Slot賠率表路徑
    /// </summary>
    private const string PATH_PREFAB_LIST_PAYTABLE_ICON = "_prefab/ngui/list_paytable_icon";
    /// <summary>
    /// Only `creatSlotScatterContent2` loads this path; every other slot builder takes its icon
    /// rows from `PATH_PREFAB_LIST_PAYTABLE_ICON`.
    /// </summary>
    private const string PATH_PREFAB_SLOTS_PAYTABLE_ICON = "_prefab/ngui/inGame/paytable/slots_paytable_icon";
    /// <summary>
    /// The prefab holds the `page_1`, `page_3` and `page_5` row templates that
    /// `createNineSquareContent` clones into its odds grids.
    /// </summary>
    private const string PATH_PREFAB_NINESQUARE_PAYTABLE_ICON = "_prefab/ngui/inGame/paytable/ninesquare_paytable_icon";
	
	/// <summary>
	/// 4x5 Payline 賠率表路徑
	/// </summary>
    private const string PATH_PREFAB_PAYTABLE_LINE_4X5 = "_prefab/ngui/inGame/paytable/panel_paytable_4x5_line_{0}";
    /// <summary>
    /// `{0}` is the slot's max bet line count, so a 25-line slot loads `panel_paytable_line_25`.
    /// `addPayline` uses this path, while `creatItalianContent` and `creatWyverneyes` use the 4x5
    /// variant above.
    /// </summary>
    private const string PATH_PREFAB_PAYTABLE_LINE = "_prefab/ngui/inGame/paytable/panel_paytable_line_{0}";
    /// <summary>
    /// PayLine頁
    /// </summary>
    private const int PAGE_COUNT_NO_PAYLINE_PAGE = 4;
    /// <summary>
    /// These are the page counts for `createContentNormal`. A VIP slot, other than slot 76, gets
    /// one more page, and that last page receives the downloaded info image.
    /// </summary>
    private const int PAGE_COUNT_NO_VIP_PAYLINE_PAGE = 5;
	
	/// <summary>
	/// 無特色
	/// </summary>
    private const int PAGE_COUNT_NO_PAYLINE_PAGE_NOBONUS = 3;
    /// <summary>
    /// These counts are one lower than the two above. `createContentNormal` picks them only when
    /// `have_bonus` is false, which the shown code sets for slot 74 alone.
    /// </summary>
    private const int PAGE_COUNT_NO_VIP_PAYLINE_PAGE_NOBONUS = 4;

    /// 瑪莉吃金幣
    private const int PAGE_COUNT_NO_MARIO_PAGE = 6;
    /// <summary>
    /// `creatContent` uses 6 pages by default and 8 when its type argument is 2.
    /// </summary>
    private const int PAGE_COUNT_NO_MARIO2_PAGE = 8;

    /// 數字方塊(遊樂城)
    private const int PAGE_COUNT_NO_NINESQUARE_PAGE = 9;

    /// 刮刮樂
    private const int PAGE_COUNT_NO_SCRATCH_PAGE = 2;

    // Vip Slots Match4
    private const int PAGE_COUNT_NO_VIP_MATCH4_PAGE = 4;

    // Vip Slots Sherlock Quest
    private const int PAGE_COUNT_NO_SHERLOCK_PAGE = 6;

	// Vip Slots Monopoly Gold Quest
    private const int PAGE_COUNT_NO_MONOPOLY_PAGE = 7;

    /// <summary>
    /// This is the ordered list of pages for the table currently built. `_cur_pageID` indexes it,
    /// and `refreshTable` puts only that entry in view. Pages from `addPage` come first, then any
    /// payline panel or extra page appended after them, so page numbers follow the order of those
    /// calls.
    /// </summary>
    private List<GameObject> _page_data = new List<GameObject>();
    /// <summary>
    /// These are bound in `V_Create`. `V_OnNguiWndEvent` compares each clicked object with these
    /// three references, and `CreateSimpleContent` and `creatClassicContent` switch the last/next
    /// pair off or on.
    /// </summary>
    private GameObject _btn_close;
    private GameObject _btn_last;
    private GameObject _btn_next;
    /// <summary>
    /// This is the index of the visible page. `V_postVisible` resets it to 0 each time the window
    /// is shown, and the back/next buttons keep it inside `_page_data` by wrapping.
    /// </summary>
    private int _cur_pageID = 0;

    // animation for opening/closing paytable
    private TweenPosition[] _tps;

    /// <summary>
    /// Default initial with false
    /// </summary>
    public cs_ngui_paytable(string prefab_name, bool isAttachObesrvcb = true)
        : base(false, false)
    {
        // The name gets an `inGame/` prefix, so a `prefab_name` of `panel_paytable` ends up as
        // `inGame/panel_paytable`, which is the value the `GameObject` overload below sets
        // directly.
        this._prefabName = "inGame/" + prefab_name;
        this._pixelPerfect = false;
        // The flag is kept so `V_Create` knows whether to attach `CommonObs` too. When it is
        // false, neither this constructor nor `V_Create` attaches any observer.
        this._isAttachObesrvcb = isAttachObesrvcb;
        if (_isAttachObesrvcb)
        {
            attachObesrvCb(PaytableCreateObs.Instance);
        }
    }

    /// <summary>
    /// This overload attaches `PaytableCreateObs` without a condition. `_isAttachObesrvcb` keeps
    /// its field initializer of true, so `V_Create` also attaches `CommonObs` for windows made this
    /// way.
    /// </summary>
    public cs_ngui_paytable(GameObject panelPrefab)
        : base(false, true, panelPrefab)
    {
        this._prefabName = "inGame/panel_paytable";
        this._pixelPerfect = false;
        attachObesrvCb(PaytableCreateObs.Instance);
    }

    //繼承
    protected override void V_Create()
    {

        // The names must match the children of the panel prefab. If a bind fails, the matching
        // click branch in `V_OnNguiWndEvent` can never be taken.
        this._btn_close = this.bindGameObject("button_close");
        this._btn_last = this.bindGameObject("button_back");
        this._btn_next = this.bindGameObject("button_next");

        // This is the same `DefNguiOrder.PAYTABLE` value that `SetPlate` and the other builders
        // pass to `GMethod.SM2AdjustRenderQueue` for their cloned sprites, so the window and its
        // clones share one ordering level.
        setOrder(DefNguiOrder.PAYTABLE);

        if (_isAttachObesrvcb)
        {
            // `CommonObs` supplies the loading and buy-coins notifications that `V_OnNguiBridge`
            // answers by hiding the window.
            attachObesrvCb(CommonObs.Instance);
        }
        
    }

    /// <summary>
    /// Only click events are handled. Back and next move `_cur_pageID` by one with wraparound and
    /// redraw, and close goes through `EscapeHandle`. Any click returns true, even a click on an
    /// object that is not one of the three buttons, while every other event type returns false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        bool isover = false;

        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(this._btn_last))
            {
                // Going back from the first page wraps to the last one: with 5 pages, 0 becomes -1
                // and then 4. With no pages the index becomes -1, but `refreshTable` returns
                // before using it.
                _cur_pageID--;
                if (_cur_pageID < 0)
                {
                    _cur_pageID = _page_data.Count - 1;
                }
                refreshTable();
            }
            else if (e.fromGameObj.Equals(this._btn_next))
            {
                // Going forward from the last page wraps to the first one: with 5 pages, 4 becomes
                // 5 and then 0.
                _cur_pageID++;
                if (_cur_pageID >= _page_data.Count)
                {
                    _cur_pageID = 0;
                }
                refreshTable();
            }
            else if (e.fromGameObj.Equals(this._btn_close))
            {
                // Close hides the window. For tables built by `CreateSimpleContent`, which set
                // `_tempDestroy`, it also destroys them.
                EscapeHandle();
            }

            isover = true;
        }

        return isover;
    }

    //繼承
    protected override void V_OnNguiBridge(Subject subject, int notify_kind, System.Collections.ArrayList args)
    {

        // Two subjects are handled. COMMON hides the window when the loading animation or
        // buy-coins UI starts. RULE_CREATION builds an image-only table through
        // `CreateSimpleContent` for each listed game. Any other subject or notify code changes
        // nothing.
        if (subject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                //開啟 Loading/BuyCoins 時關閉此介面
                case (int)DefCommonNotify.ON_NGUI_LOADING_ANIME_START:
                case (int)DefCommonNotify.ON_NGUI_BUYCOINS_START:
                    // The window is only hidden here. The pages already in `_page_data` stay
                    // built, so showing the window again does not need a new create call.
                    this.visible = false;
                    break;
            }
        }

        // 1000~1999 遊戲創建通知
        else if (subject.getSubjectKind() == SubjectKind.RULE_CREATION)
        {
            switch (notify_kind)
            {
                // D版Monopoly
                case (int)DefGameRuleNotify.CREATE_MONOPOLY_PAYTABLE:
                    // Monopoly uses game id 18 and 7 pages, closes by destroying itself, and takes
                    // its image language suffix from `DefMultiLang.GetFileNameTU`.
                    CreateSimpleContent(18, string.Format("paytable/monopoly"), 7, true, DefMultiLang.GetFileNameTU());
                    break;

                // N版Bingo
                case (int)DefGameRuleNotify.CREATE_BINGO_PAYTABLE:
                    string langName = GMethod.getLanguageFileNameWithSpecialCase();
                    int count = (langName == "tw")?4:6;  //繁中賠付表顯示4個，其餘都顯示6個
                    CreateSimpleContent(20, string.Format("paytable/mjbingo"), count, true, DefMultiLang.GetFileNameTU());
                    break;

                // VIP Slot Scatter
                case (int)DefGameRuleNotify.CREATE_VIP_SCATTER_PAYTABLE:
                case (int)DefGameRuleNotify.CREATE_VIP_SCATTER_PAYTABLE2:
                case (int)DefGameRuleNotify.CREATE_VIP_SCATTER_PAYTABLE3:
                    // `args` must hold the slot id first and the game id second, both as boxed
                    // ints, since each is unboxed with an `(int)` cast.
                    int slot_id = (int)args[0];
                    int game_id = (int)args[1];
                    string theme = cs_xml_data.getInstance.getSlotData(slot_id).getThemeName;
                    // The folder becomes `paytable/slotid/{slot}_{theme}`. The page count and
                    // language suffix come from the per-slot tables `GetPaytablePageCount` and
                    // `GetPaytableLang`: slot 117, for example, gets 6 pages with the TCU suffix.
                    // The empty prefix leaves the file name as `info_{0}` plus that suffix.
                    CreateSimpleContent(game_id, string.Format("paytable/slotid/{0}_{1}", slot_id, theme), GetPaytablePageCount(slot_id), true, GetPaytableLang(slot_id), "");
    
                    // This runs after `CreateSimpleContent`, so any per-slot layout change applies
                    // to the panel that was just built.
                    InitBySlotID(slot_id);
                    break;

                // N版 FishHunter
                case (int)DefGameRuleNotify.CREATE_FISHHUNTER_PAYTABLE:
                    // FishHunter takes its page count from `args[0]`, while FishHunter2 below uses
                    // a fixed 16 pages. Both use the TCU language suffix.
                    int page_fish = (int)args[0];
                    CreateSimpleContent(21, string.Format("paytable/fishhunter"),page_fish, true, DefMultiLang.GetFileNameTCU());
                    break;

                // N版 FishHunter2
                case (int)DefGameRuleNotify.CREATE_FISHHUNTER2_PAYTABLE:
                    int page_fish2 = 16;
                    CreateSimpleContent(23, string.Format("paytable/fishhunter2"),page_fish2, true, DefMultiLang.GetFileNameTCU());
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Showing the window resets it to the first page and registers it with `EscapeManager`, and
    /// hiding it unregisters it, so `EscapeManager` holds the window only while it is shown. The
    /// panel's active state always follows the visibility flag.
    /// </summary>
    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            _cur_pageID = 0;
            refreshTable();
            EscapeManager.Instance.Register(this);
        }
        else
        {
            EscapeManager.Instance.Unregister(this);
        }
        this._panelGameObj.SetActive(isVisible);
    }

    /// <summary>
    /// After `destroy`, the `PaytableCreateObs` callback is attached again, the same attachment
    /// both constructors make.
    /// </summary>
    private void TempDestroy()
    {
        this.destroy();
        this.attachObesrvCb(PaytableCreateObs.Instance);
    }

#region 各遊戲賠付

    /// <summary>
    /// 一般Slots
    /// </summary>
    /// <param name="slot_id"></param>
    /// <param name="plate_obj"></param>
    public void createContentNormal(int slot_id, GameObject plate_obj, GameObject paytableAtlas = null)
    {
        // Slot 74 is the only slot this builder treats as having no bonus. It also counts one more
        // symbol below, through `use_dragon_slot`.
        bool have_bonus = true;
        if (slot_id == 74)
        {
            have_bonus = false;
        }
        
        //取得滾輪的SLOT資料
        cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
        if (slot_data == null)
        {
            return;
        }

        // `isVipSlot` returns a type code, and any value above 0 counts as VIP. VIP slots get 5
        // pages and others get 4, with slot 76 given the 4-page count even when it is VIP.
        int slot_type = cs_xml_data.getInstance.isVipSlot(slot_id);
        bool isVipSlot = (slot_type > 0) ? true : false;

        int max_page = (isVipSlot && slot_id != 76) ? PAGE_COUNT_NO_VIP_PAYLINE_PAGE : PAGE_COUNT_NO_PAYLINE_PAGE;

        if (!have_bonus)
        {
            // Without a bonus, a VIP slot gets 4 pages and any other slot gets 3.
            max_page = (isVipSlot) ? PAGE_COUNT_NO_VIP_PAYLINE_PAGE_NOBONUS : PAGE_COUNT_NO_PAYLINE_PAGE_NOBONUS;
        }

        // `addPage` must run before `addPayline`, because `addPayline` copies the `UIPanel` depth
        // from `_page_data[0]`. The payline panel is then appended after the fixed pages, so with
        // 4 fixed pages it becomes page index 4.
        addPage(max_page);

        //遊戲專屬的賠付表
        addPayline(slot_data.getMaxBetLine);

        //共用的賠付表
        GameObject temp = loadPrefab(PATH_PREFAB_LIST_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }

        // Symbol indices 0, 1 and 2 map to the wild, scatter and bonus holders in that order.
        // Every index from 3 on is a regular symbol shown on page 0.
        string[] item_array = new string[] { "panel_page_1/sprite_wild", "panel_page_2/sprite_scatter", "panel_page_1/sprite_bonus" };

        if (!have_bonus)
        {
            //因為無特徵，所有頁碼都往前一頁
            item_array = new string[] { "panel_page_1/sprite_wild", "panel_page_1/sprite_scatter" };
        }

        // This is the same test as `have_bonus` being false, so both flags follow slot 74.
        bool use_dragon_slot = (slot_id == 74);

        int total = slot_data.getSymbolTypeNum;
        if (use_dragon_slot)
        {
            // Slot 74 counts one extra symbol. For example, 10 symbol types give v from 0 to 10: v
            // 0 and 1 fill the two holders in the shortened `item_array`, v 2 fills nothing, and v
            // 3 to 10 become `icon_0` to `icon_7`.
            total = total + 1;
        }

        for (int v = 0; v < total; v++)
        {
            //Wild Scatter Bonus
            GameObject tt_obj = null;

            // The first three entries in the frame list are special symbols, so regular icon
            // columns are numbered from `v - 3`.
            int normal = 3;

            if (v < normal)
            {
                if(v < item_array.Length)
                {
                    tt_obj = bindGameObject(string.Format("{0}", item_array[v]));
                }
            }
            else
            {
                int colunm = v - normal;
                GameObject next_parent = bindGameObject(string.Format("panel_page_0/icon_{0}", colunm));

                // `setIconBet` clones one row under `icon_{colunm}`, fills its combo and payout
                // text from slot data column `colunm`, and returns the row's `sprite_icon` holder
                // for the plate.
                tt_obj = setIconBet(temp, next_parent, slot_data, colunm);
            }

            if (tt_obj != null)
            {
                // Frame `v` is passed unchanged, so each plate shows the symbol at its position in
                // the full frame list: `icon_0` shows frame 3.
                SetPlate(tt_obj, plate_obj, v);
            }
        }


        //自由盤面
        GameObject free_txt = null;
        string label_free = "panel_page_2/Label_free_spins";
        if(!have_bonus)
        {
            label_free = "panel_page_1/Label_free_spins";
        }
        // The free spin label sits on page 2 normally and on page 1 when there is no bonus,
        // matching the one-page shift of the holder paths above.
        free_txt = bindGameObject(label_free);
        // `setFreespinNum` fills string 510 with three counts chosen by the line count. A 25-line
        // slot gets 40, 20 and 10, and a 20-line slot gets 27, 18 and 9.
        free_txt.GetComponent<UILabel>().text = setFreespinNum(slot_data.getMaxBetLine, GMethod.getLocalizeString("510"));

        //VIP Slot
        if (isVipSlot && GameConfig.VIPSLOTS_OPEN && slot_id != 76)
        {
            // The last fixed page gets image 1 for this slot. With 5 VIP pages that is
            // `_page_data[4]`, which sits just before the payline panel.
            GameObject vip_target = _page_data[max_page - 1];
            registDownloadImageInfo(vip_target, PATH_INFO_IMAGE_SLOT, slot_id, 1);
        }

        if (have_bonus)
        {
            GameObject bonus_txt = null;
            // Game id 10 gets bonus text 506 and any other game gets 500. Both branches write to
            // the same page 1 label.
            if (cs_player_self_data.getInstance.table_Info.game_id == 10) // D
            {
                bonus_txt = bindGameObject("panel_page_1/Label_bonus");
                bonus_txt.GetComponent<UILabel>().text = GMethod.getLocalizeString("506");
            }
            else // N
            {
                bonus_txt = bindGameObject("panel_page_1/Label_bonus");
                bonus_txt.GetComponent<UILabel>().text = GMethod.getLocalizeString("500");
            }
        }

        // The table is built hidden, with page 0 already moved into view. It appears only when
        // `visible` is set to true later.
        createEnd(false);
    }

    /// <summary>
    /// 美杜莎
    /// </summary>
    /// <param name="slot_id"></param>
    /// <param name="plate_obj"></param>
    public void creatContentMedusa(int slot_id, GameObject plate_obj, GameObject paytableAtlas = null)
    {
        // The plate is resized to 170 by 130 before anything is cloned from it, so every plate
        // copy below inherits that size. The size stays on `plate_obj` after this call returns.
        plate_obj.GetComponent<PackedSprite>().width = 170;
        plate_obj.GetComponent<PackedSprite>().height = 130;

        //取得滾輪的SLOT資料
        cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
        if (slot_data == null)
        {
            return;
        }

        // This builder uses five fixed pages and no payline panel. Pages 3 to 5 get downloaded
        // images at the end.
        int max_page = 5;

        addPage(max_page);

        GameObject tmp_obj = null;

        //共用的賠付表
        GameObject temp = loadPrefab(PATH_PREFAB_LIST_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }

        // `nullCount` is the number of special symbols left out of the regular icon loop: 4, or 3
        // when `getBonusRule` is 0. With 12 types and a bonus rule, icons 0 to 7 are placed with
        // plate frames 3 to 10.
        int nullCount = 4;
        if (slot_data.getBonusRule == 0)
        {
            nullCount--;
        }

        //不包含wild等圖標
        for (int i = 0; i < slot_data.getSymbolTypeNum - nullCount; i++)
        {
            GameObject next_parent = bindGameObject(string.Format("panel_page_0/icon_{0}", i));
            tmp_obj = setIconBet(temp, next_parent, slot_data, i);
            SetPlate(tmp_obj, plate_obj, i + 3);
        }

        //Wide Jackpot 設定
        tmp_obj = bindGameObject("panel_page_1/sprite_wild");
        SetPlate(tmp_obj, plate_obj, 0);
        // Slot 79 shows wild and jackpot title sprites from the atlas and puts frame 2 on the
        // jackpot holder. Other slots set localized keys 43802 and 43801 on the labels and use
        // frame 1 for the jackpot plate.
        if (slot_id == 79)
        {
            tmp_obj = bindGameObject("panel_page_1/Sprite(wild)");
            SetSprite(tmp_obj, paytableAtlas, "wild", UIBasicSprite.Type.Simple, false);
            tmp_obj = bindGameObject("panel_page_1/Sprite(jp)");
            SetSprite(tmp_obj, paytableAtlas, "jackpot", UIBasicSprite.Type.Simple, false);
            tmp_obj = bindGameObject("panel_page_1/sprite_jp");
            SetPlate(tmp_obj, plate_obj, 2);
        }
        else
        {
            tmp_obj = bindGameObject("panel_page_1/Label(wild)");
            tmp_obj.GetComponent<UILocalize>().key = "43802";
            tmp_obj = bindGameObject("panel_page_1/sprite_jp");
            SetPlate(tmp_obj, plate_obj, 1);
            tmp_obj = bindGameObject("panel_page_1/Label(jp)");
            tmp_obj.GetComponent<UILocalize>().key = "43801";
        }

        //下載圖片
        for (int i = 3; i <= 5; i++)
        {
            // Image numbers 3, 4 and 5 go to `_page_data[2]`, `[3]` and `[4]`, so each image
            // number equals its page's one-based position.
            registDownloadImageInfo(_page_data[i - 1], PATH_INFO_IMAGE_SLOT, slot_id, i);
        }
        createEnd(false);
    }


   
    /// <summary>
    /// Italiano
    /// </summary>
    /// <param name="slot_id"></param>
    /// <param name="plate_obj"></param>
    public void creatItalianContent(int slot_id, GameObject plate_obj, GameObject paytableAtlas)
    {
        // This builder uses four fixed pages, then appends a 4x5 line panel chosen by the max bet
        // line count as the fifth page.
        cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
        if (slot_data == null)
        {
            return;
        }

        int max_page = PAGE_COUNT_NO_PAYLINE_PAGE;
        addPage(max_page);

        //加入四頁用的Panel_Line
        string full_path = string.Format(PATH_PREFAB_PAYTABLE_LINE_4X5, slot_data.getMaxBetLine);

        GameObject Paytableline_prefab_url = loadPrefab(full_path);
        if (Paytableline_prefab_url == null)
        {
            return;
        }

        GameObject Paytableline_prefab = InstantiateObj(Paytableline_prefab_url, _panelGameObj.transform, Paytableline_prefab_url.transform.localScale,
            Paytableline_prefab_url.transform.localPosition);

        // The cloned panel takes page 0's `UIPanel` depth so it draws at the same level as the
        // other pages. This depends on `addPage` having already filled `_page_data[0]`.
        Paytableline_prefab.GetComponent<UIPanel>().depth = this._page_data[0].GetComponent<UIPanel>().depth;

        this._page_data.Add(Paytableline_prefab);

        //特例 - 琳娜貝拉沿用LineX的X-正確的賠率數值在Page翻到第一百,Payline otehr link(沿用Paytableline-X.png)
        if (slot_id == 93)
        {
            // For slot 93, the `payline_title` sprite bound from the panel is moved into the
            // cloned line panel at y 251, and the panel's own `label(title)` child is switched
            // off.
            GameObject paylinePic = bindGameObject("payline_title");
            SetSprite(paylinePic, paytableAtlas, "payline", UIBasicSprite.Type.Simple, true);
            paylinePic.transform.parent = Paytableline_prefab.transform;
            paylinePic.transform.localPosition = new Vector3(0, 251);

            //Well we already got a PayLine, but we should disable "payline"-LableManager
            GameObject tmp_OriginalTitle = Paytableline_prefab.transform.Find("label(title)").gameObject;
            //Then disable the original Payline Title.
            tmp_OriginalTitle.SetActive(false);
        }


        //共用的賠付表
        GameObject temp = loadPrefab(PATH_PREFAB_LIST_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }

        string[] item_array = new string[] { "panel_page_1/sprite_wild", "panel_page_1/sprite_scatter" };
        
        string[] label_array = new string[] { "panel_page_1/Sprite(wild)", "panel_page_1/Sprite(scatter)" };
        string[] spriteName = new string[] { "wild", "scatter" };

        // The count is one more than the symbol type count. With 12 types, v runs from 0 to 12: v
        // 0 and 1 are wild and scatter, v 2 is skipped, and v 3 to 12 fill `icon_0` to `icon_9`
        // with frames 3 to 12.
        int total = slot_data.getSymbolTypeNum + 1;

        string atlasName = "slot";
        for (int v = 0; v < total; v++)
        {
            //Wild Scatter Bonus
            GameObject tt_obj = null;

            int normal = 3;

            if (v < normal)
            {
                if (v < item_array.Length)
                {
                    tt_obj = bindGameObject(string.Format("{0}", item_array[v]));
                    GameObject labelS = bindGameObject(string.Format("{0}", label_array[v]));
                    SetSprite(labelS, paytableAtlas, spriteName[v], UIBasicSprite.Type.Simple, false);
                    // For slot 93, `atlasName` switches to `paytable` before the plate is made, so
                    // both the wild and scatter plates use that frame set. Each regular icon sets
                    // it back to `slot`.
                    if (slot_id == 93)
                    {
                        atlasName = "paytable";
                    }
                }
            }
            else
            {
                int colunm = v - normal;
                GameObject next_parent = bindGameObject(string.Format("panel_page_0/icon_{0}", colunm));

                tt_obj = setIconBet(temp, next_parent, slot_data, colunm);
                atlasName = "slot";
            }

            if (tt_obj != null)
            {
                // Plates here are placed at offset (-97, -73) inside their holder and set up
                // directly rather than through `SetPlate`, so only their `PackedSprite` frame and
                // render queue are set.
                GameObject targetItem = InstantiateObj(plate_obj, tt_obj.transform, Vector3.one , new Vector3(-97, -73, 0));
                PackedSprite temp_p = targetItem.GetComponent<PackedSprite>();
                temp_p.SetFrame(atlasName, v);
                GMethod.SM2AdjustRenderQueue(targetItem, DefNguiOrder.PAYTABLE, 1);
            }
        }

        // Page index 3, the last fixed page, receives image 1. The 4x5 line panel at index 4 gets
        // no image.
        GameObject vip_target = _page_data[max_page - 1];
        registDownloadImageInfo(vip_target, PATH_INFO_IMAGE_SLOT, slot_id, 1);

        GameObject gameruleTitle = bindGameObject("panel_page_2/Sprite(title)");
        string langName = GMethod.getLanguageFileNameWithSpecialCase();
        // The title sprite name carries the language code, so a `tw` language gives `gamerule_tw`.
        string langSpriteName = "gamerule_" + langName;
        SetSprite(gameruleTitle, paytableAtlas, langSpriteName, UIBasicSprite.Type.Simple, false);

        //九宮格部分照片資源需求，因別種語系缺少，先顯示中文照片，之後新增別種語言照片，在取消此判斷
        if (slot_id == 71)
        {
            GameObject Continue2 = bindGameObject("panel_page_2/Sprite");
            SetSprite(Continue2, paytableAtlas, "italiano_paytable_photo01", UIBasicSprite.Type.Simple, false);
        }
        else
        {


            // Any slot other than 71 fills three photo sprites on page 2, left, middle and right,
            // from the atlas.
            GameObject Continue2 = bindGameObject("panel_page_2/SpriteL");
            SetSprite(Continue2, paytableAtlas, "paytable_photoL", UIBasicSprite.Type.Simple, false);
            Continue2 = bindGameObject("panel_page_2/SpriteM");
            SetSprite(Continue2, paytableAtlas, "paytable_photoM", UIBasicSprite.Type.Simple, false);
            Continue2 = bindGameObject("panel_page_2/SpriteR");
            SetSprite(Continue2, paytableAtlas, "paytable_photoR", UIBasicSprite.Type.Simple, false);
        }
        createEnd(false);
    }
    /// <summary>
    /// Wyvern’s Eyes
    /// 賠付表順序調整
    /// </summary>
    /// <param name="slot_id"></param>
    /// <param name="plate_obj"></param>
    public void creatWyverneyes(int slot_id, GameObject plate_obj, GameObject paytableAtlas)
    {
        cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
        if (slot_data == null)
        {
            return;
        }

        //頁面設定為4頁
        int max_page = PAGE_COUNT_NO_VIP_PAYLINE_PAGE - 1;
        // This builder uses four fixed pages (the VIP count minus one), then the 4x5 line panel
        // appended as the fifth.
        addPage(max_page);

        //加入四頁用的Panel_Line
        string full_path = string.Format(PATH_PREFAB_PAYTABLE_LINE_4X5, slot_data.getMaxBetLine);

        GameObject Paytableline_prefab_url = loadPrefab(full_path);
        if (Paytableline_prefab_url == null) return;

        GameObject Paytableline_prefab = InstantiateObj(Paytableline_prefab_url, _panelGameObj.transform, Paytableline_prefab_url.transform.localScale,
            Paytableline_prefab_url.transform.localPosition);

        Paytableline_prefab.GetComponent<UIPanel>().depth = this._page_data[0].GetComponent<UIPanel>().depth;

        this._page_data.Add(Paytableline_prefab);

        //共用的賠付表
        GameObject temp = loadPrefab(PATH_PREFAB_LIST_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }

        // The special symbols are split across pages: wild on page 1, and scatter and bonus on
        // page 2, each with its own title sprite.
        string[] item_array = new string[] { "panel_page_1/sprite_wild", "panel_page_2/sprite_scatter", "panel_page_2/sprite_bonus" };
        string[] label_array = new string[] { "panel_page_1/Sprite(wild)", "panel_page_2/Sprite(scatter)", "panel_page_2/Sprite(bonus)" };
        string[] spriteName = new string[] { "wild", "scatter", "bonus" };

        int total = slot_data.getSymbolTypeNum;

        for (int v = 0; v < total; v++)
        {
            //Wild Scatter Bonus
            GameObject tt_obj = null;

            int normal = 3;

            if (v < normal)
            {
                if (v < item_array.Length)
                {
                    tt_obj = bindGameObject(string.Format("{0}", item_array[v]));
                    GameObject labelS = bindGameObject(string.Format("{0}", label_array[v]));
                    SetSprite(labelS, paytableAtlas, spriteName[v], UIBasicSprite.Type.Simple, false);
                }
            }
            else if (v == 13)
            {
                // Symbol 13 is drawn as the jackpot on page 1 instead of as a regular icon, so
                // this loop never creates `icon_10`. Any symbol after 13 continues at `icon_11`.
                tt_obj = bindGameObject(string.Format("{0}", "panel_page_1/sprite_jp"));
                GameObject lbl_line = bindGameObject(string.Format("{0}", "panel_page_1/Sprite(jp)"));
                SetSprite(lbl_line, paytableAtlas, "jp", UIBasicSprite.Type.Simple, false);
            }
            else
            {
                int colunm = v - normal;
                GameObject next_parent = bindGameObject(string.Format("panel_page_0/icon_{0}", colunm));
                tt_obj = setIconBet(temp, next_parent, slot_data, colunm);
            }

            if (tt_obj != null)
            {
                SetPlate(tt_obj, plate_obj, v);
            }
        }

        GameObject vip_target = _page_data[max_page - 1];

        string langName = GMethod.getLanguageFileNameWithSpecialCase();

        GameObject LineRule = bindGameObject("panel_page_1/Sprite(line)");
        string lineSpriteName = "line";
        SetSprite(LineRule, paytableAtlas, lineSpriteName, UIBasicSprite.Type.Simple, false);

        LineRule = bindGameObject("panel_page_2/Sprite(line)");
        lineSpriteName = "line";
        SetSprite(LineRule, paytableAtlas, lineSpriteName, UIBasicSprite.Type.Simple, false);

        GameObject gameruleTitle = bindGameObject("panel_page_3/Sprite(title)");

        // This title uses `game_rule_` with an underscore, e.g. `game_rule_tw`, while
        // `creatItalianContent` uses `gamerule_`.
        string langSpriteName = "game_rule_" + langName;
        SetSprite(gameruleTitle, paytableAtlas, langSpriteName, UIBasicSprite.Type.Simple, false);

        createEnd(false);

    }

    /// <summary>
    /// 幽靈夜 The Spooky Nightmare
    /// </summary>
    /// <param name="slot_id"></param>
    /// <param name="plate_obj"></param>
    public void createSpookyNight(int slot_id, GameObject plate_obj, GameObject paytableAtlas = null)
    {
        //取得滾輪的SLOT資料
        cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
        if (slot_data == null)
        {
            return;
        }

        // This builder uses six pages. Only `_page_data[0]` is built locally with icons; pages 2
        // to 6 take downloaded images 1 to 5.
        int max_page = 6;

        addPage(max_page);

        GameObject tmp_obj = null;

        //共用的賠付表
        GameObject temp = loadPrefab(PATH_PREFAB_LIST_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }

        int nullCount = 4;
        if (slot_data.getBonusRule == 0)
        {
            nullCount--;
        }

        //不包含wild等圖標
        for (int i = 0; i < slot_data.getSymbolTypeNum - nullCount; i++)
        {
            GameObject next_parent = bindGameObject(string.Format("panel_page_0/icon_{0}", i));
            tmp_obj = setIconBet(temp, next_parent, slot_data, i);
            SetPlate(tmp_obj, plate_obj, i + 3);

        }

        //下載圖片
        for (int i = 2; i <= 6; i++)
        {
            // Index `i - 1` runs from 1 to 5 and the image number `i - 1` follows it, so
            // `_page_data[3]` gets image 3.
            registDownloadImageInfo(_page_data[i - 1], PATH_INFO_IMAGE_SLOT, slot_id, (i - 1));
        }
        createEnd(false);
    }
    /// <summary>
    /// 三國英雄(OSST-12)
    /// </summary>
    /// <param name="slot_id"></param>
    /// <param name="plate_obj"></param>
    public void createSanguoHeroes(int slot_id, GameObject plate_obj, GameObject paytableAtlas = null)
    {
        //取得滾輪的SLOT資料
        cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
        if (slot_data == null)
        {
            return;
        }

        int max_page = 7;

        addPage(max_page);

        GameObject tmp_obj = null;

        //共用的賠付表
        GameObject temp = loadPrefab(PATH_PREFAB_LIST_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }

        // Slot 111 keeps `nullCount` at 4 whatever its bonus rule. Every other slot drops to 3
        // when `getBonusRule` is 0.
        int nullCount = 4;
		//三國英雄 W no wild bonus圖片
        if(slot_id == 111)
		{ }
        else if (slot_data.getBonusRule == 0)
        {
            nullCount--;
        }

        //不包含wild等圖標
        for (int i = 0; i < slot_data.getSymbolTypeNum - nullCount; i++)
        {
            GameObject next_parent = bindGameObject(string.Format("panel_page_0/icon_{0}", i));
            tmp_obj = setIconBet(temp, next_parent, slot_data, i);
            SetPlate(tmp_obj, plate_obj, i + 3);
        }

        //下載圖片
        for (int i = 2; i <= 7; i++)
        {
            // `_page_data[1]` to `[6]` receive images 1 to 6, and `_page_data[0]` keeps the icon
            // list.
            registDownloadImageInfo(_page_data[i - 1], PATH_INFO_IMAGE_SLOT, slot_id, (i - 1));
        }
        createEnd(false);
    }


    /// <summary>
    /// This builds five fixed pages plus the payline panel at index 5. Page 0 holds regular icons,
    /// page 1 wild and scatter, page 2 the free spin explanation with three scatter plates, page 3
    /// the rule title, and page 4 downloaded image 1.
    /// </summary>
    public void creatSlotScatterContent(int slot_id, GameObject plate_obj, GameObject paytableAtlas)
    {

        cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
        
        if (slot_data == null)
        {
            return;
        }

        //加入五頁
        int max_page = 5;
        addPage(max_page);

        //加入遊戲專屬Paytable_Line Panels
        addPayline(slot_data.getMaxBetLine);


        //加入擺放圖標的背板位置
        GameObject tmp_obj = null;

		//共用的賠付圖標
        GameObject temp = loadPrefab(PATH_PREFAB_LIST_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }

		//圖片種類數
        int null_count = 3;

        // Only 3 special symbols are left out here, or 2 without a bonus rule. For example, 10
        // types with a bonus rule give icons 0 to 6 on frames 3 to 9.
        if (slot_data.getBonusRule == 0)
        {
            null_count--;
        }


        //將共用圖標容器進階放入panel_page_0
        for (int ii = 0; ii < slot_data.getSymbolTypeNum - null_count; ii++)
        {
            GameObject next_parent = bindGameObject(string.Format("panel_page_0/icon_{0}", ii));
            tmp_obj = setIconBet(temp, next_parent, slot_data, ii);
            SetPlate(tmp_obj, plate_obj, ii + 3);
        }

        //wild圖示放置
        tmp_obj = bindGameObject("panel_page_1/Sprite(wild)");
        SetSprite(tmp_obj, paytableAtlas, "wild", UIBasicSprite.Type.Simple, false);
        tmp_obj = bindGameObject("panel_page_1/sprite_wild");
        SetPlate(tmp_obj, plate_obj, 0);


        //Scatter圖示放置
        tmp_obj = bindGameObject("panel_page_1/Sprite(Scatter)");
        SetSprite(tmp_obj, paytableAtlas, "scatter", UIBasicSprite.Type.Simple, false);
        tmp_obj = bindGameObject("panel_page_1/sprite_scatter");
        SetPlate(tmp_obj, plate_obj, 1);

        //Free Spins Label
        tmp_obj = bindGameObject("panel_page_2/Sprite(freespin)");
        SetSprite(tmp_obj, paytableAtlas, "freespin", UIBasicSprite.Type.Simple, true);
        // All three scatter plates on page 2 use frame 1, the same frame as the scatter plate on
        // page 1.
        for (int i = 1; i <= 3; i++)
        {
            tmp_obj = bindGameObject(string.Format("panel_page_2/sprite_scatter_{0}", i));
            SetPlate(tmp_obj, plate_obj, 1);
        }

        //Scatter Label
        tmp_obj = bindGameObject("panel_page_2/sprite_arrow");
        SetSprite(tmp_obj, paytableAtlas, "arrow", UIBasicSprite.Type.Simple, false);

        tmp_obj = bindGameObject("panel_page_2/sprite_scatter_game");
        SetSprite(tmp_obj, paytableAtlas, "game", UIBasicSprite.Type.Simple, true);

        //Title Label
        tmp_obj = bindGameObject("panel_page_3/Sprite(title)");
        SetSprite(tmp_obj, paytableAtlas, "gamerule", UIBasicSprite.Type.Simple, true);

        //加入四頁下載圖片
        registDownloadImageInfo(_page_data[4], PATH_INFO_IMAGE_SLOT, slot_id, 1);

        createEnd(false);
    }


    /// <summary>
    /// The page layout follows `creatSlotScatterContent`, but one more symbol is left out of the
    /// icon list, and images 1 and 2 go to pages 2 and 4.
    /// </summary>
    public void creatSlotScatterContent2(int slot_id, GameObject plate_obj, GameObject paytableAtlas)
    {
        cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
        if (slot_data == null)
        {
            return;
        }
        GameObject temp = loadPrefab(PATH_PREFAB_SLOTS_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }


        int max_page = 5;
        addPage(max_page);

        addPayline(slot_data.getMaxBetLine);

        GameObject tmp_obj = null;

        temp = loadPrefab(PATH_PREFAB_LIST_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }

        int null_count = 3;

        if (slot_data.getBonusRule == 0)
        {
            null_count--;
        }

        // One extra symbol is left out, making 4 with a bonus rule and 3 without. With 12 types
        // and a bonus rule, icons 0 to 7 are placed.
        null_count = null_count + 1;

        for (int i = 0; i < slot_data.getSymbolTypeNum - null_count; i++)
        {
            GameObject next_parent = bindGameObject(string.Format("panel_page_0/icon_{0}", i));
            tmp_obj = setIconBet(temp, next_parent, slot_data, i);
            SetPlate(tmp_obj, plate_obj, i + 3);
        }

        //wild圖示放置
        tmp_obj = bindGameObject("panel_page_1/Sprite(wild)");
        SetSprite(tmp_obj, paytableAtlas, "wild", UIBasicSprite.Type.Simple, false);
        tmp_obj = bindGameObject("panel_page_1/sprite_wild");
        SetPlate(tmp_obj, plate_obj, 0);

        //Scatter圖示放置
        tmp_obj = bindGameObject("panel_page_1/Sprite(Scatter)");
        SetSprite(tmp_obj, paytableAtlas, "scatter", UIBasicSprite.Type.Simple, false);
        tmp_obj = bindGameObject("panel_page_1/sprite_scatter");
        SetPlate(tmp_obj, plate_obj, 1);

        //加入四頁下載圖片
        registDownloadImageInfo(_page_data[2], PATH_INFO_IMAGE_SLOT, slot_id, 1);

        tmp_obj = bindGameObject("panel_page_3/Sprite(title)");
        SetSprite(tmp_obj, paytableAtlas, "gamerule", UIBasicSprite.Type.Simple, true);

        // Image 2 goes to page index 4, while image 1 went to page index 2 above.
        registDownloadImageInfo(_page_data[4], PATH_INFO_IMAGE_SLOT, slot_id, 2);

        createEnd(false);
    }
    /// <summary>
    /// This builds seven fixed pages plus the payline panel. Most pages are images, and only the
    /// wild/scatter page and the rule title page are built locally.
    /// </summary>
    public void creatSlotScatterContent3(int slot_id, GameObject plate_obj, GameObject paytableAtlas)
    {
        cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
        if (slot_data == null)
        {
            return;
        }

        

        int max_page = 7;
        addPage(max_page);

        addPayline(slot_data.getMaxBetLine);

        //加入七頁下載圖片
        for (int i = 1; i <= 7; i++)
        {
            // Image numbers 3 and 6 map to `panel_page_2` and `panel_page_5`, which get the
            // wild/scatter plates and the rule title below. So `_page_data` indices 0, 1, 3, 4 and
            // 6 receive images 1, 2, 4, 5 and 7.
            if (i == 3 || i == 6)
            {
                continue;
            }

            registDownloadImageInfo(_page_data[i - 1], PATH_INFO_IMAGE_SLOT, slot_id, i);
        }

        GameObject tmp_obj = null;
        tmp_obj = bindGameObject("panel_page_2/Sprite(wild)");
        SetSprite(tmp_obj, paytableAtlas, "wild", UIBasicSprite.Type.Simple, false);
        tmp_obj = bindGameObject("panel_page_2/sprite_wild");
        SetPlate(tmp_obj, plate_obj, 0);

        tmp_obj = bindGameObject("panel_page_2/Sprite(Scatter)");
        SetSprite(tmp_obj, paytableAtlas, "scatter", UIBasicSprite.Type.Simple, false);
        tmp_obj = bindGameObject("panel_page_2/sprite_scatter");
        SetPlate(tmp_obj, plate_obj, 1);

        tmp_obj = bindGameObject("panel_page_5/Sprite(title)");
        SetSprite(tmp_obj, paytableAtlas, "gamerule", UIBasicSprite.Type.Simple, true);

        //直接切掉顯示補償規則
        if (slot_id == 98)
        {
            // Slot 98 replaces the text key on page 5's label with 45410. A label without a
            // `UILocalize` is left unchanged.
            tmp_obj = bindGameObject("panel_page_5/Label");
            UILocalize lolc = tmp_obj.transform.GetComponent<UILocalize>();
            if (lolc != null)
            {
                lolc.key = "45410";
            }
        }
        createEnd(false);
    }

    // (發財大聖)OSST-3 Match4 特別處理
    // VIP Slots 特色遊戲 match4
    public void creatMatch4Content(int slot_ID, GameObject plate_obj, GameObject paytableAtlas = null)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("初始化 Match4 賠付表");
        }

        //頁面設定為4頁
        addPage(PAGE_COUNT_NO_VIP_MATCH4_PAGE);

        //賠付表鑽石說明頁中鑽石表
        string[] panel_diamond =
        {
            "panel_page_0/sprite_diamond",
            "panel_page_0/sprite_ruby",
            "panel_page_0/sprite_sapphire",
            "panel_page_0/sprite_emerald",
            "panel_page_0/sprite_amber"
        };
        // Plate frames 3 to 7 go to the five gem holders in order, so the ruby holder shows frame
        // 4.
        int[] index = { 3, 4, 5, 6, 7 };

        GameObject tmp_obj = null;

        for (int i = 0; i < panel_diamond.Length; i++)
        {
            if (i < panel_diamond.Length)
            {
                tmp_obj = bindGameObject(string.Format("{0}", panel_diamond[i]));
            }
            if (tmp_obj != null)
            {
                // Each gem plate is cloned at unit scale with no offset into its holder, then set
                // to its frame and render queue.
                GameObject targetItem = InstantiateObj(plate_obj, tmp_obj.transform, Vector3.one, Vector3.zero);
                PackedSprite temp_p = targetItem.GetComponent<PackedSprite>();
                temp_p.SetFrame("slot", index[i]);
                GMethod.SM2AdjustRenderQueue(targetItem, DefNguiOrder.PAYTABLE, 1);
            }
        }

        //特別展示鑽石賠付說明頁中鑽石表
        string[] panel_icon =
        {
            "panel_page_1/sprite_wild",
            "panel_page_1/sprite_scatter"
        };
        int[] spot_index = { 0, 1 };

        tmp_obj = null;

        for (int i = 0; i < 2; i++)
        {
            if (i < panel_icon.Length)
            {
                tmp_obj = bindGameObject(string.Format("{0}", panel_icon[i]));
            }
            if (tmp_obj != null)
            {
                // The wild and scatter plates on page 1 are cloned at double scale with frames 0
                // and 1.
                GameObject targetItem = InstantiateObj(plate_obj, tmp_obj.transform, new Vector3(2, 2, 2), Vector3.zero);
                PackedSprite temp_p = targetItem.GetComponent<PackedSprite>();
                temp_p.SetFrame("slot", spot_index[i]);
                GMethod.SM2AdjustRenderQueue(targetItem, DefNguiOrder.PAYTABLE, 1);
            }
        }

        //下載賠付表圖片
        GameObject targetPage = _page_data[PAGE_COUNT_NO_VIP_MATCH4_PAGE - 1];
        // The image is registered under slot 78 whatever `slot_ID` is, so
        // `showSlotDownloadInfoImage` must be called with 78 to load it into the last of the four
        // pages.
        registDownloadImageInfo(targetPage, PATH_INFO_IMAGE_SLOT, 78, 1);

        createEnd(false);
    }

    //===[204小BUDDHA]===========
    public void createLuckyBuddHa(int slot_id, GameObject plate_obj, GameObject paytableAtlas = null)
    {
        // Nothing is built locally here. Six pages are added, and `_page_data[i]` receives image
        // `i + 1` for this slot.
        int max_page = 6;
        addPage(max_page);

        //下載賠付表圖片
        for (int i = 0; i < 6; i++) 
        {
            registDownloadImageInfo(_page_data[i], PATH_INFO_IMAGE_SLOT, slot_id, (i + 1));
        }
        createEnd(false);
    }

    //===Paytable是download image===
    public void creatClassicContent(int slot_id)
    {
        //1.下載Paytable的Prefab
        string prefab_url = "_prefab/ngui/inGame/paytable/panel_paytable_classic_download";
        

        // The classic download prefab is loaded and cloned under the panel as the first page, and
        // that page is registered for image 1 before any per-slot handling.
        UnityEngine.Object temp_res = ResourcesBundleLoader.Load(prefab_url, typeof(GameObject));
        GameObject resGameObject = temp_res as GameObject;
        GameObject copyGameObject = InstantiateObj(resGameObject, _panelGameObj.transform, resGameObject.transform.localScale,
            resGameObject.transform.localPosition);
        registDownloadImageInfo(copyGameObject, PATH_INFO_IMAGE_SLOT, slot_id, 1);
        _page_data.Add(copyGameObject);
        // `info_target` inside the clone is switched on only for slot 83.
        GameObject content_target = copyGameObject.transform.Find("info_target").gameObject;
        // Slots 96, 99, 7, 75 and 114 keep the single page. Slot 83 shows both arrows and adds two
        // more image pages. Any other id logs an error but still keeps the one page and finishes
        // through `createEnd`.
        switch (slot_id) {
            case 96:
            case 99:
            case 7:
            case 75:
            case 114:
                break;

            case 83:
                _btn_last.SetActive(true);
                _btn_next.SetActive(true);
                content_target.SetActive(true);
                for (int page = 2; page <= 3; page++) 
                {
                    string name = "panel_page_5";
                    // Page 2 uses `panel_page_5` and page 3 uses `panel_page_4`, each registered
                    // for its image number.
                    if (page == 3) name = "panel_page_4";
                    GameObject copyTarget = bindGameObject(name);
                    copyTarget.SetActive(true);
                    _page_data.Add(copyTarget);
                    registDownloadImageInfo(copyTarget,PATH_INFO_IMAGE_SLOT, slot_id, page);
                }
                break;
        default:
                Debug.LogError("can not find classic id");
                break;
        }
        createEnd(false);
    }

    /// <summary>
    /// Only slot 83 has labels to refresh. It fills eight payout labels from the slot data scaled
    /// by the current coin amount: labels 1 to 5 on page 0 and labels 6 to 8 on page 1.
    /// </summary>
    public void updateClassicInfo(int slot_id)
    {
        switch (slot_id) {
            case 96:
            case 99:
            case 7:
            case 75:
            case 114:
                break;
            case 83:

                cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
                if (slot_data == null)
                {
                    return;
                }

                int baseBet = cs_classic_main.getInstance.CurrentCoinNum;
                int[] showData = new int [8];
                for (int i = 0; i < showData.Length; ++i) {
                    // Each shown value is the parsed `getPayDouble(i)` times `baseBet` with its
                    // sign flipped: a parsed 5 with `baseBet` 10 gives -50, and a parsed -5 gives
                    // 50. `int.Parse` throws on text that is not a whole number.
                    showData[i] = int.Parse(slot_data.getPayDouble(i)) * baseBet * -1;
                }

                for (int i = 0; i < 5 ; ++i) {
                    // Label names are one-based, so `showData[0]` goes to `Label1`. The lookup on
                    // `_page_data[1]` below needs the extra pages that `creatClassicContent` adds
                    // for slot 83.
                    UILabel money_txt = _page_data[0].transform.Find("info_target/Label"+(i+1)).GetComponent<UILabel>();
                    money_txt.text = "x" + showData[i];
                }
                for (int i = 5; i < 8 ; ++i) {
                    UILabel money_txt = _page_data[1].transform.Find("info_target/Label"+(i+1)).GetComponent<UILabel>();
                    money_txt.text = "x" + showData[i];
                }
                break;
        }
    }

    //===[MARIO！MARIO！]【組建並新增介面】===
    public void creatContent(int type)
    {
        //馬利歐可以吃金幣 賠付表 6頁
        int max_page = PAGE_COUNT_NO_MARIO_PAGE;
        // Type 2 gives 8 pages and type 3 gives 4. Any other value keeps 6.
        if (type == 2)
        {
            //馬利歐4X5 可以吃金幣 賠付表 8頁
            max_page = PAGE_COUNT_NO_MARIO2_PAGE;
        }
        else if (type == 3)
        {
            // Special Paytable - 4 Pages
            max_page = 4;
        }
        addPage(max_page);

        //add texture
        if (type == 2)
        {
            // Only for type 2, every sprite on every page that has no atlas, or has one not named
            // `_mario2_2dui`, is pointed at the atlas of the spin button background in the Mario
            // menu.
            for (int v = 0; v < max_page; v++)
            {
                GameObject temp_obj = _page_data[v];
                if (type == 2)
                {
                    GameObject spin_bg = cs_mario_main.getInstance.getNguiMarioMenu.Btn_spin.transform.Find("Background").gameObject;
                    if (spin_bg == null)
                    {
                        // A missing background or atlas ends the whole page loop with `break`, so
                        // the pages after it are not retextured either.
                        break;
                    }

                    UIAtlas btn_uiAtlas = spin_bg.GetComponent<UISprite>().atlas;
                    if (btn_uiAtlas == null)
                    {
                        break;
                    }

                    UISprite[] temp_ar = temp_obj.GetComponentsInChildren<UISprite>(true);
                    foreach (UISprite temp_isprite in temp_ar)
                    {
                        if (temp_isprite.atlas == null)
                        {
                            temp_isprite.atlas = btn_uiAtlas;
                        }
                        else if (temp_isprite.atlas != null && temp_isprite.atlas.name != "_mario2_2dui")
                        {
                            temp_isprite.atlas = btn_uiAtlas;
                        }
                    }
                }
            }
        }

        createEnd(false);
    }

    //===[數字方塊]【暫時特別處理，以後會重寫Paytable的介面】===
    public void createNineSquareContent(int slot_ID, GameObject paytable_iconObj, GameObject paytable_plateObj)
    {
        // `paytable` is the animated symbol source cloned into the odds rows. `unit` is the plate
        // used for the large single icons on the later pages.
        GameObject paytable = paytable_iconObj.transform.Find("paytable").gameObject;
        GameObject unit = paytable_plateObj.transform.Find("RotationBase/UnitGroup/UnitPlate1").gameObject;

        // This builder uses 9 pages by default and 6 for slot 85, which stops early after page 5.
        int max_page = PAGE_COUNT_NO_NINESQUARE_PAGE;

        if (slot_ID == 85)
        {
            max_page = 6;
        }

        addPage(max_page);

        GameObject temp = loadPrefab(PATH_PREFAB_NINESQUARE_PAYTABLE_ICON);
        if (temp == null)
        {
            return;
        }

        string[] item_array = new string[] { "panel_page_1/Sprite_oddsIcon", "panel_page_3/Sprite_oddsIcon",
        "panel_page_5/Sprite_oddsIcon", "panel_page_6/Sprite_icon",
        "panel_page_7/Sprite_icon", "panel_page_8/Sprite_icon" };

        //天堂島與小妖精不同
        string[] array_page_1 = new string[] { "X300", "X200", "X50", "X100", "X50", "X30", "X10", "X20", "X18", "X14", "X12", "X10", "X5", "X2" };

        string[] array_page_2 = new string[] { "X700", "X500", "X150", "X200", "X100", "X80", "X40", "X80", "X70", "X60", "X50", "X40", "X15" };
        string[] array_page_3 = new string[] { "X700", "X200", "X100", "X80", "X60", "X25", "X7", "X3", "X500", "X100", "X70", "X60", "X50", "X20", "X5", "X2", "X150", "X80", "X60", "X40", "X30", "X10", "X3", "X1" };
        string[] array_page_4 = new string[] { "X200", "X170", "X150", "X120", "X100", "X80", "X40", "X80", "X70", "X60", "X50", "X40", "X15" };

        Vector3 pos = new Vector3();

        GameObject sub_group = null;
        GameObject child_obj = null;
        GameObject symbolObj = null;
        int index = 0;

        //不包含wild等圖標
        sub_group = bindGameObject(string.Format("{0}", item_array[0]));

        //天堂島賠率圖片大小調整
        float scale = 0.5f;
        if (slot_ID == 85)
        {
            array_page_1 = null;
            array_page_2 = null;

            //天堂島 & 寶石夾 圖片與賠率文字分開
            array_page_1 = new string[] { "X80", "X70", "X50", "X60", "X50", "X30", "X10", "X20", "X18", "X14", "X12", "X10", "X5", "X2" };
            array_page_2 = new string[] { "X200", "X170", "X150", "X120", "X100", "X80", "X40", "X80", "X70", "X60", "X50", "X40", "X15" };

            scale = 0.4f;
        }

        // Page 1 rows are laid out in three columns of five, at x -335, 40 and 395, stepping down
        // 68 from y 148. For example, row 7 sits at (40, 12).
        for (int i = 0; i < array_page_1.Length; i++)
        {
            if (i < 5) pos = new Vector3(-335, 148 - (68 * i), 0);
            else if (i < 10) pos = new Vector3(40, 148 - (68 * (i - 5)), 0);
            else pos = new Vector3(395, 148 - (68 * (i - 10)), 0);

            child_obj = InstantiateObj(temp.transform.Find("page_1").gameObject, sub_group.transform, Vector3.one, pos);
            // Each row shows three symbols, except row 12, which shows two, and row 13, which
            // shows one.
            int target = 3;

            if (i == 12) target = 2;
            else if (i == 13) target = 1;

            for (int j = 0; j < target; j++ )
            {
                // Rows 0 and 1 swap animation indices, so row 0 plays 1 and row 1 plays 0. The
                // index is capped at 11, so rows 12 and 13 both play 11.
                if (i == 0) index = 1;
                else if (i == 1) index = 0;
                else index = i;

                if (index > 11) index = 11;

                symbolObj = InstantiateObj(paytable, child_obj.transform.Find("icon_" + j).transform, new Vector3(scale, scale, scale), Vector3.zero);
                symbolObj.transform.GetComponent<PackedSprite>().PlayAnim(0, index);

                GMethod.SM2AdjustRenderQueue(symbolObj, DefNguiOrder.PAYTABLE, 1);
            }
            child_obj.transform.Find("Label").GetComponent<UILabel>().text = array_page_1[i];
        }

        sub_group = bindGameObject(string.Format("{0}", item_array[1]));
        for (int i = 0; i < array_page_2.Length; i++)
        {
            // Page 3 rows form two columns of up to seven, from y 167 stepping down 65. Rows 0 to
            // 6 sit at x -315 and rows 7 onward at x 240.
            if (i < 7) pos = new Vector3(-315, 167 - (65 * i), 0);
            else pos = new Vector3(240, 167 - (65 * (i - 7)), 0);


            child_obj = InstantiateObj(temp.transform.Find("page_3").gameObject, sub_group.transform, Vector3.one, pos);

            if (i == 0) index = 1;
            else if (i == 1) index = 0;
            else index = i;

            //天堂島賠率圖片大小調整
            if (i < 12 || slot_ID == 57 || slot_ID == 85)//生肖
            {
                // Rows 0 to 11 always get a symbol and hide `Label_1`. From row 12 on, this
                // happens only for slots 57 and 85. Other slots hide the icon instead, and
                // `Label_1` stays visible with the text set below.
                symbolObj = InstantiateObj(paytable, child_obj.transform.Find("icon").transform, new Vector3(0.5f, 0.5f, 0.5f), Vector3.zero);
                symbolObj.transform.GetComponent<PackedSprite>().PlayAnim(0, index);

                GMethod.SM2AdjustRenderQueue(symbolObj, DefNguiOrder.PAYTABLE, 1);

                child_obj.transform.Find("Label_1").gameObject.SetActive(false);//天堂島賠率圖片大小調整
            }
            else child_obj.transform.Find("icon").gameObject.SetActive(false);//因為生肖寶盒 有一項圖案是整個六壬亂斗 而非單隻守陵獸
            
            child_obj.transform.Find("Label_2").GetComponent<UILabel>().text = array_page_2[i];

            // The `Label_1` text is chosen by slot id: 33, 45, 57, 59 and 67 each map to their own
            // localized string key.
            string textID = string.Empty;
            switch(slot_ID)
            {
                case 33: textID = "588"; break;
                case 45: textID = "595"; break;
                case 57: textID = "605"; break;
                case 59: textID = "615"; break;
                case 67: textID = "624"; break;// CO-721 - 数字方块 赔付表显示错误 增加一栏
            }
            child_obj.transform.Find("Label_1").GetComponent<UILabel>().text = GMethod.getLocalizeString(textID);
        }

        // Slot 85 stops after the page 3 rows. It adds a large plate on page 4 and a downloaded
        // image on page 5, then returns before the page 5 grid and the large icons for pages 6 to
        // 8, which its 6 pages do not have.
        if (slot_ID == 85)
        {
            //天堂島 賠付表內圖檔調整
            sub_group = bindGameObject(string.Format("{0}", "panel_page_4/Sprite_icon"));
            symbolObj = InstantiateObj(unit, sub_group.transform, new Vector3(1.3f, 1.3f, 1.3f), Vector3.zero);
            symbolObj.transform.GetComponent<PackedSprite>().PlayAnim(0, 1);
            
            GMethod.SM2AdjustRenderQueue(symbolObj, DefNguiOrder.PAYTABLE, 1);

            GameObject content2 = bindGameObject("panel_page_5");

            registDownloadImageInfo(content2, PATH_INFO_IMAGE_SLOT, slot_ID, 1);

            createEnd(false);
            return;
        }

        sub_group = bindGameObject(string.Format("{0}", item_array[2]));
        for (int i = 0; i < array_page_3.Length; i++)
        {
            // The page 5 grid has three columns of eight, at x -315, 70 and 425, with y starting
            // at 165 and stepping down 55.
            if (i < 8) pos = new Vector3(-315, 165 - (55 * i), 0);
            else if (i < 16) pos = new Vector3(70, 165 - (55 * (i - 8)), 0);
            else pos = new Vector3(425, 165 - (55 * (i - 16)), 0);

            child_obj = InstantiateObj(temp.transform.Find("page_5").gameObject, sub_group.transform, Vector3.one, pos);

            int page = 0;

            // The column picks the animation: 1 for the first, 0 for the second and 2 for the
            // third. `Label_0` counts down from 9 to 2 within each column, e.g. row 10 shows 7.
            if (i < 8)
            {
                index = 1;
                page = 9 - i;
            }
            else if (i < 16)
            {
                index = 0;
                page = 17 - i;
            }
            else
            {
                index = 2;
                page = 25 - i;
            }

            symbolObj = InstantiateObj(paytable, child_obj.transform.Find("icon").transform, new Vector3(0.4f, 0.4f, 0.4f), Vector3.zero);
            symbolObj.transform.GetComponent<PackedSprite>().PlayAnim(0, index);

            GMethod.SM2AdjustRenderQueue(symbolObj, DefNguiOrder.PAYTABLE, 1);

            child_obj.transform.Find("Label_0").GetComponent<UILabel>().text = page.ToString();
            child_obj.transform.Find("Label_1").GetComponent<UILabel>().text = array_page_3[i];
        }

        int count = 3;
        // Pages 6, 7 and 8 each get one large plate from `item_array[3]` to `[5]`, playing
        // animations 3, 2 and 1.
        for (int i = 6; i <= 8; i++ )
        {
            sub_group = bindGameObject(string.Format("{0}", item_array[i - 3]));

            symbolObj = InstantiateObj(unit, sub_group.transform, new Vector3(1.3f, 1.3f, 1.3f), Vector3.zero);
            symbolObj.transform.GetComponent<PackedSprite>().PlayAnim(0, count);
            
            GMethod.SM2AdjustRenderQueue(symbolObj, DefNguiOrder.PAYTABLE, 1);

            count--;
        }

        createEnd(false);
    }

    //===[刮刮樂]===
    public void createScratchContent(int scratch_id, scratchInGameData data, uint bet)
    {
        // `folder` is the language code that ends each scratch image name.
        string folder = GMethod.getLanguageFileNameWithSpecialCase();
        string prefix = string.Empty;
        int maxPage = PAGE_COUNT_NO_SCRATCH_PAGE;
        // The FEATURE scratch gets 3 pages and every other scratch 2. Page `i` then loads image `i
        // + 1` for this `scratch_id` in the current language.
        if (scratch_id == (int)ScratchSetting.ID.FEATURE)
        {
            maxPage = 3;
        }
        addPage(maxPage);

        for (int i = 0; i < maxPage; i++)
        {
            prefix = string.Format(PATH_INFO_IMAGE_SCRATCH, scratch_id, (i + 1), folder);
            cs_main.getInstance.getCsWS.showVipSlotPaytableInfoPage(_page_data[i], prefix);
        }

        // For scratch ids above 4, the nine prize labels on page 1 move 20 units left from
        // wherever they are at build time.
        if (scratch_id > 4) // 其他主題排版會有規則
        {
            for (int i = 1; i <= 9; i++)
            {
                UILabel prize_lbl = bindLabel("panel_page_1/" + "Label_prize_" + i);
                prize_lbl.gameObject.transform.localPosition = new Vector3(prize_lbl.gameObject.transform.localPosition.x - 20,
                    prize_lbl.gameObject.transform.localPosition.y, prize_lbl.gameObject.transform.localPosition.z);
            }
        }

        // The prize labels are filled right after the pages exist. `createEnd(true)` then shows
        // the table at once and registers it with `EscapeManager`.
        updateScratchContent(scratch_id, data, bet);

        createEnd(true);
    }

    public void updateScratchContent(int scratch_id, scratchInGameData data, uint bet)
    {
        // If there is no bet data for this bet, every label keeps its current text.
        ScratchBetData betData = data.getBetData(bet);
        if (betData == null)
        {
            return;
        }

        List<double> showBuffer = new List<double>();
        // Each distinct positive prize whose type is not STAGE is collected, then sorted largest
        // first. For example, prizes 100, 50, 100 and 0 give [100, 50].
        foreach (double v in betData.scratchPrize)
        {
            int type = data.getPrizeType(bet, v);
            if (type != ((int)ScratchSetting.PrizeType.STAGE) && !showBuffer.Contains(v) && v > 0)
            {
                showBuffer.Add(v);
            }
        }
        showBuffer.Sort(delegate(double x, double y)
        { 
            return -x.CompareTo(y);
        });
        if (GameConfig.DEBUG)
        {
            Debug.LogError("showBuffer.count = " + showBuffer.Count);
        }

        // The FEATURE type splits the top nine prizes over two pages: prizes 1 to 3 on page 1 and
        // prizes 4 to 9 on page 2. Each label is moved to its entry in `pos`, and labels that
        // belong to the other page are cleared.
        if (scratch_id == (int)ScratchSetting.ID.FEATURE)
        {
            List<Vector3> pos;
            List<Vector3> new_pos = new List<Vector3>();
            new_pos.Add(new Vector3(-328, 205, 0));
            new_pos.Add(new Vector3(-328, 15, 0));
            new_pos.Add(new Vector3(236, 205, 0));
            new_pos.Add(new Vector3(-328, 213, 0));
            new_pos.Add(new Vector3(-328, 60, 0));
            new_pos.Add(new Vector3(-328, -95, 0));
            new_pos.Add(new Vector3(265, 213, 0));
            new_pos.Add(new Vector3(265, 60, 0));
            // Label 9 sits in the third row, below label 8.
            new_pos.Add(new Vector3(265, -95, 0));
            pos = new_pos;

            for (int i = 1; i <= 9; i++)
            {
                string score = string.Empty;
                int index = i - 1;
                // With fewer than nine prizes, the remaining labels get empty text.
                if (index < showBuffer.Count)
                {
                    score = GMethod.conversionCashPoint(showBuffer[index], 3, ",");
                }
                UILabel prize_lbl1 = bindLabel("panel_page_1/" + "Label_prize_" + i);
                // `UnityEngine.Object`'s bool conversion skips any label that was not found.
                if (prize_lbl1)
                {
                    if (i >= 1 && i <= 3)
                    {
                        prize_lbl1.text = score;
                        prize_lbl1.transform.localPosition = pos[index];
                    }
                    else
                    {
                        prize_lbl1.text = string.Empty;
                    }
                }

                UILabel prize_lbl2 = bindLabel("panel_page_2/" + "Label_prize_" + i);
                if (prize_lbl2)
                {
                    if (i >= 4 && i <= 9)
                    {
                        prize_lbl2.text = score;
                        prize_lbl2.transform.localPosition = pos[index];
                    }
                    else
                    {
                        prize_lbl2.text = string.Empty;
                    }
                }
            }
        }
        else
        {
            // Other scratch types use only page 1, filling labels 1 to 9 with the sorted prizes in
            // order.
            for (int i = 1; i <= 9; i++)
            {
                UILabel prize_lbl = bindLabel("panel_page_1/" + "Label_prize_" + i);
                int index = i - 1;
                if (index < showBuffer.Count)
                {
                    prize_lbl.text = GMethod.conversionCashPoint(showBuffer[index], 3, ",");
                }
                else
                {
                    prize_lbl.text = string.Empty;
                }
            }
        }
    }

    public void createUnionsBattleContent()
    {
        string folder = GMethod.getLanguageFileNameWithSpecialCase();
        string prefix = string.Empty;
        // This builder uses six pages, and `_page_data[i]` loads image `i + 1` in the current
        // language.
        int maxPage = 6;
        addPage(maxPage);

        for (int i = 0; i < 6; ++i)
        {
            prefix = string.Format(PATH_INFO_IMAGE_UNIONSBATTLE, i+1, folder);
            cs_main.getInstance.getCsWS.showVipSlotPaytableInfoPage(_page_data[i], prefix);
        }

        createEnd(false);
    }
#endregion

#region private function

    /// <summary>
    /// 讓該Page跳到panel_window的最上層
    /// </summary>
    private void refreshTable()
    {
        // With a null or empty page list there is nothing to move, so an out-of-range
        // `_cur_pageID` is never used.
        if (_page_data == null || _page_data.Count <= 0)
        {
            return;
        }
        //(0, 1000)是一個非常遠的隱藏位置
        foreach (GameObject i in _page_data)
        {
            i.transform.localPosition = new Vector3(0, 1000, 0);
        }
        // `_cur_pageID` must be inside the list here. The wraparound in `V_OnNguiWndEvent` and the
        // reset to 0 when shown keep it inside.
        _page_data[_cur_pageID].transform.localPosition = new Vector3(0, 0, 0);
    }

    private string setFreespinNum( int max_line_num , string text)
    {
        // Each listed line count fills `{0}`, `{1}` and `{2}` of `text` with three counts. Any
        // line count not listed, such as 10, returns the literal text "Null".
        string tt_msg = "Null";

        switch ( max_line_num )
        {
            case 9:
                tt_msg = string.Format(text, 20, 10, 5);
                break;
            case 15:
                tt_msg = string.Format(text, 18, 12 ,6);
                break;
            case 20:
                tt_msg = string.Format(text, 27, 18, 9);
                break;
            case 25:
                tt_msg = string.Format(text, 40, 20, 10);
                break;
            case 30:
                tt_msg = string.Format(text, 30, 20, 10);
                break;
            case 35:
                tt_msg = string.Format(text, 45, 20, 10);
                break;
            case 40:
                tt_msg = string.Format(text, 33 ,22,11);
                break;
            case 45:
                tt_msg = string.Format(text, 27, 17, 7);
                break;
            case 50:
                tt_msg = string.Format(text, 25, 15, 10);
                break;
        }
        return tt_msg;
    }

    private GameObject InstantiateObj(GameObject target, Transform parent, Vector3 localScale, Vector3 localPos)
    {
        // The parent is set before scale and position, so both are local to the new parent.
        // Rotation copies the source's local rotation.
        GameObject _newObject = Object.Instantiate(target) as GameObject;
        _newObject.transform.parent = parent;
        _newObject.transform.localScale = localScale;
        _newObject.transform.localPosition = localPos;
        _newObject.transform.localRotation = target.transform.localRotation;
        // Every clone goes on layer 30, the same layer that `SetPlate` sets again on its plates.
        _newObject.layer = 30;
        return _newObject;
    }

    private GameObject loadPrefab(string prefabPath)
    {
        // On a missing prefab this logs and returns null. Each caller then returns at once, which
        // leaves the build unfinished without `createEnd`.
        GameObject targetSprite = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject)) as GameObject;
        if (targetSprite == null)
        {
            Debug.LogError(string.Format("missing prefab: {0}", prefabPath));
            return null;
        }
        
        return targetSprite;
    }

    private void addPage(int maxPage)
    {
        // This takes `panel_page_0` to `panel_page_{maxPage-1}` from the panel, activates each one
        // and appends them in order, so `_page_data[i]` is `panel_page_i` for these pages.
        for (int i = 0; i < maxPage; i++)
        {
            GameObject tmp_obj = bindGameObject(string.Format("panel_page_{0}", i));
            tmp_obj.SetActive(true);
            this._page_data.Add(tmp_obj);
        }
    }

    private void addPayline(int maxBetPayline)
    {
        //加入遊戲專屬Paytable_Line Panels
        string fullPath = string.Format(PATH_PREFAB_PAYTABLE_LINE, maxBetPayline);

        // If the line prefab is missing, the table is left without its line page and the rest of
        // the build carries on.
        GameObject Paytableline_prefab_url = loadPrefab(fullPath);
        if (Paytableline_prefab_url == null)
        {
            return;
        }

        GameObject Paytableline_prefab = InstantiateObj(Paytableline_prefab_url, _panelGameObj.transform, Paytableline_prefab_url.transform.localScale,
            Paytableline_prefab_url.transform.localPosition);

        // The depth copy needs `_page_data[0]`, so `addPage` must be called first.
        Paytableline_prefab.GetComponent<UIPanel>().depth = this._page_data[0].GetComponent<UIPanel>().depth;

        this._page_data.Add(Paytableline_prefab);
    } 

    private GameObject setIconBet(GameObject copyObj, GameObject parent, cs_slots_data_xml data, int index)
    {
        // The row is cloned with the source's own scale and position. The combo and payout text
        // come from the slot data at `index`, and the returned `sprite_icon` child is where the
        // caller puts the symbol plate.
        GameObject child_obj = InstantiateObj(copyObj, parent.transform, copyObj.transform.localScale, copyObj.transform.localPosition);
        child_obj.transform.Find("Label_combo").GetComponent<UILabel>().text = data.getPayComboNum(index);
        child_obj.transform.Find("Label_double").GetComponent<UILabel>().text = data.getPayDouble(index);

        GameObject prefix = child_obj.transform.Find("sprite_icon").gameObject;
        return prefix;
    }

    private void SetPlate(GameObject target, GameObject plateObj, int iconIndex)
        
    {
        // The plate is cloned at unit scale with no offset into `target`. Whichever of
        // `PackedSprite` and `IconSprite` the plate has is set to frame `iconIndex`.
        GameObject targetItem = InstantiateObj(plateObj, target.transform, Vector3.one, Vector3.zero);

        GMethod.SM2AdjustRenderQueue(targetItem, DefNguiOrder.PAYTABLE, 1);

        PackedSprite tmpIcon = targetItem.GetComponent<PackedSprite>();
        if (tmpIcon != null)
        {
            tmpIcon.SetFrame("slot", iconIndex);
        }

        //IconSprite.SetFrame 會依機台物件類型去設定圖檔
        IconSprite tmpSlotIcon = targetItem.GetComponent<IconSprite>();
        if (tmpSlotIcon != null)
        {
            tmpSlotIcon.SetFrame(iconIndex);

            //因為FixedUpdate會在LateUpdate之前執行，所以這邊使用SpriteRenderer來重排SortingLayer的顯示
            SpriteRenderer tmpSlotRenderer = targetItem.GetComponent<SpriteRenderer>();
            tmpSlotRenderer.sortingOrder = 1;
        }
        
        targetItem.layer = 30;//多SD的Icon放在Default_Layer並設定為正確Sorting Order
        // The render queue is adjusted a second time, after the frame and layer changes made since
        // the first call.
        GMethod.SM2AdjustRenderQueue(targetItem, DefNguiOrder.PAYTABLE, 1);
    }

    private void SetSprite(GameObject target, GameObject atlasObj, string spriteName, UIBasicSprite.Type spriteType, bool localized)
    {
        // With no atlas object, no `UIAtlas` on it, or no sprite of that name in it, this returns
        // and `target` is left unchanged.
        if (atlasObj == null) {
            return;
        }

        UIAtlas atlas = atlasObj.GetComponent<UIAtlas>();
        if (atlas == null) {
            return;
        }
        if (localized)
        {
            string langName = GMethod.getLanguageFileNameWithSpecialCase();
            // Localized names get the language code appended, so `freespin` becomes `freespin_tw`
            // for `tw`.
            spriteName = spriteName + "_" + langName;
        }

        UISpriteData UIsprite = atlas.spriteList.Find(d =>
        {
            return d.name == spriteName;
        });
        if (UIsprite == null) {
            return;
        }
        
        var currentSprite = target.GetComponent<UISprite>();
        if (!string.IsNullOrEmpty(spriteName))
        {
            currentSprite.spriteName = spriteName;
        }

        currentSprite.atlas = atlas;
        currentSprite.type = spriteType;
        currentSprite.centerType = UIBasicSprite.AdvancedType.Sliced;
        currentSprite.fillAmount = 1f;
        currentSprite.fillDirection = UIBasicSprite.FillDirection.Radial360;
        currentSprite.invert = false;
        // The sprite takes the atlas entry's own width and height, so any size set on `target`
        // before is replaced.
        currentSprite.width = UIsprite.width;
        currentSprite.height = UIsprite.height;

        Object.Destroy(target.GetComponent<UISprite_MultiLang>());

    }
#endregion

#region paytable type define

    /// <summary>
    /// VipSlots Paytable 類型
    /// </summary>
    private int GetPaytablePageCount(int slot_id)
    {
        // Unlisted slots fall back to 5 pages, so slot 86 and an id missing from every case both
        // give 5.
        switch (slot_id)
        {
            // *1頁
            case 7: 
                return 1;
            // *2頁
            case 75: 
                return 2;

            // *3頁
            case 88:
            case 99:
            case 115:
                return 3;

            // *4頁
            case 112:
            case 114:
            case 116:
                return 4;

            // *5頁
            case 86:
            case 87:
            case 94:
            case 96:
            case 113:
                return 5;

            // *6頁
            case 91:
            case 100:
            case 102:
            case 117:
                return 6;

            // *7頁
            case 90:
            case 95:
            case 103:
            case 106:
            case 109:
            case 110:
                return 7;

            // *9頁
            case 118:
                return 9;

            // 預設5頁
            default:
                return 5;
        }
    }

    private string GetPaytableLang(int slot_id)
    {
        // Slots 117 and 118 use the TCU language suffix, and all other slots use the TU suffix.
        switch (slot_id)
        {
            case 118:
            case 117:
                return DefMultiLang.GetFileNameTCU();
            default:
                return DefMultiLang.GetFileNameTU();
        }
    }

    private void CreateSimpleContent(int GameID, string Folder, int PageCount, bool AutoDestroy, string lang, string FilenamePrefix = "")
    {
        // Setting `_tempDestroy` makes `EscapeHandle` destroy the window through `TempDestroy`
        // after hiding it.
        _gameID = GameID;
        _tempDestroy = AutoDestroy;

        // The list is cleared so that paging counts only this table's pages.
        _page_data.Clear();

        GameObject pagePrefab = this.bindGameObject("panel_page_template");
        // Pages are cloned from `panel_page_template` only when no `panel_page_0` exists yet. If
        // one does exist, `_page_data` stays empty and `refreshTable` moves nothing.
        Transform checker = this._panelGameObj.transform.Find("panel_page_0");
        if(checker == null)
        {
            for (int i = 0; i < PageCount; i++)
            {
                GameObject tmp_obj = NGUITools.AddChild(this._panelGameObj, pagePrefab);
                tmp_obj.name = string.Format("panel_page_{0}", i);
                tmp_obj.SetActive(true);
                this._page_data.Add(tmp_obj);
            }
        }

        // The template is switched off after cloning, so it never shows as a page itself.
        pagePrefab.SetActive(false);

        string UrlLang = string.Format("_{0}.jpg", lang);
        // For example, folder `paytable/fishhunter` with language `x` gives
        // `paytable/fishhunter/info_{0}_x.jpg`. The `{0}` placeholder is not filled here, and the
        // string goes to `ShowRule` together with `PageCount`.
        string url = string.Format("{0}/{1}{2}{3}", Folder, FilenamePrefix, "info_{0}", UrlLang);

        cs_main.getInstance.getCsWS.ShowRule(this._panelGameObj, url, PageCount);

        // A single page hides both arrow buttons. Nothing here shows them again for tables with
        // more pages.
        if (PageCount == 1)
        {
            _btn_last.SetActive(false);
            _btn_next.SetActive(false);
        }

        // Unlike the slot builders, these tables open visible right away.
        createEnd(true);
    }

    #endregion

#region InGamePaytable download image

    /// <summary>
    /// For each slot id, this holds the page objects and image numbers to download.
    /// `registDownloadImageInfo` fills it and `showSlotDownloadInfoImage` reads it.
    /// </summary>
    private Dictionary<int, ImagePageData> _DownloadPageDic = new Dictionary<int, ImagePageData>();
    private bool _isAttachObesrvcb = true;

    /// <summary>
    /// 紀錄download image 的位置.
    /// </summary>
    /// <param name="pageOjb"></param>
    /// <param name="path"></param>
    /// <param name="slotId"></param>
    /// <param name="pageNum"></param>
    private void registDownloadImageInfo(GameObject pageOjb, string path, int slotId, int pageNum)
    {
        ImagePageData imgData;
        // The first call for a slot creates its entry, and later calls append to the same lists,
        // keeping `Target[i]` and `Page[i]` paired. `FolderPaht` is overwritten each time, so the
        // last path given is used for every page of that slot.
        if (!_DownloadPageDic.ContainsKey(slotId))
        {
            imgData = new ImagePageData();
            imgData.Target = new List<GameObject>();
            imgData.Page = new List<int>();
        }
        else
        {
            imgData = _DownloadPageDic[slotId];
        }

        imgData.FolderPaht = path;
        imgData.Target.Add(pageOjb);
        imgData.Page.Add(pageNum);

        if (!_DownloadPageDic.ContainsKey(slotId))
        {
            _DownloadPageDic.Add(slotId, imgData);
        }
        else
        {
            // `ImagePageData` is a struct, so the modified copy is stored back. Its two lists are
            // shared references, so the appends were already visible through the old entry.
            _DownloadPageDic[slotId] = imgData;
        }
    }

    private struct ImagePageData
    {
        public int SlotId;
        public string FolderPaht;
        public List<GameObject> Target;
        public List<int> Page;
    }

    /// <summary>
    /// show slot download image
    /// </summary>
    /// <param name="slotId"></param>
    public void showSlotDownloadInfoImage(int slotId)
    {
        // `_isDownloadImage` makes this run once per instance. The flag is set even when the slot
        // has no entry, so a later call with a different id does nothing.
        if(_isDownloadImage)
        {
            return;
        }

        if (_DownloadPageDic.ContainsKey(slotId))
        {
            ImagePageData imgData = _DownloadPageDic[slotId];
           
            int pageCount = imgData.Target.Count;
            string path = imgData.FolderPaht;

            for (int i = 0; i < pageCount; i++)
            {
                GameObject target = imgData.Target[i];
                int page = imgData.Page[i];
                setImagePage(target, path, slotId, page);
            }
        }
        _isDownloadImage = true;
    }

    private void setImagePage(GameObject pageOjb, string path, int slotId, int pageNum=1)
    {
        // The theme comes from the slot XML data and the language code from the usual lookup.
        // Slots listed in `DefPaytableUseLanguage.USE_LANGUAGE` use the second lookup instead.
        string theme = cs_xml_data.getInstance.getSlotData(slotId).getThemeName;
        string langName = GMethod.getLanguageFileNameWithSpecialCase();
        if (DefPaytableUseLanguage.USE_LANGUAGE.Contains(slotId))
        {
            langName = GMethod.getLanguageFileNameWithSpecialCase2();
        }
        // The format arguments are slot id, theme, page number and language. With
        // `PATH_INFO_IMAGE_SLOT`, slot 79 page 3 becomes
        // `paytable/slotid/79_{theme}/info_03_{lang}.jpg`.
        string url = string.Format(path, slotId, theme, pageNum, langName);

        cs_main.getInstance.getCsWS.showVipSlotPaytableInfoPage(pageOjb, url);
    }


    private bool _tempDestroy = false;
    private bool _isDownloadImage = false;
    private int _gameID;

    public override void EscapeHandle()
    {
        // The window is hidden first. It is then destroyed only when `CreateSimpleContent` built
        // it, since that method is the only place that sets `_tempDestroy`.
        this.visible = false;
        if (_tempDestroy)
        {
            this.TempDestroy();
        }
    }

   
    /// <summary>
    /// 【目前暫用的方法-初始化將所有物在件清除】
    /// </summary>
    private void createEnd(bool defaulVisible = false)
    {
        // This brings page `_cur_pageID` into view, which is 0 on a fresh table, then sets
        // visibility. It registers with `EscapeManager` here only when the table starts shown.
        this.refreshTable();

        this.visible = defaulVisible;

        if (this.visible)
        {
            EscapeManager.Instance.Register(this);
        }
    }

    private void InitBySlotID(int slotID)
    {
        // Only slot 117 changes layout: its background moves to (0, -406) and is resized to 2000
        // by 720. A background that is not found is skipped.
        var lWild = slotID;

        switch (lWild)
        {
            case 117:
                var lBackground = bindGameObject("background");
                if (lBackground != null)
                {
                    lBackground.transform.localPosition = new Vector3(0, -406);
                    lBackground.GetComponent<UISprite>().width = 2000;
                    lBackground.GetComponent<UISprite>().height = 720;
                }
                break;
            default:
                break;
        }
    }
#endregion
}
