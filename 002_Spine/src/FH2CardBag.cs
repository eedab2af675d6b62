/*
 * Drives a card inventory panel built from NGUI widgets under one root object: it sorts the
 * player's owned cards into three scroll lists by card type, shows details for one selected card,
 * and sends a use request for it. SetVisable(true) and the TOUI_UPDATE_CARD event both rebuild the
 * lists through IniSlotList, which hands the UpdateSlotContent methods to the scroll views as
 * per-slot fill callbacks. Every slot keeps its card id as text in a hidden card_ID label, which
 * SlotSelected and UpdateFrameAni parse to map clicks and the highlight back to cards.
 * ChangeSelectedNum owns the selected id and the button states, and the lock flag overrides both
 * buttons.
 */
using System.Collections.Generic;
using UnityEngine;

public class FH2CardBag
{
    /// <summary>
    /// Root of the panel; every path given to bindGameObject is resolved under it, and its active
    /// state is what IsVisable reports.
    /// </summary>
    private readonly GameObject _gameObj;

    private GameObject _btnExit;
    private GameObject _btnUse;
    private GameObject _btnCombine;
    /// <summary>
    /// Scroll views for the three card classes, paired by number with PlayerCardDatas_Class_1 to _3
    /// and UpdateSlotContent_1 to _3.
    /// </summary>
    private UjScrollView _slots_class_1_Content;
    private UjScrollView _slots_class_2_Content;
    private UjScrollView _slots_class_3_Content;

    private GameObject _info_card;
    private GameObject _info_card_bar;
    private UISlider   _info_card_bar_slider;
    private UILabel    _info_card_bar_label;

    private GameObject _info_count_up;
    private GameObject _info_count_down;

    private UISprite _info_card_bg;
    private UISprite _info_card_Icon;
    private UISprite _info_card_frame;
    private UILabel _label_card_Count_UP;
    private UILabel _label_card_Count_Down;
    private UILabel _label_card_name;
    private UILabel _label_card_exposition;

    private GameObject _messagebox;
    private GameObject _messagebox_confirm;
    private GameObject _messagebox_info_slot;
    /// <summary>
    /// Slot objects from all three scroll views, refilled by IniSlotList; SlotSelected searches it
    /// for the clicked slot and UpdateFrameAni moves the highlight across it.
    /// </summary>
    private List<GameObject> _info_slots = new List<GameObject>();


    /// <summary>
    /// Id of the selected card, or -1 when none; only ChangeSelectedNum writes it, and it becomes
    /// -1 whenever the id is missing from the player's cards or the card table.
    /// </summary>
    private int _nSelectedNum;
    /// <summary>
    /// When true, ChangeSelectedNum disables both action buttons as its last step, whatever card is
    /// selected.
    /// </summary>
    private bool _bLock;
    /// <summary>
    /// True only while the selected card has type 5; it keeps the panel open after an action button
    /// is pressed.
    /// </summary>
    private bool _bCombine;


    /// <summary>
    /// Owned cards split by card type: type 3 here, type 2 in class 2, every other type found in
    /// the card table in class 3; rebuilt by IniCardClass.
    /// </summary>
    List<KeyValuePair<int, FH2EventStruct.PlayerCardList>> PlayerCardDatas_Class_1 = new List<KeyValuePair<int, FH2EventStruct.PlayerCardList>>();
    List<KeyValuePair<int, FH2EventStruct.PlayerCardList>> PlayerCardDatas_Class_2 = new List<KeyValuePair<int, FH2EventStruct.PlayerCardList>>();
    List<KeyValuePair<int, FH2EventStruct.PlayerCardList>> PlayerCardDatas_Class_3 = new List<KeyValuePair<int, FH2EventStruct.PlayerCardList>>();
    /// <summary>
    /// Binds the widgets by path, starts with the use button shown and combine hidden, hides each
    /// scroll view's info_slot object, and clears the info panel through ChangeSelectedNum(-1)
    /// before any card is known. It subscribes OnEvent to the static FH2Event event, so Destroy
    /// must be called to remove this instance from it.
    /// </summary>
    public FH2CardBag(GameObject gameObj)
    {
        _gameObj = gameObj;
        _btnExit = bindGameObject("btnExit");
        _btnUse = bindGameObject("btnUse");
        _btnCombine = bindGameObject("btnCombine");
        _btnExit.SetActive(true);
        _btnUse.SetActive(true);
        _btnCombine.SetActive(false);

        _info_card = bindGameObject("info_card");
        _info_card_bar = bindGameObject("info_card/bar");
        _info_card_bar_slider = bindGameObject("info_card/bar/Progress Bar").GetComponent<UISlider>();
        _info_card_bar_label = bindGameObject("info_card/bar/Progress Bar/fragment_count").GetComponent<UILabel>();
        _info_card_bg = bindGameObject("info_card/info_bg").GetComponent<UISprite>();
        _label_card_Count_UP = bindGameObject("info_card/info_count_up/label_count").GetComponent<UILabel>();
        _label_card_Count_Down = bindGameObject("info_card/info_count_down/label_count").GetComponent<UILabel>();
        _info_card_Icon = bindGameObject("info_card/card_icon").GetComponent<UISprite>();
        _info_card_frame = bindGameObject("info_card/card_frame").GetComponent<UISprite>();
        _label_card_name = bindGameObject("info_card/label_name").GetComponent<UILabel>();
        _label_card_exposition = bindGameObject("info_card/label_exposition").GetComponent<UILabel>();

        _messagebox = bindGameObject("MessageBox");
        _messagebox_confirm = bindGameObject("MessageBox/confirm");
        _messagebox_info_slot = bindGameObject("MessageBox/info_slot");

        _info_count_up = bindGameObject("info_card/info_count_up");
        _info_count_down = bindGameObject("info_card/info_count_down");

        bindGameObject("slots_class_1/Content/info_slot").SetActive(false);
        bindGameObject("slots_class_2/Content/info_slot").SetActive(false);
        bindGameObject("slots_class_3/Content/info_slot").SetActive(false);

        _slots_class_1_Content = bindGameObject("slots_class_1/Content").GetComponent<UjScrollView>();
        _slots_class_1_Content.Reposition();

        _slots_class_2_Content = bindGameObject("slots_class_2/Content").GetComponent<UjScrollView>();
        _slots_class_2_Content.Reposition();

        _slots_class_3_Content = bindGameObject("slots_class_3/Content").GetComponent<UjScrollView>();
        _slots_class_3_Content.Reposition();

        ChangeSelectedNum(-1);
        _bLock = false;
        _bCombine = false;
        InitCardBagString();

        FH2Event.AddEventListener += OnEvent;
    }

    /// <summary>
    /// Fills fixed captions from the string table by numeric id; both count captions use the same
    /// id.
    /// </summary>
    private void InitCardBagString()
    {
        bindGameObject("info_card/info_count_up/info_amount").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11169);
        bindGameObject("info_card/info_count_down/info_amount").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11169);
        bindGameObject("btnUse/label").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11170);
        bindGameObject("btnCombine/label").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11199);
        bindGameObject("class_1/text").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11166);
        bindGameObject("class_2/text").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11167);
        bindGameObject("class_3/text").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11168);
        bindGameObject("MessageBox/confirm/label").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11171);
        bindGameObject("MessageBox/label_title").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11197);
        bindGameObject("MessageBox/label_expo").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(11198);
    }

    /// <summary>
    /// Hiding only deactivates the root; showing also rebuilds every slot list, so each opening
    /// reflects the current card data.
    /// </summary>
    public void SetVisable(bool value)
    {
        _gameObj.SetActive(value);
        if (!value) { return; }
        IniSlotList();
    }

    /// <summary>
    /// Re-runs ChangeSelectedNum on the current selection so the buttons take the new lock state at
    /// once; unlocking re-enables them only if the selection itself allows it.
    /// </summary>
    public void LockUseBtn(bool bLock)
    {
        _bLock = bLock;
        ChangeSelectedNum(_nSelectedNum);
    }

    public bool IsVisable()
    {
        return _gameObj.activeSelf;
    }

    /// <summary>
    /// Single click handler for the panel. A slot click selects the card whose id its card_ID label
    /// holds; slots holding id 0 (empty, coin or pearl) are skipped, so the selection stays as it
    /// was. Both action buttons send a use request for the current selection and then hide the
    /// panel unless combine mode is on, so a selected type 5 card leaves it open.
    /// </summary>
    public void SlotSelected(aNguiEvent e)
    {
        if (!IsVisable()) { return; }
        for (int i = 0; i < _info_slots.Count; i++)
        {
            GameObject info_id = GMethod.bindGameObject(_info_slots[i], "card_ID");
            int XmlID = int.Parse(info_id.GetComponent<UILabel>().text);
            if (e.fromGameObj.Equals(_info_slots[i]) && XmlID != 0)
            {
                ChangeSelectedNum(XmlID);

            }
        }
        // Runs after every click, so the highlight follows a changed selection.
        UpdateFrameAni();

        if (e.fromGameObj.Equals(_btnUse))
        {
            UseCard(_nSelectedNum);
            if (!_bCombine) { SetVisable(false); }
        }
        if (e.fromGameObj.Equals(_btnCombine))
        {
            UseCard(_nSelectedNum);
            if (!_bCombine)
            { 
                SetVisable(false);
            }
        }
        if (e.fromGameObj.Equals(_messagebox_confirm))
        {
            _messagebox.SetActive(false);
        }
        if (e.fromGameObj.Equals(_btnExit))
        {
            EscapeHandle();  
        }
    }

    /// <summary>
    /// Removes OnEvent from the static event; without this the event keeps this instance reachable
    /// and its handler keeps running.
    /// </summary>
    public void Destroy()
    {
        FH2Event.AddEventListener -= OnEvent;
    }

    /// <summary>
    /// Fills a slot for a real card: solid background, frame and icon from ChangeIcon, and the
    /// count, shown as 999+ above 999 (999 reads 999, 1000 reads 999+). The id goes into the hidden
    /// card_ID label for later lookups. Type 3 cards also show a Bet label with nArgs2 passed
    /// through conversionCash; it stays hidden when that amount is 0, the type differs or the id is
    /// not in the card table.
    /// </summary>
    public void SetSlotCard(GameObject _info_slot, int nXmlID, long _nCount)
    {
        GameObject _card_id = GMethod.bindGameObject(_info_slot, "card_ID");
        GameObject _info_bg_empty = GMethod.bindGameObject(_info_slot, "info_bg_empty");
        GameObject _info_bg_solid = GMethod.bindGameObject(_info_slot, "info_bg_solid");
        GameObject _info_frame = GMethod.bindGameObject(_info_slot, "info_frame");
        GameObject _icon = GMethod.bindGameObject(_info_slot, "icon");
        GameObject _label_Count = GMethod.bindGameObject(_info_slot, "label_Count");
        GameObject _ani = GMethod.bindGameObject(_info_slot, "info_frameAni");
        GameObject _bet = GMethod.bindGameObject(_info_slot, "Bet");

        _ani.SetActive(false);
        _info_bg_empty.SetActive(false);
        _info_bg_solid.SetActive(true);
        _info_frame.SetActive(true);
        _icon.SetActive(true);
        _label_Count.SetActive(true);
        _card_id.SetActive(false);

        long amount = 0;
        if (FH2Data.CardListDatas.ContainsKey(nXmlID))
        {
            if (FH2Data.CardListDatas[nXmlID].nType == 3)
            {
                amount = FH2Data.CardListDatas[nXmlID].nArgs2;
            }
        }
        if (amount > 0) { _bet.SetActive(true); }
        else { _bet.SetActive(false); }
        UILabel uIcard_id = _card_id.GetComponent<UILabel>();
        uIcard_id.text = "" + nXmlID;
        UILabel uIbet = _bet.GetComponent<UILabel>();
        uIbet.text = "" + GMethod.conversionCash(amount);
        UILabel uIlabel_Count = _label_Count.GetComponent<UILabel>();
        if (_nCount > 999)
        {
            uIlabel_Count.text = "999+";
        }
        else
        {          
            uIlabel_Count.text = "" + _nCount;
        }
        UISprite uIicon_Sprite = _icon.GetComponent<UISprite>();
        UISprite uIframe_Sprite = _info_frame.GetComponent<UISprite>();
        ChangeIcon(nXmlID, uIicon_Sprite, uIframe_Sprite);
    }
    /// <summary>
    /// Shows a coin icon with no count or bet; card_ID is set to 0, so SlotSelected ignores clicks
    /// on this slot.
    /// </summary>
    public void SetSlotCoin(GameObject _info_slot)
    {
        GameObject _card_id = GMethod.bindGameObject(_info_slot, "card_ID");
        GameObject _info_bg_empty = GMethod.bindGameObject(_info_slot, "info_bg_empty");
        GameObject _info_bg_solid = GMethod.bindGameObject(_info_slot, "info_bg_solid");
        GameObject _info_frame = GMethod.bindGameObject(_info_slot, "info_frame");
        GameObject _icon = GMethod.bindGameObject(_info_slot, "icon");
        GameObject _label_Count = GMethod.bindGameObject(_info_slot, "label_Count");
        GameObject _ani = GMethod.bindGameObject(_info_slot, "info_frameAni");
        GameObject _bet = GMethod.bindGameObject(_info_slot, "Bet");

        _ani.SetActive(false);
        _info_bg_empty.SetActive(false);
        _info_bg_solid.SetActive(true);
        _info_frame.SetActive(true);
        _icon.SetActive(true);
        _label_Count.SetActive(false);
        _card_id.SetActive(false);
        _bet.SetActive(false);

        UILabel uIcard_id = _card_id.GetComponent<UILabel>();
        uIcard_id.text = "" + 0;
        UISprite uIicon_Sprite = _icon.GetComponent<UISprite>();
        UISprite uIframe_Sprite = _info_frame.GetComponent<UISprite>();
        uIicon_Sprite.spriteName = "card_coin";
        uIframe_Sprite.spriteName = "frame_blue";
    }
    /// <summary>
    /// Like SetSlotCoin but with a pearl icon and a visible count, capped at 999+ as for cards.
    /// </summary>
    public void SetSlotPearl(GameObject _info_slot, long _nCount)
    {
        GameObject _card_id = GMethod.bindGameObject(_info_slot, "card_ID");
        GameObject _info_bg_empty = GMethod.bindGameObject(_info_slot, "info_bg_empty");
        GameObject _info_bg_solid = GMethod.bindGameObject(_info_slot, "info_bg_solid");
        GameObject _info_frame = GMethod.bindGameObject(_info_slot, "info_frame");
        GameObject _icon = GMethod.bindGameObject(_info_slot, "icon");
        GameObject _label_Count = GMethod.bindGameObject(_info_slot, "label_Count");
        GameObject _ani = GMethod.bindGameObject(_info_slot, "info_frameAni");
        GameObject _bet = GMethod.bindGameObject(_info_slot, "Bet");

        _ani.SetActive(false);
        _info_bg_empty.SetActive(false);
        _info_bg_solid.SetActive(true);
        _info_frame.SetActive(true);
        _icon.SetActive(true);
        _label_Count.SetActive(true);
        _card_id.SetActive(false);
        _bet.SetActive(false);

        UILabel uIcard_id = _card_id.GetComponent<UILabel>();
        uIcard_id.text = "" + 0;
        UILabel uIlabel_Count = _label_Count.GetComponent<UILabel>();
        if(_nCount > 999)
        {
            uIlabel_Count.text = "999+"; 
        }
        else
        {
            uIlabel_Count.text = "" + _nCount;
        }
        
        UISprite uIicon_Sprite = _icon.GetComponent<UISprite>();
        UISprite uIframe_Sprite = _info_frame.GetComponent<UISprite>();

        uIicon_Sprite.spriteName = "card_pearl";
        uIframe_Sprite.spriteName = "frame_blue";
    }

    /// <summary>
    /// Turns a slot into a blank placeholder: only the empty background stays visible, and card_ID
    /// 0 makes SlotSelected ignore it. ChangeIcon(0) sets the shard icon and first rank frame
    /// unless the card table has an entry for id 0.
    /// </summary>
    public void SetSlotEmpty(GameObject _info_slot)
    {
        GameObject _card_id = GMethod.bindGameObject(_info_slot, "card_ID");
        GameObject _info_bg_empty = GMethod.bindGameObject(_info_slot, "info_bg_empty");
        GameObject _info_bg_solid = GMethod.bindGameObject(_info_slot, "info_bg_solid");
        GameObject _info_frame = GMethod.bindGameObject(_info_slot, "info_frame");
        GameObject _icon = GMethod.bindGameObject(_info_slot, "icon");
        GameObject _label_Count = GMethod.bindGameObject(_info_slot, "label_Count");
        GameObject _ani = GMethod.bindGameObject(_info_slot, "info_frameAni");
        GameObject _bet = GMethod.bindGameObject(_info_slot, "Bet");

        _ani.SetActive(false);
        _info_bg_empty.SetActive(true);
        _info_bg_solid.SetActive(false);
        _info_frame.SetActive(false);
        _icon.SetActive(false);
        _label_Count.SetActive(false);
        _card_id.SetActive(false);
        _bet.SetActive(false);

        UILabel uIcard_id = _card_id.GetComponent<UILabel>();
        uIcard_id.text = "" + 0;
        UILabel uIlabel_Count = _label_Count.GetComponent<UILabel>();
        uIlabel_Count.text = "x" + 0;
        UISprite uIicon_Sprite = _icon.GetComponent<UISprite>();
        UISprite uIframe_Sprite = _info_frame.GetComponent<UISprite>();
        ChangeIcon(0, uIicon_Sprite, uIframe_Sprite);
    }

    /// <summary>
    /// Makes SelectedNum the current selection and redraws the info panel and buttons. A card is
    /// selectable only if the player holds it and the card table describes it; otherwise the panel
    /// is cleared, combine mode ends and the stored selection becomes -1.
    /// </summary>
    public void ChangeSelectedNum(int SelectedNum)
    {
        if (FH2Data.PlayerCardDatas.ContainsKey(SelectedNum) && FH2Data.CardListDatas.ContainsKey(SelectedNum))
        {
            _btnUse.GetComponent<UIButton>().isEnabled = true;
            _btnCombine.GetComponent<UIButton>().isEnabled = true;
            uint _coutn = FH2Data.PlayerCardDatas[SelectedNum].GetCount();
            int chipMergeNeed = FH2Data.PlayerCardDatas[SelectedNum].GetChipMergeNeed();
            _label_card_Count_UP.text = "X " + _coutn;
            _label_card_Count_Down.text = "X " + _coutn;
            _info_card_Icon.spriteName = "" + FH2Data.CardListDatas[SelectedNum].sIconName;
            _info_card_Icon.MakePixelPerfect();
            // nRank starts at 0, so rank 0 uses frame_rank_1.
            _info_card_frame.spriteName = "frame_rank_" + (FH2Data.CardListDatas[SelectedNum].nRank + 1);
            _info_card_frame.MakePixelPerfect();
            _label_card_name.text = cs_xml_data.getInstance.getStr(FH2Data.CardListDatas[SelectedNum].nCardName);
            // Type 5 cards are shown as fragments: progress bar, upper count, and the combine
            // button instead of use, enabled only once the count reaches the merge need. Example:
            // 3 held of 10 needed shows 3/10, slider 0.3, both buttons disabled; 10 of 10 leaves
            // them enabled.
            if (FH2Data.CardListDatas[SelectedNum].nType == 5)
            {
                _info_card_bar.SetActive(true);
                _info_count_up.SetActive(true);
                _info_count_down.SetActive(false);
                if (_coutn < chipMergeNeed)
                {
                    _btnUse.GetComponent<UIButton>().isEnabled = false;
                    _btnCombine.GetComponent<UIButton>().isEnabled = false;
                }
                _bCombine = true;
                _btnCombine.SetActive(true);
                _btnUse.SetActive(false);
                _info_card_bar_label.text = _coutn + "/" + chipMergeNeed;
                _info_card_bar_slider.value = (float)_coutn/(float)chipMergeNeed;
                _label_card_exposition.text = cs_xml_data.getInstance.getStr(FH2Data.CardListDatas[SelectedNum].nExposition);
            }
            else
            {
                // Any other type hides the bar, shows the lower count and the use button, and
                // leaves combine mode.
                _info_card_bar.SetActive(false);
                _info_count_up.SetActive(false);
                _info_count_down.SetActive(true);
                _bCombine = false;
                _btnCombine.SetActive(false);
                _btnUse.SetActive(true);
                _label_card_exposition.text = cs_xml_data.getInstance.getStr(FH2Data.CardListDatas[SelectedNum].nExposition);
            }  
        }
        else
        {
            _btnCombine.GetComponent<UIButton>().isEnabled = false;
            _btnUse.GetComponent<UIButton>().isEnabled = false;
            _label_card_Count_UP.text = "";
            _label_card_Count_Down.text = "";
            _info_card_Icon.spriteName = "";
            _info_card_frame.spriteName = "";
            _label_card_name.text = "";
            _label_card_exposition.text = "";
            // Only this branch resets the background sprite; a valid selection leaves it
            // unchanged.
            _info_card_bg.spriteName = "card_info";
            _info_card_bar.SetActive(false);
            _bCombine = false;
            SelectedNum = -1;
        }
        // Applied last so a lock overrides the button states set by either branch above.
        if(_bLock)
        {
            _btnCombine.GetComponent<UIButton>().isEnabled = false;
            _btnUse.GetComponent<UIButton>().isEnabled = false;
        }
        // Stored after the checks, so an invalid id is kept as -1 rather than as the value passed
        // in.
        _nSelectedNum = SelectedNum;
    }
     
    /// <summary>
    /// Exit path: same as hiding the panel; the slot lists are rebuilt on the next open.
    /// </summary>
    public void EscapeHandle()
    {
        SetVisable(false);
    }

    private GameObject bindGameObject(string path)
    {
        return GMethod.bindGameObject(_gameObj, path);
    }

    /// <summary>
    /// Reacts to two event ids only: card updates rebuild all slots, and a chip merge opens the
    /// message box. The merge payload is cast to ChiipMergeData, so dispatching that id with
    /// another payload type throws InvalidCastException.
    /// </summary>
    private void OnEvent(int eventName, System.EventArgs dataBase)
    {
        switch (eventName)
        {
            case FH2Event.TOUI_UPDATE_CARD:
                IniSlotList();
                break;
            case FH2Event.TOUI_CHIP_MERGE:
                ShowMergeMessageBox((FH2EventStruct.ChiipMergeData)dataBase);
                break;
        }
    }

    /// <summary>
    /// Fill callback for one scroll slot; indexes past the class list, such as the padding up to
    /// six rows, become empty slots. Each call also refreshes the highlight across all collected
    /// slots.
    /// </summary>
    private void UpdateSlotContent_1(Transform t, int index)
    {
        if (index < PlayerCardDatas_Class_1.Count)
        {
            int XmlId = PlayerCardDatas_Class_1[index].Value.GetXmlID();
            uint _nCount = PlayerCardDatas_Class_1[index].Value.GetCount();
            SetSlotCard(t.gameObject, XmlId, _nCount);
        }
        else
        {
            SetSlotEmpty(t.gameObject);
        }
        UpdateFrameAni();
    }
    /// <summary>
    /// Same as UpdateSlotContent_1, for class 2.
    /// </summary>
    private void UpdateSlotContent_2(Transform t, int index)
    {
        if (index < PlayerCardDatas_Class_2.Count)
        {
            int XmlId = PlayerCardDatas_Class_2[index].Value.GetXmlID();
            uint _nCount = PlayerCardDatas_Class_2[index].Value.GetCount();
            SetSlotCard(t.gameObject, XmlId, _nCount);
        }
        else
        {
            SetSlotEmpty(t.gameObject);
        }
        UpdateFrameAni();
    }
    /// <summary>
    /// Same as UpdateSlotContent_1, for class 3.
    /// </summary>
    private void UpdateSlotContent_3(Transform t, int index)
    {
        if (index < PlayerCardDatas_Class_3.Count)
        {
            int XmlId = PlayerCardDatas_Class_3[index].Value.GetXmlID();
            uint _nCount = PlayerCardDatas_Class_3[index].Value.GetCount();
            SetSlotCard(t.gameObject, XmlId, _nCount);
        }
        else
        {
            SetSlotEmpty(t.gameObject);
        }
        UpdateFrameAni();
    }

    /// <summary>
    /// Compares each slot's card_ID with the selection: the match shows its frame animation, while
    /// every other slot resets its scale and alpha tweens to the start before hiding, so a slot
    /// selected later plays from the beginning.
    /// </summary>
    private void UpdateFrameAni()
    {
        for (int i = 0; i < _info_slots.Count; i++)
        {
            GameObject _ani = GMethod.bindGameObject(_info_slots[i], "info_frameAni");
            GameObject info_id = GMethod.bindGameObject(_info_slots[i], "card_ID");
            int XmlID = int.Parse(info_id.GetComponent<UILabel>().text);
            if (XmlID == _nSelectedNum)
            {
                _ani.SetActive(true);
            }
            else
            {
                TweenScale scale = _ani.GetComponent<TweenScale>();
                scale.ResetToBeginning();
                TweenAlpha alpha = _ani.GetComponent<TweenAlpha>();
                alpha.ResetToBeginning();
                _ani.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Uses the card table's icon and rank frame when the id is known, otherwise the shard icon
    /// with frame_rank_1; nRank 2, for example, gives frame_rank_3. Both sprites are then resized
    /// to their native pixel size.
    /// </summary>
    private void ChangeIcon(int XmlID, UISprite uIicon_Sprite, UISprite uIframe_Sprite)
    {
        string spriteName = "card_shard";
        string frameName = "frame_rank_1";
        if (FH2Data.CardListDatas.ContainsKey(XmlID))
        {
            int _nRank = FH2Data.CardListDatas[XmlID].nRank;
            frameName = "frame_rank_" + (_nRank+1);
            spriteName = FH2Data.CardListDatas[XmlID].sIconName;
        }
        uIframe_Sprite.spriteName = frameName;
        uIframe_Sprite.MakePixelPerfect();
        uIicon_Sprite.spriteName = spriteName;
        uIicon_Sprite.MakePixelPerfect();
    }

    /// <summary>
    /// 使用卡片
    /// </summary>
    private void UseCard(int nUseNumber)
    {
        // Sends a request only for a card the player holds, so -1 or a card gone since the last
        // rebuild sends nothing.
        if (FH2Data.PlayerCardDatas.ContainsKey(nUseNumber))
        {
            NetSenderFH2.getInstance.sendUseCard(nUseNumber);
        }
    }

    /// <summary>
    /// Takes the merge data from the first array element.
    /// </summary>
    private void ShowMergeMessageBox(object[] data)
    {
        ShowMergeMessageBox((FH2EventStruct.ChiipMergeData)data[0]);
    }

    /// <summary>
    /// Shows the merge dialog with the resulting item in its slot through SetSlotCard, so it
    /// follows the same icon, count cap and bet rules as list slots.
    /// </summary>
    private void ShowMergeMessageBox(FH2EventStruct.ChiipMergeData data)
    {
        _messagebox.SetActive(true);
        SetSlotCard(_messagebox_info_slot, data.GetItemID(), (uint)data.GetQty());
    }

    /// <summary>
    /// Rebuilds all three lists from FH2Data. Each list gets at least six rows, so a class with 2
    /// cards shows them plus 4 empty slots, while 9 cards give 9 rows. After the scroll views are
    /// set, children from index 1 on are collected into _info_slots, skipping each Content's first
    /// child. Finally the old selection is checked again, so a card no longer held drops to no
    /// selection.
    /// </summary>
    private void IniSlotList()
    {
        _info_slots.Clear();
        PlayerCardDatas_Class_1.Clear();
        PlayerCardDatas_Class_2.Clear();
        PlayerCardDatas_Class_3.Clear();
        IniCardClass();

        int listCount_1 = PlayerCardDatas_Class_1.Count;
        int listCount_2 = PlayerCardDatas_Class_2.Count;
        int listCount_3 = PlayerCardDatas_Class_3.Count;

        if (listCount_1 < 6) { listCount_1 = 6; }
        if (listCount_2 < 6) { listCount_2 = 6; }
        if (listCount_3 < 6) { listCount_3 = 6; }


        _slots_class_1_Content.SetContent(listCount_1, UpdateSlotContent_1);
        _slots_class_2_Content.SetContent(listCount_2, UpdateSlotContent_2);
        _slots_class_3_Content.SetContent(listCount_3, UpdateSlotContent_3);

        for (int i = 1; i < bindGameObject("slots_class_1/Content").transform.childCount; i++)
        {
            _info_slots.Add(bindGameObject("slots_class_1/Content").transform.GetChild(i).gameObject);
        }
        for (int i = 1; i < bindGameObject("slots_class_2/Content").transform.childCount; i++)
        {
            _info_slots.Add(bindGameObject("slots_class_2/Content").transform.GetChild(i).gameObject);
        }
        for (int i = 1; i < bindGameObject("slots_class_3/Content").transform.childCount; i++)
        {
            _info_slots.Add(bindGameObject("slots_class_3/Content").transform.GetChild(i).gameObject);
        }

        ChangeSelectedNum(_nSelectedNum);
        UpdateFrameAni();
    }

    /// <summary>
    /// Sorts owned cards into the three classes by their type in the card table; owned cards
    /// missing from the table appear in no list. Each list is then ordered by ascending
    /// GetOrderNum; List.Sort is not stable, so cards with equal order numbers may swap places
    /// between rebuilds.
    /// </summary>
    private void IniCardClass()
    {
        foreach (KeyValuePair<int, FH2EventStruct.PlayerCardList> data in FH2Data.PlayerCardDatas)
        {
            if (FH2Data.CardListDatas.ContainsKey(data.Key))
            {
                if (FH2Data.CardListDatas[data.Key].nType == 3)
                {
                    PlayerCardDatas_Class_1.Add(data);
                }
                else if (FH2Data.CardListDatas[data.Key].nType == 2)
                {
                    PlayerCardDatas_Class_2.Add(data);
                }
                else
                {
                    PlayerCardDatas_Class_3.Add(data);
                }
            }
        }
        PlayerCardDatas_Class_1.Sort(delegate (KeyValuePair<int, FH2EventStruct.PlayerCardList> s1, KeyValuePair<int, FH2EventStruct.PlayerCardList> s2)
        {
            return (s1.Value.GetOrderNum().CompareTo(s2.Value.GetOrderNum()));
        });
        PlayerCardDatas_Class_2.Sort(delegate (KeyValuePair<int, FH2EventStruct.PlayerCardList> s1, KeyValuePair<int, FH2EventStruct.PlayerCardList> s2)
        {
            return (s1.Value.GetOrderNum().CompareTo(s2.Value.GetOrderNum()));
        });
        PlayerCardDatas_Class_3.Sort(delegate (KeyValuePair<int, FH2EventStruct.PlayerCardList> s1, KeyValuePair<int, FH2EventStruct.PlayerCardList> s2)
        {
            return (s1.Value.GetOrderNum().CompareTo(s2.Value.GetOrderNum()));
        });
    }
}
