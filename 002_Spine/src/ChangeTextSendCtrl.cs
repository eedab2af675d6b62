/*
 * A scrolling-value label that, after its base text update, passes the new value to the
 * LabelSizeCtrl on its parent so the shared font size follows the digit count.
 */
using UnityEngine;

public class ChangeTextSendCtrl : cs_scroll_value
{
    private LabelSizeCtrl _labelCtrl;

    //=============================================================
    private void Awake()
    {
        this._labelCtrl = transform.parent.GetComponent<LabelSizeCtrl>();
    }

    protected override void SetLabelText(double value)
    {
        base.SetLabelText(value); //cs_scroll_value

        _labelCtrl.UpdateDigits(value);
    }
}
