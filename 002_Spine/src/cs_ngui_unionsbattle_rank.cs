/*
 * Drives a ranking panel for a team contest with three tabs: a team league board of up to five
 * podium heads and team rows, a per-team player list in a recycled scroll view, and an info view
 * that shows a separate paytable panel. Tab clicks and row arrows send client action 81 requests
 * and show a loading page. The answers come back as observer notifications in V_OnNguiBridge,
 * which read cs_main's UnionsBattle data, refill the LeagueRankInfo and MainHeadInfo wrappers,
 * reorder them by team score through doSort, and reveal the content tags. Two one-second timers
 * count down the two contest end times that setGameTime computes, and _title_type decides which of
 * them also writes to the shared time label. V_Create must run before any notification, because
 * every handler indexes the five-entry buffers and arrays it fills.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Holoville.HOTween;

public class cs_ngui_unionsbattle_rank:cs_ngui_base
{
    /// <summary>
    /// _collect_timer counts down _collect_remain_sec and _collect_timer2 counts down
    /// _collect_remain_sec2; each ticks every 1000 ms once setRemainSec or setRemainSec2 starts it.
    /// </summary>
    private PELMEVOTimer _collect_timer,_collect_timer2;

    #region	Member Data
    /// <summary>
    /// The LeagueRank, BattleRank and Info objects are the tab buttons, whose BoxColliders are
    /// switched to block a repeat click on the active tab. The four Tag objects are content groups
    /// that the handlers show and hide together: loadPageTag while a ranking request is pending,
    /// LoadingTag while the time-attack state is 1.
    /// </summary>
    private GameObject _go_LeagueRank,_go_BattleRank,_go_Info,_go_LeagueRankTag,_go_RankTeamTag,_go_PlayNowTag,_go_loadPageTag,_go_loadingTag;
    private UILabel _lbl_loading_tex1,_lbl_loading_tex2,_lbl_loading_txt1,_lbl_loading_txt2;
    /// <summary>
    /// _obj_content holds the player scroll list, and _obj_myself is the floating row for the local
    /// player that UpdateRequest shows, hides and moves between the two _map_myself_offset
    /// positions.
    /// </summary>
    private GameObject _go_btn_x,_go_scrollview,_obj_content,_obj_myself,_obj_myself_btn,_obj_myself_face_main_show;
    private GameObject _obj_ListAnchor;
    private UISprite _sp_main_bg;
    private UILabel _lbl_myself_level,_lbl_myself_name,_lbl_myself_score,_lbl_myself_gold;
    private UILabel _lbl_timeleft,_lbl_playnow;
    /// <summary>
    /// Recycled list: SetContent takes a row count and a fill callback, UpdateRequest or
    /// UpdateRequest2, which is handed each row Transform with its data index.
    /// </summary>
    private UjScrollView _ujsv_re_grid;
    /// <summary>
    /// Index of the row UpdateRequest filled last. Comparing it with the current index tells the
    /// method whether rows are being filled at falling or rising indices, and that picks which
    /// neighbouring entries it scans for the local player.
    /// </summary>
    private int before_id;
    /// <summary>
    /// Five vertical slots for arrows and team rows, 56 units apart (y -104 down to -328). Slot
    /// index is rank minus one, so rank 1 takes y -104.
    /// </summary>
    private Vector3[] _map_arrow_offset = {new Vector3(174f,-104f,0f),new Vector3(174f,-160f,0f),new Vector3(174f,-216f,0f),new Vector3(174f,-272f,0f),new Vector3(174f,-328f,0f)};
    private Vector3[] _map_team_offset = {new Vector3(-200f,-104f,0f),new Vector3(-200f,-160f,0f),new Vector3(-200f,-216f,0f),new Vector3(-200f,-272f,0f),new Vector3(-200f,-328f,0f)};
    /// <summary>
    /// Podium slots for the main heads, again indexed by rank minus one. Slot 0 sits near x 0 with
    /// the largest y, and later slots alternate left and right, each further out and lower.
    /// </summary>
    private Vector3[] _map_mainHead_offset = {new Vector3(-2.8f,85.8f,0f),new Vector3(-221.7f,70.4f,0f),new Vector3(217f,62.4f,0f),new Vector3(-445f,52f,0f),new Vector3(439.1f,44f,0f)};
    /// <summary>
    /// The two places for the floating self row: index 0 at y 241 and index 1 at y 417, chosen by
    /// whether the scanned entries rank above or below the local player.
    /// </summary>
    private Vector3[] _map_myself_offset = {new Vector3(183f,241f,0f),new Vector3(183f,417f,0f)};
    /// <summary>
    /// Indexed by team index, in parallel with _leaguerank_buf and _mainhead_buf; V_Create binds
    /// entry i to the objects named with suffix i+1.
    /// </summary>
    private GameObject[] _go_btn_arrow = new GameObject[5];
    private GameObject[] _go_team_list = new GameObject[5];
    private Vector3 _vector3 = Vector3.zero;
    /// <summary>
    /// Holds the type last passed to setGameTime and starts at 2. It decides which countdown also
    /// writes to _lbl_TimeTmp, and it is the first argument of the arrow-click list requests.
    /// </summary>
    private int _title_type = 2;
    /// <summary>
    /// Team index of the arrow pressed last. setScrollViewShow keeps only that team visible when it
    /// opens the list, and updateUnionsBattleSingleInfo compares it with the local player's team.
    /// </summary>
    private int _pressID;
    /// <summary>
    /// Maps each recycled scroll row's button_face object to the account bound to it at its last
    /// fill. Refilling the same row object overwrites the value, so a click always opens the
    /// profile of the account currently shown there.
    /// </summary>
    private Dictionary<GameObject,uint> dic_objToAccid = new Dictionary<GameObject, uint>();
    private Sequence _loading_seq;
    /// <summary>
    /// Exposes the paytable panel created in the constructor; it returns null after V_Destroy
    /// clears the field.
    /// </summary>
    public cs_ngui_paytable getNguiPayTable {
        get { return _cs_ngui_paytable ;}
    }
    private cs_ngui_paytable _cs_ngui_paytable;
    /// <summary>
    /// Seconds left on the first countdown. onDecSec lowers it by one per tick until it reaches
    /// zero.
    /// </summary>
    private int _collect_remain_sec;
    private int _collect_remain_sec2;
    private UILabel _lbl_LeagueRankTime,_lbl_BattleRankTime,_lbl_TimeTmp;
    /// <summary>
    /// Both buffers use keys 0 to 4, the team index, and are filled once in V_Create. Every later
    /// method indexes them directly by team number.
    /// </summary>
    private Dictionary<int,LeagueRankInfo> _leaguerank_buf = new Dictionary<int,LeagueRankInfo>();
    private Dictionary<int,MainHeadInfo> _mainhead_buf = new Dictionary<int,MainHeadInfo>();
    #endregion
    /// <summary>
    /// Wraps one team row in the team-list tag: rank icon, localized team title, score label and a
    /// face button. The face button is shown only for the local player's team, so its visibility
    /// doubles as the my-team marker.
    /// </summary>
    private class LeagueRankInfo
    {
        private GameObject _btn_face;
        private GameObject _instance;
        private int _acc_id;
        private cs_unionsbattle_rank_model _dataInfo;
        private GameObject _btn_face_main;
        private GameObject _btn_face_main_show;
        private UILabel _lbl_title;
        private UILabel _lbl_score;
        private UISprite _sp_btn_face_main_icon;
        private UISprite _sp_itemcardeffect;
        /// <summary>
        /// Stays -1 until setRank runs. Callers subtract one to index the slot offset arrays, so
        /// setRank must have set a value from 1 to 5 before any of them reads it.
        /// </summary>
        private int _target_pos_id = -1;
        private UISprite _sp_icon;
        private BoxCollider _boxCollider_btn;

        private double _score;
        /// <summary>
        /// Set by setUnionsBattleInfo for the team whose index equals UnionsBattleMyTeam. setScore
        /// reads it to turn the marker back on.
        /// </summary>
        public bool _isMyTeam;
        /// <summary>
        /// Each child path must exist in the row prefab: Transform.Find returns null for a missing
        /// child, and the chained GetComponent call then throws.
        /// </summary>
        public LeagueRankInfo(GameObject obj)
        {
            _instance = obj;
            // The row object itself is the click target that V_OnNguiWndEvent compares against
            // when opening a team member's profile.
            _btn_face = obj;
            _sp_icon = obj.transform.Find("title_icon").GetComponent<UISprite>();
            _lbl_title = obj.transform.Find("title_name").GetComponent<UILabel>();
            _lbl_score = obj.transform.Find("title_score").GetComponent<UILabel>();
            _btn_face_main = obj.transform.Find("button_face_main").gameObject;
            _btn_face_main_show = _btn_face_main.transform.Find("face").gameObject;
            _sp_itemcardeffect = _btn_face_main.transform.Find("itemcardeffect").GetComponent<UISprite>();
            _boxCollider_btn = _btn_face_main.GetComponent<BoxCollider>();
            _sp_btn_face_main_icon = _btn_face_main.transform.Find("Icon").GetComponent<UISprite>();
        }
        public GameObject btn_face{
            get{ return _btn_face; }
        }
        public GameObject getInstance {
            get{ return _instance;}
        }
        public int acc_id{
            get{ return _acc_id;}
        }
        public cs_unionsbattle_rank_model dataInfo{
            get{ return _dataInfo;}
        }
        public int TargetPosID {
            get{ return _target_pos_id;}
            set{ _target_pos_id = value;}
        }
        /// <summary>
        /// Clears only the my-team marker; rank, title and score are left as they are.
        /// </summary>
        private void init()
        {
            setMyTeam(false);
        }
        public void reSet()
        {
            init();
        }
        /// <summary>
        /// Stores the model and takes the account id from ShowID. A positive id enables the face
        /// button's collider, but a face image is loaded only when the id is the local player's. A
        /// zero or negative id disables the collider and hides the marker through init.
        /// </summary>
        public void updateContent(cs_unionsbattle_rank_model info)
        {
            _dataInfo = info;
            _btn_face.SetActive(true);
            _acc_id = (int)info.LeagueRankData.ShowID;

            if (_acc_id > 0){
                _boxCollider_btn.enabled = true;
                if (_acc_id == cs_main.getInstance.getCsUnionsBattle.SelfAccid)// 判斷是否為自己的軍徽
                {
                    // The face source is chosen in three ways, here and in every face method
                    // below: a non-empty ShowUID whose first character is not NUL is written as
                    // the object's name before showProfileImage runs; otherwise a name that is not
                    // "Guest" once NULs are trimmed uses the local image index ShowProfileImage;
                    // otherwise a fixed local image id is used.
                    if ( info.LeagueRankData.ShowUID.Length > 0 && info.LeagueRankData.ShowUID[0] != 0) {
                        _btn_face_main_show.name = info.LeagueRankData.ShowUID;//SNS ID
                        cs_main.getInstance.getCsWS.showProfileImage(_btn_face_main_show, 0); //秀圖
                    }
                    else if (info.LeagueRankData.ShowName.Trim( '\0') .CompareTo("Guest")!=0) {
                        GMethod.showLocalProfileImage(_btn_face_main_show, info.LeagueRankData.ShowProfileImage, 0);//秀圖
                    }
                    else {
                        GMethod.showLocalProfileImage(_btn_face_main_show, 98, 0);//秀圖
                    }
                }
            }
            else{
                _boxCollider_btn.enabled = false;
                init();
            }

        }
        /// <summary>
        /// Stores the rank as TargetPosID even when it is outside 1 to 5; in that case the icon
        /// sprite keeps its previous name.
        /// </summary>
        public void setRank(int rank)
        {
            _target_pos_id = rank;
            switch(rank){
            case 1:{
                    _sp_icon.spriteName = "main_rank_no1";
                }break;
            case 2:{
                    _sp_icon.spriteName = "main_rank_no2";
                }break;
            case 3:{
                    _sp_icon.spriteName = "main_rank_no3";
                }break;
            case 4:{
                    _sp_icon.spriteName = "main_rank_no4";
                }break;
            case 5:{
                    _sp_icon.spriteName = "main_rank_no5";
                }break;
            }
        }
        /// <summary>
        /// Stores the score and writes it after the localized score caption. A score of zero or
        /// less shows a dash placeholder instead of a number.
        /// </summary>
        public void setScore(double score)
        {
            string str_score;
            _score = score;

            if (score > 0) {
                str_score = GMethod.conversionCashPoint(score, 3, ",");
            }
            else {
                str_score = "-------";//沒的時候顯示
            }

            _lbl_score.text = string.Format (cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11042) + ":{0}", str_score);

            // Only switches the marker on, for a positive score on the local team. Switching it
            // off happens through init or setUnionsBattleInfo.
            if (score > 0 && _isMyTeam == true)
            {
                setMyTeam(true);
            }
        }
        public double getScore()
        {
            return _score;
        }
        /// <summary>
        /// Color ids 1 to 5 pick the rocket icon for red, yellow, blue, green and purple. Any other
        /// value leaves the sprite unchanged.
        /// </summary>
        public void setColor(int color)
        {
            switch(color){
            case 1:{
                    _sp_btn_face_main_icon.spriteName = "rocket_red";
                }break;
            case 2:{
                    _sp_btn_face_main_icon.spriteName = "rocket_yellow";
                }break;
            case 3:{
                    _sp_btn_face_main_icon.spriteName = "rocket_blue";
                }break;
            case 4:{
                    _sp_btn_face_main_icon.spriteName = "rocket_green";
                }break;
            case 5:{
                    _sp_btn_face_main_icon.spriteName = "rocket_purple";
                }break;
            }
        }
        /// <summary>
        /// Enables the card-effect sprite and activates the whole face button object together, so a
        /// hidden button cannot receive clicks either.
        /// </summary>
        public void setMyTeam(bool isMy)
        {
            _sp_itemcardeffect.enabled = isMy;
            _btn_face_main.SetActive(isMy);
        }
        public void setEnable(bool enable)
        {
            _instance.SetActive(enable);
        }


        /// <summary>
        /// setUnionsBattleInfo passes the team's color id here, so the title follows the color. Ids
        /// 1 to 5 map to string-table entries, and anything else shows dashes.
        /// </summary>
        public void setTitle(int title)
        {
            switch(title){
            case 1:{
                    _lbl_title.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11037);
                }break;
            case 2:{
                    _lbl_title.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11038);
                }break;
            case 3:{
                    _lbl_title.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11034);
                }break;
            case 4:{
                    _lbl_title.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11035);
                }break;
            case 5:{
                    _lbl_title.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11036);
                }break;
            default:{
                    _lbl_title.text = "-------";
                }break;
            }
        }

        /// <summary>
        /// Returns early when the face object already carries the local player's ShowUID as its
        /// name, which stops the same SNS image from being requested again on every refresh.
        /// Otherwise it applies the same three-way face rule to SelfRankData.
        /// </summary>
        public void setMyFace()
        {
            cs_tournament_person_data info = cs_main.getInstance.getCsUnionsBattle.SelfRankData;
            if (_btn_face_main_show.name == info.ShowUID) {
                return;
            }
            if ( info.ShowUID.Length > 0 && info.ShowUID[0] != 0) {
                _btn_face_main_show.name = info.ShowUID;//SNS ID
                cs_main.getInstance.getCsWS.showProfileImage(_btn_face_main_show, 0); //秀圖
            }
            else if (info.ShowName.Trim( '\0') .CompareTo("Guest")!=0) {
                GMethod.showLocalProfileImage(_btn_face_main_show, info.ShowProfileImage, 0);//秀圖
            }
            else {
                GMethod.showLocalProfileImage(_btn_face_main_show, 98, 0);//秀圖
            }
        }
    }

    /// <summary>
    /// Wraps one podium head on the league tag: a face control that opens a profile, a colored
    /// frame and decoration, a rank badge, and the team score with its title.
    /// </summary>
    private class MainHeadInfo
    {
        private GameObject _instance;

        private ObjectFaceControl _face;
        private UISprite _sp_mian_rank_bg;
        private UISprite _sp_decoration_color,_sp_main_color;
        private UILabel _lbl_score_title,_lbl_score;

        private int _acc_id;
        private cs_unionsbattle_rank_model _dataInfo;
        private double _score;
        private int _color;
        /// <summary>
        /// Builds the face control on the PointFace child with a depth offset of 7, then calls init
        /// so a new head starts blank: dash score, black tint, score title text.
        /// </summary>
        public MainHeadInfo(GameObject obj)
        {
            _instance = obj;
            _face = new ObjectFaceControl(obj.transform.Find("PointFace").gameObject,ObjectFaceControl.GotoType.GoToProfile);
            _face.Create();
            _face.OffsetDepth(7);
            _sp_main_color = obj.GetComponent<UISprite>();
            _sp_decoration_color = obj.transform.Find("decoration_color").GetComponent<UISprite>();
            _sp_mian_rank_bg = obj.transform.Find("mian_rank_bg").GetComponent<UISprite>();
            _lbl_score_title = obj.transform.Find("total_score_title").GetComponent<UILabel>();
            _lbl_score = obj.transform.Find("total_score").GetComponent<UILabel>();
            init();
        }
        public GameObject getInstance {
            get{ return _instance;}
        }
        public UISprite mian_rank_bg{
            get{ return _sp_mian_rank_bg;}
        }
        public UISprite decoration_color{
            get{ return _sp_decoration_color;}
        }
        public UISprite main_color{
            get{ return _sp_main_color;}
        }
        public UILabel total_score_title{
            get{ return _lbl_score_title;}
        }
        public UILabel total_score{
            get{ return _lbl_score;}
        }
        public int acc_id{
            get{ return _acc_id;}
        }
        public cs_unionsbattle_rank_model dataInfo{
            get{ return _dataInfo;}
        }
        /// <summary>
        /// setColor(0) reaches the default branch, so an idle head is tinted black with its sprite
        /// names unchanged.
        /// </summary>
        private void init()
        {
            setScore(0);
            setColor(0);
            setTitle(0);
        }
        public void reSet()
        {
            init();
        }
        /// <summary>
        /// A positive ShowID shows the face control and fills it from LeagueRankData; otherwise the
        /// face is hidden and the head reset. The team score is applied after either branch, so it
        /// overwrites the reset score.
        /// </summary>
        public void updateContent(cs_unionsbattle_rank_model info)
        {
            _dataInfo = info;
            _acc_id = (int)info.LeagueRankData.ShowID;
            if (_acc_id > 0) {
                _face.Show(null);
                _face.SetData(info.LeagueRankData);
            }
            else {
                _face.Hide();
                init();
            }
            setScore(info.TeamScore);
        }
        /// <summary>
        /// Sets the rank badge sprite and its vertical offset (0, 13.6, 21.5, 21.5 or 34 for ranks
        /// 1 to 5), then tints the badge from _color. setColor must therefore run first;
        /// setUnionsBattleInfo calls it before setRank. A color outside 1 to 5 leaves the tint as
        /// it was.
        /// </summary>
        public void setRank(int rank)
        {
            switch(rank){
            case 1:{
                    _sp_mian_rank_bg.spriteName = "main_rank_1";
                    _sp_mian_rank_bg.transform.localPosition = Vector3.zero;
                }break;
            case 2:{
                    _sp_mian_rank_bg.spriteName = "main_rank_2";
                    _sp_mian_rank_bg.transform.localPosition = new Vector3(0,13.6f,0);
                }break;
            case 3:{
                    _sp_mian_rank_bg.spriteName = "main_rank_3";
                    _sp_mian_rank_bg.transform.localPosition = new Vector3(0,21.5f,0);
                }break;
            case 4:{
                    _sp_mian_rank_bg.spriteName = "main_rank_4";
                    _sp_mian_rank_bg.transform.localPosition = new Vector3(0,21.5f,0);
                }break;
            case 5:{
                    _sp_mian_rank_bg.spriteName = "main_rank_5";
                    _sp_mian_rank_bg.transform.localPosition = new Vector3(0,34f,0);
                }break;
            }

            switch(_color){
            case 1:{
                    _sp_mian_rank_bg.color = new Color(164/255f,0/255f,0/255f);
                }break;
            case 2:{
                    _sp_mian_rank_bg.color = new Color(242/255f,184/255f,7/255f);
                }break;
            case 3:{
                    _sp_mian_rank_bg.color = new Color(0/255f,255/255f,255/255f);
                }break;
            case 4:{
                    _sp_mian_rank_bg.color = new Color(142/255f,180/255f,59/255f);
                }break;
            case 5:{
                    _sp_mian_rank_bg.color = new Color(184/255f,42/255f,169/255f);
                }break;
            }
        }
        /// <summary>
        /// Zero or less shows the dash placeholder. Unlike the team row, no caption is added here,
        /// because the caption sits in its own label.
        /// </summary>
        public void setScore(double score)
        {
            string str_score;
            _score = score;
            if (score > 0) {
                str_score = GMethod.conversionCashPoint(score, 3,",");
            }
            else {
                str_score = "-------";//沒的時候顯示
            }
            _lbl_score.text = str_score + "";
        }
        /// <summary>
        /// Stores the color id for setRank to use later. Ids 1 to 5 reset both tints to white, swap
        /// in the colored head and rocket sprites and set the score title's outline color to match
        /// the badge tint. Any other id tints both sprites black and keeps their sprite names.
        /// </summary>
        public void setColor(int color)
        {
            _color = color;
            switch(color){
            case 1:{
                    _sp_main_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_decoration_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_main_color.spriteName = "main_head_red";
                    _sp_decoration_color.spriteName = "rocket_red";
                    _lbl_score_title.effectColor = new Color(164/255f,0/255f,0/255f);
                }break;
            case 2:{
                    _sp_main_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_decoration_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_main_color.spriteName = "main_head_yellow";
                    _sp_decoration_color.spriteName = "rocket_yellow";
                    _lbl_score_title.effectColor = new Color(242/255f,184/255f,7/255f);
                }break;
            case 3:{
                    _sp_main_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_decoration_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_main_color.spriteName = "main_head_blue";
                    _sp_decoration_color.spriteName = "rocket_blue";
                    _lbl_score_title.effectColor = new Color(0/255f,255/255f,255/255f);
                }break;
            case 4:{
                    _sp_main_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_decoration_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_main_color.spriteName = "main_head_green";
                    _sp_decoration_color.spriteName = "rocket_green";
                    _lbl_score_title.effectColor = new Color(142/255f,180/255f,59/255f);
                }break;
            case 5:{
                    _sp_main_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_decoration_color.color = new Color(255/255f,255/255f,255/255f);
                    _sp_main_color.spriteName = "main_head_purple";
                    _sp_decoration_color.spriteName = "rocket_purple";
                    _lbl_score_title.effectColor = new Color(184/255f,42/255f,169/255f);
                }break;
            default:{
                    _sp_main_color.color = new Color(0/255f,0/255f,0/255f);
                    _sp_decoration_color.color = new Color(0/255f,0/255f,0/255f);
                }break;
            }
        }
        /// <summary>
        /// Hides the face even when the head is being enabled; it reappears only when updateContent
        /// receives a positive account id.
        /// </summary>
        public void setEnable(bool enable)
        {
            _instance.SetActive(enable);
            _face.Hide ();
        }
        /// <summary>
        /// Writes the same localized score caption whatever the argument is.
        /// </summary>
        public void setTitle(int title)
        {
            _lbl_score_title.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11042);
        }

        /// <summary>
        /// Only hides the face control. The tab handlers call this on every head before a new
        /// ranking request, so stale faces disappear while the loading page is up.
        /// </summary>
        public void setLocalProfileImage()
        {
            _face.Hide ();
        }
    }
    /// <summary>
    /// Sets the prefab path, creates and fills the paytable panel straight away with its own draw
    /// order, and subscribes to the contest and lobby-table observers whose notifications arrive in
    /// V_OnNguiBridge.
    /// </summary>
    public cs_ngui_unionsbattle_rank(int slotID,int gameID,bool changeSprite=false,GameObject changePrefab=null):
    base(false,changeSprite,changePrefab)
    {
        _prefabName = "unionsbattle/panel_unionsbattle_rank";
        _pixelPerfect = false;

        _cs_ngui_paytable = new cs_ngui_paytable("panel_unionsbattle_paytable",false);
        _cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
        _cs_ngui_paytable.createUnionsBattleContent();
        _cs_ngui_paytable.setOrder(DefNguiOrder.UNIONSBATTLE_INFO);

        attachObesrvCb(UnionsBattleObs.Instance);
        attachObesrvCb(LobbyTableObs.Instance);
    }
    #region 	NGUI Class Callback
    /// <summary>
    /// Binds every widget by path, builds the five row and head wrappers, applies team colors,
    /// prepares the scroll list and the recommended game tables, creates both timers in a stopped
    /// state and starts the loading-dot loop. It finishes with every content tag and the panel
    /// itself hidden until notification 1006 or 1001 arrives.
    /// </summary>
    protected override void V_Create()
    {
        _go_LeagueRank = bindGameObject("background/LeagueRank");
        _go_BattleRank = bindGameObject("background/BattleRank");
        _go_Info = bindGameObject("background/Info");
        _go_LeagueRankTag = bindGameObject("LeagueRankTag");
        _go_RankTeamTag = bindGameObject("RankTeamTag");
        _go_PlayNowTag = bindGameObject("PlayNowTag");
        _go_btn_x = bindGameObject("button_x");
        _go_scrollview = bindGameObject("RankTeamTag/obj_content/obj_scroll_view");
        _obj_content = bindGameObject("RankTeamTag/obj_content");
        _obj_myself = bindGameObject("RankTeamTag/obj_content/Panel");
        _obj_myself_btn = bindGameObject("RankTeamTag/obj_content/Panel/my_request/button_face");
        _obj_myself_face_main_show = _obj_myself.transform.Find("my_request/button_face/face").gameObject;
        _obj_ListAnchor = bindGameObject("PlayNowTag/list_anchor");
        _sp_main_bg = bindSprite("background/main_bg");
        _lbl_LeagueRankTime = bindLabel("background/LeagueRankTime");
        _lbl_BattleRankTime = bindLabel("background/BattleRankTime");
        _lbl_TimeTmp = bindLabel("RankTeamTag/time");
        _lbl_myself_level = _obj_myself.transform.Find("my_request/label_level").GetComponent<UILabel>();
        _lbl_myself_name = _obj_myself.transform.Find("my_request/label_name").GetComponent<UILabel>();
        _lbl_myself_score = _obj_myself.transform.Find("my_request/label_reward").GetComponent<UILabel>();
        _lbl_myself_gold = _obj_myself.transform.Find("my_request/label_record").GetComponent<UILabel>();
        _lbl_timeleft = bindLabel("RankTeamTag/timeleft");
        _lbl_playnow = bindLabel("PlayNowTag/playnow");

        _go_loadPageTag = bindGameObject("loadPageTag");
        _go_loadingTag = bindGameObject("LoadingTag");
        _lbl_loading_tex1 = bindLabel("LoadingTag/dot1");
        _lbl_loading_tex2 = bindLabel("LoadingTag/dot2");
        _lbl_loading_txt1 = bindLabel("LoadingTag/text1");
        _lbl_loading_txt2 = bindLabel("LoadingTag/text2");

        // team_n is bound here and again below for LeagueRankInfo, so _go_team_list[i] and the row
        // wrapper with key i refer to the same path.
        for (int i = 0; i < _go_btn_arrow.Length; i++) {
            _go_btn_arrow[i] = bindGameObject("RankTeamTag/button_arrow_"+(i+1));
            _go_team_list[i] = bindGameObject("RankTeamTag/team_"+(i+1));
        }

        // Keys are added in order 0 to 4. Dictionary.Add throws on a duplicate key, so this loop
        // can run only once per instance.
        for (int a = 0; a < 5; a++)
        {
            GameObject _go_team = bindGameObject ("RankTeamTag/team_" + (a + 1));
            GameObject _go_mainhead = bindGameObject ("LeagueRankTag/main_head_" + (a + 1));
            LeagueRankInfo _info = new LeagueRankInfo (_go_team);
            MainHeadInfo _info2 = new MainHeadInfo (_go_mainhead);
            _leaguerank_buf.Add (a, _info);
            _mainhead_buf.Add (a, _info2);
        }
        // Relies on both buffers being filled by the loop above, because it indexes keys 0 to 4.
        setUnionsBattleInfo();//設定陣營資料
        _ujsv_re_grid = _go_scrollview.GetComponent<UjScrollView> ();
        _ujsv_re_grid.Reposition();
        _lbl_myself_level.text = "--";
        _lbl_myself_name.text = "-----";
        _lbl_myself_score.text = "-----";
        _lbl_myself_gold.text = "-----";

        // Clears the recommendation data, decodes every positive icon id, then builds one table
        // per RecommendData entry. RecommendID and RecommendType are read by the same index, so
        // they must be at least as long as RecommendData.
        cs_main.getInstance.getCsUnionsBattle.resetRecommendAllData();
        int[] recommendIcon = cs_main.getInstance.getCsUnionsBattle.IconTmp;
        for (int i=0;i<recommendIcon.Length;i++){
            int temp = recommendIcon[i];
            if (temp>0){
                cs_main.getInstance.getCsUnionsBattle.deCodeIconID(temp);
            }
        }

        for (int i = 0; i < (cs_main.getInstance.getCsUnionsBattle.RecommendData.Count); i++) {
            int recommendID = cs_main.getInstance.getCsUnionsBattle.RecommendID[i];
            int recommendType = cs_main.getInstance.getCsUnionsBattle.RecommendType[i];
            initTypeGameTable(i,recommendType,recommendID,_obj_ListAnchor);
        }
        _lbl_loading_txt1.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11051);
        _lbl_loading_txt2.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11052);
        setLocalLangue();
        resetScrollView();
        setOrder(DefNguiOrder.UNIONSBATTLE_RANK);
        _collect_timer = new PELMEVOTimer();
        // PELMEVOTimer's ticks come from cs_timer's coroutine, so onDecSec runs on the main thread
        // while it writes to UILabel objects.
        _collect_timer.Elapsed += new System.Timers.ElapsedEventHandler(onDecSec);
        _collect_timer.Interval = 1000;  // 持續時間
        // Enabled is set and then Stop is called, so both timers exist but stay idle until
        // setRemainSec or setRemainSec2 starts them.
        _collect_timer.Enabled = true;
        _collect_timer.Stop ();
        _collect_timer2 = new PELMEVOTimer();
        _collect_timer2.Elapsed += new System.Timers.ElapsedEventHandler(onDecSec2);
        _collect_timer2.Interval = 1000;  // 持續時間
        _collect_timer2.Enabled = true;
        _collect_timer2.Stop ();
        _go_loadPageTag.SetActive(false);
        _go_loadingTag.SetActive(false);
        // The loading dots sequence loops forever (loops = -1) until V_Destroy kills it.
        loadingAnimation ();
        // Every content tag and the panel are hidden here; notification 1006 or 1001 reveals them.
        _go_LeagueRankTag.SetActive(false);
        _go_RankTeamTag.SetActive(false);
        _go_PlayNowTag.SetActive(false);
        _panelGameObj.SetActive (false);
    }
    /// <summary>
    /// Handles only click events. It returns true for every click, matched or not, and false for
    /// any other event type. The tab branches return early; the row and arrow checks below run as
    /// independent if-blocks.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // The close button acts only while its UIButtonColor is enabled.
            if (e.fromGameObj.Equals (_go_btn_x)) {
                if (_go_btn_x.GetComponent<UIButtonColor>().isEnabled == true) {
                    ClosePanel ();
                }
            }
            // Opens the local player's profile; an account id of zero ends the handler without
            // opening anything.
            if (e.fromGameObj.Equals (_obj_myself_btn)) {
                if (_obj_myself_btn.GetComponent<UIButtonColor>().isEnabled == true) {
                    uint acc_id = cs_main.getInstance.getCsUnionsBattle.SelfAccid;
                    if (acc_id == 0) {
                        return true;
                    }
                    PanelPlayerInfoControl.ShowProfile ((int)acc_id);
                }
            }
            // League tab: collapses an open player list, hides head faces, shows the loading page
            // and requests the first-argument-2 ranking. Its BoxCollider is then disabled so the
            // active tab cannot be clicked again, while the other two stay clickable.
            if (e.fromGameObj.Equals (_go_LeagueRank))
            {
                if (_obj_content.activeSelf == true) {
                    setScrollViewShow ();
                }
                foreach (KeyValuePair<int,MainHeadInfo> _item in _mainhead_buf) {
                    _item.Value.setLocalProfileImage ();
                }
                _go_loadPageTag.SetActive(true);
                _go_LeagueRankTag.SetActive(false);
                _go_RankTeamTag.SetActive(false);
                _go_PlayNowTag.SetActive(false);
                cs_net_sender.getInstance.sendClientAction (81, 2, 1);//2就是錦標賽,1:alls 2:day
                _sp_main_bg.spriteName = "main_bg01";
                // Both countdowns are restarted. The type of the second call stays in _title_type,
                // so the order decides which countdown is mirrored to _lbl_TimeTmp.
                setGameTime(1);
                setGameTime(2);
                _go_LeagueRank.GetComponent<BoxCollider>().enabled = false;
                _go_BattleRank.GetComponent<BoxCollider>().enabled = true;
                _go_Info.GetComponent<BoxCollider>().enabled = true;
                _cs_ngui_paytable.visible = false;
                return true;
            }
            // Battle tab: the same steps as the league tab, with request argument 1, the second
            // background and the countdown calls in the reverse order.
            if (e.fromGameObj.Equals (_go_BattleRank))
            {
                if (_obj_content.activeSelf == true) {
                    setScrollViewShow ();
                }
                foreach (KeyValuePair<int,MainHeadInfo> _item in _mainhead_buf) {
                    _item.Value.setLocalProfileImage ();
                }
                _go_loadPageTag.SetActive(true);
                _go_LeagueRankTag.SetActive(false);
                _go_RankTeamTag.SetActive(false);
                _go_PlayNowTag.SetActive(false);
                cs_net_sender.getInstance.sendClientAction(81, 1, 1);//1就是所有賽
                _sp_main_bg.spriteName = "main_bg02";
                setGameTime(2);
                setGameTime(1);
                _go_LeagueRank.GetComponent<BoxCollider>().enabled = true;
                _go_BattleRank.GetComponent<BoxCollider>().enabled = false;
                _go_Info.GetComponent<BoxCollider>().enabled = true;
                _cs_ngui_paytable.visible = false;
                return true;
            }
            // Info tab: no request and no loading page. It hides the content tags, re-enables all
            // three tab colliders and shows the paytable panel.
            if (e.fromGameObj.Equals (_go_Info))
            {
                _sp_main_bg.spriteName = "main_bg03";
                _go_LeagueRankTag.SetActive(false);
                _go_RankTeamTag.SetActive(false);
                _go_PlayNowTag.SetActive(false);
                _go_LeagueRank.GetComponent<BoxCollider>().enabled = true;
                _go_BattleRank.GetComponent<BoxCollider>().enabled = true;
                _go_Info.GetComponent<BoxCollider>().enabled = true;
                _cs_ngui_paytable.visible = true;
                return true;
            }
            // Stores the pressed team first, because the reply handlers read _pressID. If the list
            // is open, it collapses and requests with third argument 1; otherwise the third
            // argument is 2 plus the arrow index, for example 4 for the third arrow.
            for (int i = 0; i < _go_btn_arrow.Length; i++) {
                if (e.fromGameObj.Equals (_go_btn_arrow[i])) {
                    if (_go_btn_arrow[i].GetComponent<UIButtonColor>().isEnabled == true) {
                        _pressID = i;
                        if (_obj_content.activeSelf == true) {
                            setScrollViewShow ();
                            cs_net_sender.getInstance.sendClientAction(81, _title_type, 1);//title_type = 1->alls , 2->day  1:show all
                        } else {
                            cs_net_sender.getInstance.sendClientAction(81, _title_type, 2+i);//title_type = 1->alls , 2->day 2~6 a.b.c.d.e
                        }
                        return true;
                    }
                }
            }
            // Team rows: a click on a row opens the profile bound to it, unless the account id is
            // zero.
            foreach (KeyValuePair<int,LeagueRankInfo> _item in _leaguerank_buf) {
                if (e.fromGameObj.Equals (_item.Value.btn_face)) {
                    if (GameConfig.DEBUG)
                        Debug.Log("touch leaguerank accID = " + _item.Value.acc_id );
                    if (_item.Value.acc_id != 0) {
                        PanelPlayerInfoControl.ShowProfile (_item.Value.acc_id);
                    }
                }
            }
            // Scroll rows: the account comes from dic_objToAccid, which UpdateRequest and
            // UpdateRequest2 fill as rows are bound.
            foreach(var _item in dic_objToAccid){
                if(_item.Key.Equals(e.fromGameObj)){
                    var acc_id = _item.Value;
                    if (acc_id == 0) {
                        return true;
                    }
                    PanelPlayerInfoControl.ShowProfile ((int)acc_id);
                }
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Routes observer notifications by subject kind and code. The contest codes fill or toggle the
    /// content; lobby-table code 1034 closes the panel.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject,int notify_kind,ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.UNIONSBATTLE)
        {
            switch (notify_kind) {
            // 1006: restarts the first-type countdown, refreshes the closed state of each
            // recommended table, reveals the tags if they are hidden and activates the panel.
            case 1006:
                {
                    setGameTime(DefUnionsbattleRankType.TOURNAMENT);
                    checkRecommendDataState();
                    if (_go_LeagueRankTag.activeSelf == false) {
                        _go_LeagueRankTag.SetActive (true);
                        _go_RankTeamTag.SetActive(true);
                        _go_PlayNowTag.SetActive(true);
                    }
                    _panelGameObj.SetActive (true);
                }
                break;
            // 1001: team ranking data has arrived. With the list closed, the panel reapplies
            // colors and titles, refreshes rows and heads, reorders every team by score and
            // restarts both countdowns. The second call's type becomes the new _title_type.
            case 1001:
                {
                    if (_obj_content.activeSelf == false) {
                        setUnionsBattleInfo ();//設定陣營資料
                        updateUnionsBattleInfo ();//更新陣營資料
                        if (_title_type == DefUnionsbattleRankType.ALLS) {
                            setGameTime (2);
                            setGameTime (1);
                        }
                        if (_title_type == DefUnionsbattleRankType.TOURNAMENT) {
                            setGameTime (1);
                            setGameTime (2);
                        }
                    } else {
                        updateMainheadInfo ();//更新陣營資料
                    }
                    // The first reply after a tab click hides the loading page and reveals the
                    // content tags.
                    if (_go_LeagueRankTag.activeSelf == false) {
                        _go_loadPageTag.SetActive(false);
                        _go_LeagueRankTag.SetActive (true);
                        _go_RankTeamTag.SetActive(true);
                        _go_PlayNowTag.SetActive(true);
                    }
                }
                break;
            // 1002: player ranking data has arrived. The list is rebuilt only while it is closed,
            // and setScrollViewShow then toggles it, which opens a closed list.
            case 1002:
                {
                    int row = (int) args[0];
                    if (_obj_content.activeSelf == false) {
                        updateUnionsBattleSingleInfo ();//更新陣營個人資料
                    }
                    setScrollViewShow();//trun on scroll
                    if(_go_LeagueRankTag.activeSelf==false){
                        _go_loadPageTag.SetActive(false);
                        _go_LeagueRankTag.SetActive (true);
                        _go_RankTeamTag.SetActive(true);
                        _go_PlayNowTag.SetActive(true);
                    }
                }
                break;
            // 1007: collapses an open list and hides the whole panel.
            case 1007:
                {
                    if(_obj_content.activeSelf == true)
                    {
                        setScrollViewShow();
                    }
                    _panelGameObj.SetActive (false);
                }
                break;
            // 1008: time-attack state 1 shows the loading tag, hides the content and disables all
            // three tabs. State 3 requests the first-argument-2 ranking again, reveals the content
            // and restores the league-tab collider layout. Other states change nothing.
            case 1008:
                {
                    int state = cs_main.getInstance.getCsUnionsBattle.UnionsBattleStateTimeAttack;
                    switch (state) {
                    case 1:{
                            _go_loadingTag.SetActive(true);
                            if(_obj_content.activeSelf == true)
                            {
                                setScrollViewShow();
                            }
                            _go_LeagueRankTag.SetActive(false);
                            _go_RankTeamTag.SetActive(false);
                            _go_PlayNowTag.SetActive(false);
                            _sp_main_bg.spriteName = "main_bg01";
                            _go_LeagueRank.GetComponent<BoxCollider>().enabled = false;
                            _go_BattleRank.GetComponent<BoxCollider>().enabled = false;
                            _go_Info.GetComponent<BoxCollider>().enabled = false;
                            _cs_ngui_paytable.visible = false;
                        }break;
                    case 3:{
                            cs_net_sender.getInstance.sendClientAction(81, 2, 1);//2就是錦標賽,1:alls 2:day
                            _go_loadingTag.SetActive(false);
                            _go_LeagueRankTag.SetActive(true);
                            _go_RankTeamTag.SetActive(true);
                            _go_PlayNowTag.SetActive(true);
                            _sp_main_bg.spriteName = "main_bg01";
                            _go_LeagueRank.GetComponent<BoxCollider>().enabled = false;
                            _go_BattleRank.GetComponent<BoxCollider>().enabled = true;
                            _go_Info.GetComponent<BoxCollider>().enabled = true;
                            _cs_ngui_paytable.visible = false;
                        }break;
                    }
                }
                break;
            // 1012: restarts both countdowns from fresh contest times.
            case 1012:
                {
                    setGameTime(1);
                    setGameTime(2);
                }
                break;
            }
        }
        if(suject.getSubjectKind() ==SubjectKind.LOBBY_TABLE)
        {
            if (notify_kind == 1034)
            {
                ClosePanel();
            }
        }
    }
    /// <summary>
    /// The timers are stopped but not disposed. The looping dots sequence is killed.
    /// </summary>
    protected override void V_Destroy()
    {
        // Clearing the paytable field makes getNguiPayTable return null afterwards.
        _collect_timer.Stop ();
        _collect_timer2.Stop ();
        _cs_ngui_paytable.destroy();
        _cs_ngui_paytable = null;   
        _loading_seq.Kill();
    }
    #endregion

    #region public function
    /// <summary>
    /// Plain field access: setting it neither restarts the timer nor refreshes the labels, and the
    /// next tick counts down from the new value.
    /// </summary>
    public int CBRemainSec{
        set{ _collect_remain_sec = value;}
        get{ return _collect_remain_sec;}
    }
    public int CBRemainSec2{
        set{ _collect_remain_sec2 = value;}
        get{ return _collect_remain_sec2;}
    }
    #endregion

    #region private function
    /// <summary>
    /// One cycle is four steps of one second each: no dots, one, two, three. A full cycle therefore
    /// takes four seconds, and both dot labels always show the same text.
    /// </summary>
    private void loadingAnimation()
    {
        Sequence _seq = new Sequence(new SequenceParms());
        _seq.AppendCallback(dotAni);
        _seq.AppendInterval(1.0f);
        _seq.AppendCallback(dotAni2);
        _seq.AppendInterval(1.0f);
        _seq.AppendCallback(dotAni3);
        _seq.AppendInterval(1.0f);
        _seq.AppendCallback(dotAni4);
        _seq.AppendInterval(1.0f);
        _seq.loops = -1;
        _seq.Play();
        _loading_seq = _seq;
    }
    /// <summary>
    /// First step of the loading cycle: both dot labels are cleared.
    /// </summary>
    private void dotAni()
    {
        _lbl_loading_tex1.text = string.Empty;
        _lbl_loading_tex2.text = string.Empty;
    }
    private void dotAni2()
    {
        _lbl_loading_tex1.text =".";
        _lbl_loading_tex2.text =".";
    }
    private void dotAni3()
    {
        _lbl_loading_tex1.text ="..";
        _lbl_loading_tex2.text ="..";
    }
    private void dotAni4()
    {
        _lbl_loading_tex1.text ="...";
        _lbl_loading_tex2.text ="...";
    }
    /// <summary>
    /// Starts the list with one row. While SingleRankData is empty, UpdateRequest leaves that row
    /// as placeholders with level "1".
    /// </summary>
    private void resetScrollView()
    {
        int _content_count = 1;
        _ujsv_re_grid.SetContent(_content_count, UpdateRequest);
    }
    //scrollview上面的chat_item資料
    private void UpdateRequest(Transform t, int index)
    {
        // Fills one row of the local player's own team. The row is first reset to placeholders; a
        // data index equal to the entry count is an extra row reserved for the local player, and
        // any other index shows entry index and repositions the floating self row.
        GameObject _btn_face = t.Find("button_face").gameObject;
        UILabel _lbl_level = t.Find("label_level").GetComponent<UILabel>();
        UILabel _lbl_name = t.Find("label_name").GetComponent<UILabel>();
        UILabel _lbl_reward = t.Find("label_reward").GetComponent<UILabel>();
        UILabel _lbl_record = t.Find("label_record").GetComponent<UILabel>();
        UISprite _myself_light = t.Find("myself_light").GetComponent<UISprite>();

        _lbl_level.text = (index+1)+"";
        _lbl_name.text = "-----";
        _lbl_reward.text = "-----";
        _lbl_record.text = "-----";
        _myself_light.enabled = false;

        // With no entries, the row keeps its placeholders and only before_id is updated.
        int num = cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count;
        if (num > 0) {
            // Extra self row: only entries index-4 to index-2 are scanned, for example entries 6
            // to 8 when the count is 10. If the local player's rank is among them the row is
            // hidden and the method returns; otherwise the row is filled with the local player's
            // data.
            if (index == num) {
                int start_id = index-1;
                int end_id = index-1-3;
                if (end_id < 0) {
                    end_id = 0;
                }
                if (start_id < 0) {
                    start_id = 0;
                }

                // The self data is rewritten on each non-matching entry, but a later match still
                // hides the row and returns. The row therefore ends up hidden whenever any scanned
                // entry has the local player's rank.
                for (int i = end_id; i< start_id; i++) {
                    cs_unionsbattle_rank_model model = cs_main.getInstance.getCsUnionsBattle.SingleRankData [i];
                    if (model.PersonRank == cs_main.getInstance.getCsUnionsBattle.SelfRank) {
                        t.gameObject.SetActive(false);
                        before_id = index;
                        return;
                    } 
                    else {
                        // A rank or score of zero means the local player has no place yet, so the
                        // level shows "999+".
                        if (cs_main.getInstance.getCsUnionsBattle.SelfRank == 0 || cs_main.getInstance.getCsUnionsBattle.SelfScore==0) {
                            _lbl_level.text = "999+";
                        }
                        else {
                            _lbl_level.text = cs_main.getInstance.getCsUnionsBattle.SelfRank+"";
                        }
                        _lbl_name.text = cs_main.getInstance.getCsUnionsBattle.SelfName;
                        setPersonScore(_lbl_reward,cs_main.getInstance.getCsUnionsBattle.SelfScore);
                        setPersonGold(_lbl_record,cs_main.getInstance.getCsUnionsBattle.SelfGold);
                        _myself_light.enabled = true;
                        _obj_myself.SetActive(false);
                        before_id = index;
                        // The self row's face button is mapped to the local account so that a
                        // click on it opens that profile.
                        if(dic_objToAccid.ContainsKey(_btn_face)){
                            dic_objToAccid[_btn_face] = cs_main.getInstance.getCsUnionsBattle.SelfAccid;
                        }else{
                            dic_objToAccid.Add(_btn_face,cs_main.getInstance.getCsUnionsBattle.SelfAccid);
                        } 
                        for (int a=0;a<_btn_face.transform.childCount; a++) {
                            GameObject go = _btn_face.transform.GetChild(a).gameObject;
                            if(go.CompareTag("FaceTag")){
                                setBtnFaceForContent (go,cs_main.getInstance.getCsUnionsBattle.SelfRankData);
                            }
                        }

                    }
                }
                // Reached when the count is 1: the scan above is empty, the extra row is hidden
                // and the floating self row is shown unless entry 0 is the local player.
                if (start_id == 0) {
                    t.gameObject.SetActive(false);
                    cs_unionsbattle_rank_model model = cs_main.getInstance.getCsUnionsBattle.SingleRankData [start_id];
                    if (model.PersonRank == cs_main.getInstance.getCsUnionsBattle.SelfRank) {
                        _obj_myself.SetActive(false);
                    }else {
                        _obj_myself.SetActive(true);
                    }
                    before_id = index;
                }
            }
            else {
                // Normal row. The account is bound for clicks, and a zero score shows "999+" for
                // the local player and a blank level for anyone else.
                cs_unionsbattle_rank_model model = cs_main.getInstance.getCsUnionsBattle.SingleRankData [index];
                if(dic_objToAccid.ContainsKey(_btn_face)){
                    dic_objToAccid[_btn_face] = model.PersonAccid;
                }else{
                    dic_objToAccid.Add(_btn_face,model.PersonAccid);
                }
                if(model.PersonScore == 0){
                    if (model.PersonAccid == cs_main.getInstance.getCsUnionsBattle.SelfAccid) {
                        _lbl_level.text = "999+";
                    }else {
                        _lbl_level.text = "";
                    }
                }else {
                    _lbl_level.text = model.PersonRank+"";
                }

                _lbl_name.text = model.PersonName;
                setPersonScore(_lbl_reward,model.PersonScore);
                setPersonGold(_lbl_record,model.PersonGold);

                //face
                for (int i=0;i<_btn_face.transform.childCount; i++) {
                    GameObject go = _btn_face.transform.GetChild(i).gameObject;
                    if(go.CompareTag("FaceTag")){
                        setBtnFaceForContent (go,model.LeagueRankData);
                    }
                }
                //思考我的位置
                if (before_id > index) {
                    int end_id = index+5;
                    if (end_id > cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count) {
                        end_id = cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count;
                    }
                    for (int i = index; i< end_id; i++) {
                        cs_unionsbattle_rank_model model_2 = cs_main.getInstance.getCsUnionsBattle.SingleRankData [i];
                        if (model_2.PersonRank == cs_main.getInstance.getCsUnionsBattle.SelfRank) {
                            _obj_myself.SetActive(false);
                            break;
                        }
                        if(model_2.PersonRank >cs_main.getInstance.getCsUnionsBattle.SelfRank){
                            _obj_myself.transform.localPosition = _map_myself_offset[1];
                        }
                        if(model_2.PersonRank <cs_main.getInstance.getCsUnionsBattle.SelfRank){
                            _obj_myself.transform.localPosition = _map_myself_offset[0];
                        }
                        if (cs_main.getInstance.getCsUnionsBattle.SelfRank == 0) {
                            _obj_myself.transform.localPosition = _map_myself_offset[0];
                        }
                        _obj_myself.SetActive(true);
                    }
                }else if(before_id <= index ){
                    // Index rose or stayed the same: the scan runs from index down to index-4,
                    // clamped at 0, with the same placement rule.
                    int start_id = index-4;
                    if (start_id < 0) {
                        start_id = 0;
                    }
                    for (int i = index; i>= start_id; i--) {
                        cs_unionsbattle_rank_model model_2 = cs_main.getInstance.getCsUnionsBattle.SingleRankData [i];
                        if (model_2.PersonRank == cs_main.getInstance.getCsUnionsBattle.SelfRank) {
                            _obj_myself.SetActive(false);
                            break;
                        }
                        if(model_2.PersonRank >cs_main.getInstance.getCsUnionsBattle.SelfRank){
                            _obj_myself.transform.localPosition = _map_myself_offset[1];
                        }
                        if(model_2.PersonRank <cs_main.getInstance.getCsUnionsBattle.SelfRank){
                            _obj_myself.transform.localPosition = _map_myself_offset[0];
                        }
                        if (cs_main.getInstance.getCsUnionsBattle.SelfRank == 0) {
                            _obj_myself.transform.localPosition = _map_myself_offset[0];
                        }
                        _obj_myself.SetActive(true);
                    }
                }
                // Highlights the row when the entry's rank equals the local player's rank.
                if (model.PersonRank == cs_main.getInstance.getCsUnionsBattle.SelfRank) {
                    _myself_light.enabled = true;
                }else {
                    _myself_light.enabled = false;
                }
            }
        }
        // Recorded on every path that reaches the end, so the next call can compare its index with
        // this one.
        before_id = index;
    }
    /// <summary>
    /// Fills a row for a team other than the local player's: no extra self row and no floating row
    /// handling. A zero score shows a blank level.
    /// </summary>
    private void UpdateRequest2(Transform t, int index)
    {
        GameObject _btn_face = t.Find("button_face").gameObject;
        UILabel _lbl_level = t.Find("label_level").GetComponent<UILabel>();
        UILabel _lbl_name = t.Find("label_name").GetComponent<UILabel>();
        UILabel _lbl_reward = t.Find("label_reward").GetComponent<UILabel>();
        UILabel _lbl_record = t.Find("label_record").GetComponent<UILabel>();
        UISprite _myself_light = t.Find("myself_light").GetComponent<UISprite>();

        _lbl_level.text = (index+1)+"";
        _lbl_name.text = "-----";
        _lbl_reward.text = "-----";
        _lbl_record.text = "-----";
        _myself_light.enabled = false;

        cs_unionsbattle_rank_model model = cs_main.getInstance.getCsUnionsBattle.SingleRankData [index];
        if(dic_objToAccid.ContainsKey(_btn_face)){
            dic_objToAccid[_btn_face] = model.PersonAccid;
        }else{
            dic_objToAccid.Add(_btn_face,model.PersonAccid);
        }
        if(model.PersonScore == 0){
            _lbl_level.text = "";
        }else {
            _lbl_level.text = model.PersonRank+"";
        }

        _lbl_name.text = model.PersonName;
        setPersonScore(_lbl_reward,model.PersonScore);
        setPersonGold(_lbl_record,model.PersonGold);

        //face
        for (int i=0;i<_btn_face.transform.childCount; i++) {
            GameObject go = _btn_face.transform.GetChild(i).gameObject;
            if(go.CompareTag("FaceTag")){
                setBtnFaceForContent (go,model.LeagueRankData);
            }
        }
    }
    /// <summary>
    /// Toggles the player list. An open list is closed, and each of the current teams returns to
    /// the slot for its rank with its arrow unrotated. A closed list moves the pressed team's row
    /// and arrow to slot 0, turns the arrow 180 degrees, hides the other teams and then opens the
    /// list.
    /// </summary>
    private void setScrollViewShow()
    {
        int num = cs_main.getInstance.getCsUnionsBattle.UnionsBattleNumberNow;
        if (_obj_content.activeSelf == true) {
            _obj_content.SetActive(false);
            for (int i=0; i<num; i++) {
                // TargetPosID must be 1 to 5 here, since a value of -1 would index slot -2 and
                // throw.
                int target_pos_id = _leaguerank_buf[i].TargetPosID-1;
                _go_btn_arrow [i].transform.localPosition = _map_arrow_offset [target_pos_id];
                _go_team_list [i].transform.localPosition = _map_team_offset [target_pos_id];

                _go_btn_arrow [i].transform.localRotation = Quaternion.Euler(0f,0f,0f);
                _go_btn_arrow[i].SetActive(true);
                _go_team_list[i].SetActive(true);
            }
        }
        else
        {
            for (int i=0; i<num; i++) {
                if (i == _pressID) {
                    _go_btn_arrow[i].transform.localPosition = _map_arrow_offset[0];
                    _go_team_list[i].transform.localPosition = _map_team_offset [0];

                    _go_btn_arrow [i].transform.localRotation = Quaternion.Euler(0f,0f,180f); 
                    _go_btn_arrow[i].SetActive(true);
                    _go_team_list[i].SetActive(true);
                }else {
                    _go_team_list[i].SetActive(false);
                    _go_btn_arrow[i].SetActive(false);
                    _go_btn_arrow [i].transform.localRotation = Quaternion.Euler(0f,0f,0f);
                }
            }
            _obj_content.SetActive(true);
        }
    }
    /// <summary>
    /// Applies the team count: 3 or 5 enables that many rows and heads and gives each a color,
    /// title and zero score from UnionsBattleColoArray. Any other count leaves those settings
    /// unchanged. The loop then sets the my-team flag, shows rows and arrows only below the count,
    /// and ranks teams by index.
    /// </summary>
    private void setUnionsBattleInfo()
    {
        if (cs_main.getInstance.getCsUnionsBattle.UnionsBattleNumberNow == 3) {
            _leaguerank_buf[0].setEnable(true);
            _leaguerank_buf[1].setEnable(true);
            _leaguerank_buf[2].setEnable(true);
            _leaguerank_buf[3].setEnable(false);
            _leaguerank_buf[4].setEnable(false);
            _mainhead_buf[0].setEnable(true);
            _mainhead_buf[1].setEnable(true);
            _mainhead_buf[2].setEnable(true);
            _mainhead_buf[3].setEnable(false);
            _mainhead_buf[4].setEnable(false);
            _leaguerank_buf[0].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
            _leaguerank_buf[1].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
            _leaguerank_buf[2].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
            _mainhead_buf[0].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
            _mainhead_buf[1].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
            _mainhead_buf[2].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
            _leaguerank_buf[0].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
            _leaguerank_buf[1].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
            _leaguerank_buf[2].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
            _mainhead_buf[0].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
            _mainhead_buf[1].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
            _mainhead_buf[2].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
            _leaguerank_buf[0].setScore(0);
            _leaguerank_buf[1].setScore(0);
            _leaguerank_buf[2].setScore(0);
            _mainhead_buf[0].setScore(0);
            _mainhead_buf[1].setScore(0);
            _mainhead_buf[2].setScore(0);
        }else if (cs_main.getInstance.getCsUnionsBattle.UnionsBattleNumberNow == 5) {
            _leaguerank_buf[0].setEnable(true);
            _leaguerank_buf[1].setEnable(true);
            _leaguerank_buf[2].setEnable(true);
            _leaguerank_buf[3].setEnable(true);
            _leaguerank_buf[4].setEnable(true);
            _leaguerank_buf[0].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
            _leaguerank_buf[1].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
            _leaguerank_buf[2].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
            _leaguerank_buf[3].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[3]);
            _leaguerank_buf[4].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[4]);
            _leaguerank_buf[0].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
            _leaguerank_buf[1].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
            _leaguerank_buf[2].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
            _leaguerank_buf[3].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[3]);
            _leaguerank_buf[4].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[4]);
            _leaguerank_buf[0].setScore(0);
            _leaguerank_buf[1].setScore(0);
            _leaguerank_buf[2].setScore(0);
            _leaguerank_buf[3].setScore(0);
            _leaguerank_buf[4].setScore(0);

            _mainhead_buf[0].setEnable(true);
            _mainhead_buf[1].setEnable(true);
            _mainhead_buf[2].setEnable(true);
            _mainhead_buf[3].setEnable(true);
            _mainhead_buf[4].setEnable(true);
            _mainhead_buf[0].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
            _mainhead_buf[1].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
            _mainhead_buf[2].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
            _mainhead_buf[3].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[3]);
            _mainhead_buf[4].setColor(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[4]);
            _mainhead_buf[0].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[0]);
            _mainhead_buf[1].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[1]);
            _mainhead_buf[2].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[2]);
            _mainhead_buf[3].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[3]);
            _mainhead_buf[4].setTitle(cs_main.getInstance.getCsUnionsBattle.UnionsBattleColoArray[4]);
            _mainhead_buf[0].setScore(0);
            _mainhead_buf[1].setScore(0);
            _mainhead_buf[2].setScore(0);
            _mainhead_buf[3].setScore(0);
            _mainhead_buf[4].setScore(0);
        }
        // Every team gets rank i+1 here, so TargetPosID is valid before any sort runs; for example
        // team 0 starts at slot 0.
        for (int i=0; i<5; i++) {
            if (i == cs_main.getInstance.getCsUnionsBattle.UnionsBattleMyTeam) {
                _leaguerank_buf[i]._isMyTeam = true;
                _leaguerank_buf[i].setMyTeam(true);
            }else {
                _leaguerank_buf[i]._isMyTeam = false;
                _leaguerank_buf[i].setMyTeam(false);
            }
            if (i < cs_main.getInstance.getCsUnionsBattle.UnionsBattleNumberNow) {
                _go_team_list[i].SetActive(true);
                _go_btn_arrow [i].SetActive (true);
            }else {
                _go_team_list[i].SetActive(false);
                _go_btn_arrow [i].SetActive (false);
            }
            _leaguerank_buf[i].setRank(i+1);
            _mainhead_buf[i].setRank(i+1);
        }
    }
    /// <summary>
    /// Reads each team's first model for the score and head data; a team with no models scores 0.
    /// The teams are then sorted by score, ranks are reassigned and arrows, rows and heads are
    /// moved to the slots for their ranks.
    /// </summary>
    private void updateUnionsBattleInfo()
    {
        Dictionary<int,cs_unionsbattle_rank_model[]> TeamList = cs_main.getInstance.getCsUnionsBattle.LeagueRankData;
        Dictionary<int,double> _sort_list = new Dictionary<int,double>();
        for (int i=0;i<TeamList.Count; i++)
        {
            if(i==cs_main.getInstance.getCsUnionsBattle.UnionsBattleMyTeam){
                _leaguerank_buf[i].setMyFace();
            }
            if (TeamList[i].Length == 0) {//根本沒隊伍
                _sort_list.Add(i,0);
            }else{
                _leaguerank_buf[i].setScore(TeamList[i][0].TeamScore);//設定分數
                _mainhead_buf[i].updateContent(TeamList[i][0]);//設定第一個選手的資料
                _sort_list.Add(i,TeamList[i][0].TeamScore);
            }
        }

        //sort
        int [] sort_list = doSort(_sort_list);
        for (int i = 0; i<sort_list.Length; i++) {
            int resetId = sort_list[i];
            int target_pos_id = _leaguerank_buf[resetId].TargetPosID-1;
            _go_btn_arrow[i].transform.localPosition = _map_arrow_offset [target_pos_id];
            _go_team_list[i].transform.localPosition = _map_team_offset [target_pos_id];
            _mainhead_buf[i].getInstance.transform.localPosition = _map_mainHead_offset [target_pos_id];
        }
        // Ranks and TargetPosID are updated here, so setRank on each head also re-tints its badge
        // with the team's stored color.
        for (int i = 0; i<sort_list.Length; i++)
        {
            int resetId = sort_list[i];
            _leaguerank_buf[resetId].setRank(i+1);//設定目前的名次
            _mainhead_buf[resetId].setRank(i+1);
            _go_btn_arrow[resetId].transform.localPosition = _map_arrow_offset [i];
            _go_team_list[resetId].transform.localPosition = _map_team_offset [i];
            _mainhead_buf[resetId].getInstance.transform.localPosition = _map_mainHead_offset [i];
        }
        // Whatever the earlier loops placed, this loop leaves every team's arrow, row and head at
        // the slot of its current rank. For example, team 3 ranked first goes to slot 0.
        for (int i=0;i<_leaguerank_buf.Count;i++){
            int target_pos_id = _leaguerank_buf[i].TargetPosID-1;
            _go_btn_arrow[i].transform.localPosition = _map_arrow_offset [target_pos_id];
            _go_team_list[i].transform.localPosition = _map_team_offset [target_pos_id];
            _mainhead_buf[i].getInstance.transform.localPosition = _map_mainHead_offset [target_pos_id];
        }
    }
    /// <summary>
    /// Bubble-sorts team indices by score, highest first. It reads keys 0 to Count-1, so the keys
    /// must be dense, and it reorders the values of the dictionary it is given, because _tmp refers
    /// to the same object. Example: scores {0:50, 1:80, 2:80} give [1, 2, 0].
    /// </summary>
    private int[] doSort(Dictionary<int,double> sort_list)
    {
        Dictionary<int,double> _tmp = sort_list;
        int[] _res = new int[_tmp.Count];

        for (int i = 0; i < _res.Length; i++) {
            _res [i] = i;
        }

        double tempD = 0;
        int tempI = 0;
        //排序演算
        for (int i = 0; i < _tmp.Count; i++)
        {
            for (int j = 0; j < _tmp.Count - 1 - i; j++)
            {
                // The strict comparison never swaps equal scores, so tied teams keep their index
                // order.
                if (_tmp[j] < _tmp[j + 1])
                {
                    tempD = _tmp [j];
                    _tmp[j] = _tmp [j + 1];
                    _tmp [j + 1] = tempD;
                    tempI = _res [j];
                    _res[j] = _res [j + 1];
                    _res [j + 1] = tempI;
                }
            }
        }
        return _res;
    }
    /// <summary>
    /// Finds the local player's team index and sets up the list for the pressed team. If the local
    /// player's team is pressed, the count may include an extra self row and the local player's
    /// panel is filled. Any other team uses UpdateRequest2 and hides the floating self row.
    /// </summary>
    private void updateUnionsBattleSingleInfo()
    {
        int id = -1;
        int num = 0;
        for (int i=0; i<_leaguerank_buf.Count; i++) {
            if (_leaguerank_buf[i]._isMyTeam == true) {
                id = i;
            }
        }

        // Extra row count example: with 20 entries and SelfRank 35 the count is 21, so index 20
        // reaches the self-row branch. SelfRank 12 or 0 entries rank outside? No: SelfRank 12
        // gives 20, SelfRank 0 gives 21, and 5 or fewer entries never add the extra row.
        if (id == _pressID) {
            if (cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count > 0) {

                if (cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count <= 5) {
                    num = cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count;
                }
                else if (cs_main.getInstance.getCsUnionsBattle.SelfRank == 0) {
                    num = cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count + 1;
                }
                else if (cs_main.getInstance.getCsUnionsBattle.SelfRank <= cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count) {
                    num = cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count;
                }
                else {
                    num = cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count + 1;
                }
                _obj_myself.SetActive(true);
            
            }else {
                _obj_myself.SetActive(false);
            }
            cs_tournament_person_data info = cs_main.getInstance.getCsUnionsBattle.SelfRankData;

            setMyFaceForSpiecalContent (info);
            _ujsv_re_grid.Reposition();
            _ujsv_re_grid.SetContent(num, UpdateRequest);
        }
        else {
            num = cs_main.getInstance.getCsUnionsBattle.SingleRankData.Count;
            _ujsv_re_grid.Reposition();
            _obj_myself.SetActive(false);
            _ujsv_re_grid.SetContent(num, UpdateRequest2);
        }
    }
    /// <summary>
    /// Refreshes only scores, head data and head positions, reordered by score. Arrows and team
    /// rows stay where they are, so this is the update used while a team's list is open.
    /// </summary>
    private void updateMainheadInfo()
    {
        Dictionary<int,cs_unionsbattle_rank_model[]> _TeamList = cs_main.getInstance.getCsUnionsBattle.LeagueRankData;
        Dictionary<int,double> _sort_list = new Dictionary<int,double>();
        for (int i=0;i<_TeamList.Count; i++)
        {
            if (_TeamList[i].Length == 0) {//根本沒隊伍
                _sort_list.Add(i,0);
            }else{
                if(i==cs_main.getInstance.getCsUnionsBattle.UnionsBattleMyTeam){
                    _leaguerank_buf[i].setMyFace();
                }
                _leaguerank_buf[i].setScore(_TeamList[i][0].TeamScore);//設定分數
                _mainhead_buf[i].updateContent(_TeamList[i][0]);//設定第一個選手的資料
                _sort_list.Add(i,_TeamList[i][0].TeamScore);
            }
        }

        //sort
        int [] sort_list = doSort(_sort_list);
        for (int i = 0; i<sort_list.Length; i++)
        {
            int resetId = sort_list[i];
            _leaguerank_buf[resetId].setRank(i+1);//設定目前的名次
            _mainhead_buf[resetId].setRank(i+1);
            _mainhead_buf[resetId].getInstance.transform.localPosition = _map_mainHead_offset [i];
        }
        for (int i=0;i<_leaguerank_buf.Count;i++){
            int target_pos_id = _leaguerank_buf[i].TargetPosID-1;
            _mainhead_buf[i].getInstance.transform.localPosition = _map_mainHead_offset [target_pos_id];
        }
    }
    /// <summary>
    /// Fills the fixed local player panel. Only a zero score shows "999+" here, whereas
    /// UpdateRequest's self row also treats rank 0 that way.
    /// </summary>
    private void setMyFaceForSpiecalContent(cs_tournament_person_data info)
    {
        if (cs_main.getInstance.getCsUnionsBattle.SelfScore == 0) {
            _lbl_myself_level.text = "999+";
        }else {
            _lbl_myself_level.text = cs_main.getInstance.getCsUnionsBattle.SelfRank+"";
        }
        _lbl_myself_name.text = cs_main.getInstance.getCsUnionsBattle.SelfName;
        setPersonScore(_lbl_myself_score,cs_main.getInstance.getCsUnionsBattle.SelfScore);
        setPersonGold(_lbl_myself_gold,cs_main.getInstance.getCsUnionsBattle.SelfGold);

        if ( info.ShowUID.Length > 0 && info.ShowUID[0] != 0) {
            _obj_myself_face_main_show.name = info.ShowUID;//SNS ID
            cs_main.getInstance.getCsWS.showProfileImage(_obj_myself_face_main_show, 0); //秀圖
        }
        else if (info.ShowName.Trim( '\0') .CompareTo("Guest")!=0) {
            GMethod.showLocalProfileImage(_obj_myself_face_main_show, info.ShowProfileImage, 0);//秀圖
        }
        else {
            GMethod.showLocalProfileImage(_obj_myself_face_main_show, 98, 0);//秀圖
        }
    }
    /// <summary>
    /// Applies the face rule to one FaceTag child of a row's face button.
    /// </summary>
    private void setBtnFaceForContent(GameObject face,cs_tournament_person_data info)
    {
        GameObject tempObj = face;
        if ( info.ShowUID.Length > 0 && info.ShowUID[0] != 0) {
            tempObj.name = info.ShowUID;//SNS ID
            cs_main.getInstance.getCsWS.showProfileImage(tempObj, 0); //秀圖
        }
        else if (info.ShowName.Trim( '\0') .CompareTo("Guest") != 0) {
            GMethod.showLocalProfileImage(tempObj, info.ShowProfileImage, 0);//秀圖
        }
        else {
            GMethod.showLocalProfileImage(tempObj, 98, 0);//秀圖
        }
    }
    /// <summary>
    /// Writes the score after a localized caption; zero or less shows dashes.
    /// </summary>
    private void setPersonScore(UILabel _lbl_target, double _score)
    {
        string str_score;
        if (_score > 0) {
            str_score = GMethod.conversionCashPoint(_score, 3,",");
        }
        else {
            str_score = "-------";//沒的時候顯示
        }
        _lbl_target.text = string.Format (cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11031) + ":{0}", str_score);
    }
    /// <summary>
    /// Writes gold after its own localized caption; zero or less shows dashes.
    /// </summary>
    private void setPersonGold(UILabel _lbl_target, double _gold)
    {
        string str_gold;
        if (_gold > 0) {
            str_gold = GMethod.conversionCashPoint(_gold, 3,",");
        }
        else {
            str_gold = "-------";//沒的時候顯示
        }
        _lbl_target.text = string.Format (cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11032) + ":{0}", str_gold);
    }
    /// <summary>
    /// Creates a small game table under the list anchor at depth offset 10, fills it with the data
    /// for that id and scales it to 0.6. Indices 0 to 3 place the tables in a 2x2 grid (x 318 or
    /// 464, y -145 or -285); other indices keep the control's default position.
    /// </summary>
    private void initTypeGameTable(int index, int gameType,int id,GameObject _target)
    {
        // create ObjectSimpleTableControl
        ObjectSimpleTableControl table = new ObjectSimpleTableControl(_target);
        
        // initialize
        table.Create().Show(null);
        
        // setting table
        table.OffsetDepth(10);
        table.SetData(DatasManager.Get<GameTableDatas>().GetData(id));

        
        // setting position
        if (index == 0) {
            table.SetPosition(318, -145);
        }else if (index == 1) {
            table.SetPosition(464, -145);
        }else if (index == 2) {
            table.SetPosition(318, -285);
        }else if (index == 3) {
            table.SetPosition(464, -285);
        }
        table.SetScale(0.6f, 0.6f);
    }
    /// <summary>
    /// Marks every recommended table under the anchor as client-closed when no lobby main instance
    /// exists, and as open otherwise.
    /// </summary>
    private void checkRecommendDataState()
    { 
        foreach (ObjectSimpleTable item in _obj_ListAnchor.GetComponentsInChildren<ObjectSimpleTable>())
        {
            ((ObjectSimpleTableControl)item.UIControl).IsClientClose = cs_lobby_main.getInstance == null;
        }         
    }
    /// <summary>
    /// The three tabs carry their own UILabel, so their captions are set from the string table here
    /// along with the time-left and play-now captions.
    /// </summary>
    private void setLocalLangue()
    {
        _go_LeagueRank.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11039);
        _go_BattleRank.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11040);
        _go_Info.GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11041);
        _lbl_timeleft.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11043);
        _lbl_playnow.text = cs_xml_data.getInstance.getStr(DefStrID.UnionsBattle_LeagueRank_11044);
    }
    /// <summary>
    /// Restarts the first timer, stores the seconds and shows them on the league time label. The
    /// same text goes to the shared label only when _title_type is 2. Both writes are skipped if
    /// the shared label is null.
    /// </summary>
    private void setRemainSec(int sec)
    {
        _collect_timer.Stop ();
        _collect_timer.Interval = 1000;  // 持續時間 1000 = 1秒
        _collect_timer.Start ();
        _collect_remain_sec = sec;
        if (_lbl_TimeTmp != null) 
        {
            if(_title_type == 2)
            {
                _lbl_TimeTmp.text = GMethod.getTimeFromSec(sec);
                _lbl_TimeTmp.MakePixelPerfect();
            }
            _lbl_LeagueRankTime.text = GMethod.getTimeFromSec(sec);
            _lbl_LeagueRankTime.MakePixelPerfect();
        }
        // A start value of zero or less goes straight to onDecSec, which stops the timer again and
        // shows dashes, so an end time already in the past shows "--:--:--" at once.
        if (_collect_remain_sec <= 0) {
            onDecSec(null,null);
        }
    }
    /// <summary>
    /// Each tick lowers the count and calls setRemainSec, which restarts the timer. Example: with 2
    /// left, a tick gives 1; the next tick gives 0, setRemainSec(0) shows 0 and calls back here,
    /// and this call stops the timer and shows dashes.
    /// </summary>
    void onDecSec(object source, System.Timers.ElapsedEventArgs e)
    {
        if (_collect_remain_sec > 0) {
            _collect_remain_sec--;
            setRemainSec(_collect_remain_sec);
        }else {
            _collect_timer.Stop();
            if(_title_type == DefUnionsbattleRankType.TOURNAMENT)
            {
                _lbl_TimeTmp.text = "--:--:--";
                _lbl_TimeTmp.MakePixelPerfect();
            }
            _lbl_LeagueRankTime.text = "--:--:--";
            _lbl_LeagueRankTime.MakePixelPerfect();
        }
    }
    /// <summary>
    /// Restarts the second timer and shows the seconds on the battle time label, mirrored to the
    /// shared label while _title_type equals ALLS.
    /// </summary>
    private void setRemainSec2(int sec)
    {
        _collect_timer2.Stop ();
        _collect_timer2.Interval = 1000;  // 持續時間
        _collect_timer2.Start ();
        _collect_remain_sec2 = sec;
        if (_lbl_TimeTmp != null) 
        {   
            if(_title_type == DefUnionsbattleRankType.ALLS)
            {
                _lbl_TimeTmp.text = GMethod.getTimeFromSec(sec);
                _lbl_TimeTmp.MakePixelPerfect();
            }
            _lbl_BattleRankTime.text = GMethod.getTimeFromSec(sec);
            _lbl_BattleRankTime.MakePixelPerfect();
        }
        if (_collect_remain_sec2 <= 0) {
            onDecSec2(null,null);
        }
    }
    /// <summary>
    /// The same countdown trace as onDecSec, for the second timer and the battle time label.
    /// </summary>
    void onDecSec2(object source, System.Timers.ElapsedEventArgs e)
    {
        if (_collect_remain_sec2 > 0) {
            _collect_remain_sec2--;
            setRemainSec2(_collect_remain_sec2);
        }else {
            _collect_timer2.Stop();
            if(_title_type == DefUnionsbattleRankType.ALLS)
            {
                _lbl_TimeTmp.text = "--:--:--";
                _lbl_TimeTmp.MakePixelPerfect();
            }
            _lbl_BattleRankTime.text = "--:--:--";
            _lbl_BattleRankTime.MakePixelPerfect(); 
        }
    }
    /// <summary>
    /// Remaining seconds are the end time minus the local clock plus the server offset. Example:
    /// end 5000, local 4800, offset -100 gives 5000 - 4700 = 300. Any other type leaves both times
    /// at 0, starts no timer and only updates _title_type.
    /// </summary>
    private void setGameTime(int type=DefUnionsbattleRankType.TOURNAMENT)
    {
        _title_type = type;
        long now_time_use_send = cs_main.getInstance.getCsUnionsBattle.NowTimeLocal();
        long _now_time = 0;
        long _end_time = 0;
        if (type == DefUnionsbattleRankType.TOURNAMENT) {
            _now_time = cs_main.getInstance.getCsUnionsBattle.DayNowTime;
            _end_time = cs_main.getInstance.getCsUnionsBattle.DayEndTime;
        }else if (type == DefUnionsbattleRankType.ALLS) {
            _now_time = cs_main.getInstance.getCsUnionsBattle.NowTime;
            _end_time = cs_main.getInstance.getCsUnionsBattle.EndTime;
        }
        long remain_sec = 0;
        long offset_time = cs_main.getInstance.getCsUnionsBattle.OffsetTime;
        remain_sec = _end_time - (now_time_use_send+offset_time);
        if (type == DefUnionsbattleRankType.TOURNAMENT) {
            setRemainSec((int)remain_sec);
        }else if (type == DefUnionsbattleRankType.ALLS) {
            setRemainSec2((int)remain_sec);
        }
    }
    /// <summary>
    /// Whole seconds since 1970-01-01 from the UTC clock. Both tick counts are divided before
    /// subtracting, so any fraction of a second is dropped.
    /// </summary>
    private long NowTime()
    {
        long nowTicks = DateTimeOffset.UtcNow.Ticks / TimeSpan.TicksPerSecond;
        long originTicks = new DateTime(1970, 1, 1).Ticks / TimeSpan.TicksPerSecond;
        return nowTicks - originTicks;
    }
    /// <summary>
    /// Logs the close button, hides the panel and collapses an open list. It resets the view to the
    /// league-tab layout with the content hidden, restarts only the second-type countdown, hides
    /// the paytable and fires discount trigger 7.
    /// </summary>
    private void ClosePanel()
    {
        cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.UnionsBattleClose,0);
        _panelGameObj.SetActive(false);
        if (_obj_content.activeSelf == true) {
            setScrollViewShow ();
        }
        _go_LeagueRankTag.SetActive(false);
        _go_RankTeamTag.SetActive(false);
        _go_PlayNowTag.SetActive(false);
        _sp_main_bg.spriteName = "main_bg01";
        setGameTime(2);
        _go_LeagueRank.GetComponent<BoxCollider>().enabled = false;
        _go_BattleRank.GetComponent<BoxCollider>().enabled = true;
        _go_Info.GetComponent<BoxCollider>().enabled = true;
        _cs_ngui_paytable.visible = false;
        DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_7);
    }
    #endregion
}
