/*
 * Tracks the stake for a Mario game: nine per-slot bet values and a ladder of base bets indexed by
 * level. SetBetBase must supply the ladder before any level or limit member is used. The
 * level-change methods first raise the limit from the XML maximum for the player level. They then
 * test a candidate level through TrySetBet or Mario3TrySetBet, which check the bet-setting table,
 * the unlock conditions and a money-based safe-betting rule. A level is committed only through
 * SetBetLevel. On failure, BetLevelUp falls back to level 0, BetLevelTarget keeps or lowers the
 * level, and Mario3BetLevelChange leaves it alone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_mario_bet_data
{
    // Stakes the Mario menu sets with its minimum and maximum buttons.
    public enum DefMarioLineIndex
    {
        MIDDLE = 1,
        TOP_RIGHT = 9,
    }
    public enum DefMario3LineIndex
    {
        LEFT = 1,
        TOP_RIGHT = 9,
    }

	private int _gameID = -1;

	private int _themeID = -1;

	/// <summary>
	/// Bet ladder with one value per level; it is null until SetBetBase runs.
	/// </summary>
	private int[] _nBetBase;

	/// <summary>
	/// Highest limit seen so far; SetBetLimit only ever raises it.
	/// </summary>
	private int _nBetLimit;

	private int _nBetLevel;

	/// <summary>
	/// Last ladder index whose value fits the limit most recently passed to SetBetLimit.
	/// </summary>
	private int _nBetLimitLevel;

	/// <summary>
	/// Nine per-slot bet values; the SM3 setters touch only the first eight.
	/// </summary>
	private int[] _cBetValue = new int[9];

	/// <summary>
	/// Bet-setting rows keyed by bet value, loaded once for this game and theme.
	/// </summary>
	private Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas;

	private const int MARIO_BET_CHANGE_RESULT_NONE = 0;

	private const int MARIO_BET_CHANGE_RESULT_OK = 1;

	private const int MARIO_BET_CHANGE_RESULT_FAILED = 2;

	private const int MARIO_BET_CHANGE_RESULT_TRY_BUY_BET = 3;

	private const int MARIO_BET_CHANGE_RESULT_NOT_SAFE_BET = 4;

	public cs_mario_bet_data(int gameID, int themeID)
	{
		// For game 7 with theme 112, only the first eight slots start at 1 and the ninth stays 0;
		// otherwise all nine start at 1.
		if (gameID == 7 && themeID == 112)
		{
			for (int i = 0; i < 8; i++)
			{
				this._cBetValue[i] = 1;
			}
		}
		else
		{
			for (int j = 0; j < this._cBetValue.Length; j++)
			{
				this._cBetValue[j] = 1;
			}
		}
		this._gameID = gameID;
		this._themeID = themeID;
		this._betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet(this._gameID, this._themeID);
	}

	public int BetLevel
	{
		get
		{
			return this._nBetLevel;
		}
	}

	public int[] BetValue
	{
		get
		{
			// Returns the live array, so writes through it skip the setters' range checks.
			return this._cBetValue;
		}
	}

	public int GetBetValue(int nIndex)
	{
		return this._cBetValue[nIndex];
	}

	public int AllBetValue
	{
		get
		{
			int num = 0;
			for (int i = 0; i < this._cBetValue.Length; i++)
			{
				num += this._cBetValue[i];
			}
			return num;
		}
	}

	public int[] BetBaseList
	{
		get
		{
			return this._nBetBase;
		}
	}

	public int BetNow
	{
		get
		{
			// Needs SetBetBase first, because _nBetBase is null before then.
			return this._nBetBase[this._nBetLevel];
		}
	}

	public int BetLimitLevel
	{
		get
		{
			return this._nBetLimitLevel;
		}
	}

	public int BetLimit
	{
		get
		{
			return this._nBetBase[this._nBetLimitLevel];
		}
	}

	public void SetBetLimit(int nLimit)
	{
		// The stored limit only grows, but the limit level below is recomputed from this call's
		// nLimit.
		if (this._nBetLimit < nLimit)
		{
			this._nBetLimit = nLimit;
		}
		int num = this._nBetBase.Length;
		int num2 = 0;
		// Takes the last index whose base is <= nLimit, or 0 if there is none. With base
		// {100,500,1000} and nLimit 600, the level is 1.
		for (int i = 0; i < num; i++)
		{
			if (this._nBetBase[i] <= nLimit)
			{
				num2 = i;
			}
		}
		this._nBetLimitLevel = num2;
	}

	public void SetBetValue_SM3(int nIndex, int nValue)
	{
		if (nIndex < 0 || nIndex >= 8)
		{
			return;
		}
		if (nValue < 0 || nValue > 10)
		{
			return;
		}
		// In the SM3 setters, 10 wraps to 0 and clears the slot; only slots 0 to 7 are accepted.
		if (nValue == 10)
		{
			nValue = 0;
		}
		this._cBetValue[nIndex] = nValue;
	}

	public void SetBetValue_SM3(int nValue)
	{
		if (nValue < 0 || nValue > 10)
		{
			return;
		}
		if (nValue == 10)
		{
			nValue = 0;
		}
		for (int i = 0; i < 8; i++)
		{
			this._cBetValue[i] = nValue;
		}
	}

	public void SetBetValue(int nIndex, int nValue)
	{
		if (nIndex < 0 || nIndex >= 9)
		{
			return;
		}
		if (nValue < 1 || nValue > 10)
		{
			return;
		}
		// Here 10 wraps to 1 and 0 is rejected, so a slot set this way stays at least 1.
		if (nValue == 10)
		{
			nValue = 1;
		}
		this._cBetValue[nIndex] = nValue;
	}

	public void SetBetValue(int nValue)
	{
		if (nValue < 1 || nValue > 10)
		{
			return;
		}
		if (nValue == 10)
		{
			nValue = 1;
		}
		for (int i = 0; i < 9; i++)
		{
			this._cBetValue[i] = nValue;
		}
	}

	public void SetBetBase(int[] vBetBase)
	{
		// Null or empty input keeps the previous ladder; otherwise the values are copied.
		if (vBetBase != null)
		{
			int num = vBetBase.Length;
			if (num > 0)
			{
				this._nBetBase = new int[num];
				for (int i = 0; i < num; i++)
				{
					this._nBetBase[i] = vBetBase[i];
				}
			}
		}
	}

	public void SetBetBase(uint[] vBetBase)
	{
		if (vBetBase != null)
		{
			int num = vBetBase.Length;
			if (num > 0)
			{
				this._nBetBase = new int[num];
				for (int i = 0; i < num; i++)
				{
					// The cast is unchecked, so values above int.MaxValue become negative, and
					// SetBetLevel rejects non-positive entries.
					this._nBetBase[i] = (int)vBetBase[i];
				}
			}
		}
	}

	public void SetMinLevel()
	{
		this.SetBetLevel(0);
	}

	public void SetLimitLevel()
	{
		this.SetBetLevel(this._nBetLimitLevel);
	}

	public void SetLimitLevelSafe()
	{
		// Re-applies the current level, so the level stays where it is.
		this.SetBetLevel(this._nBetLevel);
	}

	public void Mario3BetLevelChange(double dPlayerMoney, uint uPlayerLevel, int playerVIPLevel, bool bPlus = true, bool bLoop = false)
	{
		// Raises the limit before stepping, if the table allows more at this player level.
		int maxLimitBet = cs_xml_data.getInstance.getMaxLimitBet((int)uPlayerLevel, this._gameID, this._themeID);
		if (maxLimitBet > this._nBetLimit)
		{
			this.SetBetLimit(maxLimitBet);
		}
		int num = this._nBetLevel;
		if (bPlus)
		{
			num++;
		}
		else
		{
			num--;
		}
		// Below 0 with bLoop, it searches down from the limit level to 1 for the first usable
		// level, without messages. If none is found, num stays -1 and the try below fails. Without
		// bLoop, the level clamps to 0.
		if (num < 0)
		{
			if (bLoop)
			{
				for (int i = this._nBetLimitLevel; i > 0; i--)
				{
					if (this.Mario3TrySetBet(i, dPlayerMoney, playerVIPLevel, (int)uPlayerLevel, false) == 1)
					{
						num = i;
						break;
					}
				}
			}
			else
			{
				num = 0;
			}
		}
		// Past the ladder's end, the level wraps to 0 only with bLoop; for example, level 4 of 5
		// stepping up becomes 0. Without bLoop, the out-of-range try returns 2.
		if (num >= this._nBetBase.Length && bLoop)
		{
			num = 0;
		}
		// Only a usable level (1) is applied; any failure leaves the level unchanged.
		int num2 = this.Mario3TrySetBet(num, dPlayerMoney, playerVIPLevel, (int)uPlayerLevel, true);
		switch (num2)
		{
		case 1:
			this.SetBetLevel(num);
			break;
		case 2:
		case 3:
		case 4:
			break;
		default:
			break;
		}
	}

	public void BetLevelUp(double dPlayerMoney, uint uPlayerLevel, int playerVIPLevel)
	{
		int maxLimitBet = cs_xml_data.getInstance.getMaxLimitBet((int)uPlayerLevel, this._gameID, this._themeID);
		if (maxLimitBet > this._nBetLimit)
		{
			this.SetBetLimit(maxLimitBet);
		}
		// There is no bound check: past the last level TrySetBet returns 2, so the level drops to
		// 0 and the climb wraps around.
		int num = this._nBetLevel + 1;
		int num2 = this.TrySetBet(num, dPlayerMoney, playerVIPLevel, (int)uPlayerLevel);
		switch (num2)
		{
		case 1:
			this.SetBetLevel(num);
			break;
		case 2:
		case 3:
		case 4:
			// Any failure, such as a bet the player can't afford or hasn't unlocked, resets to the
			// minimum level.
			this.SetMinLevel();
			break;
		default:
			this.SetMinLevel();
			break;
		}
	}

	public void BetLevelTarget(double dPlayerMoney, uint uPlayerLevel, int playerVIPLevel, int nBetLevel)
	{
		if (nBetLevel == this._nBetLevel)
		{
			return;
		}
		int maxLimitBet = cs_xml_data.getInstance.getMaxLimitBet((int)uPlayerLevel, this._gameID, this._themeID);
		if (maxLimitBet > this._nBetLimit)
		{
			this.SetBetLimit(maxLimitBet);
		}
		int num = nBetLevel;
		// flag is true when the target is above the current level.
		bool flag = (nBetLevel <= this._nBetLevel) ? false : true;
		int num2 = this.TrySetBet(num, dPlayerMoney, playerVIPLevel, (int)uPlayerLevel);
		// On failure, an upward target keeps the current level, while a downward target falls to
		// level 0.
		if (num2 == 1)
		{
			this.SetBetLevel(num);
		}
		else if (num2 == 2)
		{
			if (flag)
			{
				this.SetLimitLevelSafe();
			}
			else
			{
				this.SetMinLevel();
			}
		}
		else if (num2 == 3)
		{
			if (flag)
			{
				this.SetLimitLevelSafe();
			}
			else
			{
				this.SetMinLevel();
			}
		}
		else if (num2 == 4)
		{
			if (flag)
			{
				this.SetLimitLevelSafe();
			}
			else
			{
				this.SetMinLevel();
			}
		}
	}

	private void SetBetLevel(int nBetLevel)
	{
		// Commits only an in-range level whose base value is positive; anything else is ignored
		// without notice.
		if (nBetLevel >= 0 && nBetLevel < this._nBetBase.Length)
		{
			if (this._nBetBase[nBetLevel] > 0)
			{
				this._nBetLevel = nBetLevel;
			}
		}
	}

	private int TrySetBet(int nTryBetLevel, double dPlayerMoney, int playerVIPLevel, int playerLevel)
	{
		// Returns 1 when the bet at that level is usable and 2 otherwise, including for
		// out-of-range levels.
		if (nTryBetLevel >= this._nBetBase.Length || nTryBetLevel < 0)
		{
			return 2;
		}
		int num = this._nBetBase[nTryBetLevel];
		bool flag = true;
		// Games 9 and 12 skip the safe-betting money check.
		if (this._gameID == 9 || this._gameID == 12)
		{
			flag = false;
		}
		bool flag2 = this.isBetUsable((uint)num, playerLevel, playerVIPLevel, dPlayerMoney, flag);
		if (flag2)
		{
			return 1;
		}
		return 2;
	}

	private int Mario3TrySetBet(int nTryBetLevel, double dPlayerMoney, int playerVIPLevel, int playerLevel, bool bMessage)
	{
		if (nTryBetLevel >= this._nBetBase.Length || nTryBetLevel < 0)
		{
			return 2;
		}
		int num = this._nBetBase[nTryBetLevel];
		bool flag = this.isMario3BetUsable((uint)num, playerLevel, playerVIPLevel, dPlayerMoney, bMessage);
		if (flag)
		{
			return 1;
		}
		return 2;
	}

	private bool isMario3BetUsable(uint bet_value, int main_level, int vip_lv, double money, bool bMessage = true)
	{
		// Same gates as isBetUsable, except that the Mario3 money rule always applies to large
		// bets, and bMessage decides whether it shows its message.
		cs_bet_setting_data_xml betsData = this.getBetsData(bet_value);
		if (betsData == null)
		{
			return false;
		}
		if (cs_xml_data.getInstance.getBuyPlayBet() >= bet_value)
		{
			return true;
		}
		int condition = betsData.condition;
		if (condition != 1)
		{
			if (condition != 2)
			{
				Debug.LogError("BetSettingDatas there is no such open condition");
				return false;
			}
			if (main_level >= betsData.lv && vip_lv >= betsData.vip_lv)
			{
				if (bet_value >= 200000u)
				{
					return this.checkSafeBettingStandardAtMario3(bet_value, money, bMessage);
				}
				return true;
			}
		}
		else if (main_level >= betsData.lv || vip_lv >= betsData.vip_lv)
		{
			if (bet_value >= 200000u)
			{
				return this.checkSafeBettingStandardAtMario3(bet_value, money, bMessage);
			}
			return true;
		}
		return false;
	}

	private bool isBetUsable(uint bet_value, int main_level, int vip_lv, double money, bool isSafeBettingCheck = true)
	{
		// A bet missing from the table fails here, before the buy-play check.
		cs_bet_setting_data_xml betsData = this.getBetsData(bet_value);
		if (betsData == null)
		{
			return false;
		}
		// Bets at or below the XML buy-play bet are usable with no level or VIP requirement.
		if (cs_xml_data.getInstance.getBuyPlayBet() >= bet_value)
		{
			return true;
		}
		// Condition 1 needs the player level or the VIP level to qualify, and condition 2 needs
		// both. Any other value logs an error and fails.
		int condition = betsData.condition;
		if (condition != 1)
		{
			if (condition != 2)
			{
				Debug.LogError("BetSettingDatas there is no such open condition");
				return false;
			}
			if (main_level >= betsData.lv && vip_lv >= betsData.vip_lv)
			{
				// Bets of 200000 or more must also pass the money check when it is enabled.
				if (isSafeBettingCheck && bet_value >= 200000u)
				{
					return this.checkSafeBettingStandard(bet_value, money);
				}
				return true;
			}
		}
		else if (main_level >= betsData.lv || vip_lv >= betsData.vip_lv)
		{
			if (isSafeBettingCheck && bet_value >= 200000u)
			{
				return this.checkSafeBettingStandard(bet_value, money);
			}
			return true;
		}
		return false;
	}

	private cs_bet_setting_data_xml getBetsData(uint targetBetValue)
	{
		// A missing bet value logs an error and returns null.
		if (this._betSettingDatas.ContainsKey(targetBetValue))
		{
			return this._betSettingDatas[targetBetValue];
		}
		Debug.LogError("_betSettingDatas do not have this bet");
		return null;
	}

	private bool checkSafeBettingStandard(uint bet_value, double money)
	{
		// Truncated money / (81 × bet) must reach 20, so a 200000 bet needs 324,000,000. A failure
		// queues a message carrying 20 and the bet.
		uint num = 81u * bet_value;
		int num2 = (int)(money / (double)num);
		if (num2 < 20)
		{
			ArrayList arrayList = new ArrayList();
			arrayList.Add(0);
			arrayList.Add(2031);
			arrayList.Add(true);
			arrayList.Add(new object[]
			{
				20,
				bet_value
			});
			cs_main.getInstance.getCsMM.addMessage(1, arrayList, MsgUniqueType.TOURNAMENT, null);
			return false;
		}
		return true;
	}

	private bool checkSafeBettingStandardAtMario3(uint bet_value, double money, bool bShowMessage = true)
	{
		// Truncated money / 900 must reach the bet, so a 200000 bet needs 180,000,000. A failure
		// optionally queues a message carrying 900 and the bet.
		int num = (int)(money / 900.0);
		if ((long)num < (long)((ulong)bet_value))
		{
			if (bShowMessage)
			{
				ArrayList arrayList = new ArrayList();
				arrayList.Add(0);
				arrayList.Add(45618);
				arrayList.Add(true);
				arrayList.Add(new object[]
				{
					900,
					bet_value
				});
				cs_main.getInstance.getCsMM.addMessage(1, arrayList, MsgUniqueType.TOURNAMENT, null);
			}
			return false;
		}
		return true;
	}

	public void ChangeBetBaseTo(double dTargetNum)
	{
		int num = this._nBetBase.Length;
		int nBetLevel = 0;
		int num2 = 0;
		// Picks the level with the largest positive base not above dTargetNum, keeping the first
		// one on ties; with none, it picks level 0. Base {100,500,1000} with target 750 gives
		// level 1.
		for (int i = 0; i < num; i++)
		{
			if (this._nBetBase[i] > num2 && (double)this._nBetBase[i] <= dTargetNum)
			{
				nBetLevel = i;
				num2 = this._nBetBase[i];
			}
		}
		this.SetBetLevel(nBetLevel);
	}

	public bool HasBet()
	{
		// True when any of the nine slots holds a positive bet.
		for (int i = 0; i < 9; i++)
		{
			if (this._cBetValue[i] > 0)
			{
				return true;
			}
		}
		return false;
	}
}
