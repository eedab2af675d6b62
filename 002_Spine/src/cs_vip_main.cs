/// <summary>
/// VIP names shared by the VIP screens: the kinds of VIP benefit a vipfactor.xml row can carry,
/// each with its own icon.
/// </summary>
public class cs_vip_main
{
    public class Vip_factor_icon_sign
    {
        public enum Type
        {
            None = 0,
            LevelUp,
            DailyReward,
            RewardTime,
            FreeChips,
            CoinsToWin,
            PayMore,
            Saving,
            SavingMax,
            FortuneTree,
            FortuneTreeMax,
            SlotBetMax,
            FreeSpinBet,
            AutoSpin,
            OpenMachine,
            JackPot,
            GiftSend,
            GiftGive,
            DonateMax,
            MonthlyCard,
        }
    }
}
