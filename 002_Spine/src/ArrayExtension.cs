/*
 * Array helpers for text output and combining. ExJoin renders each element with ToString and
 * writes "null" for null arrays and null elements before joining. ExIsNullOrEmpty is the guard
 * that ForEach uses to skip null or empty input, and ExAddRange returns a new array holding both
 * inputs in order.
 */
using System;

/// <summary>
/// Array 擴充方法
/// </summary>
public static class ArrayExtension
{
    /// <summary>
    /// 像String.Join一樣將陣列內的每個元素用指定分隔符號做串聯
    /// </summary>
    /// <param name="array"></param>
    /// <param name="separator">分隔符號</param>
    /// <returns></returns>
    public static string ExJoin<T>(this T[] array, string separator)
    {
        // A null array yields the text "null" rather than an empty string, so the output still
        // tells it apart from an empty array.
        if (array == null)
        {
            return "null";
        }

        if (array.Length == 0)
        {
            return string.Empty;
        }

        if (separator == null)
        {
            separator = string.Empty;
        }

        int arrayLen = array.Length;
        string[] tempStrings = new string[arrayLen];

        for (int index = 0; index < arrayLen; index++)
        {
            // Null elements become "null" because calling ToString on them would throw; e.g. {1,
            // null, 3} joined with "," gives "1,null,3".
            tempStrings[index] = array[index] == null
                                    ? "null"
                                    : array[index].ToString();
        }

        return string.Join(separator, tempStrings);
    }

    /// <summary>
    /// 檢查陣列是否為空或null
    /// </summary>
    /// <returns></returns>
    public static bool ExIsNullOrEmpty<T>(this T[] array)
    {
        return array == null || array.Length == 0;
    }

    /// <summary>
    /// 合併陣列
    /// </summary>
    /// <returns></returns>
    public static T[] ExAddRange<T>(this T[] array1, T[] array2)
    {
        // Both arrays must be non-null. The result is always a fresh array: lengths 2 and 3 give 5
        // slots, with array2 starting at index 2.
        T[] result = new T[array1.Length + array2.Length];

        array1.CopyTo(result, 0);
        array2.CopyTo(result, array1.Length);

        return result;
    }

    /// <summary>
    /// For Each的實作
    /// </summary>
    /// <param name="array">目標陣列</param>
    /// <param name="callback"></param>
    public static void ForEach<T>(this T[] array, Action<T> callback)
    {
        if (array.ExIsNullOrEmpty()) return;

        for (int i = 0; i < array.Length; i++)
            callback(array[i]);
    }
}
