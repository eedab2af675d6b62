/*
 * Declares the bonus game base as abstract and forces every subclass to supply its own lifecycle
 * steps and auto-end score handling.
 */
using UnityEngine;

public abstract class cs_AbstractBonusGameBase : cs_BonusGameBase
{

    public abstract override void Create();
    public abstract override void Play();
    public abstract override void End();
    public abstract override void Close();
    public abstract override void Reset();
    public abstract override void SetAutoEndScore();

}
