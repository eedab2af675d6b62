/*
 * Animates one slot cell as a vertical loop driven by a HOTween sequence. Each cycle slides the
 * cell down to the manager's FINAL_Y, jumps it to READY_Y while swapping in a random frame, and
 * slides it back to its original position. On the last jump it shows the final symbol, and after a
 * short bounce it reports to the parent manager's stop. Start must run before Spin, and the parent
 * object must carry a cs_classic_manager.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_classic_plate : MonoBehaviour
{
    /// <summary>
    /// Number of loop cycles for the current spin, chosen in Spin from CYCLE_FASTSPIN or
    /// CYCLE_NORMAL.
    /// </summary>
    protected int CYCLE;

    /// <summary>
    /// Seconds per unit of distance: a 400-unit drop lasts 0.18 s normally and 0.14 s on a fast
    /// spin.
    /// </summary>
    protected const float TIMER = 0.00045f;
    protected const float TIMER_FAST = 0.00035f;

    public GameObject _slot_manager;
    protected cs_classic_manager _cs_classic_manager;

    protected Vector3 _original_position;
    protected Vector3 _final_position;
    protected Vector3 _ready_position;

    [HideInInspector]
    public int _final_plate;

    protected float _oTof;
    protected float _rToo;

    protected PackedSprite _cs_PackedSprite;
    protected IconSprite2 _cs_IconSprite;
    /// <summary>
    /// Normal cycles start at 2 and grow by the column index through addCycleNum, giving 2, 3 and 4
    /// cycles across three columns. Fast spin stays at 2, so the columns are not staggered.
    /// </summary>
    protected int CYCLE_NORMAL = 2;
    protected int CYCLE_FASTSPIN = 2;

    //roll icon type
    public string _turnType = "slot";
    public string _finishType = "slot";
    /// <summary>
    /// Sets the exclusive upper bound of the random frame index. It is read from the machine config
    /// when the component is created, and the manager overwrites it.
    /// </summary>
    public int random_count = cs_main.getInstance.getCsClassic.getMachineConfig.symbol_type_num;

    /// <summary>
    /// Caches the loop positions from the start position and the manager's FINAL_Y and READY_Y. It
    /// also sets _final_plate to -1, which means a random final frame until a value is assigned.
    /// </summary>
    private void Start()
    {
        _slot_manager = this.gameObject.transform.parent.gameObject;
        _cs_classic_manager = _slot_manager.GetComponent<cs_classic_manager>();
        _original_position = this.gameObject.transform.localPosition;
        _final_position = new Vector3(_original_position.x, _cs_classic_manager.FINAL_Y, 0);
        _ready_position = new Vector3(_original_position.x, _cs_classic_manager.READY_Y, 0);
        _oTof = Vector3.Distance(_original_position, _final_position);
        _rToo = Vector3.Distance(_ready_position, _original_position);
        _cs_PackedSprite = this.gameObject.GetComponent<PackedSprite>();
        _cs_IconSprite = this.gameObject.GetComponent<IconSprite2>();
        _final_plate = -1;
    }

    public void addCycleNum(int num)
    {
        CYCLE_NORMAL += num;
    }

    public void setTurnType(string type)
    {
        _turnType = type;
    }

    public void setFinishType(string type)
    {
        _finishType = type;
    }


    /// <summary>
    /// Builds one sequence per spin. The zero-length jump to _ready_position runs the frame swap
    /// from its step callback, and the last cycle uses changeFirstEndPlate, so the final symbol
    /// slides into view.
    /// </summary>
    public void Spin(bool isFastSpin, bool specialIcon = false)
    {
        CYCLE = isFastSpin ? CYCLE_FASTSPIN : CYCLE_NORMAL;

        float timer = isFastSpin ? TIMER_FAST : TIMER;

        Sequence iconSequence = new Sequence(new SequenceParms());

        for (int i = 0; i < CYCLE; i++)
        {
            iconSequence.Append(HOTween.To(this.gameObject.transform, _oTof * timer, new TweenParms().Prop("localPosition", _final_position).Ease(EaseType.Linear)));

            if (i == (CYCLE - 1))
            {
                iconSequence.Append(HOTween.To(this.gameObject.transform, 0f, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
            }
            else
            {
                if (specialIcon)
                {
                    iconSequence.Append(HOTween.To(this.gameObject.transform, 0f, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWithSpecialIcon)));
                }
                else
                {
                    iconSequence.Append(HOTween.To(this.gameObject.transform, 0f, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate)));
                }
            }

            iconSequence.Append(HOTween.To(this.gameObject.transform, _rToo * timer, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
        }

        // Dips 60 units below the start and returns, 0.1 s each way, before spinFinish.
        iconSequence.Append(HOTween.To(this.gameObject.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(this.gameObject.transform.localPosition.x, _original_position.y - 60.0f, 0.0f)).Ease(EaseType.Linear)));
        iconSequence.Append(HOTween.To(this.gameObject.transform, 0.1f, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
        iconSequence.AppendCallback(spinFinish);
        iconSequence.Play();
    }




    /// <summary>
    /// Shows a random frame from 0 to random_count - 1 in the turn set, on whichever sprite
    /// components exist.
    /// </summary>
    protected void changePlate()
    {
        int plate_run_maxNum = random_count;
        int r = Random.Range(0, plate_run_maxNum);

        if (_cs_PackedSprite != null)
        {
            _cs_PackedSprite.SetFrame(_turnType, r);
        }
        if (_cs_IconSprite != null)
        {
            _cs_IconSprite.SetFrame(_turnType, r);
        }

    }

    /// <summary>
    /// Uses the fixed "slot" set and one extra index, so frame random_count can also appear.
    /// </summary>
    protected void changePlateWithSpecialIcon()
    {
        //slot 轉輪顯示的圖示數量增加一個特殊圖示
        int plate_run_maxNum = random_count + 1;
        int r = Random.Range(0, plate_run_maxNum);

        if (_cs_PackedSprite != null)
        {
            _cs_PackedSprite.SetFrame("slot", r);
        }
        if (_cs_IconSprite != null)
        {
            _cs_IconSprite.SetFrame("slot", r);
        }
    }

    public void changeFirstEndPlate()
    {
        changeFinalEndPlate();
    }

    /// <summary>
    /// Shows the assigned final symbol in the finish set, or a random frame while _final_plate is
    /// still -1.
    /// </summary>
    public void changeFinalEndPlate()
    {
        int r;
        if (_final_plate == -1)
        {
            r = Random.Range(0, random_count);
        }
        else
        {
            r = _final_plate;
        }

        if (_cs_PackedSprite != null)
        {
            _cs_PackedSprite.SetFrame(_finishType, r);
        }

        if (_cs_IconSprite != null)
        {
            _cs_IconSprite.SetFrame(_finishType, r);
        }
    }

    /// <summary>
    /// Shows an exact frame of the finish set, without reading _final_plate.
    /// </summary>
    public void changePlateIcon(int id)
    {
        if (_cs_PackedSprite != null)
        {
            _cs_PackedSprite.SetFrame(_finishType, id);
        }

        if (_cs_IconSprite != null)
        {
            _cs_IconSprite.SetFrame(_finishType, id);
        }
    }

    /// <summary>
    /// Snaps the plate back to its original position in case a tween left it off, then counts its
    /// stop with the manager.
    /// </summary>
    protected void spinFinish()
    {
        this.gameObject.transform.localPosition = _original_position;

        cs_classic_manager _dg_Rotation = _slot_manager.GetComponent<cs_classic_manager>();
        _dg_Rotation.stop(this.gameObject);
    }
}
