/*
 * Lobby table for one scratch-card theme built from its XML entry. It stores the shop info: owned
 * count, price and top prize, with a price of -1 meaning multi-bet. Entering from the lobby loads
 * the scratch scene; inside the scratch scene it joins this card and loads its bundle.
 */
using UnityEngine;

public class ScratchTableData : GameTableData
{
    /// <summary>
    /// Id is the scratch id plus 70000, which is what GameIdToId(15, id) gives. Scratch id 3
    /// becomes 70003.
    /// </summary>
    public ScratchTableData(cs_scratch_data_xml scratchData) : base(scratchData.getThemeName, scratchData.getId + 70000, scratchData.getLevel, scratchData.getVipLevel)
    {
        ScratchId = scratchData.getId;
        // Overrides the base default, so scratch tables start open.
        IsClose = false;
        // The -1 price starts the table in multi-bet mode until real info arrives.
        SetScratchInfo(0, -1d, 0d);
        IsNewScratch = (scratchData.getSpState == 1);
    }

    protected override string GetCacheSubKey()
    {
        // Scratch id 3 caches under "platescratch3.asset", keeping themes apart.
        return "scratch" + ScratchId;
    }

    public override int GetPlayerLogId()
    {
        // Scratch id 3 gives 15 * 1000 + 3 = 15003.
        return GameIdToPlayerLogId(15, ScratchId);
    }

    public int ScratchId { get; private set; }

    public bool MultiBet { get; private set; }

    public int Own { get; private set; }

    public double MaxPrize { get; private set; }

    public double Price { get; private set; }
    public bool IsNewScratch {
        get;
        private set;
    }
    public void SetScratchInfo(int own, double price, double maxPrize)
    {
        Own = own;
        MaxPrize = maxPrize;
        Price = price;
        // Only an exact price of -1 sets multi-bet.
        MultiBet = Price == -1d;
    }

    public override void GotoTable()
    {
        // Only the lobby and the scratch scene react; in any other scene entering does nothing.
        if (cs_main.getInstance.getPM.scene_name == "_Lobby")
        {
            cs_net_sender.getInstance.sendAskGetScratchAllInfo();
            // Hands this card's id to the scratch scene to open directly.
            cs_main.getInstance.getCsScratch.QuickPlayID = ScratchId;
            cs_player_self_data.getInstance.table_Info.game_id = 15;
            cs_main.getInstance.getPM.next_scene = "_InGameScratch";
            cs_main.getInstance.getPM.runScene("loadScene");
        }
        else if (cs_main.getInstance.getPM.scene_name == "_InGameScratch")
        {
            // The join request carries the player's locale tempo value.
            int tempo = cs_player_self_data.getInstance.GetLocaleTempo();
            cs_net_sender.getInstance.sendJoinScratch(ScratchId, tempo);

            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("load & 進入卡片");
            }
            cs_scratch_main.getInstance.loadBundle(ScratchId);
        }
    }

    public override GameBundleRequest GetBundleRequest()
    {
        return new ScratchRequest(ScratchId);
    }
}
