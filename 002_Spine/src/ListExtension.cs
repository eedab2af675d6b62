using System;
using System.Collections.Generic;

/// <summary>
/// List 擴充方法
/// </summary>
public static class ListExtension
{
    /// <summary>
    /// 新增不為null的物件到List中
    /// </summary>
    /// <param name="list"></param>
    /// <param name="item"></param>
    public static void ExAdd<T>(this IList<T> list, T item)
    {
        // Skips null and items already in the list. Contains is linear, so each add costs O(n).
        if (item != null && !list.Contains(item))
        {
            list.Add(item);
        }
    }

    /// <summary>
    /// 新增不重複的物件到List中
    /// </summary>
    /// <param name="list"></param>
    /// <param name="item"></param>
    public static bool ExAddNoRepeat<T>(this IList<T> list, T item)
    {
        if (list.Contains(item))
        {
            return false;
        }
        else
        {
            list.Add(item);
            return true;
        }
    }

    /// <summary>
    /// 移除指定位置的物件,並傳回被移除的物件
    /// </summary>
    /// <param name="index">位置</param>
    public static T ExRemoveAt<T>(this IList<T> list, int index)
    {
        // Throws ArgumentOutOfRangeException for a bad index, before anything is removed.
        T removeThing = list[index];
        list.RemoveAt(index);
        return removeThing;
    }

    /// <summary>
    /// 檢查List中的物件是否有在另一個List中 (交集)
    /// 兩個list中的物件都必須實作 IEquatable 並實作 Equals 與 HashCode
    /// </summary>
    /// <param name="list"></param>
    /// <param name="targetList"></param>
    /// <returns></returns>
    public static Boolean ExContainsWithList<T>(this IList<T> list, IList<T> targetList)
    {
        // True on the first shared item. An empty list gives false, and the cost is O(n·m).
        for (int i = 0; i < list.Count; i++)
        {
            if (targetList.Contains(list[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 打亂順序 (Fisher-Yates, in place; works on arrays too)
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }
}
