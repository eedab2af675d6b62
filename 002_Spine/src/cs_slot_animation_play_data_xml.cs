/// <summary>
/// Holds one read-only row describing an animation to play for a machine reward, fixed by the
/// constructor with no checks. Some getter names differ from their fields; for example,
/// getRewardType returns _reward_no. The sound field is an int while the animation name is a
/// string, and the sound delay and loop gap are floats.
/// </summary>
public class cs_slot_animation_play_data_xml
{
    private int _id;
    private int _slot_id;
    private int _reward_no;
    private int _priority;
    private string _anim_name;
    private int _anim_sound_name;
    private float _anim_sound_delay;
    private int _anim_loop_count;
    private float _anim_loop_gap;

    public cs_slot_animation_play_data_xml(int id, int slot_id, int reward_no, int priority, string anim_name, int anim_sound_name, float anim_sound_delay, int anim_loop_count, float anim_loop_gap)
    {
        _id = id;
        _slot_id = slot_id;
        _reward_no = reward_no;
        _priority = priority;

        _anim_name = anim_name;
        _anim_sound_name = anim_sound_name;
        _anim_sound_delay = anim_sound_delay;
        _anim_loop_count = anim_loop_count;
        _anim_loop_gap = anim_loop_gap;
    }

    public int getId { get { return _id; } }
    public int getSlotID { get { return _slot_id; } }
    public int getRewardType { get { return _reward_no; } }
    public int getPriority { get { return _priority; } }
    public string getAnimaionName { get { return _anim_name; } }
    public int getAnimaionSoundName { get { return _anim_sound_name; } }
    public float getAnimaionSoundDelay { get { return _anim_sound_delay; } }
    public int getAnimaionLoopCount { get { return _anim_loop_count; } }
    public float getAnimaionLoopGap { get { return _anim_loop_gap; } }
}
