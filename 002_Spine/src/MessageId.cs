/// <summary>
/// Message ids of cs_g_message_manager.addMessage. Ids 2, 4, 5, 6 (cs_ngui_message_0) and 8 are
/// handled as numbers; the numbered callers use the values given here.
/// </summary>
public enum MessageId
{
    NoCoinsPanel = 0,           // yes / no
    NoCoinsLottery = 1,         // yes only
    Generic = 3,
    Achievement = 40,
    Item = 41,
    LevelUp = 50,
    VipUp = 51,
    GetRewardTournament = 53,
    FreeSpinEnd = 60,           // free spin count, win
    TypeBigWin = 61,
    TypeJackpot = 62,
    FeverUp = 63,
    TypeMegaWin = 65,
    FreeSpinAutoEnd = 66,
    Activities = 80,
    Activities_Adjust = 81,
    LuckyPay = 82,
    LuckyPayNoReward = 83,
    coinsToWinBack = 84,
    rankBonusInfo = 85,
    rankBonus = 86,
    friendReqest = 87,
    textPayStore = 88,          // cheque: bet id, jackpot, hit grades
    rank_bonus_club = 89,
    rank_bonus_club_info = 90,
    clubUnlock = 91,            // shown on reaching level 15
    scratchReward = 92,
    racingFirstLoginEnd = 93,
    racingLogoutEnd = 94,
    TournamentSpinEnd = 101,
    TournamentLucky = 102,
    getItemCard = 103,
    getItemCardInfo = 104,
    billing = 105,
    itemCardAlert = 106,
    BossFightReward = 107,
    TypeGrandWin = 108,
    TypeMinorWin = 109,
    RouletteReward = 110,
    TypeMajorWin = 112,
    TakeAllGifts = 113,
    TypeMachineGrandJackpot = 114,
    TypeMachineMajorJackpot = 115,
    TypeMachineMinorJackpot = 116,
    TypeMachineMiniJackpot = 117,
    TypeMachineMJP5Jackpot = 118,
    mjBingoReward = 120,
    fishhunter_reward = 121,
    xiangqimj_reward = 122,
    unionsbattle_pickinfo = 123,
    unionsbattle_reward = 124,
}
