/*
 * Abstract base for scene backgrounds. Subclasses set _main to their root object and may track a
 * level in _mainlv, and the base shows, hides and exposes both.
 */
using UnityEngine;

public abstract class FH2BackgroundBase
{
    protected GameObject _main;
    protected int _mainlv;


    public abstract void SetMainLevel(int level);

    public abstract void ChangeScene();

    public abstract void ReState();

    public abstract void OnDestory();


    public virtual int GetMainLevel()
    {
        return _mainlv;
    }

    public virtual GameObject GetMain()
    {
        return _main;
    }

    /// <summary>
    /// Needs _main to be set; the subclass constructors assign it before they call OnHide.
    /// </summary>
    public virtual void OnShow()
    {
        _main.SetActive(true);
    }

    public virtual void OnHide()
    {
        _main.SetActive(false);
    }
}
