/*
 * Seat-title menu for this slot game that loads its own prefab without pixel-perfect scaling and
 * passes seat and player lookups by network id to the game's control object.
 */
using UnityEngine;

// 座位標題相關(NGUI)
public class cs_ngui_candyplanet_other_menu : cs_ngui_slot_other_menu
{
    protected cs_game_control _game_control;


    public cs_ngui_candyplanet_other_menu()
    {
        _prefabName = "inGame/panel_candyplanet_other_menu";
        _pixelPerfect = false;
    }

    protected override int getSeatIdFromNetId(uint net_id)
    {
        return cs_main.getInstance.getCsCandyplanet.getSeatIdFromNetId(net_id);
    }

    protected override cs_player_data getSlotsPlayerData(uint net_id)
    {
        return cs_main.getInstance.getCsCandyplanet.getSlotsPlayerData(net_id);
    }

}
