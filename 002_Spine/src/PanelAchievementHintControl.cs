/*
 * Builds an achievement hint from the AchievementHint's XML data: its icon, name and hint text. A
 * tap on the info button posts an Achievement message carrying the hint's achievement id to the
 * message manager, then closes the hint.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Hint of an achievement that was gained or finished; a tap opens the achievement's details.
/// </summary>
public class PanelAchievementHintControl : UIBaseHintControl
{
    PanelAchievementHint _uiHint;

    public PanelAchievementHintControl(AchievementHint hint, Action<IHint> onClose)
        : base(hint, onClose)
    {
    }

    protected override string PrefabName
    {
        get { return "share/Hint/PanelAchievementHint"; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        AchievementHint hint = (AchievementHint)HintData;
        _uiHint = (PanelAchievementHint)_uiObj;
        // The sprite name is "ach_" followed by the icon field of the XML data.
        _uiHint.SpriteIcon.spriteName = "ach_" + hint.XmlData.getIcon;
        _uiHint.LabelName.text = hint.XmlData.getName;
        _uiHint.LabelText.text = hint.XmlData.getHintText;
        // The finished marker shows only when the hint is shared with a reward.
        _uiHint.ObjFinished.SetActive(hint.ShowShareWithReward);
        _uiHint.ButtonInfo.AddEvent(OnClickInfo);
    }

    private void OnClickInfo(GameObject button)
    {
        // The message carries the achievement id alone in an ArrayList, and Close follows at once.
        cs_main.getInstance.getCsMM.addMessage((int)MessageId.Achievement, new ArrayList { ((AchievementHint)HintData).AchId });
        Close();
    }
}
