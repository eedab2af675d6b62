/*
 * Holds the shared data for in-app purchases and a small ranking list. cs_purchase_def maps
 * numeric pay-item IDs to store product ID strings, and those strings to price text. Its static
 * helpers turn a group ID or store item type into the base offset for item IDs, and turn an item
 * ID back into a whole-number price. In these tables each item ID is an offset plus its rounded
 * price, so the maps and helpers agree only while new entries follow that pattern.
 * cs_buying_purchase_data and cs_purchase_data carry the callbacks and numbers for one purchase,
 * and cs_rank_data_list keeps a fixed pool of rank entries that OnUpdate and ClearData mark as
 * filled or empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Carries the callbacks and identifiers for one purchase in progress. The string IDs start as
/// empty strings rather than null, so they can be read or concatenated before any step fills them.
/// </summary>
public class cs_buying_purchase_data
{
    public StartPurchaseFun onStart;
    public MdpCreateFun onMdpCreate;
    public MdpFinishFun onMdpFinish;
    public int PayItemDataID;
    public string purchaseID = string.Empty;
    public string UJTradeID = string.Empty;
    public string UJAppData = string.Empty;
    public string TPOrderNO = string.Empty;
    public string TPVerifyJson = string.Empty;
}

/// <summary>
/// Plain record of one purchasable entry's numbers. Every field is public and defaults to zero or
/// false, and nothing here checks ranges. dwSPCheckCode and dwRemainSec are unsigned, so they
/// cannot hold negative values.
/// </summary>
public class cs_purchase_data
{
    public int        nID;          //´¡¼Æ¤°ID
    public int        nPayEventID;  //­pŞG¨Æ¥óID
    public int        nBuyType;     //¤ÏÜ÷,¸ğª÷¸ü­pŞG,®x¯u­pŞG
    public int        nBuyCount;
    public int        nBuyBonus;
    public int        nTotalBuyCount;
    public int        nPrice;       //»İ¤§ø­ .
    public bool       bIsOnSale;    //¼Ê¯i
    public uint    dwSPCheckCode;  //ºŞ¥Õ³]¤
    public uint     dwRemainSec;   //¸Ñ³]­ 
    public int      nParam;        //­Óµh­Ê¤À°Ñ¼Æ - ¥Ñª{Â@Á¨ ; ´«¤e­pŞG¨ú¥NMsgPurchaseÁÇtV¥Î 
}

/// <summary>
/// Holds pay-item constants, lookup tables and helpers. Every member is static or const, so it is
/// used through the type name.
/// </summary>
public class cs_purchase_def
{
    public const int  PAYITEM_BUYTYPE_POINT = 0;
    public const int PAYITEM_BUYTYPE_MONEY = 12;
    /// <summary>
    /// Resolves to {100, 101, 102} because the middle entry reads
    /// ACCESS_MONEY_POINT_SPCC_COUNT_LUCKYDAY_MONEY_5, which is 101. A const can be referenced
    /// before its declaration. This array and the three FIRST_TOTAL arrays below each have three
    /// entries, so indexes 0 to 2 are valid in all four.
    /// </summary>
    public readonly static int[] FIRST_ID = { 100, ACCESS_MONEY_POINT_SPCC_COUNT_LUCKYDAY_MONEY_5, 102 };
    public readonly static int[] FIRST_TOTAL_COINS = { 1800000, 16000000, 90000000 };
    public readonly static int[] FIRST_TOTAL_CASH = { 18, 120, 540 };
    public readonly static int[] FIRST_TOTAL_DISCOUNT = { 67, 75, 80 };

    /// <summary>
    /// First-pay access points take 1 to 3, the coin bank ones take 5 and 6, and the marbles one
    /// takes 11. No constants are defined for the values in between.
    /// </summary>
    public const int ACCESS_MONEY_POINT_SPCC_FIRST_PAY_MONEY_1 = 1;   //¹s­pŞG¥]1
    public const int ACCESS_MONEY_POINT_SPCC_FIRST_PAY_MONEY_2 = 2;   //¹s­pŞG¥]2
    public const int ACCESS_MONEY_POINT_SPCC_FIRST_PAY_MONEY_3 = 3;   //¹s­pŞG¥]3

    public const int ACCESS_MONEY_POINT_SPCC_COINBANK1 = 5;   //¼ú¤F­pŞG 14.99
    public const int ACCESS_MONEY_POINT_SPCC_COINBANK2 = 6;   //¼ú¤F­pŞG 24.99

    public const int ACCESS_MONEY_POINT_SPCC_MARBLES = 11;    //¦sŞâ­pŞG­pŞG€jÁÇ"=11"

    /// <summary>
    /// LUCKYDAY_MONEY_10 is 100 and LUCKYDAY_MONEY_5 is 101, so the numeric order runs opposite to
    /// the suffixes.
    /// </summary>
    public const int ACCESS_MONEY_POINT_SPCC_COUNT_LUCKYDAY_MONEY_5 = 101;
    public const int ACCESS_MONEY_POINT_SPCC_COUNT_LUCKYDAY_MONEY_10 = 100;
    /// <summary>
    /// Each BEGIN/END or MIN/MAX pair bounds a block of access point values: 200 to 299, 300 to
    /// 399, 600 to 849 and 1000 to 1499. Of these, only DISCOUNT_PURCHASE_MIN is read in this
    /// class, as the Discount offset in GetPayitemIDOffsetByPurchaseType.
    /// </summary>
    public const int ACCESS_MONEY_POINT_SPCC_SEVENDAY_BEGIN = 200;
    public const int ACCESS_MONEY_POINT_SPCC_SEVENDAY_END = 299;
    public const int ACCESS_MONEY_POINT_SPCC_LEVELBANK_BEGIN = 300;
    public const int ACCESS_MONEY_POINT_SPCC_LEVELBANK_END = 399;
    public const int ACCESS_MONEY_POINT_SPCC_DAYLOGINWHEEL = 400;
    public const int ACCESS_MONEY_POINT_SPCC_DAYLOGINWHEEL_50 = 401;
    public const int ACCESS_MONEY_POINT_SPCC_DAYLOGINWHEEL_100 = 402;

    public const int ACCESS_MONEY_POINT_SPCC_WHEELCARNIVAL_NORMAL = 410;
    public const int ACCESS_MONEY_POINT_SPCC_WHEELCARNIVAL_MEGA = 411;
    public const int ACCESS_MONEY_POINT_SPCC_WHEELCARNIVAL_EPIC = 412;

    /// <summary>
    /// MONTHLYCARD_100 is 500 and MONTHLYCARD_25 is 599, the two ends of the 500 block.
    /// </summary>
    public const int ACCESS_MONEY_POINT_SPCC_MONTHLYCARD_100 = 500;
    public const int ACCESS_MONEY_POINT_SPCC_MONTHLYCARD_25 = 599;
    public const int ACCESS_MONEY_POINT_SPCC_DAILY_PURCHASE_MIN = 600;
    public const int ACCESS_MONEY_POINT_SPCC_DAILY_PURCHASE_MAX = 849;

    public const int ACCESS_MONEY_POINT_SPCC_DISCOUNT_PURCHASE_MIN = 1000;
    public const int ACCESS_MONEY_POINT_SPCC_DISCOUNT_PURCHASE_MAX = 1499;

    /*¸ínÆ[­pyÈ¤è­pŞG°_©l­È*/
    public const int FORTUMO_PAYITEM_ID = 105;           //¤åµ{­qÁÊ¶u¸¹
    public const int FORTUMO_PAYITEM_TOTAL_COINS = 1000000;  //¤åµ{­qÁÊ¶u¸¹ùé¥i¦o¨ì¶ç¤»¹¯
    public const int FORTUMO_PAYITEM_TOTAL_CASH = 5;        //¤åµ{­qÁÊ¶u¸¹¦u¥i¦o­È

    //          ¤ÏÅÜID­pG¦WºÙ
    public const int PAYWAY_GROUPID_NO_EVENT = 1; //¨S¦³¨Æ¥óªº groupID
    /// <summary>
    /// The event group IDs run from 200000003 to 200000014, with 200000011 and 200000012 not
    /// assigned here. GetPayitemIDOffset gives each group listed here its own item ID offset.
    /// </summary>
    public const int PAYWAY_GROUPID_WALKCASH = 200000003;              //­pyÈ¤Ï«ä­pŞG
    public const int  PAYITEM_GROUPID_COINBANK = 200000004;              //¥]2 ­¿«ä­pŞG
    public const int  PAYITEM_GROUPID_DAILYBANK = 200000005;              //¥]1 ¤é«ä­pŞG
    public const int  PAYITEM_GROUPID_LEVELBANK = 200000006;              //¥]3 ¸ğª÷«ä­pŞG
    public const int  PAYITEM_GROUPID_DAILYWHEEL = 200000007;              //¤é½í½L
    public const int PAYITEM_GROUPID_MONTHLYCARD = 200000008;            //­pyÈ¤è¤ë«ä
    public const int  PAYITEM_GROUPID_CARNIVALWHEEL = 200000009;              //­­nh½L
    public const int  PAYITEM_GROUPID_DAILYPURCHASE = 200000010;            //­pyÈ¤è­­¨î­pG
    public const int PAYITEM_GROUPID_DISCOUNTPURCHASE= 200000013;            //¤ñ°£²¥±`­pG
    public const int PAYITEM_GROUPID_MARBLES = 200000014;            //¦sŞâ­pG

    /// <summary>
    /// Item IDs are an offset plus the price rounded to whole units. The plain items use offset 0,
    /// so ITEM_US25 is 25 for a 24.99 price.
    /// </summary>
    public const int ITEM_US2 = 2;
    public const int ITEM_US5 = 5;
    public const int ITEM_US10 = 10;
    public const int ITEM_US25 = 25;
    public const int ITEM_US50 = 50;
    public const int ITEM_US100 = 100;
    public const int ITEM_US200 = 200;

    /// <summary>
    /// First-pay items use offset 1000, the Discount store type offset, so ITEM_FIRST_PAY_US20 is
    /// 1000 + 20 for 19.99.
    /// </summary>
    public const int ITEM_FIRST_PAY_US3	= 1003;
    public const int ITEM_FIRST_PAY_US20 = 1020;
    public const int ITEM_FIRST_PAY_US90 = 1090;

    /// <summary>
    /// Lucky items use offset 10000, the Lucky store type offset, so ITEM_LUCKY_PAY_US5 is 10000 +
    /// 5 for 4.99.
    /// </summary>
    public const int ITEM_LUCKY_PAY_US5 = 10005;
    public const int ITEM_LUCKY_PAY_US10 = 10010;

    /// <summary>
    /// Walk-cash items use offset 11000, which only GetPayitemIDOffset gives, for
    /// PAYWAY_GROUPID_WALKCASH. Their prices are whole numbers, so ITEM_WALKCASH_US15 is 11000 +
    /// 15.
    /// </summary>
    public const int ITEM_WALKCASH_US5 = 11005;
    public const int ITEM_WALKCASH_US10 = 11010;
    public const int ITEM_WALKCASH_US15 = 11015;

    /// <summary>
    /// Coin bank, daily bank, level bank, daily wheel, monthly card and carnival wheel items sit at
    /// 12000 to 17000 plus the price. For example, ITEM_COINBANK_PAY_US7 is 12000 + 7 for 6.99.
    /// </summary>
    public const int ITEM_COINBANK_PAY_US7 = 12007;
    public const int ITEM_COINBANK_PAY_US10 = 12010;
    
    public const int ITEM_DAILYBANK_PAY_US70 = 13070;
    
    public const int ITEM_LEVELBANK_PAY_US33 = 14033;

    public const int ITEM_DAYLOGINWHEEL_US25 = 15025;
    public const int ITEM_DAYLOGINWHEEL_US50 = 15050;
    public const int ITEM_DAYLOGINWHEEL_US100 = 15100;

    public const int ITEM_MONTYLYCARD_US25 = 16025;
    public const int ITEM_MONTYLYCARD_US100 = 16100;

    public const int ITEM_WHEEL_CARNIVAL_US10 = 17010;
    public const int ITEM_WHEEL_CARNIVAL_US40 = 17040;
    public const int ITEM_WHEEL_CARNIVAL_US100 = 17100;

    /// <summary>
    /// Daily purchase and discount purchase items use the larger offsets 18000000 and 19000000, so
    /// ITEM_DAILY_PURCHASE_US1 is 18000000 + 1 for 0.99. These values still fit well within an int.
    /// </summary>
    public const int ITEM_DAILY_PURCHASE_US1 = 18000001;
    public const int ITEM_DAILY_PURCHASE_US5 = 18000005;
    public const int ITEM_DAILY_PURCHASE_US10 = 18000010;
    public const int ITEM_DAILY_PURCHASE_US25 = 18000025;
    public const int ITEM_DAILY_PURCHASE_US33 = 18000033;
    public const int ITEM_DAILY_PURCHASE_US50 = 18000050;
    public const int ITEM_DAILY_PURCHASE_US100 = 18000100;

    public const int ITEM_DISCOUNT_PURCHASE_US1 = 19000001;
    public const int ITEM_DISCOUNT_PURCHASE_US2 = 19000002;
    public const int ITEM_DISCOUNT_PURCHASE_US5 = 19000005;
    public const int ITEM_DISCOUNT_PURCHASE_US10 = 19000010;
    public const int ITEM_DISCOUNT_PURCHASE_US25 = 19000025;
    public const int ITEM_DISCOUNT_PURCHASE_US33 = 19000033;
    public const int ITEM_DISCOUNT_PURCHASE_US50 = 19000050;
    public const int ITEM_DISCOUNT_PURCHASE_US100 = 19000100;
    public const int ITEM_DISCOUNT_PURCHASE_US200 = 19000200;
    public const int ITEM_DISCOUNT_PURCHASE_US300 = 19000300;

    /*»Ýn¥~®æ¤l*/
    public const int ITEM_MARBLES_US25 = 20025;   //¦sŞâ­pŞG ¾¹º¥¥Í
    


    /// <summary>
    /// Maps each item ID to its store product ID string. The collection initializer calls Add for
    /// each entry, so a duplicated item ID throws during type initialization, and every later use
    /// of cs_purchase_def then fails with TypeInitializationException. Readonly stops the field
    /// from being reassigned but does not stop entries from being added or removed.
    /// </summary>
    public readonly static System.Collections.Generic.Dictionary<int, string> PURCHASE_ID_MAP = new Dictionary<int, string>()
        {
            {cs_purchase_def.ITEM_US2, "com.telveza.lvslots.coin_1.99"},
            {cs_purchase_def.ITEM_US5, "com.telveza.lvslots.coin_4.99"},
            {cs_purchase_def.ITEM_US10, "com.telveza.lvslots.coin_9.99"},
            {cs_purchase_def.ITEM_US25, "com.telveza.lvslots.coin_24.99"},
            {cs_purchase_def.ITEM_US50, "com.telveza.lvslots.coin_49.99"},
            {cs_purchase_def.ITEM_US100, "com.telveza.lvslots.coin_99.99"},
            {cs_purchase_def.ITEM_US200, "com.telveza.lvslots.coin_199.99"},
            {cs_purchase_def.ITEM_FIRST_PAY_US3, "com.telveza.lvslots.coin_first2.99"},
            {cs_purchase_def.ITEM_FIRST_PAY_US20, "com.telveza.lvslots.coin_first19.99"},
            {cs_purchase_def.ITEM_FIRST_PAY_US90, "com.telveza.lvslots.coin_first89.99"},
            {cs_purchase_def.ITEM_LUCKY_PAY_US5, "com.telveza.lvslots.coin_lucky4.99"},
            {cs_purchase_def.ITEM_LUCKY_PAY_US10, "com.telveza.lvslots.coin_lucky9.99"},
            {cs_purchase_def.ITEM_WALKCASH_US5, "com.telveza.lvslots.coin_walkcash_5"},
            {cs_purchase_def.ITEM_WALKCASH_US10, "com.telveza.lvslots.coin_walkcash_10"},
            {cs_purchase_def.ITEM_WALKCASH_US15, "com.telveza.lvslots.coin_walkcash_15"},
            {cs_purchase_def.ITEM_COINBANK_PAY_US7, "com.telveza.lvslots.coin_coinbank6.99"},
            {cs_purchase_def.ITEM_COINBANK_PAY_US10, "com.telveza.lvslots.coin_fortunetree9.99"},
            {cs_purchase_def.ITEM_DAILYBANK_PAY_US70, "com.telveza.lvslots.coin_dailybank69.99"},
            {cs_purchase_def.ITEM_LEVELBANK_PAY_US33, "com.telveza.lvslots.coin_levelbank32.99"},
            {cs_purchase_def.ITEM_DAYLOGINWHEEL_US25, "com.telveza.lvslots.coin_dailywheel24.99"},
            {cs_purchase_def.ITEM_DAYLOGINWHEEL_US50, "com.telveza.lvslots.coin_dailywheel49.99"},
            {cs_purchase_def.ITEM_DAYLOGINWHEEL_US100, "com.telveza.lvslots.coin_dailywheel99.99"},
            {cs_purchase_def.ITEM_MONTYLYCARD_US25, "com.telveza.lvslots.coin_monthlycard24.99"},
            {cs_purchase_def.ITEM_MONTYLYCARD_US100, "com.telveza.lvslots.coin_monthlycard99.99"},
            {cs_purchase_def.ITEM_WHEEL_CARNIVAL_US10, "com.telveza.lvslots.coin_wheel_carnival9.99"},
            {cs_purchase_def.ITEM_WHEEL_CARNIVAL_US40, "com.telveza.lvslots.coin_wheel_carnival39.99"},
            {cs_purchase_def.ITEM_WHEEL_CARNIVAL_US100, "com.telveza.lvslots.coin_wheel_carnival99.99"},
            {cs_purchase_def.ITEM_DAILY_PURCHASE_US1, "com.telveza.lvslots.coin_purchase_limit0.99"},
            {cs_purchase_def.ITEM_DAILY_PURCHASE_US5, "com.telveza.lvslots.coin_purchase_limit4.99"},
            {cs_purchase_def.ITEM_DAILY_PURCHASE_US10, "com.telveza.lvslots.coin_purchase_limit9.99"},
            {cs_purchase_def.ITEM_DAILY_PURCHASE_US25, "com.telveza.lvslots.coin_purchase_limit24.99"},
            {cs_purchase_def.ITEM_DAILY_PURCHASE_US33, "com.telveza.lvslots.coin_purchase_limit32.99"},
            {cs_purchase_def.ITEM_DAILY_PURCHASE_US50, "com.telveza.lvslots.coin_purchase_limit49.99"},
            {cs_purchase_def.ITEM_DAILY_PURCHASE_US100, "com.telveza.lvslots.coin_purchase_limit99.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US1, "com.telveza.lvslots.coin_discount0.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US2, "com.telveza.lvslots.coin_discount1.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US5, "com.telveza.lvslots.coin_discount4.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US10, "com.telveza.lvslots.coin_discount9.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US25, "com.telveza.lvslots.coin_discount24.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US33, "com.telveza.lvslots.coin_discount32.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US50, "com.telveza.lvslots.coin_discount49.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US100, "com.telveza.lvslots.coin_discount99.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US200, "com.telveza.lvslots.coin_discount199.99"},
            {cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US300, "com.telveza.lvslots.coin_discount299.99"},
            {cs_purchase_def.ITEM_MARBLES_US25, "com.telveza.lvslots.coin_pinball24.99"}
        };
    
    /// <summary>
    /// Maps product ID strings to price text. Its keys are read from PURCHASE_ID_MAP, which works
    /// only because static field initializers run in textual order and that map is declared above.
    /// Every item ID used here must already be a key there, and a repeated product string would
    /// throw during type initialization.
    /// </summary>
    public readonly static System.Collections.Generic.Dictionary<string, string> ProductID2PriceMap = new Dictionary<string, string>()
    {
        {PURCHASE_ID_MAP[cs_purchase_def.ITEM_US2], "1.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_US5], "4.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_US10], "9.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_US25], "24.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_US50], "49.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_US100], "99.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_US200], "199.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_FIRST_PAY_US3], "2.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_FIRST_PAY_US20], "19.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_FIRST_PAY_US90], "89.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_LUCKY_PAY_US5], "4.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_LUCKY_PAY_US10], "9.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_WALKCASH_US5], "5"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_WALKCASH_US10], "10"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_WALKCASH_US15], "15"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_COINBANK_PAY_US7], "6.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_COINBANK_PAY_US10], "9.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAILYBANK_PAY_US70], "69.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_LEVELBANK_PAY_US33], "32.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAYLOGINWHEEL_US25], "24.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAYLOGINWHEEL_US50], "49.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAYLOGINWHEEL_US100], "99.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_MONTYLYCARD_US25], "24.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_MONTYLYCARD_US100], "99.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_WHEEL_CARNIVAL_US10], "9.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_WHEEL_CARNIVAL_US40], "39.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_WHEEL_CARNIVAL_US100], "99.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAILY_PURCHASE_US1], "0.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAILY_PURCHASE_US5], "4.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAILY_PURCHASE_US10], "9.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAILY_PURCHASE_US25], "24.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAILY_PURCHASE_US33], "32.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAILY_PURCHASE_US50], "49.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DAILY_PURCHASE_US100], "99.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US1], "0.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US2], "1.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US5], "4.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US10], "9.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US25], "24.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US33], "32.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US50], "49.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US100], "99.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US200], "199.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_DISCOUNT_PURCHASE_US300], "299.99"},
            {PURCHASE_ID_MAP[cs_purchase_def.ITEM_MARBLES_US25], "24.99"}
    };

    /// <summary>
    /// Turns a payment group ID into the base number for that group's item IDs. For example,
    /// PAYITEM_GROUPID_DAILYPURCHASE gives 18000000, and adding 25 gives ITEM_DAILY_PURCHASE_US25.
    /// Unknown groups and the no-event group both return 0 without logging, so a caller cannot tell
    /// them apart by the result.
    /// </summary>
    public static int GetPayitemIDOffset(int groupID)
    {
        switch(groupID)
        {
            // Literal 1 has the same value as PAYWAY_GROUPID_NO_EVENT.
            case 1:
                return 0;
            case cs_purchase_def.PAYWAY_GROUPID_WALKCASH:
                return 11000;
            case cs_purchase_def.PAYITEM_GROUPID_COINBANK:
                return 12000;
            case cs_purchase_def.PAYITEM_GROUPID_DAILYBANK:
                return 13000;
            case cs_purchase_def.PAYITEM_GROUPID_LEVELBANK:
                return 14000;
            case cs_purchase_def.PAYITEM_GROUPID_DAILYWHEEL:
                return 15000;
            case cs_purchase_def.PAYITEM_GROUPID_MONTHLYCARD:
                return 16000;
            case cs_purchase_def.PAYITEM_GROUPID_CARNIVALWHEEL:
                return 17000;
            case cs_purchase_def.PAYITEM_GROUPID_DAILYPURCHASE:
                return 18000000;
            case cs_purchase_def.PAYITEM_GROUPID_DISCOUNTPURCHASE:
                return 19000000;
            case cs_purchase_def.PAYITEM_GROUPID_MARBLES:
                return 20000;
            default:
                return 0;
        }
    }

    //¬õ
    public static int GetPayitemIDOffsetByPurchaseType(int _purchase_type)
    {
        // Same idea as GetPayitemIDOffset but keyed by store item type. The int is cast to
        // eStoreItemType, and any value that matches no case, including one outside the enum, logs
        // an error and yields 0. This table has Lucky at 10000 and Discount at 1000 but no
        // walk-cash entry, while GetPayitemIDOffset has walk-cash at 11000 and neither of the
        // others, so the two cannot replace each other.
        int idOffset = 0;
        switch ((eStoreItemType)_purchase_type)
        {
            case eStoreItemType.General:
                //æŞ½Ìªº­¿ ¥Ñ¤@¬q¶}©l
                idOffset = 0;
                break;
            case eStoreItemType.Discount:
                // Reuses ACCESS_MONEY_POINT_SPCC_DISCOUNT_PURCHASE_MIN, which is 1000 and is also
                // the base of the first-pay item IDs 1003, 1020 and 1090.
                idOffset = cs_purchase_def.ACCESS_MONEY_POINT_SPCC_DISCOUNT_PURCHASE_MIN;
                break;
            case eStoreItemType.Lucky:
                idOffset = 10000;
                break;
            case eStoreItemType.CoinBank:
                idOffset = 12000;
                break;
            case eStoreItemType.DailyBank:
                idOffset = 13000;
                break;
            case eStoreItemType.LevelBank:
                idOffset = 14000;
                break;
            case eStoreItemType.DailyWheel:
                idOffset = 15000;
                break;
            case eStoreItemType.MonthlyCard:
                idOffset = 16000;
                break;
            case eStoreItemType.WheelCarnival:
                idOffset = 17000;
                break;
            case eStoreItemType.DailyPurchaseLimit:
                idOffset = 18000000;
                break;
            case eStoreItemType.DiscountPurchase:
                idOffset = 19000000;
                break;
            case eStoreItemType.Marbles:
                idOffset = 20000;
                break;
            default:
                idOffset = 0;
                Debug.LogError("[Pucrhase] Try to get payitemIDOffset from unknow purchaseType(Type=" + _purchase_type.ToString() + ")!");
                break;
        }
        return idOffset;
    }

    /// <summary>
    /// Goes from item ID to product ID to price text, checking each step with ContainsKey so that a
    /// missing key logs and returns 0 instead of throwing. For example, ITEM_DAILYBANK_PAY_US70
    /// leads to "69.99", which becomes 70. For every item in the maps, the result equals the item
    /// ID minus its offset.
    /// </summary>
    public static int GetPriceFromItemID(int item_id)
    {
        if (!PURCHASE_ID_MAP.ContainsKey(item_id))
        {
            Debug.LogError(string.Format("[ in purchase ] PURCHASE_ID_MAP unknow key ( item_id {0} )", item_id));
            return 0;
        }

        if (!ProductID2PriceMap.ContainsKey(PURCHASE_ID_MAP[item_id]))
        {
            Debug.LogError(string.Format("[ in purchase ] ProductID2PriceMap unknow key ( purchaseID {0} )", PURCHASE_ID_MAP[item_id]));
            return 0;
        }

        // The text is parsed as a decimal with the invariant culture, so the dot is read as a
        // decimal point in any device locale. Math.Round on a decimal sends halfway values to the
        // even neighbour, but no listed price is halfway, so "0.99" gives 1 and "15" stays 15.
        return (int)Math.Round(System.Convert.ToDecimal(ProductID2PriceMap[PURCHASE_ID_MAP[item_id]], System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Gives a readable name for a store item type. Discount is named "First", matching the
    /// first-pay IDs its offset leads to. A type with no case returns the empty string set at the
    /// start, without logging.
    /// </summary>
    public static string GetPurchaseTypeNameStr(int _purchase_type)
    {
        string typeName = string.Empty;
        switch ((eStoreItemType)_purchase_type)
        {
            case eStoreItemType.General:
                typeName = "General";
                break;
            case eStoreItemType.Lucky:
                typeName = "Lucky";
                break;
            case eStoreItemType.Discount:
                typeName = "First";
                break;
            case eStoreItemType.CoinBank:
                typeName = "CoinBank";
                break;
            case eStoreItemType.DailyBank:
                typeName = "DailyBank";
                break;
            case eStoreItemType.LevelBank:
                typeName = "LevelBank";
                break;
            case eStoreItemType.DailyWheel:
                typeName = "DailyWheel";
                break;
            case eStoreItemType.MonthlyCard:
                typeName = "MonthlyCard";
                break;            
            case eStoreItemType.WheelCarnival:
                typeName = "WheelCarnival";
                break;
            case eStoreItemType.DailyPurchaseLimit:
                typeName = "DailyPurchaseLimit";
                break;
            case eStoreItemType.Marbles:
                typeName = "Marbles";
                break;
            case eStoreItemType.DiscountPurchase:
                typeName = "DiscountPurchase";
                break;
        }
        return typeName;
    }
}
/// <summary>
/// Numbers the other payment channels 0 to 8 as plain ints rather than an enum, so nothing stops an
/// out-of-range code from being passed around.
/// </summary>
internal class DefOtherPurchase
{
    public const int MyCard = 0;
    public const int Mol = 1;
    public const int WaveWallet = 2;
    public const int Paypal = 3;
    public const int Fortumo = 4;
    public const int WalkCash = 5;
    public const int FunPay = 6;
    public const int FunAPP = 7;
    public const int CreditCard = 8;
}
/// <summary>
/// Mobile pay-way codes are numbered separately: WalkCash is 0 here but 5 in DefOtherPurchase, so a
/// code must be read against the class it came from.
/// </summary>
internal class DefMobilePayWay
{
    public const int WalkCash = 0;
}

/// <summary>
/// ALL is -1, below the 0-based codes above, and ONLY_MYCARD is 3, which differs from MyCard's 0 in
/// DefOtherPurchase.
/// </summary>
internal class DefOtherPurchaseCTypeToUJPlatform
{
    public const int ALL 				= -1;
    public const int ONLY_MYCARD 		= 3;
}

/// <summary>
/// Pairs a product ID with its price as text. Both start as empty strings, not null.
/// </summary>
public class cs_store_product
{
    public string productId = string.Empty;
    public string price = string.Empty;
}

/// <summary>
/// Holds a fixed array of rank entries allocated once, plus a ranking type and a logical size. A
/// type of -1 means no ranking is loaded.
/// </summary>
public class cs_rank_data_list
{
    /// <summary>
    /// Logical count of entries in use. After OnUpdate or ClearData it can be less than
    /// _info.Length, and ClearData loops only up to this count.
    /// </summary>
    private int _nInfoSize;
    public cs_rank_player_info[] _info;
    private int _nRankType = -1;
    
    /// <summary>
    /// Fills every slot with a new cs_rank_player_info, so _info holds no nulls and ClearData can
    /// call InitData on each entry. The type starts at -1, so IsNothing stays true until OnUpdate
    /// runs.
    /// </summary>
    public cs_rank_data_list(int nInfoSize)
    {
        this._nInfoSize = nInfoSize;
        _info = new cs_rank_player_info[_nInfoSize];
        for (int i = 0; i < _nInfoSize; i++)
        {
            _info[i] = new cs_rank_player_info();
        }
    }
    
    public int Type
    {
        get { return _nRankType; }
    }
    public int Size
    {
        get { return _nInfoSize; }
    }
    
    
    /// <summary>
    /// Records the ranking type and how many entries are in use, without touching the array, so
    /// callers fill _info themselves. nInfoSize must not exceed the size given to the constructor,
    /// or a later ClearData indexes past the end of _info.
    /// </summary>
    public void OnUpdate(int nRankType, int nInfoSize)
    {
        this._nRankType = nRankType;
        this._nInfoSize = nInfoSize;
    }
    /// <summary>
    /// True only while the type is negative: after construction, after ClearData, or after OnUpdate
    /// is given a negative type.
    /// </summary>
    public bool IsNothing()
    {
        return (_nRankType < 0);
    }
    /// <summary>
    /// Resets the type to -1, calls InitData on the first _nInfoSize entries, then sets the size to
    /// 0, so a second call loops over nothing. The array and its objects are kept for reuse.
    /// </summary>
    public void ClearData()
    {
        _nRankType = -1;
        for (int i = 0; i < _nInfoSize; i++)
        {
            _info[i].InitData();
        }
        _nInfoSize = 0;
    }
}
