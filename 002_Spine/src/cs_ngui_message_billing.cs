/*
 * Plays a bonus settlement panel for the pachislot game, then lets the player share or close it.
 * V_Create zeroes the three number textures and places the plane at y 600. After a 0.5 s delay the
 * plane tweens to (0, -14, 0) over 0.5 s, and the icon is set when that tween starts. On arrival
 * the bonus, extra bonus and total scroll up, and a delayed empty tween calls hideCoin after 2 s
 * to show the buttons. Either button ends in clearBilling, which resets the game's numbers and
 * clears the message.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;


/// <summary>
/// 16.02.16 更換 百家 比倍 遊戲的訊息視窗
/// 產生自ngui_manager
/// </summary>
public sealed class cs_ngui_message_billing : cs_ngui_base
{
    private GameObject _btn_enter = null;
    private GameObject _btn_x = null;


    private Transform _billing_target = null;

    /// <summary>
    /// 紅利
    /// </summary>
    private double _bonus;
    /// <summary>
    /// 鉅額獎
    /// </summary>
    private double _sbonus;
    /// <summary>
    /// 總金額
    /// </summary>
    private double _total_money;
    /// <summary>
    /// 皮卡秋獎勵UI
    /// </summary>
    private cs_pachislot_score_texture bonusAni;
    /// <summary>
    /// 皮卡秋鉅額獎勵UI
    /// </summary>
    private cs_pachislot_score_texture sbonusAni;
    /// <summary>
    /// 皮卡秋總金額UI
    /// </summary>
    private cs_pachislot_score_texture totalmoneyAni;
    /// <summary>
    /// 皮卡秋圖樣
    /// </summary>
    private UISprite changeTexture;
    public cs_ngui_message_billing(double bonus, double sbonus, double total_money)
        : base(true)
    {
        _prefabName = "message/panel_message_billing";
        _pixelPerfect = false;
        _bonus = bonus; //紅利
        _sbonus = sbonus;//額外獎勵
        _total_money = total_money;//總獎勝
    }

    override protected void V_Create()
    {
        _btn_enter = bindGameObject("button_enter");
        _btn_x = bindGameObject("button_x");

        _billing_target = bindGameObject("Billing_Plane").GetComponent<Transform>();
        _billing_target.transform.localPosition = new Vector3(0, 600, 0);

        bonusAni = _panelGameObj.transform.Find("Billing_Plane/Base/Bonus").GetComponent<cs_pachislot_score_texture>();
        sbonusAni = _panelGameObj.transform.Find("Billing_Plane/Base/S_Bonus").GetComponent<cs_pachislot_score_texture>();
        totalmoneyAni = _panelGameObj.transform.Find("Billing_Plane/Base/Money").GetComponent<cs_pachislot_score_texture>();

        // init and showNumTexture with 0 make every counter start from zero before its scroll.
        bonusAni.init(0);
        sbonusAni.init(0);
        totalmoneyAni.init(0);
        bonusAni.showNumTexture(0);
        sbonusAni.showNumTexture(0);
        totalmoneyAni.showNumTexture(0);

        changeTexture = bindSprite("Billing_Plane/Base/Icon");
        _btn_enter.SetActive(false);
        _btn_x.SetActive(false);
        setOrder(DefNguiOrder.MESSAGE);
        // In FULL mode the whole panel shifts to x 200 and scales by 1.22 on x and y.
        if (cs_pachiSlot_main.getInstance.FULL)
        {
            _panelGameObj.transform.localPosition = new Vector3(200, 0, 0);
            _panelGameObj.transform.localScale = new Vector3(1.22f, 1.22f, 1);
        }
        playBillingAni();
    }

    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (NguiEventType.onClick == e.evnetType)
        {
            // Without a login the panel closes; with publish permission it posts and then closes;
            // otherwise it requests permission and stays open.
            if (e.fromGameObj.Equals(_btn_enter))
            {
                cs_game_social gs = cs_main.getInstance.getCsGs;
                //先login facebook
                if (!gs.isFacebookLogin())
                {
                    clearBilling();
                    return true;
                }


                if (gs.checkPublishPermissions())
                {
                    gs.postImageToSN();
                    clearBilling();
                }
                else
                {
                    gs.LogInWithPublishPermissions();
                }
            }
            else if (e.fromGameObj.Equals(_btn_x))
            {
                clearBilling();
            }

            return true;
        }

        return false;
    }

    override protected void V_postVisible(bool isVisible)
    {
        if (isVisible == true)
        { }
    }

    override protected void V_Destroy()
    { }
    #region 播放計算紅利動畫

    /// <summary>
    /// tween移至視野內(中央)
    /// </summary>
    private void playBillingAni()
    {
        TweenParms parms1 = new TweenParms();
        parms1.Prop("localPosition", new Vector3(0, -14, 0));
        parms1.OnStart(initIcon);
        parms1.Ease(EaseType.Linear);
        parms1.Delay(0.5f);
        parms1.OnComplete(scoreAni);
        HOTween.To(_billing_target, 0.5f, parms1);
    }

    /// <summary>
    /// 設定變換icon
    /// </summary>
    private void initIcon()
    {
        // A BillingIcon of 0 picks a random icon: Random.Range with ints excludes the maximum, so
        // the result is 1 to 5 and the sprite p1 to p5. A BillingIcon of 3 gives p3.
        int iconNumber = cs_pachiSlot_main.getInstance.BillingIcon;
        if (iconNumber == 0)
        {
            iconNumber = Random.Range(1, 6);

        }

        changeTexture.spriteName = "p" + iconNumber;
        changeTexture.MakePixelPerfect();
    }

    /// <summary>
    /// 分數動畫
    /// </summary>
    private void scoreAni()
    {
        float time = 0;
        float lTime = 0;
        float plusTime = 1;
        float zeroTime = Random.Range(1.2f, 1.5f);

        // The smaller of bonus and extra bonus finishes in 1 s and the larger in a random 1.2 to
        // 1.5 s; when the two are equal the bonus gets the longer time. Example: bonus 100 and
        // extra 300 make fixedScore -200, so the bonus takes 1 s.
        double fixedScore = _bonus - _sbonus;
        if (fixedScore < 0)
        {
            time = plusTime;
            lTime = zeroTime;
        }
        else
        {
            time = zeroTime;
            lTime = plusTime;
        }

        bonusAni.playScrollTexture(_bonus, time, true);
        sbonusAni.playScrollTexture(_sbonus, lTime, true);
        totalmoneyAni.playScrollTexture(_total_money, 2f, true);

        TweenParms parms1 = new TweenParms();
        parms1.Prop("localPosition", new Vector3(0, -14, 0));
        parms1.Ease(EaseType.Linear);
        parms1.Delay(2f);
        parms1.OnComplete(hideCoin);
        // With zero duration and a 2 s delay this tween acts as a timer. It targets the position
        // the plane already has and calls hideCoin as the 2 s total scroll ends.
        HOTween.To(_billing_target, 0, parms1);
    }

    private void clearBilling()
    {
        // The pachislot UI numbers are cleared before the message is removed.
        cs_pachiSlot_main.getInstance.clearUINum();
        cs_main.getInstance.getCsMM.clearMessage();
    }

    public void hideCoin()
    {
        cs_main.getInstance.getCsGs.screenPostImage();

        _btn_enter.SetActive(true);
        _btn_x.SetActive(true);
    }
    #endregion
}
