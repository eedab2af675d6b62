/// <summary>
/// Horse-racing lobby table with Id 80000. Entering requires enough money, records game id 16, and
/// switches scenes through a loader scene that is told its next scene.
/// </summary>
public class HorseRacingTableData : GameTableData
{
    public HorseRacingTableData() : base("realhorseracing", 80000)
    {
    }

    public override int GetPlayerLogId()
    {
        return GameIdToPlayerLogId(16);
    }

    public override void GotoTable()
    {
        if (GMethod.checkMoneyEnoughJoinGame())
        {
            // The game id and next scene are set before runScene, which starts the loader scene.
            cs_player_self_data.getInstance.table_Info.game_id = 16;
            cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
            cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
        }
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new RealHorseRacingRequest();
    }
}
