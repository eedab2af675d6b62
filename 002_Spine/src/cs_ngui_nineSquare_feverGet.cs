/*
 * Shows the fever overlay for a nine-square machine. V_Create places a black mask by machine id,
 * instantiates the fever prefab from the game asset bundle under obj_feverAnchor, and prepares its
 * cs_ns_fever_base controller, including its finish callback. V_OnNguiBridge starts the fever
 * bubble on 1034 or the full version on 1033 for the local seat and ends the full version on 1039.
 * When the controller reports the fever finished, feverAnimEnd clears it, hides the mask and sends
 * action 9 through cs_net_sender_slots.
 */
using System.Collections;
using UnityEngine;

public class cs_ngui_nineSquare_feverGet : cs_ngui_base
{
    protected GameObject        _obj_blackBg;    // black_bg
    GameObject        _obj_fever;
    GameObject        _obj_overall;
    GameObject        _obj_overall_root;

    protected cs_ns_fever_base _feverCrl;

    /// <summary>
    /// Sets the prefab name and subscribes to GameStateObs so game-state notifications reach
    /// V_OnNguiBridge.
    /// </summary>
    public cs_ngui_nineSquare_feverGet() : base()
    {
        _prefabName     = "inGameNineSquare/panel_nineSquare_feverGet";
        _pixelPerfect   = false;
        attachObesrvCb(GameStateObs.Instance);
    }

    protected override void V_Create()
    {
        _obj_fever = bindGameObject("obj_feverAnchor");
        _obj_overall_root = bindGameObject("obj_fullAnchor");

        _obj_blackBg    = bindGameObject("black_bg");
        _obj_blackBg.SetActive(false);

        // Mask position and size depend on the machine id, and ids not listed keep the prefab
        // layout; machine 118 also moves the full-mode root 120 to the right and resets the panel
        // scale.
        int machineID = cs_main.getInstance.getCsNSc.MachineID;
        //遮罩比較特別所以特別調整
        if (machineID == 85 ||
            machineID == 87 ||
            machineID == 113)
        {
            _obj_blackBg.transform.localPosition = new Vector3(-170, 68.5f, 0);
            _obj_blackBg.GetComponent<UIWidget>().width = 1100;
            _obj_blackBg.GetComponent<UIWidget>().height = 580;
        }       
        else if (machineID == 95)
        {
            _obj_blackBg.transform.localPosition = new Vector3(-220, 68.5f, 0);
            _obj_blackBg.GetComponent<UIWidget>().width = 1100;
            _obj_blackBg.GetComponent<UIWidget>().height = 580;
        }
        else if (machineID == 103 ||
                  machineID == 110)
        {
            _obj_blackBg.transform.localPosition = new Vector3(0,0,0);
            _obj_blackBg.GetComponent<UIWidget>().width = 1290;
            _obj_blackBg.GetComponent<UIWidget>().height = 818;
        }
        else if(machineID == 118)
        {
            _obj_blackBg.transform.localPosition = new Vector3(-13, -16, 0);
            _obj_blackBg.GetComponent<UIWidget>().width = 856;
            _obj_blackBg.GetComponent<UIWidget>().height = 508;

            _obj_overall_root.transform.localPosition = new Vector3(120, 0, 0);
            _obj_overall_root.transform.localScale = Vector3.one;

            _panelGameObj.transform.localScale = Vector3.one;
        }
        
        cs_g_assetbundle_manager am = cs_main.getInstance.getCsAM;
        if (am != null)
        {
            var fever = cs_main.getInstance.getCsAM.GameBundle.GetGameObject(SlotRequest.Key.fever.ToString());
            GameObject popBoard = GameObject.Instantiate(fever);
            popBoard.transform.parent = _obj_fever.transform;
            popBoard.transform.localPosition = Vector3.zero;
            popBoard.transform.localScale = Vector3.one;

            // create, init and fullInit prepare the controller before cb_feverFinish is pointed at
            // feverAnimEnd.
            _feverCrl = popBoard.GetComponent<cs_ns_fever_base>();
            _feverCrl.create();
            _feverCrl.init();
            _feverCrl.fullInit(_obj_overall_root);
            _feverCrl.cb_feverFinish = feverAnimEnd;
        }

        setOrder(DefNguiOrder.NINESQUARE_FEVERGET);
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() != SubjectKind.GAME_STATE) return;

        // Machine 95 skips the fever here; 85 and 87 play it without the mask, and every other
        // machine turns the mask on first.
        if (notify_kind == 1034)         // FeverSpin animation
        {
            if ((int)args[0] == cs_player_self_data.getInstance.SeatID)   // self user...play Fever machine animation
            {
                int machineID = cs_main.getInstance.getCsNSc.MachineID;
                if(machineID == 95)
                {
                    return;
                }
                //沒有遮罩 所以特別處理
                else if (machineID != 85 &&
                          machineID != 87)
                {
                    _obj_blackBg.SetActive(true);
                }

                //冒泡後接小玩法
                int interval = (int)args[1]; //節奏決定哪個特別Fever的冒泡
                // args[1] is the interval passed to the controller and args[2] a GameObject passed
                // on unchanged.
                GameObject go = (GameObject)args[2];

                _feverCrl.playFever(interval, go);
            }
        }
        else if (notify_kind == 1033)
        {
            int seatID      = (int)args[0];
            if (seatID == cs_player_self_data.getInstance.SeatID) 
            {
                // The full version turns the mask on whatever the machine id.
                _obj_blackBg.SetActive(true);

                //冒泡後接小玩法
                int interval = (int)args[1]; //節奏決定哪個特別Fever的冒泡
                GameObject go = (GameObject)args[2];

                _feverCrl.playFull(interval, go);
            }
        }
        else if (notify_kind == 1039)
        {
            // 1039 ends the full version with no seat check.
            fullAnimEnd();
        }
    }

    protected void fullAnimEnd()
    {
        // The mask is hidden only when it exists and is on; the full version is then cleared.
        if (_obj_blackBg && _obj_blackBg.activeSelf)
        {
            _obj_blackBg.SetActive(false);
        }

        _feverCrl.clearFull();
    }

    void feverAnimEnd()
    {
        _feverCrl.clear();
        _obj_blackBg.SetActive(false);


        if (GameConfig.DEBUG)
            Debug.Log("playBonusAnimationThenSend 結束準備進入下一個狀態");

        // fever bouns finish
        cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
    }

    /// <summary>
    /// Full mode shows the panel at unit scale moved to (177, -38); otherwise it is scaled to 0.89
    /// at the origin, keeping its z in both cases.
    /// </summary>
    public void changeMode(bool isFull)
    {
        if(isFull)
        {
            _panelGameObj.transform.localScale = new Vector3(1, 1, 1);
            _panelGameObj.transform.localPosition = new Vector3(177, -38, _panelGameObj.transform.localPosition.z);
        }
        else
        {
            _panelGameObj.transform.localScale = new Vector3(0.89f, 0.89f, 0.89f);
            _panelGameObj.transform.localPosition = new Vector3(0, 0, _panelGameObj.transform.localPosition.z);
        }
    }

}
