using System;
using UnityEngine;

/// <summary>
/// Panel of one hint (IHint) on the UI layer. It closes itself after the hint's ShowSec seconds,
/// and on close it tells HintManager, which then plays the next hint.
/// </summary>
public abstract class UIBaseHintControl : UIBaseObjectControl
{
    private Action<IHint> _onClose;

    protected UIBaseHintControl(IHint hint, Action<IHint> onClose)
        : base(GameObject.Find("UILayer_Root/UILayer_Camera/UILayer_Anchor"))
    {
        HintData = hint;
        _onClose = onClose;
    }

    public IHint HintData { get; private set; }

    protected override void V_AfterShow()
    {
        base.V_AfterShow();
        if (HintData.ShowSec > 0)
        {
            CoroutineV2.Action(Close, HintData.ShowSec).Start(this);
        }
    }

    /// <summary>
    /// Hides and destroys the panel, then reports the hint as done.
    /// </summary>
    protected void Close()
    {
        Hide(true);
        Action<IHint> onClose = _onClose;
        _onClose = null;
        if (onClose != null)
        {
            onClose(HintData);
        }
    }
}
