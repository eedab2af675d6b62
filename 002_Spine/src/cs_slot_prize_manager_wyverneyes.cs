/*
 * Sets up the prize display for a second machine. Start fills _prize_buffer from two scene objects
 * and collects higher-numbered icons into _prize_buffer_common. registerPrizeLayer then builds
 * hidden layers for a scatter or for each win line, hiding icons on reels replaced by this seat's
 * VIP reel change. showOtherShow and hideOtherShow manage up to five per-column overlay copies
 * held in _obj_wildshow.
 */
using System.Collections.Generic;
using UnityEngine;

public class cs_slot_prize_manager_wyverneyes : cs_slot_prize_manager
{
    /// <summary>
    /// One overlay per reel column, indexed by col. A null entry means that column has no overlay.
    /// </summary>
    GameObject[] _obj_wildshow = new GameObject[5];

	void Start()
	{
        GameObject emptyObjGeneric = null;

        // change creating _prize_buffer method
        int primaryPrizeCount = 3;
        // Buffer slots 0 to 2 come from prize_object and slots 3 to 9 from prize_generic_object,
        // 10 in all before special icons.
        int genericPrizeCount = 7;

        emptyObjGeneric = GameObject.Find("prize_generic_object");
        // If either scene object is missing, Start logs and stops early. saveOtherShow is then
        // never called, and a missing prize_object leaves _prize_buffer allocated but empty.
        if (emptyObjGeneric == null)
        {
            Debug.LogError("prize_generic_object is null");
            return;
        }

        // create buffer
        _sprcial_icon_order = cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol;
        if (_sprcial_icon_order != null)
        {
            _sprcial_icon_number = _sprcial_icon_order.Length > 0 ? _sprcial_icon_order.Length : 0;
        }

        int totalPrizeCount = primaryPrizeCount + genericPrizeCount;
        _prize_buffer = new GameObject[totalPrizeCount + _sprcial_icon_number];
        GameObject emptyObj = GameObject.Find("prize_object");
        if (emptyObj == null)
        {
            Debug.LogError("prize_object is null");
            return;
        }

        _prize_buffer_common = new Dictionary<int, GameObject>();
        // load prize
        for (int i = 0; i < totalPrizeCount; i++)
        {
            GameObject prize_gameObject = null;

            if (i < primaryPrizeCount) {
                prize_gameObject = emptyObj.transform.Find(string.Format("prize{0}", i)).gameObject;
            }
            else {
                prize_gameObject = emptyObjGeneric.transform.Find(string.Format("prize{0}", i)).gameObject;
            }

            _prize_buffer[i] = prize_gameObject;

            if (prize_gameObject == null)
            {
                Debug.LogError(string.Format("prize {0} is null : {1} ",i < primaryPrizeCount ? string.Empty : "generic" , i));
            }
        }

        // add other levelled reward icon to prize buffer
        int buffCount = emptyObj.transform.childCount;
        for (int i = 0; i < buffCount; i++)
        {
            int prizeIndex;
            Transform o = emptyObj.transform.GetChild(i);
            // Children named prizeN with N > 3 are keyed as N, which is the same 0-based
            // symbol creatPrizeLayer uses. A name that doesn't start with "prize" and is shorter
            // than five characters makes Substring throw. A duplicate index makes Add throw.
            if (int.TryParse(o.name.Substring("prize".Length), out prizeIndex) && prizeIndex > primaryPrizeCount)
            {
                _prize_buffer_common.Add(prizeIndex, o.gameObject);
            }
        }

        // Special icons fill the slots after the first 10 using their 1-based symbol ids, e.g.
        // order {5, 8} puts prize4 in slot 10 and prize7 in slot 11.
        for (int i = 0; i < _sprcial_icon_number; i++)
        {
            _prize_buffer[i + totalPrizeCount] = emptyObj.transform.Find(string.Format("prize{0}", _sprcial_icon_order[i] - 1)).gameObject;
        }

        //BIGWIN
        string coin_path = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load(coin_path, typeof(GameObject)) as GameObject;


		//增加對應的獎勵顯示或隱藏
		saveOtherShow();
	}

    public override void registerPrizeLayer(cs_slots_result_data slots_result_data , int seatId)
	{ 
		if(cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null) // 創建 free spin 圖層
		{
			_reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
			_reel_prize_list = creatReelPrizeLayer(slots_result_data.source_symbol_types);
		}
		
		if(slots_result_data.scatter)
		{
			SlotsWinScatterData scatter_data = slots_result_data.win_scatter_data;
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer(scatter_data.loc.Length , 1, scatter_data.loc);
		}
		else if(slots_result_data.win_line_number > 0)
		{
			// Sized exactly to the win lines. Unlike the first machine, there is no bonus branch
			// and no spare slot.
			_prize_layer = new GameObject[slots_result_data.win_line_number];
            List<int> hideIconIds = null;
            // Only for this player's own seat with a reel-change VIP result. Each changed single
            // reel hides its three locations, (reel index - 1) * 3 + row, e.g. reel 2 hides 3, 4
            // and 5.
            if (slots_result_data.vipAnim > 0 && slots_result_data.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE && slots_result_data.reelChangeInfo != null && seatId == cs_player_self_data.getInstance.SeatID) {
                hideIconIds = new List<int>();
                var fullReels = SlotsVIPReelChange.GetSingleReelCollection();
                for (int i = 0; i < fullReels.Length; i++) {
                    if (SlotsVIPReelChange.Contain(slots_result_data.reelChangeInfo.reels, fullReels[i])) {
                        for (int j = 0; j < 3; j++) {
                            hideIconIds.Add((SlotsVIPReelChange.GetSingleReelIndex(fullReels[i]) - 1) * 3 + j);
                        }
                    }
                }
            }
			for(int i = 0 ; i < slots_result_data.win_line_number ; i++)
			{				
				nowRandom = nowRandom + Mathf.FloorToInt(UnityEngine.Random.value * 3) + 1;

				SlotsWinLineData line_data = slots_result_data.win_line_datas[i];				
				_prize_layer[i] = creatPrizeLayer(line_data.win_symbol_number , line_data.win_symbol-1 , line_data.win_locIDs , slots_result_data.source_symbol_types , false , hideIconIds);
				//繪製
			}
		}
	}

    public override void showOtherShow(int col, int shownumber, bool isplayer = false)
    {
        // Counts the overlays already shown, so each new one sits 5 units further forward. For
        // example, two existing overlays put the next at z -40.
        float timesAdd = 0;
        for (int i = 0; i < _obj_wildshow.Length; i++)
        {
            if (_obj_wildshow[i] != null)
            {
                timesAdd += 1;
            }
		}
		// An occupied column is left as is, so repeated calls do not stack copies. Only the
		// player's own call plays the sound.
		if (_obj_wildshow[col] == null)
		{
            if (isplayer) cs_main.getInstance.getCsAudioM.playEffectSound(string.Format("slot_anim_{0}", 1), false);

            cs_g_assetbundle_manager cAM = cs_main.getInstance.getCsAM;
            GameObject prizes = GameObject.Find("prize_object");

            GameObject show1Object = prizes.transform.Find(string.Format("show1")).gameObject;
            _obj_wildshow[col] = Instantiate<GameObject>(show1Object);
			_obj_wildshow[col].transform.parent = gameObject.transform;
			_obj_wildshow[col].SetActive(true);
			_obj_wildshow[col].transform.localScale = Vector3.one;

			// Only columns 0 to 2 get a position here.
			switch(col)
			{
				case 0:
					_obj_wildshow[col].transform.localPosition = new Vector3(-140 , 0 , -30 + (timesAdd * -5));
				break;
				case 1:
					_obj_wildshow[col].transform.localPosition = new Vector3(30 , 0 , -30 + (timesAdd * -5));
				break;
				case 2:
					_obj_wildshow[col].transform.localPosition = new Vector3(200 , 0 , -30 + (timesAdd * -5));
				break;
			}
        }

    }

    public override void hideOtherShow()
    {
        // Destroys and clears every column so showOtherShow can create them again.
        for (int i = 0; i < 5; i++)
        {
            if (_obj_wildshow[i] == null)
            {
                continue;
            }

            Destroy(_obj_wildshow[i]);
            _obj_wildshow[i] = null;
        }
	}


}
