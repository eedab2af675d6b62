/*
 * Slides a plate away from its resting spot, then snaps it to a new one, with an optional flame
 * sprite. SetMoveInfo must come first: it records the direction, the target and whether to swap
 * the icon, and StartMove does nothing while the move type is None. StartMove queues a half-second
 * linear slide by OFF_Y, an instant jump to the target, then MoveFinish. MoveFinish makes the
 * target the new original position, refreshes the inherited distances and resets the type, so each
 * move needs a fresh SetMoveInfo.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_classic_plate_motor : cs_classic_plate
{
    //移動狀態
    private enum MoveType
    {
        None,
        Up,
        Down
    }

    private bool _isInit = false;
    private MoveType _moveType = MoveType.None;
    private Vector3 _final_target;
    private bool _isClearSymble = false;

    private Animator _fire_ani;
    private SpriteRenderer _fire_sprite;

    /// <summary>
    /// White with zero alpha, so the fade in HideFireAni changes only transparency.
    /// </summary>
    private readonly Color _HIDE_COLOR = new Color(1f, 1f, 1f, 0f);

    void Awake()
    {
        Initialize();
    }

    /// <summary>
    /// The _isInit guard lets Awake and the lazy calls in the fire methods look up the "fireAni"
    /// child only once. That child must carry both an Animator and a SpriteRenderer.
    /// </summary>
    private void Initialize()
    {
        if (_isInit)
        {
            return;
        }

        _isInit = true;

        _fire_ani = transform.Find("fireAni").GetComponent<Animator>();
        _fire_sprite = _fire_ani.transform.GetComponent<SpriteRenderer>();
    }

    public void SetMoveInfo(bool isMoveUp, Vector3 finalPos, bool isClearSymble)
    {
        _moveType = isMoveUp ? MoveType.Up : MoveType.Down;
        _final_target = finalPos;
        _isClearSymble = isClearSymble;
    }

    public void StartMove()
    {
        if (_moveType == MoveType.None)
        {
            return;
        }

        //火箭有火焰的表演
        if (_final_plate == 4 || _final_plate == 5 || _final_plate == 6)
        {
            ShowFireAni();
        }

        // Up subtracts OFF_Y from y and Down adds it. For example, y 100 with OFF_Y 30 gives 70
        // for Up and 130 for Down; x is kept and z is forced to 0.
        float offY = (_moveType == MoveType.Up) ? (_original_position.y - _cs_classic_manager.OFF_Y) : (_original_position.y + _cs_classic_manager.OFF_Y);

        Vector3 part1 = new Vector3(_original_position.x, offY, 0f);

        Sequence sequence = new Sequence(new SequenceParms());
        // OnStepComplete fires when the slide ends, so the icon frame changes while the plate is
        // still at the offset spot.
        sequence.Append(HOTween.To(base.gameObject.transform, 0.5f, new TweenParms().Prop("localPosition", part1).Ease(EaseType.Linear).
                                                        OnStepComplete(ClearSymble)));
        // Zero duration makes this step an instant jump to the target.
        sequence.Append(HOTween.To(base.gameObject.transform, 0f, new TweenParms().Prop("localPosition", _final_target).Ease(EaseType.Linear)));
        sequence.AppendCallback(MoveFinish);

        sequence.Play();
    }

    private void ClearSymble()
    {
        if (!_isClearSymble)
        {
            return;
        }

        if (_cs_IconSprite != null)
        {
            _cs_IconSprite.SetFrame(_finishType, 0);
        }
    }

    private void MoveFinish()
    {
        _original_position = _final_target;
        _oTof = Vector3.Distance(_original_position, _final_position);
        _rToo = Vector3.Distance(_ready_position, _original_position);

        _moveType = MoveType.None;
    }

    public void ShowFireAni()
    {
        if(!_isInit)
        {
            Initialize();
        }

        // Restores full opacity, because HideFireAni leaves the sprite alpha at 0.
        _fire_sprite.color = Color.white;
        _fire_ani.gameObject.SetActive(true);        
    }

    public void HideFireAni()
    {
        if (!_isInit)
        {
            Initialize();
        }

        // An already hidden flame queues no fade and no callback.
        if (!_fire_ani.gameObject.activeSelf)
        {
            return;
        }

        Sequence sequence = new Sequence(new SequenceParms());
        sequence.Append(HOTween.To(_fire_sprite, 0.5f, new TweenParms().Prop("color", _HIDE_COLOR).Ease(EaseType.Linear)));
        sequence.AppendCallback(HideFireFinish);

        sequence.Play();
    }

    public void HideFireFinish()
    {
        if (!_isInit)
        {
            Initialize();
        }

        // Runs after the fade finishes, so the flame is switched off only once it is fully
        // transparent.
        _fire_ani.gameObject.SetActive(false);
    }
}
