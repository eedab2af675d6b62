using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TcpNet;
using UnityEngine;
using Xunit;

/// <summary>
/// The game rules the slot and table game jobs rest on: card hands, bingo lines, scratch cards, the slot tables read
/// from the patch data, which game a machine joins as, and where MOVETABLE sends the player.
/// </summary>
public class GameRuleTests
{
    // DefFivePokerReward (not visible outside the game): 3 royal flush .. 13 nothing.
    const int RoyalFlush = 3, FiveOfAKind = 4, StraightFlush = 5, FourOfAKind = 6, FullHouse = 7, Flush = 8, Straight = 9,
        ThreeOfAKind = 10, TwoPair = 11, OnePair = 12, Nothing = 13;
    const int Joker = 53;
    // Card ids 1..52: suit * 13 + rank (ace 1 .. king 13); suits spade, heart, club, diamond.
    static int S(int rank) => rank;
    static int H(int rank) => 13 + rank;
    static int C(int rank) => 26 + rank;
    static int D(int rank) => 39 + rank;

    [Fact]
    public void FivePokerRanksHandsWithTheJokerWildAndTheAceHighOrLow()
    {
        Func<int[], int> rank = cs_5Poker_poker_manager.getHandType;
        Assert.Equal(RoyalFlush, rank(new[] { S(10), S(11), S(12), S(13), S(1) }));
        Assert.Equal(StraightFlush, rank(new[] { H(9), H(10), H(11), H(12), H(13) }));
        Assert.Equal(Straight, rank(new[] { S(1), H(2), C(3), D(4), S(5) }));        // ace low
        Assert.Equal(Straight, rank(new[] { S(10), H(11), C(12), D(13), S(1) }));    // ace high, mixed suits
        Assert.Equal(Nothing, rank(new[] { S(11), H(12), C(13), D(1), S(2) }));      // no wrap past the ace
        Assert.Equal(FourOfAKind, rank(new[] { S(7), H(7), C(7), D(7), S(2) }));
        Assert.Equal(FullHouse, rank(new[] { S(3), H(3), C(3), D(9), S(9) }));
        Assert.Equal(Flush, rank(new[] { H(2), H(5), H(7), H(9), H(11) }));
        Assert.Equal(ThreeOfAKind, rank(new[] { S(8), H(8), C(8), D(2), S(5) }));
        Assert.Equal(TwoPair, rank(new[] { S(8), H(8), C(4), D(4), S(5) }));
        Assert.Equal(OnePair, rank(new[] { S(8), H(8), C(4), D(6), S(5) }));
        Assert.Equal(Nothing, rank(new[] { S(8), H(10), C(4), D(6), S(1) }));
        // The joker is the best card for the hand.
        Assert.Equal(FiveOfAKind, rank(new[] { S(1), H(1), C(1), D(1), Joker }));
        Assert.Equal(RoyalFlush, rank(new[] { D(10), D(11), D(13), D(1), Joker }));
        Assert.Equal(FullHouse, rank(new[] { S(8), H(8), C(4), D(4), Joker }));
        Assert.Equal(Straight, rank(new[] { S(2), H(3), C(4), D(6), Joker }));        // fills the gap
        Assert.Equal(ThreeOfAKind, rank(new[] { S(9), H(9), C(4), D(6), Joker }));
        // Server hint bits above the card number are ignored; a face-down card (0) makes no hand.
        Assert.Equal(FourOfAKind, rank(new[] { S(7) | 0x40, H(7) | 0x80, C(7), D(7), S(2) }));
        Assert.Equal(Nothing, rank(new[] { S(7), H(7), C(7), D(7), 0 }));
    }

    [Fact]
    public void BlackjackCountsOneAceAsElevenOnlyWhileTheHandStaysAtTwentyOneOrUnder()
    {
        Func<uint[], int> score = cards => cs_blackjack_control.getScore(cards.ToList());
        Assert.Equal(21, score(new uint[] { (uint)S(1), (uint)H(13) }));              // blackjack
        Assert.Equal(21, score(new uint[] { (uint)S(1), (uint)H(1), (uint)C(9) }));   // 11 + 1 + 9
        Assert.Equal(16, score(new uint[] { (uint)S(1), (uint)H(6), (uint)C(9) }));   // the ace falls back to 1
        Assert.Equal(25, score(new uint[] { (uint)S(12), (uint)H(11), (uint)C(5) })); // bust: faces count 10
        Assert.Equal(9, score(new uint[] { 0, (uint)D(9) }));                         // the face-down card
        Assert.Equal(0, score(new uint[0]));
    }

    [Fact]
    public void EachBingoLineOfThePatchDataCompletesExactlyOneLineOnACard()
    {
        // The lines of bingoline.xml (the server's line table): rows, columns and both diagonals of the 5 x 5 card.
        cs_xml_data xml = cs_xml_data.getInstance;
        xml.initXMLData();
        xml.loadBingoLines(File.ReadAllText(Path.Combine(GameTestKit.DataDir, "mlv", "common", "setting", "bingoline.xml")));
        var control = new cs_bingo_control();
        for (int line = 0; line < 12; line++)
        {
            // Cells numbered 1..25 row by row; the centre is the free cell (0), covered from the start.
            var card = new cs_bingo_card_data();
            for (int cell = 0; cell < 25; cell++)
                card.bingoCard[cell] = new cs_bingo_content_data { number = cell == 12 ? 0 : cell + 1 };
            control.RemoveResult();
            control.PlayCards = new Dictionary<int, cs_bingo_card_data> { { 0, card } };
            control.InitGame();
            int[] cells = xml.getBingoLines(line);
            foreach (int cell in cells.Take(cells.Length - 1))
                if (cell != 12) control.AddNewNumber(cell + 1);
            Assert.Equal(0, control.GetLineCount(0));
            control.AddNewNumber(cells.Last() == 12 ? cells[0] + 1 : cells.Last() + 1); // (a repeat changes nothing)
            Assert.True(control.GetLineCount(0) == 1, "line " + xml.getBingoLineID(line) + ": " + string.Join(",", cells));
        }

        // Numbers drawn before the cards arrive cover them when the round starts; a number on no card changes nothing.
        var late = new cs_bingo_card_data();
        for (int cell = 0; cell < 25; cell++)
            late.bingoCard[cell] = new cs_bingo_content_data { number = cell == 12 ? 0 : cell + 1 };
        control.RemoveResult();
        control.DrawNumbers = new[] { 1, 7, 19, 25, 99 };
        control.PlayCards = new Dictionary<int, cs_bingo_card_data> { { 0, late } };
        control.InitGame();
        Assert.Equal(1, control.GetLineCount(0)); // the diagonal 1, 7, free, 19, 25
        Assert.True(control.IsCovered(0, 24));
        Assert.False(control.IsCovered(0, 23));
    }

    /// <summary>The match-and-win card's own layout rule, reached as cs_scratch_area_base.createCard reaches it.</summary>
    sealed class MatchAndWinCard : cs_scratch_area_match_win
    {
        public void Deal(ScratchAreaInfo area, double[] prizes) { _contents = prizes; setAreaResult(area); }
        public bool Marked(ScratchAreaInfo area, double value) => checkIsWinSymbol(area, value);
    }

    [Fact]
    public void MatchAndWinScratchShowsTheWinningPrizeExactlyTargetTimesAndNoOtherPrizeThatOften()
    {
        var card = new GameObject("card").AddComponent<MatchAndWinCard>();
        double[] prizes = { 100, 200, 500, 1000, 5000 };
        for (int round = 0; round < 50; round++)
        {
            var win = new ScratchAreaInfo { obj_num = 9, target_num = 3, win_money = 500 };
            card.Deal(win, prizes);
            Assert.Equal(9, win.resultList.Count);
            Assert.Equal(3, win.resultList.Count(v => v == 500));
            Assert.All(win.resultList.Where(v => v != 500).GroupBy(v => v), g => Assert.True(g.Count() < 3, "prize " + g.Key + " matched too"));
            Assert.True(card.Marked(win, 500));
            Assert.False(card.Marked(win, 200));

            var lose = new ScratchAreaInfo { obj_num = 9, target_num = 3, win_money = 0 };
            card.Deal(lose, prizes);
            Assert.Equal(9, lose.resultList.Count);
            Assert.All(lose.resultList.GroupBy(v => v).Where(g => g.Key > 0), g => Assert.True(g.Count() < 3, "a losing card matched " + g.Key));
            Assert.False(card.Marked(lose, lose.resultList[0]));
        }
    }

    static string SlotRow(XElement template, int id, int bet, int order, int machineType, string paytable = null)
    {
        var row = new XElement(template);
        row.SetAttributeValue("id", id);
        row.SetAttributeValue("bet", bet);
        row.SetAttributeValue("order", order);
        row.SetAttributeValue("mac_type", machineType);
        row.SetAttributeValue("vip_machine", 0);
        if (paytable != null) row.SetAttributeValue("paytable1", paytable);
        return row.ToString();
    }

    /// <summary>slots.xml of the patch data with its rows replaced by these (each from the shipped first row).</summary>
    static void LoadSlots(params string[] rows)
    {
        XDocument shipped = XDocument.Load(Path.Combine(GameTestKit.DataDir, "mlv", "common", "setting", "slots.xml"));
        string xmlText = "<root>" + shipped.Root.Element("ALIAS") + string.Concat(rows) + "</root>";
        cs_xml_data.getInstance.initXMLData();
        cs_xml_data.getInstance.loadSlot(xmlText);
    }

    static XElement FirstSlot => XDocument.Load(Path.Combine(GameTestKit.DataDir, "mlv", "common", "setting", "slots.xml")).Root.Element("slots");

    [Fact]
    public void SlotPaytableAndBetTablesComeFromThePatchData()
    {
        // The paytable the machine's help page shows: combos and multipliers of each symbol, the top multiplier.
        LoadSlots(SlotRow(FirstSlot, 2, 1, 1, 1, "5,4,3:1000,250,40"));
        cs_slots_data_xml slot = cs_xml_data.getInstance.getSlotData(2);
        Assert.Equal("5\n4\n3", slot.getPayComboNum(0));
        Assert.Equal("-1000\n-250\n-40", slot.getPayDouble(0));
        Assert.Equal(1000, slot.getMaxWinDouble);
        Assert.Equal(25, slot.getMaxBetLine);

        // The bets of a machine: its own theme rows, else the game's default rows (theme 0); the highest bet open at a
        // level is that of the last row at or under it.
        cs_xml_data xml = cs_xml_data.getInstance;
        xml.loadBetSetting(@"<data>
  <row id=""1"" gameid=""3"" theme_list=""0"" bet_id=""1"" bet=""100"" lv=""1"" viplv=""0"" condition=""1""/>
  <row id=""2"" gameid=""3"" theme_list=""0"" bet_id=""2"" bet=""500"" lv=""1"" viplv=""0"" condition=""1""/>
  <row id=""3"" gameid=""3"" theme_list=""0"" bet_id=""3"" bet=""1000"" lv=""3"" viplv=""0"" condition=""1""/>
  <row id=""4"" gameid=""3"" theme_list=""2,9"" bet_id=""1"" bet=""200"" lv=""1"" viplv=""0"" condition=""1""/>
  <row id=""5"" gameid=""3"" theme_list=""2"" bet_id=""2"" bet=""2000"" lv=""5"" viplv=""0"" condition=""1""/>
  <row id=""6"" gameid=""8"" theme_list=""0"" bet_id=""1"" bet=""50"" lv=""1"" viplv=""0"" condition=""1""/>
</data>");
        Assert.Equal(new uint[] { 200, 2000 }, xml.getTargetBetSettingDatasKeyIsBet(3, 2).Keys.OrderBy(b => b));
        Assert.Equal(new uint[] { 200 }, xml.getTargetBetSettingDatasKeyIsBet(3, 9).Keys);
        Assert.Equal(new uint[] { 100, 500, 1000 }, xml.getTargetBetSettingDatasKeyIsBet(3, 79).Keys.OrderBy(b => b));
        Assert.Equal(new uint[] { 50 }, xml.getTargetBetSettingDatasKeyIsBet(8, 33).Keys);
        Assert.Equal(500, xml.getMaxLimitBet(2, 3, 79));
        Assert.Equal(1000, xml.getMaxLimitBet(9, 3, 79));
        Assert.Equal(200, xml.getMaxLimitBet(4, 3, 2));
        Assert.Equal(2000, xml.getMaxLimitBet(5, 3, 2));
    }

    // Machine type (slots.xml mac_type) -> the game the table is joined as (GMethod.tryJoinGameArea).
    static readonly (int Type, int Game)[] MachineGames =
    {
        (1, 3), (8, 3), (2, 14), (11, 14), (23, 14), (30, 14), (32, 14), (3, 7), (4, 8), (13, 8), (24, 8), (29, 8),
        (15, 19), (16, 19), (5, 10), (19, 10), (26, 10), (33, 10), (6, 12), (7, 13), (9, 17), (31, 24), (34, 25),
    };

    [Fact]
    public void MachineTypePicksTheGameATableIsJoinedAs()
    {
        GameTestKit.Boot(null);
        using var cap = new NetCapture();
        cap.Connect();
        // One machine per type; bet ids 11.., the Mario machine at 230 (its bet ids are 200 higher).
        LoadSlots(MachineGames.Select((m, i) => SlotRow(FirstSlot, 500 + i, m.Type == 3 ? 230 : 11 + i, i + 1, m.Type)).ToArray());
        for (int i = 0; i < MachineGames.Length; i++)
        {
            int bet = MachineGames[i].Type == 3 ? 230 : 11 + i;
            cap.Clear();
            GMethod.tryJoinGameArea(bet);
            StandInPacket ca = cap.WaitForAction(15);
            int area = ca.I32();
            Assert.True(MachineGames[i].Game == area >> 16, "machine type " + MachineGames[i].Type + " joins as game " + (area >> 16));
            Assert.Equal(bet % 200, area & 0xFF);
            Assert.Equal(GameConfig.AREA_IN_COMMON, (area >> 12) & 0xF);
            Assert.Equal(cs_player_self_data.getInstance.GetLocaleTempo(), (area >> 8) & 0xF);
            Assert.Equal(0, ca.I32());
        }
        // A bet id with no machine joins nothing.
        cap.Clear();
        GMethod.tryJoinGameArea(199);
        GameTestKit.Run(10);
        Assert.DoesNotContain(cap.Received, p => p.Cmd == (int)NET_CMD.CS_CLIENT_ACTION);
    }

    [Fact]
    public void EveryGameAMachineJoinsAsHasAScreenAndAControlForItsReplies()
    {
        foreach (int game in MachineGames.Select(m => m.Game).Distinct())
        {
            cs_main main = GameTestKit.Boot(null);
            GameTestKit.Feed(GameTestKit.MoveTable(9, game, 0x1301));
            Assert.True(main.getPM.scene_name.StartsWith("_InGame"), "game " + game + " goes to " + main.getPM.scene_name);
            Assert.Equal(game, cs_player_self_data.getInstance.table_Info.game_id);
            // A reply of the game's control (an unknown control id) reaches a control, which logs it as its own.
            GameTestKit.Errors.Clear();
            GameTestKit.Feed(GameTestKit.Ctrl(game, 999));
            Assert.False(GameTestKit.Errors.Any(e => e.Contains("gameControl is null")), "no control takes game " + game + "'s replies");
            Assert.Contains(GameTestKit.Errors, e => e.Contains("[999]"));
        }
    }

    [Theory]
    [InlineData(0, 1, "_Lobby", "loadScene")]
    [InlineData(3, 1, "_InGame", "loadSceneWithAssetbundle")]
    [InlineData(25, 1, "_InGame", "loadSceneWithAssetbundle")]
    [InlineData(10, 4, "_InGameMatch3", "loadSceneWithAssetbundle")]
    [InlineData(13, 7, "_InGamePaylineMag", "loadSceneWithAssetbundle")]
    [InlineData(17, 1, "_InGameDiamondStardust", "loadSceneWithAssetbundle")]
    [InlineData(24, 9, "_InGameCluster", "loadSceneWithAssetbundle")]
    [InlineData(7, 2, "_InGameMario", "loadSceneWithAssetbundle")]
    [InlineData(8, 3, "_InGameNineSquare", "loadSceneWithAssetbundle")]
    [InlineData(8, 8, "_InGameSuperEight", "loadSuperEightSceneWithAssetbundle")] // bet 8 is slot 86
    [InlineData(19, 1, "_InGameNineSquare", "loadSceneWithAssetbundle")]
    [InlineData(14, 6, "_InGameClassic", "loadSceneWithAssetbundle")]
    [InlineData(12, 5, "_InGamePachiSlot", "loadPachislotWithAssetbundle")]
    [InlineData(4, 1, "_InGameBlackjack", "loadSceneWithAssetbundle")]
    [InlineData(5, 1, "_InGameRoulette", "loadSceneWithAssetbundle")]
    [InlineData(9, 1, "_InGame5Poker", "loadSceneWithAssetbundle")]
    [InlineData(11, 1, "_InGameBingo", "loadBingoWithAssetbundle")]
    [InlineData(16, 1, "_InGameHorseRacing", "loadHorseRacingWithAssetbundle")]
    [InlineData(18, 1, "_InGameMonopoly", "loadMonopolySceneWithAssetbundle")]
    [InlineData(21, 1, "_InGameFishHunter", "loadFishHunterWithAssetbundle")]
    [InlineData(23, 1, "_InGameFishHunter2", "loadFishHunter2WithAssetbundle")]
    public void MoveTableOnThisServerLogsInAgainAndLoadsTheGamesScene(int game, int bet, string scene, string loader)
    {
        cs_main main = GameTestKit.Boot(null);
        using var cap = new NetCapture();
        cap.Connect();
        cs_xml_data.getInstance.initXMLData();
        cs_xml_data.getInstance.loadSlot(File.ReadAllText(Path.Combine(GameTestKit.DataDir, "mlv", "common", "setting", "slots.xml")));
        cap.Clear();

        cap.Send(GameTestKit.MoveTable(41, game, 0x1300 | bet));
        GameTestKit.RunUntil(() => main.getPM.action_type == loader, "the loader " + loader);
        Assert.Equal(scene, main.getPM.scene_name);
        cap.WaitFor((int)NET_CMD.CS_RE_LOGIN);
        cs_game_table_info table = cs_player_self_data.getInstance.table_Info;
        Assert.Equal(game, table.game_id);
        Assert.Equal(41u, table.game_table_id);
        // Mario's tables are kept 200 higher; the lobby keeps no play area.
        if (game == 7) Assert.Equal(202u, table.getBetID());
        else if (game != 0) Assert.Equal((uint)bet, table.getBetID());
    }

    [Fact]
    public void MoveTableToAGameWithoutAScreenKeepsThePlayerWhereHeIs()
    {
        cs_main main = GameTestKit.Boot(null);
        GameTestKit.Feed(GameTestKit.MoveTable(5, 3, 0x1301));
        string scene = main.getPM.scene_name;
        // Scratch (15) and mahjong bingo (20) are entered without a table move: a move there is refused.
        foreach (int game in new[] { 15, 20, 22, 63, 2 })
        {
            GameTestKit.Feed(GameTestKit.MoveTable(6, game, 0x1302));
            Assert.Equal(3, cs_player_self_data.getInstance.table_Info.game_id);
            Assert.Equal(5u, cs_player_self_data.getInstance.table_Info.game_table_id);
            Assert.Equal(scene, main.getPM.scene_name);
        }
    }

    [Fact]
    public void MoveTableToAnotherServerReconnectsThereWithTheLoginToken()
    {
        using NetCapture first = NetCapture.LoginToLobby();
        using var other = new NetCapture();
        byte[] host = System.Text.Encoding.UTF8.GetBytes("127.0.0.1");
        first.Send(new Pkt(RTSFlag.RTS_FC2C_MOVETABLE).U32(8).U8(3).U16(0x1301).U16(host.Length).U16(other.Port).U16(0).Bytes(host));
        // The game drops this server and logs in on the other one with the stored token, then opens the table there.
        StandInPacket login = other.WaitFor((int)NET_CMD.CS_LOGIN_REQUEST_BY_TOKEN);
        Assert.Equal("test-token", login.Serial());
        other.WaitFor((int)NET_CMD.CS_S_LOGIN);
        GameTestKit.RunUntil(() => cs_main.getInstance.getPM.scene_name == "_InGame", "the table's loader");
        Assert.DoesNotContain(first.Received, p => p.Cmd == (int)NET_CMD.CS_RE_LOGIN);
        Assert.Equal(8u, cs_player_self_data.getInstance.table_Info.game_table_id);
    }
}
