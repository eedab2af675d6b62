/*
 * Runs the in-game tournament side panel: a six-row leaderboard, a prize-pool label, a countdown
 * bar and a list of prizes per rank bracket. The constructor reads tournament settings and builds
 * the prize brackets, and V_Create instantiates the rows. From then on the panel is fed from two
 * sides. Observer notifications in V_OnNguiBridge bring the pool, the time, the viewer's own
 * score, rewards and lobby download state. timeUpdate, which the owner calls each frame, runs the
 * one-second countdown and consumes rank data that cs_main holds for this tournament type. _proc
 * moves between PROC_START, PROC_TOURNAMENT, PROC_PENDING and PROC_CLOSING, and resetTournament
 * returns the rows and the club view to their defaults at closing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// 玩家排名資訊結構.
/// </summary>
public class FH2Tournament : cs_ngui_base {
	/// <summary>
	/// One leaderboard row wrapped around an instantiated prefab. It caches the child widgets once,
	/// then shows either a player entry with a face or a club entry with a flag, plus its rank
	/// badge, score, spins and expected prize. The owner's face-click handler tells the two kinds
	/// apart by the _acc_id and _club_id pair this row sets.
	/// </summary>
	private class Tournament_rankInfo {
		private GameObject _btn_face;
		private GameObject _instance;
		private int _acc_id;
		private uint _club_id;
		/// <summary>
		/// Last rank that still earns a prize, copied from the owner's prize table; ranks above it
		/// show no prize.
		/// </summary>
		private int _lastRank;
		private int _tournamentType;
		private cs_rank_player_info _playerInfo;
		private cs_tournament_rank_data _dataInfo;
		private GameObject _clubFlag;
		private ObjectFaceControl _face;
		private GameObject _bg;
		private GameObject _bg_face;
		private UILabel _label_gold;
		private UILabel _label_score;
		private UILabel _label_spin;

		private GameObject _obj_rank;
		private UILabel _label_rank;
		private UISprite _sprite_line;

		private int _rank;
		private double _prizePool;
		/// <summary>
		/// Row mode flag. false is the individual view with rank-based prizes and a green line;
		/// true is the club view with a score share of the prize and a purple line.
		/// </summary>
		private bool _themesprite;
		/// <summary>
		/// Sum of scores used as the denominator of the club prize share in setPrizeInClub.
		/// </summary>
		private double _totalScore;
		/// <summary>
		/// Rank used for the prize lookup in club view, passed in by updateContent instead of the
		/// record's own rank.
		/// </summary>
		private int _clubrank;
		private bool _isInBonus;

		/// <summary>
		/// Looks up child widgets by fixed path names, so the prefab must contain every path used
		/// here or the .gameObject and GetComponent calls fail on a null Transform. It also moves
		/// the rank node to a fixed offset and ends by blanking the row through init.
		/// </summary>
		public Tournament_rankInfo(GameObject obj) {
			_instance = obj;
			_btn_face = obj.transform.Find("button_face").gameObject;
			_face = new ObjectFaceControl(_btn_face.transform.Find("face").gameObject, ObjectFaceControl.GotoType.None);
			_face.Create();
			_clubFlag = _btn_face.transform.Find("obj_club_flag").gameObject;
			_bg = obj.transform.Find("background/bg_gray").gameObject;
			_bg_face = obj.transform.Find("background/face").gameObject;
			_label_gold = obj.transform.Find("label_prize").GetComponent<UILabel>();
			_label_score = obj.transform.Find("label_score").GetComponent<UILabel>();
			_label_spin = obj.transform.Find("label_spin").GetComponent<UILabel>();
			obj.transform.Find("rank").transform.localPosition = new Vector3(-70.0f, 2.0f, 0.0f);
			_obj_rank = obj.transform.Find("rank/Sprite").gameObject;
			_label_rank = obj.transform.Find("rank/Label").GetComponent<UILabel>();
			_sprite_line = obj.transform.Find("Sprite_line").GetComponent<UISprite>();
			_sprite_line.enabled = false;
			init();
		}

		public GameObject btn_face {
			get { return _btn_face; }
		}

		public GameObject getInstance {
			get { return _instance; }
		}

		public int acc_id {
			get { return _acc_id; }
		}

		public uint club_id {
			get { return _club_id; }
		}

		public int lastRank {
			get { return _lastRank; }
			set { _lastRank = value; }
		}

		public int tournamentType {
			get { return _tournamentType; }
			set { _tournamentType = value; }
		}

		public cs_rank_player_info playerInfo {
			get { return _playerInfo; }
		}

		public cs_tournament_rank_data dataInfo {
			get { return _dataInfo; }
		}

		/// <summary>
		/// 初始化排行資料.
		/// </summary>
		private void init() {
			// Full reset used at creation and after closing. Unlike clean, it also blanks the
			// prize label, clears _isInBonus and recolours the line for the current _themesprite.
			_playerInfo = null;
			_dataInfo = null;
			_acc_id = -1;
			_rank = 0;
			_isInBonus = false;
			string str_0 = "-------";
			_label_gold.text = string.Format(GMethod.getLocalizeString("405"), str_0);
			_label_score.text = string.Format(GMethod.getLocalizeString("406"), str_0);
			_label_spin.text = string.Format(cs_xml_data.getInstance.getStr(475) + ":{0}", str_0);
			_obj_rank.SetActive(false);
			_label_rank.transform.gameObject.SetActive(false);
			_btn_face.SetActive(false);
			_face.Hide(false);
			_clubFlag.SetActive(false);
			_bg.SetActive(false);
			SwitchSpriteLine();
			_bg_face.SetActive(true);
		}

		/// <summary>
		/// 初始化排行資料.
		/// </summary>
		public void clean() {
			// Lighter reset run before each leaderboard redraw. It leaves the prize label and the
			// line colour as they are; updateContent rewrites both for every row it fills.
			_playerInfo = null;
			_dataInfo = null;
			_acc_id = -1;
			_rank = 0;
			string str_0 = "--------";
			_label_score.text = string.Format(GMethod.getLocalizeString("406"), str_0);
			_label_spin.text = string.Format(cs_xml_data.getInstance.getStr(475) + ":{0}", str_0);
			_obj_rank.SetActive(false);
			_label_rank.transform.gameObject.SetActive(false);
			_btn_face.SetActive(false);
			_face.Hide(false);
			_clubFlag.SetActive(false);
			_bg.SetActive(false);
			_bg_face.SetActive(true);
		}
		/// <summary>
		/// Public entry to the full init reset.
		/// </summary>
		public void reSet() { init(); }

		/// <summary>
		/// 更新排行資料
		/// info: 個人資訊(PlayerInfo) or 公會資訊.
		/// rank: 名稱.
		/// </summary>
		public void updateContent(cs_tournament_rank_data info, int rank, double totalScore) {
			// Fills the row from one rank record: DataTpye 0 is a club record and 1 a player
			// record. The gray background is switched on when the record is the viewer's own club
			// or account. rank and totalScore are stored only when _themesprite is true, where
			// they drive the club prize share instead of the record's own rank.
			_dataInfo = info;
			SwitchSpriteLine();
			_btn_face.SetActive(true);
			switch (_dataInfo.DataTpye) {
				case 0:
					_club_id = info.ClubData.ShowClubID;
					_face.Hide(false);
					_bg_face.SetActive(false);

					SelfClubInfo selfClubInfo = cs_main.getInstance.getCC.myClub;
					// The code treats club_id 0 as "viewer has no club": the record's own flag
					// data is drawn and no row is highlighted.
					if (selfClubInfo.club_id != 0) {
						if (info.ClubData.ShowClubID == selfClubInfo.club_id) {
							_bg.SetActive(true);
						}
						_clubFlag.SetActive(true);
						_acc_id = -1;
						_club_id = info.ClubData.ShowClubID;
						// For the viewer's own club, the flag comes from the local club data
						// rather than from the record.
						if (_club_id != selfClubInfo.club_id) {
							GMethod.showClubFlag(_clubFlag, (int)info.ClubData.ShowClubBanner, (int)info.ClubData.ShowClubPattern, (uint)info.ClubData.ShowClubColor);
						} else if (_club_id == selfClubInfo.club_id) {
							GMethod.showClubFlag(_clubFlag, selfClubInfo.flag_style, selfClubInfo.flag_pattern, selfClubInfo.flag_color);
						}
					} else {
						_clubFlag.SetActive(true);
						GMethod.showClubFlag(_clubFlag, (int)info.ClubData.ShowClubBanner, (int)info.ClubData.ShowClubPattern, (uint)info.ClubData.ShowClubColor);
					}
					break;
				case 1:
					_clubFlag.SetActive(false);
					if (info.PersonData.ShowID == cs_player_self_data.getInstance.full_show_info.accID) {
						_bg.SetActive(true);
					}
					// A positive account id marks this as a player row for setPrize and for the
					// face click.
					_acc_id = (int)info.PersonData.ShowID;
					_club_id = 0;
					_face.Show();
					_face.SetData(info.PersonData);
					break;
			}
			// The rank must be set before the prize, because setPrize reads _rank.
			setRank(info.Rank);
			setScore(info.Score);
			if (_themesprite == false) {
				setPrize();
			} else {
				_totalScore = totalScore;
				_clubrank = rank;
				setPrizeInClub();
			}
		}

		/// <summary>
		/// 設定獎金池.
		/// </summary>
		public void setPrizePool(double pool) {
			// Stores the pool and recomputes the prize label in whichever mode the row is in, so a
			// pool update reaches every row without a new rank record.
			_prizePool = pool;
			if (_themesprite == false) {
				setPrize();
			}
			if (_themesprite == true) {
				setPrizeInClub();
			}
		}

		/// <summary>
		/// 設定預計獲得獎金.
		/// </summary>
		public void setPrize() {
			// Ranks outside 1.._lastRank earn nothing. A player row shows 0, and an empty row or a
			// club row shows dashes.
			if (_rank < 1 || _rank > _lastRank) {
				if (_acc_id > 0) {
					_label_gold.text = string.Format(GMethod.getLocalizeString("405"), 0);
				} else {
					string strgold = "--------";
					_label_gold.text = string.Format(GMethod.getLocalizeString("405"), strgold);
				}
				return;
			}
			// Prize = pool × table value × PRIZE_RATE. A table value of 500 gives a ratio of 0.05,
			// so a pool of 100000 gives 5000. A pool of 10000 gives 500, which is under 1000 and
			// is rounded to a whole number before formatting.
			float ratio = cs_xml_data.getInstance.getTournamentPrizeByRank(_rank, _tournamentType) * PRIZE_RATE;
			double prize = _prizePool * ratio;
			if (prize < 1000)
				prize = Mathf.Round((float)prize);
			string str_prize = GMethod.conversionCash(prize, 1);
			_label_gold.text = string.Format(GMethod.getLocalizeString("405"), str_prize);
		}

		/// <summary>
		/// Club-view prize: the prize for _clubrank is scaled by this row's share of _totalScore.
		/// With score 200 and total 800 the share is 0.25, so a 4000 bracket prize shows 1000. The
		/// share is capped at 1. A null record, a zero score, a non-positive total or a
		/// non-positive prize shows dashes.
		/// </summary>
		public void setPrizeInClub() {
			string strgold = "--------";
			if (_dataInfo == null) {
				_label_gold.text = string.Format(GMethod.getLocalizeString("405"), strgold);
				return;
			}
			float ratio = cs_xml_data.getInstance.getTournamentPrizeByRank(_clubrank, _tournamentType) * PRIZE_RATE;
			double prize = _prizePool * ratio;
			if (prize < 1000)
				prize = Mathf.Round((float)prize);
			if (_dataInfo.Score == 0) {
				_label_gold.text = string.Format(GMethod.getLocalizeString("405"), strgold);
				return;
			}

			double prizeRatio;
			if (_totalScore > 0)
				prizeRatio = (_dataInfo.Score / _totalScore);
			else
				prizeRatio = 0;
			if (prizeRatio > 1)
				prizeRatio = 1;
			if ((prizeRatio > 0) && (prize > 0)) {
				prize = prize * prizeRatio;
				string str_prize = GMethod.conversionCash(prize, 1);
				_label_gold.text = string.Format(GMethod.getLocalizeString("405"), str_prize);
			} else if (prizeRatio == 0) {
				_label_gold.text = string.Format(GMethod.getLocalizeString("405"), strgold);
			} else if (prize <= 0) {
				_label_gold.text = string.Format(GMethod.getLocalizeString("405"), strgold);
			}
		}

		/// <summary>
		/// 設定得分.
		/// </summary>
		public void setScore(double score) {
			// Zero or negative scores show dashes instead of a number.
			string str_score;
			if (score > 0)
				str_score = GMethod.conversionCash(score, 1);
			else
				str_score = "-------";
			_label_score.text = string.Format(GMethod.getLocalizeString("406"), str_score);
		}

		/// <summary>
		/// Ranks 1–3 use a sprite whose name ends in 0 followed by the rank, and ranks 4–999 use
		/// the text label. Anything else, including 0 for an unranked entry, shows "&gt;999". _rank
		/// is stored first so that the prize lookup can use it.
		/// </summary>
		private void setRank(int rank) {
			_rank = rank;
			if (rank <= 0 || rank > 999) {
				_obj_rank.SetActive(false);
				_label_rank.transform.gameObject.SetActive(true);
				_label_rank.text = ">999";
				return;
			}
			if (rank < 4) {
				_label_rank.transform.gameObject.SetActive(false);
				_obj_rank.SetActive(true);
				_obj_rank.GetComponent<UISprite>().spriteName = string.Format("1280X800_tournament_other_n0{0}", rank);
			} else {
				_label_rank.transform.gameObject.SetActive(true);
				_obj_rank.SetActive(false);
				_label_rank.text = string.Empty + rank;
			}
		}

		/// <summary>
		/// Toggles the row between individual and club view. Callers must call SwitchSpriteLine
		/// afterwards to update the colour.
		/// </summary>
		public void SetSpriteLine() {
			_themesprite = !_themesprite;
		}

		public void SetSpriteLine(bool value) {
			_themesprite = value;
		}

		/// <summary>
		/// Colours the line from _themesprite: purple in club view, green in individual view.
		/// </summary>
		public void SwitchSpriteLine() {
			if (_themesprite) {
				_sprite_line.color = new Color32(145, 98, 192, 255);
			} else {
				_sprite_line.color = new Color32(79, 167, 1, 255);
			}
		}

		/// <summary>
		/// Shows used/total spins, or dashes when no spin has been used.
		/// </summary>
		public void setSpin(int useSpins, int totalSpins) {
			if (useSpins > 0) {
				_label_spin.text = string.Format(cs_xml_data.getInstance.getStr(475) + ":{0} / {1}", useSpins, totalSpins);
			} else {
				_label_spin.text = cs_xml_data.getInstance.getStr(475) + ":-------";
			}
		}
	}

	/// <summary>
	/// Leaderboard rows keyed 0..MAX_TOURNAMENT_RANK-1 from top to bottom. A key is missing only if
	/// its prefab failed to load.
	/// </summary>
	private Dictionary<int, Tournament_rankInfo> _tournament_buf = new Dictionary<int, Tournament_rankInfo>();
	private const int MAX_TOURNAMENT_RANK = 6;
	private Dictionary<int, cs_table_info> _btn_game = new Dictionary<int, cs_table_info>();

	private GameObject _btn_allPrizes;
	private GameObject _btn_rankofClub;
	private GameObject _obj_allPrizes;
	private GameObject _obj_rank;
	private GameObject _obj_selfFrame;
	private GameObject _obj_selfEffectFrame;
	private GameObject _obj_closing;
	/// <summary>
	/// Prize labels of the all-prizes list, one per bracket in _rankList; the array is sized in the
	/// constructor.
	/// </summary>
	private UILabel[] _all_label_prize;
	/// <summary>
	/// Parallel lists filled by initPrizePercent: the first rank of each prize bracket, and that
	/// bracket's ratio already multiplied by PRIZE_RATE.
	/// </summary>
	private List<int> _rankList = new List<int>();
	private List<float> _prizeList = new List<float>();

	private UILabel _clock_sec;
	private UILabel _clock_sec_effect;
	private UILabel _clock_secPending;
	private UILabel _label_prizePool;

	private UISprite _timeBar;
	private UISprite _background;

	/// <summary>
	/// Tournament phase, one of the PROC_ constants. Only updateTimeBar, pending and curtainDown
	/// change it.
	/// </summary>
	private int _proc = PROC_START;
	public int Proc { get { return _proc; } }
	/// <summary>
	/// Seconds left on the local countdown. Starting at -1 keeps timeUpdate's countdown idle until
	/// a time update or pending sets it.
	/// </summary>
	private int _curTime = PROC_START;
	/// <summary>
	/// Seconds accumulated since the last one-second tick.
	/// </summary>
	private float _tempTime;
	private bool beCreate;
	/// <summary>
	/// Row index that holds the viewer's own entry, or -1 after a reset. The self frame is drawn at
	/// this row.
	/// </summary>
	private int _selfPos = MAX_TOURNAMENT_RANK - 1;
	/// <summary>
	/// Self-frame position for each row, filled in V_Create.
	/// </summary>
	private Vector3[] _framePos = new Vector3[MAX_TOURNAMENT_RANK];
	private const int PROC_START = -1;
	private const int PROC_TOURNAMENT = 0;
	private const int PROC_PENDING = 1;
	private const int PROC_CLOSING = 2;
	private const float INTERVAL_TIME = 1.0f; // 每個時間間隔,更新時間顯示
	private const float PRIZE_RATE = 0.0001f; // 獎金百分比
	private GameObject _btn_move;
	private Transform _move;
	private int TweenState = 0;
	private int _lastRank;
	private int _maxRunTime;
	private bool _isFull;
	private int _tournamentType = PROC_START;
	private UILabel _label_bonusRate;
	private float _bonusRate;
	private int _topicType;
	private int _gameId;
	private int _matchType;
	/// <summary>
	/// RANK_OF_CLUB_TYPE_NO shows the overall board and RANK_OF_CLUB_TYPE_YES the in-club board. It
	/// is reset to NO at every closing.
	/// </summary>
	private int _btnrankofClub_type;
	public int BtnrankofClubType { get { return _btnrankofClub_type; } }
	private int[] _all_bet_id;

	public bool IsInBonus { get { return _isInBonus; } }

	public GameObject panelGo { get { return _panelGameObj; } }

	/// <summary>
	/// Latest values from UPDATE_RANKING. GetRealScore and GetRealSpin choose between the user pair
	/// and the self pair according to the current mode.
	/// </summary>
	private double _score;
	private double _selfScore;
	private int _clubOfRank;
	private int _spin;
	private int _selfSpin;
	private const int RANK_OF_CLUB_TYPE_NO = 0;
	private const int RANK_OF_CLUB_TYPE_YES = 1;
	private const int BONUS_RATE_TYPE_NORMAL = 0;
	private const int BONUS_RATE_TYPE_LUCKYSTAR = 1;
	private UILabel _label_bonusRate_luckyStar;
	private GameObject _luckyStar_effect_frame;
	private GameObject _luckyStar_effect_rateBg;
	private GameObject _btn_luckyStar;
	private bool _isInBonus;
	private bool _isLuckyStarEffect;
	private float _luckyStarRate;
	private Color32 THEME_PURPLE = new Color32(145, 98, 192, 255);
	private Color32 THEME_BULE = new Color32(83, 153, 233, 255);
	/// <summary>
	/// Rank arrays taken from cs_main's shared tournament data and handed to updateRank, which
	/// clears both references after drawing.
	/// </summary>
	private cs_tournament_rank_data[] _rank_ary_info;
	private cs_tournament_rank_data[] _rank_ary_info_in_club;
	/// <summary>
	/// Loads the run time, bonus rate, topic, match type and lucky-star rate for this tournament
	/// type from the xml tables, and registers for tournament and lobby-table notifications.
	/// initPrizePercent has to run before the label array is sized, because the size is the bracket
	/// count. V_Create later also needs the _lastRank that initPrizePercent sets.
	/// </summary>
	public FH2Tournament( int tournamentType, int gameID ):base(false, false, null) {
		_prefabName = "tournament/new/panel_tournament_inFishHunter2Game";
		_pixelPerfect = false;
		_gameId = 3;
		_tournamentType = tournamentType;
		_maxRunTime = cs_xml_data.getInstance.getTournamentRunTime(_tournamentType);
		_bonusRate = cs_xml_data.getInstance.getTournamentBonusRate(_tournamentType);
		_topicType = cs_xml_data.getInstance.getTournamentTopicType(_tournamentType);
		_matchType = cs_xml_data.getInstance.getTournamentType(_tournamentType);
		_luckyStarRate = cs_xml_data.getInstance.getTournamentLuckystarRate();
		attachObesrvCb(TournamentObs.Instance);
		attachObesrvCb(LobbyTableObs.Instance);
		initPrizePercent();
		_all_label_prize = new UILabel[_rankList.Count];
	}

	/// <summary>
	/// 建立面板元件與排行列表.
	/// </summary>
	protected override void V_Create() {
		// Only the TopicType_0 branch of the prefab is used. Every other top-level child is
		// hidden, and all bindings below go through that path.
		int child_count = _panelGameObj.transform.childCount;
		string topic_path = "TopicType_0";
		for (int i = 0; i < child_count; i++) {
			GameObject child = _panelGameObj.transform.GetChild(i).gameObject;
			if (child.name != topic_path) {
				child.SetActive(false);
			}
		}
		_btn_allPrizes = bindGameObject(topic_path + "/button_allPrizes");
		_btn_rankofClub = bindGameObject(topic_path + "/button_rankofClub");
		_background = _panelGameObj.transform.Find(topic_path + "/panel_rank/background").gameObject.GetComponent<UISprite>();
		_background.color = THEME_BULE;
		// The club-ranking button is disabled for match type 1 and for viewers whose club_id is 0.
		if (_matchType == 1 || cs_main.getInstance.getCC.myClub.club_id == 0) {
			_btn_rankofClub.GetComponent<UIButton>().isEnabled = false;
		}
		_obj_allPrizes = bindGameObject(topic_path + "/panel_allPrizes");
		_obj_closing = bindGameObject(topic_path + "/panel_closing/content");
		_label_prizePool = bindLabel(topic_path + "/panel_rank/Label_prizePool");
		_obj_rank = bindGameObject(topic_path + "/panel_rank/list_anchor");
		_obj_selfFrame = bindGameObject(topic_path + "/panel_rank/list_anchor/Sprite_frame");
		_obj_selfEffectFrame = bindGameObject(topic_path + "/panel_rank/list_anchor/Sprite_frame_effect");
		_obj_selfFrame.SetActive(false);
		_obj_selfEffectFrame.SetActive(false);
		_label_bonusRate = bindLabel(topic_path + "/panel_rank/Sprite_bonus/Label_bonusRate");
		_label_bonusRate.text = "x " + _bonusRate.ToString();
		if (_bonusRate > 1f) {
			bindGameObject(topic_path + "/panel_rank/TimeBar");
		} else {
			_label_bonusRate.gameObject.transform.parent.gameObject.SetActive(false);
		}
		_btn_luckyStar = bindGameObject(topic_path + "/panel_rank/Sprite_bonus_luckyStar");
		_luckyStar_effect_frame = bindGameObject(topic_path + "/panel_rank/Sprite_bonus_luckyStar/Sprite_timeBar_effect");
		_luckyStar_effect_rateBg = bindGameObject(topic_path + "/panel_rank/Sprite_bonus_luckyStar/Sprite_bonusBg_effect");
		_label_bonusRate_luckyStar = bindLabel(topic_path + "/panel_rank/Sprite_bonus_luckyStar/Label_bonusRate");
		// The lucky-star label shows the bonus rate times the lucky-star rate, rounded to one
		// decimal; 1.5 × 2 gives "x3".
		_label_bonusRate_luckyStar.text = "x" + Math.Round((double)(_bonusRate * _luckyStarRate), 1).ToString();
		// The panel starts on the normal badge; this also sets _isLuckyStarEffect to false.
		switchBonusRate(BONUS_RATE_TYPE_NORMAL);
		_clock_sec = bindLabel(topic_path + "/panel_rank/TimeBar/Label_time");
		_clock_sec_effect = bindLabel(topic_path + "/panel_rank/TimeBar/Label_time_effect");
		_clock_secPending = bindLabel(topic_path + "/panel_rank/TimeBar/Label_timePending");
		_clock_secPending.transform.gameObject.SetActive(false);
		_timeBar = bindSprite(topic_path + "/panel_rank/TimeBar/Sprite_timeBar");
		_timeBar.fillAmount = 1f;
		_tempTime = INTERVAL_TIME;
		_clock_sec.text = "0:00:00";
		_clock_sec_effect.text = "9";
		_clock_sec_effect.transform.gameObject.SetActive(false);

		// 建立排行列表
		string prefab_path = "_prefab/ngui/tournament/new/info_tournament_rank";
		// Rows are laid out 61 units apart, from y 185 down to y -120 for six rows. The self frame
		// for each row sits 2 units higher than the row.
		for (int i = 0; i < MAX_TOURNAMENT_RANK; i++) {
			GameObject prefab = ResourcesBundleLoader.Load(prefab_path, typeof(GameObject)) as GameObject;
			if (prefab == null && GameConfig.DEBUG) {
				Debug.LogError(string.Format("missing prefab: {0}", prefab_path));
			}
			if (prefab != null) {
				GameObject item = GameObject.Instantiate<GameObject>(prefab);
				item.transform.parent = _obj_rank.transform;
				int pos_y = 185 - 61 * i;
				item.transform.localPosition = new Vector3(-17f, pos_y, -20f);
				item.transform.localScale = new Vector3(0.73f, 0.73f, 0.73f);
				Tournament_rankInfo rankInfo = new Tournament_rankInfo(item);
				rankInfo.lastRank = _lastRank;
				rankInfo.tournamentType = _tournamentType;
				_tournament_buf.Add(i, rankInfo);
				_framePos[i] = new Vector3(0f, pos_y + 2, -30f);
				if (GameConfig.DEBUG) {
					Debug.Log("_tournament_buf_key = " + i);
				}
			}
		}

		// 建立全部得獎列表
		prefab_path = "_prefab/ngui/tournament/new/info_tournament_prize";
		GameObject prize_bg = bindGameObject(topic_path + "/panel_allPrizes/background");
		// The background grows by 60 units per bracket plus 90, matching the item spacing below;
		// three brackets give a height of 270.
		prize_bg.GetComponent<UISprite>().height = 60 * _rankList.Count + 90;
		GameObject prize_anchor = bindGameObject(topic_path + "/panel_allPrizes/list_anchor");
		for (int i = 0; i < _rankList.Count; i++) {
			GameObject prefab = ResourcesBundleLoader.Load(prefab_path, typeof(GameObject)) as GameObject;
			if (prefab == null && GameConfig.DEBUG) {
				Debug.LogError(string.Format("missing prefab: {0}", prefab_path));
			}
			if (prefab != null) {
				GameObject item = GameObject.Instantiate<GameObject>(prefab);
				item.transform.parent = prize_anchor.transform;
				item.transform.localPosition = new Vector3(0f, -75 - 60 * i, 0f);
				item.transform.localScale = Vector3.one;
				UILabel label_rank = item.transform.Find("Label_rank").GetComponent<UILabel>();
				// A bracket runs from its own rank to one before the next bracket's rank, and is
				// shown as a single number when that span is one rank. The last bracket runs to
				// _lastRank. With _rankList [1,2,4] and _lastRank 10, the labels are 1, 2~3 and
				// 4~10.
				if (i != _rankList.Count - 1) {
					int cur_rank = _rankList[i];
					int next_rank = _rankList[i + 1];
					if (next_rank - cur_rank == 1) {
						label_rank.text = cur_rank.ToString();
					} else {
						label_rank.text = string.Format("{0}~{1}", cur_rank, next_rank - 1);
					}
				} else {
					label_rank.text = string.Format("{0}~{1}", _rankList[i], _lastRank);
				}
				_all_label_prize[i] = item.transform.Find("Label_prize").GetComponent<UILabel>();
			}
		}
		// timeUpdate skips its rank-refresh block until this flag is set.
		beCreate = true;
		_obj_allPrizes.SetActive(false);
		_btn_move = bindGameObject(topic_path + "/button_move");
		_move = bindGameObject(topic_path).transform;
		setOrder(DefNguiOrder.TOURNAMENT_INGAME);
	}

	/// <summary>
	/// 接收外部小遊戲傳來的資訊.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args) {
		// 外部向Tournament請求的資訊
		if (suject.getSubjectKind() == SubjectKind.TOURNAMENT) {
			// Tournament notifications that carry a tournament type are handled only when it
			// matches this panel's type.
			switch (notify_kind) {
				// args hold the tournament type, the total prize pool and the remaining seconds. A
				// nonzero time opens or continues the match, and zero switches to pending.
				case TournamentObs.event_type.UPDATE_TOURNAMENT:
					int tournamentType = (int)args[0];
					double total_prize = (double)args[1];
					int info_time = (int)args[2];
					// 表示同一個匹配場
					if (tournamentType == _tournamentType) {
						if (info_time < 10 && GameConfig.DEBUG) {
							Debug.LogError("更新彩池!! 時間 = " + info_time + ",  彩金 = " + total_prize);
						}
						updatePrize(total_prize);
						if (info_time != 0) {
							// curtainUp must run before updateTimeBar. It slides the panel only
							// while _proc is not yet PROC_TOURNAMENT, and updateTimeBar sets that
							// state.
							curtainUp(); // 開幕
							updateTimeBar(info_time);
						} else {
							pending(); // 待開及閉幕
						}
					}
					break;
				// args hold, in order: self score, self spins, clubOfRank, user score, spin, self
				// total spins, the in-bonus flag and the lucky-star flag. clubOfRank is shown as
				// the spin total in the self-value cases below.
				case TournamentObs.event_type.UPDATE_RANKING:
					// fish game 1005 send 更新真實資料
					double selfScore = (double)args[0];
					int selfSpins = (int)args[1];
					int clubOfRank = (int)args[2];
					double userScore = (double)args[3];
					int spin = (int)args[4];
					int selfTotalSpins = (int)args[5];
					bool isInBonus = (bool)args[6];
					bool isLuckyStarEffect = (bool)args[7];
					double realScore = 0;
					int realSpin = 0;
					int realTotalSpins = 0;
					// These values are stored so that later updateRank calls can overwrite the
					// viewer's own record through GetRealScore and GetRealSpin.
					_score = userScore;
					_selfScore = selfScore;
					_spin = spin;
					_selfSpin = selfSpins;
					if (isInBonus) {
						cs_main.getInstance.getCsAudioM.setSpecialBGMusic(10);
					} else {
						cs_main.getInstance.getCsAudioM.setSpecialBGMusic(-1);
					}
					if (_gameId == 15) {
						cs_main.getInstance.getCsAudioM.playBGMusic(3);
					}
					_isInBonus = isInBonus;
					// The badge is switched only when the flag changes, so a repeated flag does
					// not reset it.
					if (_isLuckyStarEffect != isLuckyStarEffect) {
						switchBonusRate(isLuckyStarEffect ? BONUS_RATE_TYPE_LUCKYSTAR : BONUS_RATE_TYPE_NORMAL);
					}
					// Chooses the score and spin pair shown on the viewer's row. Club view and
					// match type 1 use the self values. Match type 0 without a club uses the user
					// score with self spins. Any viewer in a club otherwise uses the user score
					// and spin. If no branch matches, zeros are shown.
					if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES) {
						realScore = selfScore;
						realSpin = selfSpins;
						realTotalSpins = clubOfRank;
					} else {
						if (_matchType == 1) {
							realScore = selfScore;
							realSpin = selfSpins;
							realTotalSpins = clubOfRank;
						} else if ((_matchType == 0) && cs_main.getInstance.getCC.myClub.club_id == 0) {
							realScore = userScore;
							realSpin = selfSpins;
							realTotalSpins = selfTotalSpins;
						} else if (cs_main.getInstance.getCC.myClub.club_id != 0) {
							realScore = userScore;
							realSpin = spin;
							realTotalSpins = selfTotalSpins;
						}
					}
					if (!_obj_selfFrame.activeSelf) {
						_obj_selfFrame.SetActive(true);
					}
					// With no known self row, as after a reset, the viewer is drawn on the bottom
					// row.
					if (_selfPos != -1) {
						_tournament_buf[_selfPos].setScore(realScore);
						_tournament_buf[_selfPos].setSpin(realSpin, realTotalSpins);
						_obj_selfFrame.transform.localPosition = _framePos[_selfPos] + new Vector3(30.0f, 0, 0);;
					} else {
						_tournament_buf[MAX_TOURNAMENT_RANK-1].setScore(realScore);
						_tournament_buf[MAX_TOURNAMENT_RANK-1].setSpin(realSpin, realTotalSpins);
						_obj_selfFrame.transform.localPosition = _framePos[MAX_TOURNAMENT_RANK-1] + new Vector3(30.0f, 0, 0);
					}

					// The bonus effect frame follows the self frame. Its sprite animation is
					// restarted only when it is not already playing.
					if (isInBonus) {
						_obj_selfEffectFrame.SetActive(true);
						_obj_selfEffectFrame.transform.localPosition = _obj_selfFrame.transform.localPosition;
						if (!_obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().isActiveAndEnabled) {
							_obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().ResetToBeginning();
							_obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().Play();
						}
					} else {
						_obj_selfEffectFrame.SetActive(false);
					}
					break;
				// args are passed to the message queue unchanged.
				case TournamentObs.event_type.RANK_REWARD:
					showRankMsg(args);
					break;
				case TournamentObs.event_type.LUCKYSTAR_INIT:
					switchBonusRate(BONUS_RATE_TYPE_LUCKYSTAR);
					break;
			}
		}

		// 來自大廳的資訊
		if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE) {
			// Lobby-table notifications update game buttons in _btn_game, and ids that are not
			// present are ignored.
			switch (notify_kind) {
				case LobbyTableObs.event_type.ADD_PROGRESS_SLOT:
					// args[0] is converted to a bet id before the lookup, while UNLOCK_SLOT uses
					// args[0] as the key directly.
					int id = cs_xml_data.getInstance.getBetID((int)args[0]);
					if (!_btn_game.ContainsKey(id)) {
						return;
					}
					_btn_game[id].setProgress((int)args[1], (bool)args[2]);
					break;
				case LobbyTableObs.event_type.CANCEL_PROGRESS_SLOT:
					int slot_id = cs_xml_data.getInstance.getBetID((int)args[0]);
					if (!_btn_game.ContainsKey(slot_id)) {
						return;
					}
					_btn_game[slot_id].setDownloadState(false);
					break;
				case LobbyTableObs.event_type.UNLOCK_SLOT:
					int game_id = (int)args[0];
					if (!_btn_game.ContainsKey(game_id)) {
						return;
					}
					bool isLock = (bool)args[1];
					_btn_game[game_id].setUnlockLevel(isLock);
					// An unlocked game whose cached preview is current is shown as fully
					// downloaded.
					if (checkCacheData(game_id))
						_btn_game[game_id].setProgress(100, true);
					break;
				case LobbyTableObs.event_type.FINISH_DOWNLOAD_ADD_GAME:
					setGameBtnVisible((int)args[0]);
					break;
				case LobbyTableObs.event_type.FINISH_DOWNLOAD_gameView:
					setGameBtnVisible((int)args[0]);
					break;
			}
		}
	}

	/// <summary>
	/// Shows one of the two bonus badges and records which one in _isLuckyStarEffect. An unknown
	/// type hides both and leaves the flag as it was.
	/// </summary>
	private void switchBonusRate(int type) {
		_label_bonusRate.transform.parent.gameObject.SetActive(false);
		_label_bonusRate_luckyStar.transform.parent.gameObject.SetActive(false);
		if (type == BONUS_RATE_TYPE_NORMAL) {
			_isLuckyStarEffect = false;
			_label_bonusRate.transform.parent.gameObject.SetActive(true);
		} else if (type == BONUS_RATE_TYPE_LUCKYSTAR) {
			_isLuckyStarEffect = true;
			_label_bonusRate_luckyStar.transform.parent.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 更新彩金.
	/// </summary>
	private void updatePrize(double prize) {
		// Pushes a new pool to the header label and to every row, each of which recomputes its own
		// prize. It also updates the all-prizes list, where each bracket shows pool × bracket
		// ratio. A ratio of 0.3 and a pool of 2000 show 600, and amounts below 1000 are rounded to
		// whole numbers.
		string str_prize;
		str_prize = GMethod.conversionCash(prize, 1);
		_label_prizePool.text = string.Format(GMethod.getLocalizeString("404"), str_prize);
		for (int i = 0; i < _tournament_buf.Count; i++) {
			_tournament_buf[i].setPrizePool(prize);
		}
		for (int i = 0; i < _rankList.Count; i++) {
			double tmp_prize = prize * _prizeList[i];
			if (tmp_prize < 1000) {
				tmp_prize = Mathf.Round((float)tmp_prize);
			}
			_all_label_prize[i].text = GMethod.conversionCash(tmp_prize, 1);
		}
	}

	/// <summary>
	/// A server time of 10 or more resynchronises the local countdown and restores the normal
	/// clock. Below 10, the server time is taken over only from the initial state; otherwise the
	/// local per-second countdown carries on. Every call moves the phase to PROC_TOURNAMENT.
	/// </summary>
	private void updateTimeBar(int sec) {
		if (sec >= 10) {
			resetTimeWord();
			_tempTime = INTERVAL_TIME;
			_curTime = sec;
		} else if (_proc == PROC_START) {// 初始狀態
			_tempTime = INTERVAL_TIME;
			_curTime = sec;
		}
		if (_proc != PROC_TOURNAMENT) {
			_proc = PROC_TOURNAMENT;
		}
	}

	/// <summary>
	/// Redraws the board from a rank array whose last element is taken as the viewer's own entry.
	/// The array must be non-empty, and since records map to rows by position it may hold at most
	/// six entries. The input is copied before sorting, so the caller's array keeps its order.
	/// </summary>
	private void updateRank(cs_tournament_rank_data[] info_data_array) {
		if (info_data_array == null) { return; }
		cs_tournament_rank_data[] info_data_array_copy = new cs_tournament_rank_data[info_data_array.Length];
		Array.Copy(info_data_array, info_data_array_copy, info_data_array.Length);
		if (info_data_array_copy == null) { return; }
		if (GameConfig.DEBUG) {
			Debug.Log("更新玩家排行資訊_count = " + info_data_array_copy.Length);
		}
		// A nonzero last rank means the viewer is ranked, and the whole copy is bubble-sorted by
		// rank. A zero last rank means unranked: the sort stops one element short so that entry
		// stays last. Ranks [3,1,0] become [1,3,0].
		int info_last_data_rank = info_data_array_copy[info_data_array_copy.Length - 1].Rank;
		if (info_last_data_rank != 0) {
			for (int i = 0; i < info_data_array_copy.Length; i++) {
				for (int j = 0; j < info_data_array_copy.Length - 1 - i; j++) {
					if (info_data_array_copy[j].Rank > info_data_array_copy[j + 1].Rank) {
						cs_tournament_rank_data tmp = info_data_array_copy[j];
						info_data_array_copy[j] = info_data_array_copy[j + 1];
						info_data_array_copy[j + 1] = tmp;
					}
				}
			}
		} else {
			for (int i = 0; i < info_data_array_copy.Length - 1; i++) {
				for (int j = 0; j < info_data_array_copy.Length - 2 - i; j++) {
					if (info_data_array_copy[j].Rank > info_data_array_copy[j + 1].Rank) {
						cs_tournament_rank_data tmp = info_data_array_copy[j];
						info_data_array_copy[j] = info_data_array_copy[j + 1];
						info_data_array_copy[j + 1] = tmp;
					}
				}
			}
		}

		// Every row is cleared first so that rows without a record show dashes, and the reveal
		// animation restarts from row 0.
		for (int i = 0; i < _tournament_buf.Count; i++) {
			_tournament_buf[i].clean();
		}
		animation_index = 0;
		updateAnimation();
		for (int i = 0; i < info_data_array_copy.Length; i++) {
			// 檢查"自己"的排名whoMeRank
			if (info_data_array_copy[i].Rank == info_last_data_rank) {
				if(info_last_data_rank != 0) {
					_selfPos = i;
					info_data_array_copy[i].Score = GetRealScore();
					info_data_array_copy[i].UsedSpins = GetRealSpin();
					_tournament_buf[i].updateContent(info_data_array_copy[i], GetClubRank(), GetClubScore());
					_tournament_buf[i].setSpin(info_data_array_copy[i].UsedSpins, info_data_array_copy[i].TotalSpins);
				} else {
					_selfPos = MAX_TOURNAMENT_RANK - 1;
					info_data_array_copy[i].Score = GetRealScore();
					info_data_array_copy[i].UsedSpins = GetRealSpin();
					_tournament_buf[5].updateContent(info_data_array_copy[i], GetClubRank(), GetClubScore());
					_tournament_buf[5].setSpin(info_data_array_copy[i].UsedSpins, info_data_array_copy[i].TotalSpins);
				}
			} else {
				_tournament_buf[i].updateContent(info_data_array_copy[i], GetClubRank(), GetClubScore());
				_tournament_buf[i].setSpin(info_data_array_copy[i].UsedSpins, info_data_array_copy[i].TotalSpins);
			}
		}
		// The last record always matches its own rank in the loop above, so _selfPos is a valid
		// row here.
		if (!_obj_selfFrame.activeSelf) {
			_obj_selfFrame.SetActive(true);
		}
		_obj_selfFrame.transform.localPosition = _framePos[_selfPos] + new Vector3(30.0f, 0, 0);
		_obj_selfEffectFrame.transform.localPosition = _obj_selfFrame.transform.localPosition;
		// Both cached arrays are dropped, so GetClubRank and GetClubScore return 0 until new data
		// is taken.
		_rank_ary_info = null;
		_rank_ary_info_in_club = null;
		info_data_array_copy = null;
		// In club view, a fresh rank request is sent to the server after each redraw.
		if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES) {
			cs_net_sender.getInstance.sendClientAction(cs_data_center.CLIENT_ACTION_TYPE_FISH, cs_data_center.CLIENT_ACTION_TOURNAMENT_RANK, _tournamentType);
		}
	}

	/// <summary>
	/// Returns true when the cached preview asset for the slot is at least as new as the version in
	/// the xml table. A missing PlayerPrefs key reads as 0 and, like a table version of -1, counts
	/// as not cached. Table 5 with cache 5 gives true; table 6 with cache 5 gives false.
	/// </summary>
	public bool checkCacheData(int bet_id) {
		int slot_id = cs_xml_data.getInstance.getSlotID(bet_id);
		string localPreviewVersionCode = string.Format("plate{0}.asset", slot_id);
		int ver = cs_xml_data.getInstance.getVer(localPreviewVersionCode);
		int path_ver = PlayerPrefs.GetInt(localPreviewVersionCode);
		if (GameConfig.DEBUG) {
			Debug.Log(string.Format("checkCacheData : new ver {0}/cache ver{1}", ver, path_ver));
		}
		if (path_ver == 0 || ver == -1) {
			return false;
		}
		if (ver <= path_ver) {
			return true;
		}
		return false;
	}

	public void setGameBtnVisible(int index) {
		if (_btn_game.ContainsKey(index)) {
			_btn_game[index].root.SetActive(true);
		}
	}

	/// <summary>
	/// Marks the buttons of slots that are downloading. The loop stops at the first slot without a
	/// button, so later slots are not marked.
	/// </summary>
	private void checkReadyWebDownload() {
		int[] slot_ary = cs_main.getInstance.getCsAM.getDownloadSlotId();
		for (int i = 0; i < slot_ary.Length; i++) {
			int id = cs_xml_data.getInstance.getBetID(slot_ary[i]);
			if (!_btn_game.ContainsKey(id)) {
				break;
			}
			_btn_game[id].setDownloadState(true);
		}
	}

	/// <summary>
	/// 當時間更新時 => 由Slot Update()驅動.
	/// </summary>
	public void timeUpdate() {
		// The first block consumes tournament data that cs_main holds for this tournament type,
		// and the second block runs the one-second countdown.
		if (beCreate) {
			// Sprite animations with no frames are rebuilt; the check repeats every frame while
			// the frame count is zero.
			if (_obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().frames == 0) {
				_obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
			}
			if (_luckyStar_effect_frame.gameObject.GetComponent<UISpriteAnimation>().frames == 0) {
				_luckyStar_effect_frame.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
			}
			if (_luckyStar_effect_rateBg.gameObject.GetComponent<UISpriteAnimation>().frames == 0) {
				_luckyStar_effect_rateBg.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
			}


			// 更新排行榜(最終結果 => 中場休息)
			if (cs_main.getInstance.getTournamentData != null && cs_main.getInstance.getTournamentData.tournamentType == _tournamentType) {
				//更新排行榜(時間更新中)
				if (GameConfig.DEBUG) {
					Debug.Log("inGame_________更新排行~~~tournamentTime = " + cs_main.getInstance.getTournamentData.tournamentTime + "_proc = " + _proc);
				}

				// 不在TournamentObs Notify避免其它類別修改到資料造成不同步
				if (cs_main.getInstance.getTournamentData.tournamentTime <= 0 && _proc == PROC_PENDING) {
					_rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
					_rank_ary_info_in_club = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
					finalRankResultUI(); // 每次開啟時,更新一次排行榜
				} else if (cs_main.getInstance.getTournamentData.tournamentTime > 0 && _proc != PROC_CLOSING) {
					_rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
					_rank_ary_info_in_club = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
				}
				// Resetting the shared type and time to -1 marks the data as consumed, so this
				// block runs once per update from cs_main.
				cs_main.getInstance.getTournamentData.tournamentType = PROC_START;
				cs_main.getInstance.getTournamentData.tournamentTime = PROC_START;
				// The board that is drawn depends on the current view, and a null array leaves the
				// board unchanged.
				if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_NO) {
					updateRank(_rank_ary_info);
				} else if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES) {
					updateRank(_rank_ary_info_in_club);
				}
				TournamentSubject.Instance.SubjectNotify(TournamentObs.event_type.UPDATE_TIMEOVER, null);
			}
		}
		//=======================
		// 更新時間條
		//=======================
		if (_curTime < 0) {
			return;
		}
		_tempTime += Time.deltaTime;
		if (_tempTime >= INTERVAL_TIME) {
			_tempTime = 0.0f;
			switch (_proc) {
				// Each tick redraws the bar and the clock, then counts down. Under 10 seconds, the
				// large effect digit replaces the clock, grows to 3× over one second and snaps
				// back to 1×. Counting past 0 reaches -1, which stops the ticking.
				case PROC_TOURNAMENT:
					if (_curTime >= 0) {
						setTimeBar(_curTime, _maxRunTime);
						if (_curTime >= 10) {
							_clock_sec.transform.gameObject.SetActive(true);
							_clock_sec_effect.transform.gameObject.SetActive(false);
							_clock_sec.text = GMethod.getTimeFromSec(_curTime);
						} else {
							_clock_sec.transform.gameObject.SetActive(false);
							_clock_sec_effect.transform.gameObject.SetActive(true);
							_clock_sec_effect.text = string.Empty + _curTime;
							Sequence seq = new Sequence();
							seq.Append(HOTween.To(_clock_sec_effect.transform, INTERVAL_TIME, new TweenParms()
									.Prop("localScale", new Vector3(3f, 3f, 1))));
							seq.Append(HOTween.To(_clock_sec_effect.transform, 0f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1))));
							seq.Play();
						}
						_curTime--;
					} else {
						_timeBar.fillAmount = 0f;
					}
					break;
				// In pending, the count set by pending() runs down to 0 and the next tick closes
				// the match. From 7 this takes eight ticks.
				case PROC_PENDING:
					if (_curTime > 0) {
						_curTime--;
					} else {
						curtainDown();
					}
					break;
				// Closing waits here until a new time update moves the phase back to the
				// tournament.
				case PROC_CLOSING:
					break;
			}
		}
	}

	/// <summary>
	/// 設定時間條長度.
	/// </summary>
	private void setTimeBar(float cur, float max) {
		// The fill is the remaining fraction, coloured red below 0.33, yellow below 0.66 and green
		// up to 1. For example, 100 of 300 seconds is 0.333, which is yellow.
		_timeBar.fillAmount = cur / max;
		if (_timeBar.fillAmount < 0.33f) {
			_timeBar.color = Color.red;
		} else if (_timeBar.fillAmount < 0.66f) {
			_timeBar.color = Color.yellow;
		} else if (_timeBar.fillAmount <= 1f) {
			_timeBar.color = Color.green;
		}
	}

	/// <summary>
	/// Final-results look: a full bar in red.
	/// </summary>
	private void setTimeBar_finalResults() {
		_timeBar.fillAmount = 1.0f;
		_timeBar.color = Color.red;
	}


	/// <summary>
	/// 開幕.
	/// </summary>
	private void curtainUp() {
		// Runs only on entering the tournament phase. The closing cover slides up to y 710 over
		// 0.5 s. It jumps there at once for game id 3 while in bonus or full mode, and always for
		// game id 16.
		if (_proc != PROC_TOURNAMENT) {
			if (GameConfig.DEBUG) {
				Debug.Log("開幕!!!!!!!!!!!!!!!");
			}


			if (_gameId == 3) {
				if (!cs_main.getInstance.getCsGc.isInBonus && !_isFull) {
					TweenPosition.Begin(_obj_closing, 0.5f, new Vector3(0, 710f, _obj_closing.transform.localPosition.z)).method = UITweener.Method.EaseOut;
				} else {
					_obj_closing.transform.localPosition = new Vector3(0, 710f, _obj_closing.transform.localPosition.z);
				}
			} else if (_gameId == 16) {
				_obj_closing.transform.localPosition = new Vector3(0, 710f, _obj_closing.transform.localPosition.z);
			} else {
				TweenPosition.Begin(_obj_closing, 0.5f, new Vector3(0, 710f, _obj_closing.transform.localPosition.z)).method = UITweener.Method.EaseOut;
			}

			// If the shared lucky-star state equals LUCKY_STAR_STATE_INT at opening, the
			// lucky-star badge is shown.
			int luckyStarState = cs_main.getInstance.getTournamentData.LuckyStarState;
			if (luckyStarState == cs_data_center.LUCKY_STAR_STATE_INT) {
				switchBonusRate(BONUS_RATE_TYPE_LUCKYSTAR);
			}

		}
	}


	/// <summary>
	/// 待開及閉幕
	/// ,"待開幕!!"
	/// </summary>
	private void pending() {
		// Runs once on entering the pending phase. It empties the bar, swaps the clock for a red
		// flashing pending label, sets a 7-tick countdown for timeUpdate, and clears the bonus
		// music and the effect frame.
		if (_proc != PROC_PENDING) {
			if (GameConfig.DEBUG) {
				Debug.Log("!!!!!!!!!!!!!!!!pending pending pending!!!!!!!!!!!!!!!");
			}
			setTimeBar(0f, _maxRunTime);
			_clock_sec.transform.gameObject.SetActive(false);
			_clock_sec_effect.transform.gameObject.SetActive(false);
			_clock_secPending.transform.gameObject.SetActive(true);
			_clock_secPending.GetComponent<UILabel>().color = Color.red;
			_clock_secPending.GetComponent<UILabel>().effectColor = Color.red;
			_clock_secPending.text = string.Format(GMethod.getLocalizeString("285"));
			// The flash loops without end in yoyo mode; finalRankResultUI stops it by killing
			// tweens on this label.
			Tweener flashTween = HOTween.To(_clock_secPending, 0.5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).Loops(-1, LoopType.Yoyo));
			_proc = PROC_PENDING;
			_curTime = 7;
			_isInBonus = false;
			cs_main.getInstance.getCsAudioM.setSpecialBGMusic(-1);
			_obj_selfEffectFrame.SetActive(false);
		}
	}

	/// <summary>
	/// 顯示排行_最終排行結果.
	/// </summary>
	private void finalRankResultUI() {
		// Stops the pending flash, closes the prize panel and shows the final-results label in
		// yellow over a full red bar.
		if (GameConfig.DEBUG) {
			Debug.Log("顯示最終排行的UI變化!!!!!!!!!!!!!!!!!!!");
		}
		HOTween.Kill(_clock_secPending);
		closeOtherPanel();

		setTimeBar_finalResults();
		_clock_secPending.GetComponent<UILabel>().color = Color.yellow;
		_clock_secPending.GetComponent<UILabel>().effectColor = Color.yellow;
		_clock_secPending.text = string.Format(GMethod.getLocalizeString("286"));
	}

	/// <summary>
	/// 顯示"得獎"顯示訊息.
	/// </summary>
	private void showRankMsg(int rank, double prize) {
		// Reward messages are dropped for game id 3 during a bonus and for game id 16 in the two
		// named scenes. The message content is tournament type, rank and prize.
		if (_gameId == 3 && cs_main.getInstance.getCsGc.isInBonus) {
			return;
		}
		if (_gameId == 16) {
			if (cs_main.getInstance.getPM.scene_name.Equals("_InGameHorseRacing") || cs_main.getInstance.getPM.scene_name.Equals("_Loading")) {
				return;
			}
		}
		ArrayList a = new ArrayList();
		a.Add(_tournamentType);
		a.Add(rank);
		a.Add(prize);
		cs_main.getInstance.getCsMM.addMessage((int)cs_message_main.TOURNAMENT_RANK, a, MsgUniqueType.TOURNAMENT, null);
	}

	/// <summary>
	/// Applies the same filters as the other overload, but forwards the notification's args as the
	/// message content.
	/// </summary>
	private void showRankMsg(ArrayList content) {
		if (_gameId == 3 && cs_main.getInstance.getCsGc.isInBonus) {
			return;
		}
		if (_gameId == 16) {
			if (cs_main.getInstance.getPM.scene_name.Equals("_InGameHorseRacing") || cs_main.getInstance.getPM.scene_name.Equals("_Loading")) {
				return;
			}
		}
		cs_main.getInstance.getCsMM.addMessage((int)cs_message_main.TOURNAMENT_RANK, content, MsgUniqueType.TOURNAMENT, null);
	}

	/// <summary>
	/// 閉幕.
	/// </summary>
	private void curtainDown() {
		// Runs once on entering closing. It resets the board and covers the panel by sliding the
		// closing content to y 0. For game id 3 in bonus or full mode the content is placed at
		// once, and for game id 16 it is moved to 710. It then notifies CLOSING_TIMEOVER.
		if (_proc != PROC_CLOSING) {
			if (GameConfig.DEBUG) {
				Debug.Log("閉幕!!!!!!!!!!!!!!!");
			}
			_proc = PROC_CLOSING;
			resetTournament();

			if (_gameId == 3) {
				if (!cs_main.getInstance.getCsGc.isInBonus && !_isFull) {
					TweenPosition.Begin(_obj_closing, 0.5f, new Vector3(0, 0, _obj_closing.transform.localPosition.z)).method = UITweener.Method.EaseOut;
				} else {
					_obj_closing.transform.localPosition = new Vector3(0, 0, _obj_closing.transform.localPosition.z);
				}
			} else if (_gameId == 16) {
				_obj_closing.transform.localPosition = new Vector3(0, 710f, _obj_closing.transform.localPosition.z);
			} else {
				TweenPosition.Begin(_obj_closing, 0.5f, new Vector3(0, 0, _obj_closing.transform.localPosition.z)).method = UITweener.Method.EaseOut;
			}
			TournamentSubject.Instance.SubjectNotify(TournamentObs.event_type.CLOSING_TIMEOVER, null);
		}
	}

	/// <summary>
	/// 重置Tournament.
	/// </summary>
	private void resetTournament() {
		// Returns the panel to its pre-match state: blank rows in individual view, no self row, a
		// full green bar at _maxRunTime, the normal bonus badge, the overall board with the blue
		// theme, and the shared in-club rank data cleared.
		closeOtherPanel();
		for (int i = 0; i < _tournament_buf.Count; i++) {
			_tournament_buf[i].reSet();
			_tournament_buf[i].SetSpriteLine(false);
			_tournament_buf[i].SwitchSpriteLine();
		}
		_selfPos = -1;
		_obj_selfFrame.SetActive(false);
		_obj_selfEffectFrame.SetActive(false);
		resetTimeWord();
		_curTime = _maxRunTime;
		setTimeBar(_maxRunTime, _maxRunTime);
		switchBonusRate(BONUS_RATE_TYPE_NORMAL);

		//每次結算後,回到原始狀態
		_btnrankofClub_type = RANK_OF_CLUB_TYPE_NO;
		_background.color = THEME_BULE;
		// Only the club-button child named type_0 stays visible, matching RANK_OF_CLUB_TYPE_NO.
		string type_str = "type_" + _btnrankofClub_type.ToString();
		int so_many_child_visible = _btn_rankofClub.transform.childCount;
		for (int i = 0; so_many_child_visible > i; ++i) {
			GameObject obj = _btn_rankofClub.transform.GetChild(i).gameObject;
			if (obj.name != type_str) {
				obj.SetActive(false);
			} else {
				obj.SetActive(true);
			}
		}
		cs_main.getInstance.getTournamentData.tournamentRankInfoInClub = null;
	}

	/// <summary>
	/// Restores the normal clock label and hides the effect and pending labels.
	/// </summary>
	private void resetTimeWord() {
		if (!_clock_sec.transform.gameObject.activeSelf) {
			_clock_sec.transform.gameObject.SetActive(true);
		}
		if (_clock_sec_effect.transform.gameObject.activeSelf) {
			_clock_sec_effect.transform.gameObject.SetActive(false);
		}
		if (_clock_secPending.transform.gameObject.activeSelf) {
			_clock_secPending.transform.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides the all-prizes panel if it is open.
	/// </summary>
	private void closeOtherPanel() {
		SetPress(_btn_allPrizes, false);
		SetPress(_btn_rankofClub, false);
		if (_obj_allPrizes.activeSelf) {
			_obj_allPrizes.SetActive(false);
		}
	}

	/// <summary>
	/// 切換顯示模式.
	/// </summary>
	public void changeMode(bool isFull) {
		// Full mode moves the panel down by 1000. It also makes curtainUp and curtainDown place
		// the cover without tweening for game id 3.
		_isFull = isFull;
		if (isFull) {
			_panelGameObj.transform.localPosition = new Vector3(0, -1000, DefNguiOrder.TOURNAMENT_INGAME);
		} else {
			_panelGameObj.transform.localPosition = new Vector3(0, 0, DefNguiOrder.TOURNAMENT_INGAME);
		}
	}

	/// <summary>
	/// 更新動畫 => 即時出現排行榜.
	/// </summary>
	private int animation_index = 0; // 目前排名

	/// <summary>
	/// Reveals rows one after another. Each row flips to 80° on x over 0.3 s and snaps back, and
	/// its OnComplete starts the next row. The index stops at 5, so rows 0–4 animate and row 5 does
	/// not; updateRank resets the index to 0 first.
	/// </summary>
	private void updateAnimation() {
		if (animation_index < 5) {
			Sequence seq = new Sequence();
			seq.Append(HOTween.To(_tournament_buf[animation_index].getInstance.transform, 0.3f, new TweenParms().Prop("localRotation", new Vector3(80, 0, 0)).Ease(EaseType.Linear)));
			seq.Append(HOTween.To(_tournament_buf[animation_index].getInstance.transform, 0f, new TweenParms().Prop("localRotation", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(updateAnimation)));
			seq.Play();
			animation_index++;
		}
	}

	// 取本身在哪名的排名
	public int GetClubRank() {
		// Rank of the last record in the overall array, the same record updateRank treats as the
		// viewer's own; 0 when the array is null.
		if (_rank_ary_info == null) { return 0; }
		return _rank_ary_info[_rank_ary_info.Length - 1].Rank;
	}

	// 取本身在哪名的積分
	public double GetClubScore() {
		// Score of that same last record; 0 when the array is null.
		if (_rank_ary_info == null) { return 0; }
		return _rank_ary_info[_rank_ary_info.Length - 1].Score;
	}

	/// <summary>
	/// 設定Press狀態.
	/// </summary>
	public void SetPress(GameObject btn, bool isPress) {
	}

	/// <summary>
	/// Builds prize brackets from the xml rows for this tournament type. The first row always
	/// starts a bracket. A middle row starts one only when its prize differs from the row before.
	/// The last row only sets _lastRank. Rows (1,3000),(2,2000),(3,2000),(4,1000),(10,0) give ranks
	/// [1,2,4], ratios [0.3,0.2,0.1] and _lastRank 10. With no xml data, the lists stay empty and
	/// _lastRank stays 0.
	/// </summary>
	private void initPrizePercent() {
		cs_tournament_prize_xml[] xmlData = cs_xml_data.getInstance.getTournamentPrizeData(_tournamentType);
		if (xmlData != null) {
			if (GameConfig.DEBUG) {
				Debug.Log("_tournamentType = " + _tournamentType + ",   xmlData_count = " + xmlData.Length);
			}
			for (int i = 0; i < xmlData.Length; i++) {
				if (i == 0) {
					_rankList.Add(xmlData[i].getRank);
					_prizeList.Add(xmlData[i].getPrize * PRIZE_RATE);
					if (GameConfig.DEBUG) {
						Debug.LogError("第一筆:" + xmlData[i].getRank + ",  prize = " + xmlData[i].getPrize * PRIZE_RATE);
					}
				} else if (i == xmlData.Length - 1) {
					_lastRank = xmlData[i].getRank;
					if (GameConfig.DEBUG) {
						Debug.LogError("最後一筆名次:" + xmlData[i].getRank);
					}
				} else {
					int current_prize = xmlData[i].getPrize;
					int last_prize = xmlData[i - 1].getPrize;
					if (current_prize != last_prize) {
						_rankList.Add(xmlData[i].getRank);
						_prizeList.Add(xmlData[i].getPrize * PRIZE_RATE);
					}
				}
			}
		}
	}

	/// <summary>
	/// The overall view returns the user score, and the club view returns the self score.
	/// </summary>
	public double GetRealScore() {
		if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_NO) {
			return _score;
		} else if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES) {
			return _selfScore;
		}
		return -1;
	}

	/// <summary>
	/// Match type 1 always uses self spins. Otherwise the overall view uses spin and the club view
	/// uses self spins.
	/// </summary>
	public int GetRealSpin() {
		if (_matchType == 1) {
			return _selfSpin;
		}
		if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_NO) {
			return _spin;
		} else if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES) {
			return _selfSpin;
		}
		return -1;
	}

	/// <summary>
	/// Table 16 moves the all-prizes panel to x 495 and narrows it to 0.85; other values leave it
	/// unchanged.
	/// </summary>
	public void setAllPrizes(int _gameTable) {
		switch (_gameTable) {
			case 16:
				_obj_allPrizes.transform.localPosition = new Vector3(495, _obj_allPrizes.transform.localPosition.y, _obj_allPrizes.transform.localPosition.z);
				_obj_allPrizes.transform.localScale = new Vector3(0.85f, _obj_allPrizes.transform.localScale.y, _obj_allPrizes.transform.localScale.z);
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Alternates the panel between x 0 and x -250 at y -43 with a 0.2 s tween. The first click
	/// moves it to -250, since TweenState starts at 0.
	/// </summary>
	private void MovetoNextPosition() {
		TweenState++;
		if (TweenState > 1) {
			TweenState = 0;
		}

		switch (TweenState) {
			case 0:
				HOTween.To(_move, 0.2f, "localPosition", new Vector3(0f, -43f, 0f));
				break;
			case 1:
				HOTween.To(_move, 0.2f, "localPosition", new Vector3(-250f, -43f, 0f));
				break;

		}
	}

	/// <summary>
	/// 接收來自ngui按鈕的訊息.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e) {
		// Any click returns true whether or not it matched a button; other event types return
		// false.
		if (e.evnetType == NguiEventType.onClick) {
			// 小遊戲
			if (e.fromGameObj.Equals(_btn_move)) {
				MovetoNextPosition();
			}
			// 全部得獎按鈕
			else if (e.fromGameObj.Equals(_btn_allPrizes)) {
				if (_obj_allPrizes.activeSelf) {
					_obj_allPrizes.SetActive(false);
				} else {
					_obj_allPrizes.SetActive(true);
				}
			}
			// 同公會排名
			else if (e.fromGameObj.Equals(_btn_rankofClub)) {
				// Club-ranking toggle: it flips every row's view and colour, switches the theme
				// and redraws from the matching shared array. Entering club view also asks the
				// server for fresh club ranks.
				_obj_allPrizes.SetActive(false);
				for (int i = 0; i < _tournament_buf.Count; i++) {
					_tournament_buf[i].SetSpriteLine();
					_tournament_buf[i].SwitchSpriteLine();
				}
				if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_NO) {
					_btnrankofClub_type = RANK_OF_CLUB_TYPE_YES;//會改變不同Type的FacePhoto!!!!!
					_background.color = THEME_PURPLE;
					_rank_ary_info_in_club = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
					updateRank(_rank_ary_info_in_club);
					cs_net_sender.getInstance.sendClientAction(cs_data_center.CLIENT_ACTION_TYPE_FISH, cs_data_center.CLIENT_ACTION_TOURNAMENT_RANK, _tournamentType);
				} else {
					_btnrankofClub_type = RANK_OF_CLUB_TYPE_NO;
					_background.color = THEME_BULE;
					//restore original datas of rank.
					_rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
					updateRank(_rank_ary_info);
				}
				// Shows only the button child named after the new type, type_0 or type_1.
				string type_str = "type_" + _btnrankofClub_type.ToString();
				int so_many_child_visible = e.fromGameObj.transform.childCount;
				for (int i = 0; so_many_child_visible > i; ++i) {
					GameObject obj = e.fromGameObj.transform.GetChild(i).gameObject;
					if (obj.name != type_str) {
						obj.SetActive(false);
					} else {
						obj.SetActive(true);
					}
				}
			}
			// 魔幻寶箱
			else if (e.fromGameObj.Equals(_btn_luckyStar)) {
				// Sends the lucky-star rank request and sets IsCallMessage on the shared
				// tournament data.
				cs_net_sender.getInstance.sendClientAction(cs_data_center.CLIENT_ACTION_TYPE_SYSTEM, cs_data_center.CLIENT_ACTION_LUCKYSTAR_RANK, 0);
				cs_main.getInstance.getTournamentData.IsCallMessage = true;
			} else {
				// A face click opens the player profile for a player row, and sends
				// CLICK_LEADERBOARD_ANCHOR with the club id for a club row.
				foreach (KeyValuePair<int, Tournament_rankInfo> tri in _tournament_buf) {
					if (e.fromGameObj.Equals(tri.Value.btn_face)) {
						if (GameConfig.DEBUG) {
							Debug.Log("touch accID = " + tri.Value.acc_id);
						}
						if (tri.Value.acc_id != -1 && tri.Value.club_id == 0) {
							PanelPlayerInfoControl.ShowProfile(tri.Value.acc_id);
						}
						if (tri.Value.acc_id == -1 && tri.Value.club_id != 0) {
							ArrayList list = new ArrayList();
							list.Add(tri.Value.club_id);
							ClubSubject.Instance.SubjectNotify(ClubObs.event_type.CLICK_LEADERBOARD_ANCHOR, list);
						}
					}
				}
			}
			return true;
		}
		return false;
	}
}
