/// <summary>
/// Lottery lobby table with Id 40000, matching GameIdToId(63). Entering records game id 63 and
/// switches scenes through a loader without any money check. LastTime and Jackpot start empty and
/// 0.
/// </summary>
public class LotteryTableData : GameTableData
{
    public LotteryTableData() : base("lot", 40000)
    {
        LastTime = string.Empty;
        Jackpot = 0d;
    }

    public override int GetPlayerLogId()
    {
        // Gives 63 * 1000 + 1 = 63001.
        return GameIdToPlayerLogId(63);
    }

    public string LastTime { get; set; }

    public double Jackpot { get; set; }

    public override void GotoTable()
    {
        cs_player_self_data.getInstance.table_Info.game_id = 63;
        cs_main.getInstance.getPM.next_scene = "_InGameLottery";
        cs_main.getInstance.getPM.runScene("loadLotteryWithAssetbundle");
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new LotteryRequest();
    }
}
