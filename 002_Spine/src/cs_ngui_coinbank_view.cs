/*
 * Shows coin bank entries in a paged scroll view that can loop. The panel is hidden after creation
 * and shown when the common subject sends PB_Coinbank. That notification rebuilds the pages from
 * the coin bank manager's data and registers the panel with EscapeManager. The X button and the
 * closePurchases entry hide it through EscapeHandle. Clicks and bridge notifications are also
 * forwarded to getCsCBview, which lays out pages when UpdateRequest calls it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class cs_ngui_coinbank_view : cs_ngui_base , IClosePurchaseFunc
{
	private UjScrollView _ujsv_re_grid = null;

    private GameObject _button_right = null;
    private GameObject _button_left = null;
    string _sceneName = string.Empty;

    public cs_ngui_coinbank_view(string sceneName)
        : base(false, false)
    {
        _prefabName = "coinBank/tmp/panel_coinbank_view";
        _pixelPerfect = false;
        _sceneName = sceneName;
        // Subscribes to CommonObs so PB_Coinbank notifications reach V_OnNguiBridge.
        attachObesrvCb(CommonObs.Instance);
    }

    override protected void V_Create()
    {
        _ujsv_re_grid = bindGameObject("obj_scroll_view").GetComponent<UjScrollView>();
        _ujsv_re_grid.Reposition();

        _button_right = bindGameObject("panel_additional_interface/button_right");
        _button_left = bindGameObject("panel_additional_interface/button_left");

        // Registers EscapeHandle in cs_main's closePurchases, keyed by this panel; V_Destroy
        // removes it.
        this.AddClosePurchaseFunc();

        setOrder(DefNguiOrder.ACTIVITY);
        visible = false;
    }

    override protected bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Every click goes to getCsCBview first, and any click returns true, even one on no known
        // button.
        if (e.evnetType == NguiEventType.onClick)
        {
            cs_main.getInstance.getCsCBview.doOnNguiWndEvent(e);

            if (e.fromGameObj.name.Equals("button_x"))
            {
                cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.LuckybankClose, 0);
                EscapeHandle();
            }
            else if (e.fromGameObj.Equals(_button_right))
            {
                _ujsv_re_grid.NextPage();
            }
            else if (e.fromGameObj.Equals(_button_left))
            {
                _ujsv_re_grid.PreviousPage();
            }

            return true;
        }

        return false;
    }

    override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.COMMON)
        {
            switch (notify_kind)
            {
                case DefCommonData.PB_Coinbank:
                    // resetScrollView runs while the panel is still hidden, the only state in
                    // which UpdateRequest fills pages.
                    resetScrollView();
                    visible = true;

                    EscapeManager.Instance.Register(this);
                    break;
            }
        }

        // Notifications of every subject kind are forwarded to getCsCBview.
        cs_main.getInstance.getCsCBview.doOnNguiBridge(suject, notify_kind, args);
    }

    override protected void V_postVisible(bool isVisible)
    {
        _panelGameObj.SetActive(isVisible);
    }

    override protected void V_Destroy()
    {
        this.RemoveClosePurchaseFunc();
    }

    public void resetScrollView()
    {
        int icount = cs_main.getInstance.getCsCBManager.getCoinBankData.Count;

        // Only a single entry turns looping and the arrows off; any other count, zero included,
        // turns them on.
        if (icount == 1)
        {
            _ujsv_re_grid.looping = false;
            _button_right.SetActive(false);
            _button_left.SetActive(false);
        }
        else
        {
            _ujsv_re_grid.looping = true;
            _button_right.SetActive(true);
            _button_left.SetActive(true);
        }

        _ujsv_re_grid.SetContent(icount, UpdateRequest, false);
    }

    private void UpdateRequest(Transform t, int index)
    {
        // Only pages 0 and 1 are filled, and only while hidden; DefaultUiValue 1 swaps their
        // layouts, and other values fill neither.
        if (visible == false)
        {
            int nDefaultUiValue = cs_main.getInstance.getCsCBview.DefaultUiValue;

            if (nDefaultUiValue == 0)
            {
                if (index == 0)
                {
                    cs_main.getInstance.getCsCBview.doSetViewUI(0, t);
                }
                else if (index == 1)
                {
                    cs_main.getInstance.getCsCBview.doSetViewUI(1, t);
                }
            }
            else if (nDefaultUiValue == 1)
            {
                if (index == 0)
                {
                    cs_main.getInstance.getCsCBview.doSetViewUI(1, t);
                }
                else if (index == 1)
                {
                    cs_main.getInstance.getCsCBview.doSetViewUI(0, t);
                }
            }
        }
    }

    public override void EscapeHandle()
    {
        // Both the X button and the closePurchases entry call this to hide the panel and
        // unregister it.
        visible = false;
        EscapeManager.Instance.Unregister(this);
    }

    public void setPageUI(int coinbankNo)
    {
        // alignStrength is raised only for the page steps and then restored; coinbankNo 2 calls
        // NextPage twice after the reset, and 0 leaves the view where the reset put it.
        float former = _ujsv_re_grid.alignStrength;

        resetScrollView();

        _ujsv_re_grid.alignStrength = 10000000;

        for (int i = 0; i < coinbankNo; ++i)
            _ujsv_re_grid.NextPage();

        _ujsv_re_grid.alignStrength = former;
    }

    public void AddClosePurchaseFunc()
    {
        var dic = cs_main.getInstance.closePurchases;
        // An existing entry is replaced, so repeated calls leave one handler per panel.
        if (dic.ContainsKey(this))
        {
            dic[this] = this.EscapeHandle;
        }
        else
        {
            dic.Add(this, this.EscapeHandle);
        }
    }

    public void RemoveClosePurchaseFunc()
    {
        var dic = cs_main.getInstance.closePurchases;
        if (dic.ContainsKey(this))
        {
            dic.Remove(this);
        }
    }
}
