/*
 * Plays a button-less roulette reward panel that closes itself. V_Create zeroes the labels and
 * starts a HOTween sequence. The sequence fills the bet and star labels and lights stars, then
 * after 0.2 s scrolls the total of star times win over 1 s. Two seconds after that it clears the
 * message.
 */
using UnityEngine;
using Holoville.HOTween;

public sealed class cs_ngui_message_roulette_reward : cs_ngui_base {
	int _star;
	double _win;
	UILabel _lbl_bet;
	UILabel _lbl_star;
	UILabel _lbl_total;
	cs_scroll_value _scroll_total;
	/// <summary>
	/// Stars 0 to 8 are indexed directly, so checkStarNumber must return at most 9.
	/// </summary>
	UISprite[] _sp_star = new UISprite[9];

	public cs_ngui_message_roulette_reward(int star, double win, bool isBundlePrefab = false, GameObject panelPrefab = null) : base(true, isBundlePrefab, panelPrefab) {
		_prefabName		= "message/panel_message_RouletteReward";
		_pixelPerfect	= false;

		_star = star;
		_win  = win;
    }
	
	protected override void V_Create() {

		for(int index = 0; index < _sp_star.Length; ++index)
		{
			string bind_str = "backgroundScale/background_star_" + index;
			_sp_star[index] = bindSprite(bind_str);
			_sp_star[index].enabled = false;
		}
		_lbl_bet = bindLabel ("label_num");
		_lbl_star = bindLabel ("label_star");
		_lbl_total = bindLabel ("label_win");
		_scroll_total = _panelGameObj.transform.Find("label_win").GetComponent<cs_scroll_value>();
		setOrder(DefNguiOrder.MESSAGE);

		initData ();

		playRewardAni ();
    }
	
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		
		// No input is handled, and the sequence alone closes the panel.
		return false;
	}
	
	protected override void V_postVisible(bool isVisible) {
		if (!isVisible) {

		}
	}
	
	protected override void V_Destroy() {

	}

	private void initData() {
		_lbl_star.text = "0";
		_lbl_bet.text = "0";
		_lbl_total.text = "0";
	}

	private void playRewardAni() {
		Sequence mySequence = null;
		mySequence = new Sequence( new SequenceParms().AutoKill(true));
		mySequence.AppendCallback (betAndStarAni);
        mySequence.AppendInterval (0.2f);
        mySequence.AppendCallback (rewardAni);
        mySequence.AppendInterval (2f);
		mySequence.AppendCallback (destroyMessage);
		mySequence.Play ();
	}

	private void betAndStarAni() {
		_lbl_bet.text = _win.ToString();
		_lbl_star.text = _star.ToString();
		
		int show_star = checkStarNumber (_star);

		// An even count shifts each shown star 24 units right. For 4 stars, sprites 0 to 3 each
		// move +24.
		bool isDouble = show_star % 2 == 0 ? true : false;

		for(int index = 0; index < show_star; ++index) {
			_sp_star[index].enabled = true;

			if (isDouble) {
				float position_x = _sp_star[index].transform.localPosition.x + 24;
				_sp_star[index].transform.localPosition = new Vector3(position_x, _sp_star[index].transform.localPosition.y, 0);
			}
		}
	}

	private void rewardAni() {
		// For example, 3 stars and a win of 100 scroll the total to 300.
		double total = _star * _win;

		_scroll_total.PlayScrollValue (total, 1f);
	}

	private void destroyMessage() {
		cs_main.getInstance.getCsMM.clearMessage ();
	}

	/// <summary>
	/// Looks in slot data 88 for the first row from 0 to 9 whose pay string equals the star number.
	/// It returns that row's parsed count, or 0 when none matches.
	/// </summary>
	private int checkStarNumber(int star_num) {
		int show_start = 0;

		string pay_str = star_num.ToString ();

		cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(88);

		for (int index = 0; index < 10; ++index) {

			if (slot_data.getAmountPay (index).Equals (pay_str)) {
				// int.Parse throws if the count text is not a whole number.
				show_start = int.Parse (slot_data.getAmountCount (index));
				return show_start;
			}
				
		}

		return show_start;
	}
}
