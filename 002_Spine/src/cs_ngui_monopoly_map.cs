/*
 * Drives the NGUI view of a Monopoly-style board. When the panel is created it binds every
 * square's widgets and the player tokens. After that it reacts to notifications from the Monopoly
 * subject: it recolours owners, updates toll labels, buildings and combo chains, tweens tokens
 * along paths of square anchors, and plays item-buff, card and tax effects. The nested Map holds
 * one Property per square and the nested Token wraps one token's sprites and effect components.
 * Server seat IDs reach a token only through _seatID2Order. RenderMap must be handled first, and
 * each finished token move publishes Out_Fee, whose bridge case decides on toll and tax effects.
 */
using UnityEngine;
using PropertyType = MapDef.PropertyType;
using Monopoly;
using System.Collections.Generic;

/// <summary>
/// The constructor stores the most recently built instance as the singleton returned by Instance.
/// Every board change arrives through V_OnNguiBridge, and board clicks arrive through
/// V_OnNguiWndEvent.
/// </summary>
public class cs_ngui_monopoly_map : cs_ngui_base
{
    /// <summary>
    /// Holds the 24 Property objects of the board, indexed by map ID from 0 to 23, and the
    /// per-square anchor suffix used when binding widgets.
    /// </summary>
    private class Map
    {
		/// <summary>
		/// Holds one entry per square. V_Create turns entry i into the child name "_anchor_{entry}"
		/// and looks up square i's text, toll, multiplier labels and token anchors under it. For
		/// example, square 0 uses "_anchor_m", the path the tokens are first bound under.
		/// </summary>
		public string[] PropertyFace = new string[] {
			"m",
			"br", "br", "br", "br", "br", "br", "br",
			"bl", "bl", "bl", "bl",
			"m",
			"br", "br", "br", "br",
			"bl", "bl", "bl", "bl", "bl", "bl", "bl"
		};
        public Map()
        {
            _property_list = new List<Property>();
            // The count of 24 matches the length of PropertyFace and the upper bound that
            // GetProperty checks.
            for (int i = 0; i < 24; i++)
            {
                _property_list.Add(new Property());
            }
        }


        public Property GetProperty(int index)
        {
            // An out-of-range index only logs and returns null. Only ShowHammer, ShowShield and
            // ShowMoneyFly test for that null, so every other caller needs an index from 0 to 23.
            if (index < 0 || index > 23)
            {
                Debug.LogError("[Monopoly] GetProperty out of bound: " + index);
                return null;
            }
            return _property_list[index];
        }

        private List<Property> _property_list;
    }
    
    /// <summary>
    /// Wraps one player token: its main sprite, an optional profile face, and the child widgets,
    /// tweens and particle systems used for buff, ghost and explode effects. Its position on the
    /// board is driven from outside by the map's MoveToken and finished by MoveCallback.
    /// </summary>
    private class Token
    {
        private delegate void BuffDelegate();

        /// <summary>
        /// Maps a buff type to the handler PlayBuff runs for it. Only NONE, DEVIL and ANGEL are
        /// registered in the constructor, so PlayBuff with any other type only records BuffType and
        /// the end round.
        /// </summary>
        private Dictionary<int, BuffDelegate> _applyBuffs;

        /// <summary>
        /// The sprite name captured at construction. RemoveBuff puts it back on the main sprite.
        /// </summary>
        private string _normalSpriteName;

        /// <summary>
        /// The server seat this token represents, assigned during RenderMap. MoveCallback sends it
        /// as the first Out_Fee argument.
        /// </summary>
        public int SeatID;
        /// <summary>
        /// The square the token stands on, or the square it is tweening to, because MoveToken sets
        /// it before the tween starts.
        /// </summary>
        public int MapID;
        /// <summary>
        /// The owner seat of the destination square, taken when the move starts and sent in the
        /// Out_Fee notification. A value of -1 means the square had no owner.
        /// </summary>
        public int GroundSeatID;
        /// <summary>
        /// True from the moment MoveToken starts a tween until MoveCallback runs. While true,
        /// clicks cannot float the token.
        /// </summary>
        public bool IsMoving;
        /// <summary>
        /// Tracks the 20-unit lift that a click toggles. MoveToken clears it because the token is
        /// reparented on arrival.
        /// </summary>
        public bool IsFloating;
        public Transform transform;
		/// <summary>
		/// The depth MoveCallback applies on arrival. During the move MoveToken holds the token at
		/// depth 100.
		/// </summary>
		public int TargetDepth;
        /// <summary>
        /// The anchor slot the token is parented under when its move completes.
        /// </summary>
        public Transform MoveTarget;

        /// <summary>
        /// The active ITEM_BUFF value as an int. The depth setter reads it to decide which overlay
        /// follows the main sprite's depth.
        /// </summary>
        public int BuffType;
        /// <summary>
        /// The last round in which the current buff is still kept. CheckBuffEnd removes the buff
        /// only once the round is greater than this value.
        /// </summary>
        private int _buffEndAfterRound;

        private UISprite _mainSprite;
        private UIWidget _glowSprite;
        private UIWidget _additiveSprite;
        private UISprite _explodeSprite;
        private UISprite _ghostBodySprite;
        private UISprite _ghostFX1Sprite;
        private UISprite _ghostFX2Sprite;
        private UISprite _angel;
        private UISprite _devil;

        private TweenAlpha _twa_angel;
        private TweenAlpha _twa_devil;
        private TweenAlpha _glow;
        private TweenAlpha _additive;
        private TweenRotation _ghostTweener;
        private ParticleSystem _ghostFire;
        private Renderer _ghostRenderer;
        private FenmeRel_AdvancedSpriteAnimaiton _explode;
        private FenmeRel_AdvancedSpriteAnimaiton _invisible;
        private FenmeRel_AdvancedSpriteAnimaiton _ghost;

        private UITexture _face;
        
        private Holoville.HOTween.Tweener _faceHOTween;

        private cs_audio_manager _audio_manager;

        /// <summary>
        /// Every child is found by a fixed path and used without a null check, so the token prefab
        /// must contain the children invisible_glow, invisible_add, explode, ghost with ghost_body,
        /// ghost_fx1, ghost_fx2 and ghost_fire, angel and devil. It must also carry the listed
        /// tween and animation components.
        /// </summary>
        public Token(UISprite sprite, UIPanel panel)
        {
            _mainSprite = sprite;
            transform = sprite.transform;
            _glowSprite = transform.Find("invisible_glow").GetComponent<UIWidget>();
            _additiveSprite = transform.Find("invisible_add").GetComponent<UIWidget>();
            _explodeSprite = transform.Find("explode").GetComponent<UISprite>();
            _ghostBodySprite = transform.Find("ghost/ghost_body").GetComponent<UISprite>();
            _ghostFX1Sprite = transform.Find("ghost/ghost_fx1").GetComponent<UISprite>();
            _ghostFX2Sprite = transform.Find("ghost/ghost_fx2").GetComponent<UISprite>();
            _angel = transform.Find("angel").GetComponent<UISprite>();
            _twa_angel = _angel.GetComponent<TweenAlpha>();
            _devil = transform.Find("devil").GetComponent<UISprite>();
            _twa_devil = _devil.GetComponent<TweenAlpha>();
            _glow = _glowSprite.transform.GetComponent<TweenAlpha>();
            _additive = _additiveSprite.transform.GetComponent<TweenAlpha>();
            _ghostTweener = transform.Find("ghost").GetComponent<TweenRotation>();
            _ghostFire = transform.Find("ghost/ghost_fire").GetComponent<ParticleSystem>();
            _ghostRenderer = _ghostFire.GetComponent<Renderer>();
            _explode = transform.Find("explode").GetComponent<FenmeRel_AdvancedSpriteAnimaiton>();
            _invisible = transform.GetComponent<FenmeRel_AdvancedSpriteAnimaiton>();
            _ghost = transform.Find("ghost/ghost_body").GetComponent<FenmeRel_AdvancedSpriteAnimaiton>();
            // The sprite name is captured here, before any buff can change it, so RemoveBuff
            // always has the undecorated name to restore.
            _normalSpriteName = sprite.spriteName;
            _applyBuffs = new Dictionary<int, BuffDelegate>();
            _applyBuffs.Add((int)ITEM_BUFF.NONE,
				new BuffDelegate(RemoveBuff));
            _applyBuffs.Add((int)ITEM_BUFF.DEVIL,
                new BuffDelegate(BuffDevil));
            _applyBuffs.Add((int)ITEM_BUFF.ANGEL,
                new BuffDelegate(BuffAngel));
        }

        /// <summary>
        /// Kills any HOTween tweens still targeting this token's transform when the Token object is
        /// finalized.
        /// </summary>
        ~Token()
        {
            Holoville.HOTween.HOTween.Kill(transform);
        }

        /// <summary>
        /// 建立頭像（外部給予角色頭像元件）
        /// </summary>
        /// <param name="uiTexture"></param>
        public void SetExternalFace(UITexture uiTexture)
        {
            _face = uiTexture;
            // The face stays hidden until EnableProfileImage turns it on, which happens on
            // RenderMap for players and on Draw_order for everyone.
            _face.enabled = false;
        }

        /// <summary>
        /// 套用頭像
        /// </summary>
        /// <param name="seatID"></param>
        /// <param name="NpcIcons"></param>
        public void SetProfileImage(int seatID, List<Texture2D> NpcIcons)
        {
            // 沒有設定 _face 代表不需要設定頭像
            if (_face == null)
            {
                return;
            }
            // Seat 0 takes its picture from the NPC icon list, indexed by the player's
            // ProfileImage value. That list comes from NotifyKind_SetProfileImage, so that
            // notification must arrive before RenderMap. Every other seat goes through ShowFace.
            MONOPOLY_PLAYER_INFO info = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(seatID);
            if (seatID == 0)
            {
                _face.mainTexture = NpcIcons[(int)info.ProfileImage];
            }
            else // 其他
            {
                ShowFace(_face.gameObject, info.WebType, info.WebUID, (int)info.ProfileImage, info.Name);
            }
        }

        /// <summary>
        /// 設定對應資訊
        /// </summary>
        /// <param name="face"></param>
        /// <param name="webType"></param>
        /// <param name="webUID"></param>
        /// <param name="profileImage"></param>
        /// <param name="name"></param>
        private void ShowFace(GameObject face, int webType, string webUID, int profileImage, string name)
        {
            if (face == null)
            {
                return;
            }
            UITexture texture = face.GetComponent<UITexture>();
            if (texture == null)
            {
                return;
            }
            // A Facebook player is shown only when webUID is a non-empty string of digits. The
            // face object is renamed to that UID before showProfileImage is called with it. Any
            // other UID leaves the texture as it was.
            if (webType == (int)WebType.Facebook)
            {
                if (!string.IsNullOrEmpty(webUID) && GMethod.IsDigitsOnly(webUID))
                {
                    texture.enabled = true;

                    face.name = webUID;
                    cs_main.getInstance.getCsWS.showProfileImage(face, 1);
                }
            }
            else
            {
                // A non-Guest name enables the texture and loads the player's local picture. A
                // Guest loads a fixed local picture but leaves the texture's enabled state
                // unchanged.
                if (name.CompareTo("Guest") != 0)
                {
                    texture.enabled = true;
                    GMethod.showLocalProfileImage(face, (int)profileImage, 1);
                }
                else
                {
                    GMethod.showLocalProfileImage(face, 98, 1);
                }
            }
        }

        /// <summary>
        /// 開啟或關閉頭像顯示
        /// </summary>
        /// <param name="enable"></param>
        public void EnableProfileImage(bool enable)
        {
            if (_face == null)
            {
                return;
            }
            _face.enabled = enable;
        }


        // 深度 //

        public int depth
        {
            set
            {
                _mainSprite.depth = value;
                _face.depth = value + 1;

                if (BuffType == (int)ITEM_BUFF.GHOST)
                {
                    _glowSprite.depth = value + 1;
                    _ghostBodySprite.depth = value + 1;
                    // The ghost fire particle is not an NGUI widget. Its material's render queue
                    // is copied from the ghost body's draw call so the fire renders together with
                    // the body after a depth change. When the body has no draw call yet, only
                    // warnings are logged.
                    if (_ghostBodySprite.enabled)
                    {
                        UIDrawCall drawcall = _ghostBodySprite.drawCall;
                        if (drawcall != null)
                        {
                            _ghostRenderer.material.renderQueue = drawcall.finalRenderQueue;
                        }
                        else
                        {
                            Debug.LogWarning("Token depth _ghostBodySprite.drawCall is null");
                            Debug.LogWarning("_ghostBodySprite: " + _ghostBodySprite.GetInstanceID());
                        }
                    }
                }
                else if (BuffType == (int)ITEM_BUFF.INVISIBLE)
                {
                    _additiveSprite.depth = value + 1;
                }
                else if (BuffType == (int)ITEM_BUFF.DEVIL)
                {
                    _devil.depth = value + 1;
                }
                else if (BuffType == (int)ITEM_BUFF.ANGEL)
                {
                    _angel.depth = value + 1;
                }
            }
            get
            {
                return _mainSprite.depth;
            }
        }



        // 移動 //

        public void PassStart(Holoville.HOTween.TweenEvent e)
        {
            if (_audio_manager == null)
            {
                _audio_manager = cs_main.getInstance.getCsAudioM;
            }            
            // parms[0] is the round that MoveToken passed with AppendCallback. It holds the round
            // as it was when the sequence was built, not when the callback fires.
            int round = (int)((object[])e.parms)[0];
            MonopolyDefine.PlayEffectSoundExcludeInit(round, "au_mono_07", true);
        }

        /// <summary>
        /// Runs at the end of the final tween of a move. It reparents the token to its anchor slot
        /// and snaps it to the slot's origin. The depth is applied only after reparenting.
        /// </summary>
        public void MoveCallback()
        {
            IsMoving = false;
            transform.parent = MoveTarget;
            transform.localPosition = Vector3.zero;
            depth = TargetDepth;

            // The argument order SeatID, GroundSeatID, BuffType, MapID is the layout the Out_Fee
            // case of V_OnNguiBridge reads back by index.
            System.Collections.ArrayList args = new System.Collections.ArrayList();
            args.Add(SeatID);
            args.Add(GroundSeatID);
            args.Add(BuffType);
            args.Add(MapID);
            MonopolySubject.Instance.SubjectNotify(MonopolyDefine.NotifyKind_Out_Fee, args);
        }

        public void MoveUpdate()
        {
            // not useful method.
        }


        // 道具特效 //

        public void PlayBuff(int buffType, int endAfterRound)
        {
            if (BuffType != (int)ITEM_BUFF.NONE)
            {
                RemoveBuff();
            }
            BuffType = buffType;
            _buffEndAfterRound = endAfterRound;

            // An unregistered type has no handler, so no effect plays, yet BuffType and the end
            // round still change. The depth setter and the Out_Fee toll check then act on that
            // type.
            if (_applyBuffs.ContainsKey(buffType))
            {
                _applyBuffs[buffType]();
            }
        }

        private void BuffInvisible()
        {
            _invisible.enabled = true;
        }

        /// <summary>
        /// Raises the fire particles one render queue above the main sprite's draw call. This reads
        /// the draw call while the main sprite is still enabled, then hides the main sprite and
        /// puts the ghost sprites one depth above it.
        /// </summary>
        private void BuffGhost()
        {
            _ghostRenderer.material.renderQueue = _mainSprite.drawCall.finalRenderQueue + 1;
            _mainSprite.enabled = false;

            _ghostBodySprite.depth = _mainSprite.depth + 1;
            _ghostFX1Sprite.depth = _mainSprite.depth + 1;
            _ghostFX2Sprite.depth = _mainSprite.depth + 1;
            _ghostTweener.ResetToBeginning();
            _ghostTweener.PlayForward();
            _ghostFire.Play();
        }

        private void BuffDevil()
        {
            // Places the overlay one depth above the main sprite, the same offset the depth setter
            // keeps afterwards.
            _devil.depth = _mainSprite.depth + 1;
            _devil.enabled = true;
            _twa_devil.PlayForward();
        }

        private void BuffAngel()
        {
            _angel.depth = _mainSprite.depth + 1;
            _angel.enabled = true;
            _twa_angel.PlayForward();
        }


        public void PlayExplode()
        {
            // Uses two steps above the main sprite, so the explosion draws over the face and over
            // any buff overlay, which sit at one above.
            _explodeSprite.depth = _mainSprite.depth + 2;
            _explode.EnableAndPlay();
            cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_12");
        }

        /// <summary>
        /// For example, with endAfterRound 5 the buff stays through round 5 and is removed at the
        /// check for round 6. Reset passes 9999 to clear any buff whose end round is lower than
        /// that.
        /// </summary>
        public void CheckBuffEnd(int round)
        {
            if (BuffType != (int)ITEM_BUFF.NONE && round > _buffEndAfterRound)
            {
                RemoveBuff();
            }
        }

        /// <summary>
        /// Undoes every buff's visuals at once, whichever buff was active. It re-enables and
        /// restores the main sprite, stops the overlay tweens, hides the invisible, ghost, devil
        /// and angel components and stops the ghost fire. The additive, glow and ghost-animation
        /// parts are checked for null first; the others must exist.
        /// </summary>
        private void RemoveBuff()
        {
            _invisible.enabled = false;
            _mainSprite.enabled = true;
            _mainSprite.spriteName = _normalSpriteName;
            _mainSprite.MakePixelPerfect();
            BuffType = (int)ITEM_BUFF.NONE;
            if (_additive != null)
            {
                _additive.ResetToBeginning();
                _additive.enabled = false;
                _additiveSprite.alpha = 0;
            }
            if (_glow != null)
            {
                _glow.ResetToBeginning();
                _glow.enabled = false;
                _glowSprite.alpha = 0;
            }
            if (_ghost != null)
            {
                _ghost.enabled = false;
            }
            if (_ghostFire.isPlaying)
            {
                _ghostFire.Stop();
            }

            _devil.enabled = false;
            _twa_devil.enabled = false;
            _angel.enabled = false;
            _twa_angel.enabled = false;
        }
    }

    /// <summary>
    /// Holds one colour per token order, 0 to 3, filled in the constructor.
    /// </summary>
    public Dictionary<int, Color> OwnershipColorByOrder;
    public const int MaxPlayers = 4;
    /// <summary>
    /// Reset passes MinBuildingLevel - 1, that is 0, to SetBuildingLevel to return every building
    /// to its no-building state.
    /// </summary>
    public const int MinBuildingLevel = 1;
    public const int MaxBuildingLevel = 4;
    
    /// <summary>
    /// Holds the pending money-fly mode set by a card. 0 means none, 1 means MoneyBackAll, shown at
    /// the current seat's square, and 2 means MoneyBackP2P, shown at every seat's square. It is
    /// consumed and reset to 0 on Move_end.
    /// </summary>
    int _card_out_money = 0;

    /// <summary>
    /// A zero entry marks a square without toll labels, multiplier labels or a building. V_Create
    /// binds effect components only for non-zero entries, and Reset and the building and label code
    /// depend on that split.
    /// </summary>
    public int[] MultiplierTable = new int[]
    {
        0,  // mapID 0 起點
        15, // mapID 1
        6,  // mapID 2
        55, // mapID 3
        25, // mapID 4
        3,  // mapID 5
        2,  // mapID 6
        1,  // mapID 7
        3,  // mapID 8
        2,  // mapID 9
        20, // mapID 10
        1,  // mapID 11
        0,  // mapID 12 稅金
        3,  // mapID 13
        2,  // mapID 14
        30, // mapID 15
        1,  // mapID 16
        2,  // mapID 17
        5,  // mapID 18
        8,  // mapID 19
        5,  // mapID 20
        9,  // mapID 21
        50, // mapID 22
        10  // mapID 23
    };

    /// <summary>
    /// Has five entries, one for each building level from 0 to MaxBuildingLevel.
    /// </summary>
    public int[] BuildLvMultiplier = new int[]
    {
        0,
        10,
        50,
        100,
        200
    };

    private Map _map;
    /// <summary>
    /// Set by SelectMap or SelectOpponent cards. While it is true, clicking a square sends the
    /// selection and closes the pick overlay at once.
    /// </summary>
    private bool _user_pick;
    /// <summary>
    /// Set by a demolish card. Clicking a square sends the selection but keeps the overlay open
    /// until CloseBlackOverlay or the next Round calls ExitPickOne.
    /// </summary>
    private bool _pick_destroy;

    /// <summary>
    /// Set by MoveToken when a move targets square 12 and consumed by the next Out_Fee, which plays
    /// the tax spark, sound and money particles.
    /// </summary>
    private bool _tax_effect;
    /// <summary>
    /// Becomes true once the tax particle's render queue has been placed above the properties
    /// panel, so that adjustment happens only once.
    /// </summary>
    private bool _tax_effect_adjusted;
    /// <summary>
    /// A one-shot flag from an ExitFee card. The next Out_Fee clears it and plays no toll effect.
    /// </summary>
    private bool _ignore_toll_effect;

    /// <summary>
    /// Counts the squares currently showing the toll-up effect. ShowTollUp and HideTollUp change it
    /// only on a real state change, and Reset sets it back to 0.
    /// </summary>
    private int _map_up = 0;

    private int _current_seatID;
    private int _round = 0;
    /// <summary>
    /// Indexed by server seat ID. Each value is an index into _tokensByOrder. RenderMap replaces it
    /// with the array from the server.
    /// </summary>
    private int[] _seatID2Order = MonopolyDefine.DEFAULT_ORDER;

    /// <summary>
    /// Holds the square of each seat, indexed by seat ID. RenderMap replaces it, each Move
    /// notification updates the moving seat, and Reset recreates it with every seat at square 0.
    /// </summary>
    private int[] _current_mapID = new int[2];
    
    // singleton
    private static cs_ngui_monopoly_map _instance = null;

    private int _move_seatID;
    private int _move_from_id;
    private int _move_to_id;
    private int _move_steps;
    /// <summary>
    /// Stays false until the Draw_order notification, so Update does nothing before the seating
    /// order has been drawn.
    /// </summary>
    private bool _draw_order_done = false;
    private bool _face_too_far = false;
    private float _move_update_x;
	private float _move_update_y;
    /// <summary>
    /// One entry per square: that square's _token_anchors transform. Its children named "0" and "1"
    /// are the two slots a token can occupy.
    /// </summary>
    private List<Transform> _tokenAnchors;
    private List<Token> _tokensByOrder;
    /// <summary>
    /// Holds the square IDs temporarily moved under _obj_candidates while a pick is open.
    /// ExitPickOne moves them back and clears the list.
    /// </summary>
    private List<int> _list_candidates;

    // container object.
    private TweenAlpha _twa_pick_black;
    /// <summary>
    /// Enabled only while a pick overlay is shown.
    /// </summary>
    private BoxCollider _cldr_pick_mask;
    private GameObject _obj_properties;
    private GameObject _obj_candidates;
    private UIPanel _panel_properties;
    
    /// <summary>
    /// Holds the basement object of each square by map ID. V_OnNguiWndEvent compares click sources
    /// against these to find the clicked square.
    /// </summary>
    private List<GameObject> _base;
    private List<Texture2D> _npc_icons_from_info;

    private ObjectPool _spark_pool;
    private ObjectPool _hammer_pool;
    private ObjectPool _shield_pool;
    private ObjectPool _money_fly_pool;

    /// <summary>
    /// A money particle system bound under square 12, played by the tax branch of Out_Fee.
    /// </summary>
    private ParticleSystem _tax_money_fly;

    /// <summary>
    /// Registers this view as an observer of the Monopoly observer and becomes the singleton. The
    /// four ownership colours are keyed by token order.
    /// </summary>
    public cs_ngui_monopoly_map(GameObject obj)
        : base(false, true, obj)
    {
        _prefabName = "panel_mnpl_map";
        _pixelPerfect = false;

        attachObesrvCb(MonopolyObs.Instance);
        _instance = this;

        OwnershipColorByOrder = new Dictionary<int, Color>();
        OwnershipColorByOrder.Add(0, new Color(161.0f / 255.0f, 149.0f / 255.0f, 231.0f / 255.0f));
        OwnershipColorByOrder.Add(1, new Color(144.0f / 255.0f, 205.0f / 255.0f, 75.0f / 255.0f));
        OwnershipColorByOrder.Add(2, new Color(253.0f / 255.0f, 101.0f / 255.0f, 87.0f / 255.0f));
        OwnershipColorByOrder.Add(3, new Color(255.0f / 255.0f, 211.0f / 255.0f, 78.0f / 255.0f));
    }

    /// <summary>
    /// Binds every square's widgets by hierarchy path, then the tokens and the shared overlay,
    /// container and pool objects. MapID, OwnerSeatID and the HasSideLabel and HasBuilding flags
    /// are set here and read by the update code later. This loop needs MonopolyDefine.MAP_SIZE to
    /// be at most 24, the size of both PropertyFace and Map.
    /// </summary>
    protected override void V_Create()
    {
        _map = new Map();
        _base = new List<GameObject>(MonopolyDefine.MAP_SIZE);
        _tokenAnchors = new List<Transform>(MonopolyDefine.MAP_SIZE);
        for (int i = 0; i < MonopolyDefine.MAP_SIZE; i++)
        {
			string anchor = string.Format("_anchor_{0}", _map.PropertyFace[i]);
            Property property = _map.GetProperty(i);
            property.MapID = i;
            property.Obj = bindGameObject(string.Format("properties/_mnpl_property ({0})", i));
            property.Base = bindGameObject(string.Format("properties/_mnpl_property ({0})/basement", i));
            property.Ground = bindSprite(string.Format("properties/_mnpl_property ({0})/basement/ground", i));
            property.Label = bindLabel(string.Format("properties/_mnpl_property ({0})/{1}/text", i, anchor));

            // -1 marks a square as unowned. The Out_Fee case and the ownership checks compare
            // against it.
            property.OwnerSeatID = -1;

            // Only squares with a non-zero multiplier get toll, multiplier, building, combo and
            // ownership effects. EffectOwner1 and EffectOwner2 come from the same "ownership1"
            // object, and EffectDownOn and EffectDownOff both come from "down".
            if (MultiplierTable[i] != 0)
            {
                property.EffectOwner1 = bindGameObject(string.Format("properties/_mnpl_property ({0})/basement/ownership1", i)).GetComponent<TweenPosition>();
                property.EffectOwner2 = bindGameObject(string.Format("properties/_mnpl_property ({0})/basement/ownership1", i)).GetComponent<cs_monopoly_notifier>();
                property.EffectChain1 = bindGameObject(string.Format("properties/_mnpl_property ({0})/basement/chain1", i)).GetComponent<TweenAlpha>();
                property.EffectChain2 = bindGameObject(string.Format("properties/_mnpl_property ({0})/basement/chain2", i)).GetComponent<FenmeRel_AdvancedSpriteAnimaiton>();
                property.EffectUp1 = bindGameObject(string.Format("properties/_mnpl_property ({0})/basement/up1", i)).GetComponent<FenmeRel_AdvancedSpriteAnimaiton>();
                property.EffectUp4 = bindGameObject(string.Format("properties/_mnpl_property ({0})/basement/up4", i)).GetComponent<FenmeRel_AdvancedSpriteAnimaiton>();
                property.EffectDownOn = bindGameObject(string.Format("properties/_mnpl_property ({0})/basement/down", i)).GetComponent<TweenRotation>();
                property.EffectDownOff = bindGameObject(string.Format("properties/_mnpl_property ({0})/basement/down", i)).GetComponent<TweenScale>();
                property.TollLabel = bindLabel(string.Format("properties/_mnpl_property ({0})/{1}/toll", i, anchor));
                property.SideLabel = bindLabel(string.Format("properties/_mnpl_property ({0})/{1}/multiplier_fore", i, anchor));
                property.SideLabelBG = bindLabel(string.Format("properties/_mnpl_property ({0})/{1}/multiplier_back", i, anchor));
                property.Building = bindSprite(string.Format("properties/_mnpl_property ({0})/building/icon", i));
                property.BuildingFX = bindGameObject(string.Format("properties/_mnpl_property ({0})/building", i)).GetComponent<FenmeRel_Trigger>();

                property.HasSideLabel = true;
                property.HasBuilding = true;
            }
            else
            {
                property.HasSideLabel = false;
                property.HasBuilding = false;
            }

            _base.Add(property.Base);

            // The token anchors sit under the same per-square "_anchor_" child as the labels, so
            // each square's layout entry decides where tokens stand on it.
            Transform tokenAnchor = bindGameObject(string.Format("properties/_mnpl_property ({0})/{1}/_token_anchors", i, anchor)).transform;
            _tokenAnchors.Add(tokenAnchor);
        }

        // 例 _tokensByOrder[0] means the order 0 token. order how? depend on server.
        _tokensByOrder = new List<Token>(2);
        // 棋子須依照 server 給予的 order 放置道建立內容，所以為以下格式
        // token_anchors/0/_mnpl_token (0)
        // token_anchors/1/_mnpl_token (1)
        for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++)
        {
            // Every token is first bound inside square 0's slot i. A token therefore starts on the
            // start square until RenderMap or MoveToken moves it.
            Transform tokenTransform = bindGameObject(string.Format("properties/_mnpl_property (0)/_anchor_m/_token_anchors/{0}/_mnpl_token ({1})", i, i)).transform;
            UISprite tokenSprite = tokenTransform.GetComponent<UISprite>();
            Token t = new Token(tokenSprite, _panelGameObj.GetComponent<UIPanel>());
            // Each token gets the face texture named after its order index. SetProfileImage fills
            // it later.
            t.SetExternalFace(tokenTransform.Find(string.Format("face_anchor/face_{0}", i)).GetComponent<UITexture>());
            _tokensByOrder.Add(t);
        }

        _list_candidates = new List<int>();

        _obj_properties = bindGameObject("properties");
        _panel_properties = _obj_properties.GetComponent<UIPanel>();

        _twa_pick_black = bindGameObject("black/sprite").GetComponent<TweenAlpha>();
        _cldr_pick_mask = _twa_pick_black.gameObject.GetComponent<BoxCollider>();
        _obj_candidates = bindGameObject("candidates");

        _user_pick = false;
        _pick_destroy = false;
        _tax_effect = false;
        _tax_effect_adjusted = false;
        // The pick mask collider starts off and is enabled only by ShowPickOne.
        _cldr_pick_mask.enabled = false;

        _spark_pool = new ObjectPool(1.5);
        _spark_pool.BaseObject = _panelGameObj.transform.Find("_mnpl_spark").gameObject;

        _hammer_pool = new ObjectPool(1.5);
        _hammer_pool.BaseObject = _panelGameObj.transform.Find("candidates/_mnpl_hammer").gameObject;

        _shield_pool = new ObjectPool(1.5);
        _shield_pool.BaseObject = _panelGameObj.transform.Find("candidates/_mnpl_shield").gameObject;

        _money_fly_pool = new ObjectPool(1d);
        _money_fly_pool.BaseObject = _panelGameObj.transform.Find("_mnpl_money_fly").gameObject;

        // Square 12 is the tax square named in MultiplierTable's own comments, and this particle
        // plays when a move ends there.
        _tax_money_fly = bindGameObject("properties/_mnpl_property (12)/_anchor_m/effect/particle_money").GetComponent<ParticleSystem>();

        setOrder(DefNguiOrder.MONOPOLY_MAP);
    }

    /// <summary>
    /// Returns true when a click is consumed. A click on a square's basement is handled first, then
    /// a click on a token. Anything else returns false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // A click whose source compares equal to null is swallowed without any other handling.
            if (e.fromGameObj.Equals(null))
            {
                return true;
            }

            // 點擊到下方道具互動視窗，只向外發送訊息，過程詳見 cs_ngui_monopoly_item::HandleAct
            for (int i = 0; i < MonopolyDefine.MAP_SIZE; i++)
            {
                // A square click does something only while a pick is active. In normal pick mode
                // the selection is sent and the overlay is closed here. In demolish mode the
                // selection is sent but the overlay stays until CloseBlackOverlay arrives.
                if (e.fromGameObj.Equals(_base[i]))
                {
                    if (_user_pick)
                    {
                        cs_net_sender_monopoly.getInstance.SendSelMap(i);
                        ExitPickOne();
                    }
                    if (_pick_destroy)
                    {
                        cs_net_sender_monopoly.getInstance.SendSelMap(i);
                    }
                    return true;
                }
            }

            // 棋盤上的棋子，若非移動中，可設定為浮空
            for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++)
            {
                Token token = GetTokenBySeatID(i);
                if (e.fromGameObj.Equals(token.transform.gameObject))
                {
                    if (!token.IsMoving)
                    {
                        if (!token.IsFloating)
                        {
                            token.IsFloating = true;
                            Vector3 p = new Vector3(token.transform.localPosition.x, token.transform.localPosition.y + 20, token.transform.localPosition.z);
                            token.transform.localPosition = p;
                        }
                        else
                        {
                            token.IsFloating = false;
                            token.transform.localPosition = Vector3.zero;
                        }
                    }
                    return true;
                    
                }
            }

            return false;
        }
        return false;
    }

    /// <summary>
    /// Dispatches Monopoly notifications by kind. Every argument list is an ArrayList read by fixed
    /// index, so each case depends on the sender's layout. After the switch, a Round notification
    /// also closes any pick still open.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, System.Collections.ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.MONOPOLY)
        {
            switch (notify_kind)
            {
                case MonopolyDefine.NotifyKind_RendderMap:
                    // 份演顯示上來說，第一個步驟必定是 Init，需要最先執行
                    // args: flag, timer_count, seat_order, MNPL_MAP_BODY[], MNPL_SLID_PHONE_DATA[], MNPL_ITEM (move time to perSceneInit)
                    // initialize
                    Init();

                    // set seat order
                    _seatID2Order = (int[])args[2];

                    // 建立場上的棋子，但是尚未根據使用者開場位置放置
                    _current_mapID = (int[])args[7];
                    // Besides the seat order in args[2], this case reads a spectator flag from
                    // args[6] and each seat's current square from args[7].
                    bool isSpectator = (bool)args[6];
                    for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++)
                    {
                        // Seat i drives the token at _tokensByOrder[_seatID2Order[i]]. For
                        // example, with seat order {1, 0}, seat 0 uses token 1. Spectators get no
                        // faces and no repositioning, so their tokens stay where they were bound,
                        // on square 0.
                        Token token = _tokensByOrder[_seatID2Order[i]];
                        token.SeatID = i;
                        token.SetProfileImage(i, _npc_icons_from_info);
                        token.EnableProfileImage(!isSpectator);
                        if (!isSpectator && _current_mapID[i] != 0)
                        {
                            Property property_current = _map.GetProperty(_current_mapID[i]);
                            int tokenAnchorIndex = 0;
                            // 至今已有角色佔用
                            if (_tokenAnchors[_current_mapID[i]].Find("0").childCount != 0)
                            {
                                tokenAnchorIndex = 1;
                            }
                            else
                            {
                                tokenAnchorIndex = 0;
                            }
                            token.MoveTarget = _tokenAnchors[_current_mapID[i]].GetChild(tokenAnchorIndex);
                            token.MapID = _current_mapID[i];

                            int depth = property_current.Ground.depth + 9;
                            if (tokenAnchorIndex == 1)
                            {
                                if (_tokenAnchors[_current_mapID[i]].GetChild(0).position.y > token.MoveTarget.position.y)
                                {
                                    depth += 2;
                                }
                                else
                                {
                                    depth -= 2;
                                }
                            }

                            token.transform.parent = _tokenAnchors[_current_mapID[i]].GetChild(tokenAnchorIndex);
                            token.transform.localPosition = Vector3.zero;
                            token.depth = depth;

                            token.MoveUpdate();
                        }
                    }
                    break;

                case MonopolyDefine.NotifyKind_Property:
                    // The arguments are map ID, owner seat, building level, toll as a long, combo
                    // multiplier and toll multiplier, handed unchanged to UpdateProperty.
                    int mapID = (int)args[0];
                    int ownerSeatID = (int)args[1];
                    int buildingLevel = (int)args[2];
                    long toll = (long)args[3];
                    int comboMultiplier = (int)args[4];
                    int tollMultiplier = (int)args[5];
                    UpdateProperty(mapID, ownerSeatID, buildingLevel, toll, comboMultiplier, tollMultiplier);
                    break;

                case MonopolyDefine.NotifyKind_Round:
                    // Only the seat starting its turn has its buff expiry checked, against the new
                    // round number.
                    _round = (int)args[0];
                    _current_seatID = (int)args[1];

                    Token tokenR = GetTokenBySeatID(_current_seatID);
                    tokenR.CheckBuffEnd(_round);
                    break;

                case MonopolyDefine.NotifyKind_Pick:
                    // The selectable squares in args[1] are reparented under the candidates
                    // container. They stay there until ExitPickOne returns them to the properties
                    // object.
                    int acceptableCardType = (int)args[0];
                    ShowPickOne();
                    _list_candidates = (List<int>)args[1];
                    for (int i = _list_candidates.Count - 1; i >= 0; i--)
                    {
                        Property property = _map.GetProperty(_list_candidates[i]);
                        property.Obj.transform.parent = _obj_candidates.transform;
                        NGUITools.MarkParentAsChanged(property.Obj);
                    }
                    break;

                case MonopolyDefine.NotifyKind_Move:
                    _move_seatID = (int)args[0];
                    _move_from_id = (int)args[1];
                    _move_to_id = (int)args[2];
                    _move_steps = (int)args[3];
                    // The move starts before the stored position is checked. A mismatch with the
                    // from square is only logged, and the stored square is overwritten with the
                    // destination either way.
                    MoveToken(_move_seatID, _move_from_id, _move_to_id, _move_steps, -1);
                    if (_current_mapID[_move_seatID] != _move_from_id)
                    {
                        Debug.LogError("NotifyKind_Move internal data error.");
                    }
                    _current_mapID[_move_seatID] = _move_to_id; // fix something wrong between properties.
                    break;

                case MonopolyDefine.NotifyKind_Card:
                    // Cards set only one-shot flags here. Their visible effects happen on later
                    // notifications: square clicks, Out_Fee and Move_end.
                    MNPLCard card = (MNPLCard)args[0];
                    int cardAct = card.Act;
                    if (cardAct == MonopolyDefine.CardAct_AreaObj)
                    {
                        int cardSelType = card.SelectType;
                        if (cardSelType == MonopolyDefine.CardSelectType_Demolish)
                        {
                            _pick_destroy = true;
                        }
                    }
                    else if (cardAct == MonopolyDefine.CardAct_SelectMap || cardAct == MonopolyDefine.CardAct_SelectOpponent)
                    {
                        // no Behaviour after the select window have been closed.
                        _user_pick = true;
                    }
                    else if (cardAct == MonopolyDefine.CardAct_ExitFee)
                    {
                        // no Behaviour after the select window have been closed.
                        _ignore_toll_effect = true;
                    }
                    else if (cardAct == MonopolyDefine.CardAct_AreaMoveOthers || cardAct == MonopolyDefine.CardAct_Explode)
                    {
                        // do nothing
                    }
                    else if (cardAct == MonopolyDefine.CardAct_MoneyBackAll)
                    {
                        _card_out_money = 1;
                    }
                    else if (cardAct == MonopolyDefine.CardAct_MoneyBackP2P)
                    {
                        _card_out_money = 2;
                    }
                    break;

                case MonopolyDefine.NotifyKind_Play_Buff:
                    int buffSeatID = (int)args[0];
                    int buffType = (int)args[1];
                    int endAfterRound = (int)args[2];

                    Token tokenB = GetTokenBySeatID(buffSeatID);
                    // Goes through the seat-to-order table, so buffSeatID must be a server seat
                    // ID, not a token index.
                    tokenB.PlayBuff(buffType, endAfterRound);

                    break;

                case MonopolyDefine.NotifyKind_Move_Others:
                    break;
                case MonopolyDefine.NotifyKind_Explode:
                    int explodeSeatID = (int)args[0];
                    
                    Token tokenE = GetTokenBySeatID(explodeSeatID);
                    tokenE.PlayExplode();

                    break;
                case MonopolyDefine.NotifyKind_Out_Fee:
                    // The arguments come from Token.MoveCallback in the order seat, owner of the
                    // destination at move start, buff type, destination square. For example, seat
                    // 1 lands unbuffed on square 5, owned by seat 0 with a toll of 300, and no
                    // ExitFee card is pending. Then TollEffect is sent with [1, 0].
                    int seatIDOut = (int)args[0];
                    int mapIDOwner = (int)args[1];
                    int buffTypeOut = (int)args[2];
                    int mapIDEnd = (int)args[3];

                    bool playFee;

                    // 自身不需要給過路費，其他沒有過路費發生時拿不到擁有者也不需要計過路費
                    playFee = true;
                    if (mapIDOwner == -1 || seatIDOut == mapIDOwner)
                    {
                        playFee = false;
                    }

                    // 大小傑不需要給過路費
                    if (buffTypeOut == (int)ITEM_BUFF.INVISIBLE || buffTypeOut == (int)ITEM_BUFF.ANGEL)
                    {
                        playFee = false;
                    }

                    // The ExitFee flag is cleared only here, so it covers exactly the next Out_Fee
                    // that reaches this check.
                    if (_ignore_toll_effect)
                    {
                        _ignore_toll_effect = false;
                        playFee = false;
                    }

                    // 還沒有人買
                    if (_map.GetProperty(mapIDEnd).Toll == 0)
                    {
                        playFee = false;
                    }

                    if (playFee)
                    {
                        System.Collections.ArrayList param = new System.Collections.ArrayList();
                        param.Add(seatIDOut);
                        param.Add(mapIDOwner);
                        MonopolySubject.Instance.SubjectNotify(MonopolyDefine.NotifyKind_TollEffect, param);
                    }

                    if (_tax_effect)
                    {
                        ShowpSparkEffect(GetProperty(12));

                        if (!_tax_effect_adjusted)
                        {
                            // The money particles are lifted 11 queues above the last draw call of
                            // the properties panel. If the panel has no draw calls yet, the
                            // adjustment is retried on the next tax landing.
                            if (_panel_properties.drawCalls.Count > 0)
                            {
                                _tax_money_fly.GetComponent<Renderer>().material.renderQueue = _panel_properties.drawCalls[_panel_properties.drawCalls.Count - 1].renderQueue + 11;
                                _tax_effect_adjusted = true;
                            }
                            else
                            {
                                Debug.LogError("Tax effect adjust failed.");
                            }
                        }

                        cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_05");

                        _tax_money_fly.Play();
                        _tax_effect = false;
                    }

                    break;
                case MonopolyDefine.NotifyKind_Ghost:

                    break;
                case MonopolyDefine.NotifyKind_Boom:

                    break;
                case MonopolyDefine.NotifyKind_RenderHome:
                    // Returns the board to its initial state through Reset.
                    Reset();
                    break;

                case MonopolyDefine.NotifyKind_Shield:
                    int shieldAct = (int)args[0];
                    int shieldCount = (int)args[1];
                    List<int> shieldMapID = (List<int>) args[2];
                    // A mismatch between the stated count and the list is only logged. The list's
                    // own length is used from then on.
                    if (shieldCount != shieldMapID.Count)
                    {
                        Debug.LogError("Map act count not match.");
                    }
                    shieldCount = shieldMapID.Count;
                    switch (shieldAct)
                    {
                        // From action card get shield
                        case MonopolyDefine.ShieldAct_GetBarrier:
                            for (int i = 0; i < shieldCount; i++)
                            {
                                ShowShield(shieldMapID[i]);
                            }
                            break;
                        // From meeting victim shield lost
                        case MonopolyDefine.ShieldAct_LoseShield:
                            break;
                    }
                    break;

                case MonopolyDefine.NotifyKind_SetProfileImage:
                    // 本地端下圖的動作，會以 Monopoly 修改模式做額外處理，在此排每個角色
                    _npc_icons_from_info = (List<Texture2D>)args[0];
                    break;

                case MonopolyDefine.NotifyKind_RenderLatecomers:
                    break;


                case MonopolyDefine.NotifyKind_Move_end:
                    // Shows money effects at the squares the tokens have reached, after all moves
                    // end, then clears the mode.
                    if (_card_out_money != 0)
                    {
                        if (_card_out_money == 1)
                        {
                            Token tokenM = GetTokenBySeatID(_current_seatID);
                            ShowMoneyFly(tokenM.MapID);
                        }
                        else if (_card_out_money == 2)
                        {
                            for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++)
                            {
                                Token tokenM = GetTokenBySeatID(i);
                                ShowMoneyFly(tokenM.MapID);
                            }
                        }
                        _card_out_money = 0;
                    }
                    break;

                case MonopolyDefine.NotifyKind_HammerHit:
                    if (args != null)
                    {
                        // The arguments are map ID and type, the same pair ShowHammer stores on
                        // the hammer's notifier_hit. A building already lowered below level 1 by
                        // SetBuildingLevel is faded out here, when the hammer lands.
                        int mapIDHammer = (int)args[0];
                        int type = (int)args[1];
                        Property p = _map.GetProperty(mapIDHammer);
                        if (p.BuildingLevel < 1)
                        {
                            p.Building.alpha = 0.0f;
                        }
                        MonopolyDefine.PlayEffectSoundExcludeInit(_round, "au_mono_11", false);
                    }
                    else
                    {
                        Debug.LogError("NotifyKind_HammerHit error, no mapID in args");
                    }

                    break;

				case MonopolyDefine.NotifyKind_CloseBlackOverlay:
                    // After a demolish pick the full ExitPickOne runs to return the candidate
                    // squares. Otherwise only the overlay is faded out.
                    if (_pick_destroy)
                    {
                        ExitPickOne();
                    }
                    else
                    {
                        _twa_pick_black.PlayReverse();
                    }
					break;

                case MonopolyDefine.NotifyKind_Draw_order:
                    // From here on Update runs, and every token's face is shown, including for
                    // spectators.
                    _draw_order_done = true;
                    for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++)
                    {
                        Token token = _tokensByOrder[_seatID2Order[i]];
                        token.EnableProfileImage(true);
                    }
                    break;


                case MonopolyDefine.NotifyKind_OwnershipOut:

                    if (args != null)
                    {
                        // The arguments are the Property and the new owner, the layout
                        // CheckOwnershipEffect stores on EffectOwner2, so the recolour happens
                        // when that effect reports back.
                        Property p = (Property)args[0];
                        int newOwnerSeatID = (int)args[1];

                        int mapIDOut = p.MapID;

                        ShowpSparkEffect(p);
                        UpdateOwnershipColor(mapIDOut, newOwnerSeatID);
                    }
                    else
                    {
                        Debug.LogError("NotifyKind_OwnershipOut no args.");
                    }

                    break;


                case MonopolyDefine.NotifyKind_Reroll:
                    // Plays the reroll sound based on the toll-up counter.
                    if (_map_up >= 0)
                    {
                        cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_15");
                    }
                    break;

            }

            // 例如重洗牌時，玩家嘗試去選取其他人的房子時，有可能最後無法重洗牌，需要將效果移除
            if (_user_pick || _pick_destroy)
            {
                if ((notify_kind == MonopolyDefine.NotifyKind_Round))
                {
                    ExitPickOne();
                }
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {
        _npc_icons_from_info = null;
    }

    public static cs_ngui_monopoly_map Instance
    {
        get
        {
            // When no instance has been constructed this logs an error and returns null.
            if (_instance == null)
            {
                Debug.LogError("Accessing cs_ngui_monopoly_map without instantiating.");
            }
            return _instance;
        }
    }

    /// <summary>
    /// Hides the toll label and both multiplier labels on every labelled square. DoTollChange shows
    /// a toll label again once its toll is above 0.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < MonopolyDefine.MAP_SIZE; i++)
        {
            string toll = MultiplierTable[i].ToString();
            Property property = _map.GetProperty(i);
            if (property.HasSideLabel)
            {
                property.TollLabel.enabled = false;
                property.SideLabel.enabled = false;
                property.SideLabelBG.enabled = false;
            }
        }
    }

    /// <summary>
    /// Clears per-square ownership, combo, building and toll effects, then sends each seat's token
    /// back to square 0. _round is set to 0 first, so ShowSparkEffectWraped skips the start-square
    /// spark during these moves.
    /// </summary>
    private void Reset()
    { 
        _round = 0;
        _tax_effect = false;

        for (int i = 0; i < MonopolyDefine.MAP_SIZE; i++)
        {
            Property property = _map.GetProperty(i);
            // Only squares with a non-zero multiplier have the bound effect components, so the
            // start and tax squares are skipped here.
            if (MultiplierTable[i] != 0)
            {
                property.OwnerSeatID = -1;
                property.EffectChain1.ResetToBeginning();
                property.EffectChain1.enabled = false;
                property.EffectChain2.enabled = false;
                property.IsCombo = false;
                UpdateOwnershipColor(i, -1);

                SetBuildingLevel(i, MinBuildingLevel - 1);

                RemoveTollEffect(property);
            }
        }
        for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++)
        {
            Token token = _tokensByOrder[_seatID2Order[i]];
            token.EnableProfileImage(false);
            token.CheckBuffEnd(9999); // 將狀態清除
            // steps = 0 makes MoveToken compute the forward distance to square 0. forceOccupied =
            // i puts seat i in slot i, so two returning tokens do not share a slot. A token
            // already on square 0 gets a distance of 0, so no tween runs.
            MoveToken(i, token.MapID, 0, 0, i);
        }

        _map_up = 0;
        _current_mapID = new int[2];
    }

    public void Update()
    {
        // Runs nothing until Draw_order, then calls the current seat's token update every time
        // Update is called.
        if (_draw_order_done)
        {
            _tokensByOrder[_seatID2Order[_current_seatID]].MoveUpdate();
        }
    }

    /// <summary>
    /// Seat IDs always go through _seatID2Order. Indexing _tokensByOrder directly with a seat would
    /// give the wrong token whenever the order is not the identity.
    /// </summary>
    private Token GetTokenBySeatID(int seatID)
    {
        return _tokensByOrder[_seatID2Order[seatID]];
    }

    /// <summary>
    /// Starts a tweened move of a seat's token from square iFrom to iTo. It sets the destination
    /// slot, target depth and owner snapshot first, then builds either one path tween or a two-leg
    /// sequence through square 0. forceOccupied, when not -1, picks the slot instead of checking
    /// which slots are occupied.
    /// </summary>
    public void MoveToken(int seatID, int iFrom, int iTo, int steps, int forceOccupied = -1)
    {
        Token token = GetTokenBySeatID(seatID);
        token.IsMoving = true;
        token.IsFloating = false;

        Property property_to = _map.GetProperty(iTo);
        token.GroundSeatID = property_to.OwnerSeatID;
        int tokenAnchorIndex = 0;
        // 如果所有移動動作是來之於角色之間的交換位置時，可能沒有被清除乾淨，需使用 HOTween.Kill() 確保質變
        int numKilled = Holoville.HOTween.HOTween.Kill(token.transform);
        // A kill count above 0 means a previous tween was cut short. The token is snapped to the
        // start square's anchor child named childCount - 2 so the new path starts from a slot, not
        // from mid-air.
        if (numKilled > 0)
        {
            // 上一次沒有移動完畢，自動跳到下一個格子，然後移動到目的地，故必須扣除格子上的耗費
            tokenAnchorIndex = _tokenAnchors[iFrom].childCount - 2;
            token.transform.position = _tokenAnchors[iFrom].Find(tokenAnchorIndex.ToString()).position;
        }

        // 依照格子上的情況，決定要放在左邊或右邊
        if (_tokenAnchors[iTo].Find("0").childCount != 0)
        {
            tokenAnchorIndex = 1;
        }
        else
        {
            tokenAnchorIndex = 0;
        }

        if (forceOccupied != -1)
        {
            tokenAnchorIndex = forceOccupied;
        }

        token.MoveTarget = _tokenAnchors[iTo].GetChild(tokenAnchorIndex);
        token.MapID = iTo;


        // A move ending on square 12 arms the tax effect that the following Out_Fee plays.
        if (iTo == 12)
        {
            _tax_effect = true;
        }


        // Depth 100 keeps the moving token above the board. The arrival depth is worked out with
        // the same ground + 9 ± 2 rule as RenderMap and applied in MoveCallback.
        token.depth = 100;
        // add more depth if real token is up to ground sprite. while counter-clockwise crossing.
        int depth = _map.GetProperty(iTo).Ground.depth + 9;
        if (tokenAnchorIndex == 1)
        {
            if (_tokenAnchors[iTo].GetChild(0).position.y > token.MoveTarget.position.y)
            {
                depth += 2;
            }
            else
            {
                depth -= 2;
            }
        }
        token.TargetDepth = depth;

        // Seat 0 uses the host ease constants and every other seat uses the guest ones. The
        // final-step ease types are read but not passed to the tweens.
        Holoville.HOTween.EaseType easeType = (Holoville.HOTween.EaseType)(seatID == 0 ? MonopolyDefine.HostEaseType : MonopolyDefine.GuestEaseType);
        Holoville.HOTween.EaseType easeTypeLastStep = (Holoville.HOTween.EaseType)(seatID == 0 ? MonopolyDefine.HostFinalEaseType : MonopolyDefine.GuestFinalEaseType);
        // For a swap with no dice steps, the forward distance around the 24-square board is used.
        // For example, from 20 to 3 gives 3 - 20 + MAP_SIZE. A negative steps value starts no
        // tween.
        if (steps == 0)
        {
            // 只是交換位置
            steps = iTo - iFrom < 0 ? (iTo - iFrom + MonopolyDefine.MAP_SIZE) : iTo - iFrom;
        }
        // 搬移
        if (steps > 0)
        {
            // 經過起點後的繞法 (重新計算)
            if (iTo - iFrom < 0)
            {
				Holoville.HOTween.Sequence mySequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms().AutoKill(true));
				mySequence.Append(NewTokenTween(token, iFrom, 0, MonopolyDefine.MAP_SIZE - iFrom, 0.5f, iTo == 0));
				mySequence.AppendCallback(token.PassStart, _round);
				// When the destination is square 0 itself, the first leg is the final one and ends
				// on MoveTarget. MoveCallback follows it directly.
				if (iTo == 0)
				{
					mySequence.AppendCallback(ShowSparkEffectWraped, _map.GetProperty(0));
					mySequence.AppendCallback(token.MoveCallback);
					mySequence.Play();
				}
				else
				{
					mySequence.AppendInterval(0.0001f);
					mySequence.AppendCallback(ShowSparkEffectWraped, _map.GetProperty(0));
					mySequence.AppendCallback(token.PassStart, _round);
					mySequence.Append(NewTokenTween(token, 0, iTo, iTo, 0.5f, true));
					mySequence.AppendCallback(token.MoveCallback);
					mySequence.Play();
				}
            }
            else // 單純的移動
            {
                // A single path covers steps squares after iFrom, so here steps is expected to
                // equal iTo - iFrom for the path to end on MoveTarget.
                Holoville.HOTween.Tweener myTween = NewTokenTween(token, iFrom, iTo, steps, 1.0f, true);
                myTween.ApplyCallback(Holoville.HOTween.CallbackType.OnComplete, token.MoveCallback);
                myTween.Play();
            }
        }
    }

    /// <summary>
    /// Builds an AutoKill HOTween over the token's world position through one point per square. The
    /// duration is 0.1 s per square up to maxDuration; for example, 7 steps with a cap of 0.5 gives
    /// 0.5 s and 3 steps gives 0.3 s. Callers pass steps of at least 1.
    /// </summary>
    private Holoville.HOTween.Tweener NewTokenTween(Token token, int iFrom, int iTo, int steps, float maxDuration, bool finalTween)
    {
        Transform toTarget;
        float duration = steps * 0.1f > maxDuration ? maxDuration : steps * 0.1f;
        Vector3[] paths = new Vector3[steps];

        for (int i = 1; i <= steps; i++)
        {
            int mapID = (iFrom + i) % MonopolyDefine.MAP_SIZE;
            // The destination uses the token's chosen slot only on the final leg. A non-final leg
            // ending at square 0 aims at the anchor itself, and every square in between uses slot
            // 0.
            if (mapID == iTo && finalTween)
            {
                toTarget = token.MoveTarget;
            }
            else if (mapID == iTo && mapID == 0)
            {
                toTarget = _tokenAnchors[mapID];
            }
            else
            {
                toTarget = _tokenAnchors[mapID].GetChild(0);
            }


            paths[i - 1] = toTarget.position;
        }

        return Holoville.HOTween.HOTween.To(
            token.transform,
            duration,
            new Holoville.HOTween.TweenParms()
                .Prop("position", new Holoville.HOTween.Plugins.PlugVector3Path(paths, Holoville.HOTween.PathType.Linear))
                .AutoKill(true)
            );
    }

    public Property GetProperty(int mapID)
    {
        return _map.GetProperty(mapID);
    }



    /// <summary>
    /// Start and tax squares are identified through MapDef.PropertyTypeTable, which UpdateProperty
    /// uses to ignore updates for them.
    /// </summary>
    private bool IsSartOrTax(int mapID)
    {
        if (MapDef.PropertyTypeTable[mapID] == (int)PropertyType.Start)
        {
            return true;
        }
        if (MapDef.PropertyTypeTable[mapID] == (int)PropertyType.Tax)
        {
            return true;
        }
        return false;
    }

    private bool IsSartOrTax(Property p)
    {
        return IsSartOrTax(p.MapID);
    }

    /// <summary>
    /// Scans squares in index order and returns the IDs in the given group that have the given
    /// type. When hasOwner is true, squares with a negative owner are skipped.
    /// </summary>
    private List<int> FindPropertiesGroup(int Group, int propertyType, bool hasOwner)
    {
        List<int> result = new List<int>();

        for (int i = 0; i < MonopolyDefine.MAP_SIZE; i++)
        {
            // 只找尋我指定的 group
            if (MapDef.PropertyGroupTable[i] == Group)
            {
                Property p = GetProperty(i);
                if (hasOwner && p.OwnerSeatID < 0)
                {
                    continue;
                }
                if (MapDef.PropertyTypeTable[i] == propertyType)
                {
                    result.Add(i);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Applies one server property update. The ownership effect is checked while the stored owner
    /// is still the old one, so CheckOwnershipEffect must run before OwnerSeatID is overwritten.
    /// Then toll, building level and combo are applied, and PropertyComplete is sent, except for
    /// start and tax squares.
    /// </summary>
    private void UpdateProperty(int mapID, int ownerSeatID, int buildingLevel, long toll, int comboMultiplier, int tollMultiplier)
    {
        if (IsSartOrTax(mapID))
        {
            return;
        }
        bool ownershipChanged = false;
        bool tollChangesd = false;
        bool comboChanged = false;

        Property p = _map.GetProperty(mapID);

        // 檢查是否需要監擾及拆除

        bool cardInterrupted = CheckCardDestroyEffect(mapID);
        bool ownershipChanging = false;
        if (!cardInterrupted)
        {
            ownershipChanging = CheckOwnershipEffect(p, ownerSeatID);
        }
        
        if (p.OwnerSeatID != ownerSeatID)
        {
            ownershipChanged = true;
        }
        p.OwnerSeatID = ownerSeatID;
        if (DoTollChange(p, toll, tollMultiplier))
        {
            tollChangesd = true;
        }
        if (SetBuildingLevel(mapID, buildingLevel))
        {
        }
        if (ApplyComboFromServer(mapID, comboMultiplier))
        {
            comboChanged = true;
        }

        // A spark plays for a toll or combo change only when the owner stayed the same. An owner
        // change gets its spark from the OwnershipOut notification instead.
        if (tollChangesd || comboChanged)
        {
            if (!ownershipChanged)
            {
                ShowpSparkEffect(p);
            }
        }
        MonopolySubject.Instance.SubjectNotify(MonopolyDefine.NotifyKind_PropertyComplete, null);
    }

    private bool CheckCardDestroyEffect(int mapID)
    {
        return false;
    }

    // P2P
    private bool CheckOwnershipEffect(Property p, int ownerSeatID)
    {
        if (p.OwnerSeatID != ownerSeatID)
        {
            if (p.OwnerSeatID != MonopolyDefine.SEAT_ID_INVALID && ownerSeatID != MonopolyDefine.SEAT_ID_INVALID)
            {
                System.Collections.ArrayList args = new System.Collections.ArrayList();
                args.Add(p.OwnerSeatID);
                args.Add(ownerSeatID);
                args.Add(p);
                MonopolySubject.Instance.SubjectNotify(MonopolyDefine.NotifyKind_Ownership, args);
            }
            p.EffectOwner1.ResetToBeginning();
            p.EffectOwner1.PlayForward();
            p.EffectOwner2.args = new System.Collections.ArrayList();
            p.EffectOwner2.args.Add(p);
            p.EffectOwner2.args.Add(ownerSeatID);
            MonopolyDefine.PlayEffectSoundExcludeInit(_round, "au_mono_08", false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores the new toll and reports whether it differed from the old one. A toll of 0 or less
    /// hides the label; any other value shows its FixedDigitsAbbreviation with 4 digits. The
    /// toll-multiplier effect is then refreshed whether or not the toll changed.
    /// </summary>
    private bool DoTollChange(Property p, long toll, int tollMultiplier)
    {
        bool tollChanged = false;
        if (p.Toll != toll)
        {
            tollChanged = true;
        }
        p.Toll = toll;

        string tollStr = GMethod.FixedDigitsAbbreviation(toll, 4);
        if (toll <= 0)
        {
            p.TollLabel.enabled = false;
        }
        else
        {
            p.TollLabel.enabled = true;
            p.TollLabel.text = tollStr;
        }

        CheckTollEffect(p, tollMultiplier);
        return tollChanged;
    }

    /// <summary>
    /// A HOTween callback whose parms[0] is the Property. _round is read when the callback fires,
    /// so sparks stay off while the round is 0.
    /// </summary>
    private void ShowSparkEffectWraped(Holoville.HOTween.TweenEvent e)
    {
        if (_round > 0)
        {
            Property p = (Property)((object[])e.parms)[0];
            ShowpSparkEffect(p);
        }
    }
    
    /// <summary>
    /// A multiplier of exactly 1 means no combo: the chain effects are cleared. Any other value,
    /// including 0, turns the chain on. Returns true only when IsCombo flips; for example, false
    /// with a multiplier of 2 becomes true and returns true.
    /// </summary>
    private bool ApplyComboFromServer(int mapID, int comboMultiplier)
    {
        bool comboChanged = false;
        Property p = GetProperty(mapID);
        if (comboMultiplier == 1)
        {
            if (p.IsCombo)
            {
                comboChanged = true;
            }

            p.EffectChain1.ResetToBeginning();
            p.EffectChain1.enabled = false;
            p.EffectChain2.enabled = false;
            p.IsCombo = false;
        }
        else
        {
            if (!p.IsCombo)
            {
                comboChanged = true;
            }
            p.EffectChain1.enabled = true;
            p.EffectChain1.PlayForward();

            p.IsCombo = true;
        }
        return comboChanged;
    }

    /// <summary>
    /// 100 is the neutral value. For example, 150 shows the up effect, hides the down effect and
    /// plays the up sound; 80 does the reverse; exactly 100 clears both.
    /// </summary>
    private void CheckTollEffect(Property p, int tollMultiplier)
    {
        if (tollMultiplier > 100)
        {
            ShowTollUp(p);
            HideTollDown(p);
            cs_main.getInstance.getCsAudioM.playEffectSound("au_mono_14", false);
        }
        else if (tollMultiplier < 100)
        {
            ShowTollDown(p);
            HideTollUp(p);
            cs_main.getInstance.getCsAudioM.playEffectSound("au_mono_13", false);
        }
        else
        {
            RemoveTollEffect(p);
        }
    }

    private void RemoveTollEffect(Property p)
    {
        HideTollUp(p);
        HideTollDown(p);
    }

    private void ShowTollUp(Property p)
    { 
        // IsUp makes repeated calls harmless, so _map_up counts each square only once.
        if (!p.IsUp)
        {
            p.IsUp = true;
            p.EffectUp1.EnableAndPlay();
            _map_up++;
        }
    }

    private void HideTollUp(Property p)
    {
        if (p.IsUp)
        {
            p.IsUp = false;
            p.EffectUp4.Disable();
            _map_up--;
        }
    }

    private void ShowTollDown(Property p)
    {
        if (!p.IsDown)
        {
            p.IsDown = true;
            p.EffectDownOn.ResetToBeginning();
            p.EffectDownOn.PlayForward();
        }
    }

    private void HideTollDown(Property p)
    {
        if (p.IsDown)
        {
            p.IsDown = false;
            p.EffectDownOff.ResetToBeginning();
            p.EffectDownOff.PlayForward();
        }
    }

    /// <summary>
    /// Returns false when the square has no building or the level is unchanged. A lower level calls
    /// ShowHammer and leaves the sprite as it is, because HammerHit fades it later. A higher level
    /// switches the sprite, fires the building effect and plays a sound. The new level is stored
    /// either way.
    /// </summary>
    private bool SetBuildingLevel(int mapID, int buildingLevel)
    {
        Property p = _map.GetProperty(mapID);

        if (!p.HasBuilding)
        {
            return false;
        }
        if (p.BuildingLevel == buildingLevel)
        {

            return false;
        }

        if (p.BuildingLevel > buildingLevel)
        {
            ShowHammer(mapID, 0);
        }
        else
        {
            p.SwitchBuildingLevelSprite(mapID, buildingLevel);
            p.BuildingFX.Fire();
            MonopolyDefine.PlayEffectSoundExcludeInit(_round, "au_mono_10", false);
        }

        p.BuildingLevel = buildingLevel;
        return true;
    }

    /// <summary>
    /// Fades the dark overlay in and enables its collider for the duration of the pick.
    /// </summary>
    private void ShowPickOne()
    {
        _twa_pick_black.PlayForward();
        _cldr_pick_mask.enabled = true;
    }

    /// <summary>
    /// Undoes ShowPickOne and the candidate reparenting, then clears both pick flags. It runs both
    /// on a square click and on CloseBlackOverlay or Round.
    /// </summary>
    private void ExitPickOne()
    {
        _twa_pick_black.PlayReverse();
        _cldr_pick_mask.enabled = false;
        for (int i = _list_candidates.Count - 1; i >= 0; i--)
        {
            Property property = _map.GetProperty(_list_candidates[i]);
            property.Obj.transform.parent = _obj_properties.transform;
            NGUITools.MarkParentAsChanged(property.Obj);
        }
        _list_candidates.Clear();
        _user_pick = false;
        _pick_destroy = false;
    }

    /// <summary>
    /// Fades the overlay in if its tween is not active, then takes a pooled hammer and places it
    /// 160 local units above the square under the candidates container. It stores [mapID, type] on
    /// the hammer's notifier_hit, the arguments HammerHit reads back.
    /// </summary>
    private void ShowHammer(int mapID, int type)
    {
        if (!_twa_pick_black.isActiveAndEnabled)
        {
            _twa_pick_black.PlayForward();
        }
        Property p = _map.GetProperty(mapID);
        if (p == null)
        {
            Debug.LogError("error show hammer: no property found. mapID = " + mapID);
            return;
        }
        GameObject hammer = _hammer_pool.GetObject();
        hammer.transform.parent = _obj_candidates.transform;
        hammer.transform.localScale = Vector3.one;
        hammer.transform.localPosition = new Vector3(p.Obj.transform.localPosition.x, p.Obj.transform.localPosition.y + 160, p.Obj.transform.localPosition.z);
        hammer.GetComponent<FenmeRel_AdvancedSpriteAnimaiton>().EnableAndPlay();

        cs_monopoly_notifier noti = hammer.transform.Find("notifier_hit").GetComponent<cs_monopoly_notifier>();
        noti.args = new System.Collections.ArrayList();
        noti.args.Add(mapID);
        noti.args.Add(type);
    }

    /// <summary>
    /// Works like ShowHammer, but fires the pooled shield's trigger instead of storing notifier
    /// arguments.
    /// </summary>
    private void ShowShield(int mapID)
    {
        if (!_twa_pick_black.isActiveAndEnabled)
        {
            _twa_pick_black.PlayForward();
        }

        Property p = _map.GetProperty(mapID);
        if (p == null)
        {
            Debug.LogError("error show shield: no property found. mapID = " + mapID);
            return;
        }
        GameObject shield = _shield_pool.GetObject();
        shield.transform.parent = _obj_candidates.transform;
        shield.transform.localScale = Vector3.one;
        shield.transform.localPosition = new Vector3(p.Obj.transform.localPosition.x, p.Obj.transform.localPosition.y + 160, p.Obj.transform.localPosition.z);
        shield.GetComponent<FenmeRel_Trigger>().Fire();
    }


    private void ClearHammerLists()
    {

    }

    /// <summary>
    /// Places a pooled money effect above the square. It sets the money sprite's depth to ground +
    /// 10, one above the base token depth of ground + 9, and restarts its rotation tween.
    /// </summary>
    private void ShowMoneyFly(int mapID)
    {
        Property p = _map.GetProperty(mapID);
        if (p == null)
        {
            Debug.LogError("error show money fly: no property found. mapID = " + mapID);
            return;
        }

        GameObject item = _money_fly_pool.GetObject();
        item.transform.parent = _obj_properties.transform;
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = new Vector3(p.Obj.transform.localPosition.x, p.Obj.transform.localPosition.y + 160, p.Obj.transform.localPosition.z);

        UISprite _money_sprite = item.GetComponentInChildren<UISprite>();
        _money_sprite.depth = _map.GetProperty(mapID).Ground.depth + 10;

        TweenRotation tweener = item.GetComponent<TweenRotation>();
        tweener.ResetToBeginning();
        tweener.PlayForward();
    }

    /// <summary>
    /// Parents a pooled spark under the square's basement and sets its render queue one above the
    /// properties panel's last draw call. That panel must already have at least one draw call.
    /// </summary>
    private void ShowpSparkEffect(Property p)
    {
        GameObject spark = _spark_pool.GetObject();
        spark.transform.parent = p.Base.transform;
        spark.transform.localScale = Vector3.one;
        spark.transform.localPosition = Vector3.one;

        ParticleSystem spark_ps = spark.GetComponent<ParticleSystem>();

        ParticleSystemRenderer psr = spark_ps.GetComponent<ParticleSystemRenderer>();
        UIDrawCall drawcall = _panel_properties.drawCalls[_panel_properties.drawCalls.Count - 1];
        if (psr != null && drawcall != null)
        {
            spark_ps.GetComponent<Renderer>().material.renderQueue = drawcall.renderQueue + 1;
        }
        else
        {
            Debug.LogError("ShowpSparkEffect failed on " + p.MapID);
            Debug.LogWarning("ParticleSystemRenderer " + psr.name);
            Debug.LogWarning("UIDrawCall " + drawcall.name);
        }

        spark_ps.Play();
    }

    private void UpdateOwnershipColor(int mapID, int ownerSeatID)
    {
        Property p = GetProperty(mapID);
        // An invalid owner maps to order -1. Any other owner is converted through the
        // seat-to-order table, so the sprite name follows the token order, not the seat.
        int order = ownerSeatID == MonopolyDefine.SEAT_ID_INVALID ? -1 : _seatID2Order[ownerSeatID];
        
        if (ownerSeatID >= 0 || ownerSeatID == MonopolyDefine.SEAT_ID_INVALID)
        {
            // Only EastTaiwan and Islands squares change their ground sprite. Clearing the owner
            // of a labelled square also removes its toll effects.
            if (MapDef.PropertyTypeTable[mapID] == (int)PropertyType.EastTaiwan)
            {
                p.Ground.spriteName = MonopolyDefine.OwnershipNameByOrder[order];
            }
            else if (MapDef.PropertyTypeTable[mapID] == (int)PropertyType.Islands)
            {
                p.Ground.spriteName = MonopolyDefine.OwnershipIslandNameByOrder[order];
            }
            
            if (ownerSeatID == MonopolyDefine.SEAT_ID_INVALID && p.HasSideLabel)
            {
                RemoveTollEffect(p);
            }
        }
        else
        {
            Debug.LogError("UpdateOwnershipColor error. mapID: " + mapID + " ownerSeatID:  " + ownerSeatID);
        }
    }

    /// <summary>
    /// Works only on EastTaiwan squares. It counts the squares in the same group owned by
    /// ownerSeatID and turns the chain effect on for the first three group members when the count
    /// is exactly 3, otherwise off. The group must have at least three squares.
    /// </summary>
    private void CheckPropertyCombo(int mapID, int ownerSeatID)
    {
        int propertyType = MapDef.PropertyTypeTable[mapID];
        if (propertyType != (int)PropertyType.EastTaiwan)
        {
            return;
        }
        int group = MapDef.PropertyGroupTable[mapID];
        int countSameOwner = 0;

        List<Property> candidates = new List<Property>(3);
        for (int i = 0; i < MonopolyDefine.MAP_SIZE; i++)
        {
            Property p = _map.GetProperty(i);
            if (group == MapDef.PropertyGroupTable[i])
            {
                candidates.Add(_map.GetProperty(i));
                if (ownerSeatID >= 0 && p.OwnerSeatID == ownerSeatID)
                {
                    countSameOwner++;
                }
            }
        }

        for (int i = 0; i < 3; i++)
        {
            if (countSameOwner == 3)
            {
                candidates[i].EffectChain1.enabled = true;
                candidates[i].EffectChain1.PlayForward();
                candidates[i].IsCombo = true;
            }
            else
            {
                candidates[i].EffectChain1.ResetToBeginning();
                candidates[i].EffectChain1.enabled = false;
                candidates[i].EffectChain2.enabled = false;
                candidates[i].IsCombo = false;
            }
        }
    }
}
