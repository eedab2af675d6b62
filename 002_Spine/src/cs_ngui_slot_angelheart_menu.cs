/*
 * Keeps the base slot menu creation and switches the auto-spin button's sprite between a stop
 * image while spinning and an auto image otherwise, both suffixed with the current language file
 * name.
 */
using UnityEngine;

public class cs_ngui_slot_angelheart_menu : cs_ngui_slot_menu
{
    public cs_ngui_slot_angelheart_menu(int slot_id,bool changeSprite = false) : base(slot_id, changeSprite)
    {        
    }

    protected override void V_Create()
    {
        base.V_Create();
    }

    public override void SetAutoSpinWord(bool start)
    {
        UISprite autoWord = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
        if (start)        
            autoWord.spriteName = "stop_" + DefMultiLang.GetFileNameTCU();                      
        else        
            autoWord.spriteName = "auto_" + DefMultiLang.GetFileNameTCU();                    
    }
}
