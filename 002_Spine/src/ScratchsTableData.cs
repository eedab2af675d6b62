/// <summary>
/// Umbrella scratch-card lobby table with Id 70000. It has no bundle of its own, and it opens the
/// scratch scene when entered.
/// </summary>
public class ScratchsTableData : GameTableData
{
    public ScratchsTableData() : base("scratch", 70000)
    {
        // Starts as already downloaded, since there is no bundle to fetch.
        State = TableState.DownloadComplete;

        // Stays closed unless the XML lists at least one open scratch card.
        if (cs_xml_data.getInstance.scratchOpenCount() > 0)
        {
            IsClose = false;
        }
    }

    public string LastTime { get; set; }

    public override void GotoTable()
    {
        // Requests all scratch info before switching scene, without a money check.
        cs_net_sender.getInstance.sendAskGetScratchAllInfo();
        cs_player_self_data.getInstance.table_Info.game_id = 15;
        cs_main.getInstance.getPM.next_scene = "_InGameScratch";
        cs_main.getInstance.getPM.runScene("loadScene");
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return null;
    }
}
