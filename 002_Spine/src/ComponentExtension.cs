using UnityEngine;

/// <summary>
/// GameObject / Component 擴充方法：依子節點路徑綁定、複製元件 (the same work as GMethod's helpers)
/// </summary>
public static class ComponentExtension
{
    /// <summary>
    /// 依路徑取得子節點；找不到時回傳 null
    /// </summary>
    public static GameObject bindGameObject(this GameObject parent, string path)
    {
        return GMethod.bindGameObject(parent, path);
    }

    /// <summary>
    /// 取得路徑上子節點的元件；路徑必須存在
    /// </summary>
    public static T bindComponent<T>(this GameObject parent, string path) where T : Component
    {
        return GMethod.bindComponent<T>(parent, path);
    }

    /// <summary>
    /// 在 dest 上加一個同類型的元件，並複製原元件的 public 欄位
    /// </summary>
    public static Component CopyComponent(this Component original, GameObject dest)
    {
        return GMethod.CopyComponent(original, dest);
    }
}
