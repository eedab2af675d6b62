/*
 * Plays prioritized animations on an Animation component and falls back to an idle clip. init must
 * run first: it records the idle clip, caches the component and starts idle. Play takes over only
 * when nothing plays, idle plays, or the new priority is higher; it then hands off to
 * PlayAnimationLoop. That method cross-fades the clip, queues idle after it, schedules the sound
 * and reschedules itself for repeats. ResetToIdle and ResetPriority drop the priority to 0 so any
 * later Play wins.
 */
using UnityEngine;

public class cs_slot_animation_object : MonoBehaviour 
{
    protected string _identify_name;
    protected string _idle_action;
    protected int _current_priority;
    protected string _current_animation_name;
    protected int _current_sound_name;
    protected float _current_sound_delay;
    protected int _anim_loop_count;
    protected float _anim_loop_gap;
    protected Animation _animation;

    public string IdetifyName
    {
        get
        {
            return _identify_name;
        }
    }

    public int SoundName
    {
        get
        {
            return _current_sound_name;
        }
    }

    public virtual void init(string idle_action)
    {
        // A name set before init is kept; only an empty or null name falls back to the
        // GameObject's name.
        if (string.IsNullOrEmpty(_identify_name))
        {
            _identify_name = this.gameObject.name;
        }
        
        _current_priority = 0;
        _current_animation_name = idle_action;
        _idle_action = idle_action;
        _animation = this.GetComponent<Animation>();
        if (_animation)
        {
            AnimationClip _idle_action_clip = _animation.GetClip(idle_action);
            if (_idle_action_clip)
            {
                _animation.Play(idle_action);
            }
            else
            {
                Debug.LogError("Slot Animation Object " + _identify_name + " No Such Idle Action " + idle_action);
            }            
        }
        else
        {
            Debug.LogError("Slot Animation Object Not Found Animation Component!!!");
        }

    }
    public virtual void Play( string animation_name , int priority , int sound_name , float sound_delay , int loop_count , float loop_gap )
    {
        if (_animation)
        {
            // Equal priority does not interrupt a non-idle clip, e.g. while priority 2 plays,
            // another 2 is ignored but a 3 takes over.
            if (!_animation.isPlaying || _animation.IsPlaying(_idle_action) || priority > _current_priority)
            {
                AnimationClip _pAnim = _animation.GetClip(animation_name);
                if (_pAnim)
                {
                    _current_priority = priority;
                    _current_animation_name = animation_name;
                    _current_sound_name = sound_name;
                    _current_sound_delay = sound_delay;
                    _anim_loop_count = loop_count;
                    _anim_loop_gap = loop_gap;
                    PlayAnimationLoop();
                }
                else
                {
                    Debug.LogError("animation: " + animation_name + " is null!");
                }
            }
        }
    }

    public void PlayOnce(string animation_name)
    {
        if (_animation)
        {
            AnimationClip _animation_clip = _animation.GetClip(animation_name);
            if (_animation_clip)
            {
                _current_animation_name = animation_name;
                // PlayOnce leaves the priority unchanged, queues no idle clip afterwards and plays
                // no sound.
                _animation.CrossFadeQueued(_current_animation_name, 0.1f, QueueMode.PlayNow);
            }
            else
            {
                Debug.LogError("animation: " + animation_name + " is null!");
            }
        }
    }

    public virtual void ResetToIdle()
    {
        _current_priority = 0;
        _current_animation_name = _idle_action;
        if (_animation && !_animation.IsPlaying(_idle_action))
        {
            _animation.CrossFadeQueued(_idle_action, 0.1f, QueueMode.PlayNow);
        }
    }

    void PlayAnimationSound()
    {
        // Sound IDs of 0 or below mean no sound; a positive ID n plays the effect slot_anim_n.
        if (_current_sound_name <= 0)
            return;
        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", _current_sound_name), false);
    }

    public void PlayAnimationLoop()
    {
        _animation.CrossFadeQueued(_current_animation_name, 0.1f, QueueMode.PlayNow);
        // CompleteOthers makes idle start only after the cross-faded clip finishes.
        _animation.PlayQueued(_idle_action, QueueMode.CompleteOthers);
        Invoke("PlayAnimationSound", _current_sound_delay);

        // loop_count counts total plays: with 3, the first call leaves 2 and schedules another,
        // then 1, then 0 stops. Repeats happen only when the gap exceeds 1 second; otherwise the
        // clip plays once.
        _anim_loop_count--;        
        if(_animation&&( _anim_loop_count > 0 )&&(_anim_loop_gap > 1f))
        {
            // The next play waits for the full clip length plus the gap, e.g. a 2 s clip with a
            // 1.5 s gap repeats every 3.5 s.
            float _anim_length = _animation.GetClip(_current_animation_name).length;
            Invoke("PlayAnimationLoop", _anim_length + _anim_loop_gap);
        }
        
    }

    public virtual void ResetPriority()
    {
        _current_priority = 0;
    }
}
