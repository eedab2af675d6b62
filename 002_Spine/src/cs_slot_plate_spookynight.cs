/*
 * Steps a plate one OFF_XS width per spin with a single HOTween move, jumping it to the ready
 * position once it nears the final position. Start takes FINAL_X, READY_X and OFF_XS from the
 * parent's cs_spookyNight_manager and caches the distances. Spin always appends spinFinish, which
 * resets the vip and final flags, returns the plate to _original_position and cycles _plateID from
 * 0 to 5.
 */
using UnityEngine;
using Holoville.HOTween;

public class cs_slot_plate_spookynight : cs_slot_plate 
{
	#region private variable
	private cs_spookyNight_manager _cs_spookyNight_manager;
	//特別的
	private float _step_distance;
	private Vector3 _step_position;
	/// <summary>
	/// 到達終點後先進入，再移動一定距離
	/// </summary>
	private Vector3 _change_scale = new Vector3(0.95f,1,1); 
	public int _plateID = -1;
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
	public cs_slot_plate_spookynight() : base()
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

	void Start () 
	{
		_slot_manager = gameObject.transform.parent.gameObject;
		// The parent's cs_slot_manager must be a cs_spookyNight_manager, or the cast gives null
		// and reading its fields fails.
		_cs_spookyNight_manager = _slot_manager.GetComponent<cs_slot_manager>() as cs_spookyNight_manager;
		_original_position = gameObject.transform.localPosition;
		_final_position = new Vector3(_cs_spookyNight_manager.FINAL_X,_original_position.y,_original_position.z);
		_ready_position = new Vector3(_cs_spookyNight_manager.READY_X,_original_position.y,_original_position.z);
		_step_position = new Vector3(_cs_spookyNight_manager.OFF_XS,_original_position.y,_original_position.z);
		_oTof = Vector3.Distance(_original_position,_final_position);
		_rToo = Vector3.Distance(_ready_position,_original_position);
		_step_distance = Vector3.Distance(Vector3.zero,_step_position);
		_cs_IconSprite = gameObject.GetComponent<IconSprite> ();
	}
		
	public override void Spin(bool isFastSpin, bool specialIcon = false)
	{
		CYCLE = 1;
		float speed = isFastSpin == false ? TIMER : ath;
				
		Vector3 nowPosition = gameObject.transform.localPosition;
		Vector3 resetPosition = new Vector3(nowPosition.x + _cs_spookyNight_manager.OFF_XS,_original_position.y,_original_position.z);
		// Restart is true when the next step lands within one step distance of the ready position.
		bool isRestart = Vector3.Distance(_ready_position,resetPosition) < _step_distance ? true : false;//是否超過終點判斷	
		bool isReachEndPlate = Vector3.Distance(_final_position,nowPosition) < _step_distance ? true : false ; //到達終點並且再移動一格	
		Sequence mSequence = new Sequence(new SequenceParms());		
		Transform mTransform =  base.gameObject.transform;
		for(int i = 0 ; i < CYCLE ; i ++)
		{
			if(isRestart)
			{
				// Called immediately when Spin runs, before the move tween plays, so the final
				// symbol is set in advance.
				changeFinalEndPlate();
			}//超過終點，移動到終點
			// Unlike the other stepping plates, this uses a linear ease for both restart and
			// normal steps.
			mSequence.Append(HOTween.To(mTransform,_step_distance * speed,new TweenParms().Prop("localScale",Vector3.one).Prop("localPosition",resetPosition).Ease(EaseType.Linear)));	
			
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
		// Overrides the tweened end point, so the plate is always back at _original_position when
		// the sequence finishes.
		gameObject.transform.localPosition = _original_position;
		
		_plateID ++;
		if(_plateID > 5)
		{
			_plateID = 0;
		}
	}

	#endregion	
}
