/*
 * Adds this machine's timed overlays and its own prize layer builder to the shared prize manager.
 * showOtherOverlay and showBigWinTrailer each clone parts of the fever object held by cs_slot_main
 * under a fresh root, then schedule a HOTween sequence that calls the matching hide method after a
 * delay. The hide methods destroy that root and null the field, so a repeated hide call returns
 * early. creatPrizeLayer builds a hidden layer holding one prize clone for each winning cell that
 * is not in the hide list.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class cs_slot_prize_manager_kingarthur : cs_slot_prize_manager
{
	/// <summary>
	/// Root of the current trailer; a new showBigWinTrailer call destroys any existing root before
	/// building another.
	/// </summary>
	private GameObject _obj_merline = null;
	
	GameObject[] fireWorks = new GameObject[3];
	
	public override void showOtherOverlay(){
		// The overlay root sits at z -22, two units past the prize layers' z of -20.
		_obj_overall = new GameObject();
		_obj_overall.transform.parent = gameObject.transform;
		_obj_overall.transform.localScale = Vector3.one;
		_obj_overall.transform.localPosition = new Vector3(0f, 0f, -22f);
		
		GameObject obj_bkg = Object.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("background").gameObject) as GameObject;
		obj_bkg.transform.parent = _obj_overall.transform;
		obj_bkg.transform.localScale = Vector3.one;
		obj_bkg.transform.localPosition = Vector3.zero;
		
		GameObject obj_overall = Object.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("overall").gameObject) as GameObject;
		obj_overall.transform.parent = _obj_overall.transform;
		obj_overall.transform.localScale = Vector3.one;
		obj_overall.transform.localPosition = new Vector3(35f, -29f, -2f);

		// The overlay stays up for the length of the holyGrailBig clip when the animator has that
		// clip, and otherwise for 1 second.
		float delay = 1f;
		Animator animator = obj_overall.transform.GetComponent<Animator>();
		if( animator != null ) {
			foreach( AnimationClip clip in animator.runtimeAnimatorController.animationClips ) {
				if( clip.name.Equals("holyGrailBig") ) {
					delay = clip.length;
					break;
				}
			}
		}


		// AutoKill lets HOTween dispose of the sequence once it completes, after the hide
		// callback.
		Sequence seq = new Sequence(new SequenceParms()
		                            .AutoKill(true));
		
		seq.AppendInterval(delay);
		seq.AppendCallback(hideOtherOverall);
		seq.Play();
	}
	
	public override void hideOtherOverall() {
		if (_obj_overall == null) {
			return;
		}
		Object.Destroy(_obj_overall);
		_obj_overall = null;
	}
	
	//Fever
	public override void showBigWinTrailer() {
		if (_obj_merline != null) {
			Destroy(_obj_merline);
			_obj_merline = null;
		}
		
		_obj_merline = new GameObject();
		_obj_merline.transform.parent = gameObject.transform;
		_obj_merline.transform.localScale = Vector3.one;
		_obj_merline.transform.localPosition = Vector3.zero;
		GameObject objOrgMerline = Object.Instantiate(cs_slot_main.getInstance.feverObject.transform.Find("merlineObj").gameObject) as GameObject;
		objOrgMerline.transform.parent = _obj_merline.transform;
		objOrgMerline.transform.localScale = Vector3.one;
		objOrgMerline.transform.localPosition = new Vector3(0f, 0f, 11f);
		
		// The trailer time comes from the parent slot manager; a value of 0 falls back to 2.5
		// seconds.
		cs_slot_manager_kingarthur manager = transform.parent.GetComponent<cs_slot_manager_kingarthur>();
		float big_win_trailer_time = manager.getBigWinTrailerTime;
		if (big_win_trailer_time == 0) {
			big_win_trailer_time = 2.5F;
		}
		
		Sequence seq = new Sequence(new SequenceParms()
		                            .AutoKill(true));
		
		seq.AppendInterval(big_win_trailer_time);
		seq.AppendCallback(hideBigWinTrailer);
		seq.Play();
	}
	
	public override void hideBigWinTrailer() {
		if (_obj_merline == null) {
			return;
		}
		
		Destroy(_obj_merline);
		_obj_merline = null;
	}
	
	protected override GameObject creatPrizeLayer(int symbol_number, int symbol, int[] locIDs, int[] source_symbol_types=null, bool isMatch3=false, List<int> hideIconIds=null) {
		GameObject prize_layer = new GameObject();
		
		prize_layer.transform.parent 		= gameObject.transform;
		prize_layer.transform.localScale 	= new Vector3(1, 1, 1);
		prize_layer.transform.localPosition = new Vector3(0, 0, -20);
		
		for(int i = 0; i < symbol_number ; i++) {
			
			if( hideIconIds != null && hideIconIds.Contains(locIDs[i]) )
				continue;
			
			GameObject tempPrize = null;
			
			bool isUseCommon = false;
			int symbolIndex = 0;
			
			// Without source types, symbols 0 to 2 map straight to buffer entries and higher ones
			// take entry 3 plus nowRandom%4. With source types each cell's own zero-based symbol
			// is used, preferring a common prefab for values above 2.
			if (source_symbol_types==null) {
				if (symbol>2) {
					symbolIndex = 3 + (nowRandom%4);
				} else {
					symbolIndex = symbol;
				}
			} else {
				symbolIndex = source_symbol_types [locIDs[i]] - 1;
				if(symbolIndex > 2) {
					if( _prize_buffer_common != null && _prize_buffer_common.ContainsKey(symbolIndex) ){
						isUseCommon = true;
					}else{
						symbolIndex = 3 + (nowRandom%4);
					}
				}
			}
			
			if(isUseCommon){
				tempPrize = Object.Instantiate(_prize_buffer_common[symbolIndex]) as GameObject;
				
			}else if (_prize_buffer!=null && symbolIndex < _prize_buffer.Length) {
				tempPrize = Object.Instantiate(_prize_buffer[symbolIndex]) as GameObject;
			}
			
			// A cell with no prefab makes the whole call return null.
			if(tempPrize == null){
				Debug.LogError("plate is Null");
				return null;
			}
			
			tempPrize.transform.parent 			= prize_layer.transform;
			tempPrize.transform.localScale 		= new Vector3(1, 1, 1);
			tempPrize.transform.localPosition 	= _prize_position[locIDs[i]];
			
			// fix icon overlay issue
			if(symbol_number == 15) {
				int loc = locIDs[i];
				int zDiff = (loc % 5) * -3;
				tempPrize.transform.localPosition += new Vector3(0, 0, zDiff);
			}
			
			tempPrize.SetActive(true);
			
			// source_symbol_types is read here only when it is set; otherwise the icon frame
			// is left as it is.
			if(symbol > 2 && tempPrize.transform.childCount > 0 && tempPrize.transform.GetChild(0) != null ) {
				
				GameObject layer = tempPrize.transform.GetChild(0).gameObject;
				
				if (layer.transform.GetChild(0) != null) {
					GameObject chara = layer.transform.GetChild(0).gameObject;
					
					IconSprite icon = chara.GetComponentInChildren<IconSprite>();
					if( icon != null && source_symbol_types != null )
					{
						icon.SetFrame(source_symbol_types[locIDs[i]]-1);
					}
				}
			}
		}
		
		// The layer starts hidden until showPrize enables it.
		prize_layer.SetActive(false);
		return prize_layer;
	}
}
