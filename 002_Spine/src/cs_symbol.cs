/*
 * Reel symbol that scrolls its UISprite in loops and then settles on a chosen frame. Start records
 * the resting position and derives the travel distances. Spin builds one HOTween sequence of CYCLE
 * loops. Each loop moves down to y -200, jumps to y 200 while swapping the sprite name, and
 * returns to rest; a small bounce follows the loops. spinFinish marks the symbol done and sends
 * notification 1012 with the seat ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_symbol : MonoBehaviour {
	//if do aninmation
	protected const float TIMER = 0.00045f;
	protected const float TIMER_FAST = 0.00035f;

	protected const float _ready_y = -200.0f;
	protected const float _finish_y = 200.0f;

	protected Vector3 _original_position;
	protected Vector3 _final_position;
	protected Vector3 _ready_position;

	[HideInInspector]
	public int _finalSymbolID;
	protected float _oTof;
	protected float _rToo;

	public string prefix;
	public List<string> postfixes;

	protected int CYCLE = 3;
	protected int CYCLE_NORMAL = 2;
	protected int CYCLE_FASTSPIN = 2;

	private bool _finishied;
	private int _seatID;

	private UISprite _sprite;//symbol frame plate

	private Sequence _sequence;
	void Awake() {
		// Fallback list of nine postfixes, so valid symbol IDs are 0 to 8 unless the list is set
		// in the inspector.
		if(postfixes == null || postfixes.Count == 0) { //use for debug
			postfixes = new List<string>();
			postfixes.Add("01");
			postfixes.Add("02");
			postfixes.Add("03");
			postfixes.Add("04");
			postfixes.Add("05");
			postfixes.Add("06");
			postfixes.Add("jp");
			postfixes.Add("d");
			postfixes.Add("c");
		}
		_finishied = true;
	}
	// Use this for initialization
	void Start () {
		_original_position = gameObject.transform.localPosition;
		_final_position = new Vector3(_original_position.x, _ready_y, 0);
		_ready_position = new Vector3(_original_position.x, _finish_y, 0);
		// Each duration is a distance times TIMER. With a resting position of (x, 0, 0) both
		// distances are 200, which gives 0.09 s per leg, or 0.07 s on a fast spin.
		_oTof = Vector3.Distance(_original_position, _final_position);
		_rToo = Vector3.Distance(_ready_position, _original_position);

		_sprite = gameObject.GetComponent<UISprite>();

		// The prefix is the sprite name up to and including its last underscore, so sym_03 gives
		// sym_. With no underscore the prefix is empty.
		if(string.IsNullOrEmpty(prefix))
			prefix = _sprite.spriteName.Substring(0, _sprite.spriteName.LastIndexOf('_') + 1);

		_finalSymbolID = -1;
	}

	/// <summary>
	/// Adds to the normal cycle count only, and the additions accumulate across calls; fast spins
	/// keep CYCLE_FASTSPIN.
	/// </summary>
	public void addCycleNum(int num) {
		CYCLE_NORMAL += num;
	}
	
	public void Spin(bool isFastSpin, int finalSymbolID, bool specialIcon = false, int seatID= -1) { //called by machine
		// A spin still running is killed, and its completion notification is sent with the
		// previous seat ID before the new spin starts.
		if(!_finishied) {
			Debug.LogError("not finished");
			if(_sequence != null)
				_sequence.Kill();
			ArrayList param = new ArrayList();
			param.Add (_seatID);
			MonopolySubject.Instance.SubjectNotify(1012, param);
		}
		
		_finishied = false;
		_finalSymbolID = finalSymbolID;
		
		CYCLE = isFastSpin ? CYCLE_FASTSPIN : CYCLE_NORMAL;
		
		float timer = isFastSpin ? TIMER_FAST : TIMER;
		
		_sequence = new Sequence(new SequenceParms());
		
		for(int i = 0; i < CYCLE; ++i) {
			_sequence.Append(HOTween.To(gameObject.transform, _oTof * timer, new TweenParms().Prop("localPosition", _final_position).Ease(EaseType.Linear)));
			
			// The last jump shows the final symbol; earlier jumps show random frames.
			if(i == CYCLE - 1)
				_sequence.Append(HOTween.To(gameObject.transform, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changeFirstEndPlate)));
			else
				_sequence.Append(HOTween.To(gameObject.transform, 0, new TweenParms().Prop("localPosition", _ready_position).Ease(EaseType.Linear).OnStepComplete(changePlate)));
			_sequence.Append(HOTween.To(gameObject.transform, _rToo * timer, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear)));
		}
		// Bounce: the symbol dips 60 units below rest in 0.1 s, returns in 0.1 s, and then
		// spinFinish runs.
		_sequence.Append(HOTween.To(gameObject.transform, 0.1f, new TweenParms().Prop("localPosition", new Vector3(gameObject.transform.localPosition.x, _original_position.y - 60.0f, 0)).Ease(EaseType.Linear)));
		_sequence.Append(HOTween.To(gameObject.transform, 0.1f, new TweenParms().Prop("localPosition", _original_position).Ease(EaseType.Linear).OnStepComplete(spinFinish))); 
		
		_sequence.Play();
		
		_seatID = seatID;
		// An out-of-range seat ID is only logged, and the spin still runs.
		if(_seatID < 0 || _seatID > 3) {
			Debug.LogError("invalid seatID: " + _seatID);
		}
		
	}
	
	protected void changePlate() {
		int n = postfixes.Count;
		int PlateID = Random.Range(0, n);
		SetFrame(prefix, PlateID);
	}
	
	public void changeFirstEndPlate() {
		changeFinalEndPlate();
	}
	
	/// <summary>
	/// -1 picks a random frame. Otherwise _finalSymbolID indexes postfixes directly and must be
	/// below its count.
	/// </summary>
	public void changeFinalEndPlate() {
		int PlateID;
		if(_finalSymbolID == -1)
			PlateID = Random.Range(0, postfixes.Count);
		else
			PlateID = _finalSymbolID;
		SetFrame(prefix, PlateID);
	}
	
	protected void spinFinish() {
		gameObject.transform.localPosition = _original_position;
		_finishied = true;
		ArrayList param = new ArrayList();
		param.Add (_seatID);
		MonopolySubject.Instance.SubjectNotify(1012, param);
	}
	
	private void SetFrame(string prefix, int symbolID) {
		if(_sprite == null) {
			Debug.LogError("no sprite to be set");
			return;
		}
		_sprite.spriteName = prefix + postfixes[symbolID];
	}
	
	
	void Update() {
	}
}
