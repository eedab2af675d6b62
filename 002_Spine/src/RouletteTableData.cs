/// <summary>
/// Roulette lobby table with Id 10000, matching GameIdToId(5). Entering sends MainMenu_EnterTable
/// with the table Id, as blackjack does; its log id is 5001.
/// </summary>
public class RouletteTableData : GameTableData
{
    public RouletteTableData() : base("roulette", 10000)
    {
    }

    public override int GetPlayerLogId()
    {
        return GameIdToPlayerLogId(5);
    }

    public override void GotoTable()
    {
        LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableScript.PageNoticeCode.MainMenu_EnterTable, Id);
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new RouletteRequest();
    }
}
