/// <summary>
/// Scene names (DefSceneName) under the names of the GM tool.
/// </summary>
public class DefScene
{
    /// <summary>
    /// Each constant is a string copied from DefSceneName at compile time, so a scene named through
    /// this class always uses the same text as DefSceneName.
    /// </summary>
    public const string _LOGIN = DefSceneName.LOGIN;
    public const string _LOBBY = DefSceneName.LOBBY;
    /// <summary>
    /// _INGAME_V is the plain IN_GAME scene; the game-specific scenes follow it.
    /// </summary>
    public const string _INGAME_V = DefSceneName.IN_GAME;
    public const string _INGAME_MARIO = DefSceneName.IN_GAME_MARIO;
    public const string _INGAME_NINE_SQUARE = DefSceneName.IN_GAME_NINESQUARE;
    public const string _INGAME_BLACKJACK = DefSceneName.BLACKJACK;
    /// <summary>
    /// The names here and in DefSceneName do not always match: _INGAME_LAT holds the roulette
    /// scene, and _INGAME_CANDYPLANET further down holds the cluster scene.
    /// </summary>
    public const string _INGAME_LAT = DefSceneName.IN_GAME_ROULETTE;
    public const string _INGAME_FIVE_POKER = DefSceneName.IN_GAME_5POKER;
    public const string _INGAME_PACHISLOT = DefSceneName.IN_GAME_PACHISLOT;
    public const string _INGAME_MATCH3 = DefSceneName.IN_GAME_MATCH3;
    public const string _INGAME_BINGO = DefSceneName.IN_GAME_BINGO;
    public const string _INGAME_CLASSIC = DefSceneName.IN_GAME_Classic;
    public const string _INGAME_SCRATCH = DefSceneName.IN_GAME_SCRATCH;
    public const string _INGAME_MATCH4 = DefSceneName.IN_GAME_MATCH4;
    public const string _INGAME_SUPEREIGHT = DefSceneName.IN_GAME_SUPEREIGHT;
    public const string _INGAME_MONOPOLY = DefSceneName.IN_GAME_MONOPOLY;
    public const string _INGAME_FH2 = DefSceneName.IN_GAME_FISHHUNTER2;
    public const string _INGAME_CANDYPLANET = DefSceneName.IN_GAME_CLUSTER;
}
