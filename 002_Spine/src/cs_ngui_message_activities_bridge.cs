/*
 * Opens another view, chosen by the activity's getParam1, as soon as the panel is created, and
 * closes itself on common notice 1048. A value of 5 opens the daily board, 1 sends notice 1041
 * with a single false argument, 8 sends notice 1058, and any other value opens nothing.
 */
using LitJson;
using System.Collections;
using UnityEngine;

/// <summary>
/// 任務/活動資訊橋接頁
/// Data:2019.06.07
/// </summary>
public class cs_ngui_message_activities_bridge : cs_ngui_base
{
    #region data_obj
    private ActivityDataXml _data = null;
    #endregion

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="data"></param>
    public cs_ngui_message_activities_bridge(ActivityDataXml data)
        : base(true, false)
    {
        _prefabName = "message/panel_message_activities_bridge";
        _data = data;
        attachObesrvCb(CommonObs.Instance);
    }

    override protected void V_Create()
    {
        doOpenView();
    }

    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Every window event is reported handled, so no event from this panel is left unhandled.
        return true;
    }

    override protected void V_OnNguiBridge(
        Subject suject,
        int notify_kind,
        ArrayList args)
    {
        if (SubjectKind.COMMON == suject.getSubjectKind())
        {
            switch (notify_kind)
            {
                case 1048:
                    {
                        // The panel closes through clearMessage directly, with no hideMsg step.
                        cs_main.getInstance.getCsMM.clearMessage();
                        break;
                    }
            }
        }
    }

    override protected void V_postVisible(bool isVisible)
    {
        if (isVisible == true)
        {
        }
    }

    override protected void V_Destroy()
    {
    }

    /// <summary>
    /// 搜尋資料決定打開頁面
    /// </summary>
    private void doOpenView()
    {
        // The list is filled only for value 1; value 8 passes null instead.
        ArrayList arg = new ArrayList();

        switch (_data.getParam1)
        {
            case 5:
                {
                    cs_main.getInstance.getCsDailyRank.openDailyBoradUI();
                    break;
                }
            case 1:
                {
                    arg.Add(false);
                    CommonSubject.Instance.SubjectNotify(1041, arg);
                    break;
                }
            case 8:
                {
                    CommonSubject.Instance.SubjectNotify(1058, null);
                    break;
                }
        }
    }
}
