/*
 * Panel fields for the level-up message. SwitchTitle, SwitchActiveUnlockTxt and
 * SwitchActiveLabelClose are indexed by the control's message type (0 level up, 1 next level).
 * SwitchBg and every position switch are indexed by size (0 small, 1 big). The grid holds the
 * unlock icons, and the labels show the level, the unlock bet, the time reward and the auto-close
 * text.
 */
using UnityEngine;

public class PanelMessageLevelUp : UIBasePanel
{
    public UIButtonClickEx ButtonOk;

    [HeavyDutyInspector.Comment("等級", HeavyDutyInspector.CommentType.Information)]
    public UILabel LabelMainLevel;

    [HeavyDutyInspector.Comment("解鎖", HeavyDutyInspector.CommentType.Information)]
    public UIGrid GridUnlockSlot;
    public UILabel LabelUnlockBet;
    public UILabel LabelUnlockTimeReward;

    [HeavyDutyInspector.Comment("自動關閉文字", HeavyDutyInspector.CommentType.Information)]
    public UILabel LabelClose;
    
    [HeavyDutyInspector.Comment("切換開關 (0:升級 1:下一級)", HeavyDutyInspector.CommentType.Information)]
    public UISwitchActive SwitchTitle;
    public UISwitchActive SwitchActiveUnlockTxt;
    public UISwitchActive SwitchActiveLabelClose;

    [HeavyDutyInspector.Comment("切換開關 (0:小 1:大)", HeavyDutyInspector.CommentType.Information)]
    public UISwitchActive SwitchBg;
    public UISwitchPosition SwitchPositionTitle;
    public UISwitchPosition SwitchExpPos;
    public UISwitchPosition SwitchPositionUnlockTxt;
    public UISwitchPosition SwitchPositionReadyUnlockTxt;
    public UISwitchPosition SwitchUnlockBet;
    public UISwitchPosition SwitchUnlockTimeReward;
    public UISwitchPosition SwitchLabelClose;
    public UISwitchPosition SwitchButton;
}
