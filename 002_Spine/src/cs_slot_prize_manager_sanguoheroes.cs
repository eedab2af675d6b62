/*
 * Builds the win-highlight layers for this machine and plays its effect animations (gun shots,
 * bullets, hero overlays and free-spin wild animations) from templates in the scene. saveOtherShow
 * must run first: it caches the template objects under "prize_object", and every effect method
 * instantiates from them. registerPrizeLayer keeps the first-stage symbol types so creatPrizeLayer
 * can swap wild visuals. On win lines, it reserves the last slot of _prize_layer for the free-spin
 * wild layer. The free-spin wild methods share that last layer and the Animator array ani, and
 * expect createFreeSpinWildsAni, then setFreeSpinWildsAni or showAllWildsAni, then
 * hideFreeSpinWildsAni. clearEffect destroys everything parented under this object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class cs_slot_prize_manager_sanguoheroes : cs_slot_prize_manager
{
	/// <summary>
	/// First-stage symbol types of the current result; creatPrizeLayer reads the value 2 here to
	/// switch a wild plate to its second child.
	/// </summary>
	private int[] slots_result_data_first;

	/// <summary>
	/// Animators collected from the free-spin wild layer; null means setFreeSpinWildsAni and
	/// showAllWildsAni do nothing.
	/// </summary>
	private Animator[] ani = null;
	/// <summary>
	/// Animator of the most recent showGunFx instance, used by dissGunFx.
	/// </summary>
	private Animator _fx_gun = null;

	private GameObject _prize_effect = null;
	private GameObject _prize_boy = null;
	private GameObject _prize_gun = null;
	private GameObject _fx_bullet = null;
	private GameObject _fx_gun_p = null;
	private GameObject _fx_gun_g = null;
	private GameObject _fx_gun_o = null;
	#region SanguoHeroes
	public override void saveOtherShow()
	{
		// GameObject.Find returns null when no active object has this name, so each lookup here
		// throws if the object or a child is missing.
		GameObject prize_object = GameObject.Find("prize_object");
		_prize_effect = prize_object.transform.Find(string.Format("prize{0}",99)).gameObject;

		_prize_boy = prize_object.transform.Find(string.Format("boyCorssOver")).gameObject;

		_prize_gun = prize_object.transform.Find(string.Format("fx_gun")).gameObject;
		_fx_bullet = prize_object.transform.Find(string.Format("fx_bullet_list")).gameObject;

		_fx_gun_p = prize_object.transform.Find(string.Format("fx_gun_p_bg")).gameObject;
		_fx_gun_g = prize_object.transform.Find(string.Format("fx_gun_g_bg")).gameObject;
		_fx_gun_o = prize_object.transform.Find(string.Format("fx_gun_o_bg")).gameObject;
	}
	#endregion SanguoHeroes

	public override void registerPrizeLayer( cs_slots_result_data slots_result_data , int seatId )
	{
		slots_result_data_first = null;
		// Kept per call so creatPrizeLayer, which has no access to the result, can check
		// first-stage symbols.
		slots_result_data_first = slots_result_data.source_symbol_types_first;

		if( cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null)
		{
			_reel_prize_list = new GameObject[ slots_result_data.source_symbol_types.Length ];
			_reel_prize_list = creatReelPrizeLayer( slots_result_data.source_symbol_types );
		}
		
		if( slots_result_data.bonus )
		{
			SlotsWinBonusData win_bonus_data = slots_result_data.win_bonus_data;
			
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer( win_bonus_data.loc.Length , 2 , win_bonus_data.loc );
		}
		else
		if( slots_result_data.scatter )
		{
			SlotsWinScatterData win_scatter_data = slots_result_data.win_scatter_data;
			
			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer( win_scatter_data.loc.Length , 1 , win_scatter_data.loc );
		}
		else 
		if( slots_result_data.win_line_number > 0 )
		{
			// One extra slot beyond the win lines is left for createFreeSpinWildsAni, which writes
			// to the last index; with 3 lines, slots 0 to 2 are lines and slot 3 is reserved.
			_prize_layer = new GameObject[ slots_result_data.win_line_number + 1 ];

			// Always null here, so no cells are skipped in this machine.
			List<int> hideIconIds = null;
			for( int win_line_index = 0 ; win_line_index < slots_result_data.win_line_number ; ++win_line_index )
			{
				// Adds 1 to 3 for Random.value below 1, varying the fallback plate chosen by
				// nowRandom % 4 per line.
				nowRandom += Mathf.FloorToInt( Random.value * 3f ) + 1;
				
				SlotsWinLineData win_line_data = slots_result_data.win_line_datas[ win_line_index ];
				
				_prize_layer[ win_line_index ] = creatPrizeLayer( win_line_data.win_symbol_number , win_line_data.win_symbol -1 , win_line_data.win_locIDs , slots_result_data.source_symbol_types , false, hideIconIds );
				
			}
		}
	}

	protected override GameObject creatPrizeLayer( int symbol_number , int symbol , int[] locIDs , int[] source_symbol_types = null , bool isMatch3 = false, List<int> hideIconIds = null)
	{
		GameObject _empty_object = new GameObject();
		
		_empty_object.transform.parent = gameObject.transform;
		_empty_object.transform.localScale = Vector3.one;
		_empty_object.transform.localPosition = new Vector3( 0f , 0f , -20f );
		
		for( int i = 0 ; i < symbol_number ; ++i )
		{
			if(hideIconIds != null && hideIconIds.Contains(locIDs[i])) 
			{
				continue;
			}

			GameObject binggo_object = null;
			
			bool is_common = false;
			
			int dsymbol;
			
			if( null == source_symbol_types )
			{
				if( symbol > 2 )
				{
					dsymbol = 3 + nowRandom % 4;
				}
				else
				{
					dsymbol = symbol;
				}
			}
			else
			{
				// Same mapping as the line symbol: source type minus 1; anything above 2 without a
				// common plate becomes one of indexes 3 to 6.
				dsymbol = source_symbol_types[ locIDs[ i ] ] - 1;
				if( dsymbol > 2 )
				{
					if(	null != _prize_buffer_common && _prize_buffer_common.ContainsKey( dsymbol ) )
					{
						is_common = true;
					}
					else
					{
						dsymbol = 3 + nowRandom % 4;
					}
				}
			}
			
			if( is_common )
			{
				binggo_object = GameObject.Instantiate( _prize_buffer_common[ dsymbol ] ) as GameObject;
			}
			else if (null != _prize_buffer && dsymbol < _prize_buffer.Length)
			{
				binggo_object = GameObject.Instantiate( _prize_buffer[ dsymbol ] ) as GameObject;
			}
			
			// Also reached when dsymbol is out of range of _prize_buffer; the half-built container
			// is not returned.
			if( null == binggo_object )
			{
				return null;
			}

			binggo_object.transform.parent = _empty_object.transform;
			binggo_object.transform.localScale = Vector3.one;
			
			binggo_object.transform.localPosition = _prize_position[ locIDs[ i ] ];
			binggo_object.SetActive(true);

			//判斷當前是否為wild
			if( symbol > 2 && binggo_object.transform.childCount > 0)
			{
				string nameCheck = binggo_object.transform.GetChild(0).name;
				// A wild plate whose first-stage symbol at this cell was 2 hides its "wild_ani"
				// child and shows its second child.
				if (nameCheck.Equals("wild_ani") && dsymbol == 0) {
					if (slots_result_data_first != null && slots_result_data_first[locIDs [i]] == 2) {
						binggo_object.transform.GetChild(0).gameObject.SetActive(false);
						binggo_object.transform.GetChild(1).gameObject.SetActive(true);
					}
				}
				if (binggo_object.transform.GetChild(0) != null && !nameCheck.Equals("wild_ani"))
				{
					GameObject effect = binggo_object.transform.GetChild(0).gameObject;
					if(effect.transform.GetChild(0) != null)
					{
						GameObject essential = effect.transform.GetChild(0).gameObject;
						IconSprite is001 = essential.GetComponent("IconSprite") as IconSprite;
						is001.SetFrame(symbol);
					}
				}
			}

			//判斷當前是否為wild
			if(symbol == 0 && binggo_object.transform.childCount > 0)
			{
				string nameCheck = binggo_object.transform.GetChild(0).name;
				if (nameCheck.Equals("wild_ani") && dsymbol == 0) {
					if (slots_result_data_first != null && slots_result_data_first[locIDs [i]] == 2) {
						binggo_object.transform.GetChild(0).gameObject.SetActive(false);
						binggo_object.transform.GetChild(1).gameObject.SetActive(true);
					}
				}
				if (binggo_object.transform.GetChild(0) != null && !nameCheck.Equals("wild_ani"))
				{
					GameObject effect = binggo_object.transform.GetChild(0).gameObject;
					if(effect.transform.GetChild(0) != null)
					{
						GameObject essential = effect.transform.GetChild(0).gameObject;
						IconSprite is001 = essential.GetComponent("IconSprite") as IconSprite;
						is001.SetFrame(symbol);
					}
				}
			}
		}
		
		// Adds looping highlight effects only for symbols 0 and 1; see createPrizeEffect.
		createPrizeEffect(_empty_object ,locIDs, symbol);

		_empty_object.SetActive( false );
		
		return _empty_object;
	}
	
	#region SanguoHeroes
	/// <summary>
	/// Builds the free-spin wild layer with symbol 1 and no source types, so every cell uses
	/// _prize_buffer[1] and also gets an "fx_cycle" effect. It reuses the last _prize_layer slot,
	/// which is slot 0 after a bonus or scatter result.
	/// </summary>
	public void createFreeSpinWildsAni(List<int> data)
	{
		if(_prize_layer == null)
		{
			_prize_layer = new GameObject[1];
		}

		int[] locIDs = new int[data.Count];
		for(int i = 0; i < locIDs.Length; ++i)
		{
			locIDs[i] = data[i];
		}

		_prize_layer[_prize_layer.Length - 1] = creatPrizeLayer(locIDs.Length, 1, locIDs);

		// The layer is switched on briefly because GetComponentsInChildren without includeInactive
		// skips inactive objects. ani holds the Animators of both the plates and the effects, in
		// hierarchy order.
		_prize_layer[_prize_layer.Length - 1].SetActive(true);
		ani = _prize_layer[_prize_layer.Length - 1].GetComponentsInChildren<Animator>();
		_prize_layer[_prize_layer.Length - 1].SetActive(false);
	}

	/// <summary>
	/// Creates one effect per entry of locIDs, using the full array length rather than
	/// symbol_number.
	/// </summary>
	private void createPrizeEffect( GameObject _empty_object , int[] locIDs , int targetSymbol)
	{
		if(targetSymbol > 1) return;

		for(int i = 0; i < locIDs.Length;++i)
		{
			GameObject effect = null;

			effect = GameObject.Instantiate(_prize_effect) as GameObject;

			effect.transform.parent = _empty_object.transform;
			effect.transform.localScale = Vector3.one;
			effect.transform.localPosition = _prize_position[locIDs[i]];

			Animator anim = effect.transform.GetComponent<Animator>();

			effect.SetActive(true);
			anim.Play("fx_cycle");
		}
	}

	/// <summary>
	/// Activates the wild layer even when ani is null, then plays a state chosen by type: 108
	/// prize3, 109 prize4, 110 prize0, otherwise prize1. The Animator is then disabled, so it does
	/// not advance until showAllWildsAni re-enables every collected Animator.
	/// </summary>
	public void setFreeSpinWildsAni(int id, int which)
	{
		_prize_layer[_prize_layer.Length - 1].SetActive(true);
		if(ani == null ) return;

		switch(which){
		case 108:	
			ani[id].Play("prize3");
			break;
		case 109:	
			ani[id].Play("prize4");
			break;
		case 110:	
			ani[id].Play("prize0");
			break;
		default:	
			ani[id].Play("prize1");
			break;
		}

		ani[id].enabled = false;
	}

	public void showAllWildsAni()
	{
		if(ani == null ) return;

		foreach(Animator aniobj in ani)
		{
			aniobj.enabled = true;
		}

		_prize_layer[_prize_layer.Length - 1].SetActive(true);
	}

	/// <summary>
	/// Clearing ani makes later setFreeSpinWildsAni and showAllWildsAni calls skip their animations
	/// until createFreeSpinWildsAni runs again.
	/// </summary>
	public void hideFreeSpinWildsAni()
	{
		ani = null;
		_prize_layer[_prize_layer.Length - 1].SetActive(false);
	}

	/// <summary>
	/// One-shot "fx_bomb" at a single cell, destroyed after one second.
	/// </summary>
	public void showFreeSpinWildsEffect(int loc)
	{
		GameObject effect = null;

		effect = GameObject.Instantiate(_prize_effect) as GameObject;

		effect.transform.parent = gameObject.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = _prize_position[loc];

		Animator anim = effect.transform.GetComponent<Animator>();

		effect.SetActive(true);
		anim.Play("fx_bomb");

		GameObject.Destroy(effect,1.0f);
	}

	/// <summary>
	/// The wrapper holds the effect at the cell position and is destroyed with it after 0.7
	/// seconds. loc % 3 picks the row clip; cell 7 gives 1 and plays "fx_shot2".
	/// </summary>
	public void showShotEffect(int loc)
	{
		GameObject obj = new GameObject();

		obj.transform.parent = gameObject.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = _prize_position[loc];

		GameObject effect = null;

		effect = GameObject.Instantiate(_prize_effect) as GameObject;

		effect.transform.parent = obj.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = Vector3.zero;

		Animator anim = effect.transform.GetComponent<Animator>();
		GameObject gunObj = effect.transform.Find("i001_01").gameObject;
               
		effect.SetActive(true);


		if(loc % 3 == 0)
		{
			gunObj.SetActive(true);
			anim.Play("fx_shot");
		}

		if(loc % 3 == 1)
		{
			gunObj.SetActive(true);
			anim.Play("fx_shot2");
		}

		if(loc % 3 == 2)
		{
			gunObj.SetActive(true);
			anim.Play("fx_shot3");
		}


		GameObject.Destroy(obj,0.7f);
	}

	/// <summary>
	/// Unlike the single-argument overload, nothing here is destroyed automatically; clearEffect
	/// removes it. Each row moves the "target" square to a fixed local Y: 200, 325 or 445 in free
	/// spins, and 125, 250 or 375 otherwise.
	/// </summary>
	public void showShotEffect(int loc, bool isFreeSpin)
	{
		GameObject obj = new GameObject();

		obj.transform.parent = gameObject.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = _prize_position[loc];

		GameObject effect = null;

		effect = GameObject.Instantiate(_prize_effect) as GameObject;

		effect.transform.parent = obj.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = Vector3.zero;

		Animator anim = effect.transform.GetComponent<Animator>();
		GameObject gunObj = effect.transform.Find("i001_01").gameObject;
		GameObject squareObj = gunObj.transform.Find("target").gameObject;
		GameObject spriteObj = squareObj.transform.Find("square").gameObject;
                
		effect.SetActive(true);


		if(isFreeSpin)
		{
		}
		else{
			// Outside free spins the square sprite is squashed to 0.45 of its height.
			spriteObj.transform.localScale = new Vector3(1f, 0.45f, 1f);
		}

		if(loc % 3 == 0)
		{
			if(isFreeSpin)
			{
				squareObj.transform.localPosition = new Vector3(gunObj.transform.localPosition.x,200 ,gunObj.transform.localPosition.z);
			}
			else
			{
				squareObj.transform.localPosition = new Vector3(gunObj.transform.localPosition.x,125 ,gunObj.transform.localPosition.z);
			}

			gunObj.SetActive(true);
			anim.Play("fx_shot");
		}
		
		if(loc % 3 == 1)
		{
			if(isFreeSpin)
			{
				squareObj.transform.localPosition = new Vector3(gunObj.transform.localPosition.x,325 ,gunObj.transform.localPosition.z);
			}
			else
			{

				squareObj.transform.localPosition = new Vector3(gunObj.transform.localPosition.x,250 ,gunObj.transform.localPosition.z);
			}

			gunObj.SetActive(true);
			anim.Play("fx_shot2");
		}

		if(loc % 3 == 2)
		{
			if(isFreeSpin)
			{
				squareObj.transform.localPosition = new Vector3(gunObj.transform.localPosition.x,445 ,gunObj.transform.localPosition.z);

			}
			else
			{
				squareObj.transform.localPosition = new Vector3(gunObj.transform.localPosition.x,375 ,gunObj.transform.localPosition.z);
			}
			gunObj.SetActive(true);
			anim.Play("fx_shot3");
		}
	}
	
	/// <summary>
	/// The clip name is built as "fx_" + light_name, with "_freegame" added in free spins; "cycle"
	/// in a free spin plays "fx_cycle_freegame". A "cycle" effect is moved 20 units along -z. Other
	/// free-spin effects are raised 70 units in y.
	/// </summary>
	public void showUpIconEffect(Vector3 loc, string light_name, bool isFreeSpin =false)
	{
		GameObject effect = null;
		
		GameObject obj = new GameObject();
		
		obj.transform.parent = gameObject.transform;
		obj.transform.localScale = Vector3.one;

		if(isFreeSpin)
		{
			if(light_name.Equals("cycle"))
				obj.transform.localPosition = new Vector3(loc.x, loc.y, loc.z -20);
			else
				obj.transform.localPosition = new Vector3(loc.x, loc.y + 70, loc.z);

		}
		else
		{
			if(light_name.Equals("cycle"))
				obj.transform.localPosition = new Vector3(loc.x, loc.y, loc.z -20);
			else
				obj.transform.localPosition = new Vector3(loc.x, loc.y, loc.z);


		}

		effect = GameObject.Instantiate(_prize_effect) as GameObject;
		
		effect.transform.parent = obj.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = Vector3.zero;
		
		Animator anim = effect.transform.GetComponent<Animator>();
		
		effect.SetActive(true);

		if(isFreeSpin){
			anim.Play("fx_"+light_name +"_freegame");
		}else
			anim.Play("fx_"+light_name);
	}

	/// <summary>
	/// Type selects the template: 108 the g background, 109 p, 110 o, and any other value g. Only
	/// the effect is destroyed after 3 seconds; its wrapper stays until clearEffect.
	/// </summary>
	public void showUpIconAni(Vector3 loc , int type)
	{
		GameObject effect = null;
		
		GameObject obj = new GameObject();
		
		obj.transform.parent = gameObject.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = new Vector3(loc.x,loc.y,loc.z - 10);

		GameObject prite = null;

		switch(type)
		{
		case 108:
			prite = _fx_gun_g;
			break;
		case 109:
			prite = _fx_gun_p;
			break;
		case 110:
			prite = _fx_gun_o;
			break;
		default:
			prite = _fx_gun_g;
			break;
		}

		effect = GameObject.Instantiate(prite) as GameObject;
		
		effect.transform.parent = obj.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(0, 0, -20);

		effect.SetActive(true);
		Transform aniTarget = effect.transform.Find("hero");
		if(aniTarget != null)
		{
			aniTarget.gameObject.GetComponent<Animator>().Play("bat_atk");
		}
		GameObject.Destroy(effect, 3f);
	}

	/// <summary>
	/// Places a fresh crossover instance at a fixed spot and passes the four state numbers to its
	/// Animator parameters. "pass" is reset to false.
	/// </summary>
	public void showBoyCorssOver(int stateA,int stateB,int stateC,int stateLoop)
	{
		GameObject effect = null;
		

		effect = GameObject.Instantiate(_prize_boy) as GameObject;
		
		effect.transform.parent = gameObject.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(390f,-130f,-20f);

		Animator anim = effect.transform.GetComponent<Animator>();
		
		effect.SetActive(true);
		anim.SetInteger("stateA", stateA);
		anim.SetInteger("stateB", stateB);
		anim.SetInteger("stateC", stateC);
		anim.SetInteger("stateLoop", stateLoop);

		anim.SetBool("pass",false);
	}

	/// <summary>
	/// Type "typeG", "typeO" or "typeP" picks the clip and a z of -20, -22 or -24; any other value
	/// acts as "typeG". Each call replaces _fx_gun, so dissGunFx only affects the latest gun.
	/// </summary>
	public void showGunFx(string type)
	{
		string gunString = string.Empty;

		GameObject effect = null;
		
		
		effect = GameObject.Instantiate(_prize_gun) as GameObject;
		
		effect.transform.parent = gameObject.transform;
		effect.transform.localScale = new Vector3(1.3f,1.3f,1f);
		
		Animator anim = effect.transform.GetComponent<Animator>();

		switch(type)
		{
		case "typeG":
			gunString = "fx_G";
			effect.transform.localPosition = new Vector3(415f,40f,-20f);

			break;
		case "typeO":

			gunString = "fx_O";

			effect.transform.localPosition = new Vector3(415f,40f,-22f);

			break;
		case "typeP":
			gunString = "fx_P";

			effect.transform.localPosition = new Vector3(415f,40f,-24f);

			break;
		default:
			gunString = "fx_G";
			effect.transform.localPosition = new Vector3(415f,40f,-20f);

			break;
		}
		
		effect.SetActive(true);
		anim.Play(gunString);
		_fx_gun = null;
		_fx_gun = anim;

	}

	/// <summary>
	/// Throws if showGunFx has not been called, since _fx_gun starts null.
	/// </summary>
	public void dissGunFx()
	{
		_fx_gun.SetBool("pass",true);
	}

	public void showRayLight(int type)
	{
		string rayString = string.Empty;

		GameObject effect = null;
		effect = GameObject.Instantiate(_fx_bullet) as GameObject;
		
		effect.transform.parent = gameObject.transform;
		effect.transform.localScale = Vector3.one;
		effect.transform.localPosition = new Vector3(265f,-104f,-20);

		Animator anim = effect.transform.Find("fx_bullet").GetComponent<Animator>();
		Animator anim_up = effect.transform.Find("fx_bullet_up").GetComponent<Animator>();
		Animator anim_down = effect.transform.Find("fx_bullet_down").GetComponent<Animator>();

		// The up and down bullet animators stay disabled except for type 2, which enables both
		// before "fx_bullet_P" plays.
		anim_up.enabled = false;
		anim_down.enabled = false;
		
		effect.SetActive(true);

		switch(type)
		{
		case 0:
			rayString = "fx_bullet_G";
			break;
		case 1:
			rayString = "fx_bullet_O";
			break;
		case 2:
			rayString = "fx_bullet_P";
			anim_up.enabled = true;
			anim_down.enabled = true;
			break;
		default:
			rayString = "fx_bullet_G";
			break;
		}

		anim.Play(rayString);
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame. Besides the effects, this removes the prize
	/// layers and ReelPrizeLayer, since they are parented here too.
	/// </summary>
	public void clearEffect()
	{
		foreach(Transform go  in gameObject.transform)
		{
			GameObject.Destroy(go.gameObject);		
		}
	}
	#endregion SanguoHeroes
}
