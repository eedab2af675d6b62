/*
 * Shows a tournament lucky-star popup with a star multiplier, a ready or running label and a
 * countdown, and keeps it in step with tournament notifications. The constructor registers with
 * TournamentObs.Instance, and V_OnNguiBridge reacts to tournament subjects. A time notice reloads
 * the remaining seconds and redraws the time label, state notices rerun checkState, and one more
 * kind closes the popup. A one-second timer counts _remainSec down through onDecSec and
 * setRemainSec. Every close path goes through closeMessage, which stops the timer and marks the
 * tournament message as closed.
 */
using System.Collections;
using System.Timers;
using UnityEngine;

public sealed class cs_ngui_message_tournament_lucky : cs_ngui_base
{
    //ui
    private GameObject _btn_quick_play;
    private GameObject _btn_close;
    private UILabel _lab_time;
    private UILabel _lab_star_rate;
    private GameObject _lab_ready;
    private GameObject _lab_running;

    //var
    private int _remainSec;
    private float _rate;

    //func
    private PELMEVOTimer _timer = new PELMEVOTimer();

    public cs_ngui_message_tournament_lucky(int remainSec, float rate)
        : base(true, false)
    {
        _prefabName = "message/panel_message_tournament_lucky";
        _pixelPerfect = false;

        _remainSec = remainSec;
        _rate = rate;

        attachObesrvCb(TournamentObs.Instance);
    }

    protected override void V_Create()
    {
        _btn_quick_play = bindGameObject("button_go");
        _btn_close = bindGameObject("button_x");             // 右上角'X'
        _lab_time = bindLabel("Label_time");
        _lab_star_rate = bindLabel("Label_star_rate");
        _lab_ready = bindGameObject("Label_ready");
        _lab_running = bindGameObject("Label_running");

        init();

        setOrder(DefNguiOrder.MESSAGE);
    }


    //============================== common ==============================//
    private void init()
    {
        checkState();
        _lab_star_rate.text = "x" + _rate.ToString();

        // The timer is wired to onDecSec with a one-second interval but left stopped; setRemainSec
        // below starts it.
        _timer.Elapsed += new ElapsedEventHandler(onDecSec);
        _timer.Interval = 1000;
        _timer.Enabled = true;
        _timer.Stop();

        setRemainSec(_remainSec);

        // 進去遊戲H5後的處理
        if (GMethod.CheckIsInTournamentMachine() ||
           (cs_main.getInstance.getPM.scene_name == "_Lobby" && cs_lobby_main.getInstance.getNguiTournamentLobby.Visible))
        {
            // Reached when already in a tournament machine, or in the lobby while the tournament
            // lobby is visible; quick play is hidden in both cases.
            _btn_quick_play.gameObject.SetActive(false);
        }
    }

    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_close))
            {
                closeMessage();
            }
            else if (e.fromGameObj.Equals(_btn_quick_play))
            {
                // In the lobby the menu opens directly and the method returns before the 1008
                // notification. Other scenes send that notification, and the scratch scene first
                // sets its LuckyStarGoLobbyScene flag.
                if (cs_main.getInstance.getPM.scene_name == "_Lobby")
                {
                    cs_lobby_main.getInstance.ShowTournamentMenu();
                    closeMessage();
                    return true;
                }
                else if (cs_main.getInstance.getPM.scene_name == "_InGameScratch")
                {
                    cs_scratch_main.getInstance.LuckyStarGoLobbyScene = true;
                }

                TournamentSubject.Instance.SubjectNotify(1008);
                closeMessage();
            }
            return true;
        }
        return false;
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.TOURNAMENT)
        {
            switch (notify_kind)
            {
                // 時間
                case 1012:
                    // With args, the first element replaces _remainSec and the timer restarts.
                    // Without args, the label is redrawn from the current count. The time label is
                    // written only here, not on each tick.
                    if (args != null)
                    {
                        _remainSec = (int)args[0];
                        _timer.Start();
                    }
                    _lab_time.text = GMethod.getTimeFromSec(_remainSec);
                    break;

                // 幸運星狀態改變
                case 1009:
                case 1010:
                    checkState();
                    break;

                // 比賽開始
                case 1011:
                    closeMessage();
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {
        }
    }

    protected override void V_Destroy()
    {
    }

    /// <summary>
    /// Hides both labels, then shows ready for state 2 or running for state 3. Any other state
    /// leaves both labels hidden.
    /// </summary>
    private void checkState()
    {
        _lab_ready.SetActive(false);
        _lab_running.SetActive(false);

        int state = cs_main.getInstance.getTournamentData.LuckyStarState;

        // 顯示即將開始
        if (state == 2)
        {
            _lab_ready.SetActive(true);
        }
        // 顯示已經開始
        else if (state == 3)
        {
            _lab_running.SetActive(true);
        }
    }

    /// <summary>
    /// Restarts the one-second timer on every call. Example: starting at 2, two ticks bring the
    /// count to 0. That call sees 0 and calls onDecSec directly, which stops the timer. A start at
    /// 0 or below stops it at once.
    /// </summary>
    private void setRemainSec(int sec)
    {
        _timer.Stop();
        _timer.Interval = 1000;
        _timer.Start();

        _remainSec = sec;
        if (_remainSec <= 0)
        {
            onDecSec(null, null);
        }
    }

    private void onDecSec(System.Object source, ElapsedEventArgs e)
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

    private void closeMessage()
    {
        _timer.Stop();
        cs_main.getInstance.getTournamentData.IsMessageOpen = false;
        cs_main.getInstance.getCsMM.clearMessage();
    }
}
