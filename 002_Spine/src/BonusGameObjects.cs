/*
 * Wraps a scene GameObject so bonus-game code can move, scale, rotate, show, hide and tick it, and
 * builds a tree of such wrappers. Create parents a new child object, sets the parent as its
 * listener and keeps it for the update calls, so OnUpdate, OnFixedUpdate and OnLateUpdate go down
 * the tree while events go up the listener chain. Subclasses add a sprite with animation playback,
 * a scroller tweening localPosition with HOTween, a button tied to a BoxCollider, a text sprite
 * and a digit display. The digit display writes a uint into ten sprites from the rightmost digit
 * leftward and can play a jump tween.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

/// <summary>
/// Base wrapper: holds the GameObject and its Transform, relays events to a listener and forwards
/// the three update calls to the children made by Create.
/// </summary>
public class BonusGameObject : ABonusGameObjectBase, IBonusGameEventListener
{
	/// <summary>
	/// Children that get OnUpdate, OnFixedUpdate and OnLateUpdate calls, keyed by id; Create adds
	/// each child it builds.
	/// </summary>
	Dictionary<int, BonusGameObject> _childs;
	/// <summary>
	/// Filled by Create under the same key as _childs; nothing in this class reads it back.
	/// </summary>
	Dictionary<int, BonusGameObject> _register_objs;
	protected IBonusGameEventListener _listener;
	protected GameObject _go;
	protected Transform _tr;

	/// <summary>
	/// Cached local Euler angles, read once in the constructor. The Angle getters return this
	/// cache, so a rotation set on the Transform directly is not seen until an Angle setter writes
	/// the whole cache back.
	/// </summary>
	Vector3 _angle;
	
	/// <summary>
	/// The extra param values are not used here; Create passes its construct_param through this
	/// argument.
	/// </summary>
	public BonusGameObject( GameObject assign_go, params object[] param ) : base()
	{
		_go = assign_go;
		_tr = _go.transform;
		_angle = _tr.localEulerAngles;

		_childs = new Dictionary<int, BonusGameObject>();
		_register_objs = new Dictionary<int, BonusGameObject>();
	}
	
	public GameObject GO{ 
		get{ 
			return _go;
		} 
	} 
	public Transform TR{   
		get{ 
			return _tr;
		} 
	} 

	public float PosX {
		get{ 
			return _tr.localPosition.x;
		} 
		// Vector3 is a struct, so one component of localPosition can't be assigned on its own; the
		// setter rebuilds the vector from the two kept components. The other single-axis setters
		// do the same.
		set{ 
			float y = _tr.localPosition.y;
			float z = _tr.localPosition.z;
			_tr.localPosition = new Vector3 ( value, y, z );
		}
	}
	public float PosY {
		get{ 
			return _tr.localPosition.y;
		} 
		set{ 
			float x = _tr.localPosition.x;
			float z = _tr.localPosition.z;
			_tr.localPosition = new Vector3 ( x, value, z );
		}
	}
	public float PosZ {
		get{ 
			return _tr.localPosition.z;
		} 
		set{ 
			float x = _tr.localPosition.x;
			float y = _tr.localPosition.y;
			_tr.localPosition = new Vector3 ( x, y, value );
		}
	}

	public Vector3 Pos {
		get { 
			return  _tr.localPosition;
		} 
		set{ 
			_tr.localPosition = value;
		}
	}

	public Vector2 Pos2D {
		get { 
			return  (Vector2)_tr.localPosition;
		} 
		set{ 
			// Only x and y change; the current local z is kept.
			_tr.localPosition = new Vector3( value.x, value.y, _tr.localPosition.z );
		}
	}

	public float GPosX {
		get{ 
			return _tr.position.x;
		} 
		set{ 
			float y = _tr.position.y;
			float z = _tr.position.z;
			_tr.position = new Vector3 ( value, y, z );
		}
	}

	public float GPosY {
		get{ 
			return _tr.position.y;
		} 
		set{ 
			float x = _tr.position.x;
			float z = _tr.position.z;
			_tr.position = new Vector3 ( x, value, z );
		}
	}

	public float GPosZ {
		get{ 
			return _tr.position.z;
		} 
		set{ 
			float x = _tr.position.x;
			float y = _tr.position.y;
			_tr.position = new Vector3 ( x, y, value );
		}
	}
	
	public Vector3 GPos {
		get { 
			return  _tr.position;
		} 
		set{
			_tr.position = value;
		}
	}
	
	public Vector2 GPos2D {
		get { 
			return  (Vector2)_tr.position;
		} 
		set{ 
			_tr.position = new Vector3( value.x, value.y, _tr.position.z );
		}
	}

	public float ScaleX {
		get{ 
			return _tr.localScale.x;
		} 
		set{ 
			float y = _tr.localScale.y;
			float z = _tr.localScale.z;
			_tr.localScale = new Vector3 ( value, y, z );
		}
	}

	public float ScaleY {
		get{ 
			return _tr.localScale.y;
		} 
		set{ 
			float x = _tr.localScale.x;
			float z = _tr.localScale.z;
			_tr.localScale = new Vector3 ( x, value, z );
		}
	}

	public float ScaleZ {
		get{ 
			return _tr.localScale.z;
		} 
		set{ 
			float x = _tr.localScale.x;
			float y = _tr.localScale.y;
			_tr.localScale = new Vector3 ( x, y, value );
		}
	}

	public Vector2 ScaleSize2D {
		get{ 
			return (Vector2)_tr.localScale;
		} 
		set{ 
			_tr.localScale = new Vector3 ( value.x , value.y , _tr.localScale.z );
		}
	}

	public Vector3 ScaleSize {
		get{ 
			return _tr.localScale;
		} 
		set{ 
			_tr.localScale = value;
		}
	}

	/// <summary>
	/// Writes all three cached angles, not only x, so a rotation applied to the Transform elsewhere
	/// is replaced by the cached values.
	/// </summary>
	public float AngleX {
		get{
			return _angle.x;
		} 
		set{ 
			_angle.x = value;
			_tr.localEulerAngles = _angle;
		}
	}
	public float AngleY {
		get{
			return _angle.y;
		}
		set{
			_angle.y = value;
			_tr.localEulerAngles = _angle;
		}
	}
	public float AngleZ {
		get{
			return _angle.z;
		}
		set{
			_angle.z = value;
			_tr.localEulerAngles = _angle;
		}
	}
	public Vector3 Angle {
		get { 
			return _angle;
		}
		set{ 
			_angle = value;
			_tr.localEulerAngles = _angle;
		}
	}
	
	public override void Init( params object[] param )
	{
	}
	
	public override void End( params object[] param )
	{
	}
	
	/// <summary>
	/// Transform.Find takes a slash path relative to this object, such as "Anchor/Number0(Clone)".
	/// Returns null, with a warning, when nothing matches.
	/// </summary>
	public GameObject GetChild( string sChildPath )
	{
		if( _tr != null )
		{
			Transform child_tr = _tr.Find(sChildPath);
			if( child_tr != null)
			{
				return child_tr.gameObject;
			}
			else
				Debug.LogWarning(string.Format("GameObject:{0} Not Found Child{1}!!!",_go.name, sChildPath));
		}
		return null;
	}

	public void SetListener( IBonusGameEventListener new_listener)
	{
		_listener = new_listener;
	}

	/// <summary>
	/// Reports false for a null or destroyed object; the setter goes through SetVisible, so the
	/// hook runs only on a real change.
	/// </summary>
	public bool Visible{
		get{
			return (_go!=null) ? _go.activeSelf : false;
		}
		set{
			SetVisible(value);
		}
	}
	
	/// <summary>
	/// Walks up from this Transform through at most layer_max names, putting each ancestor in
	/// front. For Root/Panel/Btn with layer_max 2 the result is "Panel/Btn".
	/// </summary>
	public string GetHierachyPath(int layer_max = 10) {
		Transform tr = _tr;
		
		List<string> layers = new List<string>();
		for( int i=0; i<layer_max; ++i)
		{
			if( tr != null)
			{
				layers.Insert( 0 , tr.name );
				tr = tr.parent;
			}else{
				break;
			}
		}
		return string.Join("/",layers.ToArray());
	}
	
	public void SetVisible(bool visible)
	{
		// The Unity bool test on _go also fails for a destroyed object. Nothing happens if the
		// state already matches, so V_SetVisible runs only on a change.
		if (_go && _go.activeSelf != visible)
		{
			_go.SetActive( visible);
			
			V_SetVisible( visible );
			
		}
	}
	protected virtual void V_SetVisible(bool visible)
	{
	}
	
	/// <summary>
	/// Passes events up the chain: a child made by Create has its parent as listener, so an event
	/// climbs until a wrapper with no listener drops it.
	/// </summary>
	public virtual void OnHandleBonusGameEvent(GameObject sender, BonusGameEvent ev)
	{
		if( _listener != null )
		{
			_listener.OnHandleBonusGameEvent( sender, ev);
		}
	}

	/// <summary>
	/// Sends the event with this object's GameObject as sender; with no listener it is only logged.
	/// </summary>
	protected void PostEvent( int eventID, params object[] param)
	{
		if( _listener != null)
		{
			_listener.OnHandleBonusGameEvent(_go,new BonusGameEvent(eventID, param));
		}else{
			Debug.LogWarning("PostEvent ID:" + eventID + " but Listener is NULL!!!" );
		}
	}
	/// <summary>
	/// Builds an empty GameObject under this Transform and wraps it in a T. The listener is set
	/// before Init, so Init can already post events.
	/// </summary>
	public T Create<T>( string name, object[] construct_param, object[] init_param ) where T :BonusGameObject
	{
		GameObject new_go = new GameObject();
		new_go.transform.parent = _tr;

		// Activator receives two arguments, the new GameObject and the construct_param array, so T
		// needs a constructor taking (GameObject, object[]), as the params constructors here do.
		T child = System.Activator.CreateInstance( typeof(T), new_go, construct_param ) as T;

		// The wrapper's hash code is the dictionary key; an equal key overwrites the earlier
		// entry.
		int id = child.GetHashCode();
		
		_register_objs[id] = child;
		_childs[id] = child;
		
		child.SetListener(this);
		child.Init( init_param );
		
		return child;
	}
	
	/// <summary>
	/// Ticks only children still parented to this Transform; a child moved elsewhere is skipped
	/// with a warning but stays in _childs. The fixed and late variants follow the same rule.
	/// </summary>
	void doChildUpdate( float deltaTime )
	{
		foreach( BonusGameObject go in _childs.Values)
		{
			if( go.TR.parent == _tr )
			{
				go.OnUpdate( deltaTime );
			}
			else
			{
				Debug.LogWarning(string.Format("Child {0} Losing transform dependency while in doChildUpdate!!!", 
				                               go.GetHierachyPath()));
			}
		}
	}
	protected void doChildFixedUpdate( float deltaTime)
	{
		foreach( BonusGameObject go in _childs.Values)
		{
			if( go.TR.parent == _tr)
			{
				go.OnFixedUpdate( deltaTime);
			}else{
				Debug.LogWarning(string.Format("Child {0} Losing transform dependency while in doChildFixedUpdate!!!", 
				                               go.GetHierachyPath()));
			}
		}
	}
	protected void doChildLateUpdate( float deltaTime )
	{
		foreach( BonusGameObject go in _childs.Values)
		{
			if( go.TR.parent == _tr )
			{
				go.OnLateUpdate( deltaTime );
			}
			else
			{
				Debug.LogWarning(string.Format("Child {0} Losing transform dependency while in doChildLateUpdate!!!", 
				                               go.GetHierachyPath()));
			}
		}
	}
	
	/// <summary>
	/// Overrides must call the base method or the children stop getting updates.
	/// </summary>
	public virtual void OnUpdate( float deltaTime )
	{
		doChildUpdate( deltaTime);				
	}
	
	public virtual void OnFixedUpdate( float fixedDeltaTime)
	{
		doChildFixedUpdate( fixedDeltaTime );
	}
	
	public virtual void OnLateUpdate( float deltaTime )
	{
		doChildLateUpdate( deltaTime );
	}
}

/// <summary>
/// Wrapper for an object carrying a PackedSprite; _ps is null when the component is missing.
/// </summary>
class BonusGameSprite : BonusGameObject
{
	protected PackedSprite _ps;
	public BonusGameSprite ( GameObject assign_go, params object[] param ) : base(assign_go,param)
	{
		_ps = assign_go.GetComponent<PackedSprite>();
	} 

	public PackedSprite PS{
		get{
			return _ps;
		}
	} 

	/// <summary>
	/// loop is written into the animation's loopCycles before playing, and the callback is set
	/// after PlayAnim.
	/// </summary>
	public void PlayPSAni( string sAniName ,int loop = 1, SpriteBase.AnimCompleteDelegate CompleteCallback = null )
	{
		if( _ps!=null)
		{
			UVAnimation ani = _ps.GetAnim( sAniName );

			// When this animation is already current with loopCycles -1 and loop is -1, it is not
			// restarted; only the completion callback is swapped.
			if( _ps.GetCurAnim() == ani && loop == -1 && ani.loopCycles == loop  )
			{
				_ps.SetAnimCompleteDelegate(CompleteCallback);
				return;
			}

			ani.loopCycles = loop;
			_ps.PlayAnim( sAniName );
			_ps.SetAnimCompleteDelegate(CompleteCallback);
		}else{
			Debug.LogWarning("PlayPSAni but PackedSprite is NULL!!!");
		}
	}
}

/// <summary>
/// Sprite that tweens its localPosition. Only one scroll tween is kept; a new Scroll kills the
/// previous one.
/// </summary>
class BonusGameScroller : BonusGameSprite
{
	protected Tweener _twScroll;
	public BonusGameScroller ( GameObject assign_go, params object[] param ) : base(assign_go,param)
	{
	}

	public void Scroll(Vector3 To ,float Duration, int Loop = 1, TweenDelegate.TweenCallback ScrollFinishCallback = null)
	{
		if( _twScroll != null)
			HOTween.Kill( _twScroll );

		// Durations under 0.001 s jump straight to To and call the callback at once, inside this
		// call.
		if( Duration < 0.001f){
			Debug.Log("Duration too small Execute Immediatelly!!!");
			_tr.localPosition = To;
			if( ScrollFinishCallback != null){
				Debug.LogWarning(string.Format("Duration too small ({0}) Instant Call ScrollFinish Callback!!!",Duration));
				ScrollFinishCallback( );
			}
		}else{
			// Loop values of zero or less are logged, as the completion callback will not fire for
			// them.
			if( Loop <= 0 && ScrollFinishCallback != null)
				Debug.LogWarning("ScrollFinishCallback will not be called, because of the infinite loop!!!");

			_twScroll = HOTween.To(_tr,Duration, new TweenParms()
			                       .Prop("localPosition", To)
			                       .Ease(EaseType.Linear)
			                       .Loops(Loop, LoopType.Restart)
			                       .OnComplete(ScrollFinishCallback));
		}
	}

	public void Scroll(Vector3 From,Vector3 To ,float Duration, int Loop = 1, TweenDelegate.TweenCallback ScrollFinishCallback = null)
	{
		if( _twScroll != null)
			HOTween.Kill( _twScroll );

		if( Duration < 0.001f){
			Debug.Log("Duration too small Execute Immediatelly!!!");
			_tr.localPosition = To;
			if( ScrollFinishCallback != null){
				Debug.LogWarning(string.Format("Duration too small ({0}) Instant Call ScrollFinish Callback!!!",Duration));
				ScrollFinishCallback( );
			}
		}else{
			if( Loop <= 0 && ScrollFinishCallback != null)
				Debug.LogWarning("ScrollFinishCallback will not be called, because of the infinite loop!!!");

			// Snaps to From before the tween starts, so each loop restarts from From, not from
			// wherever the object was.
			_tr.localPosition = From;
			_twScroll = HOTween.To(_tr,Duration, new TweenParms()
			                       .Prop("localPosition", To)
			                       .Ease(EaseType.Linear)
			                       .Loops(Loop, LoopType.Restart)
			                       .OnComplete(ScrollFinishCallback));
		}
	}
}

/// <summary>
/// Looks up the FenmeRel_SM2_Localization component and logs a warning when it is absent.
/// </summary>
class BonusGameTextSprite : BonusGameSprite
{
	FenmeRel_SM2_Localization _Localization;
	public BonusGameTextSprite(GameObject assign_go, params object[] param) : base(assign_go,param)
	{
		_Localization = _go.GetComponent<FenmeRel_SM2_Localization>();
		if( !_Localization ){
			Debug.LogWarning(string.Format("BonusGameTextSprite Initial Warning!!! Name:{0} dose not have component FenmeRel_SM2_Localization!!!",_go.name));
		}
	}

}

/// <summary>
/// Button wrapper whose enabled state is the BoxCollider's enabled flag, with a hook for
/// subclasses.
/// </summary>
class BonusGameButton : BonusGameSprite, IBonusGameEventButton
{
	bool _ButtonEnable;
	BoxCollider _BoxCollider;
	cs_TouchBox _TouchBox;
	public BonusGameButton(GameObject assign_go, params object[] param) : base(assign_go,param)
	{
		_BoxCollider =  _go.GetComponent<BoxCollider>(); 
		_TouchBox = _go.GetComponent<cs_TouchBox>();
		// Starts enabled only when a BoxCollider exists and is already enabled.
		_ButtonEnable = _BoxCollider != null && _BoxCollider.enabled;
		if( ! _BoxCollider )
		{
			Debug.LogWarning(string.Format("BonusGameButton Initial Warning!!! Name:{0} dose not have component BoxCollider!!!",_go.name));
		}
		if( ! _TouchBox){
			Debug.LogWarning(string.Format("BonusGameButton Initial Warning!!! Name:{0} dose not have component cs_TouchBox!!!",_go.name));
		}
	}

	public bool ButtonEnable{
		set{
			SetButtonEnable( value );
		}
		get{
			return _ButtonEnable;
		}
	}

	/// <summary>
	/// Acts only on a change. The flag and the hook are updated even without a BoxCollider, with an
	/// error logged.
	/// </summary>
	public void SetButtonEnable( bool enable)
	{
		if (_ButtonEnable != enable)
		{
			_ButtonEnable = enable;

			if (_BoxCollider != null)
			{
				_BoxCollider.enabled = enable;
			}
			else
			{
				Debug.LogError(string.Format("BonusGameButton Set Enable Error!!! Name:{0} dose not have component BoxCollider!!!", _go.name));
			}

			V_SetButtonEnable (enable);
		}
	}
	
	protected virtual void V_SetButtonEnable(bool enable)
	{
	}
	
	public virtual void OnPress()
	{
	}
}

/// <summary>
/// Shows an unsigned number with one PackedSprite per digit, taken from a template copied under
/// this object.
/// </summary>
class BonusGameNumeric : BonusGameObject
{
	/// <summary>
	/// Each color selects a block of ten frames: digit d in color c is frame d + c*10. MIN and
	/// YELLOW share 0; MAX is 3.
	/// </summary>
	public enum SCORE_COLOR : byte
	{
		MIN = 0,
		YELLOW = 0,
		GRAY,
		PURPLE,
		MAX,
	}
	/// <summary>
	/// Ten digits cover every uint, as the largest, 4294967295, has ten.
	/// </summary>
	public const byte MAX_SCORE_DIGIT = 10;
	BonusGameObject _node;
	uint _value;
 	SCORE_COLOR _text_color;
	List<PackedSprite> _digitPS;
	Animation _animation;
	
	public uint Value
	{
		get{ 
			return _value;
		}
		set{
			SetValue( value);
		} 
	}
	
	public SCORE_COLOR TextColor
	{
		get{ 
			return _text_color;
		}
		set{
			SetTextColor( value);
		} 
	}

	
	/// <summary>
	/// The template must hold Anchor/Number0(Clone) to Number9(Clone) and an Animation on Anchor.
	/// The copy is reset to zero local position and unit scale, and every digit starts fully
	/// transparent.
	/// </summary>
	public BonusGameNumeric(GameObject go, GameObject template, uint value = 0) : base( go )
	{
		GameObject new_go = GameObject.Instantiate( template ) as GameObject;
		new_go.transform.parent = _tr;
		new_go.transform.localPosition = Vector3.zero;
		new_go.transform.localScale = Vector3.one;
		
		_node = new BonusGameObject(new_go);
		
		_digitPS = new List<PackedSprite>();
		
		byte i = 0;
		PackedSprite digitPS;
		for( i = 0; i < MAX_SCORE_DIGIT; i++)
		{
			digitPS = _node.GetChild("Anchor/Number"+ i +"(Clone)").GetComponent<PackedSprite>();
			digitPS.Color = new Color(1, 1, 1, 0);
			_digitPS.Add(digitPS);
		}

		_animation = _node.GetChild("Anchor").GetComponent<Animation>();

		// The value is only stored here; the digits stay transparent until SetValue draws them.
		_value = value;
	}

	/// <summary>
	/// Makes every digit transparent again without changing Value.
	/// </summary>
	public override void Init( params object[] param)
	{
		foreach ( PackedSprite digitPS in _digitPS)
		{
			digitPS.Color = new Color(1, 1, 1, 0);
		}
	}
	
	/// <summary>
	/// Moves each visible digit to the same digit in the new color's frame block. The position
	/// modulo 10 gives the digit, so position 23 (3 in PURPLE) becomes frame 13 for GRAY. Hidden
	/// digits are skipped.
	/// </summary>
	public void SetTextColor( SCORE_COLOR color)
	{
		int color_offset = (byte)color;
		
		int idx;
		
		foreach ( PackedSprite digitPS in _digitPS)
		{
			if( digitPS.IsHidden() )
				continue;
			
			if( digitPS.GetCurAnim() != null)
			{
				idx = digitPS.GetCurAnim().GetCurPosition()%10;
			}else{
				idx = 0;
			}
			
			digitPS.SetFrame(0, idx + color_offset*10);
		}

		_text_color = color;
	}
	
	
	/// <summary>
	/// Convert.ToUInt32 throws OverflowException for a negative argument.
	/// </summary>
	public void SetValue( int nValue) 
	{
		SetValue( System.Convert.ToUInt32(nValue) );
	}
	
	/// <summary>
	/// Sprite 0 shows the rightmost digit. For 305, sprites 0, 1 and 2 show 5, 0 and 3 and sprites
	/// 3 to 9 are stopped, transparent and hidden.
	/// </summary>
	public void SetValue( uint value)
	{
		if( !_go.activeInHierarchy)
		{
			Debug.LogWarning("Warning:Value may not be refresh, because the parent has been hide!!!");
		}
		int idx = 0;
		int color_offset = (byte)_text_color;
		
		string valueStr = value.ToString();
		
		int digit = 0;

		PackedSprite digitPS;
		
		for(idx = 0; idx < MAX_SCORE_DIGIT; idx++)
		{
			digitPS = _digitPS[idx];
			
			if( idx < valueStr.Length )
			{
				digitPS.Hide( false );

				// Subtracting '0' turns the decimal character into its digit value, so '7' gives
				// 7.
				digit = valueStr[valueStr.Length-idx-1] - '0'; //to int
				
				// Uses the current color block; with PURPLE (2) the digit 5 plays frame 25.
				digitPS.PlayAnim(0, digit + color_offset*10);
				digitPS.Color = new Color(1, 1, 1, 1);
				
			}else{
				digitPS.StopAnim();
				digitPS.Color = new Color(1, 1, 1, 0);
				digitPS.Hide( true );
			}
		}

		float width = _digitPS[0].ImageSize.x;
		float half_width = width * 0.5f;

		// Shifts the digit node by half a digit width for each digit beyond the first. With width
		// 40 and three digits, PosX is 3*20 - 20 = 40.
		_node.PosX = valueStr.Length * half_width - half_width;
		
		_value = value;
	}

	/// <summary>
	/// PosY is read when the sequence is built: from 100 it rises to 170 in 0.4 s, falls to 150 in
	/// 0.1 s, holds keep_time, then the callback puts it back to 100 and hides the object. HOTween
	/// reaches PosY by its property name.
	/// </summary>
	public void PlayJump(float keep_time=0.15f)
	{
		Sequence seqJump = new Sequence();
		Tweener twMoveUp = HOTween.To(this, 0.4f,
		                new TweenParms().Prop( "PosY" , PosY + 70).Ease(EaseType.EaseOutSine));
		seqJump.Append( twMoveUp );
		
		Tweener twMoveDown = HOTween.To(this, 0.1f,
		                  new TweenParms().Prop("PosY", PosY + 50).Ease(EaseType.EaseInSine));
		seqJump.Append (twMoveDown );
		
		seqJump.AppendInterval( keep_time );
		
		seqJump.AppendCallback( OnJumpFinish , PosY);
		
		seqJump.Play();
	}
	
	
	/// <summary>
	/// parms[0] is the boxed PosY captured by PlayJump.
	/// </summary>
	public void OnJumpFinish(TweenEvent evData)
	{
		float pos = (float)((object[])evData.parms)[0];
		PosY = pos;
		SetVisible( false );
	}

}
