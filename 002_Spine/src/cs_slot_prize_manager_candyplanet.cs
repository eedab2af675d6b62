/*
 * Plays the candy planet prize overlays by cloning four template objects into a layer created in
 * Start. Template 0 clones show a symbol match, template 1 a wild multiplier badge, and templates
 * 2 and 3 a rainbow bonus for the player or the npc. Match clones can be queued and triggered
 * later by OpenMatchPrize, while clearMatchPrizeLayer destroys every clone and empties the queue.
 * Start must run first, since every other method uses the layer and the template array.
 */
using UnityEngine;
using Holoville.HOTween;
using System.Collections.Generic;

public class cs_slot_prize_manager_candyplanet : cs_slot_prize_manager
{
	GameObject _matchPrizeLayer = null;

	Dictionary<int,GameObject> _prizeDic = new Dictionary<int, GameObject>();
	//match prize 
	List<GameObject> _prizeMath = new List<GameObject>();

	void Start () 
	{
		const int LENGTH = 4;
		
		//init forcus layer
		_matchPrizeLayer = new GameObject();
		// Clones are parented to this layer so clearMatchPrizeLayer can destroy them all at once.
		_matchPrizeLayer.transform.parent = gameObject.transform;
		_matchPrizeLayer.transform.localScale = new Vector3(1f,1f,1f);
		_matchPrizeLayer.transform.localPosition = new Vector3(0,0,-20f);
		_matchPrizeLayer.name = "matchPrizeLayer";

		_prize_buffer = new GameObject[LENGTH];
		GameObject prizeObject = GameObject.Find("prize_object");
		if (prizeObject == null)
		{
			Debug.LogError("prize_object is null");
			return;
		}
		
		for(int i = 0; i < LENGTH; ++i) 
		{
			// Templates come from children "prize0" to "prize3" of the scene object
			// "prize_object".
			GameObject prizePlate = prizeObject.transform.Find(string.Format("prize{0}", i)).gameObject;
			_prize_buffer[i] = prizePlate;
			
			if (prizePlate == null)
			{
				Debug.LogError(string.Format("prize{0} is null ",i));
				continue;
			}
		}

		//获奖效果
		string strWinPathCoin = "_prefab/sm2/inGame/other_game_big_win_for_candyplanet";
		_effect_coin_org = ResourcesBundleLoader.Load(strWinPathCoin, typeof(GameObject)) as GameObject;

		SetFixCounEffectPosition(new Vector3(-125,30,0));
	}
	//register layer 
	public void registerMatchPrizeLayer(cs_slots_result_data slots_result_data)
	{
	}
	//play bonus
	//isPlayer玩家或者npc
	public void playBonusRainbow(bool isPlayer)
	{
		_matchPrizeLayer.SetActive(true);
		GameObject prizePlate;
		Vector3 posi;
		if (isPlayer)
		{
			// The player uses template 2 and the npc template 3; the clone takes the template's
			// local position inside the layer.
			prizePlate = (GameObject)Instantiate(_prize_buffer[2]);
			posi = _prize_buffer[2].transform.localPosition;
		}
		else
		{
			prizePlate = (GameObject)Instantiate(_prize_buffer[3]);
			posi = _prize_buffer[3].transform.localPosition;
		}
		prizePlate.transform.parent = _matchPrizeLayer.transform;
		prizePlate.transform.localScale = Vector3.one;
		prizePlate.transform.localPosition = posi;

		prizePlate.SetActive(true);

	}
	//match bonus
	//symbol 图标
	//size 宽度多一倍1，长度2
	public void playMatchPrize(int pos, int symbol, int size = 1,bool bShowNow=true)
	{
		// Indexes _prize_position, which is inherited from the base class.
		playMatchPrize(_prize_position[pos],symbol,size,bShowNow);
	}

	public void playMatchPrize(Vector3 pos,int symbol, int size = 1,bool bShowNow=true)
	{
		GameObject prizePlate = (GameObject)Instantiate(_prize_buffer[0]);
		prizePlate.transform.parent = _matchPrizeLayer.transform;
		prizePlate.transform.localPosition = pos;
		
		cs_candyplanet_prize_ani scriptAni = prizePlate.GetComponent<cs_candyplanet_prize_ani> ();
		scriptAni.ChangeFrame(symbol,size);
		
		prizePlate.SetActive(true);
		// With bShowNow false, the clone is active but waits in _prizeMath until OpenMatchPrize
		// fires its "play" trigger.
		if (bShowNow)
		{
			Animator animator = prizePlate.GetComponent<Animator> ();
			animator.SetTrigger("play");
		}
		else
		{
			_prizeMath.Add(prizePlate);
		}
	}
	//open match prize
	public void OpenMatchPrize()
	{
		if (_prizeMath.Count <= 0)
		{
			return;
		}
		foreach(GameObject prizeP in _prizeMath)
		{
			Animator animator = prizeP.GetComponent<Animator> ();
			animator.SetTrigger("play");
		}
		// The queue is emptied after triggering, so a second call does nothing.
		_prizeMath.Clear();
	}

	//wild获奖倍数 ，玩家和npc
	public void playWildPrize(int pos,int mul)
	{
		GameObject prizePlate = (GameObject)Instantiate(_prize_buffer[1]);
		prizePlate.transform.parent = _matchPrizeLayer.transform;
		prizePlate.transform.localPosition = _prize_position[pos];
		// Activating before SetMul means the clone's Awake, which resets the badge to zero, has
		// already run when the multiplier is set.
		prizePlate.SetActive(true);
		cs_slot_plate_candyplanet scriptSp = prizePlate.GetComponent<cs_slot_plate_candyplanet> ();
		scriptSp.SetMul(mul);
	}

	void cbScaleFinish(TweenEvent data)
	{
		// Expects the tween's first parameter to be the GameObject to hide.
		GameObject obj = (GameObject)(((object[])data.parms)[0]);
		obj.SetActive(false);
	}

	//handle resource
	public void clearMatchPrizeLayer()
	{
		_prizeMath.Clear();
		if (_matchPrizeLayer.transform.childCount != 0)
		{
			NGUITools.DestroyChildren(_matchPrizeLayer.transform);
			// _prizeDic is cleared only when the layer had children.
			_prizeDic.Clear();
		}
		_matchPrizeLayer.SetActive(false);
		destroyCoin();
	}

	public void showMatchPrize()
	{
		_matchPrizeLayer.SetActive(true);
	}

	public void hideMatchPrizeLayer()
	{
		_matchPrizeLayer.SetActive(false);
		// Queued clones are forgotten, so a later OpenMatchPrize will not trigger them, but the
		// clones themselves remain.
		_prizeMath.Clear();
	}
	//get visila
	public bool isMatchPrizeLayer()
	{
		// Counts clones, active or not, whether or not the layer is shown.
		if ( _matchPrizeLayer.transform.childCount > 0)
		{
			return true;
		}
		return false;
	}

}
