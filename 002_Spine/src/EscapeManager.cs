using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back-key stack. Open windows register themselves; on Escape the most recently registered
/// visible window gets EscapeHandle, which closes it and unregisters it. cs_main creates the one
/// instance and calls Update every frame. A loading page pauses the handling until it hides.
/// </summary>
public class EscapeManager
{
    private static EscapeManager _instance;
    private List<IOldNGUIBase> _registers = new List<IOldNGUIBase>();
    private bool _paused;

    public EscapeManager()
    {
        // Windows that registered before cs_main made its instance stay registered.
        if (_instance != null)
        {
            _registers.AddRange(_instance._registers);
            _paused = _instance._paused;
        }
        _instance = this;
    }

    public static EscapeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                new EscapeManager();
            }
            return _instance;
        }
    }

    public void Register(IOldNGUIBase wnd)
    {
        if (wnd == null || _registers.Contains(wnd))
        {
            return;
        }
        _registers.Add(wnd);
    }

    public void Unregister(IOldNGUIBase wnd)
    {
        _registers.Remove(wnd);
    }

    public void ClearAllRegisters()
    {
        _registers.Clear();
    }

    public bool IsExistenceRegister()
    {
        return _registers.Count > 0;
    }

    public void PauseHandle()
    {
        _paused = true;
    }

    public void ContinueHandle()
    {
        _paused = false;
    }

    public void Update()
    {
        if (_paused || !Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        for (int i = _registers.Count - 1; i >= 0; i--)
        {
            IOldNGUIBase wnd = _registers[i];
            if (wnd.visible)
            {
                wnd.EscapeHandle();
                return;
            }
        }
    }
}
