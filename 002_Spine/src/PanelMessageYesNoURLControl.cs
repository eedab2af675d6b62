/*
 * Shows a confirm and cancel message where confirm fires on press rather than on click. Both
 * answers close the message first, then report CONFIRM or CANCEL to the optional callback. The
 * callback is then cleared, so it fires only once. Unlike the plain yes/no message, no content
 * callbacks run. Escape acts as cancel.
 */
using UnityEngine;
using System.Collections;

public class PanelMessageYesNoURLControl : UIBaseMessageControl
{
    ArrayList _content;
    DelegateMsgCallback _callback;
    PanelMessageYesNoURL _uiPanel;

    public PanelMessageYesNoURLControl(ArrayList content, DelegateMsgCallback callback) : base()
    {
        _content = content;
        _callback = callback;
    }

    protected override string PrefabName { get { return "message/PanelMessageYesNoURL"; } }

    protected override void V_Create()
    {
        base.V_Create();

        _uiPanel = (PanelMessageYesNoURL)_uiObj;
        _uiPanel.BtnYes.AddEvent(OnPressYes);
        _uiPanel.BtnNo.AddEvent(OnClickNo);

        if (_content != null)
        {
            LoadMsgContent(_uiPanel.LabelContent, _content);
        }

        _uiPanel.SetOrder(DefNguiOrder.MESSAGE);
    }

    private void OnYes()
    {
        CloseMsg();
        if (_callback != null)
        {
            _callback(MsgUserResponse.CONFIRM);
            // Cleared so that a second press after closing reports nothing.
            _callback = null;
        }
    }

    private void OnNo()
    {
        CloseMsg();
        if (_callback != null)
        {
            _callback(MsgUserResponse.CANCEL);
            _callback = null;
        }
    }

    void OnPressYes(GameObject button, bool press)
    {
        Debug.LogError("OnPressYes " + press);
        // Only the press-down event confirms; the release is ignored.
        if (press)
        {
            OnYes();
        }
    }

    void OnClickNo(GameObject button)
    {
        OnNo();
    }

    public override void EscapeHandle()
    {
        OnNo();
    }
}
