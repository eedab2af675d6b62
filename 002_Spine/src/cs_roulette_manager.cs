/*
 * Per-seat wheel component created by `cs_roulette_main` on each of six instantiated seat panels.
 * The main component sets `seatID` and calls `bindRoulettePrizeManager`, `initPlate`,
 * `initRouletteState` and `runRoulette` on it. Awake derives the ready and final Y positions from
 * the inspector values, and `isPlayer` compares the seat with the local player's seat.
 */
using UnityEngine;

public class cs_roulette_manager : MonoBehaviour
{
	private long							_getMoney;
	private cs_roulette_income				_roulette_income;
	private GameObject[]					_roulette_plate;
	private PackedSprite[]					_roulette_plate_ps;

	/// <summary>
	/// -1 until `cs_roulette_main` assigns the seat after instantiation.
	/// </summary>
	private int 							_seat_id	= -1;
	private bool							_run_prize_animation;

	public float OP_X = -1.0f;
	public float OP_Y = -1.0f;
	public float OFF_X = -1.0f;
	public float OFF_Y = -1.0f;
	public int	_width = -1;
	public int	_height = -1;
	

	[HideInInspector]
	public float FINAL_Y = -1.0f;
	
	[HideInInspector]
	public float READY_Y = -1.0f;
	
	
	// get/ seter---------------------------------
	public int seatID { get {return _seat_id; } set { _seat_id = value; } }

	public double GetResultType()
	{
		if(_roulette_income != null)
		{
			// Returns the stored income, or -1 when no result has been stored.
			return _roulette_income.nIncome;
		}
		else
			return -1;
	}

	public bool isPlayer()
	{
		return (_seat_id == cs_player_self_data.getInstance.SeatID) ? true:false;
	}

	// ----------------------------------------

	public void bindRoulettePrizeManager()
	{
	}

	public void initPlate(GameObject obj)
	{

	}
	
	void Awake()
	{
		// Awake runs during Instantiate, so the prefab's inspector values are used. For example,
		// `OP_Y` 0, `OFF_Y` -1.5 and `_height` 4 give a `FINAL_Y` of -6.
		FINAL_Y = OP_Y + (OFF_Y*_height);
		READY_Y = OP_Y;
	}

	void Start()
	{

	}
	
	
	void Update()
	{

	}

	
	public void initRouletteState()
	{

	}

	public void runRoulette(int prize_pos)
	{


	}
	
	public void runRoulette(int[] final_plate, int[] prize_line, int[][] prize_pos)
	{
		initRouletteState();
	}

	public void changeState(int state)
	{
		// Only states 1 to 10 pass this check.
		if(state <= 0 || state >= 11)
		{
			return;
		}
	}

	public void onSpinComplete(cs_roulette_income spin_result)
	{
		if(isPlayer())
		{
		}
	}
}
