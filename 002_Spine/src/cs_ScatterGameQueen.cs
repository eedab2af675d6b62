/*
 * A pick-a-pyramid bonus. Four pyramids drop in 0.3 s apart and then pulse in a loop. Each landing
 * places a smoke puff 50 units below that pyramid and makes the camel hop. A pyramid's OnTouchDown
 * sets the game result from its number, plays a squash tween and a sound, and adds the tween's
 * length to the touch's waiting time. The first touch is locked in and ends the game one second
 * after that waiting time. Skipping, or asking for the default result, picks the fourth pyramid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ScatterGameQueen : cs_AbstructScatterGame
{
    #region Private Enum

    /// <summary>
    /// Sound id passed to game.PlaySound when a pyramid is chosen.
    /// </summary>
    private enum SoundType
    {
        PYRAMID_SELECTED = 1
    }

    #endregion

    #region Inner Class
    /// <summary>
    /// One selectable pyramid with three tweens built once in Create: a drop-in, a touch squash and
    /// an endless pulse. Its 1-based number sets both its fall speed and its payout.
    /// </summary>
    public class Pyramid : ScatterGameObjectController
    {
        #region Public varibale
        public enum EffectType
        {
            EnterGame = 0,
            OnClick = 1,
            Ready = 2
        }

        /// <summary>
        /// Raised when the drop tween reaches the pyramid's resting position, before the small
        /// bounce.
        /// </summary>
        public delegate void OnPyramidFallHandler(Pyramid target);
        #endregion

        #region Private varibale
        #region HotweenComponent

        /// <summary>
        /// Built only once, with autoKillOnComplete off, so Play can Restart them every round.
        /// </summary>
        private Holoville.HOTween.IHOTweenComponent pyramidDown;
        private Holoville.HOTween.IHOTweenComponent pyramidTouch;
        private Holoville.HOTween.IHOTweenComponent pyramidScale;

        #endregion
        #endregion

        #region Event
        public event OnPyramidFallHandler OnPyramidFall;
        #endregion

        #region Constructor

        public Pyramid(cs_ScatterGameBase game, GameObject assignedObj, int pyramidNumber) : base(game, assignedObj)
        {
            this.PyramidNumber = pyramidNumber;
        }
        #endregion

        #region Property
        public int PyramidNumber
        {
            get; private set;
        }

        /// <summary>
        /// World-space position, used to place the smoke under the pyramid.
        /// </summary>
        public Vector3 Position
        {
            get { return go.transform.position; }
        }

        #endregion

        #region Inherit abstructGameObject

        /// <summary>
        /// Must run while the object sits at its resting spot, because CreatePyramidDown records
        /// the current localPosition as the landing point. The object stays hidden until the drop
        /// tween shows it.
        /// </summary>
        public override void Create()
        {
            CreatePyramidDown();
            CreatePyramidTouch();
            CreatePyramidScale();
            go.SetActive(false);
        }
        /// <summary>
        /// Restores scale 1, because the touch tween leaves it at 0.8 and the pulse can be paused
        /// mid-scale.
        /// </summary>
        public override void Reset()
        {
            go.SetActive(false);
            go.transform.localScale = new Vector3(1, 1, 1);
        }

        public override void End()
        {
            Stop();
        }

        public override void OnTouchDown(TouchDownEvtArg e)
        {
            // The result is set on the game before the effect plays. The click tween's 0.2 s is
            // then added to e.WaitingTime, so callers can delay End until the squash ends.
            game.GameResult = GetGameResult();
            e.WaitingTime += Play(EffectType.OnClick);
            game.PlaySound((int)SoundType.PYRAMID_SELECTED);
        }
        #endregion

        #region Public Method
        public ScatterGameResult GetGameResult()
        {
            // Payouts by number: 2 gives ×3 with 15 spins, 3 gives ×5 with 10, 4 gives ×10 with 5,
            // and any other number, including 1, gives ×2 with 20.
            switch(PyramidNumber)
            {
                case 2: return new ScatterGameResult { multiplier = 3, spinTimes = 15 };
                case 3: return new ScatterGameResult { multiplier = 5, spinTimes = 10 };
                case 4: return new ScatterGameResult { multiplier = 10, spinTimes = 5 };
                default: return new ScatterGameResult { multiplier = 2, spinTimes = 20 };
            }
        }

        public float Play(EffectType effect)
        {
            return Play((int)effect);
        }

        /// <summary>
        /// Returns the started tween's duration in seconds. An unknown effect plays nothing and
        /// returns 0.
        /// </summary>
        public override float Play(int effect = 0)
        {
            Holoville.HOTween.IHOTweenComponent tween;

            switch ((EffectType)effect)
            {
                case EffectType.EnterGame:
                    tween = pyramidDown;
                    break;
                case EffectType.OnClick:
                    // The pulse and the squash both tween localScale, so the looping pulse is
                    // paused first to keep it from fighting the squash.
                    pyramidScale.Pause();
                    tween = pyramidTouch;
                    break;
                case EffectType.Ready:
                    tween = pyramidScale;
                    break;
                default:
                    return 0;
            }
            tween.Restart();
            return tween.duration;
        }

        public void Stop()
        {
            // The pulse is paused only if it has been started. The object is then hidden either
            // way.
            if (pyramidScale != null && pyramidScale.hasStarted)
            {
                pyramidScale.Pause();
            }
            go.SetActive(false);
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Fall duration in seconds by number. Numbers outside 1 to 4 return 0, so the pyramid
        /// lands instantly.
        /// </summary>
        private float GetFallDownTime()
        {
            switch (PyramidNumber)
            {
                case 1:
                case 2:
                    return 0.05f;
                case 3:
                    return 0.1f;
                case 4:
                    return 0.15f;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The drop sequence lifts the pyramid 400 units in zero time, falls to the origin, then
        /// bounces 10 units up and back over 0.1 s. For pyramid 4 the whole drop takes 0.15 + 0.1 =
        /// 0.25 s.
        /// </summary>
        private void CreatePyramidDown()
        {
            if (pyramidDown == null)
            {
                Vector3 originPosition;
                Holoville.HOTween.Sequence seq;
                originPosition = go.transform.localPosition;
                seq = new Holoville.HOTween.Sequence();
                // The object is activated when this zero-length lift completes, so it never
                // appears at the resting spot before falling.
                seq.Append(Holoville.HOTween.HOTween.To(go.transform, 0f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(originPosition.x, originPosition.y + 400f, originPosition.z)).OnComplete(() => { go.SetActive(true); })));
                seq.Append(Holoville.HOTween.HOTween.To(go.transform, GetFallDownTime(), new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(originPosition.x, originPosition.y, originPosition.z)).OnComplete(() => { if (OnPyramidFall != null) OnPyramidFall(this); })));
                seq.Append(Holoville.HOTween.HOTween.To(go.transform, 0.05f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(originPosition.x, originPosition.y + 10f, originPosition.z))));
                seq.Append(Holoville.HOTween.HOTween.To(go.transform, 0.05f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(originPosition.x, originPosition.y, originPosition.z))));
                seq.loops = 1;
                seq.autoKillOnComplete = false;
                pyramidDown = seq;
            }
        }

        private void CreatePyramidTouch()
        {
            if (pyramidTouch == null)
            {
                Holoville.HOTween.Sequence seq;
                seq = new Holoville.HOTween.Sequence();
                seq.Append(Holoville.HOTween.HOTween.To(go.transform, 0.1f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.3f, 1.3f, 1f))));
                seq.Append(Holoville.HOTween.HOTween.To(go.transform, 0.1f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(0.8f, 0.8f, 1f))));
                seq.loops = 1;
                seq.autoKillOnComplete = false;
                pyramidTouch = seq;
            }
        }

        /// <summary>
        /// Scales to 1.03 and back over 1 s, then holds 0.5 s. loops = -1 repeats it until Stop or
        /// a click pauses it.
        /// </summary>
        private void CreatePyramidScale()
        {
            if (pyramidScale == null)
            {
                Holoville.HOTween.Sequence seq;
                seq = new Holoville.HOTween.Sequence();
                seq.Append(Holoville.HOTween.HOTween.To(go.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1.03f, 1.03f, 1f))));
                seq.Append(Holoville.HOTween.HOTween.To(go.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))));
                seq.AppendInterval(0.5f);
                seq.loops = -1;
                seq.autoKillOnComplete = false;
                pyramidScale = seq;
            }
        }
        #endregion
    }

    /// <summary>
    /// A one-shot sprite animation that hides itself when its animation completes.
    /// </summary>
    public class Smoke : ScatterGameObjectController
    {
        #region Constructor
        public Smoke(cs_ScatterGameBase game, GameObject assignedObj) : base(game, assignedObj)
        {
        }
        #endregion

        #region Public Method

        public void SetPos(Vector3 pos)
        {
            go.transform.position = pos;
        }

        #endregion

        #region Inherit abstructGameObject
        /// <summary>
        /// Hooks the completion callback so each Play leaves the smoke hidden afterwards.
        /// </summary>
        public override void Create()
        {
            this.ps.SetAnimCompleteDelegate(delegate (SpriteBase sprite)
            {
                go.SetActive(false);
            });
            this.go.SetActive(false);
        }
        public override void Reset()
        {
            this.go.SetActive(false);
        }
        public override float Play(int effect = 0)
        {
            this.go.SetActive(true);
            this.ps.PlayAnim(0);
            // Returns the length of the animation just started, in the sprite's own units.
            return this.ps.GetCurAnim().GetLength();
        }
        public override void End()
        {
            
        }
        public override void OnTouchDown(TouchDownEvtArg e)
        {
            
        }
        #endregion
    }

    /// <summary>
    /// Camel that switches to sprite frame 1 and hops 10 units up and back in 0.2 s whenever a
    /// pyramid lands.
    /// </summary>
    public class Camel : ScatterGameObjectController
    {
        #region Private varibale
        #region HotweenComponent

        private Holoville.HOTween.IHOTweenComponent pyramidDown;
        #endregion
        #endregion
        #region Constructor

        public Camel(cs_ScatterGameBase game, GameObject assignedObj) : base(game, assignedObj)
        {
        }
        #endregion
        #region Inherit abstructGameObject

        public override void Create()
        {
            this.CreatePyramidFullDownTween();
        }
        /// <summary>
        /// Restart replays the hop from the start, so overlapping landings do not stack offsets on
        /// the recorded origin.
        /// </summary>
        public override float Play(int effect = 0)
        {
            this.go.SetActive(true);
            ps.SetCurFrame(1);
            this.pyramidDown.Restart();
            return this.pyramidDown.duration;
        }
        /// <summary>
        /// Puts back frame 0. It does not hide the object or stop the hop.
        /// </summary>
        public override void Reset()
        {
            ps.SetCurFrame(0);
        }
        #endregion

        #region Private Method
        private void CreatePyramidFullDownTween()
        {
            if (this.pyramidDown == null)
            {
                Transform goT = go.transform;
                // The origin is captured once, when Create runs, and every hop returns to it.
                Vector3 originPosition = goT.localPosition;
                Holoville.HOTween.Sequence seq = new Holoville.HOTween.Sequence();
                seq.Append(Holoville.HOTween.HOTween.To(goT, 0.1f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(originPosition.x, originPosition.y + 10f, originPosition.z))));
                seq.Append(Holoville.HOTween.HOTween.To(goT, 0.1f, new Holoville.HOTween.TweenParms().Prop("localPosition", new Vector3(originPosition.x, originPosition.y, originPosition.z))));
                seq.loops = 1;
                seq.autoKillOnComplete = false;
                pyramidDown = seq;
            }
        }

        #endregion
        public override void End()
        {
            
        }

        public override void OnTouchDown(TouchDownEvtArg e)
        {
            
        }
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Index i holds the child named Pyramid_(i+1), whose number is i + 1.
    /// </summary>
    private Pyramid[] pyramids;
    private Smoke smoke;
    private Camel camel;
    /// <summary>
    /// Set only by GetDefaultGameResult.
    /// </summary>
    private Pyramid pyramidSelected;
    GameObject music;

    private bool locked;

    #endregion

    #region Override

        protected override void OnInit(){}

    protected override void OnCreate()
    {
        // HOTween is initialised before CreateGameObject, whose constructors run before any tween
        // is built in Create.
        Holoville.HOTween.HOTween.Init(true, true, true);
        CreateGameObject();
    }

    /// <summary>
    /// Drops start 0.3 s apart. The pulses begin only after the loop, 0.3 s after the last drop
    /// started, which outlasts the longest 0.25 s drop.
    /// </summary>
    protected override IEnumerator OnStarGame()
    {
        foreach (Pyramid pyramid in pyramids)
        {
            pyramid.Play(Pyramid.EffectType.EnterGame);
            yield return new WaitForSeconds(0.3f);
        }

        foreach (Pyramid pyramid in pyramids)
        {
            pyramid.Play((int)Pyramid.EffectType.Ready);
        }
    }

    protected override void OnPlay() { }
    protected override void OnClose() { }

    protected override void OnTouchActionDown(GameObject obj, TouchDownEvtArg e)
    {
        if (locked) { return; }
        // Only the first touch counts until OnReset clears the lock.
        locked = true;

        base.OnTouchActionDown(obj, e);

        // End waits for the squash time added to e plus one second.
        DelayCall(e.WaitingTime + 1f, () => { End(); });
    }

    protected override IEnumerator OnSkip()
    {
        // Simulates a touch on pyramid 4 with a fresh argument, then waits its 0.2 s squash plus
        // one second.
        TouchDownEvtArg e = new TouchDownEvtArg();
        pyramids[3].OnTouchDown(e);
        yield return new WaitForSeconds(e.WaitingTime + 1f);
    }

    protected override IEnumerator OnEnd(ScatterGameResult gameScript) { yield break; }

    protected override void OnReset() { locked = false; }

    protected override ScatterGameResult GetDefaultGameResult()
    {
        // The default pick is pyramid 4, which gives ×10 with 5 spins.
        pyramidSelected = pyramids[3];
        return pyramidSelected.GetGameResult();
    }
    #endregion

    #region PrivateMethod
    private void CreateGameObject()
    {
        // All parts are found by child name under _middle, so those names must match.
        smoke = new Smoke(this, _middle.transform.Find("Smoke").gameObject);
        camel = new Camel(this, _middle.transform.Find("Camel").gameObject);
        pyramids = new Pyramid[4];
        for (int i = 0; i < pyramids.Length; i++)
        {
            pyramids[i] = new Pyramid(this, _middle.transform.Find("Pyramid").Find("Pyramid_" + (i + 1)).gameObject, (i + 1));
            // Every pyramid's landing moves the same smoke and camel, so the four drops each
            // replay both effects.
            pyramids[i].OnPyramidFall += (Pyramid p) => {
                smoke.SetPos(p.Position - (new Vector3(0, 50, 0)));
                smoke.Play(0);
                camel.Play(0);
            };
        }
    }

    /// <summary>
    /// Maps a name such as "Pyramid_3" to pyramids[2] through its second '_' part. It returns null
    /// if that part is missing or not an integer, and a number outside 1 to 4 is out of range.
    /// </summary>
    private Pyramid GetPyramidByGameObj(GameObject go)
    {
        string[] args = go.name.Split('_');
        int index;
        if (args.Length >= 2 && int.TryParse(args[1], out index))
        {
            return pyramids[index - 1];
        }
        else
        {
            return null;
        }
    }



    #endregion
}
