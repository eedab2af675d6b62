/*
 * Drives one boss character's 3D animation object. Init looks up the boss's settings by id, places
 * the named child under anim3d_main/Anchor, initialises its cs_slot_animation_object with the idle
 * clip name and loads the action table. Callers then choose the object with SetAnimObj and trigger
 * actions by id through Play or PlayOnce, or reset, show and hide it. Each of these looks the
 * object up by the name given to SetAnimObj and logs an error when Init did not register it.
 */
using UnityEngine ;
using System.Collections.Generic;

public class cs_boss_animation_manager : MonoBehaviour
{
    public const int ANIMATION_3D 				= 3 ;

    private string _anim_obj_name ;

    private GameObject _animation3d_main;
    /// <summary>
    /// Animation objects keyed by the child name from the boss settings; Init adds at most one.
    /// </summary>
    private Dictionary<string, cs_slot_animation_object> _animation_objects = new Dictionary<string, cs_slot_animation_object>();
    /// <summary>
    /// Maps action id to play data. Init replaces it with the table returned for -1; it stays empty
    /// when the boss has no settings.
    /// </summary>
    private Dictionary<int, cs_slot_animation_play_data> _mapAnimationPlay = new Dictionary<int, cs_slot_animation_play_data>();
    private string _animation_idle_name = string.Empty;

    /// <summary>
    /// Expects a child at anim3d_main/Anchor. With no settings for boss_id nothing is registered
    /// and the action table stays empty, so later Play calls do nothing. Calling Init twice with
    /// the same object name makes Dictionary.Add throw on the duplicate key.
    /// </summary>
    public void Init(int boss_id)
    {
		_animation3d_main = base.gameObject.transform.Find ("anim3d_main/Anchor").gameObject;

		cs_boss_anim_setting_data_xml bossData = cs_xml_data.getInstance.getBossAnimSetting(boss_id);
        if (bossData != null)
        {
            _animation_idle_name = bossData.getIdleName;
            if(_animation3d_main)
            {
                Transform tf = _animation3d_main.transform.Find(bossData.getObjName);
                if (tf)
                {
					tf.localPosition = bossData.getPos;
                    tf.localEulerAngles = bossData.getRotation;
                    tf.localScale = bossData.getScale;

                    cs_slot_animation_object anim_obj = tf.GetComponent<cs_slot_animation_object>();
                    if (anim_obj)
                    {
                        anim_obj.init(_animation_idle_name);
                        _animation_objects.Add(bossData.getObjName, anim_obj);
                    }
                }
            }
            _mapAnimationPlay = cs_xml_data.getInstance.getSlotAnimationPlayData(-1);
        }
    }

     public void SetAnimObj(string obj_name)
     {
         _anim_obj_name = obj_name ;
     }

     /// <summary>
     /// An unknown action_id is ignored silently, while a known id with an unregistered name logs
     /// an error. SetAnimObj must run first, because a null key makes ContainsKey throw.
     /// </summary>
     public void Play(int action_id)
     {
         if (GameConfig.DEBUG) Debug.Log("Slot Animation Play:" + action_id);
        
         cs_slot_animation_play_data play_data = null;

         if (_mapAnimationPlay.TryGetValue(action_id, out play_data))
         {
             if (_animation_objects.ContainsKey(_anim_obj_name))
             {
                 _animation_objects[_anim_obj_name].Play(
                            play_data.animation_name,
                            play_data.animation_priority,
                            play_data.animation_sound_name,
                            play_data.animation_sound_delay,
                            play_data.animation_loop_count,
                            play_data.animation_loop_gap);

                 // After the action starts, the legacy Animation component's default clip is set
                 // back to the idle clip.
                 Animation animation = _animation_objects[_anim_obj_name].GetComponent<Animation>();
                 animation.clip = animation.GetClip(_animation_idle_name);
             }
             else
             {
                 Debug.LogError("boss Play _animation_objects not contain key = " + _anim_obj_name);
             }
         }
     }

     /// <summary>
     /// Plays only the action's clip and leaves that clip as the component's default, whereas Play
     /// restores idle.
     /// </summary>
     public void PlayOnce(int action_id)
     {
         cs_slot_animation_play_data play_data = null;

         if (_mapAnimationPlay.TryGetValue(action_id, out play_data))
         {
             if (_animation_objects.ContainsKey(_anim_obj_name))
             {
                _animation_objects[_anim_obj_name].PlayOnce(play_data.animation_name);
                Animation animation = _animation_objects[_anim_obj_name].GetComponent<Animation>();
                animation.clip = animation.GetClip(play_data.animation_name);
             }
             else
             {
                 Debug.LogError("boss Play _animation_objects not contain key = " + _anim_obj_name);
             }
         }
     }

     public void ResetToIdle()
     {
         if (GameConfig.DEBUG) Debug.Log("ResetToIdle");
         
         if (_animation_objects.ContainsKey(_anim_obj_name))
         { 
             _animation_objects[_anim_obj_name].ResetToIdle(); 
         }
         else
         {
             Debug.LogError("boss Play _animation_objects not contain key = " + _anim_obj_name);
         }
     }

    /// <summary>
    /// Turns the whole GameObject of the registered animation object on or off.
    /// </summary>
    public void ShowAnimationObj(bool isShow)
    {
        if (_animation_objects.ContainsKey(_anim_obj_name))
        {
            _animation_objects[_anim_obj_name].gameObject.SetActive(isShow);
        }
        else {
            Debug.LogError("boss ShowAnimationObg _animation_objects not contain key = " + _anim_obj_name);
        }
        
    }

     public void ResetPriority()
     {
         if (GameConfig.DEBUG) Debug.Log("ResetPriority");

         if (_animation_objects.ContainsKey(_anim_obj_name))
         {
             _animation_objects[_anim_obj_name].ResetPriority();
         }
        else
        {
            Debug.LogError("boss ResetPriority _animation_objects not contain key = " + _anim_obj_name);
        }
    }
}
