// Stand-in of the game server: the lobby, news, jackpots and the shop with its purchase offers (part of StandInSession).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using TcpNet;

public sealed partial class StandInSession
{
    // CLIENT_ACTION 37 (cs_InAppPurchase_manager.requestPayment): valueA ETypeDef.QUERY_PAYITEM_DATA asks for the shop's packs.
    private const int ActionPayment = 37, QueryPayItemData = 1;
    // PAYMENT's resource TYPE_GENERAL and the pay way of packs outside any event (cs_purchase_def.PAYWAY_GROUPID_NO_EVENT).
    private const int PaymentGeneral = 1, PayWayNoEvent = 1;
    // The shop's packs as the game defines them (cs_purchase_def): the prices in dollars of ITEM_US2 .. ITEM_US200, each
    // paying coins (PAYITEM_BUYTYPE_MONEY) at the rate of its one coin pack with a fixed value
    // (FORTUMO_PAYITEM_TOTAL_COINS for FORTUMO_PAYITEM_TOTAL_CASH dollars).
    private static readonly int[] PackPrices = { 2, 5, 10, 25, 50, 100, 200 };
    private const int BuyTypeMoney = 12, CoinsPerDollar = 1000000 / 5;
    // Discount offers (discount_purchase.xml): an offer starts when the client reports the trigger its row's type names
    // (DiscountPurchaseDatas.TriggerType, cmd 151) and runs to the end of that day, to be bought once; a later day's
    // trigger starts it again. Its pack is the offer's coins (item1_var1) at the cheapest discount product
    // (cs_purchase_def ITEM_DISCOUNT_PURCHASE_US1 ..) that costs at least what the shop asks for them, under the offer's
    // pay item.
    private static readonly int[] DiscountPrices = { 1, 2, 5, 10, 25, 33, 50, 100, 200, 300 };
    private const int PaymentDiscount = 13, PayWayDiscount = 200000013;

    // CLIENT_ACTION 22 (cs_net_sender.sendNewsAction): valueA 1 asks for the latest news. The news this server has is the
    // lottery's next draw (all areas, game 0; area PlayAreaID.LOTTERY carries the seconds to the draw as its text).
    private const int ActionNews = 22, NewsLatest = 1, NewsAreaLottery = 10;

    /// <summary>The requests of this job that this server answers; false for any other.</summary>
    private bool LobbyRequest(StandInPacket p)
    {
        switch (p.Cmd)
        {
            case (int)NET_CMD.CS_JACKPOT_INFO_REQUEST:
            {
                // u8 game, u8 pool (the slot pool's tempo, Monopoly's pool type): the game's pool now, its machines' together.
                int game = p.U8(), pool = p.U8();
                Send(new StandInReply(RTSFlag.RTS_FC2C_UPDATEJACKPOTCOINS).U8(game).U8(pool).F64(_server.Jackpot(game, -1)));
                return true;
            }
            case ProtocolSend.CMD_DAILY_PURCHASE_LIMIT_STATE:
                // bool running, i32 seconds left. No daily purchase table ships in the data, so none runs.
                Send(new StandInReply(RTSFlag.RTS_FC2C_DAILYPURCHASE_GET_STATE).U8(0).I32(0));
                return true;
            case ProtocolSend.CMD_DAILY_PURCHASE_LIMIT_ALL_INFO:
                // i32 pages, then each page; none runs, so no page.
                Send(new StandInReply(RTSFlag.RTS_FC2C_QUERY_DAILYPURCHASE_ALLINFO).I32(0));
                return true;
            case ProtocolSend.CMD_DISCOUNT_TRIGGER:
            {
                // u8 trigger: the offers it starts, opened at once (UPDATE, bool open, the offers); then bool started.
                int trigger = p.U8();
                DateTime end = DateTime.UtcNow.Date.AddDays(1);
                List<XElement> started = _server.Setting("discount_purchase.xml")
                    .Where(o => StandInServer.Int(o, "type") == trigger && DiscountSeconds(o) == 0).ToList();
                foreach (XElement o in started)
                {
                    _account.DiscountEnds[StandInServer.Int(o, "id")] = end;
                    _account.DiscountBuysLeft[StandInServer.Int(o, "id")] = 1;
                }
                if (started.Count > 0) Send(DiscountOffers(new StandInReply(RTSFlag.RTS_FC2C_DISCOUNTPURCHASE_UPDATE).U8(1), started));
                Send(new StandInReply(RTSFlag.RTS_FC2C_DISCOUNTPURCHASE_TRIGGER).U8(started.Count > 0 ? 1 : 0));
                return true;
            }
            case ProtocolSend.CMD_DISCOUNT_QUERY_PAYMENT:
            {
                // The packs of the running offers (PAYMENT, resource 13).
                List<XElement> running = _server.Setting("discount_purchase.xml").Where(o => DiscountSeconds(o) > 0).ToList();
                StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_PAYMENT).I32(PaymentDiscount).I32(PayWayDiscount).U32(0).U16(0).U16(running.Count);
                lock (_account.OfferedPacks)
                {
                    _account.OfferedPacks.Clear();
                    foreach (XElement o in running)
                    {
                        int coins = StandInServer.Int(o, "item1_var1"), payItem = StandInServer.Int(o, "payitem");
                        int price = DiscountPrices.FirstOrDefault(d => d * CoinsPerDollar >= coins, DiscountPrices.Last());
                        r.I32(payItem).I32(0).I32(BuyTypeMoney).I32(coins).I32(0).I32(coins).I32(price).U8(0).U32(0);
                        _account.OfferedPacks.Add(payItem);
                    }
                }
                Send(r);
                return true;
            }
            case (int)NET_CMD.CS_MDP_CREATE:
            {
                // i32 product id (a string), i16 pay item, u32 price, i32 coins: an order of a pack offered to this player
                // gets a trade id (ack 0); any other is refused (ack 1).
                p.I32();
                int payItem = p.I16(), price = p.I32();
                p.I32();
                string product = p.Strings()[0];
                bool offered;
                lock (_account.OfferedPacks) offered = _account.OfferedPacks.Contains(payItem);
                Log(string.Format("purchase order: {0} (pay item {1}, {2} dollars){3}", product, payItem, price, offered ? "" : " not offered"));
                if (!offered)
                {
                    Send(new StandInReply(RTSFlag.RTS_FC2C_MDPCREATE).U8(1));
                    return true;
                }
                byte[] trade = Encoding.UTF8.GetBytes(string.Format("UJ-{0}-{1}", _account.Id, ++_account.Orders));
                Send(new StandInReply(RTSFlag.RTS_FC2C_MDPCREATE).U8(0).U16(trade.Length).Bytes(trade));
                return true;
            }
        }
        return false;
    }

    /// <summary>The CLIENT_ACTION types of this job that this server answers; false for any other.</summary>
    private bool LobbyAction(StandInPacket p, int type, int a, int b)
    {
        if (type == ActionNews && a == NewsLatest)
        {
            // u16 n, per item u64 expiry, u32 table, u8 game, u16 area, u32 account, u16 type, u32 A, u32 B, u16 length, text.
            StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_UPDATE_NEWS).U16(_server.Setting("lotteryinfo.xml").Count);
            foreach (XElement draw in _server.Setting("lotteryinfo.xml"))
            {
                DateTime now = DateTime.UtcNow, at = now.Date.AddDays((StandInServer.Int(draw, "draw_time_week_day") - (int)now.DayOfWeek + 7) % 7)
                    .AddHours(StandInServer.Int(draw, "draw_time_hour")).AddMinutes(StandInServer.Int(draw, "draw_time_min"));
                if (at <= now) at = at.AddDays(7);
                byte[] seconds = Encoding.UTF8.GetBytes(((int)(at - now).TotalSeconds).ToString());
                r.U64((ulong)new DateTimeOffset(at).ToUnixTimeSeconds()).U32(0).U8(0).U16(NewsAreaLottery).U32(0).U16(0).U32(0).U32(0).U16(seconds.Length).Bytes(seconds);
            }
            Send(r);
            return true;
        }
        if (type == ActionPayment && a == QueryPayItemData)
        {
            // i32 resource, i32 pay way, u32 seconds left, u16 background name length, u16 n, per pack i32 pay item,
            // pay event, buy type, coins, bonus, total coins, price, u8 on sale, u32 check code; then the name (none).
            StandInReply r = new StandInReply(RTSFlag.RTS_FC2C_PAYMENT).I32(PaymentGeneral).I32(PayWayNoEvent).U32(0).U16(0).U16(PackPrices.Length);
            lock (_account.OfferedPacks)
            {
                _account.OfferedPacks.Clear();
                for (int i = 0; i < PackPrices.Length; i++)
                {
                    int coins = PackPrices[i] * CoinsPerDollar;
                    r.I32(i + 1).I32(0).I32(BuyTypeMoney).I32(coins).I32(0).I32(coins).I32(PackPrices[i]).U8(0).U32(0);
                    _account.OfferedPacks.Add(i + 1);
                }
            }
            Send(r);
            return true;
        }
        return false;
    }

    /// <summary>The offers with this account's state: u16 n, per offer u16 id, bool running, u32 seconds left, u16 buys left.</summary>
    private StandInReply DiscountOffers(StandInReply r, List<XElement> offers)
    {
        r.U16(offers.Count);
        foreach (XElement o in offers)
        {
            int id = StandInServer.Int(o, "id"), left;
            r.U16(id).U8(DiscountSeconds(o) > 0 ? 1 : 0).U32((uint)DiscountSeconds(o)).U16(_account.DiscountBuysLeft.TryGetValue(id, out left) ? left : 0);
        }
        return r;
    }

    private int DiscountSeconds(XElement offer)
    {
        DateTime end;
        return _account.DiscountEnds.TryGetValue(StandInServer.Int(offer, "id"), out end) ? Math.Max(0, (int)(end - DateTime.UtcNow).TotalSeconds) : 0;
    }

    /// <summary>What this job's screens wait for after the login packets.</summary>
    private void LobbyLogin()
    {
        // The store's billing key (i16 length, bytes): this server has none, so the key is empty; the client hands it
        // to the store, which then reports whether billing is supported.
        Send(new StandInReply(RTSFlag.RTS_FC2C_MDAP).U16(0));
    }
}
