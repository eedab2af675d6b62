using UnityEngine;

/// <summary>
/// Base for each step: polled once per frame, then queues the next step through _game_social and
/// logs the result with the frames waited.
/// </summary>
public class cs_game_social_state_base {

    ///Game friend 的狀態
    protected cs_game_social _game_social;


    private const int SR_OK				        = 1;
    private const int SR_TIMEOUT		        = 2;

    //---------------
    protected bool _is_complete;
    protected int _check_init_cnt;
    protected int _cnt_timeout;



    /// <summary>
    /// Initializes a new instance of the <see cref="cs_game_social_state_base"/> class.
    /// </summary>
    /// <param name="game_social">Game social.</param>
    public cs_game_social_state_base( cs_game_social game_social )
    {
        _game_social = game_social;
    }

    public virtual void onEnter()
    {
        // Subclass onEnter must call this to reset the counters before polling starts.
        _is_complete = false;
        _check_init_cnt = 0;
        _cnt_timeout = 0;
    }
    public virtual void onLeave()
    {
    }

    public virtual void onUpdate()
    {
    }


    /// <summary>
    /// Completes the state and change to next.
    /// </summary>
    /// <param name="state">State.</param>
    protected void completeStateAndChangeToNext( int state ){
        // Set before queuing, so any update that runs before the manager swaps states does
        // nothing.
        _is_complete = true;
        _game_social.changeState(state);
    }

    /// <summary>
    /// Works the success.
    /// </summary>
    /// <param name="state">State.</param>
    protected virtual void handleSuccess( int state ){
        completeStateAndChangeToNext (state);
        // The logged count is the number of failed frames, 0 when the check passes on the first
        // frame.
        _game_social.addStateCompleteLog (true, state, SR_OK, _cnt_timeout);
    }

    /// <summary>
    /// Works the time out.
    /// </summary>
    /// <param name="state">State.</param>
    protected virtual void handleTimeout( int state ){
        completeStateAndChangeToNext (state);
        _game_social.addStateCompleteLog (false, state, SR_TIMEOUT, _cnt_timeout);
    }

}
