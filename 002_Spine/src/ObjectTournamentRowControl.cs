/*
 * Builds and runs one tournament row in the lobby menu. On creation it reads the tournament's
 * configuration and lays out a strip of game table thumbnails, two per page. It also shows a
 * countdown clock and a time bar for the current round. The owning panel pushes round data through
 * updateContent and calls timeUpdate every frame, which counts _curTime down once per second and
 * drops back to pending() at zero. setPage and the Back/Next handlers share _curPage and slide the
 * table list's anchor sideways.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectTournamentRowControl : UIBaseObjectControl
{
    private ObjectTournamentRow _rowObj;
    /// <summary>
    /// Number of two-table pages, set in CreateTableList as the table count divided by two, rounded
    /// up.
    /// </summary>
    private int _maxPage;
    private int _curPage;
    private int _tournamentType;
    /// <summary>
    /// Seconds left in the round. -1 marks the pending state, which timeUpdate skips.
    /// </summary>
    private int _curTime = -1;
    /// <summary>
    /// Denominator for the time bar fraction. init replaces it with the configured run time for
    /// this tournament type.
    /// </summary>
    private int _maxRunTime = 9999;
    /// <summary>
    /// Collects frame deltas so the clock ticks once per second. updateContent sets it to 1 so the
    /// next timeUpdate ticks at once.
    /// </summary>
    private float _tempTime;
    /// <summary>
    /// Last values pushed by updateContent. The panel reads them back through WinnerScore and Prize
    /// to compute leader and rank prizes.
    /// </summary>
    private double _winnerScore;
    private double _prize;
    /// <summary>
    /// Receives this row's 1-based tournament type when the info button is clicked.
    /// </summary>
    private Action<int> _onClick;
    /// <summary>
    /// Only stores the type and callback. The prefab's buttons and tables are built later, when
    /// Create runs V_Create.
    /// </summary>
    public ObjectTournamentRowControl(GameObject parnet, int tournamentType, Action<int> onClick = null) : base(parnet, false)
    {
        _tournamentType = tournamentType;
        _onClick = onClick;
    }

    protected override string PrefabName { get { return "tournament/ObjectTournamentRow"; } }

    /// <summary>
    /// 物件本體
    /// </summary>
    public ObjectTournamentRow RowObj { get { return _rowObj; } }

    /// <summary>
    /// The panel sets DataType to 0 when TournamentClubData holds the leader and to 1 when
    /// TournamentPersonData does. The other property is left as it was.
    /// </summary>
    public cs_tournament_club_data TournamentClubData { get; set; }
    public cs_tournament_person_data TournamentPersonData { get; set; }

    public int DataType { get; set; }

    public double WinnerScore { get { return _winnerScore; } }

    public double Prize { get { return _prize; } }

    protected override void V_Create()
    {
        base.V_Create();
        // The base class loads the prefab into _uiObj, so the cast is only valid after
        // base.V_Create.
        _rowObj = (ObjectTournamentRow)_uiObj;

        _rowObj.ButtonInfo.AddEvent(OnClick);
        _rowObj.ButtonBack.AddEvent(OnClickBack);
        _rowObj.ButtonNext.AddEvent(OnClickNext);

        // init must run after the handlers are wired because it builds the table list and may
        // enable the paging buttons.
        init();
    }

    /// <summary>
    /// Resets labels to placeholder text and hides the list and paging buttons, which
    /// CreateTableList shows again once the tables exist.
    /// </summary>
    private void init()
    {
        _rowObj.SpriteTimeBar.fillAmount = 1f;
        _curPage = 0;
        int mapId = cs_xml_data.getInstance.getTournamentMap(_tournamentType);
        _rowObj.LabelGold.text = "0";
        _rowObj.LabelName.text = "NoName";
        _rowObj.LabelTitle.text = cs_xml_data.getInstance.getStr(499 + mapId); // 不同地區錦標賽會出現不同Title
        _rowObj.LabelClockSec.text = "0:00:00";
        _rowObj.LabelClockSecPending.gameObject.SetActive(false);
        // Must be read before CreateTableList, because that method ends with pending(), which
        // draws the bar against _maxRunTime.
        _maxRunTime = cs_xml_data.getInstance.getTournamentRunTime(_tournamentType);
        _rowObj.ObjectListAnchor.transform.parent.gameObject.SetActive(false);
        _rowObj.ButtonNext.gameObject.SetActive(false);
        _rowObj.ButtonBack.gameObject.SetActive(false);
        CreateTableList();

    }

    /// <summary>
    /// 取TABLE列表
    /// </summary>
    private void CreateTableList()
    {
        List<GameTableData> datas = new List<GameTableData>();
        // Each game kind is looked up by its index 0 to 7, and only a value of 1 includes that
        // game in this tournament.
        int isHasSlots = cs_xml_data.getInstance.getTournamentGame(_tournamentType, 0);
        int isHasBinggo = cs_xml_data.getInstance.getTournamentGame(_tournamentType, 1);
        int isHasHorseRace = cs_xml_data.getInstance.getTournamentGame(_tournamentType, 2);
        int isHasScratch = cs_xml_data.getInstance.getTournamentGame(_tournamentType, 3);
        int isHasBaccarat = cs_xml_data.getInstance.getTournamentGame(_tournamentType, 4);
        int isHasTigerVsDragon = cs_xml_data.getInstance.getTournamentGame(_tournamentType, 5);
        int isHasTripleRoll = cs_xml_data.getInstance.getTournamentGame(_tournamentType, 6);
        int isHasMemory3 = cs_xml_data.getInstance.getTournamentGame(_tournamentType, 7);

        // The lists start empty, so the loops below add nothing when slots or scratch are not
        // enabled.
        List<int> slotsType1 = new List<int>();
        List<int> scratchType1 = new List<int>();
        if (isHasSlots == 1)
        {
            slotsType1 = cs_xml_data.getInstance.getTournamentSlotsBetIdByType(_tournamentType);
        }

        if (isHasScratch == 1)
        {
            scratchType1 = cs_xml_data.getInstance.getTournamentScratchIdByType(_tournamentType);
        }

        // Slot tables are looked up by bet id and scratch tables by scratch id, while every other
        // game adds one fixed table entry.
        for (int i = 0; i < slotsType1.Count; i++)
        {
            datas.Add(DatasManager.Get<GameTableDatas>().GetData(slotsType1[i]));
        }

        for (int i = 0; i < scratchType1.Count; i++)
        {
            datas.Add(DatasManager.Get<GameTableDatas>().GetDataByScratchId(scratchType1[i]));
        }
        if (isHasBinggo == 1)
        {
            datas.Add(DatasManager.Get<GameTableDatas>().GetData(60000));
        }
        if (isHasHorseRace == 1)
        {
            // Including horse racing also sets a tournament flag on the shared horse racing object
            // as a side effect.
            cs_main.getInstance.getCsHorseRacing.IsTournament = true;
            datas.Add(DatasManager.Get<GameTableDatas>().GetData(80000));
        }
        if (isHasBaccarat == 1)
        {
            datas.Add(DatasManager.Get<GameTableDatas>().GetData(90001));
        }
        if (isHasTigerVsDragon == 1)
        {
            datas.Add(DatasManager.Get<GameTableDatas>().GetData(100001));
        }
        if (isHasTripleRoll == 1)
        {
            datas.Add(DatasManager.Get<GameTableDatas>().GetData(110001));
        }
        if (isHasMemory3 == 1)
        {
            datas.Add(DatasManager.Get<GameTableDatas>().GetData(120001));
        }
        // Sorting happens before placement, so the order in the configured sort string decides
        // which page each table lands on.
        SortTable(datas);
        
        for (int i = 0; i < datas.Count; i++)
        {
            // With an odd count the last table sits alone on the final page and is centred. For 5
            // tables, indices 0 to 3 go to x = -75, 75, 225, 375 and index 4 goes to 600, which
            // appears at x = 0 when page 2 shifts the anchor by -600.
            bool isCenter = false;
            if (datas.Count % 2 == 1 && i == datas.Count-1)
            {
                isCenter = true;
            }
            CreateTable(i, datas[i], isCenter);
        }

        // Example: 4 tables give 2 pages and 5 tables give 3.
        if (datas.Count % 2 == 0)
        {
            _maxPage = datas.Count / 2;
        }
        else
        {
            _maxPage = datas.Count / 2 + 1;
        }



        _rowObj.ObjectListAnchor.transform.parent.gameObject.SetActive(true);
        // The paging buttons appear only with several pages. setPage then hides whichever one
        // points past an end.
        if (_maxPage > 1)
        {
            _rowObj.ButtonNext.gameObject.SetActive(true);
            _rowObj.ButtonBack.gameObject.SetActive(true);
        }

        setPage(_curPage);
        pending();

    }

    // 這邊是用來做各個錦標賽桌名的排序功能
    private void SortTable(List<GameTableData> tables)
    {
        Dictionary<int, int> mapSortIndex = new Dictionary<int, int>();
        string sortstring = cs_xml_data.getInstance.getTournamentSortString(_tournamentType);
        string[] sortstringarray = sortstring.Split(',');
        for (int i = 0; i < sortstringarray.Length; i++)
        {
          var tableidIndex =  sortstringarray[i].Split(':');
          int tableid = int.Parse(tableidIndex[0]);
          int index = tableidIndex.Length > 1 ? int.Parse(tableidIndex[1]) : 0;
          mapSortIndex.Add(GameTableData.GameIdToId(tableid,index), i);
        }
        foreach (var iter in tables)
        {
            if (mapSortIndex.ContainsKey(iter.Id))
            {
                iter.SortId = mapSortIndex[iter.Id];
            }else
            {
                // Unlisted tables get 9999 and sort after every listed one. List.Sort is not
                // stable, so their order among themselves is not guaranteed.
                iter.SortId = 9999;
            }
        }

        tables.Sort((x, y) => x.SortId.CompareTo(y.SortId));
    }

    /// <summary>
    /// Each thumbnail is a child of the list anchor, scaled to 0.57, with its VIP lock icon and
    /// label enlarged 1.2 within it.
    /// </summary>
    private void CreateTable(int index, GameTableData data, bool isCenter)
    {
        ObjectSimpleTableControl objectSimpleTable = new ObjectSimpleTableControl(_rowObj.ObjectListAnchor);
        objectSimpleTable.Create().Show();
        objectSimpleTable.SetData(data);
        objectSimpleTable.SetScale(0.57f, 0.57f);
        objectSimpleTable.ObjSimpleTable.SpriteLockVipLevel.transform.localScale = new Vector2(1.2f, 1.2f);
        objectSimpleTable.ObjSimpleTable.LabelLockLevel.transform.localScale = new Vector2(1.2f, 1.2f);
        if (isCenter)
        {
            // Tables sit 150 apart. Pairs are shifted by -75 so the two tables of a page straddle
            // the anchor origin, and each page is 300 wide, which matches setPage's anchor steps.
            objectSimpleTable.SetPosition(index * 150, 0);
        }else
        {
            objectSimpleTable.SetPosition(-75 + index * 150, 0);
        }
        // Names the GameObject by table Id so each table can be found by name.
        objectSimpleTable.UIObj.name = "game_" + data.Id.ToString();
    }

    /// <summary>
    /// Clamps the page to 0..._maxPage-1 and moves the anchor -300 per page for pages 0, 1 and 2.
    /// It then hides Next on the last page and Back on the first, so with a single page both stay
    /// hidden.
    /// </summary>
    public void setPage(int page)
    {
        if (page < 0)
        {
            page = 0;
        }

        if (page > _maxPage - 1)
        {
            page = _maxPage - 1;
        }

        _rowObj.ButtonNext.gameObject.SetActive(true);
        _rowObj.ButtonBack.gameObject.SetActive(true);
        switch (page)
        {
            case 0:
                _rowObj.ObjectListAnchor.transform.localPosition = Vector3.zero;
                break;
            case 1:
                _rowObj.ObjectListAnchor.transform.localPosition = new Vector3(-300, 0, 0);
                break;
            case 2:
                _rowObj.ObjectListAnchor.transform.localPosition = new Vector3(-600, 0, 0);
                break;
        }
        _curPage = page;
        if (_curPage == _maxPage-1)
        {
            _rowObj.ButtonNext.gameObject.SetActive(false);
        }

        if (_curPage == 0)
        {
            _rowObj.ButtonBack.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 待機
    /// </summary>
    public void pending()
    {
        _curTime = -1;
        setTimeBar(0, _maxRunTime);
        _rowObj.LabelClockSec.transform.gameObject.SetActive(false);
        _rowObj.LabelClockSecPending.transform.gameObject.SetActive(true);
        _rowObj.LabelClockSecPending.text = string.Format(GMethod.getLocalizeString("285"));
    }

    /// <summary>
    /// 設定底色
    /// </summary>
    public void setBgTheme()
    {
        switch (_tournamentType)
        {
            case 1://green
                _rowObj.SpriteFlag.color = ColorEx.GetColorFromRGB(0, 255, 0);
                break;
            case 2://blue
                _rowObj.SpriteFlag.color = ColorEx.GetColorFromRGB(0, 65, 255);
                break;
            case 3://red
                _rowObj.SpriteFlag.color = ColorEx.GetColorFromRGB(255, 0, 0);
                break;
        }
    }

    /// <summary>
    /// Swaps the pending label for the clock and shows the prize as cash text. It shows the leader
    /// name, or two configured strings joined without a space in Chinese and Simplified and with a
    /// space otherwise. It stores score and prize for the panel. A sec of 0 returns the row to
    /// pending instead of starting the countdown.
    /// </summary>
    public void updateContent(double prize, int sec, string name, double wScore)
    {
        if (!_rowObj.LabelClockSec.transform.gameObject.activeSelf)
        {
            _rowObj.LabelClockSec.transform.gameObject.SetActive(true);
        }
        if (_rowObj.LabelClockSecPending.transform.gameObject.activeSelf)
        {
            _rowObj.LabelClockSecPending.transform.gameObject.SetActive(false);
        }

        _rowObj.LabelGold.text = "$ " + GMethod.conversionCashPoint(prize);
        if (name != string.Empty)
        {
            if (Localization.language == "Chinese" || Localization.language == "Simplified")
            {
                _rowObj.LabelName.text = name;
            }
            else
            {
                _rowObj.LabelName.text = name;
            }
        }
        else
        {
            if (Localization.language == "Chinese" || Localization.language == "Simplified")
            {
                _rowObj.LabelName.text = cs_xml_data.getInstance.getStr(470) + cs_xml_data.getInstance.getStr(464);
            }
            else
            {
                _rowObj.LabelName.text = cs_xml_data.getInstance.getStr(470) + " " + cs_xml_data.getInstance.getStr(464);
            }
        }

        _winnerScore = wScore;
        _prize = prize;
        _tempTime = 1;
        if (sec != 0)
        {
            _curTime = sec;
        }
        else
        {
            this.pending();
        }

    }

    /// <summary>
    /// 設定進度條
    /// </summary>
    private void setTimeBar(float cur, float max)
    {
        float per = cur / max;
        _rowObj.SpriteTimeBar.fillAmount = per;
        if (per < 0.33f)
        {
            _rowObj.SpriteTimeBar.color = ColorEx.GetColorFromRGB(255, 66, 176);
        }
        else if (per < 0.66f)
        {
            _rowObj.SpriteTimeBar.color = ColorEx.GetColorFromRGB(255, 228, 142);
        }
        else if (per <= 1f)
        {
            _rowObj.SpriteTimeBar.color = ColorEx.GetColorFromRGB(43, 240, 41);
        }

    }

    /// <summary>
    /// 更新時間
    /// </summary>
    public void timeUpdate()
    {
        if (_curTime < 0)
        {
            return;
        }

        _tempTime += Time.deltaTime;
        if (_tempTime >= 1f)
        {
            _tempTime = 0f;
            if (_curTime >= 1)
            {
                setTimeBar(_curTime, _maxRunTime);
                _rowObj.LabelClockSec.text = GMethod.getTimeFromSec(_curTime);
                _curTime--;
            }
            else
            {
                this.pending();
            }
        }
    }

    private void OnClick(GameObject button)
    {
        if (_onClick != null)
        {
            _onClick(_tournamentType);
        }
    }

    private void OnClickNext(GameObject button)
    {
        // The pre-increment changes _curPage before setPage, and setPage's clamp pulls it back
        // into range and writes the final value.
        setPage(++_curPage);
    }

    private void OnClickBack(GameObject button)
    {
        setPage(--_curPage);
    }
}
