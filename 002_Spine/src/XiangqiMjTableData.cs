/// <summary>
/// Xiangqi-mahjong lobby table with Id 110001, matching GameIdToId(22). After the money check,
/// entering records game id 22 and loads the game through its loader scene; its log id is 22001.
/// </summary>
public class XiangqiMjTableData : GameTableData
{
    public XiangqiMjTableData() : base("xiangqimj", 110001)
    {
    }

    public override int GetPlayerLogId()
    {
        return GameIdToPlayerLogId(22);
    }

    public override void GotoTable()
    {
        if (GMethod.checkMoneyEnoughJoinGame())
        {
            cs_player_self_data.getInstance.table_Info.game_id = 22;
            cs_main.getInstance.getPM.next_scene = "_InGameXiangqiMJ";
            cs_main.getInstance.getPM.runScene("loadXiangqiMJWithAssetbundle");
        }
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new XiangqimjRequest();
    }
}
