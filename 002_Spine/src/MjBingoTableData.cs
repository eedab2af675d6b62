/// <summary>
/// Mahjong-bingo lobby table with Id 90001, matching GameIdToId(20). Entering requires enough
/// money, records game id 20, and loads the game scene through its bundle loader scene; its log id
/// is 20001.
/// </summary>
public class MjBingoTableData : GameTableData
{
    public MjBingoTableData() : base("mjbingo", 90001)
    {
    }

    public override int GetPlayerLogId()
    {
        return GameIdToPlayerLogId(20);
    }

    public override void GotoTable()
    {
        if (GMethod.checkMoneyEnoughJoinGame())
        {
            cs_player_self_data.getInstance.table_Info.game_id = 20;
            cs_main.getInstance.getPM.next_scene = "_InGameMJBingo";
            cs_main.getInstance.getPM.runScene("loadMJBingoWithAssetbundle");
        }
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new MJBingoRequest();
    }
}
