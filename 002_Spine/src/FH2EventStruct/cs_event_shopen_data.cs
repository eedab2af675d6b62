// 活動抽獎資料
using System;

namespace FH2EventStruct
{
	/// <summary>
	/// 魚機獎勵資料項目
	/// </summary>
	public class FishDropItem
	{
		private Int64 _money; //獎勵的Coin數量
		private int _weapon; //獎勵的武器數量
		private int _pearl; //獎勵的寶石(珍珠)數量
        private int _treasure; //獎勵的寶物數量
        private int _dropCount;//獎勵的寶藏筆數

        /// <summary>
        /// Holds one entry per treasure record, filled in the order the records arrive in the
        /// packet.
        /// </summary>
        private FH2TreasureData[] _treasuredatas;

		private long _Wheel_money;
		private int _wOdds;
		private int _cCompLen;
		private int[] _WheelRewardDatas;

		// response為fish的打死伺服器協定請從打死物件取出
		public FishDropItem( TcpNet.FlashResponseBase prt, int nDropFlag )
		{
			// Each set bit of nDropFlag reads its fields from prt in the order tested here (0x1,
			// 0x2, 0x4, 0x8, 0x20). These reads must stay in this order to match the byte stream.
			// For example, a flag of 0x9 reads the money value, then the treasure block, and
			// leaves weapon and pearl at 0.
			if ( ( nDropFlag & 0x1 ) == 0x1 )
			{
				_money = prt.readC_DWORDLONG();
			}
			if ( ( nDropFlag & 0x2 ) == 0x2 )
			{
				_weapon = prt.readC_BYTE();
			}
			if ( ( nDropFlag & 0x4 ) == 0x4 )
			{
				_pearl = prt.readC_BYTE();  //20111106 現在沒有珍珠 這欄位等於憤怒值
			}
			if ( ( nDropFlag & 0x8 ) == 0x8 )//寶物
			{
                _treasure = prt.readC_BYTE();
                _dropCount = prt.readC_BYTE();//有數筆寶物
                // The array length comes from the count byte just read, so it is 0 to 255. Without
                // bit 0x8 the array stays null.
                _treasuredatas = new FH2TreasureData[_dropCount];
                for (int i = 0; i < _dropCount; i++)
                {
                    int id= prt.readC_BYTE();
                    int itemid = prt.readC_WORD ();
                    Int64 price= prt.readC_DWORDLONG();
                    _treasuredatas[i]=new FH2TreasureData(id,itemid, price);
                }
			}
			// Bit 0x10 reads no bytes, so it does not shift the wheel fields read after it.
			if ( ( nDropFlag & 0x10 ) == 0x10 )
			{
				//臨界砲秒殺魚寶物掉落碰轉盤
			}

			if ( ( nDropFlag & 0x20 ) == 0x20 )
			{
				//轉盤中獎物件
				_Wheel_money = prt.readC_DWORDLONG();
				_wOdds = prt.readC_WORD();
				_cCompLen = prt.readC_BYTE();
				// Like the treasure array, this is sized by a byte count and stays null when bit
				// 0x20 is absent.
				_WheelRewardDatas = new int[_cCompLen];
				for ( int i = 0; i < _cCompLen; i ++ )
				{
					_WheelRewardDatas[i] = prt.readC_WORD();
				}
            }
        }

		public Int64 GetMoney()
		{
			return _money;
		}

		public int GetWeapon()
		{
			return _weapon;
		}

		public int GetPearl()
		{
			return _pearl;
		}
        public int GetTreasure()
        {
            return _treasure;
        }
        public int GetDropCount()
        {
            return _dropCount; 
        }
        /// <summary>
        /// Returns null unless bit 0x8 was set in the flag passed to the constructor.
        /// </summary>
        public FH2TreasureData[] GetTreasureDatas()
        {
            return _treasuredatas;
        }

		public Int64 GeWheelMoney()
		{
			return _Wheel_money;
		}

		public int GetWheelOdds()
		{
			return _wOdds;
		}

		public int GetWheelCompLen()
		{
			return _cCompLen;
		}

		public int[] GetWheelRewardDatas()
		{
			return _WheelRewardDatas;
		}
	}
    /// <summary>
    /// 廣播資料結構
    /// </summary>
    public class BroadcastInfo
    {
        public string playerName;
        public string money;
        public string fishName;
		public int fishNewsLayer;
	}
}
