/*
 * Records which achievement IDs are finished, in a single dictionary keyed by ID. loadAchievement
 * rebuilds the dictionary from a packed bit field read off a response, and onFinishAchievement
 * marks single IDs afterwards. A lookup of an ID that has never been added returns false.
 */
using System.Collections.Generic;
using TcpNet;
using UnityEngine;

public class cs_achievement_info
{
	private Dictionary<uint, bool> _is_finish = new Dictionary<uint, bool>();

    public bool isFinishAchievement(uint achievement_id)
    {
        if (_is_finish.ContainsKey(achievement_id))
        {
            return _is_finish[achievement_id];
        }

        return false;
    }

    public void loadAchievement(FlashResponseBase prt)
    {
        _is_finish.Clear();

        uint serialize_param_type = (uint)prt.readUnsignedByte();
        if (GameConfig.DEBUG)
        {
            Debug.Log("serialize_param_type = " + serialize_param_type.ToString());
        }
        uint idx_limit = prt.readUnsignedShort();

        uint achieve_flag = 0;
        // Each 32-bit word covers 32 IDs, starting at bit 0, so in word 1 a set bit 3 marks ID 35.
        // Every bit adds an entry, so isLoadFinish becomes true once a single word has been read.
        for (int i = 0; i < idx_limit; ++i)
        {
            achieve_flag = prt.readUint();

            for (int bit_idx = 0; bit_idx < 32; ++bit_idx)
            {
                uint bit_val = (uint)1 << bit_idx;

                int achi_id_from_idx = (i * 32) + bit_idx;
                _is_finish.Add((uint)achi_id_from_idx, (achieve_flag & bit_val) == bit_val);
            }
        }
    }

    public bool isLoadFinish()
    {
        if (_is_finish.Count == 0)
            return false;
        else
            return true;
    }

    public void onFinishAchievement(uint achievement_id)
    {
        if (!_is_finish.ContainsKey(achievement_id))
        {
            _is_finish.Add(achievement_id, false);
        }

        _is_finish[achievement_id] = true;
    }
}
