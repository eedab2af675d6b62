/*
 * Holds the daily purchase limit notification codes and one shared DailyPurchaseLimitSubject built
 * lazily through Soloist.
 */
using UnityEngine;

public class DailyPurchaseLimitSubject : Subject
{
    /// <summary>
    /// 4357 is in the 43xx range, kept apart from the 1000-based NotifyKind_ codes.
    /// </summary>
    public const int CLIENT_PAY_RECIEVE_DAILY_PURCHASE = 4357;
    /// <summary>
    /// NotifyKinds names the three codes 1001 to 1003 as enum members, which need an (int) cast to
    /// match the constants; no code here uses 1000.
    /// </summary>
    public enum NotifyKinds
    {
        CompleteAllContent = NotifyKind_GetCompleteProductData,
        UpdateContentEverySec = NotifyKind_UpdateUIByEverySec,
        UpdateAfterBuyItem = NotifyKind_UpdateAfterBuyItem,
    }

	public const int NotifyKind_GetCompleteProductData				= 1001;
	public const int NotifyKind_UpdateUIByEverySec					= 1002;
	public const int NotifyKind_UpdateAfterBuyItem                  = 1003;

    public DailyPurchaseLimitSubject() : base("DailyPurchaseLimitSubject")
    {
    }

    public static DailyPurchaseLimitSubject Instance
    {
        get
        {
            return Soloist.instance;
        }
    }

    private class Soloist
    {
        static Soloist() { }
        public Soloist() { }

        internal static readonly DailyPurchaseLimitSubject instance = new DailyPurchaseLimitSubject();
    }

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.DAILY_PURCHASE_LIMIT;
    }
}
