/*
 * Runs a daily-reward window with two stages: a pick stage and a summary stage. In the pick stage
 * the player presses four of nine hidden items. The summary stage shows the day, friend, club and
 * reputation bars, the coin totals and the share and like buttons. A common-subject notification
 * rebuilds the window, and startGame fills the shared _score list from the reward data. Each press
 * then reads _score in order, and the last press sets state to STATE_PickedFinish. showAllItem
 * reveals the rest from the later _score entries and sets STATE_GotoNext. Closing or sharing sends
 * the collect request before destroying the window.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using Firebase.Analytics;

public sealed class cs_ngui_day_reward : cs_ngui_base
{
	#region public var
	public const int STATE_Nothing = 1;
	public const int STATE_PickedFinish = 2;
	public const int STATE_GotoNext = 3;
	/// <summary>
	/// Phase flag, set only through pickedFinish and gotoNext; each of those also resets frame to
	/// 0.
	/// </summary>
	public int state = STATE_Nothing;
	public int frame = 0;
	public const int DELAY_PickedFinish = 50;
	public const int DELAY_GotoNext = 75;
	#endregion

	/// <summary>
	/// Holds four base multipliers at indices 0–3, then one drawn value for each unpicked item at
	/// index 4 onward. Picks read 0–3 and showAllItem reads 4 onward.
	/// </summary>
	private List<int> _score = new List<int>();

	private const int ITEM_NUM = 9;
	private const int LIFE = 4;

	private cs_day_reward_data _day_reward_data;
	
	/// <summary>
	/// Picks left in the pick stage. It also yields the next _score index as LIFE minus this count.
	/// </summary>
	private int _life_count;

	private UnityEngine.GameObject _level_1;
	private UnityEngine.GameObject _level_2;
	private gameItem[] _game_item;
	private UILabel _label_life;
	private UILabel[] _label_score_Lv1;

	private UnityEngine.GameObject _btn_x;
	private UnityEngine.GameObject _btn_share;
	private UnityEngine.GameObject _btn_like;
	private UILabel[] _label_score_Lv2;
	private UnityEngine.GameObject _day_bar;
	private UnityEngine.GameObject _friend_bar;
	private UnityEngine.GameObject _club_bar;
	private UnityEngine.GameObject _prestige_bar;
	private UILabel _label_day_info;
	private UILabel _label_friend_info;
	private UILabel _label_club_info;
	private UILabel _label_prestige_info;
	private UILabel _label_day_text;
	private UILabel _label_friend_text;
	private UILabel _label_club_text;
	private UILabel _label_prestige_text;
	private UILabel _label_club_title;
	private UILabel _label_prestige_title;

	private UILabel _label_today;
	private UILabel _label_like;
	private UILabel _label_vip;
	private UILabel _label_total;

	private TweenPosition[] _tps;

	/// <summary>
	/// Every pick count starts at LIFE; the count is reset again each time the window is rebuilt
	/// for a new reward.
	/// </summary>
	public cs_ngui_day_reward() : base(false , false, null)
	{
		_prefabName = "lobby/panel_day_reward";
		_pixelPerfect = false;

		_life_count = LIFE;

		attachObesrvCb(CommonObs.Instance);
	}

	protected override void V_Create()
	{
		_level_1 = bindGameObject("level_1");
		_level_2 = bindGameObject("level_2");
		// Level 1
		_game_item = new gameItem[ITEM_NUM];
		for(int i = 0; i < ITEM_NUM; i++)
		{
			gameItem item = new gameItem();
			item.init(bindGameObject("level_1/button_item_"+i));
			_game_item[i] = item;
		}

		// Reset here as well as in the constructor, because the window is rebuilt for each reward.
		_life_count = LIFE;
		_label_life = bindLabel("level_1/label_life");
		_label_life.text = "" + _life_count;

		// The four pick-stage labels match _score indices 0–3 in order: day, friend, club,
		// reputation.
		_label_score_Lv1 = new UILabel[LIFE];
		_label_score_Lv1[0] = bindLabel("level_1/label_day");
		_label_score_Lv1[1] = bindLabel("level_1/label_friend");
		_label_score_Lv1[2] = bindLabel("level_1/label_club");
		_label_score_Lv1[3] = bindLabel("level_1/label_prestige");
		for(int i = 0; i < LIFE; i++)
		{ _label_score_Lv1[i].text = string.Empty; }

		// Level 2
		_btn_x = bindGameObject("level_2/button_x");

		_btn_share = bindGameObject("level_2/button_share");
		_btn_like = bindGameObject("level_2/button_like");

		_label_score_Lv2 = new UILabel[LIFE];
		_label_score_Lv2[0] = bindLabel("level_2/object_days/label_score");
		_label_score_Lv2[1] = bindLabel("level_2/object_friends/label_score");
		_label_score_Lv2[2] = bindLabel("level_2/object_club/label_score");
		_label_score_Lv2[3] = bindLabel("level_2/object_prestige/label_score");

		_day_bar = bindGameObject("level_2/object_days/sprite_bar");
		_friend_bar = bindGameObject("level_2/object_friends/sprite_bar");
		_club_bar = bindGameObject("level_2/object_club/sprite_bar");
		_prestige_bar = bindGameObject("level_2/object_prestige/sprite_bar");

		_label_day_info = bindLabel("level_2/object_days/label_info");
		_label_friend_info = bindLabel("level_2/object_friends/label_info");
		_label_club_info = bindLabel("level_2/object_club/label_info");
		_label_prestige_info = bindLabel("level_2/object_prestige/label_info");
		_label_day_text = bindLabel("level_2/object_days/label_day");
		_label_friend_text = bindLabel("level_2/object_friends/label_friends");
		_label_club_text = bindLabel("level_2/object_club/label_club");
		_label_prestige_text = bindLabel("level_2/object_prestige/label_prestige");
		_label_club_title = bindLabel("level_2/object_club/label_title");
		_label_prestige_title = bindLabel("level_2/object_prestige/label_title");
		string colonText = " :";
		// The club and reputation titles are localized strings with " :" appended.
		_label_club_title.text = cs_xml_data.getInstance.getStr(7609) + colonText;
		_label_prestige_title.text = cs_xml_data.getInstance.getStr(7356) + colonText;

		_label_today = bindLabel("level_2/Label_today_num");
		_label_like = bindLabel("level_2/Label_like_num");
		_label_vip = bindLabel("level_2/Label_vip_num");
		_label_total = bindLabel("level_2/Label_total_num");

		// 關閉
		changeLevel(1);
		
		setOrder(DefNguiOrder.DAY_REWARD);
		visible = false;
	}

	/// <summary>
	/// Click events handle closing and sharing. Press events handle the like button and item picks.
	/// Returns true for every click or press, whether or not a handled object sent it, and false
	/// for other event types.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if(e.evnetType == NguiEventType.onClick)
		{
            if (e.fromGameObj.Equals(_btn_x))
            {
                cs_net_sender.getInstance.sendCollectDayReward();
                destroy();
            }
            else if (e.fromGameObj.Equals(_btn_share))
            {
				cs_game_social cgs = cs_main.getInstance.getCsGs;
				// Without a Facebook login, sharing falls back to collecting and closing, just
				// like the X button.
				if (!cgs.isFacebookLogin())
				{
					cs_net_sender.getInstance.sendCollectDayReward();
					destroy();
					return true;
				}

				// With publish permission, posts a feed entry, logs a share event and collects.
				// Without it, only a permission request is made. The window stays open, so the
				// player can press share again.
				if (cgs.checkPublishPermissions())
				{
                    cs_player_self_data csp = cs_player_self_data.getInstance;
                    string picture;
                    if (GameConfig.IsFC())
                    {
                        picture = "https://cdn.example/patch/FeedPictures/lvFeed_winBackCoin_5.jpg";
                    }
                    else
                    {
                        // Outside the IsFC build, the picture is taken from the player's patch
                        // location rather than a fixed address.
                        picture = csp.PatchURL + "FeedPictures/lvFeed_winBackCoin_5.jpg";
                    }                 
					cs_game_social csg = cgs;
					Dictionary<string, string> dic = new Dictionary<string, string>();
					dic.Add("link", csp.AppUrl);
					dic.Add("name", String.Format(GMethod.getLocalizeString("8015"), csp.full_show_info.nickname));
					dic.Add("picture", picture);
					// The caption reuses the total text that setEndInfo wrote, so setEndInfo must
					// have run before share is pressed.
					dic.Add("caption", String.Format(GMethod.getLocalizeString("8016"), csp.full_show_info.nickname, _label_total.text));
					csg.createFeedNoDialog(dic);
                    
                    if (cs_main.getInstance.FirebaseInitialized)
                    {
	                    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventShare,
		                    new Parameter(FirebaseAnalytics.ParameterContentType, "1"),
		                    new Parameter(FirebaseAnalytics.ParameterItemId, "0"),
		                    new Parameter(FirebaseAnalytics.ParameterMethod, "Facebook"));
                    }

					cs_net_sender.getInstance.sendCollectDayReward();
					destroy();
				}
				else
				{
					cgs.LogInWithPublishPermissions();
				}
            }
			return true;
		}
		else if(e.evnetType == NguiEventType.onPress)
		{
			// Only the press-down of the like button acts, because e.value is true on press. The
			// button is hidden first, so it cannot fire twice.
			if(e.fromGameObj.Equals(_btn_like) && (bool) e.value)
			{
				_btn_like.SetActive(false);
                GMethod.gotoFanPageForApp();
                cs_main.getInstance.CheckFBAppIsOpen();
                cs_net_sender.getInstance.sendFBlike();

                String tempMessage = GMethod.getLocalizeString("8005");
                ArrayList messageData = new ArrayList { 2, tempMessage };
                cs_main.getInstance.getCsMM.addMessage(1, messageData, MsgUniqueType.NORMAL, null);
			}

			// Item picks are ignored once all four lives are used. Presses still return true.
			if(_life_count > 0)
			{
				for(int i = 0; i < ITEM_NUM; i++)
				{
					if(e.fromGameObj.Equals(_game_item[i].getBtn))
					{
						// A second press on a picked item does nothing, and no life is used.
						if(!_game_item[i].isPicked)
						{
							// The reward depends on the pick order, not on which item is pressed.
							// The first pick always shows _score[0] (days multiplier), and the
							// fourth shows _score[3] (club multiplier).
							int scorIndex = LIFE - _life_count;
							_game_item[i].picked(true, (int)_score[scorIndex]);
							_label_score_Lv1[scorIndex].text = "x "+(int)_score[scorIndex];
							_life_count--;
							_label_life.text = "" + _life_count;

							// After the fourth pick the state moves to STATE_PickedFinish with
							// frame reset. Nothing here changes the stage.
							if(_life_count <= 0)
							{
								pickedFinish();
							}
							
							if(GameConfig.DEBUG)
							{
								Debug.Log(i);
							}
						}
						return true;
					}
				}
			}
			
			return true;
		}
		
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	protected override void V_OnNguiBridge(global::Subject suject, int notify_kind, ArrayList args)
	{
		if(suject.getSubjectKind() == SubjectKind.COMMON)
		{
			switch(notify_kind)
			{
				// Rebuilds the window objects and deals new rewards from the payload, then shows
				// the window. The payload's first argument must be a cs_day_reward_data.
				case 1013:
					{
						create(DefNguiNameID.DAY_REWARD, true);// gameObject需要重新建置
						startGame((cs_day_reward_data) args[0]);
						visible = true;
						break;
					}
				// Closes the window without sending the collect request.
				case 1014:
					{
						destroy();
						break;
					}
			}
		}
	}

	protected override void V_Destroy()
	{
		
	}
	
	// gameItem
	#region gameItem
	public class gameItem
	{
		public UnityEngine.GameObject getBtn{get{return _btn;}}
	    public UnityEngine.GameObject getBg{get{return _bg;}}
	    public UnityEngine.GameObject getFrame{get{return _frame;}}
		private UnityEngine.GameObject _btn;
		private UnityEngine.GameObject _bg;
		private UnityEngine.GameObject _frame;
        private UISprite _box;
		private UnityEngine.GameObject _bubble;
		private UILabel _label;
		
		private bool _is_picked;
		public bool isPicked
		{
			get{return _is_picked;}
			set{_is_picked = value;}
		}

		public gameItem()
		{

		}
		
		/// <summary>
		/// The button must have children background, sprite_frame, sprite_box, sprite_bubble and
		/// sprite_bubble/label. Init hides the frame and bubble and clears the picked flag.
		/// </summary>
		public void init(UnityEngine.GameObject btn)
		{
			_btn = btn;
			_bg = _btn.transform.Find("background").gameObject;
			_frame = _btn.transform.Find("sprite_frame").gameObject;
			_frame.SetActive(false);
            _box = _btn.transform.Find("sprite_box").GetComponent<UISprite>();
			_bubble = _btn.transform.Find("sprite_bubble").gameObject;
			_label = _btn.transform.Find("sprite_bubble/label").GetComponent<UILabel>();
			
			_bubble.SetActive(false);
			_is_picked = false;
		}

        /// <summary>
        /// Reveals the value and greys the item. A player pick then turns it back to white and
        /// shows the frame. Items revealed by showAllItem keep the grey look.
        /// </summary>
        public void picked(bool player_pick, int score)
        {
            _bubble.SetActive(true);
            _label.text = "x" + score.ToString();
            _bg.GetComponent<UISprite>().color = Color.grey;
            _bubble.GetComponent<UISprite>().color = Color.grey;
            _box.color = Color.grey;

		    if (player_pick)
		    {
		        _frame.SetActive(true);
		        _bubble.GetComponent<UISprite>().color = Color.white;
		        _bg.GetComponent<UISprite>().color = Color.white;
                _box.color = Color.white;
            }

            _is_picked = true;
		}
	}
	#endregion

	// 初始時，亂數產生金額在gameItem
	private void startGame(cs_day_reward_data data)
	{
		// The base multipliers come first, in the same order as the pick-stage labels.
		_score.Clear();
		_score.Add(data.days_multiply);
		_score.Add(data.friend_multiply);
		_score.Add(data.active_friend_multiply);
		_score.Add(data.cClubBonusMultiply);

		int[] multiplications = data.extra_multiplications;
		int mul_size = multiplications.Length;

		// Sorts descending with sortExtraMultiplications. For example, [2,6,1,5,3,4] becomes
		// [6,5,4,3,2,1].
		Array.Sort(multiplications, sortExtraMultiplications);

		// With six values, half is 3. The "low" list takes the first three (the largest: 6, 5, 4),
		// minus any value equal to the days, friend or active-friend multiplier. The "high" list
		// takes 3, 2, 1 unfiltered. With an odd count, the extra value goes to the high list.
		int half = mul_size / 2;
        // 切兩半後，排出沒有轉出來的
        List<int> mul_low_list = new List<int>();
		List<int> mul_high_list = new List<int>();
		
		for(int i = 0; i < half; i++)
		{
			if(multiplications[i] != data.days_multiply &&
			   multiplications[i] != data.friend_multiply &&
			   multiplications[i] != data.active_friend_multiply)
			{
				mul_low_list.Add(multiplications[i]);
			}
		}
        
		for(int i = half; i < mul_size; i++)
		{
			mul_high_list.Add(multiplications[i]);
		}

		int rn = 0;
		int low_count = 0;
		int high_count = 0;
        int mul_low_size = mul_low_list.Count;
        int mul_high_size = mul_high_list.Count;
        for (int i = 0; i < ITEM_NUM; i++)
        {
            if (_game_item[i].isPicked)
                continue;
            bool b = false;
            // Each unpicked item has a 50% chance to draw from the low list, for at most three low
            // draws in total and only while that list is non-empty. Otherwise the item draws from
            // the high list.
            if(low_count < 3 && mul_low_size > 0 )
                b = UnityEngine.Random.Range(0f, 1f) > 0.5f ? true : false;
            else 
                b = false;
            if (b)
            {
                low_count++;
                rn = UnityEngine.Random.Range(0, mul_low_size);
                _score.Add(mul_low_list[rn]);
                // Low draws are removed, so a low value is never dealt twice. High draws stay in
                // the list, so a high value can repeat.
                mul_low_list.RemoveAt(rn);
                mul_low_size = mul_low_list.Count;
            }
            else
            {
                rn = UnityEngine.Random.Range(0, mul_high_size);
                _score.Add(mul_high_list[rn]);
            }
        }

		for(int i = 0; i < _score.Count; i++)
		{
            if (GameConfig.DEBUG)
                Debug.LogWarning(_score[i]);
		}

		setEndInfo(data);
	}

	/// <summary>
	/// A descending comparator: it returns -1 when x is larger, so larger values sort first.
	/// </summary>
	private int sortExtraMultiplications(int x, int y)
	{
		if (x > y)      // If the first parameter is greater, return -1 to put it first
			return -1;
		if (x < y)      // If the first parameter is less than the second, return 1 to put it second
			return 1;
		return 0;      // If they're equal, return 0 to leave it where it was
	}

	private void setEndInfo(cs_day_reward_data data)
	{
		// A friend_num below 7 is used as the bar step count (0–6). Any value of 7 or more leaves
		// friend at 0, which hides the bar.
		int[] student = { 0, 1,  5,  10,  20,  30, 50 };
		int friend = 0;
        if (data.friend_num < student.Length)
            friend = data.friend_num;

        cs_game_social cgs = cs_main.getInstance.getCsGs;
        int sumfr = cgs.getFriendRoster().Count;

		int[] club = { 1, 3, 5, 7, 8, 9 };
		int club_lv = 0;
		// Club level maps to the first threshold index it does not exceed. Examples: level 0 and
		// level 1 give 0, level 4 gives 2 (4 > 1, 4 > 3, 4 <= 5), level 9 gives 5, and anything
		// above 9 ends at 6.
		for (int i = 0; i < club.Length; i++)
		{
			if (data.cClubLevel <= club[i])
			{
				if (data.cClubLevel == 0)
				{ club_lv = 0; break; }
				club_lv = i;
				break;
			}
			club_lv += 1;
		}

		int[] repu = { 1, 250, 800, 3000, 10000, 30000 };
		int repu_level = 0;
        // Reputation uses the same stepping. Examples: 0 or 1 gives 0, 250 gives 1, 251 gives 2,
        // and anything above 30000 gives 6.
        for (int i = 0; i < repu.Length; i++)
		{
			if (data.dwReputation <= repu[i])
			{
				if (data.dwReputation == 0)
				{ repu_level = 0; break; }
				repu_level = i;
				break;
			}
			repu_level += 1;
		}

		// Each step adds about 56.67 units of width, and six steps make about 340. For example,
		// running_days of 3 gives (int)169.9998, which is 169. The bar is hidden at 0 steps.
		_day_bar.SetActive(data.running_days > 0);
		_day_bar.GetComponent<UIWidget>().width = (int)( data.running_days * 56.6666f);
		_friend_bar.SetActive(friend > 0);
		_friend_bar.GetComponent<UIWidget>().width = (int)(friend * 56.6666f);
		_club_bar.SetActive(club_lv > 0);
		_club_bar.GetComponent<UIWidget>().width = (int)(club_lv * 56.6666f);
		_prestige_bar.SetActive(repu_level > 0);
		_prestige_bar.GetComponent<UIWidget>().width = (int)(repu_level * 56.6666f);

		_label_day_text.text = 	data.running_days + " / " + 6;
		// The friend text shows the live roster size, while the bar above uses data.friend_num.
		_label_friend_text.text = 	sumfr + " / " + 50;
		_label_club_text.text =	data.cClubLevel + " / " + 9;
		_label_prestige_text.text = data.dwReputation + " / " + 30000;
		
		_label_score_Lv2[0].text = "x"+ data.days_multiply;
		_label_score_Lv2[1].text = "x"+ data.friend_multiply;
		_label_score_Lv2[2].text = "x"+ data.active_friend_multiply;
		_label_score_Lv2[3].text = "x"+ data.cClubBonusMultiply;
		
		// Each base value is divided by 1000 and shown with a K suffix.
		_label_day_info.text = 		data.days_bonus_base/1000 +"K";
		_label_friend_info.text = 	 data.friend_bonus_base/1000 +"K";
		_label_club_info.text	= data.dwClubLevelReward/1000+"K";
		_label_prestige_info.text = data.dwReputaionReward / 1000 + "K";

		_label_today.text = "$ " + GMethod.conversionCashPoint(data.total_coins, 3, ",");
		
        // 讚外的金額 = total_coins_with_fan_bonus - total_coins
	    double diff = (data.total_coins_with_fan_bonus - data.total_coins);
        // A zero fan bonus shows the like button, except in the Simplified language. There the
        // like is sent right away and the button stays hidden. A non-zero bonus always hides the
        // button.
        if (diff == 0)
        {
            bool isSimplified = Localization.language == "Simplified";
            _btn_like.SetActive(!isSimplified);
            if (isSimplified)
            {
                cs_net_sender.getInstance.sendFBlike();
            }
        }
        else
        {
            _btn_like.SetActive(false);
		}

		_label_like.text = "$ " + GMethod.conversionCashPoint(diff, 3, ",");
		cs_vip_factor_data_xml vipDailyRewardFactor = cs_xml_data.getInstance.getVipData(cs_player_self_data.getInstance.vip_level);

		// The VIP percentage becomes a factor. For example, a DailyRewardScale of 20 gives 1.2.
		// With a fan-bonus total of 100000, the VIP line shows 20000 and the total shows 120000.
		double vip_scale = (vipDailyRewardFactor.DailyRewardScale + 100) / 100d;
		_label_vip.text = "$ " + GMethod.conversionCashPoint(data.total_coins_with_fan_bonus * vip_scale - data.total_coins_with_fan_bonus, 3, ",");
		_label_total.text = "$ " + GMethod.conversionCashPoint(data.total_coins_with_fan_bonus * vip_scale, 3, ",");
	}

	public void showAllItem()
	{
		// Unpicked items take _score entries from index 4 on, in item order. Four picks leave five
		// items, which use indices 4–8.
		int score_index = LIFE;
		for(int i = 0; i < ITEM_NUM ; i++)
		{
			if(_game_item[i].isPicked)
				continue;

			if(score_index >= 9)
			{
				Debug.LogError("超過範圍 " + score_index);
				return;
			}
			
			_game_item[i].picked(false, _score[score_index]);
			score_index++;
		}
		
		gotoNext();
	}

	/// <summary>
	/// Hides both stages and then shows the one asked for. Any level other than 1 or 2 leaves both
	/// stages hidden.
	/// </summary>
	public void changeLevel(int level)
	{
		_level_1.SetActive(false);
		_level_2.SetActive(false);

		switch(level)
		{
		case 1:
			_level_1.SetActive(true);
			break;
		case 2:
			_level_2.SetActive(true);
			break;
		}
	}

	private void pickedFinish()
	{
		state = STATE_PickedFinish;
		frame = 0;
	}
	
	private void gotoNext()
	{
		state = STATE_GotoNext;
		frame = 0;
	}
}
