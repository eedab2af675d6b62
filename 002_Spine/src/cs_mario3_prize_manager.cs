/*
 * Caches and toggles a 24-slot grid of prize icons plus three level lamps under a parent object.
 * InitPrizePos uses the parent's "Self" or "Other" child. The local player gets each slot's icon_b
 * and bulb_bright children and the mid, small and big lamps. Another player's view uses the
 * "Other" slots directly and shrinks this object. SetPrizeBufferVisable is the single switch for
 * both: indices 101 to 103 address lamps, and any other index addresses a grid slot. The
 * PrizeAlpha setter reuses it to blink the slots listed in _shineList.
 */
using UnityEngine;

public class cs_mario3_prize_manager : cs_mario_prize_manager
{
	private GameObject[]	_prize_buffer_bright	= null;
	private GameObject[]	_prize_buffer_dark		= null;

	private const string	_strBuilb_Bright	= "bulb_bright";

	private GameObject		_prize_buffer_mid_bright	= null;
	private GameObject		_prize_buffer_small_b		= null;
	private GameObject		_prize_buffer_big_b			= null;

	bool	_bSelf	= false;

	// Use this for initialization
	void Start ()
	{
		_bSelf = false;

		string		strEffectResPath_ = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org  = (ResourcesBundleLoader.Load(strEffectResPath_, typeof(GameObject)) as GameObject);	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public override void InitPrizePos(GameObject objParent, int zeroIndex,bool bSelf=false)
	{
		_bSelf	= bSelf;

		// Rebuilt on every call, while the bright-bulb array below is allocated once and then
		// reused by later calls.
		_prize_buffer	= new GameObject[24];

		GameObject		objSelf		= objParent.transform.Find ("Self").gameObject;
		GameObject		objOther	= objParent.transform.Find ("Other").gameObject;
	
		if (_bSelf)	//	本地玩家,收集。
		{
			if (_prize_buffer_bright == null)
			{
				_prize_buffer_bright	= new GameObject[24];
			}

			objSelf.SetActive (true);
			objOther.SetActive(false);
			for (int i=0; i<24; i++)
			{
				string       prizeString = string.Format("icon_{0}", i+1);	//	各个图块位置。
				GameObject   prize       = objSelf.transform.Find(prizeString).gameObject;
				prize.SetActive (true);
				_prize_buffer[i]				= prize.transform.Find("icon_b").gameObject;
				_prize_buffer_bright [i]		= prize.transform.Find(_strBuilb_Bright).gameObject;

				// Only the slot at zeroIndex is shown and the other 23 are hidden; a zeroIndex
				// outside 0 to 23 hides them all.
				SetPrizeBufferVisable(3, i, i == zeroIndex);
			}
				
			GameObject	objMid		= objSelf.transform.Find ("mid").gameObject;
			GameObject	objSmall	= objSelf.transform.Find ("small").gameObject;
			GameObject	objBig		= objSelf.transform.Find ("big").gameObject;
		
			if (objMid)
			{
				objMid.SetActive (true);
				_prize_buffer_mid_bright	= objMid.transform.Find (_strBuilb_Bright).gameObject;
			}

			if (objSmall)
			{
				objSmall.SetActive (true);
				_prize_buffer_small_b		= objSmall.transform.Find (_strBuilb_Bright).gameObject;
			}

			if (objBig)
			{
				objBig.SetActive (true);
				_prize_buffer_big_b			= objBig.transform.Find (_strBuilb_Bright).gameObject;
			}
		}
		else 	//	其他玩家，显示的效果不同。
		{
			// Another player's board sits at z -200 and at 15 percent scale in x and y, and its
			// Other grid is shrunk a further 4 percent.
			transform.localPosition	= new Vector3 (0, 0, -200);
			transform.localScale	= new Vector3 (0.15f, 0.15f, 1.0f);
			objSelf. SetActive(false);
			objOther.SetActive(true);

			objOther.transform.localScale	= new Vector3 (0.96f, 0.96f, 1.0f);

			for (int i=0; i<24; i++)
			{
				string       prizeString = string.Format("icon_{0}", i+1); //	各个图块位置。
				_prize_buffer[i]			= objOther.transform.Find (prizeString).gameObject;

				SetPrizeBufferVisable(3, i, i == zeroIndex);
			}
		}



	}

	public override void InitPrizePos(int zeroIndex, bool isMario2=false)
	{
	}

	// 设置对应的格子可见性
	public override void SetPrizeBufferVisable(int nMarioType, int nIndex, bool bVisable)
	{
		// 101对应于小等级灯(中号粒子)
		if (nIndex == 101)
		{
			if (_prize_buffer_mid_bright == null)
			{
				return;
			}

			_prize_buffer_mid_bright.SetActive(bVisable);
			return;
		}

		// 103对应于大等级灯
		if (nIndex == 103)
		{
			if (_prize_buffer_big_b == null)
			{
				return;
			}

			_prize_buffer_big_b.SetActive(bVisable);
			return;
		}

		// 102对应于小等级灯
		if (nIndex == 102)
		{
			if (_prize_buffer_small_b == null)
			{
				return;
			}

			_prize_buffer_small_b.SetActive(bVisable);
			return;
		}

		// Any index other than 101 to 103 goes straight into the 24-entry arrays, so it must lie
		// in 0 to 23.
		if (_prize_buffer == null || _prize_buffer[nIndex] == null)
		{
			return;
		}
		
		// 本质上设置Prize_buffer的可见性
		_prize_buffer[nIndex].SetActive(bVisable);

		// Bright bulbs are only cached in the local-player branch of InitPrizePos, so for another
		// player only the icon itself changes.
		if (_prize_buffer_bright == null || _prize_buffer_bright[nIndex] == null)
		{
			return;
		}
			_prize_buffer_bright [nIndex].SetActive (bVisable);
	}

	// 在多次赢钱的中间，底部时候会闪烁提示
	public override float PrizeAlpha
	{
		get
		{
			return _prizeAlpha;
		}
		
		set
		{
			_prizeAlpha = value;
			
			// A negative entry is wrapped once by adding 24 and written back into the list, e.g.
			// -3 becomes 21.
			for(int i=0; i<_shineList.Length; i++)
			{
				if(_shineList[i] < 0)
				{
					_shineList[i] += 24;
				}
				
				// A slot is lit when the truncated alpha is odd: 1.7 gives 1, so it is shown, and
				// 2.3 gives 2, so it is hidden; a steadily rising alpha therefore makes the listed
				// slots blink.
				SetPrizeBufferVisable(3, _shineList[i], ((int)_prizeAlpha)%2 == 1);
			}
		}
	}

}
