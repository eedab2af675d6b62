/*
 * Background that finds its root object by path and starts hidden; all its scene overrides do
 * nothing.
 */
using UnityEngine;

public class FH2BGShipwreckDiscolor : FH2BackgroundBase
{
    public FH2BGShipwreckDiscolor(string path)
    {
        _main = GameObject.Find(path);
        
        OnHide();
    }

    public override void ChangeScene() { }

    public override void OnDestory() { }

    public override void ReState() { }

    public override void SetMainLevel(int level) { }

}
