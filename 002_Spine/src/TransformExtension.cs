/*
 * Child-clearing helpers for Transform. ExRemoveAllChildren destroys every direct child
 * GameObject, and ExRemoveAllUIChildren has each active UIBaseObject below the parent, except one
 * on the parent itself, destroy itself through its UIControl.
 */
using UnityEngine;

/// <summary>
/// Transform 擴充方法
/// </summary>
public static class TransformExtension
{
    /// <summary>
    /// 移除所有子節點
    /// </summary>
    /// <param name="parent"></param>
    public static void ExRemoveAllChildren(this Transform parent)
    {
        if (parent == null || parent.childCount == 0)
        {
            return;
        }

        // Object.Destroy takes effect at the end of the frame, so enumerating the children while
        // destroying them is unaffected.
        foreach (Transform trans in parent)
        {
            Object.Destroy(trans.gameObject);
        }
    }

    /// <summary>
    /// 移除所有子節點
    /// </summary>
    /// <param name="parent"></param>
    public static void ExRemoveAllUIChildren(this Transform parent)
    {
        if (parent == null)
        {
            return;
        }

        parent.GetComponentsInChildren<UIBaseObject>().ForEach(x => { if (x.transform != parent) x.UIControl.Destroy(); });
    }
}
