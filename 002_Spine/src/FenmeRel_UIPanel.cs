/*
 * Keeps the cs_ngui_base given to BindBridgeWnd and hands each aNguiEvent that reaches
 * OnFenmeRelForwardMessage to its onNguiWndEvent. Events that arrive before binding are dropped.
 */
using UnityEngine;

#region FenmeRel_UIPanel

[ExecuteInEditMode]
[AddComponentMenu("NGUI/FenmeRel/FenmeRel_UIPanel")]
public class FenmeRel_UIPanel : MonoBehaviour
{
    /// <summary>
    /// bridge 到主專案 script
    /// </summary>
    private cs_ngui_base _bridgeWnd = null;

    #region BridgeWnd
    /// <summary>
    /// 把事件委派轉到主專案的 script
    /// </summary>
    /// <param name="bridgeWnd"></param>
    public void BindBridgeWnd(cs_ngui_base bridgeWnd)
    {
        _bridgeWnd = bridgeWnd;
    }

    void OnFenmeRelForwardMessage(aNguiEvent e)
    {
        if ( _bridgeWnd == null )
        {
            return;
        }

        _bridgeWnd.onNguiWndEvent(e);
    }
    #endregion
}
#endregion
