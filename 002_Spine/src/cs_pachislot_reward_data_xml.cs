/*
 * Holds one reward row for a theme and also packs its values into two three-element arrays keyed
 * by the reward number. The constructor builds both arrays, and getRewardData and getPayData
 * return them by key. The arrays are filled only once, so a setter used later changes the property
 * but not the array.
 */
using UnityEngine;
using System.Collections.Generic;

public class cs_pachislot_reward_data_xml
{
    private int _id;
    private int _rewardNo;
    private int _theme_id;
    private int _reward_one;
    private int _reward_two;
    private int _reward_three;
    private int _normal_mul;
    private int _regular_mul;
    private int _super_mul;
    /// <summary>
    /// Each dictionary holds exactly one entry, keyed by the reward number given to the
    /// constructor.
    /// </summary>
    private Dictionary<int, int[]> dict_reward = new Dictionary<int, int[]>();
    private Dictionary<int, int[]> dict_pay = new Dictionary<int, int[]>();

    public cs_pachislot_reward_data_xml(
        int id,
        int themeid,
        int rewardno,
        int rewardone,
        int rewardtwo,
        int rewardthree,
        int normalmul,
        int regularmul,
        int supermul
    )
    {
        this._id = id;
        this._theme_id = themeid;
        this._rewardNo = rewardno;
        this._reward_one = rewardone;
        this._reward_two = rewardtwo;
        this._reward_three = rewardthree;
        this._normal_mul = normalmul;
        this._regular_mul = regularmul;
        this._super_mul = supermul;

        int[] temp_1 = new int[3];
        temp_1[0] = rewardone;
        temp_1[1] = rewardtwo;
        temp_1[2] = rewardthree;
        // The order is fixed: index 0 is reward one, 1 is reward two and 2 is reward three. The
        // pay array uses the same positions for the normal, regular and super multipliers.
        dict_reward.Add(this._rewardNo, temp_1);

        int[] temp_2 = new int[3];
        temp_2[0] = normalmul;
        temp_2[1] = regularmul;
        temp_2[2] = supermul;
        dict_pay.Add(this._rewardNo, temp_2);
    }

    public int ID
    {
        get { return _id; }
        set { _id = value; }
    }

    public int REWARDNO
    {
        get { return _rewardNo; }
        set { _rewardNo = value; }
    }

    public int THEME_ID
    {
        get { return _theme_id; }
        set { _theme_id = value; }
    }

    public int REWARD_ONE
    {
        get { return _reward_one; }
        set { _reward_one = value; }
    }

    public int REWARD_TWO
    {
        get { return _reward_two; }
        set { _reward_two = value; }
    }

    public int REWARD_THREE
    {
        get { return _reward_three; }
        set { _reward_three = value; }
    }

    public int NORMAL_MUL
    {
        get { return _normal_mul; }
        set { _normal_mul = value; }
    }

    public int REGULAR_MUL
    {
        get { return _regular_mul; }
        set { _regular_mul = value; }
    }

    public int SUPER_MUL
    {
        get { return _super_mul; }
        set { _super_mul = value; }
    }

    /// <summary>
    /// Any key other than the constructor's reward number throws KeyNotFoundException, even after
    /// REWARDNO is set to a new value. The stored array itself is returned, so writing to it
    /// changes later results.
    /// </summary>
    public int[] getRewardData(int _rewardKey)
    {
        return dict_reward[_rewardKey];
    }

    public int[] getPayData(int _rewardKey)
    {
        return dict_pay[_rewardKey];
    }
}
