/*
 * Opens activity popups by number. OpenActUIFromNo reports the first open of the day, checks that
 * the activity is shown and its number is in range, downloads its bundles behind a loading mask,
 * then creates or reuses that activity's event object and shows it. Each shown event is stored at
 * slot number-1 in an array; FixedUpdate ticks that array and DestoryActivityUI empties it after
 * destroying every cached event. Helper methods auto-open activities whose red dot is lit, and
 * NewCharToOpenActUI can wait for the wheel popups to open and close. ActivityStateObj holds each
 * activity's show flag and red-dot count.
 */
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System;
using UnityEngine;


public class ActivityManager
{
	/// <summary>
	/// Holds the event most recently chosen by the switch in OnBundleDownloadCompleteAndShow.
	/// </summary>
	private ActivityEventBase _actEvtBase;
	/// <summary>
	/// Makes cases 3 and 12 create the coin bank view only once; DestoryActivityUI sets it back to
	/// false.
	/// </summary>
	private bool isCoinbankNormalCreat = false;
	private int nLastOpenActivtiy = 0;
	
	private const int ACT_STATE_OPEN = 0;
	private const int ACT_STATE_CLOSE = 1;
	

	public const int INTERFACE_SCRATCH = 1;
	public const int INTERFACE_TIMED_OFFER = 2;
	public const int INTERFACE_COINBANK_LIM = 3;
	public const string ATLAS_NAME_SCRATCH = "_scratch_";

    private PayAccumulateEvent _evtPayAccumulate;
    private DailyQuestEvent _evtDailyQuest;
    private LuckyBoxEvent _evtLuckyBox;
    private LevelBankEvent _evtLevelBank;
    private DailyBankEvent _evtDailyBank;
    private DailyWheelEvent _evtDailyWheel;
    private DailyRankEvent _evtDailyRank;
	private TimeOfferEvent _evtTimeOffer;
	private CoinbankLimitEvent _evtCoinbank;
	private BigWinCollectEvent _evtBigWinCollect;
    private BossWarEvent _evtBossWar;
    private MonthlyCardEvent _evtMonthlyCard;
    private WheelCarnivalEvent _evtWheelCarnival;
    private UnionsBattleEvent _evtUnionsBattleRank;
    private LoginBonusBeginnerEvent _evtLoginBonusBeginner;
    private LoginBonusActivityEvent _evtLoginBonusActivity;
    private MarblesEvent _evtMarbles;

    // 自動開啟
    private Dictionary<int, ConstructorInfo> _activityMaps;

    /// <summary>
    /// Slot nActNo-1 holds the event last shown for activity nActNo; the size MAX fits numbers 1 to
    /// MAX.
    /// </summary>
    private ActivityEventBase[ ] _aListActContentList = new ActivityEventBase[( int )ACTIVITY_NO.MAX];

	public ActivityManager()
	{
		
	}

    public void OpenActUIFromNo(int nActNo, int nPlaceID = 0)
    {
        // The key joins year, month, day and activity number as text with no separators or
        // padding. The place id is saved and the click is sent only when nothing is stored under
        // that key yet. This runs before the show and range checks, so clicks on hidden activities
        // are reported too.
        string strActNoDay = System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() +
             System.DateTime.Now.Day.ToString() + nActNo.ToString();

		if (PlayerPrefs.GetString(strActNoDay) == string.Empty)
		{
			PlayerPrefs.SetString(strActNoDay, nPlaceID.ToString());
			cs_net_sender.getInstance.sendADClickTime(nActNo, nPlaceID);
		}

        // GetActStateFromID returns false for a number with no state entry; CheckActivityID
        // rejects numbers outside 1 to MAX.
        if (!CheckActivityState(nActNo) || !CheckActivityID(nActNo))
            return;

        // Runs in series, so the event is created and shown only after DownloadBundle's enumerator
        // has finished.
        CoroutineV2.Serial(
                    DownloadBundle(nActNo),
                   	CoroutineV2.Action(() =>
                        {
                            OnBundleDownloadCompleteAndShow(nActNo);
                        }, 0)
                ).Start();
	}

    /// <summary>
    /// 於遊戲大廳點擊浮動廣告，自動開啟活動
    /// </summary>
    public void AutoOpenActUI(ActivityData.AutoShow type)
    {
        // Opens only the first activity, in registration order, whose red dot is lit, then stops.
        // Nothing opens when no list is registered or no red dot is lit.
        List<int> autoOpenActList = ActivityData.GetAutoShowAct(type);
        if (autoOpenActList != null)
        {
            foreach (int actId in autoOpenActList)
            {
                ActivityStateObj actObj = ActivityData.GetActivityStateObjFromID(actId);
                // 小紅點開著
                if (actObj.bRedDotEnable)
                {
                    OpenActUIFromNo(actId, 0);
                    return;
                }
            }
        }
    }

    //確保是小紅點，所以不 follow GetAutoShowAct 先判斷是否在遊戲期間
    public void OpenIfRedDotEnable(int actNo)
    {
        // OpenActUIFromNo still applies the show-state and range checks. GetActivityStateObjFromID
        // throws if the number has no entry.
        ActivityStateObj actObj = ActivityData.GetActivityStateObjFromID(actNo);
        if(actObj.bRedDotEnable) 
        {
            OpenActUIFromNo(actNo, 0);
        }
    }
    /// <summary>
    /// Download package from each activity
    /// </summary>
    public IEnumerator DownloadBundle(int nActNo)
    {
        // When an activity has no bundle names, the mask and download are skipped and the
        // enumerator ends at once.
        string[] bundleNames = ActivityDef.GetBundleNames(nActNo);
        if (bundleNames != null)
        {
            System.Collections.Generic.Dictionary<string, BundleRequest> temp = new System.Collections.Generic.Dictionary<string, BundleRequest>();
            foreach (string name in bundleNames)
            {
                // Repeated names in the list are kept only once, so MultiLoad gets each bundle a
                // single time.
                if (!temp.ContainsKey(name))
                {
                    temp.Add(name, new ActivityBundleRequest(name));
                }
            }

            // Yielding the started coroutine makes the caller wait until the mask has opened, all
            // bundles have loaded and the mask has closed.
            yield return CoroutineV2.Serial(
                CoroutineV2.Action(() =>
                {
                    cs_main.getInstance.DownloadMask.Open();  // show loading bar
                }, 0),
                cs_main.getInstance.getCsAM.MultiLoad(temp),
                CoroutineV2.Action(() =>
                {
                    cs_main.getInstance.DownloadMask.Close();  // hide loading bar
                }, 0)
            ).Start();
        }
    }

    /// <summary>
    /// Show activity
    /// </summary>
    /// <param name="nActNo"></param>
    private void OnBundleDownloadCompleteAndShow(int nActNo)
    {
        // Each case reuses its cached event or creates and caches one in the same conditional
        // assignment, so popup state lasts until DestoryActivityUI. Cases 3, 8 and 12 return
        // without storing an event, and so does case 18 when there is no bonus data. Numbers 5 and
        // 15 share one DailyWheelEvent, whose XML record comes from whichever number created it
        // first.
        switch (nActNo)
        {
            case 1: // 大贏家
                _actEvtBase = _evtBigWinCollect != null ? _evtBigWinCollect : _evtBigWinCollect = new BigWinCollectEvent(nActNo);
                break;
            case 2: // 限時活動
                _actEvtBase = _evtTimeOffer != null ? _evtTimeOffer : _evtTimeOffer = new TimeOfferEvent(nActNo);
                break;
            case 3: // 限時撲滿
                // Cases 3 and 12 run the same coin bank steps and differ only in the
                // DefaultUiValue they set: 1 here, 0 in case 12.
                if (!isCoinbankNormalCreat)
                {
                    cs_main.getInstance.getCsCBview.createView();
                    isCoinbankNormalCreat = true;
                }
                cs_main.getInstance.getCsCBview.DefaultUiValue = 1;
                cs_main.getInstance.getCsIAP.requestCoinBankPayment(true);
                return;
            case 4: // 任務大廳
                _actEvtBase = _evtDailyQuest != null ? _evtDailyQuest : _evtDailyQuest = new DailyQuestEvent(nActNo);
                break;
            case 5: // 幸運轉盤大廳用包月轉盤活動
            case 15:
                _actEvtBase = _evtDailyWheel != null ? _evtDailyWheel : _evtDailyWheel = new DailyWheelEvent(nActNo);
                break;
            case 16: // 同樂大放送
                _actEvtBase = _evtWheelCarnival != null ? _evtWheelCarnival : _evtWheelCarnival = new WheelCarnivalEvent(nActNo);
                break;
            case 6: // 每日斗贏家
                _actEvtBase = _evtDailyBank != null ? _evtDailyBank : _evtDailyBank = new DailyBankEvent(nActNo);
                break;
            case 7: // 等級大放送
                _actEvtBase = _evtLevelBank != null ? _evtLevelBank : _evtLevelBank = new LevelBankEvent(nActNo);
                break;
            case 8: // 社群比賽
                // Activity 8 has no event object; its XML record is passed to the message manager
                // instead.
                ActivityDataXml actDataTemp = cs_xml_data.getInstance.getActDataFormID(8); // 社群比賽
                cs_main.getInstance.getCsMM.addMessage(80, new System.Collections.ArrayList() { actDataTemp }, MsgUniqueType.TOURNAMENT);
                return;
            case 9: // 每日排行
                _actEvtBase = _evtDailyRank != null ? _evtDailyRank : _evtDailyRank = new DailyRankEvent(nActNo);
                break;
            case 10: // 累積儲值
                _actEvtBase = _evtPayAccumulate != null ? _evtPayAccumulate : _evtPayAccumulate = new PayAccumulateEvent(nActNo);
                break;
            case 11: // 幸運寶箱
                _actEvtBase = _evtLuckyBox != null ? _evtLuckyBox : _evtLuckyBox = new LuckyBoxEvent(nActNo);
                break;
            case 12: // 撲滿
                if (!isCoinbankNormalCreat)
                {
                    cs_main.getInstance.getCsCBview.createView();
                    isCoinbankNormalCreat = true;
                }
                cs_main.getInstance.getCsCBview.DefaultUiValue = 0;
                cs_main.getInstance.getCsIAP.requestCoinBankPayment(true);
                return;
            case 14: // 魔王戰大廳
                _actEvtBase = _evtBossWar != null ? _evtBossWar : _evtBossWar = new BossWarEvent(nActNo);
                break;
            case 13: // 月卡
                _actEvtBase = _evtMonthlyCard != null ? _evtMonthlyCard : _evtMonthlyCard = new MonthlyCardEvent(nActNo);
                break;
            case 17: // 公會戰排行
                _actEvtBase = _evtUnionsBattleRank != null ? _evtUnionsBattleRank : _evtUnionsBattleRank = new UnionsBattleEvent(nActNo);
                break;
            case 18: // 登入活動(新手)
                // When no login bonus data exists for key 1, the first-time beginner window opens
                // and nothing is stored in the slot array.
                cs_LoginBonusBaseData bonusData = cs_main.getInstance.GetLoginBonusManager.GetLoginBonusData(1);
                if(null == bonusData)
                {
                    cs_main.getInstance.GetLoginBonusManager.FirstTimeToOpenBeginnerWnd();
                    return;
                }
                else
                {
                    _actEvtBase = _evtLoginBonusBeginner != null ? _evtLoginBonusBeginner : _evtLoginBonusBeginner = new LoginBonusBeginnerEvent(nActNo);
                }
                
                break;
            case 19: // 登入活動(活動)
                _actEvtBase = _evtLoginBonusActivity != null ? _evtLoginBonusActivity : _evtLoginBonusActivity = new LoginBonusActivityEvent(nActNo);
                break;
            case 21: // 拉霸彈珠活動
                _actEvtBase = _evtMarbles != null ? _evtMarbles : _evtMarbles = new MarblesEvent(nActNo);
                break;
            default:
                ErrorLog("Activity ID is Error, ActNo = " + nActNo);
                break;
        }
        _actEvtBase.Show();

        // GetEventByActNo and NewCharToOpenActUI poll this slot to find out that the popup exists.
        _aListActContentList[nActNo - 1] = _actEvtBase;
    }

    /// <summary>
    /// Ticks every stored event each time it is called; empty slots are skipped.
    /// </summary>
    public void FixedUpdate()
    {
        for (int i = 0; i < _aListActContentList.Length; ++i)
        {
            if (_aListActContentList[i] != null)
            {
                _aListActContentList[i].FixedUpdate();
            }
        }
    }

	public bool CheckActivityState(int nActNo)
	{
		bool isOpen = ActivityData.GetActStateFromID(nActNo);
		if (!isOpen)
			Log("Activity ID" + nActNo.ToString() + " is close.");

		return isOpen;
	}
	
	/// <summary>
	/// Destroys each cached event and sets it to null, so the next open builds a new one. It also
	/// destroys the coin bank view, then clears the slot array so FixedUpdate stops ticking the old
	/// events.
	/// </summary>
	public void DestoryActivityUI()
	{
        if (_evtBigWinCollect != null)
        {
            _evtBigWinCollect.Destroy();
            _evtBigWinCollect = null;
        } 

       	if (_evtTimeOffer != null)
        {
           	_evtTimeOffer.Destroy();
            _evtTimeOffer = null;
        } 
		
		if (_evtCoinbank != null)
		{
		   _evtCoinbank.Destroy();
		   _evtCoinbank = null;
		}

        if (_evtDailyQuest != null)
        {
           _evtDailyQuest.Destroy();
            _evtDailyQuest = null;
        }  

        if (_evtDailyWheel != null)
        {
            _evtDailyWheel.Destroy();
            _evtDailyWheel = null;
        } 

        if (_evtDailyBank != null)
        {
            _evtDailyBank.Destroy();
            _evtDailyBank = null;
        } 

        if (_evtLevelBank != null)
        {
            _evtLevelBank.Destroy();
            _evtLevelBank = null;
        } 

       	if (_evtDailyRank != null)
        {
         	_evtDailyRank.Destroy();
            _evtDailyRank = null;
        } 

        if (_evtPayAccumulate != null)
        {
            _evtPayAccumulate.Destroy();
            _evtPayAccumulate = null;
        } 

       	if (_evtLuckyBox != null)
        {
          	_evtLuckyBox.Destroy();
            _evtLuckyBox = null;
        }

        if (_evtBossWar != null)
        {
            _evtBossWar.Destroy();
            _evtBossWar = null;
        }

        if (_evtMonthlyCard != null)
        {
            _evtMonthlyCard.Destroy();
            _evtMonthlyCard = null;
        }

        // The coin bank view is destroyed whether or not it was created, and resetting the flag
        // makes cases 3 and 12 call createView again.
        cs_main.getInstance.getCsCBview.destoryUI();
        isCoinbankNormalCreat = false;

        if (_evtWheelCarnival != null)
        {
            _evtWheelCarnival.Destroy();
            _evtWheelCarnival = null;
        }
        
        if (_evtUnionsBattleRank != null)
        {
            _evtUnionsBattleRank.Destroy();
            _evtUnionsBattleRank = null;
        }

        if (_evtLoginBonusBeginner != null)
        {
            _evtLoginBonusBeginner.Destroy();
            _evtLoginBonusBeginner = null;
        }

        if (_evtLoginBonusActivity != null)
        {
            _evtLoginBonusActivity.Destroy();
            _evtLoginBonusActivity = null;
        }

        if (_evtMarbles != null)
        {
            _evtMarbles.Destroy();
            _evtMarbles = null;
        }

        Array.Clear(_aListActContentList, 0, _aListActContentList.Length);
	}
	
	public void CloseDailyRankLoading()
	{
		if (_evtDailyRank != null)
			_evtDailyRank.CloseLoadingObj();
	}
	
    public TimeOfferEvent getEvtTimeOffer
	{
		get{ return _evtTimeOffer;}
	}
	
	public CoinbankLimitEvent getEvtCoinbank
	{
		get{ return _evtCoinbank;}
	}
	
	public BigWinCollectEvent getEvtBigWinCollect
	{
		get{ return _evtBigWinCollect;}
	}

    public LoginBonusActivityEvent GetEvtLoginbonusActivity
    {
        get { return _evtLoginBonusActivity; }
    }
	
	public ActivityEventBase GetEventByActNo(int nActNo)
	{
		// Looks up only numbers from 1 to Length-1; for example, 21 reads slot 20. Any other
		// number returns null.
		if (nActNo > 0 && _aListActContentList.Length > nActNo)
		{
			return _aListActContentList[nActNo-1];
		}
		return null;
	}
	
	private bool CheckActivityID(int nActNo)
	{
		// Accepts numbers 1 to MAX inclusive, the same range the slot array can hold.
		if (nActNo > (int)ACTIVITY_NO.MAX || nActNo <= 0)
		{
			Log("[ Func: CheckActivityID ] 活動代碼不合理");
			return false;
		}
		return true;
	}

    #region LOG

    private void Log(string msg)
    {
        
    }

    private void ErrorLog(string msg)
    {
        // Error messages go to the Unity console with a fixed prefix, while Log messages are
        // dropped.
        Debug.LogError("[ ActivityMagager Error ] " + msg);
    }
    #endregion

    /// <summary>
    /// 指定之活動自動選擇開啟狀態，新加角遊戲第一次顯示。
    /// </summary>
    /// <param name="nActID">活動編號</param>
    public IEnumerator NewCharToOpenActUI(int nActID)
    {
        // Does nothing unless the activity is shown and its red dot is lit. After opening, it
        // polls every 0.25 seconds until the event is stored. For numbers 5 and 16 it then waits
        // until that wheel popup becomes visible and then until it is hidden again, so a caller
        // that yields on this coroutine resumes only after the player has closed that popup.
        if (ActivityData.GetActStateFromID(nActID))//活動開啟
        {
            ActivityStateObj stateObj = ActivityData.GetActivityStateObjFromID(nActID);
            if (stateObj.bRedDotEnable)//小紅點顯示
            {
                OpenActUIFromNo(nActID, 0);

                while (GetEventByActNo(nActID) == null)
                {
                    yield return new WaitForSeconds(0.25f);
                }

                if (nActID == 5)
                {
                    while(_evtDailyWheel == null ||_evtDailyWheel.IsNguiContentVisible()==false)
                    {
                        yield return new WaitForSeconds(0.25f);
                    }
                    if (_evtDailyWheel == null)
                    {
                        Debug.LogError("[_evtDailyWheel] _evtDailyWheel == null");
                    }
                    while (_evtDailyWheel.IsNguiContentVisible())
                    {
                        yield return new WaitForSeconds(0.25f);
                    }
                }
                else if(nActID == 16)
                {
                    while (_evtWheelCarnival == null || _evtWheelCarnival.IsNguiContentVisible() == false)
                    {
                        yield return new WaitForSeconds(0.25f);
                    }
                    while (_evtWheelCarnival.IsNguiContentVisible())
                    {
                        yield return new WaitForSeconds(0.25f);
                    }
                }
            }
        }
    }


    public bool IsCanShowBindMsg()
    {
        // Returns false only while the marbles popup exists and is visible.
        if (this._evtMarbles != null && this._evtMarbles.IsNguiContentVisible())
        {
            return false;
        }
        return true;
    }

    public void MarblesGM(object[] param)
    {
        // The parameters go to the marbles event only while its popup is visible; otherwise they
        // are ignored.
        if (this._evtMarbles != null && this._evtMarbles.IsNguiContentVisible())
        {
            this._evtMarbles.RunGM(param);
        }
    }

    #region 大廳登入主動選圖新程式碼
    private void InitializeCtors()
    {
        // Replaces any existing map; only activity 21 is registered here.
        _activityMaps = new Dictionary<int, ConstructorInfo>();
        AddActivityMap(21, typeof(MarblesEvent)); // 拉霸彈珠活動
    }

    private void AddActivityMap(int actId, Type activityClass)
    {
        // A number that is already registered is skipped without error, so the first class
        // registered for it stays.
        if (!_activityMaps.ContainsKey(actId))
        {
            // Throws InvalidOperationException for interfaces, structs or abstract types, for
            // classes not derived from ActivityEventBase, and for classes without a public
            // constructor taking one int.
            if (!activityClass.IsClass
               || activityClass.IsAbstract)
            {
                throw new InvalidOperationException(
                    string.Format("註冊[{0}]必須是class定義的類別",
                        activityClass.Name));
            }

            if (!typeof(ActivityEventBase).IsAssignableFrom(activityClass))
            {
                throw new InvalidOperationException(
                    string.Format("註冊[{0}]必須實作[ActivityEventBase]介面",
                        activityClass.Name));
            }

            ConstructorInfo ci = activityClass.GetConstructor(new Type[] { typeof(int) });
            if (ci == null)
            {
                throw new InvalidOperationException(
                    string.Format("註冊[{0}]必須有建構式",
                        activityClass.Name));
            }
            _activityMaps.Add(actId, ci);
        }
    }
    #endregion
}

/// <summary>
/// One activity's UI state: whether it is shown and how many red-dot items it has; bUpdate is not
/// set here.
/// </summary>
public class ActivityStateObj
{
    public int nActivityID;
    public bool bShow;
    public int nRedDotCount;
    public bool bRedDotEnable;
    public bool bUpdate;

    public ActivityStateObj(int nActivityID, bool bShow, int nRedDotCount)
    {
        this.nActivityID = nActivityID;
        this.bShow = bShow;
        this.nRedDotCount = nRedDotCount;

        CheckRedDotState();
    }

    /// <summary>
    /// A positive count lights the red dot and zero turns it off. A negative count leaves
    /// bRedDotEnable at its default false, since this runs only from the constructor. For example,
    /// a count of 3 gives true.
    /// </summary>
    private void CheckRedDotState()
    {
        if (nRedDotCount > 0)
        {
            bRedDotEnable = true;
        }
        else if (nRedDotCount == 0)
        {
            bRedDotEnable = false;
        }
    }
}
