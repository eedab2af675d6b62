/*
 * Drives one seat's four-plate wager round in a slot game. InitPlate clones four plates, StarWager
 * spins them, and RunWager takes the server result, sets each plate's end frame and stops them.
 * Each call to Stop counts one stopped plate; once all four are counted it picks win, lose,
 * next-round or replay handling from the result data. That handling then runs as a named
 * coroutine. For the local player's seat the stops are staggered and the result goes back to the
 * game main, while other seats mostly show the outcome. EndWanger cancels every named coroutine
 * and hides the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_superEight_wagerManager : MonoBehaviour
{
	/// <summary>
	/// Result codes passed to the prize manager's ShowResult.
	/// </summary>
	private const int RESULT_LOSE = 0;
	private const int RESULT_WIN = 1;
	private const int RESULT_DRAW = 2;

	/// <summary>
	/// Delay before each result coroutine acts, so the shown result stays on screen first.
	/// </summary>
	private const float TIME_RESULT_SHOW_TIME = 2f;
	private const float TIME_RESULT_NEXT_PLAY = 0.5f;

	private const float TIME_PLATE_NEXT_STOP = 0.5f;

	public bool isStarWager = false;
	public bool isWagerIng;

	/// <summary>
	/// Starts at -1. The setter uses _prize_manager, so it must not run before Awake has found it.
	/// </summary>
	private int _seaId = -1;
	public int seatID
	{
		get {
			return this._seaId;
		}
		set {
			this._seaId = value;

			if(this.IsPlayer()) {
				this._prize_manager.ChangeResultLayerUp();
			}
		}
	}

	private cs_wager_result_data 		_wagerResultData;    
    private int                 _state;
    private GameObject          _overallPlate;
    
    /// <summary>
    /// Parallel to _superEightPlate: index i in both holds the same plate, one as the cloned object
    /// and one as its plate component.
    /// </summary>
    private GameObject[]        _slot_plate = new GameObject[4];    
	private string 		        _curState = string.Empty;
    public GameObject  	        _miniBg;
    
	/// <summary>
	/// Counts Stop calls since the last RunWager. It is reset only there.
	/// </summary>
	private int 				_stopCount;
    const int MAX_PLATE = 4;
	public cs_superEight_wagerPrizeManager _prize_manager;
    
    private cs_superEight_plate[] _superEightPlate = new cs_superEight_plate[MAX_PLATE];

	protected void Awake(){
		for (int i = 0; i < MAX_PLATE; i++) { 
            this._superEightPlate[i] = null;
			this._slot_plate[i] = null;
		}

		// Looks for a child named "prize_manager" and takes its prize manager component.
		this._prize_manager = transform.Find ("prize_manager").gameObject.GetComponent<cs_superEight_wagerPrizeManager>();
	}

	private void Start(){
		// Hidden until InitWager turns it on.
		gameObject.SetActive (false);
	}

	
	private bool IsPlayer()
	{
		// True when this manager's seat matches the local player's seat.
		return this._seaId == cs_player_self_data.getInstance.SeatID ? true : false;
	}

	/// <summary>
	/// start_frame must have at least four entries, one per plate.
	/// </summary>
	public void InitPlate ( GameObject obj , int[] start_frame ) {
		this._curState = "initPlate";
        
       	if(GameConfig.DEBUG){
			Debug.Log ("_curState = " + this._curState);
		}

		this._overallPlate = GameObject.Find("prize_object");

        int[] index = new int[]{ 0,1,2,3 };


		// One plate above and three in a row below, at local coordinates under this object.
		Vector3[] pos = new Vector3[4]{
			new Vector3 (45f , 61f , 0f),
			new Vector3 (-186f , -96f , 0f),
			new Vector3 (45f , -96f , 0f),
			new Vector3 (276f , -96f , 0f)
		};


		for (int i = 0; i < MAX_PLATE; i++) {
			GameObject copy_one = GameObject.Instantiate (obj) as GameObject;  
			// Each clone is parented here, so EndWanger hiding this object also hides the plates.
			copy_one.transform.parent = base.gameObject.transform;
			copy_one.transform.localScale = new Vector3 (1f, 1f, 1f);
			copy_one.transform.localPosition = pos[index[i]];
            copy_one.name = "plate_" + (index[i] + 1);
            
            this._slot_plate[i] = copy_one;
            
            cs_superEight_plate cs_slot_plate = this._slot_plate[i].gameObject.GetComponentInChildren<cs_superEight_plate>();
            
			cs_slot_plate.SetRange( 2 , 13 );
            cs_slot_plate.initSlot ( start_frame[i] , index[i] +1 , false);

			cs_slot_plate.setSortingOrder(5);

            this._superEightPlate[i] = cs_slot_plate;
		}
  }
    
    IEnumerator PlayBigWinCoin(bool isPlayer)
    {


        yield return new WaitForSeconds ( 3f );

        
    }


	/// <summary>
	/// Shows the object and clears prizes. The small background appears only for other players'
	/// seats.
	/// </summary>
	public void InitWager()
	{
		this.isStarWager = false;
		this.isWagerIng = true;

		gameObject.SetActive (true);

		this._prize_manager.Allhide ();

		if(!this.IsPlayer()) {
			this._miniBg.SetActive (true);
		}
	}

	public void StarWager()
	{
		this.isStarWager = true;


		this._prize_manager.Allhide();

		for (int i = 0; i < MAX_PLATE; i++) {
			// Resets each plate before spinning. ReplayRound reuses this method to respin after a
			// draw.
			this._superEightPlate[i].ReSetWager();
			this._superEightPlate[i].RunWager();
		}
	}

    /// <summary>
    /// slots_result_data.cSymbolType needs at least four entries, one end frame per plate.
    /// </summary>
    public void RunWager ( cs_wager_result_data slots_result_data )
	{
		this.isWagerIng = true;

        this._wagerResultData = null;
        this._wagerResultData = slots_result_data;

		this._curState = "initSlotState 初始遊戲狀態";

		if(GameConfig.DEBUG){
			Debug.Log ("_curState = " + this._curState);
		}

		// Reset before any plate stops, so Stop can count exactly this round's stops.
		this._stopCount = 0;


		for (int i = 0; i < MAX_PLATE; i++) {
			this._superEightPlate[i]._endFrame = slots_result_data.cSymbolType[i];
		}


		if(IsPlayer()) {

			cs_superEight_main _superEight_main = (cs_superEight_main)cs_nineSquare_main.getInstance;

			// Only the local player's result is handed to the game main.
			_superEight_main.PlayerWagerResult = slots_result_data;
		}

		if(!this.isWagerIng) {
			return;
		}

		StartCoroutine("StopWager");
	}
    
    
    IEnumerator StopWager () 
	{
        if(IsPlayer()) {
            // Started by name so EndWanger can cancel it.
            StartCoroutine("PlayerStopWagerStyle");
        } else {
            this.OtherStopWagerStyle();
        }

        yield return new WaitForSeconds ( 0f );
	}

    
    /// <summary>
    /// Example with playerSelectIndex 2: plate 0 stops at once, plates 1 and 3 stop after 0.5 s,
    /// and plate 2 stops after another 0.5 s.
    /// </summary>
    IEnumerator PlayerStopWagerStyle() 
	{
		this._superEightPlate[0].StopWager ();

		yield return new WaitForSeconds ( TIME_PLATE_NEXT_STOP );


		int selectIndex = cs_superEight_main.GetMain.playerSelectIndex;


		for(int i = 1; i < MAX_PLATE; i++) {
			if(selectIndex != i) {
				this._superEightPlate[i].StopWager();
			}
		}


		yield return new WaitForSeconds(TIME_PLATE_NEXT_STOP);


		this._superEightPlate[selectIndex].StopWager();

	}



    private void OtherStopWagerStyle()
    {
		for (int i = 0; i < MAX_PLATE; i++) {
			this._superEightPlate[i].StopWager();
		}
    }




    public virtual void Stop()
	{
		// Result handling runs on every call from the fourth onward.
		this._stopCount ++;

		if(this._stopCount >= MAX_PLATE) {
			int resultType;
			string sendState = string.Empty;

			if(this._wagerResultData == null) {
				return;
			}


			// Checked first, so a prize wins whatever cWinType holds.
			if(this._wagerResultData.dHasWagerPrize > 0) {
				resultType = RESULT_WIN;
				sendState = "WagerPrizeShow";

				if(this.IsPlayer()) {
					cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_super_eight_wager_win", false);
				}
			} else if (this._wagerResultData.cWinType == 0) {
				resultType = RESULT_LOSE;
				sendState = "EndRound";

				if(IsPlayer()) {
					cs_superEight_main _wej_main = (cs_superEight_main)cs_nineSquare_main.getInstance;

					_wej_main.EnableWagerBank = false;

					_wej_main.PlayerWagerResult = null;

					cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_super_eight_wager_lose", false);
				}

			} else if (this._wagerResultData.cWinType == 1) {
				resultType = RESULT_WIN;
				sendState = "NextRound";
				this.isStarWager = false;

				if(IsPlayer()) {
					cs_superEight_main _wej_main = (cs_superEight_main)cs_nineSquare_main.getInstance;

					_wej_main.EnableSelect = true;
					cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_super_eight_wager_win", false);
				}
			} else {

				resultType = RESULT_DRAW;

				sendState = "ReplayRound";
				this.isStarWager = false;

				if(IsPlayer()) {
					cs_superEight_main _super8_main = (cs_superEight_main)cs_nineSquare_main.getInstance;
					_super8_main.EnableSelect = true;
				} else {
					// Other seats replay here because they return early below when there is no
					// prize.
					StartCoroutine("ReplayRound");
				}
			}

			this._prize_manager.ShowResult( resultType );



			// With a prize, the star is shown and the coroutine runs for every seat. Otherwise
			// only the local player's seat goes on.
			if(this._wagerResultData.dHasWagerPrize > 0) {
				this._prize_manager.ShowStar();

				StartCoroutine (sendState);
			} else {
				if(!IsPlayer()) {
					return;
				}
                
				StartCoroutine (sendState);
			}
		}
	}
    
    IEnumerator WagerPrizeShow () {

		yield return new WaitForSeconds( TIME_RESULT_SHOW_TIME );

		if(this.IsPlayer()) {
			// The local player gets prize and bank as two values. Other seats send seat id and
			// their sum: prize 100 plus bank 50 gives 150.
			ArrayList _prize_al = new ArrayList ();
			_prize_al.Add (this._wagerResultData.dHasWagerPrize);
			_prize_al.Add (this._wagerResultData.dfGambleBank);
			GameStateSubject.Instance.SubjectNotify (1101, _prize_al);
		
		} else {
			this._prize_manager.DisplayResult();

			ArrayList _prize_al = new ArrayList ();
			_prize_al.Add (this._seaId);
			_prize_al.Add (this._wagerResultData.dHasWagerPrize + this._wagerResultData.dfGambleBank);
			GameStateSubject.Instance.SubjectNotify (1102, _prize_al);
		}
	}

	IEnumerator EndRound() {

		yield return new WaitForSeconds( TIME_RESULT_SHOW_TIME );

		cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
		 
		((cs_superEight_main)cs_nineSquare_main.getInstance).endWanger (this._seaId);
		
		GameStateSubject.Instance.SubjectNotify (1100);
	}

	IEnumerator NextRound() {

		yield return new WaitForSeconds( TIME_RESULT_SHOW_TIME );


		// At round 6 or later the bank is collected instead of continuing.
		if(this._wagerResultData.round >= 6) {

			SendServerEnd();

		} else {

            GameStateSubject.Instance.SubjectNotify (1095);

            cs_nineSquare_control nsctrl = cs_main.getInstance.getCsNSc;
			if (nsctrl.AutoWagerSwitch) {
				// Example: with autoWagerCount 3, round 3 collects the bank, while round 2 sets
				// the auto flags so another wager starts after the delay field is set to 60.
				if (nsctrl.autoWagerCount <= this._wagerResultData.round) {
					SendServerEnd();
				} else {
					nsctrl.isAutoStarWager = true;
					nsctrl.isShowWagerBtn = true;
					nsctrl.AutoSpinDelayFrame = 60;
					nsctrl.AutoSpinTimer = 0;
				}
			}

		}
	}

	private void SendServerEnd() {
		((cs_superEight_main)cs_nineSquare_main.getInstance).wagerMenuDoCollectWagerBank (this._wagerResultData.dfGambleBank);
	}

	IEnumerator ReplayRound() {

		yield return new WaitForSeconds( TIME_RESULT_SHOW_TIME );
		this.StarWager();

		// The replay's select index is sent only after the plates have restarted.
		yield return new WaitForSeconds(TIME_RESULT_NEXT_PLAY);

		if(this.IsPlayer()) {
			cs_superEight_main.GetMain.SedSeverSelectIndex();
		}
	}


	public void LeaveAndStopSpin() {
		// Stops all plates at once, without the player's stagger, and then ends.
		this.OtherStopWagerStyle();
		this.EndWanger();
	}

	public void OnSpinComplete(cs_wager_result_data spin_result)
	{
		if(this.IsPlayer()) {

			this._curState = "onSpinComplete";

			if(GameConfig.DEBUG){
				Debug.Log ("_curState = " + this._curState);
			}

			// Only the local player's seat sends the action.
			cs_net_sender_slots.getInstance.sendAction ( 4 ,0 , 0 );
		}
	}

	public void EndWanger()
	{
		// Each coroutine was started by name, so stopping it by the same name cancels it.
		// Deactivating the object below also halts any coroutines still running on it.
		StopCoroutine ("StopWager");
		StopCoroutine ("PlayerStopWagerStyle");
		StopCoroutine ("WagerPrizeShow");
		StopCoroutine ("EndRound");
		StopCoroutine ("NextRound");
		StopCoroutine ("ReplayRound");
		this.isWagerIng = false;
		gameObject.SetActive (false);
	}

}
