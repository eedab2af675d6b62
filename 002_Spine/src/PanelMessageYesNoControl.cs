/*
 * Shows a confirm and cancel message. Confirm runs the enter content callback, closes, may start a
 * room change, then reports CONFIRM to the optional callback. Cancel runs the cancel content
 * callback, closes, makes several main-object calls and a daily quest notification with id 1005,
 * then reports CANCEL. Escape acts as cancel.
 */
using UnityEngine;
using System.Collections;

public class PanelMessageYesNoControl : UIBaseMessageControl
{
    ArrayList _content;
    /// <summary>
    /// This callback is optional and is cleared after its first call, so a response is reported at
    /// most once.
    /// </summary>
    DelegateMsgCallback _callback;
    PanelMessageYesNo _uiPanel;

    public PanelMessageYesNoControl(ArrayList content, DelegateMsgCallback callback) : base()
    {
        _content = content;
        _callback = callback;
    }

    protected override string PrefabName { get { return "message/PanelMessageYesNo"; } }

    protected override void V_Create()
    {
        base.V_Create();

        _uiPanel = (PanelMessageYesNo)_uiObj;
        _uiPanel.BtnYes.AddEvent(OnClickYes);
        _uiPanel.BtnNo.AddEvent(OnClickNo);

        if (_content != null)
        {
            LoadMsgContent(_uiPanel.LabelContent, _content);
        }

        _uiPanel.SetOrder(DefNguiOrder.MESSAGE);
    }

    private void OnYes()
    {
        EnterMsgCallback(_content);
        CloseMsg();

        // Runs after the message has closed, and applies only when the current table's game id is
        // 4 and the second content entry equals 9058; the room-change flag is set before another
        // room is tried.
        if (cs_player_self_data.getInstance.table_Info.game_id == 4 && _content != null && _content.Count > 1)
        {
            // Skipped when the content has fewer than two entries; the second entry is
            // assumed to be a boxed int.
            int msgId = (int)_content[1];
            if (msgId == 9058)
            {
                cs_main.getInstance.getCsBjc.isChangeRoom = true;
                cs_main.getInstance.getCsBjc.tryJoinOtherRoom();
            }
        }

        if (_callback != null)
        {
            _callback(MsgUserResponse.CONFIRM);
            _callback = null;
        }
    }

    private void OnNo()
    {
        // Cancel runs its content callback before closing, the same order confirm uses.
        CancelMsgCallback(_content);
        CloseMsg();
        cs_main.getInstance.CancelInGameToChangeScene();
        cs_main.getInstance.getActivityMng.CloseDailyRankLoading();
        DailyQuestSubject.Instance.SubjectNotify(1005, (ArrayList)null);
        if (_callback != null)
        {
            _callback(MsgUserResponse.CANCEL);
            _callback = null;
        }
    }

    void OnClickYes(GameObject button)
    {
        OnYes();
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
