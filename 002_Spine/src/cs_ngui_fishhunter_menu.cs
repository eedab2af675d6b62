/*
 * Drives the in-game panel of the fish hunter table. V_Create binds NGUI widgets by path. Clicks
 * on the bet, auto, info, skill, news and neighbour face buttons become calls on
 * cs_fishhunter_main or skill requests to the server, and observer notifications about players,
 * news and table seats refresh the panel. Each bound neighbour seat gets a nested menu_info
 * holding its level, gold, face and title widgets, kept in _info_buf by seat id. Timed effects
 * (title, trail, tide, wheel, chest, win counter) play a tween and register a one-shot finish
 * callback that hides the effect or starts the next stage, while news banners are queued and paced
 * by FixUpdate, which must be called every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_ngui_fishhunter_menu : cs_ngui_base {
    //====button parts
    protected GameObject _btn_Auto = null;
    protected GameObject _btn_BetPlus = null;
    protected GameObject _btn_BetMinus = null;
    /// <summary>
    /// Widgets of one neighbour seat, built by bindFromSeatID from the Neighbor{ui_index} subtree;
    /// the constructor ends by calling init, so a new entry starts with zero labels and hidden face
    /// and title.
    /// </summary>
    private class menu_info {
        public GameObject _btn_face = null;
        /// <summary>
        /// The inner "face" child of the face button; showFace renames it and hands it to the
        /// profile image loaders, while clicks are matched against the button itself.
        /// </summary>
        GameObject _face = null;
        public GameObject _anim_obj = null;
        public UILabel _label_level = null;
        public UILabel _label_gold = null;
        public GameObject _titleLayer = null;
        public UISprite _title_Icon = null;
        public UISprite _title_Text = null;
        public UISprite _title_bg1 = null;
        public UISprite _title_bg2 = null;
        /// <summary>
        /// TitleShow adds TitleShowEnd to this tween's onFinished as a one-shot callback, which is
        /// what clears TitleShowing after each show.
        /// </summary>
        public TweenScale _title_tween = null;

        public menu_info(GameObject btn_face, UILabel label_level, UILabel label_gold, GameObject anim_obj, 
            GameObject titleLayer, UISprite title_Icon, UISprite title_Text, UISprite title_bg1, UISprite title_bg2, TweenScale title_tween) {
            _btn_face = btn_face;
            _face = _btn_face.transform.Find("face").gameObject;
            _label_level = label_level;
            _label_gold = label_gold;
            _anim_obj = anim_obj;
            _titleLayer = titleLayer;
            _title_Icon = title_Icon;
            _title_Text = title_Text;
            _title_bg1 = title_bg1;
            _title_bg2 = title_bg2;
            _title_tween = title_tween;
            init();
        }

        /// <summary>
        /// Returns the seat to its empty state: both labels "0", title and face hidden, title flag
        /// cleared. Runs on construction and again when IN_GAME_TABLE reports the seat was vacated.
        /// </summary>
        public void init() {
            _label_level.text = "0";
            _label_gold.text = "0";
            _titleLayer.SetActive(false);
            _btn_face.SetActive(false);
            _face.SetActive(false);
            TitleShowing = false;
        }

        public void setGold(double num) {
            _label_gold.text = GMethod.conversionCash(num, 0);
        }

        public void setLevel(uint num) {
            _label_level.text = "" + num;
        }

        /// <summary>
        /// Spawns a floating "+ amount" label under anim_root for a neighbour's win; an amount of
        /// exactly zero spawns nothing.
        /// </summary>
        public void showAddGold(double num) {
            if(num != 0.0) {
                GameObject src = ResourcesBundleLoader.Load("_prefab/jump_label", typeof(GameObject)) as GameObject;
                if(src == null) {
                    Debug.LogError(string.Format("missing prefab: {0}", "_prefab/jump_label"));
                }
                GameObject obj = GameObject.Instantiate(src) as GameObject;
                // Assigning transform.parent keeps the world transform, so the next three lines
                // copy the prefab's local scale, position and rotation to place the clone relative
                // to anim_root instead.
                obj.transform.parent = _anim_obj.transform;
                obj.transform.localScale = src.transform.localScale;
                obj.transform.localPosition = src.transform.localPosition;
                obj.transform.localRotation = src.transform.localRotation;                
                
                UILabel label = obj.transform.Find("Label").GetComponent<UILabel>();
                // ShrinkContent with a fixed width of 170 scales a long amount down instead of
                // widening the label.
                label.overflowMethod = UILabel.Overflow.ShrinkContent;
                label.width = 170;
                label.depth = 8;
                label.color = Color.yellow;
                label.text = "+ " + num.ToString();
            }
        }

        /// <summary>
        /// Web type 0 renames _face to the uid and loads the picture through the web service; any
        /// other type uses a local image by index, and the name "Guest" forces index 98 whatever
        /// profileImage holds.
        /// </summary>
        public void showFace(int web_type, string uid, int profileImage, string name) {
            _btn_face.SetActive(true);
            if(web_type == 0) {
                _face.name = uid;
                cs_main.getInstance.getCsWS.showProfileImage(_face, 0);
            } else {
				if (name.CompareTo ("Guest") != 0) {
					GMethod.showLocalProfileImage (_face, profileImage, 0);
				} else {
					GMethod.showLocalProfileImage (_face, 98, 0);
				}
            }
        }

        /// <summary>
        /// True while a seat title tween plays; TitleShow returns at once while it is set, so a
        /// second title arriving during a show is dropped, not queued.
        /// </summary>
        public bool TitleShowing;
        public void TitleShow(int titleID){
            if(TitleShowing) return;

            string pixedName = DefMultiLang.GetFileNameWithFishCase();

            // Ids 1 to 5 choose the text, icon and light sprites, with the text name carrying the
            // locale suffix. Any other id leaves the previous sprites in place but still plays the
            // tween.
            switch (titleID)
            {
            case 1:
                _title_Text.spriteName = string.Format("Title_FishKing_{0}", pixedName);
                _title_Icon.spriteName = "Title_FishKing";
                _title_bg1.spriteName = "Title_Light";
                _title_bg2.spriteName = "Title_Light";
                break;
            case 2:
                _title_Text.spriteName = string.Format("Title_LuckyFishing_{0}", pixedName);
                _title_Icon.spriteName = "Title_LuckyFishing";
                _title_bg1.spriteName = "Title_Light";
                _title_bg2.spriteName = "Title_Light";
                break;
            case 3:
                _title_Text.spriteName = string.Format("Title_BigWin_{0}", pixedName);
                _title_Icon.spriteName = "Title_Coin";
                _title_bg1.spriteName = "Title_Light";
                _title_bg2.spriteName = "Title_Light";
                break;
            case 4:
                _title_Text.spriteName = string.Format("Title_MegaWin_{0}", pixedName);
                _title_Icon.spriteName = "Title_Coin";
                _title_bg1.spriteName = "Title_Light2";
                _title_bg2.spriteName = "Title_Light2";
                break;
            case 5:
                _title_Text.spriteName = string.Format("Title_JP_{0}", pixedName);
                _title_Icon.spriteName = "Title_Coin";
                _title_bg1.spriteName = "Title_Light2";
                _title_bg2.spriteName = "Title_Light2";
                break;
            }
            
            // The true argument makes the callback one-shot, so it is added again on every show
            // and fires only for this play.
            EventDelegate.Add(_title_tween.onFinished, TitleShowEnd, true);	
            // The seat title is hidden and shown with SetActive, whereas the main panel title is
            // moved between y 0 and y 2000.
            _titleLayer.SetActive(true);
            _title_tween.ResetToBeginning();
            _title_tween.PlayForward();
            TitleShowing = true;
        }

        public void TitleShowEnd(){
            TitleShowing = false;
            _titleLayer.SetActive(false);
        }
    }
    /// <summary>
    /// Seat id to neighbour widgets; filled by bindFromSeatID and read only after isContainsKey,
    /// which logs seats that were never bound.
    /// </summary>
    Dictionary<int,menu_info> _info_buf = new Dictionary<int, menu_info>();
    protected GameObject _btn_Info = null;
    protected GameObject _btn_AllScreen = null;
    protected GameObject _btn_News = null;
    protected GameObject _obj_Frozen = null;
    protected GameObject _obj_Lock = null;
    protected GameObject _obj_Fire = null;
    protected GameObject _obj_TideEffect = null;
    protected GameObject _forcoin = null;

    protected GameObject _btn_Lock = null;
    protected GameObject _btn_Frozen = null;
    protected GameObject _btn_Berserk = null;
    protected UISprite[] _sprite_SkillBG = null;
    protected UISprite[] _sprite_Skillvip = null;
    protected UISprite[] _sprite_Skillmask = null;
    protected UILabel[] _lable_Skilltime = null;
    /// <summary>
    /// Slot = skill id minus 1 (0 lock, 1 frozen, 2 berserk, by binding order). _SkillLevelEnough
    /// is set by InitSkill from VIP and level, _SkillcanUse by UpdateSkillTimer from the timer, and
    /// a skill click is sent only when both are true.
    /// </summary>
    protected bool[] _SkillLevelEnough = new bool[3];
    protected bool[] _SkillcanUse = new bool[3];

    protected UIPlayTween _tideControl1 = null;
    protected UIPlayTween _tideControl2 = null;
    //====title parts
    protected UISprite _title_Text = null;
    protected UISprite _title_Icon = null;
    protected UISprite _title_bg1 = null;
    protected UISprite _title_bg2 = null;
    protected TweenScale _title_tween = null;
    protected Transform _titleLayer;
    /// <summary>
    /// Guards the main title the same way menu_info.TitleShowing guards a seat title.
    /// </summary>
    bool TitleShowing = false;
    //====news parts
    protected cs_news_content _newsContent = null;
    protected TweenPosition _newsTween = null;
    protected UILabel _nameLabel = null;
    /// <summary>
    /// Six digit sprites for the news win amount, which InitNews fills from the last character of
    /// the amount text.
    /// </summary>
    protected GameObject[] NewsWin = null;
    protected UISprite _newsName = null;
    protected UISprite _newsWinType = null;
    //====win
    protected cs_scroll_value _label_win = null;
    protected TweenScale _win_scale = null;
    //====jp
    protected cs_scroll_value _label_jp = null;
    protected GameObject _JP_Turtle = null;

    //bet
    protected UISprite _auto = null;
    protected UILabel _bet = null;

    //Trail
    protected UISprite _trailMask = null;
    protected UIPlayTween _controller1 = null;
    protected UIPlayTween _controller2 = null;
    /// <summary>
    /// Four digit slots for the trail bet; slot 0 holds the lowest digit.
    /// </summary>
    protected GameObject[] _trailBet;

    //Wheel
    protected UIPlayTween _wheelTweenCtrl = null;
    protected GameObject _obj_wheel = null;
    protected UILabel _wheelBetText;

    //chest
    protected UIPlayTween _chestTweenCtrl1 = null;
    protected UIPlayTween _chestTweenCtrl2 = null;
    protected GameObject _obj_chest = null;
    protected UISpriteAnimationYoYo chestAnimation = null;
    protected UILabel _chestBetText;

    //Tournment
    protected GameObject NeighborLayer;
    protected UISprite _trailFishName;

    /// <summary>
    /// Registers with four observer subjects; their notifications arrive in V_OnNguiBridge.
    /// </summary>
    public cs_ngui_fishhunter_menu( GameObject source ) : base( false, true, source ) {
        _prefabName = "inGameFishHunter/panel_fishhunter_menu";
        _pixelPerfect = false;
        attachObesrvCb( NewsObs.Instance );
        attachObesrvCb( GameStateObs.Instance );
        attachObesrvCb( PlayInfoObs.Instance );
        attachObesrvCb( InGameTableObs.Instance );
    }

    /// <summary>
    /// News waiting behind the banner currently shown; created in V_Create, filled by TryShowWnd
    /// and drained by FixUpdate.
    /// </summary>
    protected Queue<cs_news_content> newsbuffer;
    /// <summary>
    /// Binds every widget by its path under the panel. Several effects are parked at local y 2000,
    /// which the show and hide methods use as the hidden position. The closing setAuto(false) sets
    /// the auto sprite and enables the bet buttons.
    /// </summary>
    protected override void V_Create() {
        newsbuffer = new Queue<cs_news_content>();

        //buttons
        _btn_Auto = bindGameObject("btn_auto");
        _btn_BetPlus = bindGameObject("btn_plus");
        _btn_BetMinus = bindGameObject("btn_minus");
        _btn_Info = bindGameObject("btn_info");
        _btn_AllScreen = bindGameObject("btn_allscreen");
        _forcoin = bindGameObject("CoinShowLayer");
        _auto = bindSprite("btn_auto/label");

        _bet = bindLabel("Bet_number");

        //win & jp
        _label_win = bindGameObject("Win_number").GetComponent<cs_scroll_value>();
        _win_scale = bindGameObject("Win_number").GetComponent<TweenScale>();
        _label_jp = _panelGameObj.transform.Find("JP_number").GetComponent<cs_scroll_value>();
        _JP_Turtle = bindGameObject ("JP_Turtle");
        _JP_Turtle.transform.localPosition = new Vector3 (0f, 2000f, 0f);

        //Trail
        string pixedName = DefMultiLang.GetFileNameWithFishCase();
        _trailMask = bindSprite("TrailPanel/BlackMask");
        _trailFishName = bindSprite(string.Format("TrailPanel/Tween/Text1_{0}/FishName", pixedName));
        bindGameObject(string.Format("TrailPanel/Tween/Text1_{0}", pixedName)).SetActive(true);
        bindGameObject(string.Format("TrailPanel/Tween/Text2_{0}", pixedName)).SetActive(true);

        _controller1 = bindGameObject("TrailPanel/TweenControl1").GetComponent<UIPlayTween>();
        _controller2 = bindGameObject("TrailPanel/TweenControl2").GetComponent<UIPlayTween>();
        _trailBet = new GameObject[4];
        // Binds Number0 to Number3 under the localised Text2 node.
        for(int i = 0; i < _trailBet.Length; i ++){
            _trailBet[i] = bindGameObject(string.Format("TrailPanel/Tween/Text2_{0}/Number{1}", pixedName, i));
        }

        //Frozen
        _obj_Frozen = bindGameObject("EffectPanel/FrozenBG");
        _obj_Frozen.transform.localPosition = new Vector3(0,2000,0);
        //lock
        _obj_Lock = bindGameObject("EffectPanel/LockSprite");
        _obj_Lock.transform.localPosition = new Vector3(0,2000,0);
        //Berserk
        _obj_Fire = bindGameObject("EffectPanel/BerserkFire");
        // The berserk fire starts stopped; FireObj plays or stops it.
        _obj_Fire.GetComponent<ParticleSystem>().Stop();

        //skills
        _btn_Lock = bindGameObject("btn_lock");
        _btn_Frozen = bindGameObject("btn_frozen");
        _btn_Berserk = bindGameObject("btn_berserk");
        // Slots 0, 1 and 2 follow the order lock, frozen, berserk, matching skill ids 1, 2 and 3
        // minus one.
        _sprite_SkillBG = new UISprite[3];
        _sprite_SkillBG[0] = bindSprite("btn_lock/background");
        _sprite_SkillBG[1] = bindSprite("btn_frozen/background");
        _sprite_SkillBG[2] = bindSprite("btn_berserk/background");

        _sprite_Skillvip = new UISprite[3];
        _sprite_Skillvip[0] = bindSprite("btn_lock/vip");
        _sprite_Skillvip[1] = bindSprite("btn_frozen/vip");
        _sprite_Skillvip[2] = bindSprite("btn_berserk/vip");

        _sprite_Skillmask = new UISprite[3];
        _sprite_Skillmask[0] = bindSprite("btn_lock/mask");
        _sprite_Skillmask[1] = bindSprite("btn_frozen/mask");
        _sprite_Skillmask[2] = bindSprite("btn_berserk/mask");

        _lable_Skilltime = new UILabel[3];
        _lable_Skilltime[0] = bindLabel("btn_lock/time");
        _lable_Skilltime[1] = bindLabel("btn_frozen/time");
        _lable_Skilltime[2] = bindLabel("btn_berserk/time");

        //TideEffect
        _tideControl1 = bindGameObject ("EffectPanel/SeaTide/SeaTideCtrl1").GetComponent<UIPlayTween>();
        _tideControl2 = bindGameObject ("EffectPanel/SeaTide/SeaTideCtrl2").GetComponent<UIPlayTween>();
        _obj_TideEffect = bindGameObject("EffectPanel/SeaTide/SeaTideCtrl1/SeaTideObj");
        _obj_TideEffect.transform.localPosition = new Vector3 (0, 2000, 0);

        //NewsLayer
        _btn_News = bindGameObject ("NewsLayer/Tween/btn_news");
        _newsTween = bindGameObject ("NewsLayer/Tween").GetComponent<TweenPosition>();
        _nameLabel = bindLabel("NewsLayer/Tween/Name");
        _newsName = bindSprite("NewsLayer/Tween/FishName");
        _newsWinType = bindSprite("NewsLayer/Tween/WinType");
        NewsWin = new GameObject[6];
        for( int i = 0; i < NewsWin.Length; i ++ ) {
            NewsWin[i] = bindGameObject("NewsLayer/Tween/Money/numbers_" + i);
        }

        //TitlePrefab
        _titleLayer = bindGameObject ("TitleLayer").transform;
        _titleLayer.localPosition = new Vector3(0f, 2000f, 0f);
        _title_Icon = bindSprite("TitleLayer/Tween/TitleIcon");
        _title_Text = bindSprite("TitleLayer/Tween/TitleText");
        _title_tween = bindGameObject("TitleLayer/Tween").GetComponent<TweenScale>();
        _title_bg1 = bindSprite("TitleLayer/TweenLight/Sprite(light)");
        _title_bg2 = bindSprite("TitleLayer/TweenLight/Sprite(light2)");

        //wheel
        _wheelTweenCtrl = bindGameObject("WheelLayer/WheelTweenCtrl").GetComponent<UIPlayTween>();
        _obj_wheel = bindGameObject("WheelLayer/Wheel");
        // Wheel and chest start inactive; WheelShow and ChestShow enable them for one show each.
        _obj_wheel.SetActive(false);
        _wheelBetText = bindLabel("WheelLayer/Wheel/PayBet");

        //Chest
        _chestTweenCtrl1 = bindGameObject("ChestLayer/ChestTweenCtrl1").GetComponent<UIPlayTween>();
        _chestTweenCtrl2 = bindGameObject("ChestLayer/ChestTweenCtrl2").GetComponent<UIPlayTween>();
        _obj_chest = bindGameObject("ChestLayer/Chest");
        _obj_chest.SetActive(false);
        chestAnimation = bindGameObject("ChestLayer/Chest/Chest_ani").GetComponent<UISpriteAnimationYoYo>();
        _chestBetText = bindLabel("ChestLayer/Chest/PayBet");

        NeighborLayer = bindGameObject("NeighborLayer");

        setAuto(false);
    }

    /// <summary>
    /// Returns true when the event was handled. A skill button counts only when both its level flag
    /// and its timer flag allow it; otherwise the click falls through to the face-button search
    /// and, finding no match, returns false.
    /// </summary>
    protected override bool V_OnNguiWndEvent ( aNguiEvent e ) {
        if( e.evnetType == NguiEventType.onClick ) {
            if( e.fromGameObj.Equals( _btn_Auto ) ) {
                cs_fishhunter_main.getInstance.SwitchAuto();
                return true;
            } else if( e.fromGameObj.Equals( _btn_BetPlus ) ) {
                cs_fishhunter_main.getInstance.UpBetNumber();
                return true;
            } else if( e.fromGameObj.Equals( _btn_BetMinus ) ) {
                cs_fishhunter_main.getInstance.DownBetNumber();
                return true;
            } else if( e.fromGameObj.Equals( _btn_Info ) ) {
                cs_fishhunter_main.getInstance.showPaytable();
                return true;
            } else if( e.fromGameObj.Equals( _btn_Lock ) && _SkillcanUse[0] && _SkillLevelEnough[0]) {
                cs_net_sender_fishhunter.getInstance.sendUseSkill(1);
                return true;
            } else if( e.fromGameObj.Equals( _btn_Frozen ) && _SkillcanUse[1] && _SkillLevelEnough[1]) {
                cs_net_sender_fishhunter.getInstance.sendUseSkill(2);
                return true;
            } else if( e.fromGameObj.Equals( _btn_Berserk ) && _SkillcanUse[2] && _SkillLevelEnough[2]) {
                cs_net_sender_fishhunter.getInstance.sendUseSkill(3);
                return true;
            } else if( e.fromGameObj.Equals( _btn_News ) ) {
                // _newsContent is null between banners, so a click then opens nothing but is still
                // reported as handled.
                if (_newsContent != null) {
                    PanelPlayerInfoControl.ShowProfile((int)_newsContent.news_acc_id);
                }
                return true;
            } else {
                // Matches the clicked object against each seat's face button, then maps seat to
                // net id to player and opens that player's profile; a missing player still counts
                // as handled.
                foreach( KeyValuePair<int,menu_info> pair in _info_buf ) {
                    if( e.fromGameObj.Equals( pair.Value._btn_face ) ) {
                        cs_player_data player = cs_main.getInstance.getCsFishHunter.getPlayerData(cs_main.getInstance.getCsFishHunter.getNetIdFromSeatId[pair.Key]);
                        if(player != null) {
                            PanelPlayerInfoControl.ShowProfile((int)player.full_show_info.accID);
                        }
                        return true;
                    }
                }
                return false;
            }
        } else if( e.evnetType == NguiEventType.onPress ) {
            if( e.fromGameObj.Equals( _btn_AllScreen ) ) {
                cs_fishhunter_main.getInstance._fortControler.click = true;
            }
            return true;
        }
        return false;                                                                                                                                                              
    }

    /// <summary>
    /// Notification kinds 1000 and 1001 mean different things per subject: level and gold for
    /// PLAYER_INFO, a new item for NEWS, a player seated or a seat vacated for IN_GAME_TABLE.
    /// </summary>
    protected override void V_OnNguiBridge ( Subject suject, int notify_kind, ArrayList args ) {
        if( suject.getSubjectKind() == SubjectKind.PLAYER_INFO ) {
            switch(notify_kind) {
            case 1000 :
                uint net1 = (uint)args[0];
                // args[0] is the net id and args[1] the new value; updates carrying the local
                // player's own net id are ignored here, and a seat id of -1 or an unbound seat is
                // skipped.
                if(net1 != cs_player_self_data.getInstance.net_id) {
                    int seat_id = cs_main.getInstance.getCsFishHunter.getSeatIdFromNetId(net1);

                    if(seat_id != -1 && isContainsKey(seat_id)){
                        _info_buf[seat_id].setLevel((uint)args[1]);
                    }
                }
                break;
            case 1001 :
                uint net2 = (uint)args[0];
                if(net2 != cs_player_self_data.getInstance.net_id) {
                    int seat_id = cs_main.getInstance.getCsFishHunter.getSeatIdFromNetId(net2);

                    if(seat_id != -1 && isContainsKey(seat_id)){
                        _info_buf[seat_id].setGold((double)args[1]);
                    }
                }
                break;
            }
        } else if( suject.getSubjectKind() == SubjectKind.NEWS ) {
            switch(notify_kind) {
            case 1000 :
                cs_news_content newsContent = (cs_news_content)args[0];
                // Only play areas 30 and 31 reach the banner; other news is ignored.
                if (newsContent.news_play_area_id == 31 || newsContent.news_play_area_id == 30)
                {
                    TryShowWnd(newsContent);
                }
                break;
            }
        } else if( suject.getSubjectKind() == SubjectKind.IN_GAME_TABLE ) {
            switch(notify_kind) {
            case 1000:
                // args hold the net id and seat id; when the player data is found, the seat shows
                // that player's gold, level and face.
                uint net_id = (uint)args[0];
                int seat_id = (int)args[1];
                cs_player_data playerData = cs_main.getInstance.getCsFishHunter.getPlayerData(net_id);
                
                if(playerData != null && isContainsKey(seat_id)){
                    _info_buf[seat_id].setGold(playerData.full_show_info.money);
                    _info_buf[seat_id].setLevel(playerData.full_show_info.main_level);
                    _info_buf[seat_id].showFace(playerData.full_show_info.login_web_type, playerData.full_show_info.login_web_UID, playerData.full_show_info.profileImage, playerData.full_show_info.nickname);
                }
                
                break;
            case 1001:
                // Vacated seat: its widgets return to the init state.
                int seat_id1 = (int)args[0];
                if(isContainsKey(seat_id1)){
                    _info_buf[seat_id1].init();
                }
                break;
            }
        }
    }

    protected override void V_postVisible( bool isVisible ) {
        _panelGameObj.SetActive( isVisible );
    }

    protected override void V_Destroy() {
    }

    /// <summary>
    /// Paces the news banner. While a banner shows, its timer grows by the frame time, and it ends
    /// after 1 second if more news waits, otherwise after 10 seconds. When no banner shows and none
    /// is current, the next queued item starts. Example: a banner at 0.98 s gains a queued item; on
    /// the frame the timer reaches 1.0 it is ended, and the next frame dequeues and plays the
    /// waiting item.
    /// </summary>
    public void FixUpdate(){
        if(_nowShowNews)
        {
            _newsTimer += Time.deltaTime;
        }
        else if(newsbuffer.Count > 0 && _newsContent == null)
        {
            _newsContent = newsbuffer.Dequeue();
            PlayNews();
        }
        
        // The 1-second cut applies only while something is queued; a lone banner stays up until 10
        // seconds. EndNews zeroes the timer, so neither check fires again for the same banner.
        if (newsbuffer.Count > 0 && _newsTimer >= 1)
        {
            EndNews();
        }
        else if (_newsTimer >= 10)
        {
            EndNews();
        }
    }

    /// <summary>
    /// Creates the widget set for one seat from the Neighbor{ui_index} subtree. Dictionary.Add
    /// throws if the seat id is already present, so each seat id can be bound once.
    /// </summary>
    public void bindFromSeatID( int seat_id, int ui_index ) {
        _info_buf.Add( seat_id,
           new menu_info( bindGameObject( "NeighborLayer/Neighbor" + ui_index + "/info/button_face" ),
                         bindLabel( "NeighborLayer/Neighbor" + ui_index + "/info/label_level_num" ),
                         bindLabel( "NeighborLayer/Neighbor" + ui_index + "/info/label_gold_num" ),
                         bindGameObject( "NeighborLayer/Neighbor" + ui_index + "/anim_root" ),
                    
                        bindGameObject ("NeighborLayer/Neighbor" + ui_index + "/TitleLayer"),
                        bindSprite("NeighborLayer/Neighbor" + ui_index + "/TitleLayer/Tween/TitleIcon"),
                        bindSprite("NeighborLayer/Neighbor" + ui_index + "/TitleLayer/Tween/TitleText"),
                        bindSprite("NeighborLayer/Neighbor" + ui_index + "/TitleLayer/TweenLight/Sprite(light)"),
                        bindSprite("NeighborLayer/Neighbor" + ui_index + "/TitleLayer/TweenLight/Sprite(light2)"),
                        bindGameObject ("NeighborLayer/Neighbor" + ui_index + "/TitleLayer/Tween").GetComponent<TweenScale>()
                      )
               );
    }

    /// <summary>
    /// Checks a seat before _info_buf is indexed; a missing seat is logged as an error and reported
    /// false so callers skip it.
    /// </summary>
    bool isContainsKey( int seat_id ) {
        if( _info_buf.ContainsKey( seat_id ) ) {
            return true;
        } else {
            Debug.LogError( "_info_buf overflow : " + seat_id );
            return false;
        }
    }

    /// <summary>
    /// Shows the jackpot turtle at (260, 280) or returns it to y 2000.
    /// </summary>
    public void JackPotShow(bool enble){
        if(enble) {
            _JP_Turtle.transform.localPosition = new Vector3 (260f, 280f, 0f);
        } else {
            _JP_Turtle.transform.localPosition = new Vector3 (0f, 2000f, 0f);
        }
    }

    public void setBetNum( uint Bet ) {
        _bet.text = GMethod.conversionCashPoint((double)(Bet), 3, ",");
    }

    /// <summary>
    /// While auto is on, the button sprite uses the stop_ name and bet plus and minus are disabled
    /// so the bet cannot change; off restores the auto_ name and enables them. Both names carry the
    /// locale suffix.
    /// </summary>
    public void setAuto(bool isauto){
        string pixedName = DefMultiLang.GetFileNameWithFishCase();
        if(isauto) {          
            _auto.spriteName = "stop_" + pixedName;
            _btn_BetPlus.GetComponent<UIButton>().isEnabled = false;
            _btn_BetMinus.GetComponent<UIButton>().isEnabled = false;
        } else {
            _auto.spriteName = "auto_" + pixedName;
            _btn_BetPlus.GetComponent<UIButton>().isEnabled = true;
            _btn_BetMinus.GetComponent<UIButton>().isEnabled = true;
        }
    }

    /// <summary>
    /// Plays the win counter's scale tween once; when it ends, ResetWinMoneyEnd rewinds the tween
    /// and sets the counter straight to 0.
    /// </summary>
    public void ResetWinMoney() {
        EventDelegate.Add(_win_scale.onFinished, ResetWinMoneyEnd, true);  
        _win_scale.PlayForward();
    }

    public void ResetWinMoneyEnd() {
        _win_scale.ResetToBeginning();
        _label_win.InitDisplayValue( 0l );
    }

    public void SetWinMoney ( long Money ) {
        _label_win.PlayScrollValue( Money, 1L );
    }

    /// <summary>
    /// Spawns a coin popup at a world position under CoinShowLayer, enables one Gold_ child chosen
    /// by fish size, shows the formatted amount and destroys the popup after 0.8 s.
    /// </summary>
    public void CoinShow(Vector3 position, GameObject coin, long Money, int fishSize) {

        GameObject newGameObj = NGUITools.AddChild(_forcoin, coin, 30);
        newGameObj.transform.position = position;

        // Sizes 0 and above 3 become 3; for example, fishSize 5 enables Gold_3 and fishSize 2
        // enables Gold_2.
        if (fishSize > 3 || fishSize == 0) fishSize = 3;

        newGameObj.transform.Find(string.Format("Gold_{0}", fishSize)).gameObject.SetActive(true);

        newGameObj.transform.Find("Money").gameObject.GetComponent<UILabel>().text = " + " + GMethod.conversionCashPoint((double)Money, 3, ",");
        
        GameObject.Destroy(newGameObj, 0.8f);
    }

    public void updateJP( double num ){
        _label_jp.PlayScrollValue(num);
    }
    
    /// <summary>
    /// Converts the amount to double for menu_info.showAddGold; unbound seats are logged and
    /// skipped.
    /// </summary>
    public void AddMoneyForNeighbor ( int seatID, long Money ) {
        double AddM = Money;
        if(isContainsKey(seatID)){
            _info_buf[seatID].showAddGold(AddM);
        }
    }

    /// <summary>
    /// Plays the boss trail: fish name sprite by id and locale, then the fish's bet drawn as digit
    /// sprites, then two tween stages chained through TrailShowMid and TrailShowEnd, with the black
    /// mask on until the second stage ends.
    /// </summary>
    public void TrailShowStart(int FishID){
        string pixedName = DefMultiLang.GetFileNameWithFishCase();
        int FishBet = cs_xml_data.getInstance.getFishData(FishID).getBet;
        // A bet of 0 in the fish data falls back to the fish's max win value.
        if (FishBet == 0) {
            FishBet = cs_xml_data.getInstance.getFishData (FishID).getMaxWin;
        }

        _trailFishName.spriteName = string.Format("Trail_Boss_{0}_{1}", FishID, pixedName);

        List<int> TailBetNum = new List<int>();
        int temp = FishBet;
        int digitCount = 0;
        // Splits the bet into decimal digits, lowest first. The loop runs at least once, so a
        // value of 0 still yields one digit. Example: 250 gives [0, 5, 2] and digitCount 3.
        while (true)
        {
            TailBetNum.Add (temp % 10);
            temp = (int)(temp / 10);
            ++digitCount;
            if(temp == 0)
            {
                break;
            }
        }

        // All slots are hidden first so digits from a longer previous bet do not stay visible.
        for (int i = 0; i < _trailBet.Length; ++i) {
            _trailBet[i].SetActive (false);
        }
        for (int i = 0; i < digitCount; ++i) {
            _trailBet[i].GetComponent<UISprite>().spriteName = "Trail_Number_" + TailBetNum[i];
            _trailBet[i].SetActive (true);
        }

        // Only three- and four-digit counts set positions, putting slot 0 at the largest x so the
        // digits read high to low from left to right: for 250, 0 sits at x 250, 5 at 155 and 2 at
        // 60. Other counts keep their current positions.
        switch (digitCount) {
        case 3:
            setTrailNumPosition (0, 250f);
            setTrailNumPosition (1, 155f);
            setTrailNumPosition (2, 60f);
            break;
        case 4:
            setTrailNumPosition (0, 267f);
            setTrailNumPosition (1, 192f);
            setTrailNumPosition (2, 117f);
            setTrailNumPosition (3, 42f);
            break;
        }

        // controller1 finishing calls TrailShowMid, which plays controller2, whose finish calls
        // TrailShowEnd.
        EventDelegate.Add(_controller1.onFinished, TrailShowMid, true);
        _trailMask.enabled = true;
        _controller1.Play (true);

    }

    protected void setTrailNumPosition(int index, float posX)
    {
        _trailBet [index].transform.localPosition = new Vector3 (posX, -40f, 0f);
    }

    public void TrailShowMid(){
        EventDelegate.Add(_controller2.onFinished, TrailShowEnd, true);           
        _controller2.Play (true);
    }
    
    public void TrailShowEnd(){
        _trailMask.enabled = false;
    }

    /// <summary>
    /// _nowShowNews marks a banner on screen; _newsTimer counts its seconds and is zeroed on both
    /// play and end.
    /// </summary>
    bool _nowShowNews = false;
    float _newsTimer = 0;

    /// <summary>
    /// Fills the banner from _newsContent, so that field must be set first, then slides the banner
    /// from x -960 to -425 at y 230.
    /// </summary>
    private void PlayNews() {
        InitNews();
        _nowShowNews = true;
        _newsTimer = 0;        
        _newsTween.from = new Vector3(-960, 230, 0);
        _newsTween.to = new Vector3(-425, 230, 0);
        _newsTween.ResetToBeginning();
        _newsTween.PlayForward();
    }

    /// <summary>
    /// Clears the current item so FixUpdate can dequeue the next one, and slides the banner back
    /// from -425 to -960.
    /// </summary>
    private void EndNews() {
        _nowShowNews = false;
        _newsTimer = 0;
        _newsContent = null;
        _newsTween.from = new Vector3(-425, 230, 0);
        _newsTween.to = new Vector3(-960, 230, 0);
        _newsTween.ResetToBeginning();
        _newsTween.PlayForward();
    }

    /// <summary>
    /// With no current banner the item plays at once. Otherwise it is queued only if its weight is
    /// at least the current banner's; a lighter item is dropped.
    /// </summary>
    private void TryShowWnd(cs_news_content newsContent) {
        if (_newsContent == null )
        {
            _newsContent = newsContent;
            PlayNews();
        }
        else
        {
            if (IsCanAllAreaNewsOverride(newsContent, _newsContent))
            {
                newsbuffer.Enqueue(newsContent);
            }
        }
    }

    /// <summary>
    /// Ties are allowed. Example: current weight 5 and new weight 3 drops the new item, while new
    /// weight 5 queues it.
    /// </summary>
    private bool IsCanAllAreaNewsOverride(cs_news_content newNewsContent, cs_news_content oldNewsContent)
    {
        uint newWeight = GetWeight(newNewsContent);
        uint oldWeight = GetWeight(oldNewsContent);

        if (newWeight >= oldWeight)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Area 31 items weigh 999; others weigh their news_param_B, the same value InitNews uses to
    /// pick the boss name sprite.
    /// </summary>
    private uint GetWeight(cs_news_content content)
    {
        if (content.news_play_area_id == 31)
            return 999;

        return content.news_param_B;
    }

    /// <summary>
    /// Area 31 uses the fixed News_Boss_20 name sprite and News_Text2 type sprite; other areas use
    /// the boss id from news_param_B and News_Text.
    /// </summary>
    private void InitNews()
    {
        string pixedName = DefMultiLang.GetFileNameWithFishCase();
        if (_newsContent.news_play_area_id == 31)
        {
            _newsName.spriteName = string.Format("News_Boss_20_{0}", pixedName);
            _newsWinType.spriteName = string.Format("News_Text2_{0}", pixedName);
        }
        else
        {
            _newsName.spriteName = string.Format("News_Boss_{0}_{1}", _newsContent.news_param_B, pixedName);
            _newsWinType.spriteName = string.Format("News_Text_{0}", pixedName);
        }

        // news_param_str is read as "name,amount"; with fewer than two parts, the name and digit
        // sprites keep their previous content.
        string[] newsStr = _newsContent.news_param_str.Split(new char[] { ',' });
        if (newsStr.Length >= 2) {
            _nameLabel.text = newsStr[0];
            // An empty name is shown as "Mystery man".
            if (_nameLabel.text.Equals(string.Empty)) {
                _nameLabel.text = "Mystery man";
            }
            // The amount is parsed and formatted, then its characters are drawn in reverse into
            // NewsWin. If the text were "12.5", slot 0 would show 5, slot 1 the dot sprite, slot 2
            // the 2 and slot 3 the 1, with slots 4 and 5 left hidden.
            string winM = GMethod.conversionCash(double.Parse(newsStr[1]), 1);
            char[] listNum;

            listNum = winM.ToCharArray();

            for (int i = 0; i < NewsWin.Length; ++i) {
                NewsWin[i].SetActive(false);
            }

            for (int i = 0; i < listNum.Length; ++i) {
                int ReI = listNum.Length - 1 - i;
                NewsWin[i].SetActive(true);
                if (listNum[ReI] == '.')
                {
                    NewsWin[i].GetComponent<UISprite>().spriteName = "News_Number_dot";
                }
                else
                {
                    NewsWin[i].GetComponent<UISprite>().spriteName = "News_Number_" + listNum[ReI];
                }
            }
        }
    }

    //Skill部分
    public void InitSkill ( int SkillID )
    {
        int VIP = cs_player_self_data.getInstance.vip_level;
        uint Level = cs_player_self_data.getInstance.full_show_info.main_level;
        int SkillVIP = cs_xml_data.getInstance.getFishHunterSkillData(SkillID).getVIP;
        uint SkillLevel = (uint)cs_xml_data.getInstance.getFishHunterSkillData(SkillID).getLevel;
        int SkillListID = SkillID - 1;
        
        _sprite_Skillvip[SkillListID].spriteName = string.Format("vip_{0}", SkillVIP);
        if (VIP >= SkillVIP && Level >= SkillLevel)
        {
            _SkillLevelEnough[SkillListID] = true;
            _sprite_SkillBG[SkillListID].spriteName = string.Format("skillicon{0}_01", SkillID);
        }
        else
        {
            _SkillLevelEnough[SkillListID] = false;
            _sprite_SkillBG[SkillListID].spriteName = string.Format("skillicon{0}_02", SkillID);
        }
    }

    /// <summary>
    /// A timer above 0 blocks the skill. While the skill is active, the mask shows the remaining
    /// share of its skill time with no number. During cooldown, it shows the remaining share of CD
    /// time and the whole seconds left. Example: 4.7 left of a 10 s cooldown gives text "4" and
    /// fill 0.47. A timer of 0 or less frees the skill and clears the mask.
    /// </summary>
    public void UpdateSkillTimer ( int SkillId, float Timer, bool SkillUsing) {
        int SkillListID = SkillId - 1;
        if (Timer > 0)
        {
            if (SkillUsing)
            {
                _SkillcanUse [SkillListID] = false;
                _lable_Skilltime[SkillListID].enabled = false;
                _sprite_Skillmask[SkillListID].fillAmount = Timer / cs_xml_data.getInstance.getFishHunterSkillData(SkillId).getSkillTime;
            }
            else //CD時間
            {
                _SkillcanUse[SkillListID] = false;
                _lable_Skilltime[SkillListID].enabled = true;
                _lable_Skilltime[SkillListID].text = ((int)Timer).ToString();
                _sprite_Skillmask[SkillListID].fillAmount = Timer / cs_xml_data.getInstance.getFishHunterSkillData(SkillId).getCDTime;
            }
        }
        else //解除CD
        {
            _SkillcanUse[SkillListID] = true;
            _lable_Skilltime[SkillListID].enabled = false;

            _sprite_Skillmask[SkillListID].fillAmount = 0;
        }
    }
    
    /// <summary>
    /// The frozen backdrop moves to the panel origin to show and to y 2000 to hide.
    /// </summary>
    public void FrozenObj(bool isFrozen){
        if(isFrozen) {
            _obj_Frozen.transform.localPosition = new Vector3(0,0,0);
        }else {
            _obj_Frozen.transform.localPosition = new Vector3(0,2000,0);
        }
    }
    
    public void FireObj(bool isBerserk){
        if(isBerserk) {
            _obj_Fire.GetComponent<ParticleSystem>().Play();
        }else {
            _obj_Fire.GetComponent<ParticleSystem>().Stop();
        }
    }
    
    /// <summary>
    /// Sets a world position, unlike the local y 2000 used to park it in V_Create.
    /// </summary>
    public void LockObj(Vector3 position){
        _obj_Lock.transform.position = position;
    }
    /// <summary>
    /// Replays the tween set on the lock sprite, called separately from positioning it.
    /// </summary>
    public void LockAnimation() {
        _obj_Lock.GetComponent<UIPlayTween>().Play(true);
    }

    public void PlayTideTrail() {
        _tideControl2.Play(true);
    }

    /// <summary>
    /// When the first tide tween finishes, AfterEffect moves the tide object back to y 2000 and
    /// tells cs_fishhunter_main that the effect ended.
    /// </summary>
    public void PlayTideEffect() {
        EventDelegate.Add(_tideControl1.onFinished, AfterEffect, true);                    
        _tideControl1.Play (true);
    }

    public void AfterEffect() {
        _obj_TideEffect.transform.localPosition = new Vector3(0, 2000, 0);
        cs_fishhunter_main.getInstance.TideEffectEnd();
    }

    /// <summary>
    /// Forwards to the seat's menu_info; unbound seats are logged and skipped.
    /// </summary>
    public void TitleShowForNeighbor(int Type, int SeatID){
        if(isContainsKey(SeatID))
        {
            _info_buf[SeatID].TitleShow(Type);
        }
    }

    /// <summary>
    /// Same sprite choice as menu_info.TitleShow, but the layer is shown by moving it to y 0, and
    /// TitleShowEnd hides it by moving it back to y 2000.
    /// </summary>
    public void TitleShow(int titleID){
        if(TitleShowing) return;

        string pixedName = DefMultiLang.GetFileNameWithFishCase();
        switch (titleID)
        {
        case 1:
            _title_Text.spriteName = string.Format("Title_FishKing_{0}", pixedName);
            _title_Icon.spriteName = "Title_FishKing";
            _title_bg1.spriteName = "Title_Light";
            _title_bg2.spriteName = "Title_Light";
            break;
        case 2:
            _title_Text.spriteName = string.Format("Title_LuckyFishing_{0}", pixedName);
            _title_Icon.spriteName = "Title_LuckyFishing";
            _title_bg1.spriteName = "Title_Light";
            _title_bg2.spriteName = "Title_Light";
            break;
        case 3:
            _title_Text.spriteName = string.Format("Title_BigWin_{0}", pixedName);
            _title_Icon.spriteName = "Title_Coin";
            _title_bg1.spriteName = "Title_Light";
            _title_bg2.spriteName = "Title_Light";
            break;
        case 4:
            _title_Text.spriteName = string.Format("Title_MegaWin_{0}", pixedName);
            _title_Icon.spriteName = "Title_Coin";
            _title_bg1.spriteName = "Title_Light2";
            _title_bg2.spriteName = "Title_Light2";
            break;
        case 5:
            _title_Text.spriteName = string.Format("Title_JP_{0}", pixedName);
            _title_Icon.spriteName = "Title_Coin";
            _title_bg1.spriteName = "Title_Light2";
            _title_bg2.spriteName = "Title_Light2";
            break;
        }

        EventDelegate.Add(_title_tween.onFinished, TitleShowEnd, true);                   
        _titleLayer.localPosition = new Vector3(0f, 0f, 0f);
        _title_tween.ResetToBeginning();
        _title_tween.PlayForward();
        TitleShowing = true;
    }

    public void TitleShowEnd(){
        TitleShowing = false;
        _titleLayer.localPosition = new Vector3(0f, 2000f, 0f);
    }

    /// <summary>
    /// Enables the wheel and shows the multiplier as "x N"; when the tween ends, WheelShowEnd hides
    /// the wheel and calls SendCrabShowEnd.
    /// </summary>
    public void WheelShow(int PayBet){
        _obj_wheel.SetActive(true);
        EventDelegate.Add(_wheelTweenCtrl.onFinished, WheelShowEnd, true);             
        _wheelTweenCtrl.Play (true);

        _wheelBetText.text = "x " + PayBet.ToString();
    }

    public void WheelShowEnd(){
        _obj_wheel.SetActive(false);
        cs_fishhunter_main.getInstance.SendCrabShowEnd();
    }

    /// <summary>
    /// Two stages: the first tween ends in ChestShowMid, which starts the sprite animation and the
    /// second tween, and that one ends in ChestEnd, which rewinds the animation, hides the chest
    /// and calls SendCrabShowEnd just as the wheel does.
    /// </summary>
    public void ChestShow(int PayBet){
        _obj_chest.SetActive(true);
        EventDelegate.Add(_chestTweenCtrl1.onFinished, ChestShowMid, true);             
        _chestTweenCtrl1.Play (true);

        _chestBetText.text = "x " + PayBet.ToString();
    }

    public void ChestShowMid(){
        chestAnimation.enabled = true;
        chestAnimation.Play ();
        EventDelegate.Add(_chestTweenCtrl2.onFinished, ChestEnd, true);             
        _chestTweenCtrl2.Play (true);
    }

    public void ChestEnd(){
        chestAnimation.ResetToBeginning ();
        chestAnimation.enabled = false;
        _obj_chest.SetActive(false);
        cs_fishhunter_main.getInstance.SendCrabShowEnd ();
    }

    /// <summary>
    /// Neighbour seats are hidden in tournament mode and shown otherwise.
    /// </summary>
    public void IsTournment(bool isTournment) {
        NeighborLayer.SetActive(!isTournment);
    }
}
