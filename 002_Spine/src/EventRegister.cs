using System;
using System.Collections.Generic;

/// <summary>
/// Base of the data registers: listeners subscribe per event type and Invoke calls them in order
/// with the arguments.
/// </summary>
public class EventRegister
{
    private Dictionary<int, List<Action<object[]>>> _events = new Dictionary<int, List<Action<object[]>>>();

    public void Add(int type, Action<object[]> callback)
    {
        List<Action<object[]>> list;
        if (!_events.TryGetValue(type, out list))
        {
            list = new List<Action<object[]>>();
            _events.Add(type, list);
        }
        list.Add(callback);
    }

    public void Remove(int type, Action<object[]> callback)
    {
        List<Action<object[]>> list;
        if (_events.TryGetValue(type, out list))
        {
            list.Remove(callback);
        }
    }

    public void Invoke(int type, params object[] args)
    {
        List<Action<object[]>> list;
        if (_events.TryGetValue(type, out list))
        {
            // A listener may unsubscribe while being called.
            foreach (Action<object[]> callback in list.ToArray())
            {
                callback(args);
            }
        }
    }
}

/// <summary>
/// Event types shared by the data registers (same numbers as their UpdateType_* constants).
/// </summary>
public static class RegisterType
{
    public const int Update = 0;
    public const int InfoTime = 1;
    public const int ShowRedPoint = 2;
}

/// <summary>
/// Event types listened for on ActivityDataRegister.
/// </summary>
public static class EventParameters
{
    /// <summary>
    /// Activity state changed.
    /// </summary>
    public const int AS = ActivityDataRegister.UpdateType_State;
}
