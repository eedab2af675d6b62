/// <summary>
/// Data-only record of a monthly card's shown values: type, slot unlock, spins, prices, rewards,
/// VIP rates and day count.
/// </summary>
public class cs_monthly_card_ui_info
{
    public int CardType;
    public int SlotLevelLimitOff;
    public int SlotSpinCount;
    public double BuyMoney;
    public double RawMoney;
    public int VipRateForMoney;
    public double DayLoginReward;
    public double DayLoginRawReward;
    public int VipRateForReward;
    public int MaxDays;
}
