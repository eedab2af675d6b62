/*
 * Defines VIP constants and one helper: the top level open in the game, numbered list entries from
 * 1 to 19 with a total and an end marker, and an auto-spin cap. IconName forms a name by appending
 * the level to a fixed prefix. DefMonthlyCard adds card types and response codes.
 */
using System;
using UnityEngine;


public class DefVIP
{
    public const int MAX_VIP_AMOUNT = 15; //遊戲中開放最高是15

    /**
     * @def Defined the number of vip levels
     */
    public const UInt32 VIP_LIST_START = 1;
    /// <summary>
    /// PAY shares the value 1 with START, so it is the first entry.
    /// </summary>
    public const UInt32 VIP_LIST_PAY = 1;
    public const UInt32 VIP_LIST_FORTUNETREE_SACING = 2;
    public const UInt32 VIP_LIST_FORTUNETREE_MAX = 3;
    public const UInt32 VIP_LIST_FREECHIPS = 4;
    public const UInt32 VIP_LIST_SLOT_BET_MAX = 5;
    public const UInt32 VIP_LIST_MACHINE = 6;
    public const UInt32 VIP_LIST_AUTOSPIN = 7;
    public const UInt32 VIP_LIST_DAYREWARD = 8;
    public const UInt32 VIP_LIST_GIFT = 9;
    public const UInt32 VIP_LIST_TIMEREWARD = 10;
    public const UInt32 VIP_LIST_EXP = 11;
    public const UInt32 VIP_LIST_WINBACK = 12;
    public const UInt32 VIP_LIST_SAVING = 13;
    public const UInt32 VIP_LIST_SAVING_MAX = 14;
    public const UInt32 VIP_LIST_GIFT_SEND = 15;
    public const UInt32 VIP_LIST_DONATE_MAX = 16;
    public const UInt32 VIP_LIST_MONTHLY_CARD = 17;
    public const UInt32 VIP_LIST_FREESPIN = 18;
    public const UInt32 VIP_LIST_JACKPOT = 19;
    public const UInt32 VIP_LIST_TOTAL = 20;

    /// <summary>
    /// END is MONTHLY_CARD at 17, so an inclusive START to END range covers 1 to 17 and stops short
    /// of FREESPIN (18) and JACKPOT (19).
    /// </summary>
    public const UInt32 VIP_LIST_END = VIP_LIST_MONTHLY_CARD;

    public const UInt32 MAX_AUTO_SPIN_TIMES = 10;
    

    public static string IconName(int vipLevel)
    {
        // Level 3 gives vip_icon_3; any int is accepted, so -1 gives vip_icon_-1.
        return "vip_icon_" + vipLevel;
    }
};


class DefMonthlyCard
{
    public const int MONTHLY_CARD_TYPE_SILVER = 0;
    public const int MONTHLY_CARD_TYPE_GOLD = 1;
    public const int MONTHLY_CARD_NUM = 2;

    //login及資料回應提供
    public const int ACK_CARD_LOGIN = 0;
    public const int ACK_CARD_LOGIN_AND_SEND_REWARD = 1;
    public const int ACK_BUY_CARD_OK = 2;
    public const int ACK_CARD_STATE = 3;

    public const int ACK_CARD_FAIL = 10;
    public const int ACK_BUY_CARD_FAIL = 11;
    public const int ACK_CARD_IS_VALID = 12;
    public const int ACK_NO_CARD_ACITVITY_DATA = 13;
    public const int ACK_CARD_ACTIVITY_NO_EXIST = 14;
};
