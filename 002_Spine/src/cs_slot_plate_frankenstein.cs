/*
 * Animates a reel cell whose frames are shown through an IconSprite. Spin builds a HOTween
 * sequence of drop, snap-to-top and slide-back legs, calling changePlate or
 * changePlateWithSpecialIcon on each snap except the last, which calls changeFirstEndPlate. The
 * spin ends with a dip 60 units below the rest position and a return, after which spinFinish tells
 * the manager the reel stopped. When hideicon is set, the object is deactivated once its final
 * frame is chosen and reactivated in spinFinish.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;




public class cs_slot_plate_frankenstein : cs_slot_plate
{
    /// <summary>
    /// new hides the base constant, so fast spins here use 0.0002 seconds per distance unit.
    /// </summary>
    new protected const float TIMER_FAST = 0.0002f;
    /// <summary>
    /// In Start, col selects the snap height: columns 1 to 3 start higher than the rest.
    /// </summary>
    public int col;
    public int plateNo;

    private void Start()
    {
        //取的爸爸物件 為manager
        _slot_manager = this.gameObject.transform.parent.gameObject;
        //取的manager中的 cs_slot_manager  component
        _cs_slot_manager = _slot_manager.GetComponent<cs_slot_manager>();
        //原始位置
        _original_position = this.gameObject.transform.localPosition;
        //底部的y值
        _final_position = new Vector3(_original_position.x, _cs_slot_manager.FINAL_Y, 0);
        //頂部的y值
        if (col > 0 && col < 4) {
            // Columns 1 to 3 snap to READY_Y + 70, which lengthens their slide back. With READY_Y
            // 500 and rest y 0, _rToo is 570 instead of 500, so at timer 0.001 that leg takes 0.57
            // s instead of 0.5 s.
            _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y + 70, 0);    
        } else {
            _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0);    
        }
        //距離
        _oTof = Vector3.Distance(_original_position, _final_position);
        //距離2
        _rToo = Vector3.Distance(_ready_position, _original_position);
        _cs_IconSprite = this.gameObject.GetComponent<IconSprite>();
        _final_plate = -1;
        _final_plate_first = -1;
        _vipMode = -1;
        // _now_plate records the frame chosen by changeFinalEndPlate and stays -1 until then.
        _now_plate = -1;
    }


    public override void Spin(bool isFastSpin, bool specialIcon = false)
    {
        this.CYCLE = (isFastSpin) ? this.CYCLE_FASTSPIN : this.CYCLE_NORMAL;

        float timer = (isFastSpin) ? TIMER_FAST : TIMER;

        // A hidden icon stays inactive here; spinFinish reactivates it.
        if (!hideicon)
        {
            this.gameObject.SetActive(true);
        }

        //使用數列動畫
        Sequence mySequence = new Sequence(new SequenceParms());
        Transform _dilei = this.gameObject.transform;

        for (int i = 0; i < this.CYCLE; i++)
        {
            mySequence.Append(
            HOTween.To(_dilei, _oTof * timer, new TweenParms().Prop("localPosition", this._final_position).Ease(EaseType.Linear))
            );

            // Only the last cycle's snap differs, calling changeFirstEndPlate instead of a
            // frame-swapping callback.
            if (i == this.CYCLE - 1)
            {
                //該輪for的結束,換圖           
                mySequence.Append(
                HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate))
                );

            }
            else
            {
                if (specialIcon)
                {
                    mySequence.Append(
                        HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changePlateWithSpecialIcon))
                    );
                }
                else
                {
                    //其他輪換圖
                    mySequence.Append(
                    HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate))
                    );
                }
            }

            mySequence.Append(
             HOTween.To(_dilei, _rToo * timer, new TweenParms().Prop("localPosition", this._original_position).Ease(EaseType.Linear))
            );
        }

        // x is read from the transform when the sequence is built, not when the leg plays. The 0.1
        // s dip to 60 below rest and the 0.1 s return give the stop a bounce.
        mySequence.Append(
                HOTween.To(_dilei, 0.1f, new TweenParms().Prop("localPosition",  new Vector3(_dilei.localPosition.x, this._original_position.y - 60, 0)).Ease(EaseType.Linear))
            );

        // spinFinish is hooked to this last tween's completion rather than to a sequence callback.
        mySequence.Append(
                HOTween.To(_dilei, 0.1f, new TweenParms().Prop("localPosition", this._original_position).Ease(EaseType.Linear).OnStepComplete(spinFinish))
            );
        

        mySequence.Play();
    }

    public void SpinAndSnowShow(bool isFastSpin, bool specialIcon = false)
    {
        // Ignores both parameters: it always runs 52 cycles at 5e-5 s per unit, with plain
        // changePlate on each middle snap. At that rate a 600-unit drop takes 0.03 s.
        this.CYCLE = 52;

        float timer = 5e-5f;

        //使用數列動畫
        Sequence mySequence = new Sequence(new SequenceParms());
        Transform _dilei = this.gameObject.transform;

        for (int i = 0; i < this.CYCLE; i++)
        {

            mySequence.Append(
            HOTween.To(_dilei, _oTof * timer, new TweenParms().Prop("localPosition", this._final_position).Ease(EaseType.Linear))
            );



            if (i == this.CYCLE - 1)
            {
                //該輪for的結束,換圖           
                mySequence.Append(
                HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate))
                );

            }
            else
            {
                mySequence.Append(
                    HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate))
                );
            }



            mySequence.Append(
             HOTween.To(_dilei, _rToo * timer, new TweenParms().Prop("localPosition", this._original_position).Ease(EaseType.Linear))
            );
        }

        // Both closing legs have zero duration, so the cell jumps to the dip and back with no
        // visible motion.
        mySequence.Append(
                HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", new Vector3(_dilei.localPosition.x, this._original_position.y - 60, 0)).Ease(EaseType.Linear))
            );

        mySequence.Append(
                HOTween.To(_dilei, 0, new TweenParms().Prop("localPosition", this._original_position).Ease(EaseType.Linear).OnStepComplete(spinFinish))
            );
        mySequence.Play();
    }

    public override void changeFinalEndPlate()
    {
        int fram_num;
        if (_final_plate == -1)//沒有設定終局 結束停在的圖
        {
            //get the random number
            fram_num = Random.Range(0, cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
        }
        else//有設定終局,停在的圖
        {
            fram_num = _final_plate;
        }
        // The chosen frame is shown and then stored in _now_plate. With hideicon set, the cell is
        // hidden as soon as this happens.
        _cs_IconSprite.SetFrame(fram_num);

        if (hideicon)
        {
            this.gameObject.SetActive(false);
        }
        _now_plate = fram_num;
    }

    protected override void spinFinish()
    {
        _vipMode = -1;
        _final_plate_first = -1;
        this.gameObject.transform.localPosition = _original_position;

        cs_slot_manager mg = _slot_manager.GetComponent<cs_slot_manager>();

        // Without a cs_slot_manager on the parent, nothing is reported and a hidden icon stays
        // inactive.
        if (mg != null)
        {
            mg.SlotStop(-1);

            if (hideicon)
            {
                this.gameObject.SetActive(true);
            }

            if (cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
            {
                mg.ForceShowPrize(this.gameObject);
            }
        }



    }
}
