/*
 * Drives a 24-position prize ring and the big-win coin effect. `InitPrizePos` must run first: it
 * clones the `prize0` child of the `prize_object` created by `cs_roulette_main` into 24 sprites
 * placed from `_prize_position`, with only one visible. Setting `PrizePos` moves clone 0 around
 * the ring, modulo 24. Setting `PrizeAlpha` fades every index chosen by `SetShineList`, so
 * `SetShineList` must be called before it. `showCoin` instantiates the effect prefab loaded in
 * Start, and `hideCoin` and `destroyCoin` wind it down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class cs_roulette_prize_manager : MonoBehaviour
{
	/// <summary>
	/// Must hold at least 24 points, because positions are read by clone index 0 to 23 and by
	/// `PrizePos` modulo 24.
	/// </summary>
	public List<Vector3> 					_prize_position = new List<Vector3>();
	
	public GameObject[]			_prize_buffer;
	public PackedSprite[]		_prize_buffer_sp;

	GameObject _prize;

	int _prizePos;
	float _prizeAlpha;
	GameObject[] _prize_layer;

	GameObject _effect_coin_org;
	GameObject _effect_coin;
	GameObject _effect_firework;
	GameObject _effect_diamond;
	GameObject _effect_coin_gold;
	GameObject _effect_coin_silver;
	GameObject _effect_coin_copper;
	GameObject _effect_coin_now_1;
	GameObject _effect_coin_now_2;
	int _coin_type = -1;

	int[] _shineList;

	// Use this for initialization
	void Start () {

		string path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = (ResourcesBundleLoader.Load(path,typeof(GameObject))as GameObject);
	}
	
	public void InitPrizePos(int zeroIndex)
	{


		GameObject obj = GameObject.Find("prize_object") ;
		if(obj == null)
		{
			Debug.LogError("prize_object is null");
			return;
		}

		_prize = obj.transform.Find("prize"+0).gameObject;

		_prize_buffer = new GameObject[24];
		_prize_buffer_sp = new PackedSprite[24];

		for(Int32 i=0; i<_prize_buffer.Length; ++i)
		{
			_prize_buffer[i] = Instantiate(_prize)as GameObject;
			// Clones become siblings of this object, not children of it.
			_prize_buffer[i].transform.parent = this.transform.parent;
			_prize_buffer[i].transform.localScale = new Vector3(1,1,1);
			_prize_buffer[i].transform.name = "prize" + i + "(Clone)";
			_prize_buffer[i].transform.localPosition = new Vector3 (_prize_position [i].x, _prize_position [i].y,-20);
			_prize_buffer[i].SetActive(true);
			_prize_buffer_sp[i] = _prize_buffer[i].GetComponent<PackedSprite>();

			// Only the clone at `zeroIndex` starts opaque; the rest start fully transparent.
			if(i==zeroIndex)
				_prize_buffer_sp[i].Color = new Color(1,1,1,1);
			else
				_prize_buffer_sp[i].Color = new Color(1,1,1,0);
		}
	}



	public int PrizePos
	{
		get 
		{
			return _prizePos; 
		}
			
		set 
		{ 
			_prizePos = value;
			// The stored value is not wrapped: setting 27 moves clone 0 to point 3 but keeps 27
			// until `FloorPrizePos`. Every set also plays the running sound.
			_prize_buffer[0].transform.localPosition = new Vector3 (_prize_position [_prizePos%24].x, _prize_position [_prizePos%24].y,-20);
			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_running", true);
		} 
	}

	public void FloorPrizePos()
	{
		// Brings the stored position back into 0 to 23 while keeping the same ring point.
		_prizePos = _prizePos % 24;
	}

	
	public void SetShineList(int shine, bool isTrain = false)
	{
		if (isTrain)
		{
			// A train lights the shine position and the five before it, wrapping around. For
			// example, shine 2 gives 2, 1, 0, 23, 22, 21. Adding 24 first keeps the `%` operand
			// non-negative, since C# keeps the sign of a negative dividend.
			_shineList = new int[6] {shine, 
				(shine + 24 - 1) % 24, 
				(shine + 24 - 2) % 24, 
				(shine + 24 - 3) % 24, 
				(shine + 24 - 4) % 24, 
				(shine + 24 - 5) % 24};
		}
		else
		{
			_shineList = new int[1] {shine};
		}
	}
	


	public float PrizeAlpha
	{
		get { return _prizeAlpha; }
		set 
		{ 
			_prizeAlpha = value; 
			for (int i = 0; i < _shineList.Length; ++i) {
				// `PingPong` folds the value into 0 to 1, so 0.3 gives 0.3, 1.4 gives 0.6 and 2.2
				// gives 0.2, making the lit sprites blink as the value rises.
				_prize_buffer_sp[_shineList[i]].Color = new Color (1, 1, 1, Mathf.PingPong (_prizeAlpha, 1));
			}
		}
	}


	#region PrizeLayer
	/// <summary>
	/// Registers the impact prize layer.
	/// </summary>
	/// <param name="mario_result_data">Mario_result_data.</param>
	public void registerMarioPrizeLayer(cs_mario_result_data mario_result_data)
	{

	}

	/// <summary>
	/// Clears the prize layer.
	/// </summary>
	public void clearPrizeLayer()
	{
		// When a prize layer exists, clones 1 to 23 are parked at (-160, 80, 0) and clone 0 stays
		// in place. The coin effect is destroyed in either case.
		if(isPrizeLayer()){
			for(Int32 i=1; i<_prize_buffer.Length; ++i)
			{
				_prize_buffer[i].transform.localPosition = new Vector3 (-160, 80, 0);
			}
		}

		destroyCoin ();
	}

	/// <summary>
	/// Determines whether this instance is prize layer.
	/// </summary>
	/// <returns><c>true</c> if this instance is prize layer; otherwise, <c>false</c>.</returns>
	public bool isPrizeLayer()
	{
		if(_prize_layer != null)
		{
			return true;
		}
		else 
			return false;
	}

	public void showCoin(int coinType, float coinTime = 0)
	{
		if (GameConfig.DEBUG) Debug.Log ("showCoin : " + coinType+" (coinType)");

		// -1 is the "no coin" value, which `hideCoin` also restores.
		if (coinType == -1) {
			return;
		}

		if (_effect_coin_org == null) 
		{
			return;
		}

		_coin_type = coinType;

		_effect_coin = Instantiate (_effect_coin_org) as GameObject;

		_effect_coin.transform.parent = this.gameObject.transform;

		if (GameConfig.DEBUG) Debug.Log (_effect_coin.transform.parent);

		// 220/3 places the effect about 73.3 units above this object.
		_effect_coin.transform.localPosition = new Vector3 (0, 220f / 3, 0);
		_effect_coin.transform.localEulerAngles = new Vector3 (0, 0, 0);
		_effect_coin.transform.localScale = new Vector3 (1, 1, 1);

		_effect_firework = _effect_coin.transform.Find ("Particle_Firework").gameObject;
		_effect_diamond = _effect_coin.transform.Find ("Particle_Diamond").gameObject;
		_effect_coin_gold = _effect_coin.transform.Find ("Particle_CoinGold").gameObject;
		_effect_coin_silver = _effect_coin.transform.Find ("Particle_CoinSilver").gameObject;
		_effect_coin_copper = _effect_coin.transform.Find ("Particle_CoinCopper").gameObject;
			
		_effect_firework.SetActive (false);
		_effect_diamond.SetActive (false);
		_effect_coin_gold.SetActive (false);
		_effect_coin_silver.SetActive (false);
		_effect_coin_copper.SetActive (false);


		_effect_coin_now_1 = null;
		_effect_coin_now_2 = null;

		// Type 0 shows copper, 1 silver, 2 gold with fireworks, and 3 diamond with fireworks. Any
		// other value leaves every part hidden and both current references null, so `hideCoin`
		// returns early.
		if (_coin_type == 0) {
			_effect_coin_copper.SetActive (true);
			_effect_coin_now_1 = _effect_coin_copper;
		} else if (_coin_type == 1) {
			_effect_coin_silver.SetActive (true);
			_effect_coin_now_1 = _effect_coin_silver;
		} else if (_coin_type == 2) {
			_effect_coin_gold.SetActive (true);
			_effect_firework.SetActive (true);
			_effect_coin_now_1 = _effect_coin_gold;
			_effect_coin_now_2 = _effect_firework;
		} else if (_coin_type == 3) {
			_effect_diamond.SetActive (true);
			_effect_firework.SetActive (true);
			_effect_coin_now_1 = _effect_diamond;
			_effect_coin_now_2 = _effect_firework;
		}

		// A positive time schedules the automatic hide and destroy. Otherwise the effect stays
		// until `hideCoin` or `destroyCoin` is called.
		if (coinTime > 0) {
			StartCoroutine (IEnumeratorCoin (coinTime));
		}
	}

	public void hideCoin()
	{
		if (_effect_coin == null) 
		{
			Debug.LogError ("hideCoin() can not find _effect_coin");
			return;
		}

		if (_effect_coin_now_1 == null) 
		{
			return;
		}


		// Turning looping off lets each particle system finish its current cycle and stop, instead
		// of vanishing at once. Writing through the `MainModule` struct still changes the live
		// system.
		ParticleSystem[] listPs = _effect_coin_now_1.GetComponentsInChildren<ParticleSystem> ();
		for (int i = 0; i < listPs.Length; i++) 
		{
			ParticleSystem.MainModule psNextMain = listPs[i].main;
			psNextMain.loop = false;
		}


		if (_effect_coin_now_2 != null) {
			ParticleSystem[] listPs2 = _effect_coin_now_2.GetComponentsInChildren<ParticleSystem> ();
			for (int i = 0; i < listPs2.Length; i++) {
				ParticleSystem.MainModule psNextMain = listPs2 [i].main;
				psNextMain.loop = false;
			}
		}

		_coin_type = -1;
	}

	public void destroyCoin()
	{
		if (_effect_coin == null) 
		{
			return;
		}

		Destroy (_effect_coin);
		_effect_coin = null;

	}

	private IEnumerator IEnumeratorCoin(float coinTime)
	{
		// Timeline: after `coinTime` seconds looping stops, and 3 more seconds later the effect is
		// destroyed. A time of 2 therefore removes it 5 seconds after `showCoin`.
		yield return new WaitForSeconds (coinTime);
		
		hideCoin ();

		yield return new WaitForSeconds (3);
		destroyCoin ();
		
		
	}
	#endregion

}
