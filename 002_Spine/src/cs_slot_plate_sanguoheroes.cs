/*
 * Steps a plate one OFF_XS width per spin and swaps its sprite frames for free-game and player
 * backgrounds, using the parent's cs_slot_manager_sanguoheroes for its positions. Start caches
 * positions and distances, and initSpriteRenderer must run before changeBG. Spin builds a single
 * HOTween sequence ending in spinFinish, which snaps the plate back to _original_position and
 * cycles _plateID.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_sanguoheroes : cs_slot_plate 
{
	#region private variable
	private cs_slot_manager_sanguoheroes _cs_sanguoHeroes_manager;
	private SpriteRenderer _spriteRenderer_inChild;
	private SpriteRenderer _spriteRenderer;
	private IconSprite _sprite;
	private IconSprite _sprite_inChild;
	//特別的
	private float _step_distance;
	private Vector3 _step_position;
	/// <summary>
	/// Selects the free-game branch in changeBG and the y value written by resetPos.
	/// </summary>
	public bool _isFreeGame;
	/// <summary>
	/// 到達終點後先進入，再移動一定距離
	/// </summary>
	private Vector3 _change_scale = new Vector3(0.2f,1,1); 
	/// <summary>
	/// Goes 0 to 5 and wraps in spinFinish; the first spin turns -1 into 0.
	/// </summary>
	public int _plateID = -1;
	public int _plateIndex = -1;
	private bool isPlayer;
	#endregion
	
	#region public static variable	
	#endregion
	
	#region public variable
	#endregion
	
	#region public static function	
	#endregion	
	
	#region private function
	#endregion
	#region public function
	public cs_slot_plate_sanguoheroes() : base()
	{
	}
	public int plateID
	{
		set
		{
			_plateID = value;
		}
		get
		{ 
			return _plateID;
		}
	}
	public int plateIndex
	{
		set
		{
			_plateIndex = value;
		}
		get
		{ 
			return _plateIndex;
		}
	}

	void Start () 
	{
		_slot_manager = gameObject.transform.parent.gameObject;
		// Requires the parent's cs_slot_manager to be a cs_slot_manager_sanguoheroes; otherwise
		// the as-cast gives null and reading FINAL_X on the next line fails.
		_cs_sanguoHeroes_manager = _slot_manager.GetComponent<cs_slot_manager>() as cs_slot_manager_sanguoheroes;
		_original_position = gameObject.transform.localPosition;
		_final_position = new Vector3(_cs_sanguoHeroes_manager.FINAL_X,_original_position.y,_original_position.z);
		_ready_position = new Vector3(_cs_sanguoHeroes_manager.READY_X,_original_position.y,_original_position.z);
		_step_position = new Vector3(_cs_sanguoHeroes_manager.OFF_XS,_original_position.y,_original_position.z);
		_oTof = Vector3.Distance(_original_position,_final_position);
		_rToo = Vector3.Distance(_ready_position,_original_position);
		_step_distance = Vector3.Distance(Vector3.zero,_step_position);
		_cs_IconSprite = gameObject.GetComponent<IconSprite> ();
		isPlayer = _cs_sanguoHeroes_manager.isPlayer();
	}
		
	public override void Spin(bool isFastSpin, bool specialIcon = false)
	{
		CYCLE = 1;
		// Seconds per unit of distance; each tween below lasts the step distance times this.
		float speed = isFastSpin == false ? TIMER : ath;
				
		Vector3 nowPosition = gameObject.transform.localPosition;
		// One step further along x, with y and z forced back to the stored original, so the plate
		// stays on its row.
		Vector3 resetPosition = new Vector3(nowPosition.x + _cs_sanguoHeroes_manager.OFF_XS,_original_position.y,_original_position.z);
		bool isRestart = Vector3.Distance(_ready_position,resetPosition) < _step_distance ? true : false;//是否超過終點判斷	
		// True when the plate starts within one step of the final position; the sequence then adds
		// a jump back to the ready position after the move.
		bool isReachEndPlate = Vector3.Distance(_final_position,nowPosition) < _step_distance ? true : false ; //到達終點並且再移動一格	
		Sequence mSequence = new Sequence(new SequenceParms());		
		Transform mTransform =  base.gameObject.transform;
		for(int i = 0 ; i < CYCLE ; i ++)
		{

			if(isRestart)
			{
				changeFinalEndPlate();
				changeBG();
				// EaseOutBack overshoots and settles, which gives the landing step a bounce that
				// the normal linear steps lack.
				mSequence.Append(HOTween.To(mTransform,_step_distance * speed,new TweenParms().Prop("localScale",Vector3.one).Prop("localPosition",resetPosition).Ease(EaseType.EaseOutBack)));	
				
			}//超過終點，移動到終點
			else
			{	
				mSequence.Append(HOTween.To(mTransform,_step_distance * speed,new TweenParms().Prop("localScale",Vector3.one).Prop("localPosition",resetPosition).Ease(EaseType.Linear)));	
			}//正常移動
			
			if(isReachEndPlate)
			{
				mSequence.Append(HOTween.To(mTransform,0,new TweenParms().Prop("localScale",_change_scale).Prop("localPosition",_ready_position).Ease(EaseType.Linear)));				
			}//到達最後一張再移動一格轉跳到第一張
			
			mSequence.AppendCallback(spinFinish);
			mSequence.Play();		
		}//迴圈		
	}//Spin



	
	protected override void spinFinish()
	{
		_vipMode = -1;
		_final_plate_first = -1;
		gameObject.transform.localPosition = _original_position;
		
		_plateID ++;
		// After 5 the counter wraps to 0, so it only ever holds 0 to 5 once spinning starts.
		if(_plateID > 5)
		{
			_plateID = 0;
		}
	}
	
	public void initSpriteRenderer(){
		// Both sprite pairs are looked up here only; changeBG reads them, so it needs this call
		// first and a child named "bg".
		_spriteRenderer_inChild = gameObject.transform.Find ("bg").GetComponent<SpriteRenderer> ();
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
		_sprite_inChild = gameObject.transform.Find("bg").GetComponent<IconSprite>();
		_sprite = gameObject.GetComponent<IconSprite>();
	}
	public void changeBG(){
		
		if(_isFreeGame){
			
			if(_final_plate == -1 || _final_plate == 0)
			{
				_final_plate = _plateIndex;
			}
			int id = _final_plate;

			if(id == 22 || id == 23 || id == 24){
				
				if(isPlayer){//是玩家
					_sprite_inChild.SetFrame(id+23);
				} else {
					_sprite_inChild.SetFrame(id+26);
				}
				_spriteRenderer_inChild.enabled = true;
				
			} else {
				_sprite.SetFrame(id+23);
				_spriteRenderer_inChild.enabled = false;
				
			}
			
		} else {
			// Outside free game, only a non-player plate showing 22 to 24 changes its own frame,
			// to _now_plate+26; the child background is hidden in every case.
			if(!isPlayer){
				int id = _now_plate;
				if(id == 22 || id == 23 || id == 24){
					_sprite.SetFrame(id+26);
				}
			}
			_spriteRenderer_inChild.enabled = false;
		}
	}

	public void resetPos(){
		Vector3 pos = gameObject.transform.localPosition;
		if (_isFreeGame) {
			gameObject.transform.localPosition = new Vector3(pos.x, 210, pos.z);
		} else {
			gameObject.transform.localPosition = new Vector3(pos.x, 192, pos.z);
		}
		_original_position = gameObject.transform.localPosition;
	}


	#endregion	
}
