/*
 * Frankenstein plate variant that differs from its base in two places. Start sets the top snap
 * position at READY_Y for every column, with no +70 for columns 1 to 3, and Spin ends with a
 * single 0.1 s tween back to rest that fires spinFinish, without the 60-unit dip. The
 * frame-changing callbacks come from the base classes.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins.Core;




public class cs_slot_plate_frankenstein_other : cs_slot_plate_frankenstein
{
    /// <summary>
    /// Replaces the base setup, so _rToo is the same READY_Y-based distance whatever col holds.
    /// </summary>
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
        _ready_position = new Vector3(_original_position.x, _cs_slot_manager.READY_Y, 0);
        //距離
        _oTof = Vector3.Distance(_original_position, _final_position);
        //距離2
        _rToo = Vector3.Distance(_ready_position, _original_position);
        _cs_IconSprite = this.gameObject.GetComponent<IconSprite>();
        _final_plate = -1;
        _final_plate_first = -1;
        _vipMode = -1;
        _now_plate = -1;
    }


    public override void Spin(bool isFastSpin, bool specialIcon = false)
    {
        this.CYCLE = (isFastSpin) ? this.CYCLE_FASTSPIN : this.CYCLE_NORMAL;

        // TIMER_FAST resolves to the 0.0002 constant declared in cs_slot_plate_frankenstein.
        float timer = (isFastSpin) ? TIMER_FAST : TIMER;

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



            // As in the base, only the last snap calls changeFirstEndPlate; every earlier snap
            // swaps in a new frame.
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

        // After the last cycle the cell is already at rest, so this leg mainly delays spinFinish
        // by 0.1 s.
        mySequence.Append(
                HOTween.To(_dilei, 0.1f, new TweenParms().Prop("localPosition", this._original_position).Ease(EaseType.Linear).OnStepComplete(spinFinish))
            );
        mySequence.Play();
    }

}
