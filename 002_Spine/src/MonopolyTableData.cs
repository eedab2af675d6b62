/// <summary>
/// Monopoly lobby table with Id 80001 and two jackpot values that start at 0. It downloads an extra
/// bundle, so the download progress is split in half.
/// </summary>
public class MonopolyTableData : GameTableData
{
    public MonopolyTableData() : base("monopoly", 80001)
    {
        JackpotC = 0d;
        JackpotD = 0d;
    }

    public override int GetPlayerLogId()
    {
        return GameIdToPlayerLogId(18);
    }

    public double JackpotC { get; set; }

    public double JackpotD { get; set; }

    public override void GotoTable()
    {
        // Entering only shows the load page and asks the server for settings; nothing here changes
        // scene or hides the page.
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
        cs_net_sender.getInstance.SendMonopolySettings();
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new MonopolyRequest();
    }

    public override GameExBundleRequest GetExBundleRequest()
    {
        return new MonopolyExDesignRequest();
    }
}
