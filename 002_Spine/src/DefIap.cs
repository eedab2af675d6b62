/// <summary>
/// Coin pack item ids of the shop (the price in dollars) by the coins they give.
/// </summary>
public static class DefIap
{
    public const int Coins_200k = 2;
    public const int Coins_500k = 5;
    public const int Coins_1m = 10;
    public const int Coins_2_5m = 25;
    public const int Coins_5m = 50;
    public const int Coins_10m = 100;
    public const int Coins_20m = 200;
}

/// <summary>
/// Pay item ids of the daily-login wheel's three paid spins.
/// </summary>
public static class DefPay
{
    public const int DAILYLOGIN_S1 = 15025;
    public const int DAILYLOGIN_S2 = 15050;
    public const int DAILYLOGIN_S3 = 15100;
}

/// <summary>
/// Pay item ids and special-offer values passed to cs_InAppPurchase_manager.Purchase.
/// </summary>
public static class PurchaseProductsMgr
{
    public static class ItemID
    {
        public const int LEVEL_BANK = 14033;
    }

    public static class P_SpecialOffer
    {
        /// <summary>
        /// No server pay item, the product is bought as listed.
        /// </summary>
        public const int NONE = -1;
    }
}

/// <summary>
/// Purchase types (cs_InAppPurchase_manager.TYPE_*) as the store sees them.
/// </summary>
public enum eStoreItemType
{
    General = 1,
    Lucky = 2,
    Discount = 3,
    CoinBank = 4,
    DailyBank = 5,
    LevelBank = 6,
    DailyWheel = 7,
    MonthlyCard = 8,
    WheelCarnival = 9,
    DailyPurchaseLimit = 10,
    DiscountPurchase = 13,
    Marbles = 14,
}

/// <summary>
/// Special check codes (SPCheckCode) of pay items that get special titles or the VIP bonus.
/// </summary>
public static class cs_iap_def
{
    public const uint SPCIndex_WALKCASH = 100;
    public const uint SPCIndex_WALKCASH2 = 101;
    public const uint SPCIndex_NEWCUST = 200;
    public const uint SPCIndex_BANKMONEY = 300;
    public const uint SPCIndex_BANKMONEY_DAILY = 301;
    public const uint SPCIndex_LEVELBANK_MONEY = 302;
    /// <summary>
    /// Daily wheel codes run from START up to, not including, END (410-412 are its three packs).
    /// </summary>
    public const uint SPCIndex_DAILYWHEEL_START = 400;
    public const uint SPCIndex_DAILYWHEEL_END = 420;
    public const uint SPCIndex_AssistMoney_500 = 500;
    public const uint SPCIndex_AssistMoney_599 = 599;
    public const uint SPCIndex_AssistMoney_1000_START = 1000;
    public const uint SPCIndex_AssistMoney_1000_END = 1099;
}

/// <summary>
/// Notifications the purchase manager sends: each is the notify kind the listening window
/// handles on CommonSubject (PayMentSubject for CLIENT_FIRST_PAY_BUY_END).
/// </summary>
public static class cs_IAP_subject
{
    public const int CLIENT_OPEN_BUY = CommonSubject.NotifyKind_ShowInAppPurchase;
    public const int CLIENT_PAY_BUY_BUCKET = CommonSubject.NotifyKind_CreatePurchaseList;
    public const int CLIENT_OPEN_BUY_LUCKY = CommonSubject.NotifyKind_SetLuckyPayTime;
    public const int CLIENT_FIRST_PAY_BUY_OPEN = CommonSubject.NotifyKind_SetFirstPayTime;
    public const int CLIENT_PAY_COINBANK_RECIEVE_PRICE = CommonSubject.NotifyKind_ShowCoinBank;
    public const int CLIENT_PAY_DAILYBANK_RECIEVE_PRICE = CommonSubject.NotifyKind_ShowDailyBank;
    public const int CLIENT_PAY_LEVELBANK_RECIEVE_PRICE = CommonSubject.NotifyKind_ShowLevelBank;
    public const int CLIENT_PAY_MONTHLYCARD_RECIEVE_PRICE = CommonSubject.NotifyKind_ShowMonthlyCard;
    public const int CLIENT_PURCHASE_FAILED = CommonSubject.NotifyKind_IAP_PurchaseFailed;
    public const int CLIENT_FIRST_PAY_BUY_END = PayMentSubject.NotifyKind_ClosePayMent;
    /// <summary>
    /// Asks to confirm a purchase again after the connection dropped while paying.
    /// </summary>
    public const int OPEN_BUY_FIRST_CONFIRM = 1072;
}

/// <summary>
/// Notify kinds on PayMentSubject besides ClosePayMent.
/// </summary>
public enum PAYMENT_NOTIFY
{
    UPDATA_UI = 1001,
}
