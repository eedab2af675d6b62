/// <summary>
/// Background music of the scene change screen.
/// </summary>
public class Def
{
    public class CsMusic
    {
        public const int BASE = 2;
    }
}
