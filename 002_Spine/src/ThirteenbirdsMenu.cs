/*
 * Nine-square menu for this game. Pressing the enabled auto button starts a long-press count and
 * releasing it stops the count, but only while auto spin is off. The bell and star labels keep an
 * "n/5" text and play a sound and animation when a count rises. The fast-spin and auto-spin labels
 * swap localized sprites, and the auto-spin count is drawn as up to four digit sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThirteenbirdsMenu : cs_ngui_nineSquare_menu {
		
	//長按確認是否要開啟連續啟動功能
	protected override bool OnNguiPressBtn (aNguiEvent e){
        // e.value carries the press state as a boxed bool, true on press and false on release, and
        // that same value is returned.
        if((bool)e.value == true){
            if(e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButton>().isEnabled){
                SetPress(_btn_auto, true);
                if(_nineSquare_control != null && _nineSquare_control.AutoSpinSwitch == false){
                    _LPC.StartLongPressCount();
                }
            }
        }
        else{
            if(e.fromGameObj.Equals(_btn_auto) && _btn_auto.GetComponent<UIButton>().isEnabled){
                SetPress(_btn_auto, false);
                if(_nineSquare_control != null && _nineSquare_control.AutoSpinSwitch == false){
                    _LPC.StopLongPressCount();
                }
            }
        }
        return (bool)e.value;
    }

    protected override void OnNguiDragBtn (aNguiEvent e) {}

    protected override GameObject[] otherBtn ()
    {
        return new GameObject[] { _btn_bet, _btn_bet_down, _btn_gamble, _btn_paytable, _btn_hold1, _btn_hold2, _btn_hold3};
    }

    //設定燈號數
    public override void setBellAndStarCount(int bell, int star)
    {
        string tmp;
        //-----------該地方主要在做差異判斷，如果與上回次不同將開啟特效------------
        tmp = _label_star.text.Substring(0, _label_star.text.Length - 2);
        // The label text is expected as a count followed by two characters such as "/5", which are
        // cut off. For example, "3/5" gives "3", and a new star count of 4 then plays the effect.
        // A "-" count skips the comparison; any other non-numeric text makes int.Parse throw.
        if (! tmp.Equals("-"))
        {
            int t = int.Parse(tmp);
            if (star > t)
            {
                cs_main.getInstance.getCsAudioM.playEffectSound(System.String.Format("bonus_{0}", 1), false);
                _icon_fever_star.GetComponent<Animator>().Play("Play");
            }
        }
        
        tmp = _label_bell.text.Substring(0, _label_bell.text.Length - 2);
        if (! tmp.Equals("-"))
        {
            int t = int.Parse(tmp);
            if (bell > t)
            {
                cs_main.getInstance.getCsAudioM.playEffectSound(System.String.Format("bonus_{0}", 1), false);
                _icon_fever_bell.GetComponent<Animator>().Play("Play");
            }
        }
        // The labels are rewritten only after both comparisons, so the next call compares against
        // these counts.
        _label_bell.text = bell + "/5";
        _label_star.text = star + "/5";
    }
    
    //替換 feverLight 圖片
    public override void setFeverIcon(GameObject plate_obj)
    {
        string tPath = "RotationBase/UnitGroup/UnitPlate1";//木櫃上木偶那欄
        // Frame 3 of the reel's icon list becomes the bell icon and frame 2 the star icon.
        IconSprite tmp = plate_obj.transform.Find(tPath).GetComponent<IconSprite>();
        SpriteRenderer sr = _icon_fever_bell.AddComponent<SpriteRenderer>();
        sr.sprite = tmp.iconList[3];
        SpriteRenderer sr2 = _icon_fever_star.AddComponent<SpriteRenderer>();
        sr2.sprite = tmp.iconList[2];
    }

    /// <summary>
    /// 設定 _btn_fastSpin 快轉 true/false .NGUI Event呼叫資訊
    /// </summary>
    public override void SetFastSpin(bool isFastSpin)
    {
        _isFastSpin = isFastSpin;
        if (GameConfig.DEBUG) Debug.Log("_btn_fastSpin = " + _isFastSpin);

        // The sprite name is the state prefix plus the language suffix from DefMultiLang. The new
        // state is then passed on to the nine-square main.
        UISprite tUISprite = bindGameObject("menu_button_1/button_fastspin/Label").GetComponent<UISprite>();
        
        if (_isFastSpin) {
            tUISprite.spriteName = "ninesquare_fast_2_" + DefMultiLang.GetFileNameTCU();
        }
        else if (!_isFastSpin){
            tUISprite.spriteName = "ninesquare_fast_" + DefMultiLang.GetFileNameTCU();
        }


        cs_nineSquare_main.getInstance.changeFastSpinEnable(_isFastSpin);
    }
    
    //自動啟動解開後的更改動畫樣態
    protected override void setAutoSpinLabel(bool start){
        UISprite tUISprite = _btn_auto.transform.Find("Label").GetComponent<UISprite>();
        if(start){
            tUISprite.spriteName = "ninesquare_stop_" + DefMultiLang.GetFileNameTCU();
        }
        else{
            tUISprite.spriteName = "ninesquare_spun_" + DefMultiLang.GetFileNameTCU();
        }
        // Resizes the widget to the native size of whichever sprite was just assigned.
        tUISprite.MakePixelPerfect();
    }
    
    //修改按紐按下效果
    public override void SetPress(GameObject btn, bool isPress)
	{
	}

    //在連續啟動啟動按紐上更改數值
    public override void setAutoSpinCount(bool start, int num){
        // Counts outside 0 to 9999 are ignored, which keeps the digit count at four or less to
        // match the positions below. _auto_number needs at least four entries.
        if(num > 9999 || num < 0){
            return;
        }

        List<int> tmp_auto_num_list = new List<int>();
        int tmp_auto_num = num;
        int tmp_auto_slot_num = 0;
        // Digits are collected least significant first, and do-while makes 0 yield one digit. For
        // example, 305 gives [5, 0, 3] and three slots.
        do{
            tmp_auto_num_list.Add(tmp_auto_num % 10);
            tmp_auto_num /= 10;
            tmp_auto_slot_num++;
        }while(tmp_auto_num > 0);
        // All digit objects are hidden first so a shorter number does not leave digits from the
        // previous one visible.
        for(int i = 0; i < _auto_number.Length; ++i){
            _auto_number[i].SetActive(false);
        }
        for(int i = 0; i < tmp_auto_slot_num; ++i){
            _auto_number[i].GetComponent<UISprite>().spriteName = "ninesquare_auto_" + tmp_auto_num_list[i];
            _auto_number[i].SetActive(true);
        }

        setAutoSpinLabel(start);

        float tmp_height = 8f;
        // Slot 0 holds the units digit and sits furthest right. For 305, 5 goes to x 56, 0 to x 34
        // and 3 to x 14, all at height 8.
        switch(tmp_auto_slot_num){
            case 1:
                _auto_number[0].transform.localPosition = new Vector3(30, tmp_height, 0);
                break;
            case 2:
                _auto_number[0].transform.localPosition = new Vector3(48, tmp_height, 0);
                _auto_number[1].transform.localPosition = new Vector3(26, tmp_height, 0);
                break;
            case 3:
                _auto_number[0].transform.localPosition = new Vector3(56, tmp_height, 0);
                _auto_number[1].transform.localPosition = new Vector3(34, tmp_height, 0);
                _auto_number[2].transform.localPosition = new Vector3(14, tmp_height, 0);
                break;
            case 4:
                _auto_number[0].transform.localPosition = new Vector3(68, tmp_height, 0);
                _auto_number[1].transform.localPosition = new Vector3(46, tmp_height, 0);
                _auto_number[2].transform.localPosition = new Vector3(25, tmp_height, 0);
                _auto_number[3].transform.localPosition = new Vector3(4, tmp_height, 0);
                break;
        }
    }
}
