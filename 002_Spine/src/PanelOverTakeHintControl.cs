/*
 * Builds the overtake hint from an OverTakeHint. A face control shows the friend's avatar, and
 * labels show the friend's name and the new rank. The close button closes the hint.
 */
using System;
using UnityEngine;

/// <summary>
/// Hint that the player has overtaken a friend in the ranking.
/// </summary>
public class PanelOverTakeHintControl : UIBaseHintControl
{
    PanelOverTakeHint _uiHint;
    ObjectFaceControl _face;

    public PanelOverTakeHintControl(OverTakeHint hint, Action<IHint> onClose)
        : base(hint, onClose)
    {
    }

    protected override string PrefabName
    {
        get { return "share/Hint/PanelOverTakeHint"; }
    }

    protected override void V_Create()
    {
        base.V_Create();
        OverTakeHint hint = (OverTakeHint)HintData;
        _uiHint = (PanelOverTakeHint)_uiObj;
        // The face control is created and shown before SetData gives it the friend's data.
        _face = new ObjectFaceControl(_uiHint.PointFace, ObjectFaceControl.GotoType.None);
        _face.Create().Show();
        _face.SetData(hint.FriendData);
        // Null characters are trimmed from both ends of the name before it is shown.
        _uiHint.LabelName.text = hint.FriendData.getName().Trim('\0');
        _uiHint.LabelRank.text = hint.Rank.ToString();
        _uiHint.ButtonClose.AddEvent(x => Close());
    }
}
