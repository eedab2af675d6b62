/*
 * Runs one reel cell that shows its icon through an NGUI UISprite named "icon" plus the symbol
 * index. For each spin cycle it tweens down to the manager's final y, jumps to the ready y and
 * moves back to rest. Start caches the positions, the sprite, an optional "num" child for a prize
 * number and a number parsed from the object name, then sets _is_init so that Spin does nothing
 * before then. The first wrap shows a random icon, later wraps load the result through
 * changeFirstEndPlate, and spinFinish clears per-spin state and notifies the manager.
 * setReelPrizeNum stores a number that showReelPrizeNum reveals once.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_slot_plate_chilli : cs_slot_plate
{
    private bool _is_init = false;

    private const int _SWORD_MAX_COUNT = 3;
    private int _plate_num;
    private UISprite _ui_sprite;

    protected IconSprite _reel_num_sprite;
    private bool _is_show_reel_num = false;

    private void Start()
    {
        _cs_slot_manager = gameObject.GetComponentInParent<cs_slot_manager>();
        _original_position = gameObject.transform.localPosition;
        // Both turn-around positions keep the cell's own z.
        _final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, transform.localPosition.z);
        _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, transform.localPosition.z);
        _oTof = Vector3.Distance(_original_position, _final_position);
        _rToo = Vector3.Distance(_ready_position, _original_position);
        if (_ui_sprite == null)
        {
            _ui_sprite = gameObject.GetComponent<UISprite>();
        }
        Transform t = transform.Find("num");
        if (t != null)
            _reel_num_sprite = t.GetComponent<IconSprite>();
        _final_plate = -1;
        _final_plate_first = -1;
        _vipMode = -1;

        // The object name must contain an underscore, and the second segment is parsed: "reel_3"
        // gives 3, while a non-numeric segment leaves 0.
        string[] temp = name.Split('_');
        int.TryParse(temp[1], out _plate_num);
        _is_init = true;
    }
    
    public override void Spin(bool isFastSpin, bool specialIcon = false)
    {
        if (!_is_init)
            return;

        CYCLE = isFastSpin ? CYCLE_FASTSPIN : CYCLE_NORMAL;
        // ath and TIMER are seconds per unit of distance; each leg lasts that value times the
        // leg's length.
        float TIMER_OF_SPIN = isFastSpin ? ath : TIMER;
        Sequence _mySequence = new Sequence(new SequenceParms().AutoKill(true));
        Transform p = gameObject.transform;
        for (int i = 0; i < CYCLE; i++)
        {
            _mySequence.Append(
                HOTween.To(p, _oTof * TIMER_OF_SPIN, new TweenParms()
                           .Prop("localPosition", _final_position)
                           .Ease(EaseType.Linear))
                );
            // The first wrap always shows a random icon. From the second wrap on, the result icon
            // is loaded, so it is in place for the final descent.
            if (i == 0)
            {
                _mySequence.Append(
                    HOTween.To(p, 0f, new TweenParms()
                               .Prop("localPosition", _ready_position)
                               .Ease(EaseType.Linear)
                               .OnStepComplete(changeLastPlateForStack))
                    );
            }
            else
            {
                _mySequence.Append(
                    HOTween.To(p, 0f, new TweenParms()
                               .Prop("localPosition", _ready_position)
                               .Ease(EaseType.Linear)
                               .OnStepComplete(changeFirstEndPlate))
                    );
            }
            _mySequence.Append(
                HOTween.To(p, _rToo * TIMER_OF_SPIN, new TweenParms()
                           .Prop("localPosition", _original_position)
                           .Ease(EaseType.Linear))
                );
        }

        // The cell is already at rest here, so this 0.1 s tween acts as a pause before spinFinish.
        _mySequence.Append(
            HOTween.To(p, 0.1f, new TweenParms()
                       .Prop("localPosition", _original_position)
                       .Ease(EaseType.Linear))
            );

        _mySequence.AppendCallback(spinFinish);
        _mySequence.Play();
    }

    protected virtual void changeLastPlateForStack()
    {
        int loverID;
        loverID = -1;
        setPlateIcon(loverID);
    }

    public override void changeFirstEndPlate()
    {
        int iconID;
        if (_final_plate_first == -1)
        {
            changeFinalEndPlate();
        }
        else
        {
            // In disney VIP mode a first-end value of 109 is replaced by symbol_type_num and
            // written back to _final_plate_first, so later wraps in the same spin use the
            // replacement too.
            if (_vipMode == (int)cs_main.vipMode.disney && _final_plate_first + 1 == 110)
            {
                _final_plate_first = cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num;
            }
            iconID = _final_plate_first;
            setPlateIcon(iconID);
        }
    }

    public override void changeFinalEndPlate()
    {
        int iconID = _final_plate;
        setPlateIcon(iconID);
    }

    protected override void spinFinish()
    {
        // Resetting to -1 makes the next spin use _final_plate unless a new first-end value is
        // assigned.
        _vipMode = -1;
        _final_plate_first = -1;
        gameObject.transform.localPosition = _original_position;
        _cs_slot_manager.SlotStop((int)cs_reel_manager.SOUND_TYPE.None);
    }

    public void setPlateIcon(int iconID)
    {
        if (iconID < 0)
        {
            int len = cs_main.getInstance.getCsGc.getMachineConfig.symbolList.Length;
            // A negative ID picks a random entry of symbolList, and its 1-based value minus one
            // gives the index; for example, a value of 5 shows "icon4".
            int rdm = Random.Range(0, len);
            iconID = cs_main.getInstance.getCsGc.getMachineConfig.symbolList[rdm] - 1;
        }
            
        if (_ui_sprite == null)
        {
            _ui_sprite = gameObject.GetComponent<UISprite>();
        }
        _ui_sprite.spriteName = string.Format("icon{0}", iconID);
    }

    #region RetigerAceManager
    public void setReelPrizeNum(int num)
    {
        if (_reel_num_sprite == null)
            return;
        // Frames are zero-based while num is one-based, so a num of 1 shows frame 0.
        _reel_num_sprite.SetFrame(num - 1);
        _is_show_reel_num = true;
    }
    #endregion
    #region RetigerAceFlame
    public void showReelPrizeNum()
    {
        if (_reel_num_sprite == null)
            return;

        // The flag limits the reveal to once per setReelPrizeNum call.
        if(_is_show_reel_num)
        {
            _is_show_reel_num = false;
            _reel_num_sprite.gameObject.SetActive(true);
        }
    }
    #endregion
}
