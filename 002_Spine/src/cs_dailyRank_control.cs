/*
 * Holds client state for a daily rank board: today's and yesterday's row lists, the game and theme
 * list, prize brackets, and the player's own rank, value and prize. setDailyBoardInfo reads a full
 * board packet, sizes the active list, fills a window of rows starting at m_index, and notifies
 * 1028. setDailyBoardUpdate refills rows into the lists already built and notifies 1027.
 * setDailyBoardPrizeInfo fills ten prize slots and notifies 1029. After openDailyBoradUI, Update
 * re-requests the rows around m_index whenever the timer expires. _day picks the list each call
 * works on: 1 for today, 0 for yesterday.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// CS8A 三大排行榜資料
public class cs_dailyRank_control  {
	/// <summary>
	/// One game ID with its theme IDs, read from the packet in setDailyBoardInfo.
	/// </summary>
	public class GameInfo {
		private int _gameID;
		private List<int> _themeID = new List<int>();

		public int GameID {
			get {
				return this._gameID;
			}
			set {
				this._gameID = value;
			}
		}


		public List<int> ThemeID {
			get {
				return this._themeID;
			}
			set {
				this._themeID = value;
			}
		}
	}

	/// <summary>
	/// A rank range from Begin to End with its prize. setDailyBoardPrizeInfo keeps ten of these.
	/// </summary>
	public class PrizeData {
		private int _begin;
		private int _end;
		private long _prize;

		public int Begin {
			get {
				return this._begin;
			}
			set {
				this._begin = value;
			}
		}

		public int End {
			get {
				return this._end;
			}
			set {
				this._end = value;
			}
		}

		public long Prize {
			get {
				return this._prize;
			}
			set {
				this._prize = value;
			}
		}
	}
	
	private bool _isOpenView;
    /// <summary>
    /// Interval passed to the refresh timer by Update and resetTimer.
    /// </summary>
    private float PRECESS_COOLDOWN = 1800f;
	public uint lastTime;
	public int myRank;
	public long myValue;
	public long myPrize;
	public int state;
	private bool _isNeedUpdateData;
	/// <summary>
	/// Last rank versions seen for today (tVer) and yesterday (yVer). A packet whose version
	/// differs sets _isNeedUpdateData and blanks rows outside the window.
	/// </summary>
	private int tVer;
	private int yVer;
	/// <summary>
	/// First row index of the latest window from the server; it also centres the next request and
	/// the kept range.
	/// </summary>
	private int m_index;
	private GameTimerSimple _update_timer;


	/// <summary>
	/// Board ID from the packet. ID 0 gets a fixed six-row size when it passes checkDailyRankID.
	/// </summary>
	private int myID;

	private List<GameInfo> _list_gameInfo = new List<GameInfo>();
	private List<PrizeData> _list_prizeData = new List<PrizeData>();
	
	private int t = 1;
	private bool _isUpdateData = true;
	private int _day = 1;

	private List<cs_dailyRank_model> _dic_data = new List<cs_dailyRank_model>();
	private List<cs_dailyRank_model> _dic_yesterday_data = new List<cs_dailyRank_model>();

	#region getter/setter
	public bool IsUpdateData {
		get	{
			return this._isUpdateData;
		}
		set	{
			this._isUpdateData = value;
		}
	}

	public bool IsOpenView {
		get	{
			return this._isOpenView;
		}
		set	{
			this._isOpenView = value;
		}
	}
	public bool IsNeedUpdateData {
		get	{
			return this._isNeedUpdateData;
		}
		set	{
			this._isNeedUpdateData = value;
		}
	}

	public int MyID {
		get	{
			return this.myID;
		}
	}

	public int Day {
		get	{
			return this._day;
		}
		set	{
			this._day = value;
		}
	}

	public List<GameInfo> gameInfo {
		get	{
			return this._list_gameInfo;
		}
	}

	public List<PrizeData> prizeData {
		get {
			return this._list_prizeData;
		}
	}
	#endregion
	
	public void init(){

	}

	public void Update(){
		
		// The timer is created lazily on the first Update, so resetTimer works only after Update
		// has run once.
		if(_update_timer == null)
		{
			_update_timer = new GameTimerSimple();
			_update_timer.Init(PRECESS_COOLDOWN, true);
		}

		// Polls only while the board view is open; a closed view sends no requests.
		if(_isOpenView){
			if (this._update_timer.IsTimeOut()){
				toDailyRankResult ();
			}
		}
	}
	
	/// <summary>
	/// Writes test values into the first 100 rows of today's list, so that list must hold at least
	/// 100 rows. The counter t advances twice per row: from 1, row 0 gets Reward 10 and Money 20,
	/// and row 1 gets 30 and 40.
	/// </summary>
	public void updateTestData(){
		for (int j = 0; j < 100; j++) {
			cs_dailyRank_model pData = new cs_dailyRank_model();
			pData.Level = j+1;
			pData.Reward = 10;
			pData.Money = 10;
			_dic_data[j].Reward = 10*t++;
			_dic_data[j].Money = 10*t++;
		}
		ArrayList args = new ArrayList ();
		args.Add (-1);
		ActivitySubject.Instance.SubjectNotify (1027,args);
	}
	
	#region 設定資料
	public List<cs_dailyRank_model> getDailyRankDataList(){
		// Any _day other than 1 returns yesterday's list.
		return _day == 1 ? _dic_data : _dic_yesterday_data;
	}

	public cs_dailyRank_model getDailyRankData(int _id){
		return _day == 1 ? _dic_data[_id] : _dic_yesterday_data[_id];
	}

	/// <summary>
	/// Rebuilds the list chosen by _day as blank rows with 1-based Level. A valid board 0 gives 6
	/// rows, another valid board gives its ARG1 count, and an unknown ID gives 200. int.Parse
	/// throws if ARG1 is not an integer. The rows must exist before any packet rows are written by
	/// index.
	/// </summary>
	public void setDataList(){
		int _maxRank;
		if(_day == 1){	//	todayRank
			if(cs_xml_data.getInstance.checkDailyRankID(myID)){
				if(myID == 0){ //賭神榜
					_maxRank = 6;
				}else{
					_maxRank = int.Parse (cs_xml_data.getInstance.getDailyRankData (myID).ARG1);
				}
			}else{
				_maxRank = 200;
			}

			_dic_data.Clear ();
			for (int j = 0; j < _maxRank; j++) {
				cs_dailyRank_model pData = new cs_dailyRank_model ();
				pData.Level = j + 1;
				pData.Reward = 0;
				pData.Money = 0;
				pData.AccId = 0;
				pData.ProfileImage = 0;
				pData.AvaterFrameId = 0;
				pData.WEB_UID = string.Empty;
				_dic_data.Add (pData);
			}	
		}else{	//	yesterdayRank
			if(cs_xml_data.getInstance.checkDailyRankID(myID)){
				if(myID == 0){ //賭神榜
					_maxRank = 6;
				}else{
					_maxRank = int.Parse (cs_xml_data.getInstance.getDailyRankData (myID).ARG1);
				}
			}else{
				_maxRank = 200;
			}

			_dic_yesterday_data.Clear ();
			for (int j = 0; j < _maxRank; j++) {
				cs_dailyRank_model pData = new cs_dailyRank_model ();
				pData.Level = j + 1;
				pData.Reward = 0;
				pData.Money = 0;
				pData.AccId = 0;
				pData.ProfileImage = 0;
				pData.AvaterFrameId = 0;
				pData.WEB_UID = string.Empty;
				_dic_yesterday_data.Add (pData);
			}
		}
		
	}

	/// <summary>
	/// Requests rows m_index-20 to m_index+20, clamped to the board size. With m_index 10 and 200
	/// rows, st -10 becomes 0 and end is 30. With a six-row board and m_index 0, the request is 0
	/// to 5.
	/// </summary>
	public void toDailyRankResult(){
		int st = m_index - 20;
		int end = m_index + 20;

		int _maxRank = 0;
		if(cs_xml_data.getInstance.checkDailyRankID(myID)){
			if(myID == 0){ //賭神榜
				_maxRank = 6;
			}else{
				_maxRank = int.Parse (cs_xml_data.getInstance.getDailyRankData (myID).ARG1);
			}
		}else{
			_maxRank = 200;
		}

		if(st < 0){
			st = 0;
		}

		if(end > _maxRank-1){
			end = _maxRank-1;
		}
		
		// Only today's board is re-requested; with _day 0 this method sends nothing.
		if(_day == 1){	//	today
			cs_net_sender.getInstance.sendDailyRankResult(1,true,st,end);
		}
		
	}

	/// <summary>
	/// Asks for rows 0 to 20 of today's board, then marks the view open so Update starts polling.
	/// </summary>
	public void openDailyBoradUI(){
		cs_net_sender.getInstance.sendDailyRankResult(1,false,0,20);
		_isOpenView = true;
	}

	/// <summary>
	/// Keeps rows m_index to m_index+40 inclusive and blanks every other row. With m_index 50, rows
	/// 50 to 90 keep their data, and the rest lose their account, image and amounts and are flagged
	/// IsNoImageGuest.
	/// </summary>
	public void outOfDataToInit(List<cs_dailyRank_model> _data){
		int st = m_index;
		int end = st+40;
		for (int j = 0; j < _data.Count; j++) {
			if( j < st || j > end ){
				_data[j].Reward = 0;
				_data[j].Money = 0;
				_data[j].AccId = 0;
				_data[j].ProfileImage = 0;
				_data[j].AvaterFrameId = 0;
				_data[j].WEB_UID = string.Empty;
				_data[j].IsNoImageGuest = true;
			}
		}
	}

	/// <summary>
	/// Restarts the refresh interval; it needs the timer that Update creates.
	/// </summary>
	public void resetTimer()
	{
		this._update_timer.Init(this.PRECESS_COOLDOWN, true);
	}
	#endregion

	#region 資料
	/// <summary>
	/// The reads must follow the packet byte layout. Header: DWORD time, WORD board ID, byte game
	/// count, WORD row count, WORD own rank, two DWORDLONGs for value and prize, byte state, WORD
	/// version, WORD window start. Then each game: WORD ID, byte theme count and one WORD per
	/// theme. Then each row: DWORD account, WORD login type, 129-byte UTF text, byte image, avatar
	/// ID, two DWORDLONGs, and a byte flag.
	/// </summary>
	public void setDailyBoardInfo(TcpNet.FlashResponseBase prt){
		lastTime = prt.readC_DWORD();
		myID = prt.readC_WORD();
		int task_count = prt.readByte();
		int rank_count = prt.readC_WORD();
		myRank = prt.readC_WORD();
		myValue = prt.readC_DWORDLONG();
		myPrize = prt.readC_DWORDLONG();
		state = prt.readByte();
		int rankVer = prt.readC_WORD();
		m_index = prt.readC_WORD();

		// The list is resized before the rows are read, because each row is copied into an
		// existing slot by index.
		this.setDataList();

		_list_gameInfo.Clear ();

		cs_dailyRank_control.GameInfo gInfo;

		for (int i = 0; i < task_count; i++) {
			gInfo = new cs_dailyRank_control.GameInfo();
			gInfo.GameID = prt.readC_WORD ();

			int theme_count = prt.readByte();
			for(int j=0; j<theme_count; ++j)
			{
				int _th = prt.readC_WORD();
				gInfo.ThemeID.Add(_th);
			}

			_list_gameInfo.Add (gInfo);
		}

		// Row i is written to slot i with Level i+1, so m_index+rank_count must not exceed the
		// list size. Fields are copied into the existing model, so references held elsewhere see
		// the update.
		for (int i = m_index; i < m_index+rank_count; i++) {
			cs_dailyRank_model pData = new cs_dailyRank_model ();
			pData.AccId = prt.readC_DWORD ();
			pData.Level = i+1;
			pData.LoginType = prt.readC_WORD();
			pData.WEB_UID = prt.readUTFBytesCheckZero(129);
			pData.ProfileImage = prt.readC_BYTE();
			pData.AvaterFrameId = prt._TestReadAvaterID();
			pData.Reward = prt.readC_DWORDLONG();
			pData.Money = prt.readC_DWORDLONG ();
			pData.IsNoImageGuest = prt.readC_BYTE() == 1;
			if (_day == 1) {
				// todayRank
				_dic_data [i].AccId 				= pData.AccId;
				_dic_data [i].Level 				= pData.Level;
				_dic_data [i].LoginType 			= pData.LoginType;
				_dic_data [i].WEB_UID 				= pData.WEB_UID;
				_dic_data [i].ProfileImage 			= pData.ProfileImage;
				_dic_data [i].AvaterFrameId 		= pData.AvaterFrameId;
				_dic_data [i].Reward 				= pData.Reward;
				_dic_data [i].Money 				= pData.Money;
				_dic_data [i].IsNoImageGuest 		= pData.IsNoImageGuest;
			} else if (_day == 0) {
				// yesterdayRank
				_dic_yesterday_data [i].AccId 			= pData.AccId;
				_dic_yesterday_data [i].Level 			= pData.Level;
				_dic_yesterday_data [i].LoginType 		= pData.LoginType;
				_dic_yesterday_data [i].WEB_UID 		= pData.WEB_UID;
				_dic_yesterday_data [i].ProfileImage 	= pData.ProfileImage;
				_dic_yesterday_data [i].AvaterFrameId 	= pData.AvaterFrameId;
				_dic_yesterday_data [i].Reward 			= pData.Reward;
				_dic_yesterday_data [i].Money 			= pData.Money;
				_dic_yesterday_data [i].IsNoImageGuest	= pData.IsNoImageGuest;
			}
		}

		// A new version invalidates cached rows outside the fresh window; the same version leaves
		// them in place. The version is stored either way.
		if(_day == 1)
		{
			if (tVer == rankVer)
			{
				_isNeedUpdateData = false;
			}else{
				_isNeedUpdateData = true;
				this.outOfDataToInit(_dic_data);
			}
			tVer = rankVer;				
		}else if (_day == 0)
		{
			if (yVer == rankVer)
			{
				_isNeedUpdateData = false;
			}else{
				_isNeedUpdateData = true;
				this.outOfDataToInit(_dic_yesterday_data);
			}
			yVer = rankVer;	
		}

		// Boards that fail checkDailyRankID, other than board 0, are parsed but send no 1028
		// notification.
		if(!cs_xml_data.getInstance.checkDailyRankID(myID) && myID !=0){
			return;
		}
		ArrayList args = new ArrayList ();
		args.Add (-1);
		ActivitySubject.Instance.SubjectNotify (1028,args);
	}

	/// <summary>
	/// Always resets ten zeroed slots, then overwrites them from slot 0 in packet order, so slots
	/// past prizeCount stay zero.
	/// </summary>
	public void setDailyBoardPrizeInfo(TcpNet.FlashResponseBase prt){
		_list_prizeData.Clear ();

		for (int i = 0; i < 10; i++) {
			cs_dailyRank_control.PrizeData pData = new cs_dailyRank_control.PrizeData ();
			pData.Begin = 0;
			pData.End = 0;
			pData.Prize = 0;
			_list_prizeData.Add (pData);
		}

		int prizeCount = prt.readByte ();
		for(int i=0; i<prizeCount; ++i)
		{
			cs_dailyRank_control.PrizeData pData = new cs_dailyRank_control.PrizeData ();
			pData.Begin = prt.readC_WORD();
			pData.End = prt.readC_WORD();
			pData.Prize = prt.readC_DWORDLONG ();

			_list_prizeData[i].Begin = pData.Begin;
			_list_prizeData[i].End = pData.End;
			_list_prizeData[i].Prize = pData.Prize;
		}
		ArrayList args = new ArrayList ();
		args.Add (-1);
		ActivitySubject.Instance.SubjectNotify (1029,args);
	}

	/// <summary>
	/// Reads the same header without the board ID and game list, and does not resize the lists. It
	/// relies on a prior setDailyBoardInfo having built rows for the window.
	/// </summary>
	public void setDailyBoardUpdate(TcpNet.FlashResponseBase prt){

		lastTime = prt.readC_DWORD();
		int rank_count = prt.readC_WORD();
		myRank = prt.readC_WORD();
		myValue = prt.readC_DWORDLONG();
		myPrize = prt.readC_DWORDLONG();
		state = prt.readByte();
		int rankVer = prt.readC_WORD();
		m_index = prt.readC_WORD();


		for (int i = m_index; i < m_index+rank_count; i++) {
			cs_dailyRank_model pData = new cs_dailyRank_model ();
			pData.AccId = prt.readC_DWORD ();
			pData.Level = i+1;
			pData.LoginType = prt.readC_WORD();
			pData.WEB_UID = prt.readUTFBytesCheckZero(129);
			pData.ProfileImage = prt.readC_BYTE();
			pData.AvaterFrameId = prt._TestReadAvaterID();
			pData.Reward = prt.readC_DWORDLONG();
			pData.Money = prt.readC_DWORDLONG ();
			pData.IsNoImageGuest = prt.readC_BYTE() == 1;
			if (_day == 1) {
				//todayRank
				_dic_data [i].AccId 				= pData.AccId;
				_dic_data [i].Level 				= pData.Level;
				_dic_data [i].LoginType 			= pData.LoginType;
				_dic_data [i].WEB_UID 				= pData.WEB_UID;
				_dic_data [i].ProfileImage 			= pData.ProfileImage;
				_dic_data [i].AvaterFrameId 		= pData.AvaterFrameId;
				_dic_data [i].Reward 				= pData.Reward;
				_dic_data [i].Money 				= pData.Money;
				_dic_data [i].IsNoImageGuest 		= pData.IsNoImageGuest;
			} else if (_day == 0) {
				//yesterdayRank
				_dic_yesterday_data [i].AccId 			= pData.AccId;
				_dic_yesterday_data [i].Level 			= pData.Level;
				_dic_yesterday_data [i].LoginType 		= pData.LoginType;
				_dic_yesterday_data [i].WEB_UID 		= pData.WEB_UID;
				_dic_yesterday_data [i].ProfileImage 	= pData.ProfileImage;
				_dic_yesterday_data [i].AvaterFrameId 	= pData.AvaterFrameId;
				_dic_yesterday_data [i].Reward 			= pData.Reward;
				_dic_yesterday_data [i].Money 			= pData.Money;
				_dic_yesterday_data [i].IsNoImageGuest	= pData.IsNoImageGuest;
			}

		}

		if(_day == 1)
		{
			if (tVer == rankVer)
			{
				_isNeedUpdateData = false;
			}else{
				_isNeedUpdateData = true;
				this.outOfDataToInit(_dic_data);
			}
			tVer = rankVer;			
		}
		else if (_day == 0)
		{
			if (yVer == rankVer)
			{
				_isNeedUpdateData = false;
			}else{
				_isNeedUpdateData = true;
				this.outOfDataToInit(_dic_yesterday_data);
			}
			yVer = rankVer;	
		}
		ArrayList args = new ArrayList ();
		args.Add (-1);
		ActivitySubject.Instance.SubjectNotify (1027,args);
	}
	#endregion
}
