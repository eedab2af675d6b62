/*
 * Drives the item-card bag: a fixed grid of card slots, an info panel for the selected card, a
 * countdown clock, and use/cancel/destroy/info buttons. V_Create wires the buttons, builds the
 * slots and creates an idle one-second timer. SetBagInfo fills the slots from cs_main's
 * itemCardListData and selects the active or last-remembered card. Selecting a slot moves the
 * highlight frame and sends client action 65/1 with the card id. SetCardInfo receives a packed
 * argument list with the card's details, fills the panel, starts the countdown and decides which
 * button shows. The button handlers use _selectCardIndex and send action 65 with sub-codes 2 to 5,
 * keeping cs_main's selectCardIndex and selectCardID in step so the selection can be restored
 * after the list is refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

/// <summary>
/// View component whose fields hold the bag's grid, info-panel widgets, buttons and clock.
/// </summary>
public class ObjectBag : UIBaseObject
{
    public UIGrid GridList;

    public UILabel _card_info_label;

    public UILabel _card_info_content;

    public UISprite _card_info_front;

    public UIButtonClickEx _btn_use_itemcard;

    public UIButtonClickEx _btn_cancel_card;

    public UIButtonClickEx _btn_destory_card;

    public UIButtonClickEx _btn_show_item_bag_info;

    /// <summary>
    /// Highlight frame that OnSelectItem moves over the selected slot.
    /// </summary>
    public GameObject _sprite_frame;

    public UILabel _label_note;

    public UILabel _label_clock;

    public GameObject _sprite_exclamationmark;
}

public class ObjectBagControl : UIBaseObjectControl
{
    /// <summary>
    /// Twelve slots created in V_Create; a slot's index equals its card's position in
    /// itemCardListData.
    /// </summary>
    private List<ObjectItemCardControl> _items = new List<ObjectItemCardControl>();
    private ObjectBag _objBag;
    private PELMEVOTimer _updateTimer;
    /// <summary>
    /// Index of the card whose info was last requested; every button handler reads itemCardListData
    /// at this index.
    /// </summary>
    private int _selectCardIndex;
    private int _leftTime; //剩餘道具時間

    private float _bagtimer = 0.0f;

    public ObjectBagControl(GameObject parnet) : base(parnet) { }

    protected override string PrefabName
    {
        get { return "share/PlayerInfo/ObjectBag"; }
    }

    public ObjectBag ObjBag
    {
        get { return _objBag; }
    }

    protected override void V_Create()
    {
        _objBag = _uiObj as ObjectBag;
        _objBag._btn_use_itemcard.AddEvent(OnClickUseCard);
        _objBag._btn_cancel_card.AddEvent(OnClickCancelCard);
        _objBag._btn_destory_card.AddEvent(OnClickDestroyCard);
        _objBag._btn_show_item_bag_info.AddEvent(OnClickShowItemBagInfo);

        // The timer calls OnDecSec each second; after setup it is left stopped and only counts
        // once StartTimer runs.
        _updateTimer = new PELMEVOTimer();
        _updateTimer.Elapsed += OnDecSec;
        _updateTimer.Interval = 1000;
        _updateTimer.Enabled = true;
        _updateTimer.Stop();

        // Each slot reports its own index to OnSelectItem when clicked or selected.
        for (int i = 0; i < 12; ++i)
        {
            ObjectItemCardControl objItemCard = new ObjectItemCardControl(_objBag.GridList.gameObject, i, OnSelectItem);
            objItemCard.Create().Show();
            _items.Add(objItemCard);
        }
        _objBag.GridList.Reposition();

        // Builds the empty-state note: a yellow first line in NGUI color tags, then three plain
        // lines.
        _objBag._label_note.text =
            "[FFFF00]" +
            cs_xml_data.getInstance.getStr(9532) +
            "[-]" + '\n' +
            cs_xml_data.getInstance.getStr(9528) + '\n' +
              cs_xml_data.getInstance.getStr(9529) + '\n' +
              cs_xml_data.getInstance.getStr(9530);

        // Starts in the no-card state, with the note and exclamation mark visible and the card
        // details hidden.
        InitCardInfo(false);
    }

    public void SetBagInfo(int itemCardCount)
    {
        // set bag info
        for (int i = 0, size = cs_main.getInstance.itemCardListData.Count; i < size; ++i)
        {
            // Cards beyond the twelfth are not shown, and slots past the end of the list are not
            // cleared here.
            if (i < _items.Count)
                _items[i].SetData(cs_main.getInstance.itemCardListData[i]);
        }

        Vector3 pos = Vector3.one;
        // If the card the player has in use is in the list, its position becomes the remembered
        // index. Selecting it moves the frame and requests its info.
        if (isItemCardExist(cs_player_self_data.getInstance.itemCardID))
        {
            List<cs_item_card_data> items;
            items = cs_main.getInstance.itemCardListData;
            for (int i = 0; i < items.Count; ++i)
            {
                if (items[i].ID == cs_player_self_data.getInstance.itemCardID)
                {
                    cs_main.getInstance.selectCardIndex = i;
                }
            }
            if (cs_main.getInstance.selectCardIndex < _items.Count)
                _items[cs_main.getInstance.selectCardIndex].Select();
            else
                _objBag._sprite_frame.SetActive(false);
        }
        else if (cs_main.getInstance.selectCardIndex > -1 && cs_main.getInstance.selectCardIndex < cs_main.getInstance.itemCardListData.Count && cs_main.getInstance.selectCardIndex < _items.Count)
        {
            _items[cs_main.getInstance.selectCardIndex].Select();
        }
        else
        {
            _objBag._sprite_frame.SetActive(false);
        }
    }

    public void SetCardInfo(System.Collections.ArrayList args)
    {
        // Expected argument order: card id, XML id, count, time-up flag, seconds left, reward
        // count, rewards. Each cast unboxes, so a boxed value of another type throws.
        uint itemCardID = (uint)args[0];
        int itemCardXmlID = (int)args[1];
        int itemCardCount = (int)args[2];
        bool isItemCardTimeUp = (bool)args[3];
        uint itemCardLeftTime = (uint)args[4];
        int reward_count = (int)args[5];
        cs_reward_info_data[] rewards = (cs_reward_info_data[])args[6];

        cs_item_card_data_xml itemCardInfo = cs_xml_data.getInstance.getItemCardData(itemCardXmlID);

        _objBag._card_info_label.text = cs_xml_data.getInstance.getStr(itemCardInfo.name_id);

        _objBag._card_info_content.text = string.Empty;

        // A VIP requirement shows a yellow label plus the string at 5140 + vip_min; vip_min 3
        // reads string 5143.
        if (itemCardInfo.vip_min != 0)
        {
            _objBag._card_info_content.text +=
                "[FFFF00]" +
                cs_xml_data.getInstance.getStr(9535) +
                " [-]"
                + cs_xml_data.getInstance.getStr(5140 + itemCardInfo.vip_min) +
                "  ";
        }


        if (itemCardInfo.bet_max != 0)
        {
            _objBag._card_info_content.text +=
                "[FFFF00]" +
                cs_xml_data.getInstance.getStr(9534) +
                " [-]" + itemCardInfo.bet_max.ToString();
        }

        // The newline is added only when a VIP or bet line was written, so the title never starts
        // with a blank line.
        if (_objBag._card_info_content.text != string.Empty)
        {
            _objBag._card_info_content.text += '\n';
        }

        _objBag._card_info_content.text += cs_xml_data.getInstance.getStr(itemCardInfo.title_id);

        _objBag._card_info_front.spriteName = itemCardInfo.icon_id;

        // This also hides all four buttons, so exactly one choice below turns its button back on.
        InitCardInfo(true);

        if (itemCardInfo.life_limited == 0)
        {
            StopTimer();
            _objBag._label_clock.gameObject.SetActive(false);
        }
        else
        {
            // With 0 seconds left the expired text shows at once, and the timer's first tick then
            // brings up the destroy button.
            _leftTime = (int)itemCardLeftTime;
            if (itemCardLeftTime > 0)
            {
                _objBag._label_clock.text = cs_xml_data.getInstance.getStr(9703)
                    + "\n" + GMethod.getTimeFromSec(itemCardLeftTime);
            }
            else
            {
                _objBag._label_clock.text = cs_xml_data.getInstance.getStr(9703)
                    + "\n" + cs_xml_data.getInstance.getStr(9536);

            }
            StartTimer(_leftTime);
            _objBag._label_clock.gameObject.SetActive(true);
        }

        // The card now in use gets Cancel. An expired time-limited card gets Destroy. Any other
        // card gets Use, plus the info button when it belongs to no game (game_id 0).
        if (cs_player_self_data.getInstance.itemCardID == (long)itemCardID)
        {
            _objBag._btn_cancel_card.gameObject.SetActive(true);
        }
        else if (itemCardInfo.life_limited > 0 && itemCardLeftTime == 0)
        {
            _objBag._btn_destory_card.gameObject.SetActive(true);
        }
        else
        {
            _objBag._btn_use_itemcard.gameObject.SetActive(true);
            if (itemCardInfo.game_id == 0)
            {
                _objBag._btn_show_item_bag_info.gameObject.SetActive(true);
            }
        }
    }

    private void OnSelectItem(int index)
    {
        _objBag._sprite_frame.transform.position = _items[index].UIObj.transform.position;
        _objBag._sprite_frame.SetActive(true);
        ShowCardInfo(index);
    }

    private void ShowCardInfo(int cardIndex)
    {
        // A slot with no card requests nothing and leaves _selectCardIndex unchanged, although the
        // frame has already moved there.
        if (cardIndex < cs_main.getInstance.itemCardListData.Count)
        {
            _selectCardIndex = cardIndex;
            cs_net_sender.getInstance.sendClientAction(65, 1, (int)cs_main.getInstance.itemCardListData[cardIndex].ID);
        }
    }

    public void Reset()
    {
        _items.ForEach(x => x.Reset());
        StopTimer();
    }

    /// <summary>
    /// true shows the card details and hides the note; false does the opposite. All action buttons
    /// are hidden in both cases.
    /// </summary>
    public void InitCardInfo(bool showType)
    {
        _objBag._card_info_front.gameObject.SetActive(showType);
        _objBag._card_info_label.gameObject.SetActive(showType);
        _objBag._card_info_content.gameObject.SetActive(showType);
        _objBag._btn_use_itemcard.gameObject.SetActive(false);
        _objBag._btn_cancel_card.gameObject.SetActive(false);
        _objBag._btn_destory_card.gameObject.SetActive(false);
        _objBag._btn_show_item_bag_info.gameObject.SetActive(false);
        _objBag._label_note.gameObject.SetActive(!showType);
        _objBag._sprite_exclamationmark.SetActive(!showType);
        _objBag._label_clock.gameObject.SetActive(showType);
    }

    void ShowBtnDestoryItemCard()
    {
        _objBag._btn_use_itemcard.gameObject.SetActive(false);
        _objBag._btn_cancel_card.gameObject.SetActive(false);
        _objBag._btn_destory_card.gameObject.SetActive(true);
        _objBag._btn_show_item_bag_info.gameObject.SetActive(false);
    }

    /// <summary>
    /// Linear search by card id; a null list counts as not found.
    /// </summary>
    bool isItemCardExist(int cardID)
    {
        List<cs_item_card_data> itemsData;
        itemsData = cs_main.getInstance.itemCardListData;
        if (itemsData != null)
        {
            for (int i = 0; i < itemsData.Count; ++i)
            {
                if (itemsData[i].ID == cardID)
                {
                    return true;
                }
            }
            return false;
        }
        return false;
    }

    #region UIBaseObjectControl

    protected override void V_PostVisible(bool isVisible, object[] param)
    {
        base.V_PostVisible(isVisible, param);
        if (isVisible)
        {

        }
        else
        {
            // Hiding the panel returns it to the empty state and drops the highlight.
            InitCardInfo(false);
            _objBag._sprite_frame.SetActive(false);
        }
    }

    #endregion

    ///// UI Events

    public void OnDecSec(object source, ElapsedEventArgs e)
    {
        // The label shows _leftTime before it is decremented. With 3 seconds left, SetCardInfo
        // shows 3, the ticks show 3, 2 and 1, and the next tick shows expiry and the destroy
        // button.
        if (_leftTime > 0)
        {
            _objBag._label_clock.text = cs_xml_data.getInstance.getStr(9703) +
                "\n" + GMethod.getTimeFromSec(_leftTime);
            _leftTime--;
            // Stopping and starting again restarts a full one-second interval before the next
            // tick.
            _updateTimer.Stop();
            _updateTimer.Interval = 1000;
            _updateTimer.Start();
        }
        else
        {
            _objBag._label_clock.text = cs_xml_data.getInstance.getStr(9703)
                + "\n" + cs_xml_data.getInstance.getStr(9536);
            ShowBtnDestoryItemCard();
        }
    }

    void StartTimer(int time)
    {
        _leftTime = time;
        _updateTimer.Start();
    }

    void StopTimer()
    {
        // Clearing _leftTime means a later tick would go straight to the expired branch.
        _leftTime = 0;
        _updateTimer.Stop();
    }

    void OnClickUseCard(GameObject button)
    {
        cs_item_card_data cardData = cs_main.getInstance.itemCardListData[_selectCardIndex];
        cs_item_card_data_xml cardXmlData = cs_xml_data.getInstance.getItemCardData(cardData.xmlID);

        // Cards tied to no game are used at once. The selection is kept only if more copies
        // remain, so the slot is not reselected after its last copy is used.
        if (cardXmlData.game_id == 0)
        {
            cs_net_sender.getInstance.sendClientAction(65, 2, (int)cardData.ID);

            if (cs_main.getInstance.itemCardListData[_selectCardIndex].count > 1)
            {
                cs_main.getInstance.selectCardIndex = _selectCardIndex;
                cs_main.getInstance.selectCardID = cs_main.getInstance.itemCardListData[_selectCardIndex].ID;
            }
            else
            {
                cs_main.getInstance.selectCardIndex = -1;
                cs_main.getInstance.selectCardID = 0;
            }
        }
        else if (cs_main.getInstance.getPM.scene_name == "_InGameLottery" ||
                    cs_main.getInstance.getPM.scene_name == "_InGameHorseBet" ||
                    cs_main.getInstance.getPM.scene_name == "_InGameHorseRacing" ||
                    cs_main.getInstance.getPM.scene_name == "_InGameRoulette" ||
                    cs_main.getInstance.getPM.scene_name == "_InGameBlackjack" ||
                    cs_main.getInstance.getPM.scene_name == "_InGameBingo" ||
                    cs_main.getInstance.getPM.scene_name == "_InGameScratch" ||
                    (cs_lobby_main.getInstance != null && cs_lobby_main.getInstance.getNguiSelectTable2.panelGameObj.activeSelf) ||
                    (cs_lobby_main.getInstance != null && cs_lobby_main.getInstance.getNguiBingoLobby.panelGameObj.activeSelf)
                    )
        {

            // In the listed game scenes or lobby panels, a game card is not sent to the server.
            // Instead an MT_ITEM_CARD_OPEN_UI message carrying its theme id is queued.
            ArrayList obj = new ArrayList();
            obj.Add(cardXmlData.theme_id);
            cs_main.getInstance.getCsMM.addMessage((int)(CSMsgType.MT_ITEM_CARD_OPEN_UI), obj, MsgUniqueType.NORMAL);

        }
        else
        {
            // In any other scene, game cards are used directly and stay selected whatever their
            // count.
            cs_net_sender.getInstance.sendClientAction(65, 2, (int)cardData.ID);
            cs_main.getInstance.selectCardIndex = _selectCardIndex;
            cs_main.getInstance.selectCardID = cs_main.getInstance.itemCardListData[_selectCardIndex].ID;
        }
    }

    void OnClickDestroyCard(GameObject button)
    {
        // Sub-code 3 destroys the card; like cancel, it clears the global selection.
        cs_net_sender.getInstance.sendClientAction(65, 3, (int)cs_main.getInstance.itemCardListData[_selectCardIndex].ID);
        cs_main.getInstance.selectCardIndex = -1;
        cs_main.getInstance.selectCardID = 0;
    }

    void OnClickCancelCard(GameObject button)
    {
        cs_net_sender.getInstance.sendClientAction(65, 4, (int)cs_main.getInstance.itemCardListData[_selectCardIndex].ID);
        cs_main.getInstance.selectCardIndex = -1;
        cs_main.getInstance.selectCardID = 0;
    }

    void OnClickShowItemBagInfo(GameObject button)
    {
        // Unlike the other actions, the info request sends the card's XML id rather than its
        // instance id.
        cs_net_sender.getInstance.sendClientAction(65, 5, cs_main.getInstance.itemCardListData[_selectCardIndex].xmlID);
    }
}
