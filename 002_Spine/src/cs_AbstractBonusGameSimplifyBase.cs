using UnityEngine;

/// <summary>
/// Base of the simplified bonus games, which play over the slot table instead of replacing it:
/// like cs_AbstractBonusGameBase, each game must give its own create, play, end, close, reset and
/// skip scoring.
/// </summary>
public abstract class cs_AbstractBonusGameSimplifyBase : cs_BonusGameBase
{
    public abstract override void Create();
    public abstract override void Play();
    public abstract override void End();
    public abstract override void Close();
    public abstract override void Reset();
    public abstract override void SetAutoEndScore();
}
