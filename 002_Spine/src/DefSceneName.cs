/// <summary>
/// Unity scene names for login, lobby, loading, scene change and each in-game variant, plus a test
/// for whether a given name is a game scene.
/// </summary>
internal class DefSceneName
{
  public const string LOGIN = "_Login";
  public const string LOBBY = "_Lobby";
  public const string IN_GAME = "_InGame";
  public const string IN_GAME_MARIO = "_InGameMario";
  public const string IN_GAME_ROULETTE = "_InGameRoulette";
  public const string IN_GAME_NINESQUARE = "_InGameNineSquare";
  public const string IN_GAME_5POKER = "_InGame5Poker";
  public const string IN_GAME_LOTTERY = "_InGameLottery";
  public const string LOADING = "_Loading";
  public const string BLACKJACK = "_InGameBlackjack";
  public const string IN_GAME_PACHISLOT = "_InGamePachiSlot";
  public const string IN_GAME_MATCH3 = "_InGameMatch3";
  public const string IN_GAME_BINGO = "_InGameBingo";
  public const string IN_GAME_Classic = "_InGameClassic";
  public const string IN_GAME_SCRATCH = "_InGameScratch";
  public const string IN_GAME_HORSERACING = "_InGameHorseRacing";
  public const string IN_GAME_HORSEBET = "_InGameHorseBet";
  public const string IN_GAME_PAYLINEMAG = "_InGamePaylineMag";
  /// <summary>
  /// The Match4 constant holds the DiamondStardust scene name, so the constant name and the scene
  /// name differ.
  /// </summary>
  public const string IN_GAME_MATCH4 = "_InGameDiamondStardust";
  public const string IN_GAME_SUPEREIGHT = "_InGameSuperEight";
  public const string IN_GAME_MONOPOLY = "_InGameMonopoly";
  public const string IN_GAME_MJBINGO = "_InGameMJBingo";
  public const string IN_GAME_FISHHUNTER = "_InGameFishHunter";
  public const string IN_GAME_XIANGQIMJ = "_InGameXiangqiMJ";
  public const string IN_GAME_FISHHUNTER2 = "_InGameFishHunter2";
  public const string IN_GAME_CLUSTER = "_InGameCluster";
  public const string CHANGE_SENCE_MAIN = "_ChangeSence";

  /// <summary>
  /// Returns false only for the login, lobby, loading and change-scene names. Any other string
  /// counts as in game, including null, an empty string or an unknown name: for example "_Lobby"
  /// gives false, while "_InGameBingo" gives true.
  /// </summary>
  public static bool IsInGame(string sceneName)
  {
    switch (sceneName)
    {
      case LOGIN:
      case LOBBY:
      case LOADING:
      case CHANGE_SENCE_MAIN:
        return false;
      default:
        return true;
    }
  }
}
