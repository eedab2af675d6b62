/*
 * Shows a mask panel while a download runs, driven by show and hide codes from the common
 * observer. Showing the panel starts a one-second timer whose ticks count up. Once the count
 * passes the limit, the timer stops and a close button appears. Hiding the panel, or clicking that
 * button, hides the panel and resets the count.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Timers;

public sealed class cs_ngui_downloadMask : cs_ngui_base
{
    const int TIME_OUT_SHOW_BTN_CLOSE = 5;
    GameObject _btnX;
    PELMEVOTimer _pelmevoTimer;
    int _timer;

    public cs_ngui_downloadMask() : base(false, false, null)
    {
        _prefabName       = "panel_downloadingMask";
        _pixelPerfect     = false;

        // Registers with CommonObs so that V_OnNguiBridge receives the show and hide codes.
        attachObesrvCb(CommonObs.Instance);
    }

    override protected void V_Create()
    {
        _btnX = bindGameObject("button_x");
        _btnX.SetActive(false);

        _timer = 0;
        _pelmevoTimer = new PELMEVOTimer();
        _pelmevoTimer.Elapsed += new ElapsedEventHandler(OnSec);
        _pelmevoTimer.Interval = 1000;
        // The timer stays idle until the eShowDownloadMask code arrives.
        _pelmevoTimer.Stop();

        _panelGameObj.SetActive(false);
    }

    public void OnSec(System.Object source, ElapsedEventArgs e)
    {
        // The check runs before the increment. Counts 0 to 5 fail, and the seventh tick sees 6, so
        // the button appears after about seven seconds.
        if (_timer > TIME_OUT_SHOW_BTN_CLOSE)
        {
            _pelmevoTimer.Stop();
            _btnX.SetActive(true);
        }

        _timer++;
    }

    override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if(suject.getSubjectKind() == SubjectKind.COMMON) {
            switch ((ECommonCode)notify_kind) {
                case ECommonCode.eShowDownloadMask:
                _panelGameObj.SetActive(true);
                _pelmevoTimer.Start();
                break;

                case ECommonCode.eHideDownloadMask:
                _panelGameObj.SetActive(false);
                _btnX.SetActive(false);
                _pelmevoTimer.Stop();
                // Resetting the count makes the next show wait the full delay again.
                _timer = 0;
                break;
            }
        }
    }

    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if(e.evnetType == NguiEventType.onClick) {
            if(e.fromGameObj.Equals(_btnX)) {
                _panelGameObj.SetActive(false);
                _btnX.SetActive(false);
                _timer = 0;
            }

            // Any click returns true; other event types return false.
            return true;
        }

        return false;
    }

    override protected void V_postVisible(bool isVisible)
    {
    }

    override protected void V_Destroy()
    {
    }
}
