/*
 * Animates 49 lottery balls moving at random inside a round glass box, then draws one out. Each
 * ball runs a chain of HOTween moves: every tween's OnComplete calls ContinueTween with the ball
 * index, which starts the next random move, so the balls keep moving after Show. GetNum stores the
 * chosen index in getNum and starts the chain GetNum, UpNum, RollNum, OutNum, which moves that
 * ball to a fixed point, lifts it and rolls it along a curve through the EllipseY property. Every
 * step of that chain reads getNum, so GetNum must be called first.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

/// <ul>
/// <li> 抽獎說明的 popup
/// <ul>
public class cs_ngui_lottery_drawingshow : cs_ngui_base
{
    #region constant data
    const int INNER_BACK_DEPTH = 31;
    const int INNER_FRONT_DEPTH = 33;
    const int OUT_DEPTH = 41;
    /// <summary>
    /// Largest distance of a random target from the box centre; random targets lie between 125 and
    /// this value.
    /// </summary>
    const int RADIUS = 205;
    const int ALL_NUM = 49;
    #endregion

    #region prefab game object

    #endregion

    #region data
    private bool test = false;

    private GameObject[] ball = new GameObject[ALL_NUM];
    private Tweener[] ballTween = new Tweener[ALL_NUM];
    private int getNum = -1;
    /// <summary>
    /// Current y of the drawn ball on its curved path, driven through EllipseY.
    /// </summary>
    float ellipseY = 281;

    #endregion

    public cs_ngui_lottery_drawingshow(string prefab_name)
        : base(msg: false, bundle: false)
    {
        Debug.Log("cs_ngui_paytable_lottery(" + prefab_name + ")");
        _prefabName = "inGameLottery/" + prefab_name;
        _pixelPerfect = false;
    }

    protected override void V_Create()
    {
        for (int i = 0; i < ALL_NUM; i++)
        {
            ball[i] = bindGameObject("glass_box/ball/ball" + (i + 1));
        }

        setOrder(DefNguiOrder.LOTTERY_DRAWING_SHOW);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Clicks are consumed with no other effect.
            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void Init()
    {
        Hide();
    }

    public void Show()
    {
        _panelGameObj.SetActive(true);
        // Each Show starts fresh tweens for all balls, killing any still running.
        for (int i = 0; i < ALL_NUM; i++)
        {
            Debug.Log(i);
            NewTween(i);
        }
    }

    public void Hide()
    {
        _panelGameObj.SetActive(false);
    }

    public void ContinueTween(TweenEvent parms)
    {
        int num = (int)(((object[])parms.parms)[0]);
        NewTween(num);
    }

    public void NewTween(int i)
    {
        // With two int arguments, Random.Range returns an int from 125 to 204.
        float r = Random.Range(125, RADIUS);

        float angle = (Random.value * Mathf.PI * 2);
        Vector3 t = new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), 0);

        // A target below the ball is moved to the rim, and its angle is halved toward 3π/2, the
        // bottom of the circle. Example: angle π becomes (π − 1.5π)/2 + 1.5π = 1.25π.
        if (t.y < ball[i].transform.localPosition.y)
        {
            r = RADIUS;
            angle = (angle - Mathf.PI * 3 / 2) / 2 + Mathf.PI * 3 / 2;
            t = new Vector3(r * Mathf.Cos(angle), r * Mathf.Sin(angle), 0);
        }

        // The duration gives a fixed speed of 820 units per second. Easing is InSine for moves
        // down and OutSine for moves up.
        float time = Vector3.Distance(t, ball[i].transform.localPosition) / 820;
        EaseType easytype = (t.y < ball[i].transform.localPosition.y) ? EaseType.EaseInSine : EaseType.EaseOutSine;

        ball[i].GetComponent<UISprite>().depth = Random.value > 0.5 ? INNER_BACK_DEPTH : INNER_FRONT_DEPTH;

        // Killing the old tween first keeps two tweens from driving the same transform.
        if (!ReferenceEquals(ballTween[i], null))
        {
            ballTween[i].Pause();
            ballTween[i].Kill();
        }

        // OnComplete passes i, which ContinueTween reads back as parms[0] to keep this ball
        // moving.
        ballTween[i] = HOTween.To(ball[i].transform, time, new TweenParms()
                    .Prop("localPosition", t)
                    .Ease(easytype)
                    .OnComplete(ContinueTween, i));
    }

    public void GetNum(int i)
    {
        getNum = i;
        if (!ReferenceEquals(ballTween[getNum], null))
        {
            ballTween[getNum].Pause();
            ballTween[getNum].Kill();
        }

        // This stops the ball's random movement and moves it to a fixed point in 0.1 s. UpNum then
        // lifts it to y 281, the y that RollNum starts the curve from.
        ballTween[getNum] = HOTween.To(ball[getNum].transform, 0.1f, new TweenParms()
                    .Prop("localPosition", new Vector3(5.999817f, 127.7601f, 0))
                    .Ease(EaseType.Linear)
                    .OnComplete(UpNum));
    }

    public void UpNum()
    {
        if (!ReferenceEquals(ballTween[getNum], null))
        {
            ballTween[getNum].Pause();
            ballTween[getNum].Kill();
        }

        ballTween[getNum] = HOTween.To(ball[getNum].transform, 0.1f, new TweenParms()
                    .Prop("localPosition", new Vector3(5.999817f, 281.0001f, 0))
                    .Ease(EaseType.Linear)
                    .OnComplete(RollNum));
    }

    public float EllipseY
    {
        get
        {
            return ellipseY;
        }
        set
        {
            ellipseY = value;
            // Computes x = sqrt(362404 − 1.3664021 × (y − 23)²). For example, y 281 gives about
            // 521 and y 234 about 549.
            float newX = Mathf.Pow((ellipseY * ellipseY - 2 * 23 * ellipseY + 23 * 23) * -1.3664021f + 362404f, 0.5f);
            ball[getNum].transform.localPosition = new Vector3(newX, ellipseY, 0);
        }
    }

    public void RollNum()
    {
        ellipseY = 281;
        // RollNum sets the field rather than the property, so resetting the start value does not
        // move the ball. The tween then drives EllipseY down by 47 to 234 through the setter,
        // which places the ball each step.
        ballTween[getNum] = HOTween.To(this, 0.1f, new TweenParms()
            .Prop("EllipseY", 281 - 47)
            .Ease(EaseType.Linear)
            .OnComplete(OutNum));
    }

    public void OutNum()
    {
    }
}
