using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The animated character beside a slot machine: placed from slot_animation_setting.xml and
/// played for a reward number from slot_animation_play_mobile.xml.
/// </summary>
public class cs_slot_animation_manager : MonoBehaviour
{
    private cs_slot_animation_object _object;
    private Dictionary<int, cs_slot_animation_play_data> _play_data;

    /// <summary>
    /// Finds the animation object of the machine (the child named in its setting row), places
    /// it and starts its idle action; an empty idle_action takes the setting's idle name.
    /// </summary>
    public void init(int slot_id, string idle_action)
    {
        _play_data = cs_xml_data.getInstance.getSlotAnimationPlayData(slot_id);
        cs_slot_animation_setting_data_xml setting = cs_xml_data.getInstance.getSlotAnimationSettingData(slot_id);
        if (setting == null)
            return;
        Transform child = transform.Find(setting.getName);
        _object = (child != null) ? child.GetComponent<cs_slot_animation_object>() : GetComponentInChildren<cs_slot_animation_object>();
        if (_object == null)
            return;
        _object.transform.localPosition = setting.getPos;
        _object.transform.localScale = setting.getScale;
        _object.transform.localEulerAngles = setting.getRotation;
        _object.init(string.IsNullOrEmpty(idle_action) ? setting.getIdleName : idle_action);
    }

    /// <summary>Plays the animation set for the reward, if the machine has one.</summary>
    public void PlayByReward(int reward_number)
    {
        cs_slot_animation_play_data data;
        if (_object == null || _play_data == null || !_play_data.TryGetValue(reward_number, out data))
            return;
        _object.Play(data.animation_name, data.animation_priority, data.animation_sound_name, data.animation_sound_delay, data.animation_loop_count, data.animation_loop_gap);
    }
}
