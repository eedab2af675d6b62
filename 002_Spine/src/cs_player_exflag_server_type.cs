/// <summary>
/// Indexes of the player's extra flags in the flag list the server sends (0 transfers, 1 gift,
/// 2 purchase, 3 chat, then the auto-spin skip options). Setting a flag sends its index with the
/// set-flag client action.
/// </summary>
public enum cs_player_exflag_server_type
{
    _PLAYER_EXFLAG_STOP_CHAT = 3,
    _PLAYER_EXFLAG_AUTOSPIN_RESTART = 4,
    _PLAYER_EXFLAG_AUTOSPIN_EXTRA_WHEEL = 5,
    _PLAYER_EXFLAG_AUTOSPIN_EXTRA_SLOTS = 6,
    _PLAYER_EXFLAG_AUTOSPIN_NEW_SLOT = 7,
    _PLAYER_EXFLAG_AUTOSPIN_PLAYGO_SUPERACE = 8,
    _PLAYER_EXFLAG_AUTOSPIN_SUPERACE = 9,
    _PLAYER_EXFLAG_POINT_WAGER_AUTO_COUNT = 10,
    _PLAYER_EXFLAG_AUTOSPIN_SUPER_EIGHT = 11,
    _PLAYER_EXFLAG_AUTOSPIN_SUPER_TEN = 12,
    _PLAYER_EXFLAG_AUTOSPIN_VOLCANO_TSUNAMI = 13,
    _PLAYER_EXFLAG_AUTOSPIN_UNCHARTED_SEAS = 14,
}
