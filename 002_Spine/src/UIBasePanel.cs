using UnityEngine;

/// <summary>
/// The depth is set from the order given, so a larger order gives a lower panel depth.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public abstract class UIBasePanel : UIBaseObject
{
    // 設定圖層的順序
    public void SetOrder(float newOrder)
    {
        // 放在同一個UIAnchor下的panel的UICamera必須是同一個!!!
        // 不然會出現不知名錯誤
        var panel = gameObject.GetComponent<UIPanel>();
        if (panel != null)
        {
            // Child panel depths, including this panel's own, are shifted by this value, so this
            // panel ends at -newOrder and the children keep their depths relative to it.
            int offset = (int)newOrder * -1 - panel.depth;

            var UIPanel_components = gameObject.GetComponentsInChildren<UIPanel>(true);

            foreach (UIPanel uipanel in UIPanel_components)
                uipanel.depth += offset;
        }
        else
            Debug.LogError("[SetOrder] UIPanel is null");
    }
}
