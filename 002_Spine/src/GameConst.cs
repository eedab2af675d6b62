/// <summary>
/// Fixed ids of the game.
/// </summary>
public static class GameConst
{
    /// <summary>
    /// Bet ids of the lobby tiles of the non-slot games.
    /// </summary>
    public const int BINGO_LOBBY_ID = 60000;
    public const int HORSERACING_LOBBY_ID = 80000;
    public const int MJ_BINGO_LOBBY_ID = 90001;

    public enum unity_layer
    {
        UI3D = DefUnityLayer.UILayerUnder3D,
        UI = DefUnityLayer.UILayer,
    }
}

/// <summary>
/// Fixed ids of the app.
/// </summary>
public static class AppConst
{
    /// <summary>
    /// Bet id every scratch card maps to (cards are 70000 + card number).
    /// </summary>
    public const int SCRATCH_START_ID = 70000;
}

/// <summary>
/// Machines whose slot main prefab has its own free-spin-end layout.
/// </summary>
public static class FactoryConfig
{
    public const int SlotMainPrefabMachine85 = DefNineSquareSlotID.NS_SHERLOCK;
    public const int SlotMainPrefabMachine87 = DefNineSquareSlotID.NS_PANDA;
}

/// <summary>
/// Chat values.
/// </summary>
public static class ChatUtlity
{
    /// <summary>
    /// Chat rooms: the lobby room is 0, slot rooms start at Slot.
    /// </summary>
    public enum RoomID
    {
        Lobby = 0,
        Slot = 1,
    }
}

/// <summary>
/// Game-control values of the xiangqi mahjong game.
/// </summary>
public static class cs_gc
{
    /// <summary>
    /// Numbers of the "slot_anim_N" effects.
    /// </summary>
    public enum audioName
    {
        effect_spin = 2,
        effect_ting = 4,
    }
}

/// <summary>
/// Music numbers of Candy Planet.
/// </summary>
public enum AudioInfos
{
    BGFREESPIN = cs_audio_manager.BackgroundMusic_FEATURE,
}
