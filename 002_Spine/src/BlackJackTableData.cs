/// <summary>
/// Blackjack lobby table with Id 20000, the value GameIdToId returns for game 4. Entering sends the
/// MainMenu_EnterTable notice with this table's Id as payload, and no money check is made first.
/// </summary>
public class BlackJackTableData : GameTableData
{
    public BlackJackTableData() : base("blackjack", 20000)
    {
    }

    public override int GetPlayerLogId()
    {
        // Gives 4 * 1000 + 1 = 4001.
        return GameIdToPlayerLogId(4);
    }

    public override void GotoTable()
    {
        LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableScript.PageNoticeCode.MainMenu_EnterTable, Id);
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new BlackJackRequest();
    }
}
