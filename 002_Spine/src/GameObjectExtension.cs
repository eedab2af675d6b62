/*
 * GameObject helpers for building and clearing UI hierarchies. ExAddChild clones a source object
 * under a parent, reapplies the source's local transform, and moves UI-layer descendants onto the
 * parent's layer. The two remove methods forward to the Transform extensions after a null check.
 * The width and depth helpers walk the UIWidgets under the parent.
 */
using UnityEngine;

/// <summary>
/// GameObject 擴充方法
/// </summary>
public static class GameObjectExtension
{
    /// <summary>
    /// 新增子節點
    /// </summary>
    /// <param name="childObj">用來產生子節點的物件</param>
    /// <param name="childActive">是否啟用</param>
    /// <returns></returns>
    public static GameObject ExAddChild(this GameObject obj, GameObject childObj, bool childActive = true)
    {
        if (childObj == null)
        {
            Debug.LogError("ExAddChild : 找不到要新增的對象");
            return null;
        }
        // Setting transform.parent keeps the clone's world position, so local scale, position and
        // rotation are then copied from the source to place it relative to the new parent.
        GameObject childNode = (GameObject)UnityEngine.Object.Instantiate(childObj);
        childNode.transform.parent = obj.transform;
        childNode.transform.localScale = childObj.transform.localScale;
        childNode.transform.localPosition = childObj.transform.localPosition;
        childNode.transform.localRotation = childObj.transform.localRotation;
        childNode.SetActive(childActive);
        // Only the root's layer is compared. When it differs, descendants on the UI3D or UI layer
        // move to the parent's layer and other layers stay as they are.
        if (childNode.layer != obj.layer)
        {
            Transform[] ayTransforms = childNode.GetComponentsInChildren<Transform>();
            foreach (var trans in ayTransforms)
            {
                switch (trans.gameObject.layer)
                {
                    case (int)GameConst.unity_layer.UI3D:
                    case (int)GameConst.unity_layer.UI:
                        trans.gameObject.layer = obj.layer;
                        break;
                }
            }
        }
        return childNode;
    }

    /// <summary>
    /// 移除所有子節點
    /// </summary>
    /// <param name="parent"></param>
    public static void ExRemoveAllChildren(this GameObject parent)
    {
        if (parent == null)
        {
            return;
        }

        parent.transform.ExRemoveAllChildren();
    }

    /// <summary>
    /// 移除所有子節點
    /// </summary>
    /// <param name="parent"></param>
    public static void ExRemoveAllUIChildren(this GameObject parent)
    {
        if (parent == null)
        {
            return;
        }

        parent.transform.ExRemoveAllUIChildren();
    }

    /// <summary>
    /// 取得所有子物件的width加總
    /// </summary>
    /// <param name="offset">偏移量</param>
    /// <returns></returns>
    public static int ExGetAllChildrenWidth(this GameObject parent, int offset = 0)
    {
        var width = offset;
        // Without the includeInactive flag, inactive widgets are skipped; e.g. offset 10 with
        // widths 100 and 50 gives 160.
        foreach (var uiWidget in parent.GetComponentsInChildren<UIWidget>())
        {
            width += uiWidget.width;
        }

        return width;
    }

    /// <summary>
    /// 改變所有子物件的Depth
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="offset">偏移量</param>
    public static void ExOffsetAllChildrenDepth(this GameObject parent, int offset = 0)
    {
        // Passing true includes inactive widgets, so hidden ones shift by the same offset and keep
        // their order relative to visible ones.
        foreach (UIWidget uiWidget in parent.GetComponentsInChildren<UIWidget>(true))
        {
            uiWidget.depth += offset;
        }
    }
}
