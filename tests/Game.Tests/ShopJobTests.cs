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

    // The shop opens on the server's packs (CA 37 -> PAYMENT) once the store has listed their products, and stays open.
    static void OpenShop(string opener)
    {
        Click(opener);
        RunUntil(() => Shown("panel_InAppPurchase(Clone)/content/button_x"), "the shop");
        Run(5);
        RunUntil(() => Shown("list_InAppPurchase(Clone)/button#7"), "the seven coin packs");
        Assert.Equal("40,000,000", Label("list_InAppPurchase(Clone)/label_total#1"));
        Assert.Equal("400,000", Label("list_InAppPurchase(Clone)/label_total#7"));
        Run(30); // the window ends its show tween: a close during it is not taken
    }

    static void CloseShop()
    {
        Click("panel_InAppPurchase(Clone)/content/button_x");
        RunUntil(() => !Shown("panel_InAppPurchase(Clone)/content/button_x"), "the shop to close");
    }

    [Fact]
    public void EveryOpenerOfTheShopListsTheServersPacksAndTheStoreRefusesEachOne()
    {
        GuestLoginToLobby();
        var account = Server.ById(cs_player_self_data.getInstance.full_show_info.accID);
        double money = cs_player_self_data.getInstance.full_show_info.money;

        // Each pack gets a server order (MDPCREATE), then the store's refusal, shown as the game shows it; no coins.
        // While the purchase runs, the load page says so.
        OpenShop("Content/ButtonBuyCoins");
        for (int pack = 1; pack <= 2; pack++)
        {
            Assert.True(GameHost.Click("list_InAppPurchase(Clone)/button#" + pack));
            Assert.Equal("Processing your purchase...", Label("panel_load_page(Clone)/Label"));
            RunUntil(() => Shown("panel_message_0(Clone)/button_ok"), "the store's refusal");
            Assert.Equal("The purchase was not completed.", Label("panel_message_0(Clone)/label"));
            Assert.Null(cs_main.getInstance.getCsIAP.BuyingPurchase);
            Click("panel_message_0(Clone)/button_ok");
            Assert.Equal(pack, account.Orders);
        }
        CloseShop();

        // The same shop opens again from the VIP window, money rebound's and the time offer's buy buttons.
        Click("ButtonVip");
        OpenShop("PanelVip(Clone)/ButtonBuy");
        CloseShop();
        Click("Activity10");
        OpenShop("panel_activity_moneyRebound(Clone)/content/button_buy");
        CloseShop();
        Click("Activity2");
        OpenShop("panel_activity_timedOffer(Clone)/content/button_buy");
        CloseShop();

        Run(30);
        Assert.Equal(money, cs_player_self_data.getInstance.full_show_info.money);
        Assert.Equal(money, account.Money);
    }

    [Fact]
    public void DealButtonFollowsTheDailyPurchaseState()
    {
        // The top bar asks for the daily purchase's state (cmd 147); no daily purchase table ships, so the server
        // answers none running and the deal button goes.
        GuestLoginToLobby();
        RunUntil(() => Shown("Content/ButtonBuyCoins") && !Shown("Content/ButtonDeal"), "the deal button to go");
        // A running one (bool open, i32 seconds left) is a reply the server never sends.
        Feed(new Pkt(RTSFlag.RTS_FC2C_DAILYPURCHASE_GET_STATE).U8(1).I32(3600));
        Assert.True(Shown("Content/ButtonDeal"));
    }

    [Fact]
    public void ClosingTheShopStartsTheDiscountOfferWhosePurchaseTheStoreRefuses()
    {
        GuestLoginToLobby();
        RunUntil(() => Shown("panel_day_reward(Clone)/level_1/button_item_0"), "the day reward");
        double money = cs_player_self_data.getInstance.full_show_info.money;
        Assert.False(Shown("Content/ButtonSettingDiscount"));

        // Closing the shop reports trigger 2 (cmd 151); the offer of that trigger starts, its panel opens with its pack
        // (cmd 152 -> PAYMENT) and the top bar shows the discount button.
        Click("Content/ButtonBuyCoins");
        Click("panel_InAppPurchase(Clone)/content/button_x");
        RunUntil(() => Shown("PanelDiscountPurchase(Clone)/ButtonBuy"), "the discount offer");
        Assert.Equal("Starter Pack", Label("PanelDiscountPurchase(Clone)/LabelName"));
        Assert.Equal("100,000", Label("PanelDiscountPurchase(Clone)/LabelCoin"));
        Assert.True(Shown("Content/ButtonSettingDiscount"));
        // The side bar lists the started offer under its heading.
        Click("Content/ButtonSettingDiscount");
        Assert.Equal("Discount offer", Label("DiscountSelect/Label"));
        Click("PanelSideBar(Clone)/MoveBackArea");

        Click("PanelDiscountPurchase(Clone)/ButtonBuy");
        RunUntil(() => Shown("panel_message_0(Clone)/button_ok"), "the store's refusal");
        Assert.Equal("The purchase was not completed.", Label("panel_message_0(Clone)/label"));
        Assert.Equal(money, cs_player_self_data.getInstance.full_show_info.money);
    }
}
