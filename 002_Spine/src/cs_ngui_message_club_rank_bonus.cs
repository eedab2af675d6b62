/*
 * Runs a club ranking reward wheel: the club's rank picks a reward tier, that tier's rewards are
 * shuffled onto the wheel's labels, and pressing turn spins the wheel to the reward that was
 * already chosen. State moves from wait (1) to spin (2) only through the turn button. The spin
 * tween's completion moves it to over (3), which shows the prize message, re-enables closing and
 * asks the server for the ladder reward. When the rank falls outside every tier, the turn button
 * is hidden and none of the wheel setup runs.
 */
using Holoville.HOTween;
using UnityEngine;

public sealed class cs_ngui_message_club_rank_bonus : cs_ngui_base
{
	private const int CYCLE = 6;

	private const int STATE_NONE = 0;

	private const int STATE_WAIT = 1;

	private const int STATE_SPIN = 2;

	private const int STATE_OVER = 3;

	private int _nState;

	private GameObject _btn_x;

	private GameObject _btn_turn;

	private GameObject _message;

	private GameObject _btn_message_ok;

	private ClubInfoRank _info;

	private int _rewardTier;

	private int _rewardIndex;

	private long[] _shflRewardArray;

	private int _count;

	public cs_ngui_message_club_rank_bonus(ClubInfoRank info, int rewardIndex)
		: base(msg: true, bundle: false)
	{
		base._prefabName = "message/panel_message_get_rank_bonus";
		_rewardIndex = rewardIndex;
		_info = info;
		base._pixelPerfect = false;
		// rewardIndex is 1-based; any value outside 1..count of reward list 0 is logged and
		// replaced by 1.
		if (_rewardIndex < 1 || _rewardIndex > cs_rank_def.getRewardList(0).Count)
		{
			Debug.LogError("_rewardIndex out of range: " + _rewardIndex);
			_rewardIndex = 1;
		}
	}

	protected override void V_Create()
	{
		_btn_x = bindGameObject("button_x");
		_btn_turn = bindGameObject("button_turn");
		_message = bindGameObject("panel_message");
		_btn_message_ok = bindGameObject("panel_message/button_ok");
		_message.SetActive(value: false);
		_rewardTier = setRewardTier((int)_info.rank_number);
		// setRewardTier returns a value past the last tier when the rank matches none, and the
		// panel then only offers closing.
		if (_rewardTier > cs_rank_def.getRewardListCount() - 1)
		{
			_btn_turn.SetActive(value: false);
			return;
		}
		setRankInfo();
		createBonusList(_rewardTier);
		_shflRewardArray = cs_rank_def.getRewardList(_rewardTier).ToArray();
		cs_random.RandomShuffleVectorInt(_shflRewardArray);
		setAwardList(_shflRewardArray);
		// Converts _rewardIndex from a 1-based position in the tier's unshuffled list into the
		// 0-based slot where that amount landed after shuffling, which is what the spin angle and
		// the end message use; for duplicate amounts the first match wins.
		for (int i = 0; i < _shflRewardArray.Length; i++)
		{
			if (_shflRewardArray[i] == cs_rank_def.getRewardList(_rewardTier)[_rewardIndex - 1])
			{
				_rewardIndex = i;
				break;
			}
		}
		changeState(1);
		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_x))
			{
				cs_main.getInstance.getCsMM.clearMessage();
			}
			else if (e.fromGameObj.Equals(_btn_turn))
			{
				if (_nState == 1)
				{
					changeState(2);
				}
			}
			else if (e.fromGameObj.Equals(_btn_message_ok))
			{
				_message.SetActive(value: false);
			}
			return true;
		}
		return false;
	}

	protected override void V_postVisible(bool isVisible)
	{
	}

	protected override void V_Destroy()
	{
		destroyObserver();
	}

	private void changeState(int state)
	{
		_nState = state;
		switch (_nState)
		{
		case 0:
			break;
		case 1:
			break;
		case 2:
			play();
			break;
		case 3:
			end();
			break;
		}
	}

	/// <summary>
	/// Walks tiers from last to first: a rank above a tier's high bound returns the tier after it,
	/// and a rank at or above its low bound returns that tier. With three tiers where tier 2 spans
	/// 11–20, rank 25 returns 3 at once, which V_Create treats as out of range. A rank below every
	/// low bound returns the tier count.
	/// </summary>
	private int setRewardTier(int rank)
	{
		for (int num = cs_rank_def.getRewardListCount() - 1; num >= 0; num--)
		{
			if (rank > cs_rank_def.getRankBound(num).high)
			{
				return num + 1;
			}
			if (rank >= cs_rank_def.getRankBound(num).low)
			{
				return num;
			}
		}
		return cs_rank_def.getRewardListCount();
	}

	private void setRankInfo()
	{
		if (_info != null)
		{
			bindGameObject("info_my_rank/label_id").GetComponent<UILabel>().text = _info.club_name.ToString();
			bindGameObject("info_my_rank/label_order").GetComponent<UILabel>().text = cs_rank_def.GetRankStr((int)_info.rank_number);
			bindGameObject("info_my_rank/label_score").GetComponent<UILabel>().text = GMethod.conversionCash(_info.score1, 0);
			GameObject gameObject = bindGameObject("info_my_rank/button_face");
			gameObject.SetActive(value: false);
			GameObject gameObject2 = bindGameObject("info_my_rank/obj_club_flag");
			gameObject2.SetActive(value: true);
			GMethod.showClubFlag(gameObject2, _info.club_avatar_baner, _info.club_avatar_pattern, _info.club_avatar_color);
		}
	}

	private void createBonusList(int rewardTier)
	{
		GameObject parent = bindGameObject("content/Scroll_rank_bonus_info/content");
		GameObject gameObject = GMethod.loadPrefab("_prefab/ngui/rank/list_rank_bonus_short_info");
		if (gameObject != null)
		{
			int rewardListCount = cs_rank_def.getRewardListCount();
			for (int i = 0; i < rewardListCount; i++)
			{
				GameObject gameObject2 = Object.Instantiate(gameObject);
				gameObject2.transform.parent = parent.transform;
				gameObject2.transform.localScale = Vector3.one;
				// Rows stack 50 units apart starting 30 below the top, and even rows hide the
				// purple bar to give alternating stripes.
				gameObject2.transform.localPosition = new Vector3(0f, -30 - 50 * i, 0f);
				gameObject2.transform.localRotation = gameObject.transform.localRotation;
				gameObject2.transform.Find("sprite_color_bar").gameObject.SetActive(value: false);
				if (i % 2 == 0)
				{
					gameObject2.transform.Find("sprite_purple_bar").gameObject.SetActive(value: false);
				}
				cs_rank_def.setClubRankBonusInfo(i, gameObject2);
				if (i == rewardTier)
				{
					setMyAwardLevel(gameObject2);
				}
			}
		}
	}

	private void setMyAwardLevel(GameObject list)
	{
		list.transform.Find("sprite_purple_bar").gameObject.SetActive(value: false);
		list.transform.Find("sprite_color_bar").gameObject.SetActive(value: true);
	}

	private void play()
	{
		_btn_x.SetActive(value: false);
		_btn_turn.SetActive(value: false);
		bindGameObject("panel_circle/sprite_wheel_spin").SetActive(value: false);
		GameObject gameObject = bindGameObject("panel_circle/turn_circle_obj");
		// The target is six full turns (2160 degrees) plus the slot's angle, and the duration is
		// stretched by the same fraction of a turn: an angle of 90 gives 2250 degrees over 6.25
		// seconds.
		float delay = 6f + 1f * (ClubReward.RANK_REWARD_ANGLE[_rewardIndex] / 360f);
		float num = 2160f + ClubReward.RANK_REWARD_ANGLE[_rewardIndex];
		Sequence sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(gameObject.transform, delay, new TweenParms().Prop("eulerAngles", new Vector3(0f, 0f, num)).Ease(EaseType.EaseOutQuad)));
		// Tweening localPosition to its current value only holds for one second, so turnFinish
		// runs after a pause once the wheel stops.
		sequence.Append(HOTween.To(gameObject.transform, 1f, new TweenParms().Prop("localPosition", gameObject.transform.localPosition).OnStepComplete(turnFinish)));
		sequence.Play();
	}

	private void end()
	{
		_btn_x.SetActive(value: true);
		showEndMessage();
		cs_net_sender.getInstance.sendGetClubLadderReward();
	}

	private void turnFinish()
	{
		Debug.LogWarning("good job!!!club_rank_bonus::turnFinish!!!");
		changeState(3);
	}

	private void showEndMessage()
	{
		UILabel component = bindLabel("panel_message/label_coin");
		component.text = GMethod.conversionCashPoint(_shflRewardArray[_rewardIndex], 3) + "!";
		_message.SetActive(value: true);
	}

	private void setAwardList(long[] list)
	{
		GameObject gameObject = bindGameObject("panel_circle/turn_circle_obj");
		for (int i = 0; i < list.Length; i++)
		{
			gameObject.transform.Find($"label_score_{i}").GetComponent<UILabel>().text = GMethod.conversionCash(list[i], 1);
		}
	}
}
