/// <summary>
/// Lobby table for one slot machine built from its XML entry. Its Id and default sort order come
/// from the entry's bet value, while downloads, the cache key and the log id use SlotId. Entering
/// needs enough money, and the route differs between the lobby and a running game. The bundle,
/// extra bundle and load page depend on the slot id and the language.
/// </summary>
public class SlotTableData : GameTableData
{
    /// <summary>
    /// Id and SortId take getBet, so slots sort by that value, and getIsVip picks VIP or
    /// player-level locking.
    /// </summary>
    public SlotTableData(cs_slots_data_xml slotData) : base(slotData.getThemeName, slotData.getBet, slotData.getLevel, slotData.getVipLevel, slotData.getIsVip)
    {
        SlotId = slotData.getID;
        MachineType = slotData.getMachineType;
        Jackpot = 0d;
        IsNewSlot = (slotData.getSpState == 1);
    }

    protected override string GetCacheSubKey()
    {
        // Slot 86 caches under "plate86.asset".
        return SlotId.ToString();
    }

    public override int GetDownloadId()
    {
        return SlotId;
    }

    public override int GetPlayerLogId()
    {
        // The log id uses the slot's mapped game id and SlotId. For example, a mapped game 3 with
        // SlotId 86 gives 3086.
        return GameIdToPlayerLogId(cs_xml_data.getInstance.GetSlotGameId(SlotId), SlotId);
    }
    public int SlotId { get; protected set; }

    public int MachineType { get; protected set; }

    public double Jackpot { get; set; }
    public bool IsNewSlot
    {
        get;
        private set;
    }
    public override void GotoTable()
    {
        if (GMethod.checkMoneyEnoughJoinGame())
        {
            // From the lobby it joins by Id; from any other scene it switches game directly.
            if (cs_main.getInstance.getPM.scene_name == "_Lobby")
            {
                GMethod.tryJoinGameArea(Id);
            }
            else
            {
                cs_main.getInstance.GameToSlotGame(Id);
            }
        }
    }

    public override GameBundleRequest GetBundleRequest()
    {
        // Slots 86, 107 and 119 use dedicated request types; all others use the generic request.
        switch (SlotId)
        {
            case 86:
                return new Slot86Request();

            case 107:
                return new Slot107Request();

            case 119:
                return new Slot119Request();

            default:
                return new SlotRequest(SlotId);
        }
    }

    public override GameExBundleRequest GetExBundleRequest()
    {
        // An extra bonus-game bundle is requested only when the flag is on, the language is not
        // one of the four listed, and the slot is in MULTI_LANG_BONUSGAME.
        if (GameConfig.MULTI_LANG_LOAD_BONUSGAME && Localization.language != "Chinese" && Localization.language != "English" && Localization.language != "Thailand" && Localization.language != "Vietnam")
        {
            if (DefSlotID.MULTI_LANG_BONUSGAME.Contains(SlotId))
            {
                return new SlotExBonusGameRequest(SlotId);
            }
        }

        return null;
    }

    public override GameLoadPageBundleRequest GetLoadPageRequest()
    {
        // Only slots 117, 118 and 119 have a separate loading-page bundle for Preload.
        switch (SlotId)
        {
            case 117:
            case 118:
            case 119:
                return new GameLoadPageBundleRequest(SlotId);

            default:
                return null;
        }
    }
}
