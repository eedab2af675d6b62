/*
 * Runs one round of a tile-reveal game: six face plates are dealt from a 4 × 8 stack of back
 * plates, turned over in stages, and the outcome is shown as win-hand text, paytable highlights,
 * sounds and, for big wins, a coin window. Public setters fill shared state
 * (_PlateResultWordNumber, _PlateListenIndex, _Result, _WinHandTypes, _RewardMoney, _CoinShow),
 * and the draw and settle steps read it later. SetGameStatus(Draw) starts the chain DoDraw,
 * SettleFirstTime, Flip, SettleSecondTime, an optional second Flip, SettleFinalTime, ShowReward
 * and PlayCoinShow. Each step moves on through coroutines with fixed delays, through automatic
 * flips in auto-spin mode, or through GameStateSubject notifications that other listeners react
 * to. The Create methods must build the plates and text objects before Start lays out the back
 * plates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_xiangqimj_manager : MonoBehaviour
{
	/// <summary>
	/// Number of win-hand slots; it sizes _WinHandTypes and the win-text and paytable arrays, so it
	/// caps how many hand types one round can display.
	/// </summary>
	public readonly int WIN_HAND_MAXIUM = 3;

	/// <summary>
	/// Stage of the round; only Draw and Idle start work in SetGameStatus, while Flip and the
	/// IsGameStatus checks branch on the stored value.
	/// </summary>
	private GameStatus _CurrentStatus;

	/// <summary>
	/// Equals the literal 0.8 s wait in ReadyToIdle; the loops below use literal counts equal to
	/// the plate and settle constants.
	/// </summary>
	private const float AUTO_NEXT_SPIN_TIME = 0.8f;

	private const int TOTAL_FRONT_PLATES = 6;

	private const int TOTAL_BACK_PLATES = 32;

	private const int BACK_PLATE_COLUMN = 8;

	private const int BACK_PLATE_ROW = 4;

	private const int TOTAL_MAX_SETTLES = 3;

	/// <summary>
	/// Codes 0 to 4 are the values kept in _CoinShow: 1 and 2 arrive only as a positive
	/// SpecialEvent, 3 and 4 come from the bet-multiple thresholds, and 0 skips the coin window.
	/// </summary>
	private const int NO_BIGWIN = 0;

	private const int JP = 1;

	private const int MEGA_WIN = 2;

	private const int BIG_WIN_COOPER = 3;

	private const int BIG_WIN_SILVER = 4;

	private int _CoinShow;

	/// <summary>
	/// Six face plates in deal order; FrontPlates[i] appears when DrawObjects[i] is hidden.
	/// </summary>
	private cs_xiangqimj_front_plate[] FrontPlates;

	/// <summary>
	/// Stack indexed [row, column], 4 × 8; BackPlatePosition holds each plate's home position so
	/// ResetBackPlates can restack them at every shuffle.
	/// </summary>
	private cs_xiangqimj_back_plate[,] BackPlates;

	private Vector3[,] BackPlatePosition;

	/// <summary>
	/// Back plates hidden one by one as front plates are dealt, taken from column 7 and then column
	/// 6.
	/// </summary>
	private cs_xiangqimj_back_plate[] DrawObjects;

	/// <summary>
	/// Outcome per settle: [0] after four plates (Listen or NotListen), [1] after the fifth plate,
	/// [2] after the sixth.
	/// </summary>
	private ResultStatus[] _Result;

	/// <summary>
	/// PlateWordDefine value for each front plate, handed to the plates in Shuffle.
	/// </summary>
	private int[] _PlateResultWordNumber;

	/// <summary>
	/// 1 marks a plate in the winning set; SetWinningPlatePosition counts these flags and
	/// PlateChangeToListen reads them.
	/// </summary>
	private int[] _PlateListenIndex;

	/// <summary>
	/// Hand-type bit values in display order; -1 ends the list, and ResetData leaves the no-win
	/// type 0 in slot 0.
	/// </summary>
	private int[] _WinHandTypes;

	private double _RewardMoney;

	/// <summary>
	/// Slot positions captured in CreatFrontPlates; plate 4 is shown in the sixth slot at the first
	/// settle and moved back to the fifth before plate 5 appears.
	/// </summary>
	private Vector2 FifthFrontPlatePostion;

	private Vector2 SixthFrontPlatePostion;

	private GameObject _WinTxtRoot;

	private GameObject _PayTableWinTxtRoot;

	/// <summary>
	/// These arrays are indexed by win-hand level 0 to 2 and are filled by CreateWinTxt.
	/// </summary>
	private GameObject[] _WinTxt;

	private UISprite[] _WinTxtSprite;

	/// <summary>
	/// Flash child of the level-0 win text; ShowWinTxt hides it for level-0 entries of types 0 and
	/// 2 and shows it otherwise.
	/// </summary>
	private GameObject _WinTxtBackgroundFlash;

	private GameObject[] _PaytableWinTxt;

	private UISprite[] _PaytableWinTxtName;

	private TweenFill[] _PaytableWinTxtTween;

	/// <summary>
	/// Base for the big-win thresholds in IsBigWinToCoinShow; set through UpdateCurrentBet.
	/// </summary>
	private uint _CurrentBet;

	public enum GameStatus
	{
		Draw = 0,
		FirstSettle = 1,
		FirstFlip = 2,
		SecondSettle = 3,
		SecondDraw = 4,
		SecondFlip = 5,
		FinalSettle = 6,
		Shuffle = 7,
		ShowReward = 8,
		Idle = 9
	}

	public enum ResultStatus
	{
		Listen = 0,
		NotListen = 1,
		Lose = 2,
		Win = 3
	}

	/// <summary>
	/// Each hand type is one bit (1, 2, 4 up to 512), so several can travel in one mask;
	/// SetWinningHandType splits that mask.
	/// </summary>
	public class XiangqiHandDefine
	{
		public const int XIANGQIMJ_HAND_NONE = 0;

		public const int XIANGQIMJ_HAND_1 = 1;

		public const int XIANGQIMJ_HAND_2 = 2;

		public const int XIANGQIMJ_HAND_3 = 4;

		public const int XIANGQIMJ_HAND_4 = 8;

		public const int XIANGQIMJ_HAND_5 = 16;

		public const int XIANGQIMJ_HAND_6 = 32;

		public const int XIANGQIMJ_HAND_7 = 64;

		public const int XIANGQIMJ_HAND_8 = 128;

		public const int XIANGQIMJ_HAND_9 = 256;

		public const int XIANGQIMJ_HAND_10 = 512;

		public const int MAX_HAND_TYPE_NUMBER = 10;
	}

	/// <summary>
	/// Word numbers 1 to 7 form the B_ set and 8 to 14 the R_ set; they are stored in
	/// _PlateResultWordNumber and passed to SetWord.
	/// </summary>
	public class PlateWordDefine
	{
		public const int XIANGQIMJ_SYMBOL_B_GENERAL = 1;

		public const int XIANGQIMJ_SYMBOL_B_ADVISOR = 2;

		public const int XIANGQIMJ_SYMBOL_B_ELEPHANT = 3;

		public const int XIANGQIMJ_SYMBOL_B_CHARIOT = 4;

		public const int XIANGQIMJ_SYMBOL_B_HORSE = 5;

		public const int XIANGQIMJ_SYMBOL_B_CANNON = 6;

		public const int XIANGQIMJ_SYMBOL_B_SOLDIER = 7;

		public const int XIANGQIMJ_SYMBOL_R_GENERAL = 8;

		public const int XIANGQIMJ_SYMBOL_R_ADVISOR = 9;

		public const int XIANGQIMJ_SYMBOL_R_ELEPHANT = 10;

		public const int XIANGQIMJ_SYMBOL_R_CHARIOT = 11;

		public const int XIANGQIMJ_SYMBOL_R_HORSE = 12;

		public const int XIANGQIMJ_SYMBOL_R_CANNON = 13;

		public const int XIANGQIMJ_SYMBOL_R_SOLDIER = 14;
	}

	/// <summary>
	/// Maps a hand type (0 or a single bit) to the sprite code for the win text and, with a
	/// paytable_ prefix, for the paytable name. MAP_PAYTABLE_WINHAND_POS has the same eleven keys,
	/// and ShowWinTxt relies on that because it checks only this map.
	/// </summary>
	private static readonly Dictionary<int, string> MAP_HAND_TEXTURE = new Dictionary<int, string>
	{
		{
			0,
			"11"
		},
		{
			1,
			"01"
		},
		{
			2,
			"10"
		},
		{
			4,
			"09"
		},
		{
			8,
			"08"
		},
		{
			16,
			"06"
		},
		{
			32,
			"07"
		},
		{
			64,
			"05"
		},
		{
			128,
			"04"
		},
		{
			256,
			"03"
		},
		{
			512,
			"02"
		}
	};

	/// <summary>
	/// Local position of each hand's paytable row; ShowWinTxt moves the level's highlight there and
	/// sends it with notification 1137.
	/// </summary>
	private static readonly Dictionary<int, Vector2> MAP_PAYTABLE_WINHAND_POS = new Dictionary<int, Vector2>
	{
		{ 0, new Vector2(126f, 150f) },
		{ 1, new Vector2(-425f, 229f) },
		{ 2, new Vector2(126f, 190f) },
		{ 4, new Vector2(126f, 230f) },
		{ 8, new Vector2(-151f, 109f) },
		{ 16, new Vector2(-151f, 150f) },
		{ 32, new Vector2(-151f, 190f) },
		{ 64, new Vector2(-151f, 230f) },
		{ 128, new Vector2(-425f, 109f) },
		{ 256, new Vector2(-425f, 150f) },
		{ 512, new Vector2(-425f, 190f) }
	};

	/// <summary>
	/// Allocates the per-round arrays and sets Idle. ResetBackPlates indexes BackPlates, so
	/// CreateBackPlates must already have run, and ResetData and the setters need these arrays, so
	/// they can only work after Start.
	/// </summary>
	private void Start()
	{
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("[XiangqiMJ] cs_xiangqimj_manager' start()");
		}
		_CurrentStatus = GameStatus.Idle;
		_Result = new ResultStatus[3];
		_WinHandTypes = new int[WIN_HAND_MAXIUM];
		_PlateListenIndex = new int[6];
		_PlateResultWordNumber = new int[6];
		_CoinShow = 0;
		ResetBackPlates();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Stores the new stage first, so coroutines started here and later checks in Flip see it. Draw
	/// resets the table and starts the deal, Idle starts ReadyToIdle, and every other stage is only
	/// recorded.
	/// </summary>
	public void SetGameStatus(GameStatus Status)
	{
		GameStatus currentStatus = _CurrentStatus;
		_CurrentStatus = Status;
		switch (Status)
		{
		case GameStatus.Draw:
			Shuffle();
			cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
			StartCoroutine("DoDraw");
			break;
		case GameStatus.Idle:
			StartCoroutine("ReadyToIdle");
			break;
		}
	}

	/// <summary>
	/// Lays six hidden plates in a row at y = -311, x = -421 + 130·i (i = 0 gives -421, i = 5 gives
	/// 229). The positions of plates 4 and 5 (x = 99 and 229) are kept for the slot swap done
	/// during the settles.
	/// </summary>
	public void CreatFrontPlates(GameObject RootObject, GameObject PlateTemplate)
	{
		FrontPlates = new cs_xiangqimj_front_plate[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(PlateTemplate);
			gameObject.transform.parent = RootObject.transform;
			gameObject.name = "FrontPlate" + i;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = new Vector2(-421 + 130 * i, -311f);
			gameObject.SetActive(false);
			FrontPlates[i] = new cs_xiangqimj_front_plate(gameObject);
			if (i == 4)
			{
				FifthFrontPlatePostion = gameObject.transform.localPosition;
			}
			else if (i == 5)
			{
				SixthFrontPlatePostion = gameObject.transform.localPosition;
			}
		}
	}

	/// <summary>
	/// Home positions are x = -428 + 72·j and y = -40 + 18·i, so [0,0] sits at (-428, -40) and
	/// [3,7] at (76, 14). Plates spawn at half scale at (1680, -40) and reach home only when
	/// ResetBackPlates runs; row 0 uses the CoveredFront sprite.
	/// </summary>
	public void CreateBackPlates(GameObject RootObject, GameObject PlateTemplate)
	{
		BackPlates = new cs_xiangqimj_back_plate[4, 8];
		BackPlatePosition = new Vector3[4, 8];
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				BackPlatePosition[i, j] = new Vector3(-428f + 72f * (float)j, -40f + 18f * (float)i);
				GameObject gameObject = UnityEngine.Object.Instantiate(PlateTemplate);
				gameObject.transform.parent = RootObject.transform;
				gameObject.name = "BackPlate" + i + j;
				gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
				gameObject.transform.localPosition = new Vector2(1680f, -40f);
				if (i == 0)
				{
					gameObject.transform.Find("bg").GetComponent<UISprite>().spriteName = "CoveredFront";
				}
				BackPlates[i, j] = new cs_xiangqimj_back_plate(gameObject);
			}
		}
		DrawObjects = new cs_xiangqimj_back_plate[6];
		DrawObjects[0] = BackPlates[3, 7];
		DrawObjects[1] = BackPlates[2, 7];
		DrawObjects[2] = BackPlates[1, 7];
		DrawObjects[3] = BackPlates[0, 7];
		DrawObjects[4] = BackPlates[3, 6];
		DrawObjects[5] = BackPlates[2, 6];
	}

	/// <summary>
	/// Caches, for each level, the MJReward/WinHandLv text with its _Txt sprite and the
	/// Paytable/PaytableWinHandLv row with its HandName sprite and BG fill tween. Every child path
	/// must exist, since Find returns null and the following .gameObject access would throw.
	/// </summary>
	public void CreateWinTxt(GameObject Root, GameObject WinTxt)
	{
		_WinTxtRoot = UnityEngine.Object.Instantiate(WinTxt);
		_WinTxtRoot.transform.parent = Root.transform;
		_WinTxtRoot.transform.localScale = Vector3.one;
		_WinTxtRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
		_WinTxt = new GameObject[WIN_HAND_MAXIUM];
		_WinTxtSprite = new UISprite[WIN_HAND_MAXIUM];
		for (int i = 0; i < WIN_HAND_MAXIUM; i++)
		{
			_WinTxt[i] = _WinTxtRoot.transform.Find("MJReward/WinHandLv" + i).gameObject;
			_WinTxtSprite[i] = _WinTxt[i].transform.Find("_Txt").GetComponent<UISprite>();
		}
		_PayTableWinTxtRoot = _WinTxtRoot.transform.Find("Paytable").gameObject;
		_PaytableWinTxt = new GameObject[WIN_HAND_MAXIUM];
		_PaytableWinTxtName = new UISprite[WIN_HAND_MAXIUM];
		_PaytableWinTxtTween = new TweenFill[WIN_HAND_MAXIUM];
		for (int j = 0; j < WIN_HAND_MAXIUM; j++)
		{
			_PaytableWinTxt[j] = _WinTxtRoot.transform.Find("Paytable/PaytableWinHandLv" + j).gameObject;
			_PaytableWinTxtName[j] = _PaytableWinTxt[j].transform.Find("HandName").GetComponent<UISprite>();
			_PaytableWinTxtTween[j] = _PaytableWinTxt[j].transform.Find("BG").GetComponent<TweenFill>();
		}
		_WinTxtBackgroundFlash = _WinTxt[0].transform.Find("Flash").gameObject;
	}

	/// <summary>
	/// Shows one hand type in one level slot; an unknown type logs an error and changes nothing.
	/// </summary>
	private void ShowWinTxt(int WinHandLv, int WinHandType)
	{
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("[XiangqiMJ] ShowWinTxt : WinHandLv = " + WinHandLv + " ! WinHandType  = " + WinHandType);
		}
		if (MAP_HAND_TEXTURE.ContainsKey(WinHandType))
		{
			// Example: type 32 at level 0 sets the text sprite to 07, moves the paytable highlight
			// to (-151, 190) and names it paytable_07.
			_WinTxtSprite[WinHandLv].spriteName = MAP_HAND_TEXTURE[WinHandType];
			_PaytableWinTxt[WinHandLv].transform.localPosition = MAP_PAYTABLE_WINHAND_POS[WinHandType];
			_PaytableWinTxtName[WinHandLv].spriteName = "paytable_" + MAP_HAND_TEXTURE[WinHandType];
		}
		else
		{
			Debug.LogError("[XiangqiMJ] Unkonw reward key = " + WinHandType);
			return;
		}
		if (!_WinTxt[WinHandLv].activeSelf)
		{
			_WinTxt[WinHandLv].SetActive(true);
		}
		if (!_PaytableWinTxt[WinHandLv].activeSelf)
		{
			_PaytableWinTxt[WinHandLv].SetActive(true);
		}
		// Restarting the fill tween replays the highlight even when this level was already
		// showing.
		_PaytableWinTxtTween[WinHandLv].enabled = true;
		_PaytableWinTxtTween[WinHandLv].ResetToBeginning();
		_PaytableWinTxtTween[WinHandLv].PlayForward();
		ArrayList arrayList = new ArrayList();
		arrayList.Add(WinHandLv);
		arrayList.Add(MAP_PAYTABLE_WINHAND_POS[WinHandType]);
		// Notification 1137 carries the level and the paytable position; type 2 also raises 1143.
		GameStateSubject.Instance.SubjectNotify(1137, arrayList);
		if (WinHandType == 2)
		{
			GameStateSubject.Instance.SubjectNotify(1143);
		}
		if (WinHandLv == 0 && (WinHandType == 0 || WinHandType == 2))
		{
			if (_WinTxtBackgroundFlash.activeSelf)
			{
				_WinTxtBackgroundFlash.SetActive(false);
			}
		}
		else if (!_WinTxtBackgroundFlash.activeSelf)
		{
			_WinTxtBackgroundFlash.SetActive(true);
		}
	}

	/// <summary>
	/// Hides only the level texts; paytable highlights stay on, so earlier highlights remain while
	/// ShowReward swaps the text.
	/// </summary>
	private void HideWinTxt()
	{
		for (int i = 0; i < WIN_HAND_MAXIUM; i++)
		{
			if (_WinTxt[i].activeSelf)
			{
				_WinTxt[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Clears text and highlights and raises 1140 with false, the same notification ShowReward
	/// raises with true at its start.
	/// </summary>
	private void HideWholeWinTxtFX()
	{
		HideWinTxt();
		HideAllPaytableWinTxt();
		ArrayList arrayList = new ArrayList();
		arrayList.Add(false);
		GameStateSubject.Instance.SubjectNotify(1140, arrayList);
	}

	/// <summary>
	/// Returns quietly before CreateWinTxt has run; otherwise it changes the active state only when
	/// it differs.
	/// </summary>
	public void SetVisiblePaytableWinTxt(bool Visible)
	{
		if (_PayTableWinTxtRoot == null)
		{
			return;
		}
		if (Visible && !_PayTableWinTxtRoot.gameObject.activeSelf)
		{
			_PayTableWinTxtRoot.gameObject.SetActive(true);
		}
		else if (!Visible && _PayTableWinTxtRoot.gameObject.activeSelf)
		{
			_PayTableWinTxtRoot.gameObject.SetActive(false);
		}
	}

	private void HideAllPaytableWinTxt()
	{
		for (int i = 0; i < WIN_HAND_MAXIUM; i++)
		{
			if (_PaytableWinTxt[i].activeSelf)
			{
				_PaytableWinTxt[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Type 0 (no win) is silent. Level 0 plays effect 3 for type 2 and effect 6 otherwise, level 1
	/// plays 7, level 2 plays 8, and higher levels play nothing.
	/// </summary>
	private void PlayWinSound(int WinHandLv, int WHandType)
	{
		if (WHandType == 0)
		{
			return;
		}
		if (WinHandLv == 0)
		{
			if (WHandType == 2)
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", 3), false);
			}
			else
			{
				cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", 6), false);
			}
		}
		else if (WinHandLv == 1)
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", 7), false);
		}
		else if (WinHandLv == 2)
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", 8), false);
		}
	}

	/// <summary>
	/// Plays the end-of-round display and then hands off to PlayCoinShow. Notification 1140 gets
	/// true, the reward, and whether slot 0 holds type 1.
	/// </summary>
	protected virtual IEnumerator ShowReward()
	{
		ArrayList args = new ArrayList();
		args.Add(true);
		args.Add(_RewardMoney);
		args.Add(_WinHandTypes[0] == 1);
		GameStateSubject.Instance.SubjectNotify(1140, args);
		if (_RewardMoney > 0.0)
		{
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
		}
		// After a win at the fifth or sixth plate, uncovered winning plates switch to their listen
		// look.
		if (_Result[1] == ResultStatus.Win || _Result[2] == ResultStatus.Win)
		{
			PlateChangeToListen();
		}
		yield return new WaitForSeconds(0.2f);
		// Type 1 is in slot 0 only when no other bit was set, because SetWinningHandType appends
		// it last; it is then shown alone in level slot 2 for 1.2 s.
		if (_WinHandTypes[0] == 1)
		{
			HideWinTxt();
			ShowWinTxt(2, _WinHandTypes[0]);
			PlayWinSound(2, _WinHandTypes[0]);
			yield return new WaitForSeconds(1.2f);
		}
		else
		{
			// Otherwise each slot is shown in turn until a -1, with waits of 1.0, 1.4 and 1.8 s. A
			// losing round shows the type-0 entry with no sound.
			for (int i = 0; i < WIN_HAND_MAXIUM; i++)
			{
				if (_WinHandTypes[i] == -1)
				{
					break;
				}
				HideWinTxt();
				ShowWinTxt(i, _WinHandTypes[i]);
				PlayWinSound(i, _WinHandTypes[i]);
				yield return new WaitForSeconds(1f + (float)i * 0.4f);
			}
		}
		yield return new WaitForSeconds(0.2f);
		HideWholeWinTxtFX();
		// The finish message goes out after the text is cleared and before the coin show starts.
		cs_net_sender_xiangqimj.getInstance.SendFinishSpin();
		args.Clear();
		args.Add(false);
		GameStateSubject.Instance.SubjectNotify(1140, args);
		PlayCoinShow();
	}

	/// <summary>
	/// Moves all 32 back plates home and shows them, undoing the hiding done while plates were
	/// dealt.
	/// </summary>
	private void ResetBackPlates()
	{
		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 8; j++)
			{
				BackPlates[i, j].SetPosition(BackPlatePosition[i, j]);
				BackPlates[i, j].SetVisible(true);
			}
		}
	}

	/// <summary>
	/// Clears the round's outcome: no winning flags, all results NotListen, and a hand list of 0
	/// followed by -1. SetWinningPlatePosition only adds flags, so this must run before it each
	/// round.
	/// </summary>
	public void ResetData()
	{
		for (int i = 0; i < 6; i++)
		{
			_PlateListenIndex[i] = 0;
		}
		for (int j = 0; j < WIN_HAND_MAXIUM; j++)
		{
			_WinHandTypes[j] = -1;
		}
		_WinHandTypes[0] = 0;
		for (int k = 0; k < 3; k++)
		{
			_Result[k] = ResultStatus.NotListen;
		}
	}

	/// <summary>
	/// Covers, hides and relabels each front plate from _PlateResultWordNumber, so SetPlateResult
	/// must run before the draw for new words to appear. Also hides paytable highlights, raises
	/// 1138 and turns listen FX off with 1136 false.
	/// </summary>
	public void Shuffle()
	{
		ResetBackPlates();
		for (int i = 0; i < 6; i++)
		{
			FrontPlates[i].CoverPlate();
			FrontPlates[i].SetVisible(false);
			FrontPlates[i].SetWord(_PlateResultWordNumber[i]);
		}
		HideAllPaytableWinTxt();
		GameStateSubject.Instance.SubjectNotify(1138, new ArrayList());
		ArrayList arrayList = new ArrayList();
		arrayList.Add(false);
		GameStateSubject.Instance.SubjectNotify(1136, arrayList);
	}

	/// <summary>
	/// After 0.4 s, deals plates 0 to 3 one every 0.1 s, flips all four 0.2 s later and settles 0.2
	/// s after that, 1.2 s after the start.
	/// </summary>
	protected virtual IEnumerator DoDraw()
	{
		yield return new WaitForSeconds(0.4f);
		for (int i = 0; i < 4; i++)
		{
			DrawObjects[i].SetVisible(false);
			FrontPlates[i].SetVisible(true);
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", 1), false);
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.2f);
		for (int j = 0; j < 4; j++)
		{
			FrontPlates[j].FlipPlate();
		}
		yield return new WaitForSeconds(0.2f);
		SettleFirstTime();
	}

	/// <summary>
	/// Enters FirstSettle and deals plate 4 face down into the sixth slot. Listen on _Result[0]
	/// turns on listen FX now. In auto-spin the flip follows through AutoFlip; otherwise 1131 is
	/// raised and the round waits for a call to Flip.
	/// </summary>
	private void SettleFirstTime()
	{
		SetGameStatus(GameStatus.FirstSettle);
		DrawObjects[4].SetVisible(false);
		FrontPlates[4].SetVisible(true);
		FrontPlates[4].TransferPosition(SixthFrontPlatePostion);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", 1), false);
		if (_Result[0] == ResultStatus.Listen)
		{
			if (GameConfig.DEBUG)
			{
				Debug.LogWarning("[XiangqiMJ] Listen on GameStatus.FirstSettle");
			}
			TurnOnListenFX();
		}
		if (cs_main.getInstance.getCsXiangqiMJ.AutoSpin)
		{
			AutoFlip();
		}
		else
		{
			GameStateSubject.Instance.SubjectNotify(1131);
		}
	}

	/// <summary>
	/// Branches on the fifth-plate result together with _Result[0]. Listen deals the sixth plate
	/// and turns on listen FX if it was not on already; Lose with NotListen and Win with Listen end
	/// in ShowReward; other pairs start nothing. The stage is set afterwards, but the started
	/// coroutine yields before anything reads it.
	/// </summary>
	private void SettleSecondTime()
	{
		if (_Result[1] == ResultStatus.Listen)
		{
			if (GameConfig.DEBUG)
			{
				Debug.LogWarning("[XiangqiMJ] Gameing : Listen on GameStatus.SecondSettle");
			}
			StartCoroutine("AfterSecondSettleAndListen");
			if (_Result[0] == ResultStatus.NotListen)
			{
				TurnOnListenFX();
			}
		}
		else if (_Result[1] == ResultStatus.Lose && _Result[0] == ResultStatus.NotListen)
		{
			if (GameConfig.DEBUG)
			{
				Debug.LogWarning("[XiangqiMJ] GameOver : 流局 on GameStatus.SecondSettle");
			}
			StartCoroutine("ShowReward");
		}
		else if (_Result[1] == ResultStatus.Win && _Result[0] == ResultStatus.Listen)
		{
			if (GameConfig.DEBUG)
			{
				Debug.LogWarning("[XiangqiMJ] GameOver : 胡 on GameStatus.SecondSettle ");
			}
			TurnOffListenFX();
			StartCoroutine("ShowReward");
		}
		SetGameStatus(GameStatus.SecondSettle);
	}

	/// <summary>
	/// A Win on the sixth plate turns off listen FX and Listen only logs; every result then reaches
	/// FinalSettle and ShowReward.
	/// </summary>
	private void SettleFinalTime()
	{
		if (_Result[2] == ResultStatus.Listen)
		{
			if (GameConfig.DEBUG)
			{
				Debug.LogWarning("[XiangqiMJ] GameOver : Listen on GameStatus.FinalSettle");
			}
		}
		else if (_Result[2] == ResultStatus.Win)
		{
			if (GameConfig.DEBUG)
			{
				Debug.LogWarning("[XiangqiMJ] GameOver : 海底撈 on GameStatus.FinalSettle ");
			}
			TurnOffListenFX();
		}
		SetGameStatus(GameStatus.FinalSettle);
		StartCoroutine("ShowReward");
	}

	/// <summary>
	/// At FirstSettle it flips plate 4: with Listen the watch sequence plays before
	/// SettleSecondTime, with NotListen the settle follows after 0.5 s. At SecondSettle it flips
	/// plate 5 and plays the watch sequence before SettleFinalTime. In any other stage nothing
	/// happens.
	/// </summary>
	public void Flip()
	{
		if (_CurrentStatus == GameStatus.FirstSettle)
		{
			FrontPlates[4].FlipPlate();
			if (_Result[0] == ResultStatus.Listen)
			{
				if (GameConfig.DEBUG)
				{
					Debug.LogWarning("[XiangqiMJ] 第1次 瞇牌");
				}
				StartCoroutine("AfterWatchPlate");
			}
			else if (_Result[0] == ResultStatus.NotListen)
			{
				if (GameConfig.DEBUG)
				{
					Debug.LogWarning("[XiangqiMJ] 未聽狀態 直接翻牌");
				}
				StartCoroutine("AfterFlipPlate");
			}
		}
		else if (_CurrentStatus == GameStatus.SecondSettle)
		{
			StartCoroutine("AfterSecondWatchPlate");
			FrontPlates[5].FlipPlate();
		}
	}

	protected virtual IEnumerator AfterFlipPlate()
	{
		yield return new WaitForSeconds(0.5f);
		SettleSecondTime();
	}

	/// <summary>
	/// Raises 1133 with the fifth plate's word, then 1134 and 1135 at 0.3 s and 1.0 s, and settles
	/// at 1.3 s.
	/// </summary>
	protected virtual IEnumerator AfterWatchPlate()
	{
		ArrayList args = new ArrayList();
		args.Add(_PlateResultWordNumber[4]);
		GameStateSubject.Instance.SubjectNotify(1133, args);
		yield return new WaitForSeconds(0.3f);
		GameStateSubject.Instance.SubjectNotify(1134);
		yield return new WaitForSeconds(0.7f);
		GameStateSubject.Instance.SubjectNotify(1135);
		yield return new WaitForSeconds(0.3f);
		SettleSecondTime();
	}

	/// <summary>
	/// Moves plate 4 back to the fifth slot, shows plate 5 0.4 s later, and after 0.2 s more flips
	/// automatically or raises 1131, as SettleFirstTime does.
	/// </summary>
	protected virtual IEnumerator AfterSecondSettleAndListen()
	{
		FrontPlates[4].TransferPosition(FifthFrontPlatePostion);
		yield return new WaitForSeconds(0.4f);
		DrawObjects[5].SetVisible(false);
		FrontPlates[5].SetVisible(true);
		cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", 1), false);
		yield return new WaitForSeconds(0.2f);
		if (cs_main.getInstance.getCsXiangqiMJ.AutoSpin)
		{
			AutoFlip();
		}
		else
		{
			GameStateSubject.Instance.SubjectNotify(1131);
		}
	}

	/// <summary>
	/// Same timing as AfterWatchPlate, using the sixth plate's word and ending in SettleFinalTime.
	/// </summary>
	protected virtual IEnumerator AfterSecondWatchPlate()
	{
		ArrayList args = new ArrayList();
		args.Add(_PlateResultWordNumber[5]);
		GameStateSubject.Instance.SubjectNotify(1133, args);
		yield return new WaitForSeconds(0.3f);
		GameStateSubject.Instance.SubjectNotify(1134);
		yield return new WaitForSeconds(0.7f);
		GameStateSubject.Instance.SubjectNotify(1135);
		yield return new WaitForSeconds(0.3f);
		SettleFinalTime();
	}

	private void AutoFlip()
	{
		StartCoroutine("AutoFlipInAutoMode");
	}

	/// <summary>
	/// Flip runs 0.4 s later and acts on whatever stage is current at that moment.
	/// </summary>
	protected virtual IEnumerator AutoFlipInAutoMode()
	{
		yield return new WaitForSeconds(0.4f);
		Flip();
	}

	/// <summary>
	/// In auto-spin mode it raises 1144 at once and 1141 after 0.8 s; otherwise it raises only 1132
	/// after 0.8 s. AutoSpin is read twice, so a change during the wait selects the other final
	/// notification.
	/// </summary>
	protected virtual IEnumerator ReadyToIdle()
	{
		if (cs_main.getInstance.getCsXiangqiMJ.AutoSpin)
		{
			GameStateSubject.Instance.SubjectNotify(1144);
		}
		yield return new WaitForSeconds(0.8f);
		if (cs_main.getInstance.getCsXiangqiMJ.AutoSpin)
		{
			GameStateSubject.Instance.SubjectNotify(1141);
		}
		else
		{
			GameStateSubject.Instance.SubjectNotify(1132);
		}
	}

	/// <summary>
	/// Only face-up plates flagged in _PlateListenIndex enter the listen look.
	/// </summary>
	private void PlateChangeToListen()
	{
		for (int i = 0; i < 6; i++)
		{
			if (!FrontPlates[i].IsCovered() && _PlateListenIndex[i] == 1)
			{
				FrontPlates[i].EnterListen();
			}
		}
	}

	private void TurnOnListenFX()
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(true);
		GameStateSubject.Instance.SubjectNotify(1136, arrayList);
	}

	private void TurnOffListenFX()
	{
		ArrayList arrayList = new ArrayList();
		arrayList.Add(false);
		GameStateSubject.Instance.SubjectNotify(1136, arrayList);
	}

	/// <summary>
	/// Copies the first ResultPlateSize words, which must not exceed 6 or Result's length; later
	/// slots keep the previous round's values.
	/// </summary>
	public void SetPlateResult(int ResultPlateSize, int[] Result)
	{
		for (int i = 0; i < ResultPlateSize; i++)
		{
			_PlateResultWordNumber[i] = Result[i];
		}
	}

	public void SetGameRewardMoney(double RewardMoney)
	{
		_RewardMoney = RewardMoney;
	}

	/// <summary>
	/// Flags each listed plate index, sets _Result[0] to Listen for SkyListen, and derives the
	/// fifth and sixth results from a running count of flags.
	/// </summary>
	public void SetWinningPlatePosition(bool SkyListen, int WinningPlateSize, int[] WinningPlateData)
	{
		for (int i = 0; i < WinningPlateSize; i++)
		{
			_PlateListenIndex[WinningPlateData[i]] = 1;
		}
		if (SkyListen)
		{
			_Result[0] = ResultStatus.Listen;
		}
		int num = 0;
		for (int j = 0; j < 6; j++)
		{
			if (_PlateListenIndex[j] == 1)
			{
				num++;
			}
			// Here the count covers plates 0 to 4: five means Win, four means Listen, and three is
			// also Listen when four indices were sent, so the fourth is plate 5; anything else is
			// Lose. Example: {0,1,2,3,5} with size 5 counts 4 here (Listen) and 5 at j = 5 (Win).
			if (j == 4)
			{
				if (num == 5)
				{
					_Result[1] = ResultStatus.Win;
				}
				else if (num == 4)
				{
					_Result[1] = ResultStatus.Listen;
				}
				else if (num == 3 && WinningPlateSize == 4)
				{
					_Result[1] = ResultStatus.Listen;
				}
				else
				{
					_Result[1] = ResultStatus.Lose;
				}
			}
			else if (j == 5)
			{
				if (num == 5)
				{
					_Result[2] = ResultStatus.Win;
				}
				else if (num == 4)
				{
					_Result[2] = ResultStatus.Listen;
				}
			}
		}
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("[Xiangqi] WinningPlateSize = " + WinningPlateSize);
		}
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning($"[Xiangqi] Win _Result[] = [{_Result[0]}, {_Result[1]}, {_Result[2]}]");
		}
	}

	/// <summary>
	/// Splits the mask into single bits, 2 up to 512 in ascending order and 1 last, and writes them
	/// from slot 0. Example: 289 (256 + 32 + 1) gives [32, 256, 1]. Slots after the last one
	/// written keep their values, and the mask may carry at most three bits, one per slot.
	/// </summary>
	public void SetWinningHandType(uint HandType)
	{
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("[Xiangqi] Winning HandType = " + HandType);
		}
		List<uint> list = new List<uint>();
		for (int num = 1; num < 10; num++)
		{
			uint num2 = (uint)Math.Pow(2.0, num);
			if ((HandType & num2) == num2)
			{
				list.Add(num2);
			}
		}
		if ((HandType & 1) == 1)
		{
			list.Add(1u);
		}
		int num3 = 0;
		foreach (uint item in list)
		{
			_WinHandTypes[num3] = (int)item;
			num3++;
		}
	}

	/// <summary>
	/// Forces the no-listen, lose-on-fifth path, so SettleSecondTime goes straight to ShowReward
	/// with the no-win type 0 in slot 0.
	/// </summary>
	public void LoseThisGame()
	{
		_Result[0] = ResultStatus.NotListen;
		_Result[1] = ResultStatus.Lose;
		_WinHandTypes[0] = 0;
	}

	public bool IsGameStatusIdle()
	{
		if (_CurrentStatus == GameStatus.Idle)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True in the two stages where Flip has an effect.
	/// </summary>
	public bool IsGameStatusWaitingFlip()
	{
		if (_CurrentStatus == GameStatus.FirstSettle || _CurrentStatus == GameStatus.SecondSettle)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// A positive SpecialEvent is stored as the code unchanged. Otherwise the reward is checked
	/// against the bet times the data's silver multiple (code 4), then the copper multiple (code
	/// 3), else 0, so reward and bet must already be set. Example with illustrative multiples 20
	/// and 10 and a bet of 100: 1500 gives 3, 2000 gives 4.
	/// </summary>
	public void IsBigWinToCoinShow(int SpecialEvent)
	{
		if (SpecialEvent > 0)
		{
			_CoinShow = SpecialEvent;
			return;
		}
		cs_xiangqi_mj_data_xml xiangqiMJData = cs_xml_data.getInstance.getXiangqiMJData(1);
		if (_RewardMoney >= (long)_CurrentBet * xiangqiMJData.getBigWinSilver)
		{
			_CoinShow = 4;
		}
		else if (_RewardMoney >= (long)_CurrentBet * xiangqiMJData.getBigWinCopper)
		{
			_CoinShow = 3;
		}
		else
		{
			_CoinShow = 0;
		}
	}

	/// <summary>
	/// Codes 1 to 4 play the coin window; any other value sends the next-state request at once.
	/// </summary>
	private void PlayCoinShow()
	{
		switch (_CoinShow)
		{
		case 1:
		case 2:
		case 3:
		case 4:
			StartCoroutine("PlayPrizeCoin");
			break;
		default:
			cs_net_sender_xiangqimj.getInstance.SendNextState();
			break;
		}
	}

	/// <summary>
	/// Display time is 15 s for code 1 (with an extra sound), 10 s for code 2 and 5 s for codes 3
	/// and 4.
	/// </summary>
	private IEnumerator PlayPrizeCoin()
	{
		float wait_time = 5f;
		switch (_CoinShow)
		{
		case 1:
			wait_time = 15f;
			cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", 9), false);
			break;
		case 2:
			wait_time = 10f;
			break;
		case 3:
			wait_time = 5f;
			break;
		case 4:
			wait_time = 5f;
			break;
		default:
			if (GameConfig.DEBUG)
			{
				Debug.LogError("big win effect error");
			}
			break;
		}
		ArrayList _args = new ArrayList();
		cs_ngui_message_xiangqimj_reward _msg_reward = null;
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("PlayPrizeCoin");
		}
		_args.Add(_RewardMoney);
		_args.Add(_CoinShow);
		// Queues message 122 with the reward and code, then polls every 0.3 s until the message
		// manager reports type 122 before taking the reward window.
		cs_main.getInstance.getCsMM.addMessage(122, _args, MsgUniqueType.NORMAL, null);
		GMethod.askRateUs();
		while (cs_main.getInstance.getCsMM.GetMsgType() != 122)
		{
			yield return new WaitForSeconds(0.3f);
		}
		_msg_reward = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_xiangqimj_reward;
		PlayPrizeSound(true);
		// Waits 10% past the display time, 16.5 s for code 1, then hides the coins, passing true
		// for codes 3 and 4.
		yield return new WaitForSeconds(wait_time * 1.1f);
		if (_msg_reward != null)
		{
			if (GameConfig.DEBUG)
			{
				Debug.Log("停止 big win : (hideCoin now !!)");
			}
			if (_CoinShow == 4 || _CoinShow == 3)
			{
				_msg_reward.hideCoin(true);
			}
			else
			{
				_msg_reward.hideCoin();
			}
		}
		else
		{
			Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
		}
		PlayPrizeSound(false);
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Starts or stops the sound for the current _CoinShow, so the stop call finds the right sound
	/// only if the code has not changed since the start; other codes do nothing.
	/// </summary>
	public void PlayPrizeSound(bool Start)
	{
		if (Start)
		{
			switch (_CoinShow)
			{
			case 1:
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
				break;
			case 2:
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
				break;
			case 3:
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper", false);
				break;
			case 4:
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver", false);
				break;
			}
			return;
		}
		switch (_CoinShow)
		{
		case 1:
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
			break;
		case 2:
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
			break;
		case 3:
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
			break;
		case 4:
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
			break;
		}
	}

	public void UpdateCurrentBet(uint Bet)
	{
		_CurrentBet = Bet;
	}

	/// <summary>
	/// Outside Idle it queues a confirm message (type 0 with 1, 553, false) and leaves only on
	/// CONFIRM through CB_LeaveGame; in Idle it leaves at once.
	/// </summary>
	public void TryToLeaveGame()
	{
		if (_CurrentStatus != GameStatus.Idle)
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(1);
			arrayList.Add(553);
			arrayList.Add(false);
			cs_main.getInstance.getCsMM.addMessage(0, arrayList, MsgUniqueType.NORMAL, CB_LeaveGame);
		}
		else
		{
			LeaveGame();
		}
	}

	/// <summary>
	/// Clears the table's game id, loads loadScene with _Lobby as the next scene, records 110001 as
	/// the last game index, sends exit and tells the main game object it left.
	/// </summary>
	private void LeaveGame()
	{
		cs_player_self_data.getInstance.table_Info.game_id = 0;
		cs_main.getInstance.getPM.next_scene = "_Lobby";
		cs_main.getInstance.getPM.runScene("loadScene");
		cs_player_self_data.getInstance.LastGameIndex = 110001;
		cs_net_sender_xiangqimj.getInstance.SendExit();
		cs_main.getInstance.getCsXiangqiMJ.LeaveGame();
	}

	private void CB_LeaveGame(MsgUserResponse Response)
	{
		if (Response == MsgUserResponse.CONFIRM)
		{
			LeaveGame();
		}
	}

	/// <summary>
	/// Replaces the round with one of six preset outcomes and reshuffles so the preset words are on
	/// the plates. Hand slots are reset to -1 first, so an unknown Type keeps earlier results and
	/// words but shows no hand entry; type 1 leaves _Result[2] as it was.
	/// </summary>
	public void GMSetResult(int Type)
	{
		for (int i = 0; i < WIN_HAND_MAXIUM; i++)
		{
			_WinHandTypes[i] = -1;
		}
		switch (Type)
		{
		case 1:
			_Result[0] = ResultStatus.NotListen;
			_Result[1] = ResultStatus.Lose;
			_PlateListenIndex = new int[6] { 0, 1, 1, 1, 0, 0 };
			_PlateResultWordNumber = new int[6] { 12, 12, 14, 7, 13, 0 };
			_WinHandTypes[0] = 0;
			break;
		case 2:
			_Result[0] = ResultStatus.Listen;
			_Result[1] = ResultStatus.Win;
			_PlateListenIndex = new int[6] { 1, 1, 1, 1, 1, 0 };
			_PlateResultWordNumber = new int[6] { 7, 7, 7, 7, 7, 0 };
			_WinHandTypes[0] = 32;
			_WinHandTypes[1] = 8;
			_WinHandTypes[2] = 256;
			break;
		case 3:
			_Result[0] = ResultStatus.Listen;
			_Result[1] = ResultStatus.Listen;
			_Result[2] = ResultStatus.Listen;
			_PlateListenIndex = new int[6] { 1, 1, 1, 1, 0, 0 };
			_PlateResultWordNumber = new int[6] { 14, 14, 14, 14, 7, 4 };
			_WinHandTypes[0] = 2;
			break;
		case 4:
			_Result[0] = ResultStatus.Listen;
			_Result[1] = ResultStatus.Listen;
			_Result[2] = ResultStatus.Win;
			_PlateListenIndex = new int[6] { 1, 1, 1, 1, 0, 1 };
			_PlateResultWordNumber = new int[6] { 14, 14, 14, 14, 10, 14 };
			_WinHandTypes[0] = 4;
			_WinHandTypes[1] = 8;
			_WinHandTypes[2] = 512;
			break;
		case 5:
			_Result[0] = ResultStatus.NotListen;
			_Result[1] = ResultStatus.Listen;
			_Result[2] = ResultStatus.Listen;
			_PlateListenIndex = new int[6] { 0, 1, 1, 1, 1, 0 };
			_PlateResultWordNumber = new int[6] { 3, 14, 14, 14, 14, 6 };
			_WinHandTypes[0] = 2;
			break;
		case 6:
			_Result[0] = ResultStatus.NotListen;
			_Result[1] = ResultStatus.Listen;
			_Result[2] = ResultStatus.Win;
			_PlateListenIndex = new int[6] { 1, 0, 1, 1, 1, 1 };
			_PlateResultWordNumber = new int[6] { 14, 3, 14, 14, 8, 1 };
			_WinHandTypes[0] = 4;
			_WinHandTypes[1] = 128;
			_WinHandTypes[2] = 64;
			break;
		}
		Shuffle();
	}

	/// <summary>
	/// Plays the watch notifications with word 1 and a 0.5 s middle gap in place of 0.7 s, changing
	/// no stage or result.
	/// </summary>
	public void TestWatchPlate()
	{
		StartCoroutine("CorutineTestWatchPlate");
	}

	protected virtual IEnumerator CorutineTestWatchPlate()
	{
		ArrayList args = new ArrayList();
		args.Add(1);
		GameStateSubject.Instance.SubjectNotify(1133, args);
		yield return new WaitForSeconds(0.3f);
		GameStateSubject.Instance.SubjectNotify(1134);
		yield return new WaitForSeconds(0.5f);
		GameStateSubject.Instance.SubjectNotify(1135);
		yield return new WaitForSeconds(0.3f);
	}
}
