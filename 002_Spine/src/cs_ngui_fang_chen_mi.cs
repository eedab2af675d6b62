/*
 * Shows a timed notice panel at login. V_Create starts the Show coroutine right away, which fades
 * the panel in, waits one second, then fades it out. Input stays blocked from Show onward until a
 * LOGIN NotifyKind_End notification clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_fang_chen_mi : cs_ngui_base
{
    GameObject              _objBlack;
    TweenAlpha              _twaFade;
    Collider                _inputBlocker;
    UILabel                 _labelContent2;

    public cs_ngui_fang_chen_mi() : base(false, false, null)
    {
        _prefabName = "login/PanelFangChenMi";
        attachObesrvCb(LoginObs.Instance);

        
    }
    
    protected override void V_Create()
    {
        _inputBlocker = bindGameObject("InputBlocker").GetComponent<Collider>();
        _inputBlocker.enabled = false;

        _twaFade = _panelGameObj.GetComponent<TweenAlpha>();
        _twaFade.value = _twaFade.from;

        _labelContent2 = bindLabel("Content2");
        // The label is cleared here and nothing in this class sets it again.
        _labelContent2.text = string.Empty;

        setOrder(DefNguiOrder.LOGIN_UI);
      CoroutineV2.Single(Show()).Start();
    }
  
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.LOGIN)
        {
            switch (notify_kind)
            {
                case LoginSubject.NotifyKind_End:
                    {
                        _inputBlocker.enabled = false;
                    }
                    break;
            }
        }
    }

    IEnumerator Show()
    {
        _inputBlocker.enabled = true;
        _twaFade.PlayForward();
        int waitSeconds = 1;
        // Each pass waits one second, so the total wait equals waitSeconds.
        for (int i = waitSeconds; i > 0; --i)
        {
            yield return new WaitForSeconds(1);
        }

        Hide();
    }


    void Hide()
    {
        // Only the fade is reversed; the input blocker stays enabled.
        _twaFade.PlayReverse();
    }
}
