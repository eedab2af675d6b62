/*
 * Settings for playing one slot animation: name, reward type, priority, sound, delay and looping.
 */
using UnityEngine;

public class cs_slot_animation_play_data
{
	public string animation_name = "";
	public int reward_type = 0;
	public int animation_priority = 0;
	public int animation_sound_name = 0 ;
	public float animation_sound_delay = 0 ;
	public int animation_loop_count = 0;
	public float animation_loop_gap = 0;
}
