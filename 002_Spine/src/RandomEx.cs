using UnityEngine;

/// <summary>
/// Random numbers on the engine's generator; integer upper bounds are exclusive.
/// </summary>
public static class RandomEx
{
    public static int GetInt(int min, int max)
    {
        return Random.Range(min, max);
    }

    public static float GetFloat(float min, float max)
    {
        return Random.Range(min, max);
    }

    public static T GetOne<T>(T[] items)
    {
        return items[GetInt(0, items.Length)];
    }
}
