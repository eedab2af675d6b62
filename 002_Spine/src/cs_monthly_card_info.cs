/*
 * Data holder for one monthly card's reward counts, slot level limit and spin count.
 */
using UnityEngine;

public class cs_monthly_card_info
{
    public int ReceivedRewardCount;
    public int RemainRewardCount;
    public int SlotLvLimitOff;
    public int SlotSpinCount;
}
