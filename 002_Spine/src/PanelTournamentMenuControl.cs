/*
 * Controls the tournament lobby panel. On creation it builds one area control and one row control
 * per PointAreas entry, then reacts to tournament and lobby-table notifications. TOURNAMENT_INFO
 * pushes prize, remaining time and leader into the matching row and area. TOURNAMENT_USERINFO
 * fills the detail view, computing prizes from the row's stored Prize and per-rank configured
 * rates, and TOURNAMENT_RANKINFO refills the ranking list. Update advances every row clock each
 * frame and re-requests data every 10 seconds. SwitchAreaInfo decides which single row sits beside
 * the detail view.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelTournamentMenuControl : UIBasePanelControl
{
    /// <summary>
    /// 彩金的比例是固定放xml大廳系統初始,[TOURNAMENT_SYSTEM]
    /// </summary>
    private const float PRIZE_RATE = 0.0001f;

    /// <summary>
    /// Page ids checked by gotoPage, which accepts only values 0 to RANKING.
    /// </summary>
    public const int TOURNAMENTS = 0;
    public const int INFORMATION = 1;
    public const int RANKING = 2;

    /// <summary>
    /// 最多有幾個錦標賽
    /// </summary>
    private const int MAX_TOURNAMENT_ROW_NUM = 3;

    /// <summary>
    /// 錦標賽桌子種類:綠色
    /// </summary>
    public const int TYPE_GREEN = 1;
    /// <summary>
    /// 錦標賽桌子種類:藍色
    /// </summary>
    public const int TYPE_BLUE = 2;
    /// <summary>
    /// 錦標賽種類:紅色
    /// </summary>
    public const int TYPE_RED = 3;

    #region class param
    private ObjectTournamentDetailControl _objectDetail;
    private ObjectTournamentInfoControl _objectInfo;
    /// <summary>
    /// Rows keyed by 0-based index. A row's tournament type is its key plus 1.
    /// </summary>
    private readonly Dictionary<int, ObjectTournamentRowControl> _tournament_buf = new Dictionary<int, ObjectTournamentRowControl>();
    /// <summary>
    /// Area controls kept in the same order as the row keys, so _objectAreas[i] and
    /// _tournament_buf[i] describe one tournament.
    /// </summary>
    private List<ObjectTournamentAreaControl> _objectAreas = new List<ObjectTournamentAreaControl>();
    private GameObject _label_Ranking;
    private GameObject _label_Name;
    private GameObject _label_Score;
    private GameObject _label_Money;
    private GameObject _label_Description;
    private PanelTournamentMenu _tournamentMenu;
    private int _current_page = -1;
    /// <summary>
    /// 0-based index of the area shown in the detail view, -1 before any selection. Server requests
    /// send it plus 1.
    /// </summary>
    private int _current_area = -1;
    /// <summary>
    /// Collects frame time for the 10-second polling in Update.
    /// </summary>
    private float _timerforUpdate;
    #endregion

    /// <summary>
    /// 排行榜資料
    /// </summary>
    private cs_tournament_rank_data[] _rankDatas = new cs_tournament_rank_data[0];

    /// <summary>
    /// Registering with both subjects makes V_OnNguiBridge receive tournament and lobby-table
    /// notifications.
    /// </summary>
    public PanelTournamentMenuControl() : base(false, false)
    {
        AttachObesrvCb(TournamentObs.Instance);
        AttachObesrvCb(LobbyTableObs.Instance);
    }

    protected override string PrefabName
    {
        get { return "tournament/PanelTournamentMenu"; }
    }

    /// <summary>
    /// 移動式物件
    /// </summary>
    protected override UIVisibleType VisibleType
    {
        get
        {
            return UIVisibleType.Move;
        }
    }

    protected override void V_Create()
    {
        base.V_Create();
        _tournamentMenu = (PanelTournamentMenu)_uiObj;
        _tournamentMenu.ButtonPageInformaion.AddEvent(OnClickOpenInfo);
        _tournamentMenu.ButtonPageRank.AddEvent(OnClickOpenRank);
        _tournamentMenu.ButtonCloseRanking.AddEvent(OnClickCloseRank);
        _tournamentMenu.RankScrollView.onItemCreate = CreateRankRow;

        _tournamentMenu.LabelRanking.text = cs_xml_data.getInstance.getStr(472);
        _tournamentMenu.LabelName.text = cs_xml_data.getInstance.getStr(473);
        _tournamentMenu.LabelScore.text = cs_xml_data.getInstance.getStr(451);
        _tournamentMenu.LabelMoney.text = cs_xml_data.getInstance.getStr(450);
        _tournamentMenu.LabelDescription.text = cs_xml_data.getInstance.getStr(469);

        for (int i = 0; i < _tournamentMenu.PointAreas.Length; i++)
        {
            // Area callbacks pass their 0-based index, while row callbacks pass the 1-based type
            // and subtract 1, so both reach SwitchAreaInfo with the same index.
            ObjectTournamentAreaControl objectTournamentArea = new ObjectTournamentAreaControl(_tournamentMenu.PointAreas[i], i
                , (index) => SwitchAreaInfo(index));
            objectTournamentArea.Create().Show();
            objectTournamentArea.ShowDefaultFace(i);
            _objectAreas.Add(objectTournamentArea);
        }

        for (int i = 0; i < _tournamentMenu.PointAreas.Length; i++)
        {
            var _object = new ObjectTournamentRowControl(_tournamentMenu.ObjectTournamentsPage, i + 1, (index) => SwitchAreaInfo(index - 1));
            _object.Create().Show();
            // Rows are spaced 440 apart, giving x = -440, 0 and 440 for three rows.
            _object.SetPosition(-440 + 440 * i, -180f);
            _object.setBgTheme();
            _tournament_buf.Add(i, _object);
        }
        _tournamentMenu.SetOrder(DefNguiOrder.TOURNAMENT_MENU);

        gotoPage(TOURNAMENTS);
    }

    /// <summary>
    /// Scroll view item factory. Each call creates a new rank row control and hands its transform
    /// to the view.
    /// </summary>
    private Transform CreateRankRow(Transform parent)
    {
        var row = new ObjectTournamentRankRowControl(parent.gameObject);
        row.Create().Show();
        return row.UIObj.transform;
    }

    void UpdateRankRowData(ObjectTournamentRankRow obj, int index)
    {
        // Skips indices past the data, so items left over from a longer list are not refreshed.
        if (index < _rankDatas.Length)
        {
            ((ObjectTournamentRankRowControl)obj.UIControl).SetData(_rankDatas[index], index);
        }    
    }

    /// <summary>
    /// The info view is created on first use and reused afterward. V_Destroy disposes it.
    /// </summary>
    private void OpenInfo()
    {
        if (_objectInfo == null)
        {
            _objectInfo = new ObjectTournamentInfoControl(_tournamentMenu.PointInfo);
            _objectInfo.Create();
        }

        _objectInfo.Show();
    }

    private void OnClickOpenInfo(GameObject button)
    {
        OpenInfo();
    }

    private void OnClickOpenRank(GameObject button)
    {
        // Requests ranking data and switches pages at once. The list is filled later, when
        // TOURNAMENT_RANKINFO arrives.
        cs_net_sender.getInstance.sendClientAction(41u, 2, 0);
        gotoPage(RANKING);
    }

    private void OnClickCloseRank(GameObject button)
    {
        _tournamentMenu.ObjectTournamentRankPage.SetActive(false);
        gotoPage(TOURNAMENTS);
    }

    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.TOURNAMENT)
        {
            switch (notify_kind)
            {
                case (int)TournamentObs.Notify_kind.TOURNAMENT_INFO:
                    {
                        // args[0] is the 1-based tournament type, converted here to the row key.
                        int type = (int)args[0] - 1;
                        double prize = (double)args[1];
                        int sec = (int)args[2];
                        double wScore = (double)args[3];
                        int dataType = (int)args[4];
                        // DataType is stored before the branches so setDetailofArea later knows
                        // whether club or person data applies.
                        _tournament_buf[type].DataType = dataType;
                        switch (dataType)
                        {
                            case 0:
                                cs_tournament_club_data clubData = (cs_tournament_club_data)args[5];
                                _tournament_buf[type].updateContent(prize, sec, clubData.ShowClubName, wScore);
                                _tournament_buf[type].TournamentClubData = clubData;
                                _objectAreas[type].ShowClubFlag(clubData.ShowClubBanner, clubData.ShowClubPattern, (uint)clubData.ShowClubColor);
                                break;
                            case 1:
                                cs_tournament_person_data personData = (cs_tournament_person_data)args[5];
                                // Person data may be null. The row then gets an empty name and
                                // shows its fallback text, and the area shows its default face.
                                _tournament_buf[type].updateContent(prize, sec, personData != null ? personData.ShowName : string.Empty, wScore);
                                _tournament_buf[type].TournamentPersonData = personData;
                                if (personData != null)
                                {
                                    _objectAreas[type].ShowFace(personData);
                                }else
                                {
                                    _objectAreas[type].ShowDefaultFace(type);
                                }                                
                                break;
                        }
                        break;
                    }
                case (int)TournamentObs.Notify_kind.TOURNAMENT_USERINFO:
                    {
                        // Here type stays 1-based for the configuration lookups, and the rows are
                        // reached with type - 1.
                        int type = (int)args[0];
                        int rank = (int)args[1];
                        int flag = (int)args[2];
                        double prize = (double)args[3];
                        double wScore = (double)args[4];
                        string clubName = (string)args[5];

                        cs_tournament_prize_xml[] personList = cs_xml_data.getInstance.getTournamentPrizeData(type);
                        // When the configured tournament type is 0 and the player belongs to a
                        // club (club_id non-zero), the player's own club title replaces the
                        // received name.
                        if (cs_xml_data.getInstance.getTournamentType(type) == 0)
                        {
                            SelfClubInfo myClub = cs_main.getInstance.getCC.myClub;
                            if (myClub.club_id != 0U)
                            {
                                clubName = myClub.title;
                            }
                        }

                        // 計算首獎彩金
                        float rate = cs_xml_data.getInstance.getTournamentPrizeByRank(1, type) * PRIZE_RATE;
                        // Example: a configured rate of 5000 gives 0.5, so a row prize of 1234.6
                        // yields 617.3, which is rounded to 617. Amounts of 1000 or more keep
                        // their decimals.
                        double maxPrize = _tournament_buf[type - 1].Prize * rate;
                        if (maxPrize < 1000) maxPrize = Mathf.Round((float)maxPrize);
                        // setDetailofArea reads the row at _current_area, and _objectDetail must
                        // exist. SwitchAreaInfo sets both before sending the request that leads
                        // here.
                        setDetailofArea(_current_area, maxPrize);

                        // Only ranks 1 to 100 get their own prize figure. Rank 0 or anything above
                        // 100 shows 0.
                        if (rank <= 100 && rank != 0)
                        {
                            // 計算獲勝獎金
                            float selfRate = cs_xml_data.getInstance.getTournamentPrizeByRank(rank, type) * PRIZE_RATE;
                            double selfMaxPrize = _tournament_buf[type - 1].Prize * selfRate;
                            if (selfMaxPrize < 1000) selfMaxPrize = Mathf.Round((float)selfMaxPrize);
                            _objectDetail.UpdatePlayerInfo(rank, flag, prize, wScore, clubName, selfMaxPrize);
                        }else
                        {
                            _objectDetail.UpdatePlayerInfo(rank, flag, prize, wScore, clubName, 0);
                        }

                        _objectDetail.Show();
                        break;
                    }
                case (int)TournamentObs.Notify_kind.TOURNAMENT_RANKINFO:
                    {
                        int total = (int)args[0];
                        cs_tournament_rank_data[] rankDatas = (cs_tournament_rank_data[])args[1];
                        updateRankInfo(total, (cs_tournament_rank_data[])args[1]);
                        break;
                    }
            }
        }

        // An escape or notification 1034 hides the panel. Notification 1012 marks the tournament
        // house, requests fresh tournament info and shows the panel.
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                case (int)LobbyTableObs.Notify_kind.ESCAPE:
                case 1034:
                    Leave();
                    break;
                case 1012:
                    cs_main.getInstance.NowHouse = DefGameHouse.Tournament;
                    cs_net_sender.getInstance.sendClientAction(41u, 0, 0);
                    Show();
                    break;
            }
        }
    }

    /// <summary>
    /// 離開
    /// </summary>
    private void Leave()
    {
        Hide(false);
    }

    /// <summary>
    /// Showing always returns to the list page and registers for escape handling. Hiding triggers
    /// the discount purchase check and unregisters.
    /// </summary>
    protected override void V_PostVisible(bool isVisible, object[] param)
    {
        if (isVisible)
        {
            gotoPage(TOURNAMENTS);
            EscapeManager.Instance.Register(this);
        }
        else
        {
            DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_3);
            EscapeManager.Instance.Unregister(this);
        }
    }

    protected override void V_Destroy()
    {
        base.V_Destroy();
        // Info and detail views are created lazily, so either may still be null here.
        if (_objectInfo != null)
        {
            _objectInfo.Destroy();
        }

        if (_objectDetail != null)
        {
            _objectDetail.Destroy();
        }

    }

    
    /// <summary>
    /// Every row clock advances each frame. The poll timer subtracts 10 rather than resetting, so
    /// 10.02 leaves 0.02 and the 10-second rhythm holds. The detail request is sent only while the
    /// detail view is visible.
    /// </summary>
    public void Update()
    {
        for (int i = 0; i < MAX_TOURNAMENT_ROW_NUM; i++)
        {
            _tournament_buf[i].timeUpdate();
        }

        _timerforUpdate += Time.deltaTime;
        if (_timerforUpdate > 10)
        {
            _timerforUpdate -= 10;
            cs_net_sender.getInstance.sendClientAction(41u, 0, 0);
            if (_objectDetail != null && _objectDetail.Visible)
            {
                cs_net_sender.getInstance.sendClientAction(41u, 1, _current_area + 1);
            }
        }
    }

    /// <summary>
    /// hideAllPage disables the page button colliders and hides everything, and they are enabled
    /// again only after a valid page is laid out. The list page also resets every row to its first
    /// table page and restores the full row layout.
    /// </summary>
    private void gotoPage(int page)
    {
        if (page < 0 || page > RANKING)
        {
            return;
        }

        hideAllPage();
        switch (page)
        {
            case TOURNAMENTS:
                _tournamentMenu.ObjectTournamentsPage.SetActive(true);

                for (int i = 0; i < MAX_TOURNAMENT_ROW_NUM; i++)
                {
                    _tournament_buf[i].setPage(0);
                }
                setListActive(true);
                _tournamentMenu.ButtonCloseRanking.gameObject.SetActive(false);
                _tournamentMenu.ButtonPageRank.gameObject.SetActive(true);
                break;
            case RANKING:
                _tournamentMenu.ObjectTournamentRankPage.SetActive(true);
                _tournamentMenu.ButtonCloseRanking.gameObject.SetActive(true);
                _tournamentMenu.ButtonPageRank.gameObject.SetActive(false);
                break;
            default:
                if (GameConfig.DEBUG)
                {
                    Debug.LogError("例外頁數: " + page);
                }
                return;
        }

        _tournamentMenu.ButtonPageInformaion.GetComponent<BoxCollider>().enabled = true;
        _tournamentMenu.ButtonPageRank.GetComponent<BoxCollider>().enabled = true;

        _current_page = page;
    }

    /// <summary>
    /// Also hides the info and detail views when they exist, so switching pages closes them.
    /// </summary>
    private void hideAllPage()
    {
        _tournamentMenu.ButtonPageInformaion.GetComponent<BoxCollider>().enabled = false;
        _tournamentMenu.ButtonPageRank.GetComponent<BoxCollider>().enabled = false;

        _tournamentMenu.ObjectTournamentsPage.SetActive(false);
        _tournamentMenu.ObjectTournamentRankPage.SetActive(false);
        if (_objectInfo != null)
        {
            _objectInfo.Hide(false);
        }

        if (_objectDetail != null)
        {
            _objectDetail.Hide(false);
        }
    }

    /// <summary>
    /// Restores every row to its list position and turns ObjectGroupInfo back on, which awkaeSlot
    /// had turned off. When inactive, it hides all rows.
    /// </summary>
    private void setListActive(bool isActive)
    {
        foreach (var iter in _tournament_buf)
        {
            var obj = iter.Value;
            if (isActive)
            {
                obj.SetPosition(-440 + 440 * iter.Key, -170f);
                obj.RowObj.ObjectGroupInfo.SetActive(true);
                obj.Show();

            }else
            {
                obj.Hide(false);
            }

        }
    }

    /// <summary>
    /// Shows a single row at (420, -145) with its info group hidden, next to the detail view.
    /// setListActive(false) must run first so the other rows are hidden.
    /// </summary>
    private void awkaeSlot(int index)
    {
        var obj = _tournament_buf[index];
        obj.SetPosition(420f, -145f);
        obj.RowObj.ObjectGroupInfo.SetActive(false);
        obj.Show();

    }
    /// <summary>
    /// Fills the detail header from the stored row state: the person face when DataType is 1 and
    /// data exists, or the club name and flag when DataType is 0. The flag is tinted with
    /// GetColor(index + 1). prize is the computed first prize, and mPrize is the row's whole prize.
    /// </summary>
    private void setDetailofArea(int index, double prize)
    {
        int type = _tournament_buf[index].DataType;
        double wScore = _tournament_buf[index].WinnerScore;
        double mPrize = _tournament_buf[index].Prize;
        string name = string.Empty;
        if (type == 1)
        {
            if (_tournament_buf[index].TournamentPersonData != null)
            {
                name = _tournament_buf[index].TournamentPersonData.ShowName;
                _objectDetail.Face.SetData(_tournament_buf[index].TournamentPersonData);
            }
        }
        else if (type == 0)
        {
            name = _tournament_buf[index].TournamentClubData.ShowClubName;
            int flagBanner = _tournament_buf[index].TournamentClubData.ShowClubBanner;
            int flagPattern = _tournament_buf[index].TournamentClubData.ShowClubPattern;
            uint koler = (uint)_tournament_buf[index].TournamentClubData.ShowClubColor;
            GMethod.showClubFlag(_objectDetail.PanelDetail.ObjectClubFlag, flagBanner, flagPattern, koler);
        }
        int indexNum = index + 1;
        _objectDetail.PanelDetail.BindSprite("background/sprite_flag").color = GetColor(indexNum);
        _objectDetail.UpdateLeaderInfo(type, prize, wScore, mPrize, name);
    }

    private void updateRankInfo(int total, cs_tournament_rank_data[] rankDatas)
    {
        // The array is replaced before SetContent, so item callbacks read the new data.
        _rankDatas = rankDatas;
        _tournamentMenu.RankScrollView.Reposition(null);
        _tournamentMenu.RankScrollView.SetContent<ObjectTournamentRankRow>(_rankDatas.Length, UpdateRankRowData);
    }

    /// <summary>
    /// Takes a 1-based tournament type. Any other value returns white.
    /// </summary>
    public Color32 GetColor(int index)
    {
        switch (index)
        {
            case TYPE_RED:
                return ColorEx.GetColorFromRGB(255, 0, 0);
            case TYPE_GREEN:
                return ColorEx.GetColorFromRGB(0, 255, 0);
            case TYPE_BLUE:
                return ColorEx.GetColorFromRGB(0, 65, 255);
        }

        return Color.white;
    }

    /// <summary>
    /// Returns a one-letter suffix per type, or null with a debug log for unknown values.
    /// </summary>
    public static string GetFrameName(int index)
    {
        switch (index)
        {
            case TYPE_GREEN:
                return "g";
            case TYPE_BLUE:
                return "b";
            case TYPE_RED:
                return "r";
        }
        if (GameConfig.DEBUG)
        {
            Debug.Log("index is out fo range");
        }
        
        return null;
    }

    /// <summary>
    /// 測試用地區字串
    /// </summary>
    public static string[] AreaString = { "world_egypt", "world_africa", "world_germany", "world_france", "world_netherlands", "world_italy", "world_united-kingdom", "world_russia", "world_taiwan", "world_japan", "world_hong-kong", "world_singapore", "world_china", "world_maraysia", "world_south-korea", "world_australia", "world_new-zealand", "world_canada", "world_united-states", "world_argentine", "world_spain", "world_brazil" };

    /// <summary>
    /// Handles three cases. A hidden detail view opens for index. Clicking the already open area
    /// closes it and restores the list. Clicking another area switches to it and requests that
    /// area's data. The detail is created on first use, and its close callback restores the list.
    /// </summary>
    private void SwitchAreaInfo(int index)
    {
        if (_objectDetail == null)
        {
            _objectDetail = new ObjectTournamentDetailControl(_tournamentMenu.PointDetail, () => { setListActive(true); });
            _objectDetail.Create();
        }

        if (!_objectDetail.Visible)
        {
            setListActive(false);
            awkaeSlot(index);
            _current_area = index;
            cs_net_sender.getInstance.sendClientAction(41u, 1, index + 1);
        }
        else if (_current_area == index)
        {
            setListActive(true);
            _objectDetail.Hide(false);
        }
        else
        {
            setListActive(false);
            awkaeSlot(index);
            _current_area = index;
            cs_net_sender.getInstance.sendClientAction(41u, 1, index + 1);
        }
    }

    public override void EscapeHandle()
    {
        // The panel observes this notification itself, so escape reaches Leave through
        // V_OnNguiBridge.
        LobbyTableSubject.Instance.SubjectNotify((int)LobbyTableObs.Notify_kind.ESCAPE);
    }
}
