/*
 * Describes the bundles for slot machines. A slot's bundle is named "plate" plus its id and loads
 * one object for each name in Key. Specific slots merge their own ExKey names with the shared
 * keys. A separate bonus-game bundle in the player's language can replace the bonusGame object
 * through InsertExBundle.
 */
using System;
public class SlotRequest : GameBundleRequest
{
    public enum Key
    {
        background,
        bonusGame,
        panel_kind,
        fever,
        freeSpinGame,
        panel_paytable,
        panelFreeSpinEnd,
        panelMessageFeverEnd,
        panelMessageNSFeverEnd,
        panelMessageBigWin,
        panelMessageGrandWin,
        panelMessageJackPot,
        panelMessageMajorWin,
        panelMessageMegaWin,
        panelMessageMiniWin,
        panelMessageMinorWin,
        panelMessageMJP5Win,
        particleCoin,
        particleOtherCoin,
        patch_music,
        plate,
        prize,
        prize_other_effect,
        ui,
        othermask,
        vipAnim,
        slotAnim,
        panelslotsidebar,
        paytable,
        slot,
    }

    public SlotRequest(int slotId) : base("plate" + slotId, Enum.GetNames(typeof(SlotRequest.Key)), string.Empty)
    {
    }

    /// <summary>
    /// The extra names are merged with every Key name through ExAddRange, so Slot86Request, for
    /// example, also asks for its three wager objects.
    /// </summary>
    public SlotRequest(int slotId, string[] exKeys) : base("plate" + slotId, exKeys.ExAddRange(Enum.GetNames(typeof(SlotRequest.Key))), string.Empty)
    {
    }


    /// <summary>
    /// Swaps in the extra bundle's main object only when a bonusGame entry already exists;
    /// otherwise the extra bundle is ignored.
    /// </summary>
    public override void InsertExBundle(GameExBundleRequest req)
    {
        var key = Key.bonusGame.ToString();
        if (Objects.ContainsKey(key))
        { Objects[key] = req.GetMainObject(); }
    }
}

public class SlotExBonusGameRequest : GameExBundleRequest
{
    /// <summary>
    /// For slot 7 this asks for bundle "_plate7" with the single object "bonusgame_" plus the
    /// language file name.
    /// </summary>
    public SlotExBonusGameRequest(int slotId) : base("_plate" + slotId, new string[1] { "bonusgame_" + DefMultiLang.GetFileName() }, DefMultiLang.GetFileName())
    {
    }
}

public class Slot86Request : SlotRequest
{
    public enum ExKey
    {
        panel_kind_wager,
        wager_bg,
        wager_ui,
    }

    public Slot86Request() : base(86, Enum.GetNames(typeof(Slot86Request.ExKey)))
    { }
}


public class Slot107Request : SlotRequest
{
    public enum ExKey
    {
        lineLayer,
        collectEmitter,
        collectFlyIcon,
        freeSpinEffect,
        BonusMaterialList
    }


    /// <summary>
    /// Slot 107 loads the shared keys plus its line layer, collect effects, free-spin effect and
    /// bonus material list.
    /// </summary>
    public Slot107Request() : base(107, Enum.GetNames(typeof(Slot107Request.ExKey)))
    { }

}


public class Slot119Request : SlotRequest
{
    public class Game
    {
        public class Action
        {
            // Slot action telling the server to go on to the multiplier stage.
            public const int PROCEED_TO_MULTIPLY = DefSlot.SLOTS_ACT_TYPE_REQUEST_NEXT_STATE;
        }
    }

    public enum ExKey
    {
        lineLayer,
        freeSpinEffect,
        BonusMaterialList,
        plateBig
    }


    public Slot119Request() : base(119, Enum.GetNames(typeof(Slot119Request.ExKey)))
    { }

}
