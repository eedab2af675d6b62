using System;
using System.Collections;
using System.Linq;
using TcpNet;
using UnityEngine;
using Xunit;
using static GameTestKit;

/// <summary>
/// Jobs of the shop and money: what the game asks for, the server's replies through cs_main's handlers, and the
/// purchase through the billing stand-in, which answers unpaid: the game must take its unpaid path and grant nothing.
/// </summary>
public class ShopJobTests
{
    // The server hands over the billing key (i16 length, bytes); the store then reports billing as supported.
    internal static void BillingKey()
    {
        byte[] key = System.Text.Encoding.UTF8.GetBytes("test-billing-key");
        Feed(new Pkt(RTSFlag.RTS_FC2C_MDAP).U16(key.Length).Bytes(key));
        RunUntil(() => cs_main.getInstance.getCsIAP.checkPaymentSupport(false), "billing support");
    }

    // RTS_FC2C_PAYMENT: i32 resource, i32 pay way (group), u32 seconds left, u16 background name length, u16 n, per
    // item i32 id, pay event, buy type, coins, bonus, total coins, price, u8 on sale, u32 check code; then the name.
    internal static Pkt Payment(int resource, int group, params (int Id, int Coins, int Price)[] items)
    {
        byte[] bg = System.Text.Encoding.UTF8.GetBytes("bg_shop");
        var p = new Pkt(RTSFlag.RTS_FC2C_PAYMENT).I32(resource).I32(group).U32(3600).U16(bg.Length).U16(items.Length);
        foreach (var it in items) p.I32(it.Id).I32(0).I32(1).I32(it.Coins).I32(0).I32(it.Coins).I32(it.Price).U8(0).U32(600);
        return p.Bytes(bg);
    }

    [Fact]
    public void BuyingCoinsAsksTheServerThenTheStoreAndAnUnpaidPurchaseGrantsNothing()
    {
        using var net = NetCapture.LoginToLobby();
        cs_InAppPurchase_manager iap = cs_main.getInstance.getCsIAP;
        double money = cs_player_self_data.getInstance.full_show_info.money;
        BillingKey();

        net.Clear();
        Click("Content/ButtonBuyCoins");
        StandInPacket ask = net.WaitForAction(37);
        Assert.Equal((int)ETypeDef.QUERY_PAYITEM_DATA, ask.I32());

        // The coin packs of the shop (group 1: ids are the prices 2..200).
        using var heard = new Heard(CommonObs.Instance);
        Feed(Payment(1, 1, (1, 200000, 2), (2, 500000, 5), (3, 1000000, 10), (4, 2500000, 25), (5, 5000000, 50), (6, 10000000, 100), (7, 20000000, 200)));
        RunUntil(() => Shown("panel_InAppPurchase(Clone)"), "the shop");
        Assert.Equal("bg_shop", iap.PaymentBackgroundName);
        // The store lists no product here, so the shop gets no pack to show and says so.
        RunUntil(() => heard.Has(cs_IAP_subject.OPEN_BUY_FIRST_CONFIRM), "the store's answer");
        Assert.False(heard.Has(cs_IAP_subject.CLIENT_PAY_BUY_BUCKET));

        // A pack's button hands its product to the purchase (cs_ngui_InAppPurchase's row click).
        net.Clear();
        iap.readyPurchaseProduct(iap.getPurchaseID(10));
        StandInPacket create = net.WaitFor((int)NET_CMD.CS_MDP_CREATE);
        create.I32(); // the product id's string index
        Assert.Equal(3, create.I16());
        Assert.Equal(10, create.I32());
        Assert.Equal(1000000, create.I32());
        Assert.Equal(iap.getPurchaseID(10), create.Strings()[0]);

        byte[] trade = System.Text.Encoding.UTF8.GetBytes("UJ-1");
        Feed(new Pkt(RTSFlag.RTS_FC2C_MDPCREATE).U8(0).U16(trade.Length).Bytes(trade));
        RunUntil(() => heard.Has(cs_IAP_subject.CLIENT_PURCHASE_FAILED) && iap.BuyingPurchase == null, "the unpaid purchase to fail");
        Run(5);
        Assert.DoesNotContain(net.Received, p => p.Cmd == (int)NET_CMD.CS_MDP_FINISH);
        Assert.Equal("", PlayerPrefs.GetString("IAP_UJTradeID", ""));
        Assert.Equal(money, cs_player_self_data.getInstance.full_show_info.money);
    }

    [Fact]
    public void DealButtonFollowsTheDailyPurchaseState()
    {
        using var net = NetCapture.LoginToLobby();
        Assert.Contains(net.Received, p => p.Cmd == 147);
        // bool open, i32 seconds left.
        Feed(new Pkt(RTSFlag.RTS_FC2C_DAILYPURCHASE_GET_STATE).U8(1).I32(3600));
        Assert.True(Shown("Content/ButtonDeal"));
        Feed(new Pkt(RTSFlag.RTS_FC2C_DAILYPURCHASE_GET_STATE).U8(0).I32(0));
        Assert.False(Shown("Content/ButtonDeal"));
    }

    [Fact]
    public void DiscountOfferShowsOnTheTopBarAndItsPanelWaitsForTheStore()
    {
        using var net = NetCapture.LoginToLobby();
        BillingKey();
        Assert.True(Shown("Content/ButtonSetting"));
        net.Clear();
        // bool open the panel, u16 n, per offer u16 id, bool alive, u32 seconds, u16 buys left.
        Feed(new Pkt(RTSFlag.RTS_FC2C_DISCOUNTPURCHASE_UPDATE).U8(1).U16(1).U16(1).U8(1).U32(600).U16(1));
        DiscountPurchaseData offer = DatasManager.Get<DiscountPurchaseDatas>().GetData(1);
        Assert.True(offer.IsAlive);
        Assert.Equal(1, offer.RemainingBuy);
        RunUntil(() => Shown("Content/ButtonSettingDiscount"), "the discount button");
        Assert.False(Shown("Content/ButtonSetting"));

        // The panel first asks which discount packs are payable; the store lists none, so nothing opens.
        net.WaitFor(152);
        using var heard = new Heard(CommonObs.Instance);
        Feed(Payment(13, cs_purchase_def.PAYITEM_GROUPID_DISCOUNTPURCHASE, (1, 100000, 3)));
        Run(5);
        Assert.DoesNotContain(net.Received, p => p.Cmd == (int)NET_CMD.CS_MDP_CREATE);
    }

    [Fact]
    public void LuckyPayIsAnnouncedAndItsOfferTimeReachesTheTopBar()
    {
        using var net = NetCapture.LoginToLobby();
        using var pay = new Heard(PayMentObs.Instance);
        using var common = new Heard(CommonObs.Instance);
        Feed(new Pkt(RTSFlag.RTS_FC2C_REQUIRE).U16((int)eValueAType.PAYMENTLUCKYPAY_ENABLE).I32(0).I32(0));
        Assert.True(pay.Has(PayMentSubject.ACTION.DOWNLOAD));
        Assert.Equal(0, (int)common.Of(SUBJECT.FEED_BACK_BULLETIN)[0]);

        // The top bar's lucky offer asks for the lucky pack (CA 23); the server answers with its time left.
        BillingKey();
        net.Clear();
        cs_main.getInstance.getCsIAP.requestLuckyPayment(false, false);
        net.WaitForAction(23);
        Feed(Payment(2, 1, (1, 500000, 5)));
        Assert.Equal(3600, (int)common.Of(cs_IAP_subject.CLIENT_OPEN_BUY_LUCKY)[0]);
        Assert.DoesNotContain(net.Received, p => p.Cmd == (int)NET_CMD.CS_MDP_CREATE);
    }
}
