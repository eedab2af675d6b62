/*
 * A four-face plate that turns about Y, built on the nine-square plate. spin() chains MAX_TURN
 * relative quarter-turns, each calling updatePlate, then a half-turn that ends in aniStop. Wager
 * mode is separate: RunWager loops four quarter-turns that show random faces until StopWager
 * clears _wagerRun. The next UpdateWagerPlate then puts _endFrame on the face reaching position 3,
 * sets _runState to 2 and cuts the loop count to 1, and WagerLoopComplete plays a final 270° turn
 * into WagerAniStop, which restores the rest pose and stops the wager manager. SetRange must
 * precede initSlotPlateIdem, since items copy the range when created.
 */
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// 祖瑪 跳珠球的PAG
/// </summary>
public class cs_superEight_plate : cs_nineSquare_plate {

    private int _min; //滾輪轉動的隨機範圍
    private int _max;
    private bool _wagerRun;
    private Sequence _wagerseque;
    private cs_superEight_wagerManager _cs_wager_manager;
    /// <summary>
    /// Found on this object's grandparent on first use and cached after that.
    /// </summary>
    private cs_superEight_wagerManager getWagerManager {
        get {
            if (_cs_wager_manager == null) {
                _cs_wager_manager =
                    transform.parent.gameObject.transform.parent.gameObject
                        .GetComponent<cs_superEight_wagerManager>();
            }
            return _cs_wager_manager;
        }
    }

    private void Awake() {
        // A spin thus runs 8 × 0.02 = 0.16 s of quarter-turns, then a 0.16 s half-turn.
        MAX_TURN = 8;
        RUN_TIME = 0.02f;
        LAST_TIME = RUN_TIME*8;
    }

    /// <summary>
    /// 設定滾輪轉動的隨機範圍
    /// </summary>
    /// <param name="min">最小</param>
    /// <param name="max">最大</param>
    public void SetRange(int min, int max) {
        _min = min;
        _max = max;
    }

    protected override void initSlotPlateIdem(int startFrame) {
        // UnitPlate0 to UnitPlate3 each become one item; item 1 shows startFrame and the others
        // show random faces.
        atc = new cs_superEight_plate_Idem[4];
        for (int i = 0; i < 4; i++) {
            GameObject obj =
                transform.Find("UnitGroup/UnitPlate" + i).gameObject;
            cs_superEight_plate_Idem pi = new cs_superEight_plate_Idem();
            pi.setRange(_min, _max);
            pi.Create(obj, i);
            atc[i] = pi;
            if (i == 1) {
                atc[i].setPlate(_slotType, startFrame);
            } else {
                atc[i].setPlateRandom(_slotType, false);
            }
        }
    }

    public override void spin() {
        // Killing the running sequence first keeps two sequences from driving the same transform.
        if (_sequence != null) {
            _sequence.Pause();
            _sequence.Kill();
            _sequence = null;
        }

        //先執行代表用的迴圈，在最後的 Tween 進行結束動作
        _sequence = new Sequence();
        for (int i = 0; i < MAX_TURN; i++) {
            _sequence.Append(HOTween.To(gameObject.transform,
                RUN_TIME,
                new TweenParms().Prop("localEulerAngles",
                    new Vector3(0.0f, 90, 0.0f),
                    true).Ease(EaseType.Linear)
                    .OnStepComplete(updatePlate)));
        }
        // Zero-length step that snaps scale to 1 before the final half-turn.
        _sequence.Append(HOTween.To(gameObject.transform, 0.0f,
            new TweenParms().Prop("localScale",
                new Vector3(1f, 1f, 1f))));

        _sequence.Append(HOTween.To(gameObject.transform, LAST_TIME,
            new TweenParms().Prop("localEulerAngles",
                new Vector3(0.0f, 180f, 0.0f),
                true).Ease(EaseType.Linear).OnComplete(aniStop)));
        _sequence.Play();
    }

    /// <summary>
    /// 重置下注
    /// </summary>
    public void ReSetWager() {
        // Clears the wager flag and state, kills the wager sequence and any tween on this
        // transform, then returns to the rest pose through resetSpin.
        _wagerRun = false;
        _runState = 0;
        if (_wagerseque != null) {
            _wagerseque.Pause();
            _wagerseque.Kill();
            _wagerseque = null;

            if (null != gameObject.transform) {
                HOTween.Kill(gameObject.transform);
            }
        }

        resetSpin();
    }

    public void RunWager() {
        _wagerRun = true;
        _wagerseque = new Sequence();

        for (int i = 0; i < 4; i++) {
            _wagerseque.Append(HOTween.To(gameObject.transform, 0.1f,
                new TweenParms().Prop("localEulerAngles",
                    new Vector3(0.0f, 90, 0.0f),
                    true).Ease(EaseType.Linear)
                    .OnStepComplete(UpdateWagerPlate)));
        }

        _wagerseque.Append(HOTween.To(gameObject.transform, 0.0f,
            new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))
                .OnComplete(WagerLoopComplete)));

        // -1 repeats the four quarter-turns until UpdateWagerPlate lowers the loop count;
        // WagerLoopComplete fires at the end of each pass.
        _wagerseque.loops = -1;
        _wagerseque.Play();
    }

    public void StopWager() {
        // Only clears the flag; the plate keeps turning until a later quarter-turn lands a face on
        // position 3.
        _wagerRun = false;
    }

    private void WagerLoopComplete() {
        // Acts only once UpdateWagerPlate has set state 2; on earlier passes it returns and the
        // loop continues.
        if (_runState != 2)
            return;

        if (_wagerseque != null) {
            _wagerseque.Pause();
            _wagerseque.Kill();
            _wagerseque = null;
        }

        _sequence = new Sequence();
        _sequence.Append(HOTween.To(gameObject.transform, 0.3f,
            new TweenParms().Prop("localEulerAngles",
                new Vector3(0.0f, 270f, 0.0f),
                true).Ease(EaseType.Linear)
                .OnComplete(WagerAniStop)));
        _sequence.Play();
    }

    protected void WagerAniStop() {
        _wagerRun = false;
        if (_sequence != null) {
            _sequence.Pause();
            _sequence.Kill();
            _sequence = null;
        }

        // Same rest pose as resetSpin, except that item 1 shows the result frame.
        gameObject.transform.localEulerAngles = new Vector3(0, 0, -90f);
        atc[1].setPlate(_slotType, _endFrame);
        for (int i = 0; i < 4; i++) {
            atc[i].plate_position = i;
        }
        getWagerManager.Stop();
    }

    private void UpdateWagerPlate() {
        if (_runState == 2)
            return;

        for (int i = 0; i < 4; i++) {
            // The next position wraps from 3 to 0 but is stored only on the stop branch, so with
            // positions 0 to 3 as resetSpin leaves them, the item at position 2 is the one that
            // takes _endFrame.
            int nextPosition = atc[i].plate_position;
            nextPosition++;
            if (nextPosition >= 4) {
                nextPosition = 0;
            }

            if (_wagerRun) {
                // Unity's integer Random.Range excludes _max, so faces come from _min to _max − 1.
                int sr = Random.Range(_min, _max);
                atc[i].setPlate(_slotType, sr);
            } else {
                if (nextPosition == 3) {
                    atc[i].plate_position = nextPosition;
                    atc[i].isFaceSide = true;
                    atc[i].setPlate(_slotType, _endFrame);
                    _runState = 2;
                    _wagerseque.loops = 1;
                } else {
                    int sr = Random.Range(_min, _max);
                    atc[i].setPlate(_slotType, sr);
                }
            }
            _lastEulerAngle = Mathf.Round(transform.localEulerAngles.y);
        }
    }

    public override void resetSpin() {
        _runState = 0;
        _curTrun = 0;
        _isStopPressed = false;
        for (int i = 0; i < 4; i++) {
            atc[i].resetPlate();
        }
        gameObject.transform.localEulerAngles = new Vector3(0, 0, -90f);
        for (int i = 0; i < 4; i++) {
            atc[i].plate_position = i;
        }
    }
}
