/*
 * Animates one reel plate with HOTween. Spin builds an endless sequence: wait TIMER, set plate_top
 * to 0, slide linearly from the current local position down to y -150, jump to y -75, then set
 * plate_top back to 1 and notify the manager through checkStop. Stop, SpeedSpin and Stop(int) each
 * settle the plate at a height chosen from plate_top and differ only in their final callback. Stop
 * reports to the manager, SpeedSpin restarts Spin, and Stop(int) just kills the loop. plate_arrow
 * selects which of the manager's left, middle or right callbacks is used.
 */
using UnityEngine;
using System.Xml.Serialization;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public class cs_pachi_plate_scroll : MonoBehaviour
{
	private Vector3 _original_position;
	private Vector3 _final_position;
	private Vector3 _ready_position;
	
	public int _final_plate = -1;
	private float _oTof = 0f;
	private float _rToo = 0f;
	
	public cs_pachi_plate_manager _pachislot_manager = null;
	public	int	plate_top = 1;
	public float speed = 1;
	public int plate_arrow = -1;
	public int plate_id = -1;

	private const float PACHISLOT_SPEED = 0.0495f;

	/// <summary>
	/// Used two ways: as the pause before each slide, and in the stop methods as seconds per unit
	/// of remaining distance.
	/// </summary>
	private float TIMER = 0.0007f;

	/// <summary>
	/// The looping spin, or null when none is running. Spin, plateBoxColliderCallBack,
	/// plateSpeedCallBack, plateSpeedStopCallBack and killTween each kill it.
	/// </summary>
	private Sequence spin_sequence;
	
	public float f_TIMER
	{
		get {
			return TIMER;
		}
		set {
			TIMER = value;
		}
	}

	public float OTOF
	{
		get
		{
			return _oTof;
		}
	}
	
	void Awake()
	{
		// The plate's x is kept and only y changes: y -150 is the bottom of the slide and y -75 is
		// the spot it jumps to before looping.
		this._original_position = this.gameObject.transform.localPosition;
		this._final_position = new Vector3(this._original_position.x, -150f, 0f);
		this._ready_position = new Vector3(this._original_position.x, -75f, 0f);

		this._oTof = Vector3.Distance(this._original_position, this._final_position);
		this._rToo = Vector3.Distance(this._ready_position, this._original_position);


		this._final_plate = -1;
	}

	void Start()
	{

	}
	
	public void Spin()
	{
		// The old loop is killed so two sequences never move the same transform.
		if(this.spin_sequence != null)
		{
			this.spin_sequence.Pause();
			this.spin_sequence.Kill();
			this.spin_sequence = null;
		}
		
		// The start point is read again because a stop method may have left the plate somewhere
		// else.
		this._original_position = this.gameObject.transform.localPosition;
		this._oTof = Vector3.Distance(this._original_position, this._final_position);
		this._rToo = Vector3.Distance(this._ready_position, this._original_position);
		
		float f_coefficient = 1f;
		// Only a target frame rate below 20 changes the timing; -1 (no target set) and rates of 20
		// or more keep a factor of 1. At 10 the factor is 10 / 30, so the pause and the 0.0495 s
		// slide both shrink to a third (0.0165 s for the slide).
		if(Application.targetFrameRate < 20 && Application.targetFrameRate != -1)
		{
			// framerate = 30 -> coe = 1, 15 -> 0.5
			f_coefficient = (float)Application.targetFrameRate / 30f;
		}
		float f_timer = this.TIMER * f_coefficient;
		
		this.spin_sequence = new Sequence(new SequenceParms());
		this.spin_sequence.AppendInterval(f_timer);
		this.spin_sequence.AppendCallback(changeIndex);
		this.spin_sequence.Append(HOTween.To (this.gameObject.transform, PACHISLOT_SPEED * f_coefficient, new TweenParms().Prop ("localPosition", this._final_position).Ease (EaseType.Linear)));
		this.spin_sequence.Append(HOTween.To (this.gameObject.transform, 0f, new TweenParms().Prop ("localPosition", this._ready_position).Ease (EaseType.Linear)));
		this.spin_sequence.AppendCallback(changePlateAndCheckStop);
		
		// -1 loops forever, so the sequence runs until a callback or a new Spin kills it.
		this.spin_sequence.loops = -1;
		this.spin_sequence.Play();
	}

	/// <summary>
	/// Pauses without killing, so the loop stays in spin_sequence until a later Kill.
	/// </summary>
	public void StopSequence()
	{
		if(this.spin_sequence == null)
			return;

		this.spin_sequence.Pause();
	}

	/// <summary>
	/// Leaves spin_sequence alone until plateBoxColliderCallBack kills it at the end. With
	/// plate_top 0 (mid-slide), the plate finishes the slide in distance * TIMER seconds; for
	/// example, 60 units left at 0.0007 take 0.042 s. It then jumps to y -75 and changePlate sets
	/// plate_top to 1. With plate_top 1 it jumps straight to y -75, and any other value adds no
	/// move, only the TIMER wait.
	/// </summary>
	public void Stop()
	{
		float f_timer = TIMER;
		Vector3 result = checkPos();
		float distance = Vector3.Distance(this.gameObject.transform.localPosition, result);
		
		Sequence seq = new Sequence( new SequenceParms() );
		if(this.plate_top == 0)
		{
			seq.Append( HOTween.To(this.gameObject.transform, distance * f_timer, new TweenParms().Prop("localPosition", result).Ease(EaseType.Linear)) );
			seq.Append( HOTween.To(this.gameObject.transform, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear)) );
			seq.AppendCallback(changePlate);
		}
		else if(this.plate_top == 1)
		{
			seq.Append( HOTween.To(this.gameObject.transform, 0, new TweenParms().Prop("localPosition", result).Ease(EaseType.Linear)) );
		}
		
		seq.AppendInterval(f_timer);
		seq.AppendCallback(plateBoxColliderCallBack);
		seq.Play();
	}
	
	/// <summary>
	/// Settles the plate like Stop, but ends in plateSpeedCallBack, which kills the loop and calls
	/// Spin again from the settled position.
	/// </summary>
	public void SpeedSpin()
	{
		float f_timer = TIMER;
		Vector3 result = checkPos();
		float distance = Vector3.Distance(this.gameObject.transform.localPosition, result);
		
		Sequence seq = new Sequence( new SequenceParms() );
		if(this.plate_top == 0)
		{
			seq.Append( HOTween.To(this.gameObject.transform, distance * f_timer, new TweenParms().Prop("localPosition", result).Ease(EaseType.Linear)) );
			seq.Append( HOTween.To(this.gameObject.transform, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear)) );
			seq.AppendCallback(changePlate);
		}
		else if(this.plate_top == 1)
		{
			seq.Append( HOTween.To(this.gameObject.transform, 0, new TweenParms().Prop("localPosition", result).Ease(EaseType.Linear)) );
		}
		
		seq.AppendInterval(f_timer);
		seq.AppendCallback(plateSpeedCallBack);
		seq.Play();
	}
	/// <summary>
	/// plate_top 1 gives y -75 and plate_top 0 gives y -150, keeping the current x and z. Any other
	/// value gives y 0.
	/// </summary>
	private Vector3 checkPos()
	{
		Vector3 result;
		float y = 0f;
		
		if(this.plate_top == 1)
		{
			y = _ready_position.y;
		}
		else if(this.plate_top == 0)
		{
			y = _final_position.y;
		}
		
		result = new Vector3(this.gameObject.transform.localPosition.x, y, this.gameObject.transform.localPosition.z);
		
		return result;
	}
	
	/// <summary>
	/// Settles the plate like Stop, but ends in killTween, which stops the loop without telling the
	/// manager.
	/// </summary>
	public void Stop(int _seatID)
	{
		float f_timer = TIMER;
		Vector3 result = checkPos();
		float distance = Vector3.Distance(this.gameObject.transform.localPosition, result);

		Sequence seq = new Sequence( new SequenceParms() );
		if(this.plate_top == 0)
		{
			seq.Append( HOTween.To(this.gameObject.transform, distance * f_timer, new TweenParms().Prop("localPosition", result).Ease(EaseType.Linear)) );
			seq.Append( HOTween.To(this.gameObject.transform, 0, new TweenParms().Prop("localPosition", this._ready_position).Ease(EaseType.Linear)) );
			seq.AppendCallback(changePlate);
		}
		else if(this.plate_top == 1)
		{
			seq.Append( HOTween.To(this.gameObject.transform, 0, new TweenParms().Prop("localPosition", result).Ease(EaseType.Linear)) );
		}

		seq.AppendInterval(f_timer);
		seq.AppendCallback(killTween);
		seq.Play();
	}



	
	/// <summary>
	/// Runs after the pause in each Spin cycle, so plate_top 0 means the plate is sliding.
	/// </summary>
	private void changeIndex()
	{
		this.plate_top = 0;
	}
	
	/// <summary>
	/// Runs after the jump in the stop methods. Unlike changePlateAndCheckStop, it does not call
	/// checkStop.
	/// </summary>
	private void changePlate()
	{
		this.plate_top = 1;
		string plateID = this._pachislot_manager.getIconID(this.plate_arrow, 0);
	}
	
	private void changePlateAndCheckStop()
	{
		this.plate_top = 1;
		string plateID = this._pachislot_manager.getIconID(this.plate_arrow, 0);

		checkStop();
	}
	
	/// <summary>
	/// Final step of Stop: ends the loop and restores speed to 1. It then tells the manager to
	/// reset this reel's effects and check its next state.
	/// </summary>
	private void plateBoxColliderCallBack()
	{
		if(this.spin_sequence != null)
		{
			this.spin_sequence.Kill();
			this.spin_sequence = null;
		}
	
		this.speed = 1;

		this._pachislot_manager.resetVFXPlate(this.plate_arrow);
		this._pachislot_manager.checkIsSendNextPrepareBoxColliderState();
	}
	
	private void plateSpeedStopCallBack()
	{
		if(this.spin_sequence != null)
		{
			this.spin_sequence.Kill();
			this.spin_sequence = null;
		}

		this.speed = 1;
	}
	
	private void plateSpeedCallBack()
	{
		if(this.spin_sequence != null)
		{
			this.spin_sequence.Kill();
			this.spin_sequence = null;
		}
		
		this.Spin();
	}
	
	private void killTween()
	{
		if(this.spin_sequence != null)
		{
			this.spin_sequence.Kill();
			this.spin_sequence = null;
		}
	}
	
	/// <summary>
	/// plate_arrow 0, 1 and 2 select the left, middle and right manager callbacks; any other value
	/// does nothing.
	/// </summary>
	private void checkStop()
	{
		if(this.plate_arrow == 0)
		{
			this._pachislot_manager.callbackUpdateL();
		}
		else if(this.plate_arrow == 1)
		{
			this._pachislot_manager.callbackUpdateM();
		}
		else if(this.plate_arrow == 2)
		{
			this._pachislot_manager.callbackUpdateR();
		}
	}

	private void setDataAndPlate()
	{
		_pachislot_manager.setDataAndPlate(this.plate_arrow);
	}
}
