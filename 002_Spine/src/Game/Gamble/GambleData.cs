using System.Collections.Generic;
using UnityEngine;
using Game.Core.Common;

namespace Game.Gamble
{
	/// <summary>
	/// Horse race betting state of the current session, filled from the server packets in
	/// cs_main and read by the bet and racing scenes.
	/// </summary>
	public class GambleData : SingletonBase<GambleData>
	{
		/// <summary>Horse numbers shown on the bet board, in board order.</summary>
		public List<int> horseNumber = new List<int>();
		/// <summary>Jackpot draw digits, six of them once the serial packet has come.</summary>
		public List<int> lotteryNumber = new List<int>();
		/// <summary>The player's own ticket digits.</summary>
		public List<int> myLotteryNumber = new List<int>();
		/// <summary>Finishing order of the race, horse positions in the order they arrived.</summary>
		public List<int> inGameRank = new List<int>();
		/// <summary>Odds by bet key: "n" for a single horse, "a|b" for a pair.</summary>
		public Dictionary<string, double> odds = new Dictionary<string, double>();
		/// <summary>Tickets bought for each bet key in this race.</summary>
		public Dictionary<string, int> betInputs = new Dictionary<string, int>();

		public long willWinMoney;
		public long jpWinMoney;
		public long starWinMoney;
		public int betQuantity;
		public int betValue;
		public int racingType;
		public LotteryType lotteryType = LotteryType.None;

		/// <summary>Seconds of one whole race cycle.</summary>
		public int eventTime;
		/// <summary>Time.realtimeSinceStartup at which betting closes.</summary>
		public float betEndTime;

		/// <summary>
		/// Clears everything of the last race; the bet scene calls it on entry.
		/// </summary>
		public void GambleDataInit()
		{
			horseNumber.Clear();
			lotteryNumber.Clear();
			myLotteryNumber.Clear();
			inGameRank.Clear();
			odds.Clear();
			betInputs.Clear();
			willWinMoney = 0;
			jpWinMoney = 0;
			starWinMoney = 0;
			betQuantity = 0;
			racingType = 0;
			lotteryType = LotteryType.None;
		}

		/// <summary>
		/// Adds the next horse of the finishing order. A new race starts a new order once six
		/// horses are in.
		/// </summary>
		public void SetInGameRank(int pos)
		{
			if (inGameRank.Count >= 6)
			{
				inGameRank.Clear();
			}
			inGameRank.Add(pos);
		}

		public void SetLotteryType(int mode)
		{
			lotteryType = (LotteryType)mode;
		}

		public void SetRacingType(int mode)
		{
			racingType = mode;
		}

		public void SetBetValue(int value)
		{
			betValue = value;
		}

		public void SetReciprocalEndTime(int reciprocalSec, int cycleTime)
		{
			eventTime = cycleTime;
			betEndTime = Time.realtimeSinceStartup + reciprocalSec;
		}

		/// <summary>
		/// Counts one more ticket on the bet key.
		/// </summary>
		public void AddBetInputButton(string target)
		{
			int count;
			betInputs.TryGetValue(target, out count);
			betInputs[target] = count + 1;
		}
	}
}
