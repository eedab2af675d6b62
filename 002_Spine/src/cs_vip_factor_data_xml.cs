/// <summary>
/// Holds one fixed row of VIP factor values and lets a caller look any of them up by a
/// cs_vip_main.Vip_factor_icon_sign.Type code. The constructor copies every argument into a private
/// field, and typed properties expose the fields one by one. Four lookups map a type code to a
/// field: getFromType for ints, getDoubleFromType for doubles, getIntAryFromType for the two
/// arrays, and getDisplayStringFromType for formatted label text. A code a lookup does not handle
/// yields 0, null or an empty string. The array fields are held by reference, so they are the same
/// arrays the caller passed in.
/// </summary>
public class cs_vip_factor_data_xml
{
    // Display types of getDisplayStringFromType.
    public enum TYPE
    {
        /// <summary>
        /// TYPE_GIFTCOUNT takes the GiftSend number, so casting it to uint and passing it to
        /// getFromType or getDisplayStringFromType selects _nDailyGiftSend.
        /// </summary>
        TYPE_GIFTCOUNT = (int)cs_vip_main.Vip_factor_icon_sign.Type.GiftSend,
    }

	private int _nID = 0;
	private string _strTitle = string.Empty;
	private int _nThreshold = 0;
	private int _nPayScale = 0;
	private int _nGiftScale = 0;
	private int _nAutoSpinCount = 0;				// AutoSpin次數
	private int _nDailyRewardScale = 0;				// Daily Reward____(%)
	private int _nCoinsToWinScale = 0;				// Coin to Win____(%)
	private int _nFreeChipsScale = 0;				// Free Chips____(%)

	private int _nTimeRewardTime = 0;				// 加速時間
	private int _nFreeSpinBet = 0;					// freespin下注

	private int _nExpScale = 0;						// 經驗

	private int _nJackpotScale = 0;					// Jackpot

	private int _nDailyGiftSend = 0;				// 可送禮

	/// <summary>
	/// The OpenMachine display reads element 0 unconditionally and element 1 only if it exists.
	/// This array therefore has to be non-null with at least one element whenever that code is
	/// displayed.
	/// </summary>
	private int[] _aVipMachine = null;				// 開啟機台
	private double _dSaving = 0;					// 轉換____% Saving

	private double _dSavingMax = 0;					// 儲蓄金池 Max

	private double _dFortuneTree = 0;				// 轉換____% fortune Tree

	private double _dFortuneTreeMax = 0;			// 累積提領金池 Max

	private double _dDonateMax = 0;					// 提領金池 Max

	/// <summary>
	/// Index 0 holds the slot bet maximum and index 1 the bet level. SlotBetMax, BetLevel and the
	/// SlotBetMax display text index the array directly, so it needs at least two elements.
	/// </summary>
	private int[] _aSlotBetMaxAndBetLevel = null;	// 主機台最大下注 bet等級

	private int _nBingoAutoTimes = 0;				// Bingo Auto局數

	private int _nMonthlyCard = 0;					// 月卡回饋



	/// <summary>
	/// The parameter order differs from the field order: dFortuneTree and dFortuneTreeMax follow
	/// nPayScale, and long runs of same-typed parameters mean a swapped argument compiles without
	/// complaint.
	/// </summary>
	public cs_vip_factor_data_xml(	int nID,
	                          		string strTitle,
	                          		int nThreshold,
									int nPayScale,
									double dFortuneTree,
									double dFortuneTreeMax,
	                          		int nGiftScale,
									int nAutoSpinCount,
									int nDailyRewardScale,
									int nCoinsToWinScale,
	                          		int nFreeChipsScale,
									int nTimeRewardTime,
									int nFreeSpinBet,
									int nExpScale,
									int nJackpotScale,
									int nDailyGiftSend,
									int[] aVipMachine,
									double dSaving,
									double dSavingMax,
									double dDonateMax,
									int[] aSlotBetMaxAndBetLevel,
									int nBingoAutoTimes,
									int nMonthlyCard
	                          )
	{
		_nID = nID;
		_strTitle = strTitle;
		_nThreshold = nThreshold;
		_nPayScale = nPayScale;
        _dFortuneTree = dFortuneTree;
        _dFortuneTreeMax = dFortuneTreeMax;
		_nGiftScale = nGiftScale;
		_nAutoSpinCount = nAutoSpinCount;
		_nDailyRewardScale = nDailyRewardScale;
		_nCoinsToWinScale = nCoinsToWinScale;
		_nFreeChipsScale = nFreeChipsScale;
		_nTimeRewardTime = nTimeRewardTime;
		_nFreeSpinBet = nFreeSpinBet;
		_nExpScale = nExpScale;
		_nJackpotScale = nJackpotScale;
		_nDailyGiftSend = nDailyGiftSend;
		_aVipMachine = aVipMachine;
		_dSaving = dSaving;
		_dSavingMax = dSavingMax;
		_dDonateMax = dDonateMax;
		_aSlotBetMaxAndBetLevel = aSlotBetMaxAndBetLevel;
		_nBingoAutoTimes = nBingoAutoTimes;
		_nMonthlyCard = nMonthlyCard;
    }

	public int ID
	{
		get{return _nID;}
	}

	public string strTitle
	{
		get{return _strTitle;}
	}

	public int Threshold
	{
		get{return _nThreshold;}
	}

	public int PayScale
	{
		get{return _nPayScale;}
	}

	public int GiftScale
	{
		get{return _nGiftScale;}
	}

	public int AutoSpinCount
	{
		get{return _nAutoSpinCount;}
	}

	public int DailyRewardScale
	{
		get{return _nDailyRewardScale;}
	}

	public int CoinsToWinScale
	{
		get{return _nCoinsToWinScale;}
	}

	public int FreeChipsScale
	{
		get{return _nFreeChipsScale;}
	}

	public int TimeRewardTime
	{
		get{return _nTimeRewardTime;}
	}

	public int FreeSpinBet
	{
		get{return _nFreeSpinBet;}
	}

	public int ExpScale
	{
		get{return _nExpScale;}
	}

	public int JackpotScale
	{
		get{return _nJackpotScale;}
	}

	public int DailyGiftSend
	{
		get{return _nDailyGiftSend;}
	}

	public int[] VipMachine
	{
		get{return _aVipMachine;}
	}

	public double Saving
	{
		get{return _dSaving;}
	}

	public double SavingMax
	{
		get{return _dSavingMax;}
	}


	public double FortuneTree
	{
		get{return _dFortuneTree;}
	}

	public double FortuneTreeMax
	{
		get{return _dFortuneTreeMax;}
	}


	public double DonateMax
	{
		get{return _dDonateMax;}
	}

	// BetLevel
	public int BetLevel
	{
		// Reading this property throws IndexOutOfRangeException if the array has fewer than two
		// elements.
		get{return _aSlotBetMaxAndBetLevel[1];}
	}

	// SlotBetMax
	public int SlotBetMax
	{
		get{return _aSlotBetMaxAndBetLevel[0];}
	}

	public int BingoAutoTimes
	{
		get{return _nBingoAutoTimes;}
	}

	public int MonthlyCard
	{
		get{return _nMonthlyCard;}
	}

	/// <summary>
	/// Maps a type code to an int factor, and the mapping is not by matching names: LevelUp returns
	/// _nExpScale, GiftGive returns _nGiftScale and GiftSend returns _nDailyGiftSend. Codes for
	/// double or array values fall to default and return 0, so 0 is both a possible real value and
	/// the not-found result. _nBingoAutoTimes has no code here and is readable only through
	/// BingoAutoTimes.
	/// </summary>
	public int getFromType(uint type)
    {
        int nTemp = 0;
        switch (type)
        {
            case (uint)cs_vip_main.Vip_factor_icon_sign.Type.PayMore:
                nTemp = _nPayScale;
                break;
            case (uint)cs_vip_main.Vip_factor_icon_sign.Type.FreeChips:
                nTemp = _nFreeChipsScale;
                break;
            case (uint)cs_vip_main.Vip_factor_icon_sign.Type.AutoSpin:
                nTemp = _nAutoSpinCount;
                break;
            case (uint)cs_vip_main.Vip_factor_icon_sign.Type.DailyReward:
                nTemp = _nDailyRewardScale;
                break;
            case (uint)cs_vip_main.Vip_factor_icon_sign.Type.GiftGive:
                nTemp = _nGiftScale;
                break;
            case (uint)cs_vip_main.Vip_factor_icon_sign.Type.RewardTime:
                nTemp = _nTimeRewardTime;
                break;
            case (uint)cs_vip_main.Vip_factor_icon_sign.Type.CoinsToWin:
                nTemp = _nCoinsToWinScale;
                break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.LevelUp:
				nTemp = _nExpScale;
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.FreeSpinBet:
				nTemp = _nFreeSpinBet;
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.JackPot:
				nTemp = _nJackpotScale;
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.GiftSend:
				nTemp = _nDailyGiftSend;
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.MonthlyCard:
				nTemp = _nMonthlyCard;
				break;
			default:
                break;
        }
        return nTemp;
    }

    /// <summary>
    /// Covers the five double fields. Any other code leaves dTemp at 0, because the switch has no
    /// default branch.
    /// </summary>
    public double getDoubleFromType(uint type)
    {
        double dTemp = 0;
        switch (type)
        {
		case (uint)cs_vip_main.Vip_factor_icon_sign.Type.Saving:
			dTemp = _dSaving;
			break;
		case (uint)cs_vip_main.Vip_factor_icon_sign.Type.SavingMax:
			dTemp = _dSavingMax;
			break;
		case (uint)cs_vip_main.Vip_factor_icon_sign.Type.DonateMax:
			dTemp = _dDonateMax;
			break;

		case (uint)cs_vip_main.Vip_factor_icon_sign.Type.FortuneTree:
			dTemp = _dFortuneTree;
			break;
		case (uint)cs_vip_main.Vip_factor_icon_sign.Type.FortuneTreeMax:
			dTemp = _dFortuneTreeMax;
			break;
        }
        return dTemp;
    }

    /// <summary>
    /// Returns the stored array itself, not a copy. Writing into the result changes what
    /// SlotBetMax, BetLevel and the display text report. Unknown codes return null.
    /// </summary>
    public int[] getIntAryFromType(uint type)
    {
        int[] aTemp = null;
        switch (type)
        {
		case (uint)cs_vip_main.Vip_factor_icon_sign.Type.SlotBetMax:
			aTemp = _aSlotBetMaxAndBetLevel;
			break;
		case (uint)cs_vip_main.Vip_factor_icon_sign.Type.OpenMachine:
			aTemp = _aVipMachine;
			break;
		default:
			break;
        }
        return aTemp;
    }

    /// <summary>
    /// Builds the label text for a type code. Percent bonuses are written as "+N%", and multipliers
    /// as "x" followed by 1 + N/100. Money values go through GMethod.conversionCash with 2 as its
    /// second argument. Some zero or negative values show fixed fallback text instead, and unknown
    /// codes return an empty string.
    /// </summary>
    public string getDisplayStringFromType(uint type)
    {
        string strTemp = string.Empty;
        switch (type)
        {
            case (uint)cs_vip_main.Vip_factor_icon_sign.Type.PayMore:
                strTemp = "+" + _nPayScale + "%";
                break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.Saving:
				strTemp = GMethod.conversionCash(_dSaving, 2);
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.SavingMax:
				strTemp = GMethod.conversionCash(_dSavingMax, 2);
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.DonateMax:
				strTemp = GMethod.conversionCash(_dDonateMax, 2);
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.FreeChips:
				// Worked example: _nFreeChipsScale 50 gives 50/100 + 1 = 1.5, shown as "x1.5"; 0
				// gives "x1". The division happens in double, so fractions are kept.
				strTemp = "x" + ((double)_nFreeChipsScale / 100f + 1f);
                break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.FortuneTree:
				strTemp = GMethod.conversionCash(_dFortuneTree, 2);
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.FortuneTreeMax:
				strTemp = GMethod.conversionCash(_dFortuneTreeMax, 2);
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.AutoSpin:
				if (_nAutoSpinCount > 0)
				{
					strTemp = _nAutoSpinCount.ToString();
				}
				else
				{
					// A zero or negative count shows the fixed value 10 instead of the stored
					// count.
					strTemp = ((uint)10).ToString();
				}
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.DailyReward:
				strTemp = "x" + ((double)_nDailyRewardScale / 100f + 1f);
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.SlotBetMax:
				// A positive maximum shows the cash text, then "\nLV: " and index 1 on a second
				// line. Zero or less shows dashes and never reads index 1.
				if (_aSlotBetMaxAndBetLevel[0] > 0) {
					strTemp = GMethod.conversionCash(_aSlotBetMaxAndBetLevel[0], 2) + "\nLV: " + _aSlotBetMaxAndBetLevel[1];
				}
				else
				{
					strTemp = "- - -";
				}
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.GiftGive:
				// Unlike the other multipliers, this one divides as integers before converting to
				// double, so fractions are dropped. For example, 50 gives 50/100 = 0, then 0 + 1 =
				// 1, shown as "x1"; 150 gives "x2".
				strTemp = "x" + (double)((_nGiftScale / 100) + 1);
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.OpenMachine:
				// Zero or less in element 0 shows "---". Otherwise each id is offset by 4000 and
				// passed to cs_xml_data.getInstance.getStr; for example, element 3 looks up 4003.
				// A second entry, if present, goes on a new line, and entries past index 1 are not
				// shown.
				if (_aVipMachine[0] <= 0)
				{
					strTemp = "---";
				}
				else
				{
					strTemp = cs_xml_data.getInstance.getStr(4000 + _aVipMachine[0]);
					if (_aVipMachine.Length > 1)
					{
						strTemp += "\n" + cs_xml_data.getInstance.getStr(4000 + _aVipMachine[1]);
					}
				}
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.MonthlyCard:
				strTemp = _nMonthlyCard.ToString() + "%";
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.RewardTime:
                // The stored value is divided by 60 and suffixed with "hr": 90 gives "1.5hr" and
                // 120 gives "2hr". Zero or less shows the fixed text "4hr".
                if (_nTimeRewardTime > 0)
                {
                    strTemp = ((double)_nTimeRewardTime / 60.0f) + "hr";
                }
                else
                {
                    strTemp = "4hr";
                }
                break;
            case (uint)cs_vip_main.Vip_factor_icon_sign.Type.CoinsToWin:
                // Same multiplier form as FreeChips: 25 gives 25/100 + 1 = 1.25, shown as "x1.25".
                strTemp = "x" + ((double)_nCoinsToWinScale / 100.0f + 1.0f);
                break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.LevelUp:
				strTemp = "+" + _nExpScale + "%";
				break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.FreeSpinBet:
				strTemp = _nFreeSpinBet.ToString();
                break;

			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.JackPot:
                strTemp = "+" + _nJackpotScale + "%";
                break;
			case (uint)cs_vip_main.Vip_factor_icon_sign.Type.GiftSend:
				strTemp = _nDailyGiftSend.ToString();
				break;
			default:
                break;
        }
        return strTemp;
    }
}
