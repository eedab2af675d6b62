/*
 * Stores one row of game-entry settings as plain integers. They are fixed at construction and
 * exposed only through get-only properties, so no field can change afterwards, and none is checked
 * or converted.
 */
using UnityEngine;

public class cs_mjbingo_data_xml {
    private int _id;            //ID
    private int _name_id;       //顯示
    private int _order;         //排序
    private int _level;         //解鎖關卡
    private int _vipLevel;     //vip等級
    private int _bigWinCopper;  // 大赢銅牌倍數
    private int _bigWinSilver;  // 大赢银牌倍數
    /// <summary>
    /// Kept as an int rather than a bool, so callers compare it against a value themselves.
    /// </summary>
    private int _is_tournament;             //是否有比賽
    private int _tournament_type;           //比賽類型 1：金幣, 2：vip點數, 3：鑽石
    /// <summary>
    /// Arguments are taken positionally. copper and silver fill the two big-win multipliers, and
    /// every value is copied as given, including zero or negative ones.
    /// </summary>
    public cs_mjbingo_data_xml(
        int id, int name_id,
        int order, int level, int vip_level, int copper, int silver,
        int is_tournament, int tournament_type
        ) {
        this._id = id;
        this._name_id = name_id;
        this._order = order;
        this._level = level;
        this._vipLevel = vip_level;
        this._bigWinCopper = copper;
        this._bigWinSilver = silver;
        this._is_tournament = is_tournament;
        this._tournament_type = tournament_type;
    }

    public int getId { get { return _id; } }
    public int getNameId { get { return _name_id; } }
    public int getOrder { get { return _order; } }
    public int getLevel { get { return _level; } }
    public int getVipLevel { get { return this._vipLevel; } }
    public int getBigWinCopper { get { return this._bigWinCopper; } }
    public int getBigWinSilver { get { return this._bigWinSilver; } }
    public int getIsTournament { get { return this._is_tournament; } }
    public int getTournamentType { get { return this._tournament_type; } }
}
