/*
 * Builds and runs a rotating ad carousel inside a lobby panel. It gathers ad entries from two
 * sources, sorts them by their ad sort key and keeps only those matching the player's region, app
 * target, login type and level. It then creates one image and one page-indicator point for each
 * kept ad, with only the first image visible. Page changes come from a one-second timer, point
 * taps or horizontal drags, and all of them go through MoveAD. MoveAD tweens the panel clip and
 * the scroll view, and OnTweenToADComplete restores both afterwards. The shared fields nPage and
 * nPervTmpPage track the current and outgoing page.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Timers;
using Holoville.HOTween;

public class PanelAdShow
{

    public const string AD_NAME_PREFIX = "AD_NAME_PREFIX_";

    /// <summary>
    /// Mask width used as the slide distance: the incoming image sits at +311, and the scroll view
    /// moves to -313.
    /// </summary>
    private const int PANEL_MASK_WIDTH = 311;
    /// <summary>
    /// The indicator points are spread evenly over this width, starting from POINT_LEFT_X.
    /// </summary>
    private const int POINT_TOTAL_WIDTH = 280;
    private const int POINT_LEFT_X = -140;
    /// <summary>
    /// Automatic rotation happens after this many onSec ticks without a page move.
    /// </summary>
    private const int CHANGE_AD_SEC = 3;
    private const float AD_TWEEN_TO_SEC = 0.3f;
    /// <summary>
    /// PERV places the incoming image at +311, and NEXT places it at -313.
    /// </summary>
    private const int MOVE_TYPE_PERV = 1;
    private const int MOVE_TYPE_NEXT = 2;

    private GameObject _selectTable;
    private GameObject _pnADObj;
    private GameObject _scrollView;
    private GameObject _scrollContnet;
    private UIPanel _scrollViewPanel;

    private List<ActivityDataXml> _adData;
    private List<ActivityDataXml> _adCanShowData;
    private ScrollItemPoint[] _aScrollItemPoint;
    private GameObject[] _aADImage;


    private int _adNum;
    private cs_player_self_data _cs_player_self_data;
    /// <summary>
    /// Sum of drag x deltas since the last release; OnPress reads it to choose the slide direction.
    /// </summary>
    private int nDragMoveX;

    private PELMEVOTimer _timer;
    /// <summary>
    /// Seconds counted since the last MoveAD call, which resets it.
    /// </summary>
    private int _nTimer;
    /// <summary>
    /// Set while the carousel is pressed or hidden, so onSec stops counting.
    /// </summary>
    private bool bTimerStop;
    private int nPage;
    /// <summary>
    /// Page being slid away from; it stays active until the tween completes.
    /// </summary>
    private int nPervTmpPage;

    public PanelAdShow(GameObject pnADObj, GameObject selectTable)
    {
        _pnADObj = pnADObj;
        _selectTable = selectTable;

        Init();
    }

    public ScrollItemPoint[] GetScrollItemPointArray{
        get{ return _aScrollItemPoint;}
    }

    public int GetAdNum{
        get{ return _adNum;}
    }

    public void Init()
    {
        _scrollView = GMethod.bindGameObject(_pnADObj, "Scroll_menu");
        _scrollViewPanel = _scrollView.GetComponent<UIPanel>();
        _scrollContnet = GMethod.bindGameObject(_pnADObj, "Scroll_menu/content");

        _adData = new List<ActivityDataXml>();
        // _adData keeps every ad, including ones filtered out below, and OnAdClick searches this
        // full list.
        _adData.AddRange(cs_xml_data.getInstance.GetAdShowList());
        _adData.AddRange(ActivityData.GetOnlyADData());

        _cs_player_self_data = cs_player_self_data.getInstance;

        CreateAdContent();
    }

    private void CreateAdContent()
    {
        // With no ads, the arrays and _adCanShowData stay null and no timer is created.
        if(_adData == null || _adData.Count == 0)
            return;

        _adNum = _adData.Count;

        // Sorting ascending by getADSort sets the display order, and the filter loop keeps that
        // order.
        _adData.Sort((ActivityDataXml x, ActivityDataXml y) =>
        {
            return x.getADSort.CompareTo(y.getADSort);
        });
        _adCanShowData = new List<ActivityDataXml>();
        int i = 0;
        for(i=0; i<_adData.Count; i++)
        {
            ActivityDataXml addata = _adData[i];
            // An ad is shown only if it passes all four checks: region, app target, login type and
            // main level.
            if (addata.isInThisLoc(_cs_player_self_data.Iso3166Code))
            {
                if (addata.isInThisAppType(GameConfig.OPEN_TARGET)){
                    if (addata.isInThisLoginType(_cs_player_self_data.WebType)){
                        if (addata.isInThisLevel(_cs_player_self_data.full_show_info.main_level)){
                            _adCanShowData.Add(addata);
                        }
                    }
                }
            }
        }

        _aScrollItemPoint = new ScrollItemPoint[_adCanShowData.Count];
        _aADImage = new GameObject[_adCanShowData.Count];

        for (i= 0; i<_adCanShowData.Count; i++)
        {
            GameObject prefab = ResourcesBundleLoader.Load("_prefab/ngui/lobby/adImage", typeof(GameObject)) as GameObject;
            GameObject adobj = (GameObject)GameObject.Instantiate(prefab);
            adobj.transform.parent = _scrollContnet.transform;
            adobj.transform.localPosition = Vector3.zero;
            adobj.transform.localScale = Vector3.one;
            // The object name is the prefix followed by the ad ID.
            adobj.name = AD_NAME_PREFIX + _adCanShowData[i].getID.ToString();
            adobj.GetComponent<FenmeRel_ForwardEvents>().panelGameobj = _selectTable;
            _aADImage[i] = adobj;

            // Only the final image's download is flagged as the last one.
            bool isCompleteToLoadingAD = (i + 1 == _adCanShowData.Count) ? true : false;
            DownloadAdImage(_adCanShowData[i].getADName, adobj, isCompleteToLoadingAD);

            _aScrollItemPoint[i] = new ScrollItemPoint(i);
            _aScrollItemPoint[i].SetPanelGameObject(_selectTable);
            _aScrollItemPoint[i].GetContent.transform.parent = _pnADObj.transform;
            // Example with 4 ads: the gap is 280/5 = 56, so the points sit at x = -84, -28, 28 and
            // 84.
            _aScrollItemPoint[i].GetContent.transform.localPosition = new Vector2(SetGapX(_adCanShowData.Count, i), -485);
            _aScrollItemPoint[i].GetContent.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            // The first point starts filled because nPage starts at 0.
            if (i==0)
                _aScrollItemPoint[i].SetFull();
        }
//        hide all ad images except the first one
        for (i=0; i<_aADImage.Length; i++)
        {
            _aADImage[i].SetActive(false);
            if (i==0)
                _aADImage[0].SetActive(true);
        }

        // With one ad or none there is no timer, so nothing rotates.
        if (_adCanShowData.Count <= 1)
            return;

        _timer = new PELMEVOTimer();
        _timer.Elapsed += new ElapsedEventHandler(onSec);
        _timer.Interval = 1000;
        _timer.Enabled = true;
        _timer.Start();
    }

    /// <summary>
    /// Picks a slide direction, treating the pages as a ring. Example with 4 ads: from page 3,
    /// tapping 0 uses PERV; from page 0, tapping 3 uses NEXT; otherwise a higher index uses PERV
    /// and a lower one uses NEXT.
    /// </summary>
    public void OnPointClick(int index)
    {
        int type = 0;
//use the pagin model to count
        if (index == 0 && nPage == _adCanShowData.Count -1) {
            type = MOVE_TYPE_PERV;
        }else if (index == _adCanShowData.Count -1 && nPage == 0) {
            type = MOVE_TYPE_NEXT;
        }else if (index > nPage) {
            type = MOVE_TYPE_PERV;
        }else{
            type = MOVE_TYPE_NEXT;
        }

        MoveAD(index, type);
    }

    private void OnTweenToChangeAD()
    {
        // After the last page, rotation wraps back to page 0.
        int nextPage = nPage + 1;

        if (nextPage > _adCanShowData.Count - 1)
        {
            nextPage = 0;
        }
        MoveAD(nextPage, MOVE_TYPE_PERV);
    }

    public void onSec(object source, ElapsedEventArgs e)
    {
        if (bTimerStop)
            return;

        _nTimer ++;
        // Fires on every third tick. Because MoveAD zeroes _nTimer, a manual move restarts the
        // count.
        if (_nTimer % CHANGE_AD_SEC == 0){
            OnTweenToChangeAD();
            return;
        }
    }

    private int SetGapX(int count, int index)
    {
        // A single point is centred at x = 0.
        switch (count)
        {
            case 1:
                return 0;
            default:
                int gapX = POINT_TOTAL_WIDTH / (count + 1);
                return POINT_LEFT_X + ((index + 1) * gapX);
        }
    }

    /// <summary>
    /// Sorts the given list in place by getADSort and returns the IDs in that order.
    /// </summary>
    private List<int> SortAdShowList(List<ActivityDataXml> listActDataObj)
    {
        List<int> listAdIndex = new List<int>();

        listActDataObj.Sort(
            (ActivityDataXml x, ActivityDataXml y) =>
        {
            return x.getADSort.CompareTo(y.getADSort);
        });

        foreach(ActivityDataXml temp in listActDataObj)
        {
            listAdIndex.Add(temp.getID);
        }

        return listAdIndex;
    }


    private void DownloadAdImage(string imgName, GameObject root, bool isLastImage = false)
    {
        int loginVer = cs_xml_data.getInstance.getVer("announce.xml");
        // Passes the image name, the target object and the last-image flag to the web service.
        cs_main.getInstance.getCsWS.GetLobbyAdImage(imgName, root , isLastImage);
    }

    private void MoveAD(int index, int type)
    {	
        // The countdown resets even when the requested page is already showing.
        _nTimer = 0;
        if (index == nPage)
            return;
        int currPointX = 0;
        int prevPointX = 0;
        switch(type)
        {
            case MOVE_TYPE_PERV:
                currPointX = PANEL_MASK_WIDTH;      //311
                prevPointX = -PANEL_MASK_WIDTH - 2;   //-313
            break;

            case MOVE_TYPE_NEXT:
                currPointX = -PANEL_MASK_WIDTH - 2;   //-313
                prevPointX = PANEL_MASK_WIDTH;      //311
            break;
        }

        // The indicator points switch over before the tween starts.
        GetScrollItemPointArray[index].SetFull();
        GetScrollItemPointArray[nPage].SetEmpty();

        // The outgoing page is recorded before nPage changes, so SetADOtherEnable keeps both
        // images active during the slide.
        nPervTmpPage = nPage;
        _aADImage[index].transform.localPosition = new Vector3(currPointX, 0, 0);
       _aADImage[index].SetActive (true);
 
        SetADOtherEnable(index);

        TweenParms prams = new TweenParms();
        // The clip offset slides toward the incoming image while the scroll view moves the
        // opposite way, over 0.3 seconds.
        prams.Prop("clipOffset", new Vector2(currPointX, 97));
        prams.Ease(EaseType.Linear);
        prams.OnComplete(OnTweenToADComplete);
        HOTween.To(_scrollViewPanel , AD_TWEEN_TO_SEC, prams);

        TweenParms prams2 = new TweenParms();
        prams2.Prop("localPosition", new Vector3(prevPointX, _scrollView.transform.localPosition.y, _scrollView.transform.localPosition.z));
        prams2.Ease(EaseType.Linear);
        HOTween.To(_scrollView.transform , AD_TWEEN_TO_SEC, prams2);

        // nPage updates immediately, not when the tween completes, so the timer or a drag during
        // the slide works from the new page.
        nPage = index;
    }

    /// <summary>
    /// Deactivates every image except the target page and the outgoing page.
    /// </summary>
    private void SetADOtherEnable(int index)
    {
        for (int i=0; i< _aADImage.Length; i++){
            if (i == index || i == nPervTmpPage)
                _aADImage[i].SetActive (true);
            else
                _aADImage[i].SetActive (false);
        }
    }

    /// <summary>
    /// Returns the new image to the origin, hides the outgoing one and resets the clip offset to
    /// (0, 97) and the scroll view x to -2. This restores the base that the next MoveAD offsets are
    /// measured from.
    /// </summary>
    private void OnTweenToADComplete()
    {
        _aADImage[nPage].transform.localPosition = Vector3.zero;
        _aADImage[nPervTmpPage].SetActive (false);
        
        _scrollViewPanel.clipOffset = new Vector2(0, 97);
        _scrollView.transform.localPosition = new Vector3(-2, _scrollView.transform.localPosition.y, _scrollView.transform.localPosition.z);
    }

    /// <summary>
    /// Finds the ad by ID in the unfiltered list; if IDs repeat, the last match wins.
    /// </summary>
    public void OnAdClick(int index)
    {
		ActivityDataXml activityDataXml = null;
        for(int i=0; i<_adData.Count; i++)
        {
            if(_adData[i].getID == index)
            {
				activityDataXml = _adData[i];
			}
        }
		if(activityDataXml == null)
		{
			Debug.Log("找不到此ID外調, ID : " + index);
			return;
		}

		switch(activityDataXml.getADType)
		{
			//超連結
			case 0:
			// Type 0 takes no action here.
			break;

			//進入遊戲區
			case 1:
				int goToAreaIndex = activityDataXml.getParam1;
				int goToAreaMainIndex = activityDataXml.getParam2;
				
				GMethod.tryJoinGameAreaActivity(goToAreaIndex, goToAreaMainIndex);
			break;

			//進入活動
			case 2:
				// The ad ID is passed as the activity number, and ID 0 is skipped.
				if(index != 0)
					cs_main.getInstance.getActivityMng.OpenActUIFromNo(index, 1);
			break;

            //金鎖賽
            case 3:
                // Sends the tournament request before opening the tournament menu.
                cs_net_sender.getInstance.sendClientAction((uint)PROTOCOL.MSGREQUESTTOURNAMENT, 0, 0);
                cs_lobby_main.getInstance.ShowTournamentMenu();
            break;
		}
    }
    /// <summary>
    /// Pressing pauses automatic rotation and releasing resumes it. A release after more than 2
    /// units of rightward drag goes to the previous page, and more than 2 units leftward goes to
    /// the next; both wrap around.
    /// </summary>
    public void OnPress(GameObject pnDragArea, bool state)
    {
        if (!state)
        {
            bTimerStop = false;
            int newPage = nPage;
            if (nDragMoveX > 2)
            {//dragMove to right
                newPage --;
                if (newPage < 0 ){
                    newPage = _adCanShowData.Count - 1;
                }
                MoveAD(newPage,MOVE_TYPE_NEXT);
            }
            else if (nDragMoveX < -2)
            {//dragMove to left
                newPage ++;
                if (newPage > _adCanShowData.Count - 1) {
                    newPage = 0;
                }
                MoveAD(newPage,MOVE_TYPE_PERV);
            } else{
                return;
            }
            nDragMoveX = 0;

        }
        else
        {
            bTimerStop = true;
        }
    }
    public void OnDrag(GameObject pnDragArea, Vector2 loc)
    {
        // The drag delta is truncated to an int before it is added.
        nDragMoveX += (int)loc.x;
    }

    public void Hide()
    {
        _pnADObj.SetActive(false);
        // The timer itself keeps running; onSec just ignores ticks while this flag is set.
        bTimerStop = true;

    }

    public void Show()
    {
        _pnADObj.SetActive(true);
        bTimerStop = false;
    }


    public void OnDestroy()
    {
        // The timer exists only when more than one ad was showable.
        if(_timer != null)
        {
            _timer.Stop();
        }
    }
}
