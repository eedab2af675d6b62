/// <summary>
/// Numbers of the Mario 3 table: the show types of a flip-card result (the server's result type)
/// and the celebration states whose frame delay the manager looks up (2 big win, 3 jackpot,
/// 5 mega win, as in cs_mario_manager_base).
/// </summary>
public class cs_mario_Number
{
    public enum eFlipCardShowType
    {
        kNoShow = 0,
        kBasicShow = 1,
        kTrain = 2,
        kOnceMore = 3,
        kAgainOnceFirst = 4,
        kFreeLightStart = 5,
        kFreeLightRun = 6,
        kFreeLightEnd = 7,
        KJackPotPerform = 8,
        kJackPotPerformEnd = 9,
    }

    public enum eNGUIButtonState
    {
        eSpin = 2,
        eAgainOnce = 3,
        eGamble0 = 5,
    }
}
