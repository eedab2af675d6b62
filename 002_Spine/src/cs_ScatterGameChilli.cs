/*
 * Runs the chilli free-spin bonus wheel. OnInit stores the free-spin count, a multiplier count and
 * a one-based multiplier type, and OnCreate registers this game through GameStateSubject with
 * SET_BONUS_GAME. InitWheelUI must be called before OnStarGame. OnStarGame slides the wheel in,
 * works out where the inner and outer rings must stop, and passes the count and type to the chilli
 * slot manager's doBeforeFreeSpin. A spin-button click ends the game, and OnEnd spins both rings
 * with an overshoot and rebound, flashes the selection frame, slides the wheel back and plays the
 * character animations. OnReset unlocks the button and hides the wheel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;


public class cs_ScatterGameChilli : cs_AbstructScatterGame
{
    #region Private Fields

    /// <summary>
    /// Maps a multiplier count to the inner-ring slots (45° each, eight in all) that show it. Only
    /// counts 2, 3 and 4 are keys, so any other count throws in OnStarGame.
    /// </summary>
    private readonly Dictionary<int, int[]> MULTI_COUNT_POS = new Dictionary<int, int[]> { { 2, new int[] { 2, 5, 7 } }, { 3, new int[] { 1, 4, 6 } }, { 4, new int[] { 0, 3 } } };
    /// <summary>
    /// Indexed by the zero-based multiplier type to give its outer-ring slot. This allows types 0
    /// to 7, which means the server value passed to OnInit must be 1 to 8.
    /// </summary>
    private readonly int[] MULTI_TYPE_POS = { 2, 3, 1, 0, 6, 7, 5, 4 };
    /// <summary>
    /// Degrees each ring spins past its target before the 0.2 s rebound tween settles it.
    /// </summary>
    private const float EXTRA_ANGLE = 5f;
    /// <summary>
    /// Full turns added to each ring's target so the spin visibly goes around twice before
    /// stopping.
    /// </summary>
    private const int ROTATE_CIRCLE = 2;

    /// <summary>
    /// Shared argument list. It first carries this game for the SET_BONUS_GAME notification, then
    /// is cleared and refilled with the count and type for doBeforeFreeSpin.
    /// </summary>
    private ArrayList _send_infos;

    private GameObject _line_obj;

    /// <summary>
    /// Wheel position captured in InitWheelUI. OnEnd tweens the wheel back to it at the end.
    /// </summary>
    private Vector3 _wheel_original_pos;

    private GameObject _wheel_root = null;
    private UILabel _wheel_free_spin_num_label = null;
    private Transform _wheel_circle_in = null;
    private Transform _wheel_circle_out = null;
    private UIButton _wheel_spin_btn = null;
    private TweenScale _wheel_spin_ani = null;
    private UISprite _wheel_select_frame = null;

    private int _free_spin_times;
    private int _multi_count;
    private int _multi_Type;

    private float _total_rotate_angle;
    /// <summary>
    /// Absolute Z targets computed in OnStarGame and consumed by the OnEnd tweens. The inner ring
    /// turns negatively and the outer ring positively.
    /// </summary>
    private float _final_ang_in_Z;
    private float _final_ang_out_Z;

    private cs_slot_manager_chilli _cs_slot_chilli_mgr = null;
    private Animation _man_ani;

    private bool locked;

    #endregion

    #region Awake

    private void Awake()
    {

    }

    #endregion

    #region Override Methods

    protected override void OnInit() { }
    /// <summary>
    /// Argument order is free-spin times, multiplier count, then multiplier type. The type is
    /// shifted to zero-based here for MULTI_TYPE_POS.
    /// </summary>
    protected override void OnInit(ArrayList args)
    {
        _free_spin_times = (int)args[0];
        _multi_count = (int)args[1];
        _multi_Type = (int)args[2] - 1;
    }

    protected override void OnCreate()
    {
        if (_cs_slot_chilli_mgr == null)
        {
            // The slot manager is looked up by path from the parent. If it is not found the field
            // stays null, and OnStarGame's doBeforeFreeSpin call then fails.
            Transform tmp = transform.parent.Find("slot_main_game/slot_game_0/panel_slot_kind_chilli(Clone)");
            if (tmp != null)
            {
                _cs_slot_chilli_mgr = tmp.GetComponent<cs_slot_manager_chilli>();
            }
        }

        _send_infos = new ArrayList();
        _send_infos.Add(this);

        GameStateSubject.Instance.SubjectNotify(notifyCommand.SET_BONUS_GAME, _send_infos);
    }

    /// <summary>
    /// Caches the wheel's parts by child path. It must run before OnStarGame, OnEnd and OnReset,
    /// which all use these fields.
    /// </summary>
    public void InitWheelUI(GameObject wheelRoot, GameObject lineObj)
    {
        _line_obj = lineObj;
        _wheel_root = wheelRoot;
        _wheel_original_pos = wheelRoot.transform.localPosition;
        _wheel_circle_in = wheelRoot.transform.Find("wheel_circle_in");
        _wheel_circle_out = wheelRoot.transform.Find("wheel_circle_out");
        _wheel_spin_btn = wheelRoot.transform.Find("wheel_spin_btn").GetComponent<UIButton>();
        _wheel_spin_ani = wheelRoot.transform.Find("wheel_spin_btn/Background").GetComponent<TweenScale>();
        _wheel_free_spin_num_label = wheelRoot.transform.Find("free_spin_times_bg/free_spin_times_num").GetComponent<UILabel>();
        _wheel_select_frame = wheelRoot.transform.Find("wheel_select/frame").GetComponent<UISprite>();
        _man_ani = wheelRoot.transform.Find("man/3Dmodel/fbx_s04_01").GetComponent<Animation>();
    }

    protected override IEnumerator OnStarGame()
    {
        Sequence startSeq = new Sequence(new SequenceParms().AutoKill(true));
        // Two-step slide: 0.6 s down to y = -50, then 0.15 s to y = -3. The wheel is activated 0.1
        // s after the sequence starts.
        startSeq.Append(HOTween.To(_wheel_root.transform, 0.6f, new TweenParms().Prop("localPosition", new Vector3(0, -50, 0)).Ease(EaseType.Linear)));
        startSeq.Append(HOTween.To(_wheel_root.transform, 0.15f, new TweenParms().Prop("localPosition", new Vector3(0, -3, 0)).Ease(EaseType.Linear)));
        startSeq.Play();
        yield return new WaitForSeconds(0.1f);
        _wheel_root.SetActive(true);

        _wheel_free_spin_num_label.text = _free_spin_times.ToString();

        // Inner ring starts at 45° and outer ring at 90°. The OnEnd tweens then run from these
        // angles to the precomputed targets.
        _wheel_circle_in.eulerAngles = new Vector3(0f, 0f, 45f);

        int[] positions = MULTI_COUNT_POS[_multi_count];
        // Picks one of the matching slots at random. For example, count 2 may land on slot 5,
        // giving a target of -(2·360 + 5·45) = -945°.
        int pos = positions[UnityEngine.Random.Range(0, positions.Length)];

        _final_ang_in_Z = ((ROTATE_CIRCLE * 360) + (pos * 45f)) * -1;

        // For example, a type argument of 1 becomes index 0, which gives slot 2 and an outer
        // target of 2·360 + 2·45 = 810°.
        pos = MULTI_TYPE_POS[_multi_Type];
        _final_ang_out_Z = (ROTATE_CIRCLE * 360) + (pos * 45f);
        _wheel_circle_out.eulerAngles = new Vector3(0f, 0f, 90f);

        yield return new WaitForSeconds(0.65f);

        // The line object stays hidden during the bonus. OnEnd shows it again after the last
        // animation.
        _line_obj.SetActive(false);

        _wheel_spin_ani.enabled = true;
        _send_infos.Clear();
        _send_infos.Add(_multi_count);
        _send_infos.Add(_multi_Type);
        // The manager receives the multiplier count and the zero-based type.
        _cs_slot_chilli_mgr.doBeforeFreeSpin(_send_infos);
    }

    protected override void OnPlay() { }
    protected override void OnClose() { }

    protected override void OnTouchActionDown(GameObject obj, TouchDownEvtArg e) { }

    /// <summary>
    /// The locked flag stops repeated clicks from ending the game twice. OnSkip also sets it, so a
    /// click after a skip is ignored.
    /// </summary>
    public void OnWheelSpinBtnClick()
    {
        if (locked)
        {
            return;
        }
        locked = true;

        _wheel_spin_btn.isEnabled = false;

        _wheel_spin_ani.enabled = false;
        // Turns off the button pulse and restores the scale it may have stopped at mid-tween.
        _wheel_spin_ani.transform.localScale = Vector3.one;

        StopSkipPlay();

        // The wheel result is always the default result order here. The spin only animates toward
        // angles already chosen in OnStarGame.
        GameResult = GetDefaultGameResult();

        End();
    }

    /// <summary>
    /// Disables the button exactly as a click does, without choosing a result or calling End
    /// itself.
    /// </summary>
    protected override IEnumerator OnSkip()
    {
        locked = true;

        _wheel_spin_btn.isEnabled = false;

        _wheel_spin_ani.enabled = false;
        _wheel_spin_ani.transform.localScale = Vector3.one;

        yield break;
    }

    protected override IEnumerator OnEnd(ScatterGameResult gameScript)
    {
        Sequence sequenceIn = new Sequence(new SequenceParms().AutoKill(true));
        // Eases the inner ring to 5° beyond its target. For -945° that is -950°.
        sequenceIn.Append(HOTween.To(_wheel_circle_in, 2f, new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, _final_ang_in_Z - EXTRA_ANGLE)).Ease(EaseType.EaseOutCirc)));

        // The rebound target is folded into (0, 360]. C# % keeps the dividend's sign, so -945 %
        // 360 = -225, which becomes 135°, the same orientation as -945°.
        float reboundAngle = _final_ang_in_Z % 360f;
        if (reboundAngle <= 0f)
        {
            reboundAngle += 360f;
        }
        sequenceIn.Append(HOTween.To(_wheel_circle_in, 0.2f, new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, reboundAngle)).Ease(EaseType.Linear)));

        Sequence sequenceOut = new Sequence(new SequenceParms().AutoKill(true));
        sequenceOut.Append(HOTween.To(_wheel_circle_out, 2f, new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, _final_ang_out_Z + EXTRA_ANGLE)).Ease(EaseType.EaseOutCirc)));
        // The outer rebound uses 810 % 360 = 90° for the example above. When that step completes,
        // the selection frame is shown.
        sequenceOut.Append(HOTween.To(_wheel_circle_out, 0.2f, new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, _final_ang_out_Z % 360f)).Ease(EaseType.Linear).OnStepComplete(ShowWheelSelectFrame)));

        // Alternates the frame sprite between frame_0 and frame_1 ten times at 0.2 s each,
        // blinking for 2 s.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                sequenceOut.Append(HOTween.To(_wheel_select_frame, 0.2f, new TweenParms().Prop("spriteName", string.Format("frame_{0}", j))));
            }
        }

        // A zero-length step to Vector3.zero hides the frame on completion. The wheel then slides
        // back to its original position over 0.5 s.
        sequenceOut.Append(HOTween.To(_wheel_root.transform, 0, new TweenParms().Prop("localPosition", Vector3.zero).OnStepComplete(HideWheelSelectFrame)));
        sequenceOut.Append(HOTween.To(_wheel_root.transform, 0.5f, new TweenParms().Prop("localPosition", _wheel_original_pos)));

#region Animation
        // The character animations run on fixed waits alongside the ring tweens, and the coroutine
        // finishes about 4.7 s after it starts.
        _man_ani.Play("open");
#endregion
        yield return new WaitForSeconds(0.1f);

        sequenceIn.Play();
        sequenceOut.Play();

        cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("freespin_bonus_{0}", 1), false);
        yield return new WaitForSeconds(0.1f);

        _man_ani.Play("open_idle");
        yield return new WaitForSeconds(2f);

        _man_ani.Play("back");
        yield return new WaitForSeconds(0.3f);

        _man_ani.Play("idle");
        yield return new WaitForSeconds(2.2f);

        _line_obj.SetActive(true);
    }

    private void ShowWheelSelectFrame()
    {
        _wheel_select_frame.gameObject.SetActive(true);
    }

    private void HideWheelSelectFrame()
    {
        _wheel_select_frame.gameObject.SetActive(false);
    }

    /// <summary>
    /// Called between rounds so the next OnStarGame starts with an enabled button and a hidden
    /// wheel.
    /// </summary>
    protected override void OnReset()
    {
        locked = false;

        _wheel_spin_btn.isEnabled = true;
        _wheel_root.SetActive(false);
    }

    protected override ScatterGameResult GetDefaultGameResult()
    {
        return GetGameResult(DefaultResultOrder);
    }

    protected override IEnumerator CheckSkipStart()
    {
        // Auto-skips only while auto spin is on, the skip message and the fifth skip flag are set,
        // and the delay is positive. It waits that many seconds before SkipPlay.
        if(cs_main.getInstance.getCsGc.AutoSpinSwitch &&
            cs_main.getInstance.getCsGc.isAutoSpinSkipMsg &&
            cs_main.getInstance.getCsGc.isAutoSpinSkip[4] &&
            cs_main.getInstance.getCsGc.BonusGameStartSkipTime > 0
            )
        {
            yield return new WaitForSeconds(cs_main.getInstance.getCsGc.BonusGameStartSkipTime);
            SkipPlay();
        }
        yield break;
    }

    public override void PlayGameBGM()
    {
        cs_main.getInstance.getCsAudioM.playBGMusic(11);
    }
    #endregion
}
