/*
 * Holds blackjack table settings: tempo, buy-in and bet limits, dealer raise bonus, corner emotion
 * values and a randomly chosen card back.
 */
using UnityEngine;

// blackjack的遊戲資訊
public class cs_blackjack_gameInfo  {
	public int tempo = 1;		// 遊戲節奏 1.0 2.正常
	public int tempoSec = 12;
	
	public double minBuyin = 1000;	// 入桌最低買入
	public double maxBuyin = 100000;	// 入桌最高買入
	public double maxBet = 100000 ;	// 單手最高注
	public double minBet;			// 單手起始注
	
	private double[] _autoEmoType = new double[3];			// corner頭像亮的類型
	public int[] emoType = new int[]{
			8,3,1
		};
	
	private double _addBetValue;		// dealer的加注獎勵
	
	public int cardIcon;						// 牌背

	public cs_blackjack_gameInfo(){
		// Random.Range with integers excludes the upper bound, so it yields 1 to 3, and the +1
		// makes cardIcon 2, 3 or 4.
		cardIcon = UnityEngine.Random.Range (1, 3+1) + 1;
		
		Debug.Log ("Card Icon: " + cardIcon);
	}


	public double[] getAutoEmotion{
		get { return _autoEmoType; }
	}

	public double addBetValue {
		get
		{
			// A negative stored bonus reads as 0, so callers never see a value below zero.
			if (_addBetValue < 0)
			{
				return 0;
			}
			return _addBetValue;
		}
		set
		{
			_addBetValue = value;
		}
	}
	
	public string toString(){
		string tex = " ";
		
		tex="tmp : "+tempo+", "+tempoSec;
		tex+="\n, Buyin : "+minBuyin+", "+maxBuyin;
		tex+="\n, Bet   : "+minBet+", "+maxBet;
		
		return tex;
	}
	
	
	/// <summary>
	/// The array has three slots, so _index must be 0, 1 or 2.
	/// </summary>
	public void setAutoEmotion(int _index,double _icome){
		_autoEmoType[_index]=_icome;
	}
}
