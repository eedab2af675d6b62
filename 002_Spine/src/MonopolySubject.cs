/*
 * Holds the Monopoly notification codes and one lazily built shared MonopolySubject. The
 * 1000-based codes form one block. A 2000-based block follows, with Start and End as its outer
 * values, and part of its 20xx codes is declared after End. Soloist creates the instance on the
 * first read of Instance.
 */
using UnityEngine;

public class MonopolySubject : Subject
{
    public MonopolySubject() : base("MonopolySubject")
    {
    }

    public static MonopolySubject Instance
    {
        get
        {
            return Soloist.instance;
        }
    }

    /// <summary>
    /// The values 1000 to 1034 run in order except 1013, which no constant uses, so a new code can
    /// take 1013 or 1035.
    /// </summary>
    public const int NotifyKind_GameStart = 1000;
    public const int NotifyKind_UpdateInfo = 1001;
    public const int NotifyKind_UpdateProperty = 1002;
    public const int NotifyKind_UpdateMoney = 1003;
    public const int NotifyKind_NextTurn = 1004;
    public const int NotifyKind_Roll = 1005;
    public const int NotifyKind_ShowInvest = 1006;
    public const int NotifyKind_PickOne = 1007;
    public const int NotifyKind_Move = 1008;
    public const int NotifyKind_ShowCard = 1009;
    public const int NotifyKind_Result = 1010;
    public const int NotifyKind_Buff = 1011;
    public const int NotifyKind_SingleRollEnd = 1012;
    public const int NotifyKind_AllRollEnd = 1014;
    public const int NotifyKind_MoveEnd = 1015;
    public const int NotifyKind_PlayerBroken = 1016;
    public const int NotifyKind_SyncAutoType = 1017;  // 瞬間清算
    public const int NotifyKind_JpInfo = 1018;
    public const int NotifyKind_PostUpdateProperty = 1019;
    public const int NotifyKind_ReceiveReplay = 1020;
    public const int NotifyKind_ShowSellUI = 1021;
    public const int NotifyKind_ShowSpin = 1022;
    public const int NotifyKind_SitResult = 1023;
    public const int NotifyKind_MapAct = 1024;
    public const int NotifyKind_UseOneAuto = 1025;
    public const int NotifyKind_SyncTexture2DRef = 1026;
    public const int NotifyKind_JpWinner = 1027;
    public const int NotifyKind_HideSlotCore = 1028;
    public const int NotifyKind_BuyProperty = 1029;
    public const int NotifyKind_RequestReplay = 1030;
    public const int NotifyKind_JpEnd = 1031;
    public const int NotifyKind_Snatch = 1032;
    public const int NotifyKind_SyncMusicSpeed = 1033;
    public const int NotifyKind_ShowChipEffect = 1034;//buff時播動畫

    /// <summary>
    /// Start (2000) and End (2020) are the outer values of every 20xx code in this class, but 2004
    /// to 2015 are declared below End, so read the whole class before picking a number; 2019 is the
    /// only free value in that range.
    /// </summary>
    public const int NotifyKind_Start = 2000;
    public const int NotifyKind_QEAnimationEnd = 2001;
    public const int NotifyKind_JpAnimationEnd = 2002;
    public const int NotifyKind_DonePicking = 2003;
    public const int NotifyKind_CurtainClosed = 2016;
    public const int NotifyKind_CurtainOpened = 2017;
    public const int NotifyKind_SnatchOut = 2018;
    public const int NotifyKind_End = 2020;

    public const int NotifyKind_CardOut_Begin = 2004;       // 卡片送出開始
    public const int NotifyKind_HammerHit = 2005;           // 槌子打下去
    public const int NotifyKind_HammerOut = 2006;           // 槌子往上升
    public const int NotifyKind_DrawOut = 2007;             // 翻開牌子
    public const int NotifyKind_OwnershipOut = 2008;        // 拿掉支票（瞬間清算狀況下需使用）
    public const int NotifyKind_CardOut_End = 2009;         // 卡片送出完成
    /// <summary>
    /// 2010 is taken by NotifyKind_Unused, so giving it to a new code would collide with this
    /// constant.
    /// </summary>
    public const int NotifyKind_Unused = 2010;
    public const int NotifyKind_CardSoundIn = 2011;         // 卡片播放飛入的聲音
    public const int NotifyKind_CardSoundFlip = 2012;       // 卡片播放翻動時的聲音
    public const int NotifyKind_CardSoundOut = 2013;        // 卡片播放淡出時的聲音
    public const int NotifyKind_Up1End = 2014;            // 升級Level1完成
    public const int NotifyKind_ChestOpen = 2015;           // 瞬間清算狀況下Chest該開没開

    public override SubjectKind getSubjectKind()
    {
        return SubjectKind.MONOPOLY;
    }

    /// <summary>
    /// The empty static constructor keeps Soloist from being beforefieldinit, so the instance is
    /// built once, on the first access through Instance.
    /// </summary>
    private class Soloist
    {
        static Soloist() { }
        public Soloist() { }

        internal static readonly MonopolySubject instance = new MonopolySubject();
    }
}
