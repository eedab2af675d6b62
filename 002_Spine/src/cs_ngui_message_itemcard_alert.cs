/*
 * Shows an alert for an item card, with the theme icon of a slot machine and a fixed text string.
 * The machine is the one whose ID is the first entry of the content list passed to the
 * constructor. Pressing OK or escape closes the current message through the message manager.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class cs_ngui_message_itemcard_alert : cs_ngui_base {
    private GameObject _btn_ok;
    
    private UISprite	_icon;
    private UILabel		_label_content;
    private ArrayList	_content;

    public cs_ngui_message_itemcard_alert(ArrayList content) : base(true, false, null) {
        _prefabName = "message/panel_message_ItemCardAlert";
        _pixelPerfect = false;
        _content = content;
    }

    protected override void V_Create() {
        _btn_ok = bindGameObject("button_ok");

        _icon		= bindSprite("sprite_icon");
        _label_content	= bindLabel("label");

        // The first entry must be a boxed int, since the unboxing cast throws for any other type.
        int machineId = (int)_content[0];
        cs_slots_data_xml data = null;

        data = cs_xml_data.getInstance.getSlotData(machineId);
        // The text is always string 9543; only the icon depends on the machine.
        _label_content.text = cs_xml_data.getInstance.getStr(9543);

        AtlasTableIcon.SetIconByTableName(_icon, data.getThemeName);
        setOrder(DefNguiOrder.MESSAGE);
    }

    /// <summary>
    /// Any click is reported as handled, but only OK closes the alert.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e){
        if(e.evnetType == NguiEventType.onClick) {
            if(e.fromGameObj.Equals(_btn_ok)) {
                EscapeHandle();
            }
            return true;
        }
        return false;
    }

    protected override void V_postVisible(bool isVisible) {
        if(isVisible) {

        }
    }

    protected override void V_Destroy() {
    }


    public override void EscapeHandle() {
        cs_main.getInstance.getCsMM.clearMessage();
    }



}
