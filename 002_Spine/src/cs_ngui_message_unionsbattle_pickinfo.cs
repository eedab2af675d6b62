/*
 * Shows the union-battle card-pick panel: up to five face-down cards, a five-second countdown, and
 * a reveal animation for the chosen card in the player's team colour. A one-second timer drives
 * onDecSec, which counts down through setRemainSec. Either a click on a card or the countdown
 * reaching zero leads to closeUIAnimation. That sequence turns card 0, waits five seconds, and
 * then closes the panel. turnCard disables every card collider on its first run, so later calls
 * return without animating another card.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;
using System.Timers;

public class cs_ngui_message_unionsbattle_pickinfo : cs_ngui_base
{
    /// <summary>
    /// Seconds left in the countdown. A pick sets it to 0 so that the next timer tick starts the
    /// close sequence.
    /// </summary>
    private int _collect_remain_sec;

    private UISprite _sp_top_title;
    private UILabel _lbl_content;
    private UILabel _lbl_timer;
    private UILabel _lbl_timer_txt;
    private PELMEVOTimer _collect_timer;

    /// <summary>
    /// Parallel arrays indexed 0 to 4 for the objects card_1 to card_5. The same index selects a
    /// card's sprite, title, light and collider.
    /// </summary>
    private UISprite[] _sp_card = new UISprite[5];
    private UISprite[] _sp_card_title = new UISprite[5];
    private UISprite[] _sp_card_light = new UISprite[5];
    private BoxCollider[] _boxCollider_card = new BoxCollider[5];

    /// <summary>
    /// Sprite-name suffix, either _tw or _us, set by setLanguageLocation and appended to the top
    /// title and card title sprite names.
    /// </summary>
    private string id_language = string.Empty;

    float delayTime;

    /// <summary>
    /// Chooses how corssfade2 closes the panel: through the message manager when true, otherwise by
    /// destroying the union-battle in-game panel.
    /// </summary>
    bool isMessage;

    public cs_ngui_message_unionsbattle_pickinfo(ArrayList content) : base(true, false , null)
    {
        // content[0] must hold a boxed bool, or the unboxing cast throws InvalidCastException.
        isMessage = (bool)content[0];
        _prefabName = "message/panel_message_unionsbattle_pickinfo";

        _pixelPerfect = false;
    }

    public int CBRemainSec
    {
        get { return _collect_remain_sec; }
        set { _collect_remain_sec = value; }
    }

    protected override void V_Create()
    {
        for (int i = 0; i < _sp_card.Length; i++)
        {
            _sp_card[i] = bindSprite("card_" + (i + 1));
            _sp_card_title[i] = bindSprite("card_" + (i + 1) + "/title");
            _sp_card_light[i] = bindSprite("cardLight_" + (i + 1));
            _boxCollider_card[i] = bindGameObject("card_" + (i+1)).GetComponent<BoxCollider>();
            // Each card's title sprite is cleared so it stays blank until changeCard sets the
            // colour text during the reveal.
            _sp_card_title[i].spriteName = string.Empty;
        }
        _sp_top_title = bindSprite("TopBar/top_title");
        _lbl_content = bindLabel("pick_text");
        _lbl_timer = bindLabel("timer");
        _lbl_timer_txt = bindLabel("timer/time_left");

        // The timer fires onDecSec every 1000 ms. It is stopped right away here and started later
        // by setRemainSec(5), after the labels are bound.
        _collect_timer = new PELMEVOTimer();
        _collect_timer.Elapsed += new ElapsedEventHandler(onDecSec);
        _collect_timer.Interval = 1000;
        _collect_timer.Enabled = true;
        _collect_timer.Stop();

        // These calls must run in this order. setLanguageLocation fills id_language, which
        // changeCard reads later, and setRemainSec needs the timer label to be bound already.
        setLanguageLocation();
        setCardContent();
        setRemainSec(5);

        setOrder(DefNguiOrder.DAY_REWARD);
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Every click is reported as handled, even one that misses the cards. Other event types
        // return false.
        if (e.evnetType == NguiEventType.onClick)
        {
            for (int i = 0; i < _sp_card.Length; i++)
            {
                if (e.fromGameObj.Equals(_sp_card[i].gameObject))
                {
                    turnCard(i);
                    // After a pick, the countdown is forced to 0 and its labels are hidden. The
                    // next timer tick then runs the close branch of onDecSec instead of counting
                    // on.
                    delayTime = _collect_remain_sec;
                    _collect_remain_sec = 0;
                    _lbl_timer.enabled = false;
                    _lbl_timer_txt.enabled = false;
                    return true;
                }
            }
            return true;
        }

        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {
        _collect_timer.Stop();
    }

    //---------------------

    private void setLanguageLocation()
    {
        string language = Localization.language;
        if (language == "Chinese" || language == "Simplified")
        {
            id_language = "_tw";
        }
        else
        {
            id_language = "_us";
        }
        _sp_top_title.spriteName = "pick_logo" + id_language;
        _lbl_content.text = cs_xml_data.getInstance.getStr(11045);
    }

    private void setCardContent() 
    {
        // Hides each card and its light when its index is above UnionsBattleNumberNow - 1. For
        // example, a value of 3 shows cards 0 to 2 and hides 3 and 4; a value of 0 or less hides
        // all five.
        int num = cs_main.getInstance.getCsUnionsBattle.UnionsBattleNumberNow - 1;

        for (int i = 0; i < _sp_card.Length; i++)
        {
            if (i > num)
            {
                _sp_card[i].gameObject.SetActive(false);
                _sp_card_light[i].gameObject.SetActive(false);
            }
            else 
            {
                _sp_card[i].gameObject.SetActive(true);
                _sp_card_light[i].gameObject.SetActive(true);
            }
        }
    }

    private void setRemainSec(int sec)
    {
        // Restarting the timer on each call begins a fresh 1000 ms interval from now.
        _collect_timer.Stop();
        _collect_timer.Interval = 1000;
        _collect_timer.Start();

        _collect_remain_sec = sec;
        if (_lbl_timer != null)
        {
            _lbl_timer.text = sec.ToString();
            _lbl_timer.MakePixelPerfect();
        }

        // A value of 0 or less closes at once instead of waiting for a tick. Starting from 5, the
        // label shows 5, 4, 3, 2, 1, and the fifth tick passes 0, which closes immediately.
        if (_collect_remain_sec <= 0)
        {
            onDecSec(null, null);
        }
    }

    private void onDecSec(object source, ElapsedEventArgs e)
    {
        // Each tick decrements the count and re-enters setRemainSec, which restarts the timer and
        // refreshes the label.
        if (_collect_remain_sec > 0)
        {
            _collect_remain_sec -= 1;
            setRemainSec(_collect_remain_sec);
        }
        else
        {
            // At zero, the timer is stopped and both labels are blanked before the close sequence
            // starts.
            _collect_timer.Stop();
            if (_lbl_timer != null)
            {
                _lbl_timer.text = string.Empty;
                _lbl_timer_txt.text = string.Empty;
                _lbl_timer.MakePixelPerfect();
            }

            closeUIAnimation();
        }
    }

    private void turnCard(int cardID) 
    {
        // The lights on all cards are switched off on every call, including calls that return
        // early.
        closeCardLight();

        for (int i = 0; i < _boxCollider_card.Length; i++)
        {
            // The first disabled collider ends the call. So once a card has turned, later calls
            // such as the automatic turnCard(0) in corssfade do nothing.
            if (_boxCollider_card[i].enabled == false)
            {
                return;
            }
            _boxCollider_card[i].enabled = false;
        }
        turnCardAnimation(cardID);
    }

    private void closeCardLight() 
    {
        for (int i = 0; i < _sp_card_light.Length; i++)
        {
            _sp_card_light[i].enabled = false;
        }
    }

    private void closeUIAnimation()
    {
        float capTime = 0.0f;
        // The wait before closing is fixed at 5 seconds.
        capTime = 5.0f;
        if (capTime <= 0)
        {
            capTime = 0.0f;
        }
        var seq = new Sequence(new SequenceParms());
        // The sequence turns card 0 (a no-op if a card was already picked), waits capTime, then
        // closes. A manual pick's 3-second reveal fits inside that wait.
        seq.AppendCallback(corssfade);
        seq.AppendInterval(capTime);
        seq.AppendCallback(corssfade2);
        seq.Play();
    }
    private void corssfade()
    {
        turnCard(0);
    }
    private void corssfade2()
    {
        if (isMessage)
        {
            cs_main.getInstance.getCsMM.clearMessage();
        }
        else 
        {
            cs_main.getInstance.getCsUnionsBattle.getNguiUnionsBattleInGame.destroy();
        }
    }

    private void turnCardAnimation(int ID) 
    {
        // The reveal steps run at 0, 0.5, 1.2 and 2.0 seconds, followed by a 1-second pad, for 3
        // seconds in all. Each callback receives the card index through its parms array.
        var seq = new Sequence(new SequenceParms());
        seq.AppendCallback(shock, ID);
        seq.AppendInterval(0.5f);
        seq.AppendCallback(changeCardSize, ID);
        seq.AppendInterval(0.7f);
        seq.AppendCallback(corssfadeCard, ID);
        seq.AppendInterval(0.8f);
        seq.AppendCallback(corssfadeCard2, ID);
        seq.AppendInterval(1f);
        seq.Play();
    }
    //震動
    private void shock(TweenEvent data)
    {
        // AppendCallback packs the extra argument into an object array, so the card index is
        // element 0.
        int ID = (int)((object[])data.parms)[0];
        TweenParms p = new TweenParms();
        Vector3 endPosition = new Vector3(_sp_card[ID].transform.localPosition.x + 10, _sp_card[ID].transform.localPosition.y, _sp_card[ID].transform.localPosition.z);
        p.Prop("localPosition", endPosition);
        // Moves the card 10 units to the right and back in six yoyo loops of 0.03 seconds each,
        // about 0.18 seconds of shaking.
        p.Loops(6, LoopType.YoyoInverse);
        HOTween.To(_sp_card[ID].transform, 0.03f, p);
    }
    //卡牌放大
    private void changeCardSize(TweenEvent data)
    {
        int ID = (int)((object[])data.parms)[0];
        TweenParms p = new TweenParms();
        // Grows the card to 1.3 times its size over 0.5 seconds, which finishes before the fade
        // step at 1.2 seconds.
        p.Prop("localScale", new Vector3(1.3f,1.3f,1.3f));
        HOTween.To(_sp_card[ID].transform, 0.5f, p);
    }
    //卡牌畫面淡出
    private void corssfadeCard(TweenEvent data) 
    {
        int ID = (int)((object[])data.parms)[0];
        TweenParms p = new TweenParms();
        p.Prop("localScale", Vector3.one);
        // The card's TweenAlpha fades it from 1 to 0 after a 0.3-second delay, while HOTween
        // shrinks it back to scale 1.
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().delay = 0.3f;
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().from = 1;
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().to = 0;
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().enabled = true;
        HOTween.To(_sp_card[ID].transform, 0.3f, p);
    }
    //卡牌淡入
    private void corssfadeCard2(TweenEvent data)
    {
        int ID = (int)((object[])data.parms)[0];
        // The card is collapsed to zero scale before its sprite is swapped, so the new colour face
        // appears only as it grows back.
        _sp_card[ID].transform.localScale = Vector3.zero;
        changeCard(ID);
        TweenParms p = new TweenParms();
        p.Prop("localScale", Vector3.one);
        p.Ease(EaseType.EaseInQuad);
        // ResetToBeginning restarts the tween's timing, so the reconfigured 1-second fade from 0
        // to 1 plays from its start.
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().delay = 0;
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().from = 0;
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().to = 1;
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().duration = 1;
        _sp_card[ID].gameObject.GetComponent<TweenAlpha>().enabled = true;
        HOTween.To(_sp_card[ID].transform, 0.7f, p);
    }

    private void changeCard(int ID)
    {
        int MyTeamNum = cs_main.getInstance.getCsUnionsBattle.UnionsBattleMyTeam;
        // The colour is looked up in UnionsBattleColoArray using the player's team index. A value
        // that matches no case leaves the card and title sprites unchanged.
        switch (cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[MyTeamNum])
        {
            case (int)UnionsBattle.Colo.COLO_RED:
                _sp_card[ID].spriteName = "card_red";
                _sp_card_title[ID].spriteName = "card_redtxt" + id_language;
                break;
            case (int)UnionsBattle.Colo.COLO_YELLOW:
                _sp_card[ID].spriteName = "card_yellow";
                _sp_card_title[ID].spriteName = "card_yellowtxt" + id_language;
                break;
            case (int)UnionsBattle.Colo.COLO_BLUE:
                _sp_card[ID].spriteName = "card_blue";
                _sp_card_title[ID].spriteName = "card_bluetxt" + id_language;
                break;
            case (int)UnionsBattle.Colo.COLO_GREEN:
                _sp_card[ID].spriteName = "card_green";
                _sp_card_title[ID].spriteName = "card_greentxt" + id_language;
                break;
            case (int)UnionsBattle.Colo.COLO_PURPLE:
                _sp_card[ID].spriteName = "card_purple";
                _sp_card_title[ID].spriteName = "card_purpletxt" + id_language;
                break;
            default:
                break;
        }
    }

}
