/*
 * Drives one side-bar button for a single discount purchase entry. The constructor keeps the data.
 * V_Create builds the prefab view, subscribes to the register's view, time and red-point
 * broadcasts, and paints all three once. Each instance gets every broadcast and reacts only when
 * the id in param[0] matches its own data. A click clears the red point and opens the discount
 * panel for this one entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectDiscountOptionControl : UIBaseObjectControl {
    private ObjectDiscountOption _option;

    private DiscountPurchaseData _data;
    public ObjectDiscountOptionControl(GameObject parnet, DiscountPurchaseData data)
        : base(parnet) {
        _data = data;
    }
    protected override string PrefabName {
        get {
            return "sideBar/ObjectDiscountOption";
        }
    }

    protected override void V_Create() {
        base.V_Create();
        _uiObj.AddEvent(DiscountPurchaseRegister.Instance, DiscountPurchaseRegister.UPDATE_VIEW, OnUpdateView);
        _uiObj.AddEvent(DiscountPurchaseRegister.Instance, DiscountPurchaseRegister.UPDATE_TIME, OnUpdateTime);
        _uiObj.AddEvent(DiscountPurchaseRegister.Instance, DiscountPurchaseRegister.UPDATE_RED_POINT, OnUpdateRedPoint);
        // _option must be set before the three Update calls below, because all of them read it.
        _option = (ObjectDiscountOption)_uiObj;
        _option.ButtonClick.AddEvent(this.OnClick);
        UpdateView();
        UpdateTime();
        UpdateRedPoint();
    }

    private void UpdateView() {
        _option.LabelName.text = _data.Name;
        // An entry that is no longer alive stays listed but cannot be clicked.
        _option.ButtonClick.Interactable = _data.IsAlive;
    }

    private void UpdateTime() {
        if (_data.IsAlive) {
            if (_data.Time > 0) {
                _option.LabelTime.text = NumberExtension.ExFormatTimeHHMMSS(_data.Time);
                // The label turns red once the remaining Time is 600 or less: 601 shows white and
                // 600 shows red.
                _option.LabelTime.color = _data.Time > 600 ? Color.white : Color.red;
                _option.LabelTime.gameObject.SetActive(true);
            }
            else {
                _option.LabelTime.gameObject.SetActive(false);
            }
        }
        else {
            // An ended entry replaces the countdown with the localized end text and resets the
            // colour to white, in case it had turned red.
            _option.LabelTime.text = cs_xml_data.getInstance.GetStrV2((int)CsvEN.Activity_End);
            _option.LabelTime.color = Color.white;
            _option.LabelTime.gameObject.SetActive(true);
        }
    }
    private void UpdateRedPoint() {
        _option.ObjRedPoint.SetActive(_data.RedPoint);
    }

    ////////////////////////////////////////
    // events
    ///////////////////////////////////////
    private void OnUpdateView(object[] param) {
        if (_data != null && _data.Id == (int)param[0]) {
            UpdateView();
        }
    }

    private void OnUpdateTime(object[] param) {
        if (_data != null && _data.Id == (int)param[0]) {
            UpdateTime();
        }
    }

    private void OnUpdateRedPoint(object[] param) {
        if (_data != null && _data.Id == (int)param[0]) {
            UpdateRedPoint();
        }
    }

    private void OnClick(GameObject button) {
        _data.ClearRedPoint();

        // to show list
        List<DiscountPurchaseData> defs = new List<DiscountPurchaseData>();
        defs.Add(_data);
        CoroutineV2.Single(DiscountPurchaseDatas.OpenPanel(defs, true)).Start();
    }
}
