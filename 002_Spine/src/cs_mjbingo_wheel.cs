/*
 * Animates one slot-style reel that shows mahjong icons. SetWheel caches the sprite and works out
 * three positions on the reel's x: its rest point, the manager's FINAL_Y and the manager's
 * READY_Y. Spin builds a HOTween sequence that makes CYCLE passes from rest to final, jumps to
 * ready, and slides back. Each jump shows a random blurred icon, and the last jump shows
 * _final_wheel. After a small bounce, spinFinish clears _final_wheel and reports the reel's
 * self_id to the manager.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_mjbingo_wheel : MonoBehaviour {

    public int self_id;
    public const int FrontSide = 1;
    public const int Blurred  = 3;

    // UI
    private UISprite _iconSetting;
    private cs_mjbingo_manager _mj_manager;

    //reference
    protected const float TIMER = 0.0008f;
    protected Vector3 _original_position;
    protected Vector3 _final_position;
    protected Vector3 _ready_position;

    /// <summary>
    /// While this is -1 the final face is random; spinFinish puts it back to -1, so it must be set
    /// again before each spin.
    /// </summary>
    [HideInInspector] public int _final_wheel = -1;       //標記，決定最終滚輪為什麼牌

    protected float _oTof = 0;
    protected float _rToo = 0;
    protected int CYCLE= 3;             //滾輪次數

    public void SetWheel(cs_mjbingo_manager mj_manager) {
        _mj_manager = mj_manager;
        _iconSetting = GetComponent<UISprite>();

        _original_position = gameObject.transform.localPosition;
        _final_position = new Vector3(
            _original_position.x, mj_manager.FINAL_Y,0f);
        _ready_position = new Vector3(
            _original_position.x, mj_manager.READY_Y,0f);

        // Tween durations are these distances times TIMER, so a 500-unit gap takes 0.4 s and every
        // reel moves at the same speed.
        _oTof = Vector3.Distance(_original_position,_final_position);
        _rToo = Vector3.Distance(_ready_position,_original_position);
    }

    public void SetCycleNum(int num) {
        CYCLE = num;
    }

    public void AddCycleNum(int num) {
        CYCLE += num;
    }
    public void SetIconSprite(int number,int type){

        string num;
        if (number < 10) {
            num = "0"+number.ToString();
        } else {
            num = number.ToString();
        }

        if (_iconSetting != null) {
          _iconSetting.spriteName = string.Format("mjbingo_icon_{0}_{1}",num,type);
        }
    }

    public virtual void Spin()
    {
        Sequence moveseq = new Sequence(new SequenceParms()
        );

        Transform t = this.gameObject.transform;
        t.localPosition = _original_position;
        // Each pass is three steps: a timed slide to the final point, an instant zero-length jump
        // to the ready point that also changes the icon, and a timed slide back to rest. With
        // CYCLE at zero, only the bounce below plays and the face never changes.
        for (int i=0;i<CYCLE;i++){
            
            moveseq.Append(HOTween.To(t, _oTof * TIMER, new TweenParms()
               .Prop("localPosition", _final_position)
               .Ease(EaseType.Linear)
            ));

            // Only the last jump shows the decided face; earlier jumps show random blurred faces.
            if (i == CYCLE-1) {
                moveseq.Append(HOTween.To(t, 0f, new TweenParms()
                   .Prop("localPosition", _ready_position)
                   .Ease(EaseType.Linear)
                   .OnStepComplete(this.changeFinalWheel)
                ));
            } else {
                moveseq.Append(HOTween.To(t, 0f, new TweenParms()
                   .Prop("localPosition", _ready_position)
                   .Ease(EaseType.Linear)
                   .OnStepComplete(this.changeWheel)
                ));
            }

            moveseq.Append(HOTween.To(t, _rToo * TIMER, new TweenParms()
                .Prop("localPosition", _original_position)
                .Ease(EaseType.Linear)
            ));
        }
        
        // Dips 50 units below rest for 0.08 s and returns for 0.08 s. The x uses the value set
        // just above, which is the rest x.
        moveseq.Append(HOTween.To(t, 0.08f, new TweenParms()
           .Prop("localPosition", new Vector3(t.localPosition.x, _original_position.y-50, 0))
           .Ease(EaseType.Linear)
        ));

        moveseq.Append(HOTween.To(t, 0.08f, new TweenParms()
           .Prop("localPosition", _original_position)
           .Ease(EaseType.Linear)
           .OnStepComplete(this.spinFinish) 
        ));
        moveseq.Play();
    }

    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so this picks 1 to 35.
    /// </summary>
    protected virtual void changeWheel() {
        //隨機取得圖騰
        int num = Random.Range(1,36);
        SetIconSprite(num,Blurred);
    }

    public virtual void changeFinalWheel() {

        int num = _final_wheel;

        if (_final_wheel == -1) {
            num = Random.Range(1,36);
        }
        SetIconSprite(num,FrontSide);
    }

    /// <summary>
    /// Puts the reel back at rest so the next Spin starts cleanly, then tells the manager that this
    /// reel has stopped.
    /// </summary>
    protected virtual void spinFinish() {
       
        _final_wheel = -1;
        gameObject.transform.localPosition = _original_position;
        _mj_manager.stop(self_id);
    }

}
