/*
 * Shows a timed purchase offer: the coin amount with its bonus percentages, the price, how many
 * purchases remain, and a per-second countdown. Pressing buy closes the popup and starts the
 * in-app purchase only while both time and count remain. The popup also listens to the payment
 * observer and closes when it sends notification 1000. The countdown timer is started in V_Create
 * and stopped in V_Destroy.
 */
using System;
using UnityEngine;

public sealed class cs_ngui_message_luckypay : cs_ngui_base
{
    private GameObject _btn_cancel;
    private GameObject _btn_buy;

    private UILabel _label_coin;
    private UILabel _label_info;
    private UILabel _label_count;
    private UILabel _label_price;
    private UILabel _label_time;

    private string _imageName;

    private double _coin;
    private string _price;
    private int _buyBonus;
    private int _vipLevelBonus;

    private int _remainSec;
    private int _count;

    /// <summary>
    /// Each tick calls onDecSec, which decrements _remainSec and restarts the timer through
    /// setRemainSec.
    /// </summary>
    private PELMEVOTimer _timer = new PELMEVOTimer();

    public cs_ngui_message_luckypay(double coin, string price, int remainSec, int count, string imageName, int buyBonus, int vipLevelBonus)
        : base(true, false, null)
    {
        _prefabName = "message/panel_message_luckypay";
        _pixelPerfect = false;

        // The image name gets the language file suffix and a .jpg extension. For example, a base
        // name "a" with suffix "en" becomes "a_en.jpg".
        _imageName = string.Format("{0}_{1}.jpg", imageName, GMethod.getLanguageFileNameWithSpecialCase());

        _coin = coin;
        _price = price;

        _buyBonus = buyBonus;
        _vipLevelBonus = vipLevelBonus;

        _remainSec = remainSec;
        _count = count;

        // Registers for payment notifications, which V_OnNguiBridge handles.
        attachObesrvCb(PayMentObs.Instance);
    }

    protected override void V_Create()
    {
        GameObject _imageObj = bindGameObject("content/download");
        GameObject _remove = bindGameObject("remove");

        GameObject _reserve = bindGameObject("content/reserve");
        // The reserve part of the content is always hidden in this popup.
        _reserve.SetActive(false);

        _btn_cancel = bindGameObject("content/button_cancal");
        _btn_buy = bindGameObject("content/button_buy");

        _label_coin = bindLabel("content/label_coin");
        _label_coin.text = getTotalMoney();

        _label_info = bindLabel("content/label_info");
        _label_info.text = getInfoText();

        _label_count = bindLabel("content/label_count");
        _label_count.text = string.Empty + _count;

        _label_price = bindLabel("content/label_price");
        _label_price.text = _price;

        _label_time = bindLabel("content/label_time");

        createBunnyGirlInCircle(_remove, 29);

        // The download object carries the language-specific image name when it is handed to
        // showActivitiesBG.
        _imageObj.name = _imageName;

        cs_main.getInstance.getCsWS.showActivitiesBG(_imageObj);

        _timer.Elapsed += onDecSec;
        _timer.Interval = 1000; // 1000ms is one second
        _timer.Enabled = true;

        // Writes the first countdown label and restarts the timer at a 1 s interval.
        setRemainSec(_remainSec);

        setOrder(DefNguiOrder.MESSAGE);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_cancel))
            {
                EscapeHandle();
            }
            else if (e.fromGameObj.Equals(_btn_buy))
            {
                // The popup is cleared before the purchase starts. The purchase starts only if the
                // offer has time and count left, so an expired offer just closes.
                clearLuckyMenu();

                if (_remainSec > 0 && _count > 0)
                {
                    cs_main.getInstance.getCsIAP.Purchase(cs_main.getInstance.getCsIAP.ItemLuckyIDNow, -1);
                }
            }
            return true;
        }

        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.PAY_MENT)
        {
            // Payment notification 1000 closes the offer.
            if (notify_kind == 1000)
                clearLuckyMenu();
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible == false)
            return;
    }

    protected override void V_Destroy()
    {
        // Stopping and closing the timer means no tick can run against a destroyed panel.
        _timer.Stop();
        _timer.Close();
    }

    public override void EscapeHandle()
    {
        GMethod.hideMsg(
            _panelGameObj,
            (e2) => {
                clearLuckyMenu();
            }, null);
    }
    #region "private method"

    /// <summary>
    /// Restarts the timer, stores the seconds and shows them as time text. At zero or below it
    /// calls onDecSec, which stops the timer, so the countdown halts in the same tick that reaches
    /// 0. For example, 1 becomes 0, the timer is restarted and then stopped, and the label shows 0.
    /// </summary>
    private void setRemainSec(int sec)
    {
        _timer.Stop();
        _timer.Interval = 1000; // 1000ms is one second
        _timer.Start();

        _remainSec = sec;
        if (_remainSec <= 0)
            onDecSec(null, null);

        _label_time.text = GMethod.getTimeFromSec(_remainSec);
    }

    private void onDecSec(System.Object source, System.Timers.ElapsedEventArgs e)
    {
        if (_remainSec > 0)
        {
            _remainSec--;
            setRemainSec(_remainSec);
        }
        else
        {
            _timer.Stop();
        }
    }

    private string getTotalMoney()
    {
        // Each bonus is a percentage multiplier. With coin 1000, buyBonus 20 and vipLevelBonus 10,
        // the result is 1000 × 1.2 × 1.1 = 1320, rounded before formatting.
        double buyBonusRatio = 1.0 + (_buyBonus * 0.01);
        double vipLevelBonusRatio = 1.0 + (_vipLevelBonus * 0.01);

        double _ret = _coin * buyBonusRatio * vipLevelBonusRatio;

        string _retStr = GMethod.conversionCashPoint(Math.Round(_ret));

        return _retStr;
    }

    private string getInfoText()
    {
        // Builds the unmultiplied coin text followed by the non-zero bonuses. With 20 and 10 the
        // text becomes coin text + " + 20%" + " + VIP 10%".
        string _text = GMethod.conversionCashPoint(_coin);

        if (_buyBonus != 0)
        {
            _text += string.Format(" + {0}%", _buyBonus);
        }

        if (_vipLevelBonus != 0)
        {
            _text += string.Format(" + VIP {0}%", _vipLevelBonus);
        }

        return _text;
    }

    private void clearLuckyMenu()
    {
        cs_main.getInstance.getCsMM.clearMessage();
    }

    #endregion
}
