/// <summary>
/// Fish-hunter lobby table with Id 100001, matching GameIdToId(21). Its unlock level comes from the
/// XML fish-hunter entry 1 rather than the default of 1. Entering asks the main object to join game
/// area 21 once the money check passes.
/// </summary>
public class FishHunterTableData : GameTableData
{
    public FishHunterTableData() : base("fishhunter", 100001, cs_xml_data.getInstance.getFishHunterData(1).getLevel)
    {
        Jackpot = 0d;
    }

    public override int GetPlayerLogId()
    {
        return GameIdToPlayerLogId(21);
    }

    /// <summary>
    /// Starts at 0; it is only set from outside this class.
    /// </summary>
    public double Jackpot { get; set; }

    public override void GotoTable()
    {
        if (GMethod.checkMoneyEnoughJoinGame())
        {
            cs_main.getInstance.tryJoinGameArea(21, 1, 0);
        }
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new FishhunterRequest();
    }
}
