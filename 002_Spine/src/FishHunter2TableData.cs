/*
 * Second fish-hunter lobby table with Id 120001, matching GameIdToId(23). Entering requires enough
 * money; it then asks the server for lobby settings and switches the lobby page. It downloads an
 * extra background bundle, so DownloadGame splits its progress range in half.
 */
using System.Collections;

public class FishHunter2TableData : GameTableData
{
    public FishHunter2TableData() : base("fishhunter2", 120001)
    {
    }

    public override int GetPlayerLogId()
    {
        // Gives 23 * 1000 + 1 = 23001.
        return GameIdToPlayerLogId(23);
    }

    public override void GotoTable()
    {
        if (GMethod.checkMoneyEnoughJoinGame())
        {
            // The settings request is sent before the page notice.
            cs_net_sender.getInstance.SendFH2GetLobbySetting();
            ((Subject)LobbyTableSubject.Instance).SubjectNotify((int)LobbyTableScript.PageNoticeCode.MainMenu_EnterFH2, (ArrayList)null);
        }
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new Fishhunter2Request();
    }

    public override GameExBundleRequest GetExBundleRequest()
    {
        return new Fishhunter2ExBackgroundRequest();
    }
}
