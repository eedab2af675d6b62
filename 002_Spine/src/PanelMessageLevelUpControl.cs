/*
 * Builds the level-up message in one of two modes. LevelUp shows the reached level and what it
 * unlocks, while NextLevel previews what the following level unlocks, using locked icons. V_Create
 * turns on the mode's switches and fills the content. When shown, LevelUp mode starts an
 * auto-close countdown label; after showing, it briefly disables OK before revealing the unlock
 * icons. Closing a LevelUp message also fires a discount-purchase trigger.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PanelMessageLevelUpControl : UIBaseMessageControl
{
    /// <summary>
    /// These values double as switch indices for the title, unlock text and close label.
    /// </summary>
    public enum Type
    {
        LevelUp     = 0,
        NextLevel
    }

    public enum Size
    {
        Small,
        Big
    }

    private PanelMessageLevelUp _levelupPanel;
    private Type _type;
    /// <summary>
    /// Icons created by CreateUnlockSlot, kept so that V_AfterShow can play their unlock.
    /// </summary>
    private List<ObjectLevelUpIconControl> _unlockIcon;

    private int _level;

    public PanelMessageLevelUpControl(Type type, int level) : base()
    {
        _type = type;
        _level= level;
        _unlockIcon = new List<ObjectLevelUpIconControl> ();
    }

    protected override string PrefabName { get { return "message/Level/PanelMessageLevelUp"; } }

    protected override void V_Create()
    {
        base.V_Create();

        _levelupPanel = (PanelMessageLevelUp)_uiObj;
        _levelupPanel.ButtonOk.AddEvent(OnClickOk);
        _levelupPanel.SwitchTitle.Switch((int)_type);
        _levelupPanel.SwitchActiveUnlockTxt.Switch((int)_type);
        _levelupPanel.SwitchActiveLabelClose.Switch((int)_type);

        switch (_type)
        {
            case Type.LevelUp  : UpdateLevelUp();   break;
            case Type.NextLevel: UpdateNextLevel(); break;
        }

        _levelupPanel.SetOrder(DefNguiOrder.MESSAGE);
    }

    protected override void V_PostVisible(bool isVisible, params object[] param)
    {
        if (isVisible)
        {
            if (_type == Type.LevelUp)
            {
                // Formats the value that DelayCancel passes in into the close label text; only
                // LevelUp mode gets this countdown, and it runs on the panel object.
                CoroutineV2.Single(DelayCancel((x) => {
                    _levelupPanel.LabelClose.text = string.Format(cs_xml_data.getInstance.getStr(11213), x);
                })).Start(_uiObj);
            }
        }
    }

    protected override void V_AfterShow()
    {
        // Runs only when this level unlocks at least one table: OK is disabled for 0.25 seconds,
        // then re-enabled while every icon switches to its open lock.
        if (_type == Type.LevelUp &&
            _unlockIcon.Count > 0)
        {
            CoroutineV2.Serial(
                CoroutineV2.Action(()=> {
                    _levelupPanel.ButtonOk.Interactable =false;
                }),
                CoroutineV2.WaitTime(0.25f),
                CoroutineV2.Action(()=> {
                    _levelupPanel.ButtonOk.Interactable = true;
                    _unlockIcon.ForEach(x=> {
                        x.PlayUnlock();
                    });
                })
            ).Start();
        }
    }

    private void UpdateLevelUp()
    {
        _levelupPanel.LabelMainLevel.text = _level.ToString();

        // A level that unlocks no table uses the small layout; otherwise the big one is used.
        var slots = GetUnlockSlot(_level);
        CreateUnlockSlot(slots, false);
        UpdateSize((slots.Count == 0)? Size.Small:Size.Big);

        _levelupPanel.LabelUnlockTimeReward.text = GetUnlockTimeReward(_level).ExFormatNumberWithComma();
        _levelupPanel.LabelUnlockBet       .text = "BET:" + GetUnlockBet(_level).ExTransferToBMK();
    }

	private void UpdateNextLevel()
    {
        // Next-level mode looks everything up for level + 1. For example, at level 9 it shows
        // level 10's tables, bet and reward, and creates their icons locked.
        var nextLevel = _level + 1;        
		CreateExp(_level, nextLevel);        

        var slots     = GetUnlockSlot(nextLevel);
        CreateUnlockSlot(slots, true);
        UpdateSize((slots.Count == 0) ? Size.Small : Size.Big);

        _levelupPanel.LabelUnlockTimeReward.text = GetUnlockTimeReward(nextLevel).ExFormatNumberWithComma();
        _levelupPanel.LabelUnlockBet       .text = "BET:" + GetUnlockBet(nextLevel).ExTransferToBMK();
    }

    /// <summary>
    /// Every layout switch gets the same index, so all items move together between the small and
    /// big positions.
    /// </summary>
    private void UpdateSize(Size size)
    {
        var sizeID = (int)size;
        _levelupPanel.SwitchPositionTitle    .Switch(sizeID);
        _levelupPanel.SwitchExpPos           .Switch(sizeID);
        _levelupPanel.SwitchPositionUnlockTxt.Switch(sizeID);
        _levelupPanel.SwitchPositionReadyUnlockTxt.Switch(sizeID);
        _levelupPanel.SwitchBg               .Switch(sizeID);
        _levelupPanel.SwitchUnlockBet        .Switch(sizeID);
        _levelupPanel.SwitchUnlockTimeReward .Switch(sizeID);
        _levelupPanel.SwitchLabelClose       .Switch(sizeID);
        _levelupPanel.SwitchButton           .Switch(sizeID);
    }

    private void CreateUnlockSlot(List<SlotTableData> datas, bool isLock)
    {
        foreach (var data in datas)
        {
            // Clicking any icon clears the messages through this callback before its table opens.
            var icon = new ObjectLevelUpIconControl(_levelupPanel.GridUnlockSlot.gameObject, 
                                                    isLock,
                                                    ()=> {
                cs_main.getInstance.getCsMM.clearMessage();
            });
            icon.Create().Show();
            icon.SetData(data);
            _unlockIcon.Add(icon);
        }
        _levelupPanel.GridUnlockSlot.Reposition();
    }

    private void CreateExp(int level, int nextLevel)
    {
        var xml = cs_xml_data.getInstance;
        var diff = xml.getLevelUpExp(nextLevel) - xml.getLevelUpExp(level);
        var now = cs_player_self_data.getInstance.full_show_info.main_exp - xml.getLevelUpExp(level);
        var rate = (float)(now / diff);
        if (rate > 1) rate = 1;
    }

    /// <summary>
    /// Walks down from the given level until it finds level data with a positive reward, and
    /// returns that reward. For example, if level 12 has none and level 11 has 500, the result is
    /// 500.
    /// </summary>
    private int GetUnlockTimeReward(int level)
    {
        var reward = 0;
        while (reward == 0)
        {
            var xml = cs_xml_data.getInstance.getLevelData(level);
            if (xml != null && xml.getReward > 0)
            {
                reward = xml.getReward;
            }
            level--;
        }
        return reward;
    }

    /// <summary>
    /// Starts from 1 and keeps the largest bet among condition-1 entries whose lv is at most the
    /// level. For example, entries lv 5 bet 100 and lv 10 bet 500 give 100 at level 7.
    /// </summary>
    private int GetUnlockBet(int level)
    {
        int bet = 1;
        var betSettings = cs_xml_data.getInstance.GetBetSettingData(3, 0);
        foreach (var item in betSettings)
        {
            if (item.condition == 1)
            {
                if (level >= item.lv && ((int)item.bet) > bet)
                {
                    bet = (int)item.bet;
                }
            }
        }

        return bet;
    }

    /// <summary>
    /// Wraps each entry returned for the level in a SlotTableData; no entries yields an empty list.
    /// </summary>
    private List<SlotTableData> GetUnlockSlot(int level)
    {
        var slots = new List<SlotTableData> ();
        var xmlSlots = cs_xml_data.getInstance.GetSlotDatasByLevel(level);
        foreach(var item in xmlSlots)
        {
            slots.Add(new SlotTableData(item));
        }

        return slots;
    }

    /// <summary>
    /// The base close runs first; only LevelUp messages fire the discount trigger, so closing a
    /// next-level preview does not.
    /// </summary>
    protected override void CloseMsg()
    {
        base.CloseMsg();
        if (_type == Type.LevelUp)
        {
            DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_1);
        }
    }

    protected void OnClickOk(GameObject button)
    {
        CloseMsg();
    }
}
