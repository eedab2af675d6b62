/*
 * Tracks the card UIDs dealt to each seat's piles and turns pile contents into screen coordinates
 * for cards and score labels. Cards live in one flat list of lists indexed by seat*_pileNum+pile.
 * addCard and popCard edit that list and keep a per-seat split flag. getCardTag reads the flag to
 * move a seat from its single-hand anchor to its two split anchors. Card positions are the anchor
 * plus a shift index chosen by the seat's alignment letter, and pile centre, width and height
 * build on those positions to place scores. init fills fixed tables for six seats, indices 0 to 5.
 */
using System.Collections.Generic;
using UnityEngine;


public class cs_blackjack_tablecards
{
	public static uint CARD_ALIGN_LEFT = 0;
	public static uint CARD_ALIGN_CENTER = 1;
	public static uint CARD_ALIGN_OUTSIDE = 2;
	public static uint CARD_ALIGN_NUM = 3;
	
	private int _seatNum;
	private int _pileNum;
	private int _tokenNum;
	
	/// <summary>
	/// Horizontal step between neighbouring cards. getCardX multiplies it by the shift index, and
	/// getCardPileWidth adds it once for each card after the first.
	/// </summary>
	private float _cardDx = 35;
	private float _cardWidth = 30;
	private float _cardHeight = 40;
	
	// seat, pile, idx
	private List<List<uint>> _cardPile;
	
	// seat, pile
	private List<List<TagPoint>> _cardTags;
	
	/// <summary>
	/// Per-seat tables handed out through scoreShift and scoreOffest; nothing in this class reads
	/// them after initScoreTags fills them.
	/// </summary>
	private TagPoint[] _scoreShift;
	private TagPoint[] _scoreOffest;
	
	private string[] _alignArrCard;
	private string[] _alignArrScore;
	/// <summary>
	/// Nothing assigns this, so it stays 0. Every card of a pile therefore keeps the anchor's y,
	/// and pile height equals _cardHeight.
	/// </summary>
	private float _cardDy;
	/// <summary>
	/// Per-seat split flag. It is set when a card goes to pile 1, cleared when popCard empties pile
	/// 1, and read by getCardTag, getCardTagX and getCardTagY.
	/// </summary>
	private bool[] _bSplit;

	
	/// <summary>
	/// Fixed point (-250, 242) set in init; boxTag returns the stored instance itself.
	/// </summary>
	private TagPoint _cardBoxTag;
	
	public cs_blackjack_tablecards(int seatNumber, int pileNumber) {
		_seatNum = seatNumber;
		_pileNum = pileNumber;
		// Number of pile lists in _cardPile; 6 seats with 2 piles gives 12.
		_tokenNum = _seatNum*_pileNum;
		init ();
	}


	
	public TagPoint[] scoreShift {
		get {
			return _scoreShift;
		}
	}
	
	public TagPoint[] scoreOffest {
		get {
			return _scoreOffest;
		}
	}
	/// <summary>
	/// TagPoint is a class, so calling setXY on the result moves the stored box tag for every later
	/// caller.
	/// </summary>
	public TagPoint boxTag() {
		return _cardBoxTag;
	}
	
	public float boxTagX() {
		return _cardBoxTag.x;
	}
	
	public float boxTagY() {
		return _cardBoxTag.y;
	}
	
	public void setSplitFlag(int seatID, bool split) {
		_bSplit[seatID] = split;
	}
	public bool getSplitFlag(int seatID) {
		return _bSplit[seatID];
	}
	
	/// <summary>
	/// Token seat*_pileNum+1 is the seat's second pile. Once it holds cards or the split flag is
	/// set, pile 0 uses column 1 and pile 1 uses column 2; otherwise pile 0 uses column 0. For seat
	/// 0 that gives (520,173) unsplit and (450,133)/(450,255) split.
	/// </summary>
	public TagPoint getCardTag(int seat, int pile) {
		int token = seat*_pileNum+1;
		if ( _cardPile[token].Count > 0 || _bSplit[seat]) {
			return _cardTags[seat][pile+1];
		} else {
			return _cardTags[seat][pile];
		}
	}
	
	/// <summary>
	/// Same column choice as getCardTag, returning only x.
	/// </summary>
	public float getCardTagX(int seat, int pile) {
		int token = seat*_pileNum+1;
		if (_cardPile[token].Count > 0 || _bSplit[seat] ) {
			return _cardTags[seat][pile+1].x;
		
		} else {
			return _cardTags[seat][pile].x;
		}
	}
	
	public float getCardTagY(int seat, int pile) {
		int token = seat*_pileNum+1;
		if (_cardPile[token].Count > 0 || _bSplit[seat] ) {
			return _cardTags[seat][pile+1].y;
		
		} else {
			return _cardTags[seat][pile].y;
		}
	}

	/// <summary>
	/// Every table built here has six seat entries, so the constructor needs seatNumber of at least
	/// 6 or initScoreTags indexes past its arrays.
	/// </summary>
	private void init() {
		_cardBoxTag = new TagPoint(-250f,242f);
		
		initCardVect ();
		initCardTags ();
		initScoreTags ();
		_bSplit = new bool[_seatNum];
		
		for (int i = 0; i < _seatNum; ++i ) {
			_bSplit[i] = false;
		}
		// Seats 0 and 1 are 'r', seats 2 and 5 are 'c', and seats 3 and 4 are 'l'. addCard,
		// getCardShiftIdx and getScoreShiftIdx switch on these letters.
		_alignArrCard = new string[]{"r", "r", "c", "l", "l", "c"};
		
		_alignArrScore = new string[]{"r", "r", "c", "l", "l", "c"};
	}
	
	public string getSeatAlign (int seat) {
		return _alignArrCard[seat];
	}
	
	
	public string getScoreAlign (int seat) {
		return _alignArrScore[seat];
	}
	
	public void destroy() {
	}
	
	
	/// <summary>
	/// Returns 0 when the pile table is missing. seat*2+pile is the same slot as addCard's token
	/// only when the table was built with two piles per seat; the shift and centre methods below
	/// use the same form.
	/// </summary>
	public int getCardNum(int seat, int pile){
		if ( null == _cardPile) {
			return 0;
		}
		return _cardPile[seat*2+pile].Count;
	}
	


	
	
	/// <summary>
	/// One empty list per pile in seat-major order, so seat s, pile p sits at s*_pileNum+p.
	/// </summary>
	private void initCardVect() {
		_cardPile = new List<List<uint>>();
		for ( int i = 0; i <_tokenNum; ++i ) {
			_cardPile.Add( new List<uint>());
		}
	}
	
	/// <summary>
	/// Builds a (_seatNum+1)-square grid of (0,0) points, then sets columns 0–2 of rows 0–5. Column
	/// 0 anchors an unsplit hand, and columns 1 and 2 anchor the two split piles. Row 5 holds the
	/// same point in all three columns, so splitting that seat does not move its cards.
	/// </summary>
	private void initCardTags() {
		_cardTags = new List<List<TagPoint>>();
		for ( int i = 0; i <=_seatNum; ++i ) {
			_cardTags.Add( new List<TagPoint>());
			for (int j = 0; j < _seatNum+1; ++j) {
				_cardTags[i].Add(new TagPoint (0f,0f));
			}
			
		}
		
		_cardTags[0][0] = new TagPoint(520f, 173f);
		_cardTags[0][1] = new TagPoint(450f, 133f);
		_cardTags[0][2] = new TagPoint(450f, 255f);
		
		_cardTags[4][0] = new TagPoint(-520f, 173f);
		_cardTags[4][1] = new TagPoint(-450f, 133f);
		_cardTags[4][2] = new TagPoint(-450f, 255f);
		
		_cardTags[1][0] = new TagPoint(270f, -67f);
		_cardTags[1][1] = new TagPoint(250f, -67f);
		_cardTags[1][2] = new TagPoint(250f, 55f);
		
		_cardTags[3][0] = new TagPoint(-270f, -67f);
		_cardTags[3][1] = new TagPoint(-250f, -67f);
		_cardTags[3][2] = new TagPoint(-250f, 55f);
		
		_cardTags[2][0] = new TagPoint(0f, -97f);
		_cardTags[2][1] = new TagPoint(-70f, -97f);
		_cardTags[2][2] = new TagPoint(-70f, 25f);
		
		_cardTags[5][0] = new TagPoint(0f, 205f);
		_cardTags[5][1] = new TagPoint(0f, 205f);
		_cardTags[5][2] = new TagPoint(0f, 205f);
		
		
	}
	
	/// <summary>
	/// Shift entries use ±_cardDx horizontally and -_cardDy, which is 0, vertically; the offsets
	/// are fixed pairs per seat.
	/// </summary>
	private void initScoreTags() {
		_scoreShift = new TagPoint[_seatNum];
		_scoreOffest = new TagPoint[_seatNum];
		// seat 0
		_scoreShift[0] = new TagPoint(-_cardDx, 0f);
		_scoreShift[1] = new TagPoint(-_cardDx, -_cardDy);
		_scoreShift[2] = new TagPoint(0f, 0f);
		_scoreShift[3] = new TagPoint(_cardDx, -_cardDy);
		_scoreShift[4] = new TagPoint(_cardDx, 0f);
		_scoreShift[5] = new TagPoint(0, 0);
		
		_scoreOffest[0] = new TagPoint(-45f, -20f);
		_scoreOffest[1] = new TagPoint(-45f, -20f);
		
		_scoreOffest[2] = new TagPoint(-15, -40);
		_scoreOffest[3] = new TagPoint(17f, -20f);
		_scoreOffest[4] = new TagPoint(17f, -20f);
		_scoreOffest[5] = new TagPoint(-15, 22);
	}
	
	/// <summary>
	/// Only 'l' seats get -20; 'c', 'r' and any unknown letter give 0.
	/// </summary>
	public float getScoreOffsetX(int seat) {
		switch (_alignArrScore[seat] ) {
		case "l":
				return -20;
		case "c":
				return 0;
				
				
		case "r":
				return 0;
		}
		return 0;
	}
	
	/// <summary>
	/// Each known letter yields -_cardHeight/2, which is -20; an unknown letter gives 0.
	/// </summary>
	public float getScoreOffsetY(int seat) {
		switch (_alignArrScore[seat]) {
		case "l":
				return -_cardHeight/2;
				
		case "c":
				return -_cardHeight/2;
				
		case "r":
				return -_cardHeight/2;
		}
		return 0;
	}
	
	
	
	/// <summary>
	/// Removes dsum items from sidx (none when dsum is 0), then inserts addItem at sidx. addCard
	/// calls it with (0, 0) to prepend.
	/// </summary>
	static public void Splice(List<uint> theList, int sidx, int dsum, uint addItem) {
        if ( dsum > 0)
			theList.RemoveRange(sidx, dsum);
        theList.Insert(sidx, addItem);
    }
    
    /// <summary>
    /// The list must be non-empty, because indexing Count-1 on an empty list throws.
    /// </summary>
    static public uint Pop(List<uint> theList)
    {
		uint value = theList[theList.Count-1];
		theList.RemoveAt(theList.Count-1);
		return value;
    }
    
    static public void Push(List<uint> theList, uint addItem)
    {
		theList.Add(addItem);
    }
	
	
	
 	/// <summary>
 	/// Any card placed on pile 1 marks the seat as split. On an 'r' seat whose pile already has
 	/// cards, the new card goes to index 0 and 0 is returned; otherwise it is appended and its
 	/// index returned. Dealing A, B, C to an 'r' seat stores [C, B, A].
 	/// </summary>
 	public int addCard(int seat, int pile, uint cardUID) {
 		int token = seat*_pileNum+pile;
 		if (pile == 1) {
			_bSplit[seat] = true;
		}
 		if ( _cardPile[token].Count > 0 && _alignArrCard[seat] == "r") {
 			Splice(_cardPile[token], 0, 0, cardUID);
 			return 0;
 		} else {
        	Push(_cardPile[token], cardUID);
        	int index = _cardPile[token].Count-1;
        	return index;
        }
    }
    
    /// <summary>
    /// Returns the stored list itself, so changes the caller makes alter the pile. Returns null
    /// only when the pile table is missing.
    /// </summary>
    public List<uint> getCardUIDVect(int seat, int pile) {
    	if ( null == _cardPile) {
    		return null;
    	}
    	return _cardPile[seat*_pileNum+pile];
    }
    
    /// <summary>
    /// Returns 0 when idx is past the end, so 0 also means no card.
    /// </summary>
    public uint getCardUID(int seat, int pile, int idx ) {
    	int token = seat*_pileNum+pile;
    	if (_cardPile[token].Count -1 < idx)
    		return 0;
    	return _cardPile[token][idx];
    }

    /// <summary>
    /// Removes the last entry, which on 'r' seats is the earliest card dealt, and returns 0 for an
    /// empty pile. Emptying pile 1 clears the split flag, which sends getCardTag back to column 0.
    /// </summary>
    public uint popCard(int seat, int pile){
    	uint cardUID = 0;
    	int token = seat*_pileNum+pile;
    	if ( _cardPile[token].Count > 0 && null != _cardPile[token] ) {
    		cardUID = Pop(_cardPile[token]);
    	}
    	
    	if ( pile == 1 && _cardPile[token].Count == 0) {
    		_bSplit[seat] = false;
    	}
    	return cardUID;
    }
    
    /// <summary>
    /// Same as getCardShiftIdx, except that 'c' seats always get 0.
    /// </summary>
    public float getScoreShiftIdx(int seat, int pile, int idx ) {
    	int cardNum = _cardPile[seat*2+pile].Count;
    	switch (_alignArrScore[seat]) {
    	case "r":
    		return idx-cardNum+1;
    	case "c":
    		return 0;
    	}
    	return idx;
    }
    
    
    /// <summary>
    /// Gives the shift in card steps from the anchor. 'r' puts the last card at 0 and earlier ones
    /// below it (3 cards: -2, -1, 0). 'c' uses idx minus (Count-1)/2 in integer division (3 cards:
    /// -1, 0, 1; 4 cards: -1, 0, 1, 2). 'l' and unknown letters use idx.
    /// </summary>
    public float getCardShiftIdx(int seat, int pile, int idx ) {
    	int token = seat*2+pile;
    	switch (_alignArrCard[seat]) {
    	case "r":
    		    return idx-_cardPile[token].Count+1;
    	case "c":
    			return idx-((_cardPile[token].Count-1)/2);
    	case "l":
    			return idx;
    			
    	}
    	return idx;
    }
    
    
   	/// <summary>
   	/// Seat 0 unsplit with 3 cards gives 520-70=450, 485 and 520.
   	/// </summary>
   	public float getCardX(int seat, int pile, int idx ) {
    	float shift = getCardShiftIdx(seat, pile, idx);
    	
    	TagPoint tag = getCardTag(seat,pile);
    	
    	return tag.x + shift*_cardDx;
    }
    
    /// <summary>
    /// With _cardDy at 0, this always equals the anchor's y.
    /// </summary>
    public float getCardY(int seat, int pile, int idx ) {
    	float shift = getCardShiftIdx(seat, pile, idx);
    	
    	TagPoint tag = getCardTag(seat,pile);
    	
		return tag.y + shift*_cardDy;
    }
    
    /// <summary>
    /// Card width plus one step per extra card; 3 cards give 30+70=100.
    /// </summary>
    public float getCardPileWidth(int seat, int pile) {
    	int cardNum = getCardNum(seat, pile);
    	return _cardWidth + _cardDx*(cardNum-1);
    }
    
    public float getCardPileHeight(int seat, int pile) {
    	int cardNum = getCardNum(seat,pile);
    	return _cardHeight + _cardDy * (cardNum-1);
    }
    
    
    /// <summary>
    /// Midpoint of the first and last card's x, or 0 for an empty pile. Seat 0 unsplit with 2 cards
    /// gives (485+520)/2=502.5.
    /// </summary>
    public float getCardPileCenterX(int seat, int pile) {
    	int cardNum = _cardPile[seat*2+pile].Count;
    	if (cardNum <=0) {
    		return 0;
    	} else if (cardNum == 1) {
    		return getCardX(seat, pile, 0);
    	} else {
    		return (getCardX(seat, pile, 0) +getCardX(seat, pile, cardNum-1))/2;
    	}
    }
    
    public float getCardPileCenterY(int seat, int pile) {
    	int cardNum = _cardPile[seat*2+pile].Count;
    	if (cardNum <=0) {
    		return 0;
    	} else if (cardNum == 1) {
    		return getCardY(seat, pile, 0);
    	} else {
    		return (getCardY(seat, pile, 0) +getCardY(seat, pile, cardNum-1))/2;
    	}
    }
    
    
    
    /// <summary>
    /// Chooses the pile edge by seat index, not by alignment letter. Seats 0–1 take the right edge,
    /// 3–4 the left edge, and the rest the centre. Seat 0 with 2 cards gives 502.5+65/2=535.
    /// </summary>
    public float getScoreX(int seat, int pile, int idx) {
    	float cardPileCenterX = getCardPileCenterX(seat, pile);
    	float cardPileWidth = getCardPileWidth(seat, pile);
    	switch( seat) {
    	case 0:
    	case 1:
    			// right
    			return cardPileCenterX + cardPileWidth/2;
    	case 2:
    			// middle
    			return cardPileCenterX;
    	case 3:
    	case 4:
    			//left
    			return cardPileCenterX-cardPileWidth/2;
    	}
    	return cardPileCenterX;
    }
    
    /// <summary>
    /// Centre y minus half the pile height minus 7; seat 0 unsplit gives 173-20-7=146.
    /// </summary>
    public float getScoreY(int seat, int pile, int idx) {
    	
    	float cardPileCenterY = getCardPileCenterY(seat, pile);
    	float cardPileHeight = getCardPileHeight(seat, pile);
    	
    	return cardPileCenterY-cardPileHeight/2-7;
    }
    
    
    /// <summary>
    /// Mutable point shared by reference, so the tables hand out their own stored objects.
    /// </summary>
    public class TagPoint {
    	public float x = 0;
    	public float y = 0;
    	
    	
    	public TagPoint(float _x, float _y) {
    		x = _x;
			y = _y;    		
    	}
    	
    	public  string toString() {
    		return "" + x + ", " + y;
    	}
		public	void setXY(float _x, float _y) {
    		x = _x;
			y = _y; 
    	}
    	
    }
}
