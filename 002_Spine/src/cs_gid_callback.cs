using System.Collections.Generic;

/// <summary>
/// Pending GID requests: each callback waits under the key its request carried, and runs once
/// when the reply with that key arrives.
/// </summary>
public class cs_gid_callback
{
    public delegate void DelegateFormat(uint accID, string GID);

    private static cs_gid_callback _instance;
    private readonly Dictionary<uint, DelegateFormat> _callbacks = new Dictionary<uint, DelegateFormat>();

    public static cs_gid_callback GetInstance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new cs_gid_callback();
            }
            return _instance;
        }
    }

    public void SetCallBack(uint key, DelegateFormat callback)
    {
        _callbacks[key] = callback;
    }

    public void OnCallBack(uint key, uint accID, string GID)
    {
        DelegateFormat callback;
        if (_callbacks.TryGetValue(key, out callback))
        {
            _callbacks.Remove(key);
            if (callback != null)
            {
                callback(accID, GID);
            }
        }
    }
}
