/*
 * Describes the bingo lobby table and what the lobby does with it. Its Id and sort order are
 * 60000, the same value GameIdToId returns for game 11. Entering it raises a lobby page notice
 * rather than checking money or loading a scene.
 */
using System.Collections;

public class BingoTableData : GameTableData
{
    public BingoTableData() : base("bingo", 60000)
    {
    }

    public override int GetPlayerLogId()
    {
        // Falls to the default branch of GameIdToPlayerLogId, giving 11 * 1000 + 1 = 11001.
        return GameIdToPlayerLogId(11);
    }

    public override void GotoTable()
    {
        ((Subject)LobbyTableSubject.Instance).SubjectNotify((int)LobbyTableScript.PageNoticeCode.MainMenu_EnterBingo, (ArrayList)null);
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new BingoRequest();
    }
}
