/*
 * Deals one five-card poker hand for each scratch-card area and shows it through the area's card
 * sprites. init caches the area labels and sprites. setAreaResult then maps an area's reward type
 * to a hand category and resets the shared working state. It builds a matching hand in _nShowCard,
 * verifies it with checkCardType and writes the sprite names. The hand generators all share
 * _nShowCard and the rank pool _listNumber, so initCalcResultData must run before each new hand.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 刮刮樂 - 百搭王妃
/// </summary>
public class cs_scratch_area_poker_king : cs_scratch_area_base
{		
	/* 一個版面有幾種可能結果 */
	private const int _nPart = 4;
	
	/* 撲克牌 */
	private UISprite[,] _area_sprite = new UISprite[_nPart,5];
	/// <summary>
	/// Sprite-name prefix for each suit index 0 to 3. The suit digit of an encoded card selects the
	/// entry here.
	/// </summary>
	private string[] _cWinCardWord = new string[]{
		"s","h","d","c"
	};

#region --- 撲克牌 --- //
	private const int MAX_CARD_SIZE = 5;
	
	private const int CARD_TYPE_NONE = 0;//什麼都沒中
	private const int CARD_TYPE_ROYAL_FLUSH = 1;//皇家同花順
	private const int CARD_TYPE_STRAIGHT_FLUSH = 2;//同花順
	private const int CARD_TYPE_FOUR_OF_A_KIND = 3;//鐵支
	private const int CARD_TYPE_FULL_HOUSE = 4;//葫蘆
	private const int CARD_TYPE_FLUSH = 5;//同花
	private const int CARD_TYPE_STRAIGHT = 6;//順子
	private const int CARD_TYPE_THREE_OF_A_KIND = 7;//三條
	private const int CARD_TYPE_TWO_PAIRS = 8;//雙對
	private const int CARD_TYPE_A_PAIR = 9;//對
	/// <summary>
	/// Each card is encoded as suit * 100 + rank, with suit 0 to 3 and rank 1 to 13. For example,
	/// suit 2 with rank 12 is stored as 212.
	/// </summary>
	private int[] _nShowCard = new int[MAX_CARD_SIZE];//紀錄最後中獎結果(卡牌數字)
	/// <summary>
	/// Pool of ranks that the generators shuffle or remove from so that they can draw distinct
	/// ranks. It is refilled with 1 to 13 by initCalcResultData.
	/// </summary>
	private List<int> _listNumber = new List<int>();//1~13的清單
#endregion
	
	/// <summary>
	/// Hides and records one reward label per area in _winResult. It then caches all five card
	/// sprites of every one of the _nPart areas, whatever areaNum is, so the prefab must contain
	/// all four areaN/posM nodes.
	/// </summary>
	public override void init( GameObject card_root , GameObject plate , int areaNum , double[] contents , int contentsNum ){
		base.init(card_root,plate,areaNum,contents,contentsNum);		
		//設定區域中獎圖示		
		for(int i=0;i<areaNum;++i){
			GameObject obj = _root.transform.Find( "reward_anchor/lab_area"+(i+1) ).gameObject;			
			obj.SetActive(false);
			_winResult.Add( obj );
		}
		
		//設定區域內的撲克牌
		for(int i=0;i<_nPart;++i){
			for(int j=0;j<MAX_CARD_SIZE;++j){
				_area_sprite[i,j] = _root.transform.Find( "content_anchor/area"+(i+1)+"/pos"+j ).gameObject.GetComponent<UISprite>();
			}
		}
	}

	/// <summary>
	/// For each area, creates obj_num copies of the plate prefab under that area's content anchor,
	/// reset to unit scale and zero offset. These objects later carry the win_mark shown by
	/// showWinMark.
	/// </summary>
	protected override void createAreaObject( int areaNum ){
		//產生中獎符號
		for( int i=0 ; i<areaNum ; ++i ){			
			ScratchAreaInfo area = _areaList[i];
			
			//產生結果圖示
			for (int j = 0; j < area.obj_num; ++j) {				
				string objName = string.Format( "content_anchor/area{0}" , (i+1) );
				GameObject anchor = _root.transform.Find( objName ).gameObject;
				GameObject item = GameObject.Instantiate( _plateBase ) as GameObject;
                item.transform.parent = anchor.transform;
				item.transform.localScale = Vector3.one;
				item.transform.localPosition = Vector3.zero;
				area.objList.Add( item );
			}
		}
	}
	
	/// <summary>
	/// The working state is reset first because the generators remove ranks from _listNumber and
	/// overwrite _nShowCard.
	/// </summary>
	protected override void setAreaResult( ScratchAreaInfo area ){
		initCalcResultData();
		int cardType = getCardType(area.win_type);
		calcCardResult( cardType );//計算牌		
		// If the generated hand does not evaluate to the requested category, one more hand is
		// generated before the sprites are set.
		if (!checkCardType (cardType)) {
			calcCardResult( cardType );
		}
		setAreaSpriteName (area.id);		
	}

	protected override void setAreaContent( int areaNum ){
	}

	protected override GameObject createObject( ScratchAreaInfo area , GameObject obj , double result , int objIndex ){
		return obj;
	}

	/* 打中才顯示 */
	public override void showWinMark(){
		// Only areas with a positive win_money have their objects and win_mark children activated.
		for (int i = 0; i < _areaList.Count; ++i) {
			ScratchAreaInfo area = _areaList[i];
			if( area.win_money > 0 ){
				for(int j=0;j<area.obj_num;++j){
					GameObject obj = area.objList[j];
					obj.transform.gameObject.SetActive(true);
					obj.transform.Find("win_mark").gameObject.SetActive(true);
				}
			}
		}
	}
	
	public override void callNextScratch(){
	}
	
	/// <summary>
	/// Builds a board string of sprite names, comma-separated per card and semicolon-separated per
	/// area. It indexes _area_sprite by area, so it assumes at most _nPart areas.
	/// </summary>
	protected override void doSomething(){
		_strLog = string.Empty;
		for (int i = 0; i < _areaList.Count; ++i) {			
			for(int j=0;j<MAX_CARD_SIZE;++j){				
                _strLog += _area_sprite [i, j].spriteName + ",";
			}
			_strLog += ";";
		}
		
		if (GameConfig.DEBUG) {
			UnityEngine.Debug.Log ("盤面: " + _strLog);
		}
	}


#region --- 依獎項類型顯示圖片 --- //
	/// <summary>
	/// Reward types 1 to 8 map in order to royal flush through one pair, except that a straight
	/// flush comes from reward type 11. Any other value, such as 9, yields CARD_TYPE_NONE, which
	/// produces a losing hand.
	/// </summary>
	private int getCardType(int nRewardType) {
		switch (nRewardType) {
		case 1:
			return CARD_TYPE_ROYAL_FLUSH;
		case 2:
			return CARD_TYPE_FOUR_OF_A_KIND;
		case 3:
			return CARD_TYPE_FULL_HOUSE;
		case 4:
			return CARD_TYPE_FLUSH;
		case 5:
			return CARD_TYPE_STRAIGHT;
		case 6:
			return CARD_TYPE_THREE_OF_A_KIND;
		case 7:
			return CARD_TYPE_TWO_PAIRS;
		case 8:
			return CARD_TYPE_A_PAIR;
		case 11:
			return CARD_TYPE_STRAIGHT_FLUSH;
		}
		return CARD_TYPE_NONE;
	}

	private void calcCardResult(int nCardType){
		switch (nCardType) {
		case CARD_TYPE_ROYAL_FLUSH:	//皇家同花順
			showRoyalFlush ();
			break;
		case CARD_TYPE_STRAIGHT_FLUSH://同花順
			showStraightFlush ();
			break;
		case CARD_TYPE_FOUR_OF_A_KIND://鐵支
			showFourOfAKind ();
			break;
		case CARD_TYPE_FULL_HOUSE:	//葫蘆
			showFullHouse ();
			break;
		case CARD_TYPE_FLUSH: //同花
			showFlush ();
			break;	
		case CARD_TYPE_STRAIGHT: //順子
			showStraight ();
			break;
		case CARD_TYPE_THREE_OF_A_KIND: //三條
			showThreeOfAKind();
			break;
		case CARD_TYPE_TWO_PAIRS: //雙對
			showTwoPairs ();
			break;
		case CARD_TYPE_A_PAIR: //對		
			showAPair ();
			break;
		// Any category without a generator, including CARD_TYPE_NONE, falls through to a random
		// losing hand.
		default://使用洗牌方式，確認排序後都不為有獎項的排列方式
			showNoWinRand ();
			break;
		}
	}
	/** 皇家同花順 **/
	private void showRoyalFlush(){
		// Ranks 10, J, Q, K and A are shuffled into random slot order, and one suit is shared by
		// all five cards.
		int[] selectNum = {10, 11, 12, 13, 1};
		randomShuffleArray(selectNum);
		
		int colorIndex = randomPickoutColor ();//選出色號
		for (int i=0; i<MAX_CARD_SIZE; i++) {
			_nShowCard [i] = colorIndex * 100 + selectNum [i];
		}
	}	
	/** 同花順 **/
	private void showStraightFlush(){
		// A start of 10 is left out so that the result cannot be a royal flush.
		int[] selectNum ={1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 13};
		
		int positionIndex = UnityEngine.Random.Range (0, selectNum.Length);//選出起始數字
		int position = selectNum [positionIndex];
		
		int number = 0;
		int colorIndex = randomPickoutColor ();//選出色號				
		for (int i=0; i<MAX_CARD_SIZE; i++) {
			number = position + i;
			// Ranks wrap past 13 back to 1. For example, a start of 11 gives 11, 12, 13, 1, 2,
			// which checkCardType also counts as a straight.
			if (number > 13) {
				number -= 13;		
			}
			_nShowCard[i] = colorIndex * 100 + number;
		}
	}
	/** 鐵支 **/
	private void showFourOfAKind(){	
		int[] colorIndex = {0, 1, 2, 3};//4種花色		
		// All four suits of one rank fill slots 0 to 3.
		int selectNumber = UnityEngine.Random.Range (1, 14);		
		for (int i=0; i<4; i++) {
			_nShowCard[i] = colorIndex[i] * 100 + selectNumber;
		}
		// That rank is removed from the pool so that the fifth card cannot repeat it.
		_listNumber.Remove(selectNumber);
		
		//選出另一個號碼(要濾除四支的號碼，故使用額外清單)
		int selectIndex = UnityEngine.Random.Range (0, _listNumber.Count);				
		int firstPick = _listNumber [selectIndex];		
		_nShowCard [4] = randomPickoutColor () * 100 + firstPick;
	}
	/** 葫蘆 **/
	private void showFullHouse(){
		// After the shuffle, _listNumber[0] and [1] are two distinct ranks: three suits of the
		// first and two suits of the second.
		base.randomShuffleArray(_listNumber);
		int firstPick = _listNumber [0];		
		int[] colorIndex = {0, 1, 2, 3};
		randomShuffleArray (colorIndex);
		for (int i=0; i<3; i++) {
			_nShowCard[i] = colorIndex[i] * 100 + firstPick;
		}		
		int secondPick = _listNumber [1];
		randomShuffleArray (colorIndex);
		_nShowCard [3] = colorIndex[0] * 100 + secondPick;		
		_nShowCard [4] = colorIndex[1] * 100 + secondPick;		
	}
	/** 同花 **/
	private void showFlush(){
		base.randomShuffleArray(_listNumber);
		int colorIndex = randomPickoutColor ();//選出色號
		for (int i=0; i<MAX_CARD_SIZE; i++) {
			_nShowCard[i] = colorIndex * 100 + _listNumber[i];		
		}
	}
	/** 順子 **/
	private void showStraight(){
		// Any start from 1 to 13 is allowed, so the run may wrap, for example 12, 13, 1, 2, 3.
		int position = UnityEngine.Random.Range (1, 14);//選出起始數字
		
		List<int> listFive = new List<int>();
		int number = 0;
		for (int i=0; i<MAX_CARD_SIZE; i++) {
			number = position + i;
			if (number > 13) {
				number -= 13;		
			}
			listFive.Add(number);
		}
		base.randomShuffleArray(listFive);
		
		// The pool holds only four of each suit, so the first five entries after a shuffle can
		// never be one suit. This keeps the hand from becoming a flush or straight flush.
		int[] colorIndex = {0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3};
		this.randomShuffleArray(colorIndex);
		for (int i=0; i<MAX_CARD_SIZE; i++) {
			_nShowCard [i] = colorIndex [i] * 100 + listFive[i];			
		}
	}
	/** 三條 **/
	private void showThreeOfAKind(){
		int[] colorIndex = {0, 1, 2, 3};
		
		// Slot 0 of the shuffled pool gives the trips rank, and slots 1 and 2 give two distinct
		// kickers. This prevents a full house or four of a kind.
		base.randomShuffleArray(_listNumber);
		randomShuffleArray(colorIndex);
		for (int i=0; i<3; i++) {
			_nShowCard [i] = colorIndex[i] * 100 + _listNumber[0];
		}
		
		randomShuffleArray(colorIndex);
		_nShowCard [3] = colorIndex[0] * 100+ _listNumber[1];
		_nShowCard [4] = colorIndex[1] * 100+ _listNumber[2];
	}
	/** 兩對 **/
	private void showTwoPairs(){
		// The two pairs and the kicker use pool ranks 0, 1 and 2, which are distinct. Each pair
		// gets two different suits from a reshuffled suit list.
		int[] colorIndex = {0, 1, 2, 3};
		
		base.randomShuffleArray(_listNumber);
		randomShuffleArray(colorIndex);
		_nShowCard [0] = colorIndex [0] * 100 + _listNumber[0];
		_nShowCard [1] = colorIndex [1] * 100 + _listNumber[0];
		
		randomShuffleArray(colorIndex);
		_nShowCard [2] = colorIndex [0] * 100 + _listNumber[1];
		_nShowCard [3] = colorIndex [1] * 100 + _listNumber[1];
		
		randomShuffleArray(colorIndex);
		_nShowCard [4] = colorIndex [0] * 100 + _listNumber[2];
	}
	/** 一對 **/
	private void showAPair(){
		int[] colorIndex = {0, 1, 2, 3};
		
		base.randomShuffleArray(_listNumber);
		randomShuffleArray(colorIndex);
		_nShowCard [0] = colorIndex [0] * 100 + _listNumber[0];
		_nShowCard [1] = colorIndex [1] * 100 + _listNumber[0];
		
		// Each suit appears only twice here, so the three kickers, together with the pair's two
		// suits, cannot all share one suit.
		int[] colorIndexTwo = {0, 0, 1, 1, 2, 2, 3, 3};
		randomShuffleArray(colorIndexTwo);
		for (int i=2; i<MAX_CARD_SIZE; i++) {
			_nShowCard [i] = colorIndexTwo[i] * 100 + _listNumber[i];
		}
	}
	/** 無獎項 **/
	private void showNoWinRand(){
		// As in showStraight, taking five entries from four of each suit rules out a flush.
		int[] colorIndex = {0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3};
		randomShuffleArray (colorIndex);

		int start = UnityEngine.Random.Range(1,14);
		// Ranks spaced five apart are removed around the 13-rank cycle. For example, a start of 12
		// removes 12, 4 and 9. No five consecutive ranks then remain, so the distinct ranks drawn
		// cannot form a straight.
		for(int i=0;i<3;++i){	//移除3個號碼，避免洗出順子
			_listNumber.Remove(start);			
			start += MAX_CARD_SIZE;//往後移5號
			if (start > 13) {
				start -= 13;
			}
		}		
		base.randomShuffleArray(_listNumber);		
		for (int i=0; i<MAX_CARD_SIZE; i++) {
			_nShowCard [i] = colorIndex[i] * 100 + _listNumber[i];
		}		
	}
#endregion
	
#region --- 驗證卡牌結果 --- //
	/// <summary>
	/// Evaluates _nShowCard from the highest category down and reports whether it equals nCardType.
	/// Flush and straight outcomes return early, before the rank-count checks.
	/// </summary>
	private bool checkCardType(int nCardType){
		int[] colorIndexs = new int[4];//每花色的數量 0:黑桃 1:紅心 2:方塊 3:梅花	
		int maxColorIndex = 0;		
		int[] resultArray = new int[13];//每號碼的數量
		int maxSameResult = 0;
		int result = 0;
		
		for(int i=0; i<MAX_CARD_SIZE; i++ ){
			// Decodes each card. For example, 212 gives suit index 2 and rank index 11.
			int calIdx = (int)_nShowCard[i]/100;
			int numIdx = (_nShowCard[i]%100)-1;
			
			colorIndexs[calIdx]++;			
			resultArray[numIdx]++;
			
			if(maxColorIndex< colorIndexs[calIdx]){
				maxColorIndex = colorIndexs[calIdx];
			}
			
			if(maxSameResult < resultArray[numIdx]){
				maxSameResult = resultArray[numIdx];
			}
		}
		
		bool isStraight = false;//檢查是否順子		
		bool isTen = false;//檢查順子的第一張數是否為10
		//檢查是否順子		
		//檢查5~1, 1,2,3,4,5,6,7,8,9,10,11,12,13,	1,2		
		for(int i=0; i<13; i++){			
			int n1 = i;
			int n2 = i+1;
			if(n2 >= 13){				
				n2 = n2 - 13;				
			}
			
			int n3 = i+2;
			if( n3 >= 13 ){				
				n3 = n3 - 13;				
			}
			
			int n4 = i+3;
			if( n4 >= 13 ){				
				n4 = n4 - 13;				
			}			
			
			int n5 = i+4;
			if( n5 >= 13 ){
				n5 = n5 - 13;				
			}
			
			for (int j = 0; j < MAX_CARD_SIZE; j++) {
				if( resultArray[n1] == 1 && resultArray[n2] == 1 && resultArray[n3] == 1 && resultArray[n4] == 1 && resultArray[n5] == 1 ){
					isStraight = true;
					if( n1 == 9 ){//第一張10
						isTen = true;
					}
				}
			}			
		}//if for
		
		//檢查皇家,同花順,順子,同花
		if( maxColorIndex == MAX_CARD_SIZE ){//同花
			// isTen is only set inside a matched straight window, so here it means the straight
			// runs 10 to A.
			if( isTen && isStraight ){//皇家同花順
				result = CARD_TYPE_ROYAL_FLUSH;
			}else if( isStraight ){//同花順
				result = CARD_TYPE_STRAIGHT_FLUSH;
			}else{
				result = CARD_TYPE_FLUSH;
			}
			return result == nCardType;
		}else if( isStraight ){//順子
			result = CARD_TYPE_STRAIGHT;
			return result == nCardType;
		}
		//檢查四條,葫蘆,三條,二條,一對
		if( maxSameResult == 4){//四條
			result = CARD_TYPE_FOUR_OF_A_KIND;
		}else if( maxSameResult == 3 ){//三條,葫蘆
			bool isDouble = false;
			for(int i=0; i<13; i++){
				if( resultArray[i] == 2  ){
					isDouble = true;
					break;
				}
			}
			if( isDouble ){
				result = CARD_TYPE_FULL_HOUSE;
			}else{
				result = CARD_TYPE_THREE_OF_A_KIND;
			}
		}else if( maxSameResult == 2 ){//二條,一對
			int countPair = 0;
			for(int i=0; i<13; i++){
				if( resultArray[i] == 2  ){
					countPair++;
				}
			}			
			if( countPair == 2 ){
				result = CARD_TYPE_TWO_PAIRS;
			}else if( countPair == 1 ){
				result = CARD_TYPE_A_PAIR;
			}
		}
		
		if( nCardType == result ){
			
			return true;
		}
		
		return false;
	}	
#endregion
	
#region --- 其它 --- //
	/// <summary>
	/// Refills the rank pool with 1 to 13 and zeroes the five encoded cards.
	/// </summary>
	private void initCalcResultData(){
		_listNumber.Clear();
		for(int i=0; i<13; i++){
			_listNumber.Add(i+1);
		}
		for (int i=0; i<MAX_CARD_SIZE; i++) {
			_nShowCard[i] = 0;
		}
	}
	
	/// <summary>
	/// Performs length random swaps, each between two independently chosen positions. A swap may
	/// pick the same position twice and leave the array unchanged.
	/// </summary>
	private void randomShuffleArray<T>( T[] array ){
		int length = array.Length;
		for(int i=0; i<length; i++){            	
			int random1 = UnityEngine.Random.Range (0, length);
			int random2 = UnityEngine.Random.Range (0, length);        
			T temp1 = array [random1];
			array [random1] = array [random2];            
			array [random2] = temp1;
		}
	}
	
	private int randomPickoutColor(){           
		return UnityEngine.Random.Range (0, 4);
	}
	
	/// <summary>
	/// Each encoded card becomes its suit prefix followed by its rank. For example, 212 becomes
	/// _cWinCardWord[2] + "12" on the sprite for slot i of area nAreaID.
	/// </summary>
	private void setAreaSpriteName(int nAreaID){
		for (int i=0; i<MAX_CARD_SIZE; i++) {
			int nNumber = _nShowCard [i] % 100;
			int nType = (int)(_nShowCard [i] / 100);
			string cFullName = _cWinCardWord [nType] + nNumber;
			_area_sprite [nAreaID, i].spriteName = cFullName;
		}
	}
#endregion	
}
