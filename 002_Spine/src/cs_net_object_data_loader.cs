/*
 * Parses player records and object update records from a FlashResponseBase stream and writes them
 * into player data objects. Every reader takes fields in a fixed order, so each one must match the
 * packet layout exactly or all later reads shift. The player loads read a fixed block, skip the
 * doll block, and then read the login UID and nickname using lengths taken from the fixed block.
 * UpdateDataToObj reads one update record, finds the affected player, and applies the update
 * through a type-keyed handler table built in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TcpNet;

public class cs_net_object_data_loader
{
    #region 會員數值變動處理	0~99

    /// <summary>
    /// Shared handler signature. Every handler receives all the values but uses only what its type
    /// carries, either nValue or dfValue3; none of them reads nValue2.
    /// </summary>
    private delegate void UpdateFun(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3);

    private Dictionary<uint, UpdateFun> _update_data_func;

    public cs_net_object_data_loader()
    {
        initUpdateDataFunction();
    }

    /// <summary>
    /// Short layout used for other players. points and points_bonus are not in this packet and are
    /// set to 0. main_exp follows ach_points here but comes before main_level in
    /// readPlayerFullShowInfo, so the two readers are not interchangeable.
    /// </summary>
    protected void readPlayerShowInfo(cs_player_full_show_info info_show, FlashResponseBase prt)
    {
        info_show.state = prt.readUnsignedByte();
        info_show.accID = prt.readUint();
        info_show.login_web_type = prt.readUnsignedShort();
        info_show.len_login_web_UID = prt.readUnsignedShort();
        info_show.len_nickname = prt.readUnsignedShort();
        info_show.points = 0;
        info_show.points_bonus = 0;
        info_show.main_level = prt.readUnsignedShort();
        info_show.main_title = prt.readUnsignedShort();
        info_show.flag = prt.readUint();
        info_show.ach_points = prt.readUint();
        info_show.main_exp = prt.readDouble();
        info_show.money = prt.readDouble();
        info_show.chips = prt.readDouble();
        info_show.profileImage = prt.readUnsignedByte();
        info_show.AvaterFrameId = prt._TestReadAvaterID();
        // Empties LogDatas so that an info object reused for another player does not keep the
        // previous player's history entries.
        info_show.ClearLogData();
    }

    /// <summary>
    /// Full profile layout. After the scalar fields it reads as many values as the target arrays
    /// hold: 2 + 5 + 3 unsigned shorts for achievements and 14 doubles for week_win_game. Resizing
    /// those arrays in cs_player_full_show_info therefore changes how much of the packet is
    /// consumed.
    /// </summary>
    protected void readPlayerFullShowInfo(cs_player_full_show_info info_show, FlashResponseBase prt)
    {
        info_show.state = prt.readUnsignedByte();
        info_show.accID = prt.readUint();
        info_show.login_web_type = prt.readUnsignedShort();
        info_show.len_login_web_UID = prt.readUnsignedShort();
        info_show.len_nickname = prt.readUnsignedShort();
        info_show.points = prt.readInt();
        info_show.points_bonus = prt.readInt();
        info_show.main_exp = prt.readDouble();
        info_show.main_level = prt.readUnsignedShort();
        info_show.main_title = prt.readUnsignedShort();
        info_show.flag = prt.readUint();
        info_show.money = prt.readDouble();
        info_show.chips = prt.readDouble();
        info_show.ach_points = prt.readUint();
        info_show.max_have_money = prt.readDouble();
        info_show.once_win_money = prt.readDouble();
        info_show.ClearLogData();
        for (int i = 0; i < info_show.ach_tournament_best.Length; i++)
            info_show.ach_tournament_best[i] = prt.readUnsignedShort();
        for (int i = 0; i < info_show.ach_special.Length; i++)
            info_show.ach_special[i] = prt.readUnsignedShort();
        for (int i = 0; i < info_show.ach_recent.Length; i++)
            info_show.ach_recent[i] = prt.readUnsignedShort();

        for (int i = 0; i < info_show.week_win_game.Length; i++)
        {
            info_show.week_win_game[i] = prt.readDouble();
        }

        info_show.fan_page_fans = Convert.ToBoolean(prt.readByte());
        info_show.profileImage = prt.readUnsignedByte();
        info_show.AvaterFrameId = prt._TestReadAvaterID();
    }

    /// <summary>
    /// Reads 20 unsigned shorts and discards them. Callers still invoke it so the stream position
    /// lands on the fields that follow.
    /// </summary>
    public void readPlayerDollData(FlashResponseBase prt)
    {
        for (int i = 0; i < 20; i++)
            prt.readUnsignedShort();
    }

    /// <summary>
    /// Other-player load: the short show info, then the skipped doll block, then the login UID and
    /// nickname, whose byte counts were read in the first step.
    /// </summary>
    public void loadPlayerData(cs_player_data player_data, FlashResponseBase prt)
    {
        readPlayerShowInfo(player_data.full_show_info, prt);
        readPlayerDollData(prt);
        player_data.full_show_info.login_web_UID = prt.readUTFBytes((int)player_data.full_show_info.len_login_web_UID);
        player_data.full_show_info.nickname = prt.readUTFBytes((int)player_data.full_show_info.len_nickname);
    }

    /// <summary>
    /// Local-player load: full show info and the doll block, then game, area, total money, VIP
    /// level, total pay and item card id, with the two strings last.
    /// </summary>
    public void loadPlayerSelfData(cs_player_self_data player_data, FlashResponseBase prt)
    {
        readPlayerFullShowInfo(player_data.full_show_info, prt);
        readPlayerDollData(prt);
        player_data.game_id = prt.readUnsignedByte();
        player_data.play_area_id = prt.readUnsignedShort();
        player_data.total_got_money = prt.readDouble();
        int vip_level = prt.readByte();


        double total_pay = prt.readDouble();

        // A VIP level of 0 or below is logged and treated as 1, so vip_level is never below 1
        // after this load.
        if (vip_level <= 0)
        {
            Debug.LogError("收到的vip <= 0");
            vip_level = 1;
        }

        // 等級異動，通知同步會員資訊
        if (total_pay != player_data.total_pay || vip_level != player_data.vip_level)
        {
            // The previous level is saved before it is overwritten so PLAYER_VIP listeners can
            // compare old and new. A change in either value notifies; for example, the same level
            // 3 with total pay going from 100 to 150 still sends PLAYER_VIP.
            player_data.vip_level_old = player_data.vip_level;
            player_data.vip_level = vip_level;
            player_data.total_pay = total_pay;

            CommonSubject.Instance.SubjectNotify((int)SUBJECT_KIND.PLAYER_VIP, (ArrayList)null);
        }
        player_data.itemCardID = (int)prt.readC_DWORD();
        player_data.full_show_info.login_web_UID = prt.readUTFBytes((int)player_data.full_show_info.len_login_web_UID);
        player_data.full_show_info.nickname = prt.readUTFBytes((int)player_data.full_show_info.len_nickname);
    }

    /// <summary>
    /// Always reads the full six-field record first, so the stream is consumed even when the method
    /// returns null.
    /// </summary>
    public cs_update_object_data UpdateDataToObj(FlashResponseBase prt)
    {
        cs_update_object_data updata_data = new cs_update_object_data();

        updata_data.net_obj_id = prt.readUint();
        updata_data.acc_id = prt.readUint();
        updata_data.type = prt.readUnsignedShort();
        updata_data.value1 = prt.readInt();
        updata_data.value2 = prt.readInt();
        updata_data.value3 = prt.readDouble();

        cs_player_self_data player_self = cs_player_self_data.getInstance;
        if (player_self == null)
            return null;

        if (updata_data.type < 13)
        {
            cs_player_data player = null;
            // An update for the local player's net id goes to the self data. Any other id is
            // looked up in the controller for the game that the local player's table runs.
            if (updata_data.net_obj_id == player_self.net_id)
                player = player_self;
            else
            {
                // Game ids not listed here leave player null, so the update is dropped and null is
                // returned.
                switch (player_self.table_Info.game_id)
                {
                    case 3:
                    case 10:
                    case 13:
                    case 17:
                    case 25:
                        player = cs_main.getInstance.getCsGc.getSlotsPlayerData(updata_data.net_obj_id);
                        break;
                    case 7: //mario
                        player = cs_main.getInstance.getCsMc.getMarioPlayerData(updata_data.net_obj_id);
                        break;
                    case 8:
                    case 19:
                        player = cs_main.getInstance.getCsNSc.getSlotsPlayerData(updata_data.net_obj_id);
                        break;
                    case 5: //round
                        player = cs_main.getInstance.getCsRc.getRoulettePlayerData(updata_data.net_obj_id);
                        break;
                    case 4: //21
                        player = cs_main.getInstance.getCsBjc.getPlayerData(updata_data.net_obj_id);
                        break;
                    case 9: //5
                        player = cs_main.getInstance.getCs5Poker.getPlayerData(updata_data.net_obj_id);
                        break;
                    case 12: //Pachi
                        player = cs_main.getInstance.getCsPachiSlot.getPlayerData(updata_data.net_obj_id);
                        break;
                    case 14: //WheelBonus
                        player = cs_main.getInstance.getCsClassic.getSlotsPlayerData(updata_data.net_obj_id);
                        break;
                    case 21: //Fish
                        player = cs_main.getInstance.getCsFishHunter.getPlayerData(updata_data.net_obj_id);
                        break;
                    case 23: //Fish2
                        player = cs_main.getInstance.getFH2Services.GetPlayDataFromNetID(updata_data.net_obj_id);
                        break;
                    case 24: //Candyplanet
                        player = cs_main.getInstance.getCsCandyplanet.getSlotsPlayerData(updata_data.net_obj_id);
                        break;
                }
            }
            if (player != null)
            {
                // The handler runs before the record is returned, so callers see the player
                // already updated. A non-null result means a player was found.
                if (_update_data_func != null)
                    _update_data_func[updata_data.type](player, updata_data.acc_id, updata_data.value1, updata_data.value2, updata_data.value3);

                return updata_data;
            }
        }
        return null;
    }

    #region private method

    /// <summary>
    /// Registers one handler per type; types 5 and 9 share onUpdateFinishAchievement.
    /// Dictionary.Add throws on a repeated key, so each type may appear only once.
    /// </summary>
    private void initUpdateDataFunction()
    {
        _update_data_func = new Dictionary<uint, UpdateFun>();
        _update_data_func.Add(1, new UpdateFun(onUpdateMoney));
        _update_data_func.Add(2, new UpdateFun(onUpdatePoints));
        _update_data_func.Add(3, new UpdateFun(onUpdatePointsBonus));
        _update_data_func.Add(4, new UpdateFun(onUpdateChips));
        _update_data_func.Add(5, new UpdateFun(onUpdateFinishAchievement));
        _update_data_func.Add(6, new UpdateFun(onUpdateMainExp));
        _update_data_func.Add(7, new UpdateFun(onUpdateCrown));
        _update_data_func.Add(8, new UpdateFun(onUpdateAchievementPoint));
        _update_data_func.Add(9, new UpdateFun(onUpdateFinishAchievement));
        _update_data_func.Add(10, new UpdateFun(onUpdateGameTableID));
        _update_data_func.Add(11, new UpdateFun(onUpdateItemCardID));
        _update_data_func.Add(12, new UpdateFun(onUpdateAvaterFrame));
    }

    private void onUpdateMoney(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        player.full_show_info.money = dfValue3;
    }

    private void onUpdatePoints(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        player.full_show_info.points = nValue;
    }

    private void onUpdatePointsBonus(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        player.full_show_info.points_bonus = nValue;
    }

    private void onUpdateChips(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        player.full_show_info.chips = dfValue3;
    }

    /// <summary>
    /// Does nothing when the player has no achievement info loaded; the achievement id arrives in
    /// nValue.
    /// </summary>
    private void onUpdateFinishAchievement(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        if (player.achievement_info != null)
            player.achievement_info.onFinishAchievement((uint)nValue);
    }

    private void onUpdateGameTableID(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        if (cs_main.getInstance.getReConnectData != null)
        {
            cs_main.getInstance.getReConnectData.lastGameTableID = nValue;
        }
    }

    private void onUpdateItemCardID(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        if (cs_main.getInstance.getReConnectData != null)
        {
            player.itemCardID = nValue;
        }
    }

    private void onUpdateAvaterFrame(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        // Also raises UpdateAvaterFrame_Event with the account id and the new frame id, so
        // listeners outside this object can refresh.
        player.full_show_info.AvaterFrameId = nValue;
        PlayerDataRegister.Instance.Invoke(PlayerDataEvent.UpdateAvaterFrame_Event, new object[] { dwAccID, nValue });
    }

    private void onUpdateMainExp(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        // The level is recomputed from the new experience through the XML level table, so
        // main_level follows main_exp.
        player.full_show_info.main_exp = (double)dfValue3;
        uint em_level = (uint)cs_xml_data.getInstance.getLevelByExp((double)dfValue3);
        player.full_show_info.main_level = (uint)em_level;
    }

    private void onUpdateCrown(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        player.full_show_info.main_title = (uint)nValue;
    }

    private void onUpdateAchievementPoint(cs_player_data player, uint dwAccID, int nValue, int nValue2, double dfValue3)
    {
        player.full_show_info.ach_points = (uint)nValue;
    }

    #endregion

    #endregion

    #region 成就數值	100~199

    /// <summary>
    /// Returns a new info object filled from the full layout and the two strings. Unlike
    /// loadPlayerSelfData it reads no doll block, so it fits only packets that have none.
    /// </summary>
    public cs_player_full_show_info loadFullPlayerInfo(FlashResponseBase prt)
    {
        cs_player_full_show_info player_info = new cs_player_full_show_info();

        readPlayerFullShowInfo(player_info, prt);
        player_info.login_web_UID = prt.readUTFBytes((int)player_info.len_login_web_UID);
        player_info.nickname = prt.readUTFBytes((int)player_info.len_nickname);
        return player_info;
    }

    public cs_loader_result_achievement loadAchievementInfo(cs_player_self_data self_player, FlashResponseBase prt)
    {
        // The first uint is read only to advance the stream; its value is not used.
        uint temp = prt.readUint();
        uint dwAccID = prt.readUint();

        cs_loader_result_achievement results = new cs_loader_result_achievement();

        results.achievement_info = new cs_achievement_info();
        // Achievement data is parsed before the account check, so the stream is consumed whether
        // or not the data belongs to the local player.
        results.achievement_info.loadAchievement(prt);

        // Only when the account id matches the local player is the parsed info also stored on
        // self_player, replacing any earlier one. is_self_achievement tells the caller which case
        // applied.
        if (self_player.full_show_info.accID == dwAccID)
        {
            results.is_self_achievement = true;
            self_player.achievement_info = results.achievement_info;
        }
        else
        {
            results.is_self_achievement = false;
        }
        return results;
    }
    #endregion
}
