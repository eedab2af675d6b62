/*
 * Binds five seat buttons, button_0 to button_4, with their child labels and turns a click on one
 * into a seat request through cs_blackjack_main. setEnable and leaveSeat write the label text that
 * the click handler later reads to choose the request code.
 */
using UnityEngine;
using System.Collections;

public class cs_ngui_blackjack_menu : cs_ngui_base {
	/// <summary>
	/// Index n holds the object bound as button_n, and _lbl[n] holds its "Label" child. V_Create
	/// fills both arrays, so they are null before it runs.
	/// </summary>
	private GameObject[] testSeatTex;
	private UILabel[] _lbl;
//-------------------------------------------------------------------------------
	public cs_ngui_blackjack_menu() : base(false, false, null) {
		_prefabName = "inGameBlackJack/panel_Bj_menu";
		_pixelPerfect = false;
		attachObesrvCb( GameStateObs.Instance );
	}
//-------------------------------------------------------------------------------
	protected override void V_Create() {
		testSeatTex = new GameObject[5];
		_lbl = new UILabel[5];
		for (int i = 0; i < 5; i++) {
			testSeatTex[i] = bindGameObject("button_" + i);
			_lbl[i] = testSeatTex[i].transform.Find("Label").GetComponent<UILabel>();
		}
	}
//-------------------------------------------------------------------------------
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		if (e.evnetType == NguiEventType.onClick) {
            if(e.fromGameObj.name.Equals("button_0") || e.fromGameObj.name.Equals("button_1") || e.fromGameObj.name.Equals("button_2") 
                || e.fromGameObj.name.Equals("button_3") || e.fromGameObj.name.Equals("button_4"))
            {
                // The seat index comes from the name: "button_3" splits into "button" and "3",
                // giving seatid 3, which also indexes _lbl.
                string[] res = e.fromGameObj.name.Split('_');
                int seatid = int.Parse(res[1]);
                // A single space is what leaveSeat writes, so that seat sends code 1. Any other
                // text, such as the digit setEnable writes, sends code 2.
                if (_lbl[seatid].text == " ")
                {
                    cs_blackjack_main.getInstance.sendActivePacketToServer(1, seatid, 0);
                }
                else
                {
                    cs_blackjack_main.getInstance.sendActivePacketToServer(2, seatid, 0);
                }
            }
			Debug.Log(e.fromGameObj.name);
        }
        
		// Every event, click or not, is reported as handled.
		return true;
	}
//-------------------------------------------------------------------------------
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args) {
	}
//-------------------------------------------------------------------------------
	protected override void V_postVisible(bool isVisible) {
		_panelGameObj.SetActive(isVisible);
	}
//-------------------------------------------------------------------------------
	protected override void V_Destroy() {
	}
//-------------------------------------------------------------------------------
    public void setBankerVisible(bool bShow)
    {
        
    }
    public void setEnable(int id)
    {
       
        // The seat's own index becomes its label text, which makes the next click on it send code
        // 2.
        _lbl[id].text = id.ToString();
    }
    public void leaveSeat(int id)
    {
        _lbl[id].text = " ";
    }
}
