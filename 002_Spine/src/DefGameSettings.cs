/// <summary>
/// Holds two constant sets, bonus-game types and scatter types, each numbered from 1.
/// </summary>
class DefBonusGameType
{
    public const int Normal = 1;
    public const int Simplify = 2;
}

class DefScatterType
{
    public const int ThreeScatterInLine = 1;
    public const int ThreeScatterInLineWithGame = 2;
}
