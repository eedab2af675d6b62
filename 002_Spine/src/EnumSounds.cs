/// <summary>
/// Sound effects of the bonus games (bonus_{n}).
/// </summary>
public class EnumSounds
{
    public enum ItemSound
    {
        BonusGameAniSound1 = 1,
    }
}
