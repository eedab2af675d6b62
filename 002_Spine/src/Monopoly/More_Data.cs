/*
 * Holds per-tile board state and UI references for a property, and picks its building sprite from
 * the level and the tile type. It also animates groups of objects flying from one transform to
 * another. FlyingObject's constructor asks the subclass hook CollectAnimations for the animated
 * components. Play then starts one HOTween tween per element, spaced out by EmitTime, and each
 * tween's start and finish call the StartAnimation and StopAnimation hooks with the element's
 * index. The first finished tween moves every child particle system to the destination and plays
 * it, and the last one stops them. FlyingAniSprite drives sprite animations, and FlyingRotateMesh
 * drives rotation tweens whose meshes are shown only while in flight.
 */
using System;
using UnityEngine;

namespace Monopoly {
    /* class Property
     *  Property is the data type for every land resources in this game.
     *  (1) MapID : the ID of that land/map/position.
     *  (2) OwnerSeatID : the seat that owns the land.
     *
     *  A land can be built up to MaxBuildingLevel.
     */

    public class Property {
        public int MapID;
        public int OwnerSeatID;
        public int BuildingLevel;
        public long BaseToll;
        public long Toll;
        public bool HasBuilding;
        public bool HasSideLabel;
        public bool IsCombo;
        public bool IsUp;
        public bool IsDown;
        public GameObject Obj;
        public GameObject Base;
        public UISprite Ground;
        public UISprite Building;
        public FenmeRel_Trigger BuildingFX;
        public UILabel Label;
        public UILabel TollLabel;
        public UILabel SideLabel;
        public UILabel SideLabelBG;
        public TweenPosition EffectOwner1;
        public cs_monopoly_notifier EffectOwner2;
        public TweenAlpha EffectChain1;
        public FenmeRel_AdvancedSpriteAnimaiton EffectChain2;
        public FenmeRel_AdvancedSpriteAnimaiton EffectUp1;
        public FenmeRel_AdvancedSpriteAnimaiton EffectUp4;
        public TweenRotation EffectDownOn;
        public TweenScale EffectDownOff;

        public UISprite GroundFrom;
        public UISprite GroundTo;

        /// <summary>
        /// Top level: at this level SwitchBuildingLevelSprite uses the per-map LV4 sprite table
        /// instead of a number derived from the level.
        /// </summary>
        public const int MaxBuildingLevel = 4;

        /// <summary>
        /// Sets the Building sprite from the level passed in, not from the BuildingLevel field; the
        /// max-level check takes priority over the tile type.
        /// </summary>
        public void SwitchBuildingLevelSprite(int mapID, int buildingLevel) {
            bool isLV4 = false;
            bool isBuildings = false;
            if (buildingLevel == MaxBuildingLevel) {
                isLV4 = true;
            }
            if (MapDef.PropertyTypeTable[mapID] == MapDef.PropertyType.Buildings) {
                isBuildings = true;
            }
            if (isLV4) {
                // BuildingSpriteTableLV4 is indexed by map, zero-padded to three digits and placed
                // into PropertySpriteNameBase.
                Building.spriteName = string.Format(MapDef.PropertySpriteNameBase, MapDef.BuildingSpriteTableLV4[mapID].ToString("000"));
            }else if (isBuildings) {
                // A Buildings-type tile shifts the number by 3, so level 2 gives "005", while any
                // other tile uses the level itself, so level 2 gives "002".
                Building.spriteName = string.Format(MapDef.PropertySpriteNameBase, (buildingLevel + 3).ToString("000"));
            } else {
                Building.spriteName = string.Format(MapDef.PropertySpriteNameBase, buildingLevel.ToString("000"));
            }
        }
    } //class Property

    public class FlyingObject {
        /// <summary>
        /// Static, so all instances share them: seconds between successive element launches, and
        /// each element's flight duration.
        /// </summary>
        public static float EmitTime = 0.1f;
        public static float FlyTime = 0.7f;
        /// <summary>
        /// _count is the number of collected animated components and so of flying elements;
        /// _particles_count is the number of child ParticleSystems.
        /// </summary>
        protected int _count;
        protected int _particles_count;
        /// <summary>
        /// Number of tweens finished since the last Play; OnTweenComplete compares it with 1 and
        /// with _count.
        /// </summary>
        private int _finish_count;
        private bool _is_active;
        private Vector3 _from;
        private Vector3 _middle;
        private Vector3 _to;
        private GameObject _obj;
        protected Transform[] _elements;
        protected ParticleSystem[] _particles;
        protected MonoBehaviour[] _animations;

        /// <summary>
        /// C# runs the overriding CollectAnimations here, before the subclass constructor body.
        /// When it finds nothing, _elements stays null and the constructor returns early.
        /// </summary>
        public FlyingObject(GameObject obj) {
            _obj = obj;
            _particles = obj.GetComponentsInChildren<ParticleSystem>();
            if( _particles == null ) {
                Debug.LogError("_particle not found.");
            }
            _particles_count = _particles.Length;

            _count = CollectAnimations(obj, out _animations);
            if (_count == 0) {
                Debug.LogError("animation/tweener not found.");
                return;
            }
            _elements = new Transform[_count];
            for (int i = 0; i < _count; ++i){
                _elements[i] = _animations[i].transform;
            }

            // Replaces each element with obj's i-th direct child, so the transforms actually moved
            // are the first _count children, matched to the animations by index.
            for( int i = 0; i < _count; i++ ) {
                _elements [ i ] = obj.transform.GetChild( i );
            }
        }

        /// <summary>
        /// Reparents the whole object and resets its local position to zero and its scale to one,
        /// so it sits at the new parent's origin.
        /// </summary>
        public void SetParent(Transform parent) {
            _obj.transform.parent = parent;
            _obj.transform.localPosition = Vector3.zero;
            _obj.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Copies the local positions of tFrom and tTo and puts every element at the start. Element
        /// i waits EmitTime*i, so with three elements and the defaults they leave at 0, 0.1 and 0.2
        /// s and land at 0.7, 0.8 and 0.9 s.
        /// </summary>
        public void Play(Transform tFrom, Transform tTo, Transform tMiddle = null) {
            // Clears the finish count so that OnTweenComplete's first-arrival and last-arrival
            // checks start over for this play.
            Reset();
            _is_active = true;
            _from = tFrom.localPosition;
            _to = tTo.localPosition;
            for (int i = 0; i < _count; ++i){
                _elements[i].localPosition = _from;
                Holoville.HOTween.TweenParms parms = new Holoville.HOTween.TweenParms();
                // With a middle transform, the element follows a straight-segment path from start
                // through middle to end; otherwise it tweens directly to the end.
                if (tMiddle != null){
                    _middle = tMiddle.localPosition;
                    Vector3[] path = new[] { _from, _middle, _to };
                    parms.Prop("localPosition", new Holoville.HOTween.Plugins.PlugVector3Path(path, Holoville.HOTween.PathType.Linear));
                }else{
                    parms.Prop("localPosition", _to);
                }
                parms.Ease(Holoville.HOTween.EaseType.Linear);
                // The element index is passed as the callback parameter so each hook can address
                // the matching animation.
                parms.OnStart(startt, i);
                parms.Delay(EmitTime * i);
                parms.AutoKill(true);
                parms.OnComplete(OnTweenComplete, i);
                Holoville.HOTween.HOTween.To(_elements[i], FlyTime, parms);
            }
            cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_24");
        }

        /// <summary>
        /// Runs when an element's delayed tween begins; the _is_active check skips the start hook
        /// once the last element of the play has finished.
        /// </summary>
        private void startt(Holoville.HOTween.TweenEvent e){
            if(_is_active) {
                StartAnimation((int)e.parms [ 0 ]);
            }
        }

        void OnTweenComplete(Holoville.HOTween.TweenEvent e) {
            int curElement = (int)e.parms [ 0 ];
            _finish_count++;
            // The first arrival moves every particle system to the destination and plays it; the
            // arrival that brings the count to _count ends the play and stops them.
            if( _finish_count == 1 ) {
                // Start all particle system.
                for( int i = 0; i < _particles_count; i++ ) {
                    _particles [ i ].transform.localPosition = _to;
                    _particles [ i ].Play();
                }
            }else if( _finish_count == _count ) {
                _is_active = false;
                // Stop all particle system.
                for( int i = 0; i < _particles_count; i++ ) {
                    _particles [ i ].Stop();
                }
            }
            // Every arrival, the first and last included, stops that element's own animation.
            StopAnimation(curElement);
        }

        private void Reset() {
            _is_active = false;
            _finish_count = 0;
        }

        // return the middle point of From and To, and offset in one of its normal vector direction.
        private Vector3 RandMiddlePoint(Vector3 From, Vector3 To, float offset) {
            Vector3 mid = (From + To) / 2;
            float r = offset;
            float nx = From.x - To.x;
            float ny = From.y - To.y;
            // Example: From (0,0), To (2,0) and offset 2 give mid (1,0), unit direction (-1,0) and
            // the result (1,1,0), half the offset along the perpendicular; z is always 0.
            float len = (float)System.Math.Sqrt(nx * nx + ny * ny);
            nx = nx / len;
            ny = ny / len;
            float x1 = mid.x + r / 2 * ny;
            float y1 = mid.y - r / 2 * nx;
            return new Vector3(x1, y1, 0);
        }

        /// <summary>
        /// The default hooks only log a warning. Returning 0 makes the constructor stop before it
        /// builds _elements.
        /// </summary>
        virtual public int CollectAnimations(GameObject obj, out MonoBehaviour[] animations){
            Debug.LogWarning("[FlyingObject] You need to implement CollectAnimations.");
            animations = null;
            return 0;
        }

        virtual public void StartAnimation(int index){
            Debug.LogWarning("[FlyingObject] You need to implement StartAnimation.");
        }

        virtual public void StopAnimation(int index){
            Debug.LogWarning("[FlyingObject] You need to implement StopAnimation.");
        }
    }

    class FlyingAniSprite : FlyingObject {
        public FlyingAniSprite(GameObject obj)
            : base(obj) {
        }

        public override int CollectAnimations(GameObject obj, out MonoBehaviour[] animations){
            // Passing true includes inactive children, so disabled sprite animations are collected
            // too.
            animations = obj.transform.GetComponentsInChildren<FenmeRel_AdvancedSpriteAnimaiton>(true);
            if (animations == null){
                Debug.LogError("[FlyingAniSprite] CollectAnimations null.");
                return 0;
            }
            return animations.Length;
        }

        public override void StartAnimation(int index){
            FenmeRel_AdvancedSpriteAnimaiton ani = (FenmeRel_AdvancedSpriteAnimaiton)_animations[index];
            ani.EnableAndPlay();
        }

        public override void StopAnimation(int index){
            FenmeRel_AdvancedSpriteAnimaiton ani = (FenmeRel_AdvancedSpriteAnimaiton)_animations[index];
            ani.Disable();
        }
    }

    class FlyingRotateMesh : FlyingObject {
        private MeshRenderer[] _mesh_renderers;

        public FlyingRotateMesh(GameObject obj)
            : base(obj) {
        }

        /// <summary>
        /// Applies the queue to the first collected rotation's MeshRenderer and to every particle
        /// renderer. Renderer.material returns a per-renderer instance, so other users of the
        /// shared material keep their queue.
        /// </summary>
        public void SetRenderQueue(int renderQueue){
            ((MeshRenderer)_animations[0].GetComponent<MeshRenderer>()).material.renderQueue = renderQueue;
            for (int i = 0; i < _particles_count; i++){
                _particles[i].GetComponent<Renderer>().material.renderQueue = renderQueue;
            }
        }

        public override int CollectAnimations(GameObject obj, out MonoBehaviour[] animations){
            animations = obj.transform.GetComponentsInChildren<TweenRotation>(true);
            // Caches each rotation component's MeshRenderer at the same index, used to show and
            // hide elements; this runs inside the base constructor.
            _mesh_renderers = new MeshRenderer[animations.Length];
            for (int i = 0; i < animations.Length; i++){
                _mesh_renderers[i] = animations[i].GetComponent<MeshRenderer>();
            }
            if (animations == null){
                Debug.LogError("[FlyingAniSprite] CollectAnimations null.");
                return 0;
            }
            return animations.Length;
        }

        public override void StartAnimation(int index){
            TweenRotation tween = (TweenRotation)_animations[index];
            
            // Restarts the rotation from its start value and shows the mesh that StopAnimation
            // hides.
            tween.ResetToBeginning();
            tween.PlayForward();
            _mesh_renderers[index].enabled = true;
        }

        public override void StopAnimation(int index){
            TweenRotation tween = (TweenRotation)_animations[index];
            // Disables the rotation, parks the element at FAR_AWAY and hides its mesh until its
            // next start.
            tween.enabled = false;
            tween.transform.localPosition = MonopolyDefine.FAR_AWAY;
            _mesh_renderers[index].enabled = false;
        }
    }
} //namespace Monopoly
