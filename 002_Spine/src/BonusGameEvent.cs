using UnityEngine;

/// <summary>
/// An event a bonus-game object posts to its listener: an id and its arguments.
/// </summary>
public class BonusGameEvent
{
    public BonusGameEvent(int eventID, object[] param)
    {
        EventID = eventID;
        Params = param;
    }

    public int EventID { get; private set; }
    public object[] Params { get; private set; }
}

/// <summary>
/// Base of the bonus-game object wrappers: Init when the game starts, End when it ends.
/// </summary>
public abstract class ABonusGameObjectBase
{
    public abstract void Init(params object[] param);

    public abstract void End(params object[] param);
}

/// <summary>
/// A bonus-game object that can be pressed and switched on and off.
/// </summary>
public interface IBonusGameEventButton
{
    bool ButtonEnable { get; set; }

    void OnPress();
}

/// <summary>
/// Put on an SM2 text sprite: plays the animation named after the current language file, so the
/// text shows in that language.
/// </summary>
public class FenmeRel_SM2_Localization : MonoBehaviour
{
    void Start()
    {
        PackedSprite sprite = GetComponent<PackedSprite>();
        if (sprite != null)
        {
            sprite.PlayAnim(GMethod.getLanguageFileName());
        }
    }
}
