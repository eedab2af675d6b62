/*
 * Lays out a 24-slot prize board and plays a big-win coin effect over it. InitPrizePos clones the
 * "prize0" template under "prize_object" into 24 buffer objects placed from _prize_position, which
 * therefore needs at least 24 entries. PrizePos moves only clone 0 around the ring as a running
 * marker. SetShineList picks which slot indices flash, and PrizeAlpha, PrizeJPAlpha and
 * ShowJPPrize act on that list, so it must be set first. showCoin clones the prefab loaded in
 * Start, turns on particle children by coin type, and can schedule hideCoin followed by
 * destroyCoin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class cs_mario_prize_manager : MonoBehaviour {

	public GameObject[] _prize_buffer;
	public PackedSprite[] _prize_buffer_sp;
	protected GameObject _prize;
	
	/// <summary>
	/// Can grow past 23; readers take it modulo 24, and FloorPrizePos folds the stored value back.
	/// </summary>
	int _prizePos = 0;
    protected float _prizeAlpha;
	GameObject[] _prize_layer = null;
	
	/// <summary>
	/// Loaded once in Start; showCoin does nothing while this is null.
	/// </summary>
	protected GameObject _effect_coin_org	= null;
	GameObject _effect_coin					= null;
	GameObject _effect_firework				= null;
	GameObject _effect_diamond				= null;
	GameObject _effect_coin_gold			= null;
	GameObject _effect_coin_silver			= null;
	GameObject _effect_coin_copper			= null;
	
	public  List<Vector3> _prize_position = new List<Vector3>();
	protected int[] _shineList;
	/// <summary>
	/// -1 means no coin effect is chosen; hideCoin resets it to this.
	/// </summary>
	private int _coin_type = -1;
	/// <summary>
	/// Kept so a later showCoin can cancel the pending hide and destroy timer.
	/// </summary>
	private Coroutine _coin_routine = null;
	
	void Start () {
		//init effect_coin
		string effCoinPath = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load(effCoinPath, typeof(GameObject)) as GameObject;
	}

	public virtual void InitPrizePos(GameObject objParent, int zeroIndex, bool bSelf = false) 
	{ }

	public virtual void InitPrizePos(int zeroIndex, bool isMario2 = false)
	{
		GameObject prize_object = GameObject.Find("prize_object");
		if (prize_object == null) {
			Debug.LogError("prize_object is null");
			return;
		}
		_prize = prize_object.transform.Find(string.Format("prize{0}", 0)).gameObject;

		// Fixed at 24 to match the modulo-24 arithmetic used by PrizePos and SetShineList.
		_prize_buffer = new GameObject[24];
		_prize_buffer_sp = new PackedSprite[24];
		for(int i = 0; i< _prize_buffer.Length; ++i)
		{
			_prize_buffer[i] = Instantiate(_prize) as GameObject;
			// Clones become siblings of this manager rather than its children.
			_prize_buffer[i].transform.parent = transform.parent;
			_prize_buffer[i].transform.localScale = Vector3.one;

			_prize_buffer[i].transform.name = "prize"+i+"(Clone)";

			_prize_buffer[i].transform.localPosition = new Vector3(_prize_position[i].x, _prize_position[i].y, -20);
			_prize_buffer[i].SetActive(true);
			_prize_buffer_sp[i] = _prize_buffer[i].GetComponent<PackedSprite>();

			if (isMario2 == true)
			{
				DefMario cDefMario = DefMario.tempDefMario();
				// Reads a per-slot icon number through reflection, e.g. slot 5 reads field
				// SMALLMARIO2_LAYOUT_ICON_5; ToString then int.Parse accepts any numeric field
				// type.
				FieldInfo fieldInfo = cDefMario.GetType().GetField("SMALLMARIO2_LAYOUT_ICON_" + i);
				int IconNo = int.Parse(fieldInfo.GetValue(DefMario.tempDefMario()).ToString());
				
				if(_prize_buffer_sp[i].animations[ IconNo].GetFrameCount()>1)
				{
				}
                string str_lan = Localization.language;

                int index_lan = 1;

                // Frame index 0 is used for "Chinese" or "Simplified", and 1 for every other
                // language.
                if (str_lan == "Chinese"||str_lan=="Simplified")
                {
                    index_lan = 0;
                }
				_prize_buffer_sp[i].SetFrame("slot"+IconNo.ToString(), index_lan);

				// In this mode hidden slots are deactivated; in the other mode every slot stays
				// active and is hidden only by zero alpha.
				if(i == zeroIndex)
                {
					_prize_buffer[i].SetActive(true);
				}
                else
                {
					_prize_buffer[i].SetActive(false);
				}
			}
			else if (i == zeroIndex)
            {
				_prize_buffer_sp[i].Color = new Color(1.0f,1.0f,1.0f,  1.0f);
			}
            else
            {
				_prize_buffer_sp[i].Color = new Color(1.0f,1.0f,1.0f,  0.0f);
			}			
		}
	}

    public virtual void SetPrizeBufferVisable(int nMarioType, int nIndex, bool bVisable)
    {

    }
	
	public int PrizePos
    {
		get {
			return _prizePos;
		}
		set {
			_prizePos = value;

			// The set value is taken modulo 24, e.g. 27 places the marker at _prize_position[3].
			// The running sound plays on every set.
			_prize_buffer[0].transform.localPosition = new Vector3 (_prize_position[_prizePos%24].x , _prize_position[_prizePos %24].y, -20.0f);
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_running", true);
		}
	}

	public  void FloorPrizePos() {
		// e.g. 50 becomes 2, so later increments start from the ring range again.
		_prizePos= _prizePos % 24;
	}

	
	public void SetShineList(int shine ,  bool isTrain = false, bool isJP = false)
	{	//設定目前霓紅燈的位置(以及後方陰影)
		if(isTrain) {
			// Lights the head slot plus five trailing slots; adding 24 before the modulo keeps
			// indices non-negative, e.g. shine 2 gives 2,1,0,23,22,21.
			_shineList = new int[6];
			_shineList[0] = shine;
			_shineList[1] = (shine+24-1) % 24;
			_shineList[2] = (shine+24-2) % 24;
			_shineList[3] = (shine+24-3) % 24;
			_shineList[4] = (shine+24-4) % 24;
			_shineList[5] = (shine+24-5) % 24;
			for(int i = 0; i< _shineList.Length; ++i) {
			}
		}
		else if (isJP)
		{	//RB RG 特殊位置閃爍
			// Every slot flashes in this mode.
			_shineList = new int[24];
			for(int i = 0; i< _shineList.Length; ++i)
			{
				_shineList[i] = i;
			}
		}
		else {
			_shineList = new int[1];
			_shineList[0] = shine;
		}
	}
    public virtual float PrizeAlpha
    {
		get {
			return _prizeAlpha;
		}
		set {
			_prizeAlpha = value;
						
			// PingPong folds the alpha into 0 to 1, e.g. 1.5 gives 0.5 and 2.0 gives 0.
			for(int i = 0; i< _shineList.Length; ++i)
			{
				// Wraps a negative index from the single-slot case, e.g. -1 becomes slot 23, and
				// stores it back into the list.
				if(_shineList[i] < 0) {
					_shineList[i] += 24;
				}
				_prize_buffer_sp[_shineList[i]].Color = new Color(1.0f,1.0f,1.0f, Mathf.PingPong(_prizeAlpha, 1f)); 
			}
		}
	}
	public void PrizeJPAlpha()
    {
		float rate = 0.2f;
		float MinValue = 0.0f;
		float MaxValue = 1.0f;
		float ValueDelta = (MaxValue - MinValue);
		float flickerBaseSpeed = ValueDelta / rate;
		float flickerSpeed = flickerBaseSpeed;
		// Speed is 1 / 0.2 = 5 per second, so alpha climbs from 0 to 1 in 0.2 s and falls back by
		// 0.4 s, driven by Time.time and not by a stored counter.
		float value = Mathf.PingPong(Time.time * flickerSpeed, (MaxValue - MinValue)) + MinValue;
		for(int i = 0; i< _shineList.Length; ++i)
        {	
			_prize_buffer_sp[_shineList[i]].Color = new Color(1.0f,1.0f,1.0f, value); 
		}

	}

	public void ShowJPPrize(bool isShow)
    {
		for(int i = 0; i< _shineList.Length; ++i)
        {	
			_prize_buffer_sp[_shineList[i]].gameObject.SetActive(isShow); 
		}
	}

	public void registerMarioPrizeLayer(cs_mario_result_data mario_result_data)
    {
	}
	
	public void clearPrizeLayer()
    {
		if (isPrizeLayer()) {
			// Starts at 1, so the marker clone 0 is left in place while the other slots go to a
			// fixed spot.
			for(int i = 1; i < _prize_buffer.Length; ++i)
            {
				_prize_buffer[i].transform.localPosition = new Vector3 (-160.0f , 80.0f , 0.0f);
			}
		}
		//順便把特效Coin消掉
		destroyCoin ();
	}
	
	public bool isPrizeLayer()
    {
		if( _prize_layer != null) {
			return true;
		} else {
			return false;
		}		
	}

	//大扇特效
	public void showCoin(int coinType, float coinTime = 0.0f){
		if( GameConfig.DEBUG ) Debug.Log("showCoin : " + coinType + " (coinType)");
		// -1 is the "no coin" value, so no effect is created.
		if (coinType == -1) {
			return;
		}

		if (_effect_coin_org == null) {
			return;
		}
		this._coin_type = coinType;

			// Each call first removes a copy already showing and its pending timer, then makes a
			// new copy.
			if (_coin_routine != null) {
				StopCoroutine(_coin_routine);
				_coin_routine = null;
			}
			destroyCoin();
			_effect_coin = GameObject.Instantiate(_effect_coin_org) as GameObject;
			_effect_coin.transform.parent = this.gameObject.transform;
            if (GameConfig.DEBUG) Debug.Log(_effect_coin.transform.parent);

			// Local height 220/3, about 73.33, above this object.
			_effect_coin.transform.localPosition = new Vector3(0.0f, 220.0f/3.0f, 0.0f);
			_effect_coin.transform.localEulerAngles = Vector3.zero;
			_effect_coin.transform.localScale = Vector3.one;

			_effect_firework = _effect_coin.transform.Find("Particle_Firework").gameObject;
			_effect_diamond = _effect_coin.transform.Find("Particle_Diamond").gameObject;
			_effect_coin_gold = _effect_coin.transform.Find("Particle_CoinGold").gameObject;
			_effect_coin_silver = _effect_coin.transform.Find("Particle_CoinSilver").gameObject;
			_effect_coin_copper = _effect_coin.transform.Find("Particle_CoinCopper").gameObject;

			_effect_firework.SetActive(false);
			_effect_diamond.SetActive(false);
			_effect_coin_gold.SetActive(false);
			_effect_coin_silver.SetActive(false);
			_effect_coin_copper.SetActive(false);

			// Cleared so hideCoin only stops the particles of the type chosen below. A type
			// outside 0 to 3 leaves every child inactive and these null, and hideCoin then returns
			// early.
			_effect_coin_now_1 = null;
			_effect_coin_now_2 = null;
			
			if(_coin_type == 0) {				
				_effect_coin_copper.SetActive(true);
				_effect_coin_now_1 = _effect_coin_copper;
			}
			else if(_coin_type == 1) {
				_effect_coin_silver.SetActive(true);
				_effect_coin_now_1 = _effect_coin_silver;
			}
			else if(_coin_type == 2) {
				_effect_coin_gold.SetActive(true);
				_effect_firework.SetActive(true);	
				_effect_coin_now_1 = _effect_coin_gold;
				_effect_coin_now_2 = _effect_firework;
			}
			else if(_coin_type == 3) {
				_effect_diamond.SetActive(true);
				_effect_firework.SetActive(true);
				_effect_coin_now_1 = _effect_diamond;
				_effect_coin_now_2 = _effect_firework;
			}

		//Start Coroutine
		if (coinTime > 0) {
			_coin_routine = StartCoroutine (IEnumeratorCoin (coinTime));
		}
	}
	GameObject _effect_coin_now_1 = null;
	GameObject _effect_coin_now_2 = null;
	/// <summary>
	/// 隱藏Coin特效(需要搭配destroyCoin才會有效果)
	/// </summary>
	public void hideCoin(){
		if( _effect_coin == null ){
			Debug.LogError("hideCoin() can not find _effect_coin");
			return;
		}

		//Set no loop particle
		if (_effect_coin_now_1 == null) {
			return;
		}
		// Turning off looping lets the running particles finish their cycle instead of vanishing
		// at once; destroyCoin is still needed to remove the object.
		ParticleSystem[] partiList = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem> ();
		for (int i = 0; i < partiList.Length; ++i) {
			// main is a struct, but it forwards writes to its particle system, so setting loop on
			// the copy still takes effect.
			var tempMain = partiList [i].main;
			tempMain.loop = false;
		}
		if (_effect_coin_now_2 != null) {
			partiList = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem> ();
			for (int i = 0; i < partiList.Length; ++i) {
				var tempMain = partiList [i].main;
				tempMain.loop = false;
			}
		}
		_coin_type = -1;
	}
	/// <summary>
	///  真正刪掉Coin物件
	/// </summary>
	public void destroyCoin(){
		if( _effect_coin == null ){
			return;
		}
		GameObject.Destroy (_effect_coin);
		// Cleared so repeated calls, and the guard in hideCoin, see that no effect exists.
		_effect_coin = null;
	}

	/// <summary>
	/// 協同程序，時效到 hideCoin，但物件要時效+3秒後才刪掉
	/// </summary>
	/// <param name="coinTime">Coin time.</param>
	private IEnumerator IEnumeratorCoin(float coinTime){
		yield return new WaitForSeconds (coinTime);
		hideCoin ();
		// The 3 s gap gives non-looping particles time to fade before the object is removed.
		yield return new WaitForSeconds (3.0f);
		destroyCoin ();
	}
}
