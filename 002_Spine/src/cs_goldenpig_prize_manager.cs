/*
 * Drives the nine-cell prize highlight for the golden pig slot. Awake finds nine cell frames and
 * their lock overlays, wraps each frame in a RewardAni, and creates eight empty group parents.
 * computePlate sorts cells into those groups from a spin result. showIconEffect then lights one
 * cell, and hiddenAllPrize_frame returns every cell and its borrowed icon to this object.
 * showOverall builds a big-win panel from the template taken in Start, and destroyCoin removes the
 * coin effect clones. _prize_buffer, _rewardAniContainer and _lockFrame share the same cell index,
 * 0 to 8.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Game.Gamble;
using Holoville.HOTween;
using UnityEngine;

public class cs_goldenpig_prize_manager : cs_nineSquare_prize_manager
{
	public const int NUM_FRAME = 9;
	/// <summary>
	/// Awake replaces this with eight new group objects, so the four-element array set here does
	/// not survive Awake.
	/// </summary>
	public GameObject[] prizeGroup = new GameObject[4];
	public GameObject[] _lockFrame;
	public cs_goldenpig_prize_manager.RewardAni[] _rewardAniContainer;
	/// <summary>
	/// The five even cell indices that jpPrizateSet moves together into group 0.
	/// </summary>
	private int[] prizeJPindex = new int[] { 0, 2, 4, 6, 8 };
	private GameObject _objFullPigRate;
	private IconSprite _scFullPigRateNum;
	private IconSprite _scFullPigWord;
	private TweenParms _lockFrameTweenParm = new TweenParms();
	/// <summary>
	/// Maps a merged symbol key to its distinct cell ids. computePlate clears it at the start of
	/// every call.
	/// </summary>
	private Dictionary<int, List<int>> _prizeGroupDic = new Dictionary<int, List<int>>();

	/// <summary>
	/// Holds the three child visuals of one cell frame: a legacy Animation clip, an Animator reward
	/// state and a group of four fire Animators.
	/// </summary>
	public class RewardAni
	{
		private GameObject _goFrame;
		private GameObject _goNormalAni;
		private GameObject _goRewardAni;
		private GameObject _goFireGroup;
		private Animation _normalAni;
		private Animator _rewardAni;
		private Animator[] _fireAni;

		public RewardAni()
		{
		}

		public GameObject getGoNormalAni
		{
			get
			{
				return _goNormalAni;
			}
		}

		/// <summary>
		/// Expects children named "ani", "rewardAni" and "group", with "f1" to "f4" under "group".
		/// A missing child makes Find return null, and the following .gameObject access then
		/// throws.
		/// </summary>
		public void init(GameObject frame)
		{
			_goFrame = frame;
			_goNormalAni = frame.transform.Find("ani").gameObject;
			_goRewardAni = frame.transform.Find("rewardAni").gameObject;
			_goFireGroup = frame.transform.Find("group").gameObject;
			_normalAni = _goNormalAni.GetComponent<Animation>();
			_rewardAni = _goRewardAni.GetComponent<Animator>();
			int fireCount = 4;
			_fireAni = new Animator[fireCount];
			// Runs from 1 to 4 because the children are named from f1, so child f1 is stored at
			// index 0.
			for (int i = 1; i <= fireCount; i++)
			{
				_fireAni[i - 1] = _goFireGroup.transform.Find("f" + i).gameObject.GetComponent<Animator>();
			}
		}

		public void ShowAni(bool isNormalAni, string aniName)
		{
			if (isNormalAni)
			{
				_goNormalAni.SetActive(true);
				_normalAni.Stop();
				// Rewinding to time 0 before Play makes the clip restart from its beginning even
				// if it was mid-play.
				_normalAni[aniName].time = 0f;
				_normalAni.Play(aniName);
			}
			else
			{
				// The reward path hides the normal visual so only the Animator state is seen.
				_goNormalAni.SetActive(false);
				_goRewardAni.SetActive(true);
				_rewardAni.Play(aniName);
			}
		}

		public void ShowFireAni(int starNo)
		{
			_goFireGroup.SetActive(true);
			for (int i = 0; i < _fireAni.Length; i++)
			{
				// Every fire Animator plays the same state, built from the star number; for
				// example, starNo 3 plays "star3".
				_fireAni[i].Play("star" + starNo);
			}
		}

		public void HideAni()
		{
			_goNormalAni.SetActive(false);
			_goRewardAni.SetActive(false);
			_goFireGroup.SetActive(false);
		}
	}

	private void Awake()
	{
		prizeGroup = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			GameObject group = new GameObject();
			group.name = "prize" + i;
			group.transform.parent = transform;
			prizeGroup[i] = group;
		}
		_lockFrame = new GameObject[NUM_FRAME];
		_rewardAniContainer = new cs_goldenpig_prize_manager.RewardAni[NUM_FRAME];
		_prize_buffer = new GameObject[NUM_FRAME];
		for (int i = 0; i < NUM_FRAME; i++)
		{
			// Cells must be named frame0 to frame8 directly under this transform, with matching
			// overlays under LockFrame. Both stay hidden until showIconEffect or ShowLockFrame
			// turns them on.
			_prize_buffer[i] = transform.Find("frame" + i.ToString()).gameObject;
			_prize_buffer[i].SetActive(false);
			_lockFrame[i] = transform.Find("LockFrame/frame" + i.ToString()).gameObject;
			_lockFrame[i].SetActive(false);
			RewardAni rewardAni = new RewardAni();
			// This wraps the same object stored in _prize_buffer[i], so a cell and its animation
			// wrapper share one index.
			rewardAni.init(transform.Find("frame" + i.ToString()).gameObject);
			_rewardAniContainer[i] = rewardAni;
		}
		_lockFrameTweenParm.Prop("localScale", Vector3.one);
		_lockFrameTweenParm.Ease(EaseType.EaseInBack);
	}

	protected override void Start()
	{
		// showOverall returns early while this template is null.
		_obj_overall_org = cs_nineSquare_main.getInstance.feverObject;
		string path = "_prefab/ngui/inGame/other_game_big_win_for_goldenpig";
		_effect_coin_org = ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject;
		_effect_coin_posY = 150f;
		_effect_coin_posZ = 0f;
		GameObject prizeObject = GameObject.Find("prize_object");
		// A missing prize_object is only logged; Start has nothing left to do after this check
		// either way.
		if (prizeObject == null)
		{
			Debug.LogError("ninesquare prize_object = null");
			return;
		}
	}

	/// <summary>
	/// Each entry of posAry is a cell index into _lockFrame. With isBegin false, the overlay shows
	/// sprite frame 1 at its current scale. With isBegin true, it switches to sprite frame 0, jumps
	/// to double scale and shrinks back to 1 over 0.8 s with EaseInBack.
	/// </summary>
	public void ShowLockFrame(int[] posAry, int lockType, bool isBegin = true)
	{
		TweenParms parms = new TweenParms();
		parms.Prop("localScale", Vector3.one);
		parms.Ease(EaseType.EaseInBack);
		for (int i = 0; i < posAry.Length; i++)
		{
			GameObject frame = _lockFrame[posAry[i]];
			frame.SetActive(true);
			IconSprite sprite = frame.GetComponent<IconSprite>();
			sprite.SetFrame(1);
			if (isBegin)
			{
				sprite.SetFrame(0);
				frame.transform.localScale = new Vector3(2f, 2f, 2f);
				HOTween.To(frame.transform, 0.8f, parms);
			}
		}
	}

	public void HideLockFrame()
	{
		for (int i = 0; i < _lockFrame.Length; i++)
		{
			_lockFrame[i].SetActive(false);
		}
	}

	public void computePlate(cs_slots_result_data resul_data)
	{
		// The checks run in a fixed order: a special event beats an overall win, and an overall
		// win beats a bonus. Each early-return path puts its cells in group 0 only.
		_prizeGroupDic.Clear();
		if (resul_data.special_event == 1)
		{
			jpPrizateSet();
			return;
		}
		if (resul_data.win_line_number == 0 && resul_data.overallType >= 7 && resul_data.overallType <= 16)
		{
			overallSet();
			return;
		}
		if (resul_data.bonus)
		{
			bonusSet(resul_data);
			return;
		}
		foreach (SlotsWinLineData winLine in resul_data.win_line_datas)
		{
			// Symbols of one family merge into one key. For example, win_symbol 7 gives key 6,
			// which becomes 8, and win_symbol 2 gives key 1, which becomes 4.
			int key = winLine.win_symbol - 1;
			if (key == 6 || key == 7 || key == 8 || key == 201)
			{
				key = 8;
			}
			if (key == 4 || key == 3 || key == 1 || key == 100)
			{
				key = 4;
			}
			List<int> locations;
			if (!_prizeGroupDic.TryGetValue(key, out locations))
			{
				// The location ids are copied into a new list, so adding merged ids later does not
				// change the win line's own collection.
				_prizeGroupDic.Add(key, new List<int>(winLine.win_locIDs));
			}
			else
			{
				foreach (int locID in winLine.win_locIDs)
				{
					// Duplicates are skipped, so each cell appears once per key. A cell listed
					// under two keys ends up in the group of whichever key is enumerated later.
					if (!locations.Contains(locID))
					{
						locations.Add(locID);
					}
				}
			}
		}
		// Each distinct key takes the next group in the dictionary's enumeration order. For
		// example, keys 8 and 4 fill groups 0 and 1. Only eight groups exist, so at most eight
		// distinct keys can be placed.
		int groupIndex = 0;
		foreach (KeyValuePair<int, List<int>> pair in _prizeGroupDic)
		{
			foreach (int locID in pair.Value)
			{
				_prize_buffer[locID].transform.parent = prizeGroup[groupIndex].transform;
			}
			groupIndex++;
		}
	}

	private void jpPrizateSet()
	{
		for (int i = 0; i < 5; i++)
		{
			_prize_buffer[prizeJPindex[i]].transform.parent = prizeGroup[0].transform;
		}
	}

	private void overallSet()
	{
		for (int i = 0; i < NUM_FRAME; i++)
		{
			_prize_buffer[i].transform.parent = prizeGroup[0].transform;
		}
	}

	private void bonusSet(cs_slots_result_data resul_data)
	{
		// Each entry of loc is a cell index.
		SlotsWinBonusData bonusData = resul_data.win_bonus_data;
		for (int i = 0; i < bonusData.loc.Length; i++)
		{
			_prize_buffer[bonusData.loc[i]].transform.parent = prizeGroup[0].transform;
		}
	}

	/// <summary>
	/// The plate icon is moved under the cell's normal visual so hiddenAllPrize_frame can hand it
	/// back later. Symbols 0, 1, 2, 3, 4 and 11 play named reward Animator states. Any other symbol
	/// falls back to the "prize7_ani" legacy clip. Fire plays in every case.
	/// </summary>
	public void showIconEffect(int index, GameObject plateIcon, int starNo, int symbol)
	{
		RewardAni rewardAni = _rewardAniContainer[index];
		_prize_buffer[index].SetActive(true);
		plateIcon.transform.parent = rewardAni.getGoNormalAni.transform;
		switch (symbol)
		{
		case 1:
			rewardAni.ShowAni(false, "goldenPig");
			break;
		case 3:
			rewardAni.ShowAni(false, "sliverPig");
			break;
		case 4:
			rewardAni.ShowAni(false, "normalPig");
			break;
		case 2:
			rewardAni.ShowAni(false, "goldenCoin");
			break;
		case 11:
			rewardAni.ShowAni(false, "mjpIcon");
			break;
		case 0:
			rewardAni.ShowAni(false, "jpAni");
			break;
		default:
			rewardAni.ShowAni(true, "prize7_ani");
			break;
		}
		rewardAni.ShowFireAni(starNo);
	}

	public override void showPrize(int index, GameObject plateIcon)
	{
	}

	public override void hiddenPrize(int index)
	{
	}

	/// <summary>
	/// Undoes computePlate and showIconEffect: every cell leaves its group for this object, its
	/// visuals are hidden and its icon is returned.
	/// </summary>
	public override void hiddenAllPrize_frame()
	{
		for (int i = 0; i < _prize_buffer.Length; i++)
		{
			_prize_buffer[i].transform.parent = gameObject.transform;
			RewardAni rewardAni = _rewardAniContainer[i];
			rewardAni.HideAni();
			parentSetPrizeMesg(rewardAni.getGoNormalAni);
		}
	}

	private void parentSetPrizeMesg(GameObject obj)
	{
		// Only the first child is moved, since each showIconEffect call attaches one icon.
		if (obj.transform.childCount > 0)
		{
			Transform child = obj.transform.GetChild(0);
			child.parent = gameObject.transform;
		}
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so the child count and indexes stay fixed while
	/// this loop scans for matching clone names.
	/// </summary>
	public override void destroyCoin()
	{
		if (GMethod.CheckChildInParent("other_game_big_win_for_goldenpig(Clone)", transform))
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject child = transform.GetChild(i).gameObject;
				if (child.name == "other_game_big_win_for_goldenpig(Clone)")
				{
					Destroy(child);
				}
			}
			_effect_coin = null;
		}
		if (_effect_firework != null)
		{
			// The firework is only hidden, not destroyed, so it can be shown again.
			_effect_firework.SetActive(false);
		}
	}

	public override void showOverall(int overall_type, GameObject obj)
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("showOvarall : " + overall_type + " (Type)");
		}
		// Only types 1 to 16 are shown, matching the range that computePlate accepts.
		if (overall_type < 1 || overall_type > 16)
		{
			return;
		}
		if (_obj_overall_org == null)
		{
			return;
		}
		// The clone is named with the seat id and placed relative to this manager.
		_obj_overall = Instantiate<GameObject>(_obj_overall_org);
		_obj_overall.transform.name = "overall_obj_" + _seat_id;
		_obj_overall.transform.parent = gameObject.transform;
		if (GameConfig.DEBUG)
		{
			Debug.Log(_obj_overall.transform.parent);
		}
		_obj_overall.transform.localPosition = new Vector3(-30f, 20f, 0f);
		_obj_overall.transform.localEulerAngles = Vector3.zero;
		_obj_overall.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		_obj_img = _obj_overall.transform.Find("scale/sprite_image").gameObject;
		_objFullPigRate = _obj_overall.transform.Find("scale/ObjPigWord").gameObject;
		_objFullPigRate.SetActive(false);
		_scFullPigRateNum = _obj_overall.transform.Find("scale/ObjPigWord/RateNum").gameObject.GetComponent<IconSprite>();
		// The rate number, word, both lights and the black backdrop are each moved to layer 31.
		_scFullPigRateNum.gameObject.layer = 31;
		_scFullPigWord = _obj_overall.transform.Find("scale/ObjPigWord/Word").gameObject.GetComponent<IconSprite>();
		_scFullPigWord.gameObject.layer = 31;
		GameObject lightPig = _obj_overall.transform.Find("scale/sprite_bg_light_pig").gameObject;
		lightPig.layer = 31;
		GameObject lightNormal = _obj_overall.transform.Find("scale/sprite_bg_light_normal").gameObject;
		lightNormal.layer = 31;
		_obj_overall.transform.Find("OtherBlackBg").gameObject.layer = 31;
		// The icon is cloned from the "normal" child of obj and shows the sprite frame equal to
		// overall_type.
		GameObject normal = obj.transform.Find("normal").gameObject;
		GameObject icon = Instantiate<GameObject>(normal);
		IconSprite iconSprite = icon.GetComponent<IconSprite>();
		// Types 1 to 6 show the pig rate group and the pig light. On a Chinese-language device the
		// word frame follows the type; otherwise it stays at frame 0.
		if (overall_type >= 1 && overall_type <= 6)
		{
			_objFullPigRate.SetActive(true);
			lightPig.SetActive(true);
			lightNormal.SetActive(false);
			_scFullPigRateNum.SetFrame(overall_type);
			if (GMethod.IsLangChinese())
			{
				_scFullPigWord.SetFrame(overall_type);
			}
			else
			{
				_scFullPigWord.SetFrame(0);
			}
		}
		else
		{
			lightPig.SetActive(false);
			lightNormal.SetActive(true);
		}
		iconSprite.SetFrame(overall_type);
		icon.transform.parent = _obj_img.transform;
		icon.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		icon.transform.localPosition = new Vector3(0f, 15f, 0f);
		// The icon pops: it grows from 0.1 to 1.2 over 0.25 s, then settles to 1 over 0.1 s, for
		// 0.35 s in all.
		Sequence sequence = new Sequence(new SequenceParms());
		sequence.Append(HOTween.To(icon.transform, 0.25f, new TweenParms().Prop("localScale", new Vector3(1.2f, 1.2f, 1.2f)).Ease(EaseType.EaseOutCubic)));
		sequence.Append(HOTween.To(icon.transform, 0.1f, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutBack)));
		sequence.Play();
	}
}
