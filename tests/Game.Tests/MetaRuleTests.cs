using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using TcpNet;
using UnityEngine;
using Xunit;
using static GameTestKit;

/// <summary>
/// Rules and error paths the meta jobs rest on: the purchase checks of cs_InAppPurchase_manager, coin bank states,
/// gift limits, the chat filter, rank and tournament parsing, and the collect-bonus timer.
/// </summary>
public class MetaRuleTests
{
    static Pkt Ack(RTSFlag prt, int ack) => new Pkt(prt).U8(ack);
    static Pkt Trade(string id) { byte[] b = Encoding.UTF8.GetBytes(id); return new Pkt(RTSFlag.RTS_FC2C_MDPCREATE).U8(0).U16(b.Length).Bytes(b); }
    static bool Sent(NetCapture net, int cmd) => net.Received.Any(p => p.Cmd == cmd);

    [Fact]
    public void NoPurchaseIsAskedForBeforeTheServersBillingKeyAndUnaskedBankOffersAreIgnored()
    {
        using var net = NetCapture.LoginToLobby();
        cs_InAppPurchase_manager iap = cs_main.getInstance.getCsIAP;
        net.Clear();
        Click("Content/ButtonBuyCoins");
        Run(3);
        Assert.False(iap.checkPaymentSupport(false));
        Assert.False(net.Received.Any(p => p.Cmd == (int)NET_CMD.CS_CLIENT_ACTION && p.I16() == 37));

        ShopJobTests.BillingKey();
        // A bank offer the player did not ask for (no requestCoinBankPayment) is dropped.
        Feed(ShopJobTests.Payment(4, cs_purchase_def.PAYITEM_GROUPID_COINBANK, (1, 700000, 7), (2, 1000000, 10)));
        Assert.Null(iap.getItemData(12007));
        // A purchase whose order the server refuses (ack not 0) goes no further than the order.
        Feed(ShopJobTests.Payment(1, 1, (3, 1000000, 10)));
        net.Clear();
        iap.readyPurchaseProduct(iap.getPurchaseID(10));
        net.WaitFor((int)NET_CMD.CS_MDP_CREATE);
        Feed(Ack(RTSFlag.RTS_FC2C_MDPCREATE, 3));
        Assert.Null(iap.BuyingPurchase);
        Run(3);
        Assert.False(Sent(net, (int)NET_CMD.CS_MDP_FINISH));
    }

    [Fact]
    public void PaidPurchaseIsConsumedOnlyAfterTheServerVerifiedItsReceipt()
    {
        using var net = NetCapture.LoginToLobby();
        cs_InAppPurchase_manager iap = cs_main.getInstance.getCsIAP;
        double money = cs_player_self_data.getInstance.full_show_info.money;
        ShopJobTests.BillingKey();
        Feed(ShopJobTests.Payment(1, 1, (1, 200000, 2), (2, 500000, 5), (3, 1000000, 10), (4, 2500000, 25), (5, 5000000, 50), (6, 10000000, 100), (7, 20000000, 200)));
        string product = iap.getPurchaseID(10);
        Prime31.GoogleIAB.SetPaidAnswerForTest(true);
        try
        {
            net.Clear();
            iap.readyPurchaseProduct(product);
            net.WaitFor((int)NET_CMD.CS_MDP_CREATE);
            Feed(Trade("UJ-9"));
            StandInPacket finish = net.WaitFor((int)NET_CMD.CS_MDP_FINISH);
            finish.Pos += 16;
            string[] receipt = finish.Strings();
            Assert.Equal("UJ-9", receipt[0]);
            Assert.Contains("UJ-9", receipt[2]);
            // The receipt is kept until the server answers; the client grants nothing itself.
            Assert.Equal("UJ-9", PlayerPrefs.GetString("IAP_UJTradeID", ""));
            Assert.Equal(money, cs_player_self_data.getInstance.full_show_info.money);

            // 191: the server could not verify yet: the receipt stays, the product is not consumed.
            using var heard = new Heard(CommonObs.Instance);
            Feed(Ack(RTSFlag.RTS_FC2C_MDPFINISH, 191));
            Assert.True(heard.Has(cs_IAP_subject.CLIENT_PURCHASE_FAILED));
            Assert.Equal("UJ-9", PlayerPrefs.GetString("IAP_UJTradeID", ""));

            // The next purchase first sends the kept receipt again, and is itself dropped.
            net.Clear();
            iap.readyPurchaseProduct(iap.getPurchaseID(25));
            StandInPacket again = net.WaitFor((int)NET_CMD.CS_MDP_FINISH);
            again.Pos += 16;
            Assert.Equal("UJ-9", again.Strings()[0]);
            Assert.False(Sent(net, (int)NET_CMD.CS_MDP_CREATE));

            // 0: verified: consumed and the receipt cleared.
            Feed(Ack(RTSFlag.RTS_FC2C_MDPFINISH, 0));
            Assert.Null(iap.BuyingPurchase);
            Assert.Equal("", PlayerPrefs.GetString("IAP_UJTradeID", ""));
        }
        finally { Prime31.GoogleIAB.SetPaidAnswerForTest(false); }
    }

    [Fact]
    public void AFinishWithoutAPurchaseInProgressIsAFailure()
    {
        using var net = NetCapture.LoginToLobby();
        using var heard = new Heard(CommonObs.Instance);
        Feed(Ack(RTSFlag.RTS_FC2C_MDPFINISH, 0));
        Assert.True(heard.Has(cs_IAP_subject.CLIENT_PURCHASE_FAILED));
    }

    [Fact]
    public void CoinBankCapsTheAmountKeepsItsDataOnAnEmptyInfoAndTakesWaterAndBreaksOnlyForAListedBank()
    {
        using var net = NetCapture.LoginToLobby();
        cs_coinbank_manager bank = cs_main.getInstance.getCsCBManager;
        Assert.Equal(-1, bank.ActivityType);
        Feed(new Pkt(RTSFlag.RTS_FC2C_COINBANKINFO).U8(1).U8(1).I64(9000).I64(5000).I32(12010).I32(60).I32(0).I32(0));
        Assert.Equal(5000.0, bank.getCoinBankData.Single().NowCoin);
        Assert.Equal(0, bank.ActivityType);
        Feed(new Pkt(RTSFlag.RTS_FC2C_COINBANKINFO).U8(0));
        Assert.Single(bank.getCoinBankData);
        // Water for a bank that is not listed changes nothing; a failed break keeps the coins.
        Feed(new Pkt(RTSFlag.RTS_FC2C_COINBANKWATER).U8(1).U8(0).I64(77));
        Feed(new Pkt(RTSFlag.RTS_FC2C_COINBANKRESULT).U8(1).U8(0).I64(0));
        Assert.Equal(5000.0, bank.getCoinBankData.Single().NowCoin);
        // Water for the listed bank (u8 n, per bank u8 id, u64 now) fills it; a break that went through
        // (u8 id, u8 ok, u64 coins left) empties it.
        Feed(new Pkt(RTSFlag.RTS_FC2C_COINBANKWATER).U8(1).U8(1).I64(4200));
        Assert.Equal(4200.0, bank.getCoinBankData.Single().NowCoin);
        Feed(new Pkt(RTSFlag.RTS_FC2C_COINBANKRESULT).U8(1).U8(1).I64(0));
        Assert.Equal(0.0, bank.getCoinBankData.Single().NowCoin);
        // A new info replaces the list instead of adding to it.
        Feed(new Pkt(RTSFlag.RTS_FC2C_COINBANKINFO).U8(1).U8(0).I64(10).I64(100).I32(12007).I32(0).I32(0).I32(0));
        Assert.Equal(0, bank.getCoinBankData.Single().ID);
    }

    [Fact]
    public void GiftSendingIsLimitedPerDayByVipAndSharedBetweenSendAndSendBack()
    {
        // The gift box without its window: cs_main and the tables the loading screen reads for it.
        Boot(null);
        cs_xml_data.getInstance.loadVip(File.ReadAllText(Path.Combine(DataDir, "mlv/common/setting/vipfactor.xml")));
        cs_xml_data.getInstance.loadItem(File.ReadAllText(Path.Combine(DataDir, "mlv/us/setting/item.xml")));
        cs_gift_system gifts = cs_main.getInstance.getCsGy;
        int limit = cs_gift_def.getMaxVipGiftSendAllowed();
        Assert.Equal(5, limit);
        // GiftHead sub 5, today's sends: u8 flags (0xF0 reset, 0x0F initial), u16 n, per friend u16 web type,
        // u16 uid length, then the uids.
        Pkt Sends(int flags, params string[] uids)
        {
            var p = new Pkt(RTSFlag.RTS_FC2C_GiftHead).U16(5).U8(flags).U16(uids.Length);
            foreach (string u in uids) p.U16(2).U16(u.Length);
            foreach (string u in uids) p.Bytes(Encoding.UTF8.GetBytes(u));
            return p;
        }
        Feed(Sends(0xFF, "501", "502", "503"));
        Assert.Equal(2, gifts.calMaxRecipients(cs_gift_def.GIFTSEND_REASON_DAILYGIFT));
        Assert.Equal(2, gifts.calMaxRecipients(cs_gift_def.GIFTSEND_REASON_SENDBACK));
        Assert.Equal(limit, gifts.calMaxRecipients(cs_gift_def.GIFTSEND_REASON_ASK));

        // A gift from a friend already sent to today cannot be sent back; one from another friend can.
        var p2 = new Pkt(RTSFlag.RTS_FC2C_GiftHead).U16(1).U8(1).U16(2);
        foreach (uint sender in new uint[] { 501, 509 })
            p2.F64(sender).U32(sender).U16(6).U16(0).U16(601).U16(1).I64(100).I64(100).Fixed("f", (int)FriendInfoDef.NAME_MAX_BYTES)
              .U16(2).Fixed(sender.ToString(), (int)GameSocialDef.USER_WEB_UID_BYTES_MAX).U16(1).I64(0).U16(0).U16(0).U16(0).Str("");
        Feed(p2);
        Assert.Equal(-1, gifts.isCanSendBackThisGift(501));
        Assert.Equal(1, gifts.isCanSendBackThisGift(509));

        // Over the limit the count floors at 0 and nothing can be sent back; a reset clears the day.
        Feed(Sends(0, "504", "505", "506"));
        Assert.Equal(0, gifts.calMaxRecipients(cs_gift_def.GIFTSEND_REASON_DAILYGIFT));
        Assert.Equal(0, gifts.isCanSendBackThisGift(509));
        Feed(Sends(0xF0));
        Assert.Equal(limit, gifts.calMaxRecipients(cs_gift_def.GIFTSEND_REASON_DAILYGIFT));
    }

    [Fact]
    public void RankAndTournamentListsAreReadAsTheyArrive()
    {
        Boot(null);
        cs_rank_manager rank = cs_main.getInstance.getCsRM;
        Pkt Ladder(cs_rank_def.MAIN_TYPE type, int sub, params double[] scores)
        {
            var p = new Pkt(RTSFlag.RTS_FC2C_RANK_LADDER).U16((int)type).U16(sub).I32(60).U16(8).U16(8).U16(scores.Length);
            for (int i = 0; i < scores.Length; i++)
                p.U32((uint)(1 + i)).Fixed("n" + i, 8).U16(1).U8(0).U16(0).U32(0).U16(2).Fixed("u", 8).F64(scores[i]).U32((uint)(i + 1)).U32(0).U32(0).U16(0).U16(0);
            return p;
        }
        // The global coin board (sub type 0) arrives in units of 1e10 coins and is shown floored; other boards as is.
        Feed(Ladder(cs_rank_def.MAIN_TYPE.GLOBAL, 0, 25e9, 9e9, 1e10));
        var global = rank.AllRankData[cs_rank_def.MAIN_TYPE.GLOBAL][0]._info;
        Assert.Equal(new[] { 2.0, 0.0, 1.0 }, global.Take(3).Select(r => r._fScore));
        Feed(Ladder(cs_rank_def.MAIN_TYPE.GLOBAL, 2, 25e9));
        Assert.Equal(25e9, rank.AllRankData[cs_rank_def.MAIN_TYPE.GLOBAL][2]._info[0]._fScore);
        // A shorter list clears the rows it no longer holds.
        Feed(Ladder(cs_rank_def.MAIN_TYPE.GLOBAL, 0, 5e10));
        Assert.Equal(1, rank.GetPlayerCount(cs_rank_def.MAIN_TYPE.GLOBAL, 0));
        Assert.Equal(0, global[1]._nAccID);

        // An empty tournament ranking keeps the one shown.
        byte[] n = Encoding.UTF8.GetBytes("A");
        Feed(new Pkt(RTSFlag.RTS_FC2C_TOURNAMENT_RANK).U16(1).U8(1).F64(10).I32(1).I32(0).I32(0).U8(1)
            .U32(5).U16(2).Fixed("5", 129).U8(0).U16(0).U16(n.Length).Bytes(n));
        Feed(new Pkt(RTSFlag.RTS_FC2C_TOURNAMENT_RANK).U16(3).U8(0));
        cs_tournament_data data = cs_main.getInstance.getTournamentData;
        Assert.Equal(1, data.tournamentType);
        Assert.Equal("A", data.tournamentRankInfo.Single().PersonData.ShowName);
    }

    [Fact]
    public void CollectBonusCountdownRunsInSecondsOfGameTimeAndStopsAtZero()
    {
        using var net = NetCapture.LoginToLobby();
        cs_main main = cs_main.getInstance;
        Feed(new Pkt(RTSFlag.RTS_FC2C_TIME_REWARD_REMAIN_TIME).I32(2));
        Run(2);
        Assert.False(Find("ButtonCollect").GetComponent<Collider>().enabled);
        float start = Time.time;
        RunUntil(() => main.CBRemainSec == 0, "the countdown", 5);
        Assert.InRange(Time.time - start, 1.0f, 3.0f);
        Run(2);
        Assert.True(Find("ButtonCollect").GetComponent<Collider>().enabled);
        Run(60);
        Assert.Equal(0, main.CBRemainSec);
    }
}
