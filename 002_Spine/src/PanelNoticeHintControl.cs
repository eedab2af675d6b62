using System;
using UnityEngine;

/// <summary>
/// Hint of an activity notice (a reward to collect, a boss showing up); a tap opens the activity.
/// </summary>
public class PanelNoticeHintControl : UIBaseHintControl
{
    PanelNoticeHint _uiHint;

    public PanelNoticeHintControl(NoticeHint hint, Action<IHint> onClose)
        : base(hint, onClose)
    {
    }

    protected override string PrefabName
    {
        get { return "share/Hint/PanelNoticeHint"; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        NoticeHint hint = (NoticeHint)HintData;
        _uiHint = (PanelNoticeHint)_uiObj;
        _uiHint.LabelContent.text = hint.GetContent();
        _uiHint.LabelButton.text = cs_xml_data.getInstance.GetStrV2(hint.BtnStrId);
        _uiHint.ButtonGo.AddEvent(OnClickGo);
    }

    private void OnClickGo(GameObject button)
    {
        cs_main.getInstance.getActivityMng.OpenActUIFromNo(((NoticeHint)HintData).ActivtiyId, 0);
        Close();
    }
}
