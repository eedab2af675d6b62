/// <summary>
/// Five-card poker lobby table with Id 30000. After the money check passes, entering joins game
/// area 9 with the same arguments the fish-hunter table uses, and its log id is 9 * 1000 + 1 =
/// 9001.
/// </summary>
public class FivePokerTableData : GameTableData
{
    public FivePokerTableData() : base("fivepoker", 30000)
    {
    }

    public override int GetPlayerLogId()
    {
        return GameIdToPlayerLogId(9);
    }

    public override void GotoTable()
    {
        if (GMethod.checkMoneyEnoughJoinGame())
        {
            cs_main.getInstance.tryJoinGameArea(9, 1, 0);
        }
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new FivePokerRequest();
    }
}
