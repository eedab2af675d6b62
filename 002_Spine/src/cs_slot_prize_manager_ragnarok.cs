/*
 * Builds and plays the win and free-spin effects for this reel machine. saveOtherShow must run
 * first: it caches templates found under the scene's prize_object, and the later methods clone
 * them. registerPrizeLayer turns a spin result into hidden layer objects through creatPrizeLayer,
 * which clones prize prefabs onto the positions in _prize_position and adds looping effects
 * through createPrizeEffect. The free-spin wild methods share the last _prize_layer slot and the
 * ani array, used in the order create, set, show all, hide. The other show methods clone effects
 * under this object, and clearEffect destroys every child at once.
 */
using UnityEngine;
using System.Collections.Generic;

using Holoville.HOTween.Core;
using Holoville.HOTween;

using pdata = cs_player_self_data;


public class cs_slot_prize_manager_ragnarok : cs_slot_prize_manager
{
	// prize generic name is ( prize[mark] ex. prize0, prize1 )


	private int[] slots_result_data_first;
	/// <summary>
	/// Animators under the free-spin wild layer, in hierarchy order; createFreeSpinWildsAni fills
	/// it, hideFreeSpinWildsAni clears it, and setFreeSpinWildsAni indexes it by id.
	/// </summary>
	private Animator[] ani;
	/// <summary>
	/// Animator of the most recent showGunFx clone, signalled by dissGunFx.
	/// </summary>
	private Animator _fx_gun;

	/// <summary>
	/// Templates cached by saveOtherShow; prize99 serves as the shared effect template for most
	/// show methods.
	/// </summary>
	private GameObject _prize_effect;
	private GameObject _prize_boy;
	private GameObject _prize_gun;
	private GameObject _fx_bullet;
	private GameObject _fx_gun_p;
	private GameObject _fx_gun_g;
	private GameObject _fx_gun_o;
	private GameObject _fx_end;


	/// <summary>
	/// Each Find expects the named child under prize_object; a missing one makes .gameObject throw
	/// before its field is set.
	/// </summary>
	public override void saveOtherShow()
	{
		GameObject prize_object = GameObject.Find( "prize_object" );
		_prize_effect = ( GameObject )prize_object.transform.Find( string.Format( "prize{0}", 99 ) ).gameObject;
		_prize_boy = ( GameObject )prize_object.transform.Find( string.Format( "boyCorssOver" ) ).gameObject;
		_prize_gun = ( GameObject )prize_object.transform.Find( string.Format( "fx_gun" ) ).gameObject;
		_fx_bullet = ( GameObject )prize_object.transform.Find( string.Format( "fx_bullet_list" ) ).gameObject;
		_fx_gun_p = ( GameObject )prize_object.transform.Find( string.Format( "fx_gun_p_bg" ) ).gameObject;
		_fx_gun_g = ( GameObject )prize_object.transform.Find( string.Format( "fx_gun_g_bg" ) ).gameObject;
		_fx_gun_o = ( GameObject )prize_object.transform.Find( string.Format( "fx_gun_o_bg" ) ).gameObject;
		_fx_end = ( GameObject )prize_object.transform.Find( string.Format( "icon_end" ) ).gameObject;

	}



	/// <summary>
	/// Bonus wins take priority over scatter wins, and scatter wins over line wins; if none
	/// applies, _prize_layer keeps its previous value.
	/// </summary>
	public override void registerPrizeLayer( cs_slots_result_data slots_result_data, int seatId )
	{
		// Kept for creatPrizeLayer, which checks each position's first-result symbol against 2 to
		// swap a wild prefab's animation child.
		slots_result_data_first = null;
		slots_result_data_first = slots_result_data.source_symbol_types_first;

		// The reel prize list is built only when the machine config sets earlyPlaySymbol.
		if ( cs_main.getInstance.getCsGc.getMachineConfig.earlyPlaySymbol != null )
		{
			_reel_prize_list = new GameObject[slots_result_data.source_symbol_types.Length];
			_reel_prize_list = creatReelPrizeLayer( slots_result_data.source_symbol_types );
		}

		if ( slots_result_data.bonus )
		{
			SlotsWinBonusData bonus_data = slots_result_data.win_bonus_data;

			_prize_layer = new GameObject[1];
			// Symbol 2 gets no looping effects, since createPrizeEffect only handles symbols 0 and
			// 1.
			_prize_layer[0] = creatPrizeLayer( bonus_data.loc.Length, 2/*bonus*/, bonus_data.loc );
		}
		else if ( slots_result_data.scatter )
		{
			SlotsWinScatterData scatter_data = slots_result_data.win_scatter_data;

			_prize_layer = new GameObject[1];
			_prize_layer[0] = creatPrizeLayer( scatter_data.loc.Length, 1/*scatter*/, scatter_data.loc );
		}
		else if ( slots_result_data.win_line_number > 0 )
		{
			// One slot more than there are lines. The loop fills only the first win_line_number
			// slots, and createFreeSpinWildsAni later writes into the last one.
			_prize_layer = new GameObject[slots_result_data.win_line_number + 1];
			List<int> hideIconIds = null;

			for ( int i = 0; i < slots_result_data.win_line_number; ++i )
			{
				// nowRandom advances by a random step on each line, usually 1 to 3, so consecutive
				// lines tend to pick different generic prefabs through nowRandom % 4. For example,
				// from 5 a Random.value of 0.7 gives 5 + 2 + 1 = 8.
				nowRandom = nowRandom + Mathf.FloorToInt( Random.value * 3f ) + 1;
				SlotsWinLineData line_data = slots_result_data.win_line_datas[i];
				// Symbol ids are one higher than prefab indices, so win_symbol 1 maps to prefab 0.
				_prize_layer[i] = creatPrizeLayer( line_data.win_symbol_number, ( int )line_data.win_symbol - 1, line_data.win_locIDs, slots_result_data.source_symbol_types, false, hideIconIds );
			}
		}
	}



	/// <summary>
	/// Builds one holder under this object at z -20, with a prize clone at each of the first
	/// symbol_number positions in locIDs. It then adds effects and returns the holder inactive, so
	/// the caller decides when to show it.
	/// </summary>
	protected override GameObject creatPrizeLayer( int symbol_number, int symbol, int[] locIDs,
		int[] source_symbol_types = null, bool isMatch3 = false, List<int> hideIconIds = null )
	{
		GameObject _empty_object = new GameObject();
		_empty_object.transform.parent = gameObject.transform;
		_empty_object.transform.localScale = Vector3.one;
		_empty_object.transform.localPosition = new Vector3( 0, 0, -20 );


		for ( int i = 0; i < symbol_number; ++i )
		{
			// Positions listed in hideIconIds get no prize clone.
			if ( hideIconIds != null )
			{
				if ( hideIconIds.Contains( locIDs[i] ) )
				{
					continue;
				}
			}
			GameObject goBuf = null;
			bool isCommonPrefab = false;
			int indexPrefab;
			// Without per-position types, every position uses the given symbol. Symbols 0 to 2 map
			// straight to prefabs 0 to 2, and any higher symbol maps to a generic prefab from 3 to
			// 6 chosen by nowRandom; for example, nowRandom 9 gives 3 + 1 = 4.
			if ( source_symbol_types == null )
			{
				if ( symbol > 2 )
				{ // generic   
					indexPrefab = 3 + ( nowRandom % 4 );
				}
				else
				{
					indexPrefab = symbol;
				}
			}
			else
			{
				// With per-position types, the prefab comes from the symbol actually at that
				// position. A type above 3 uses its common prefab when _prize_buffer_common has
				// one, and otherwise a random generic index as above.
				indexPrefab = source_symbol_types[locIDs[i]] - 1;
				if ( indexPrefab > 2 )
				{ // generic 
					if ( _prize_buffer_common != null && _prize_buffer_common.ContainsKey( indexPrefab ) )
					{
						isCommonPrefab = true;
					}
					else
					{
						indexPrefab = 3 + ( nowRandom % 4 );
					}
				}
			}


			if ( isCommonPrefab )
			{
				goBuf = GameObject.Instantiate( _prize_buffer_common[indexPrefab] ) as GameObject;
			}
			else if ( _prize_buffer != null )
			{
				if ( indexPrefab < _prize_buffer.Length )
				{
					goBuf = GameObject.Instantiate( _prize_buffer[indexPrefab] ) as GameObject;
				}
			}

			// A missing prefab abandons the whole layer: the method returns null and leaves the
			// partly filled holder under this object, without effects.
			if ( goBuf == null )
			{
				return null;
			}
			goBuf.transform.parent = _empty_object.transform;
			goBuf.transform.localScale = Vector3.one;
			// locIDs index _prize_position, so every id must lie within that array.
			goBuf.transform.localPosition = _prize_position[locIDs[i]];
			goBuf.SetActive( true );


			// For higher symbols, the clone's first child is handled in one of two ways. A
			// wild_ani node is switched from child 0 to child 1 when the prefab index is 0 and the
			// first result had symbol 2 at this position. Any other node has its own first child's
			// IconSprite set to the symbol's frame.
			if ( symbol > 2 )
			{
				if ( goBuf.transform.childCount > 0 )
				{
					string str = goBuf.transform.GetChild( 0 ).name;
					if ( str.Equals( "wild_ani" ) )
					{
						if ( indexPrefab == 0 && slots_result_data_first != null )
						{
							//wild
							if ( slots_result_data_first[locIDs[i]] == 2 )
							{
								goBuf.transform.GetChild( 0 ).gameObject.SetActive( false );
								goBuf.transform.GetChild( 1 ).gameObject.SetActive( true );
							}
						}
					}
					if ( goBuf.transform.GetChild( 0 ) != null && !str.Equals( "wild_ani" ) )
					{
						GameObject goChild = goBuf.transform.GetChild( 0 ).gameObject;
						if ( goChild.transform.GetChild( 0 ) != null )
						{
							GameObject goGGGChild = goChild.transform.GetChild( 0 ).gameObject;
							IconSprite iconSp = ( IconSprite )goGGGChild.GetComponent( "IconSprite" );
							iconSp.SetFrame( symbol );
						}
					}
				}
			}
			// Symbol 0 goes through the same wild swap and frame setting as the higher symbols;
			// symbols 1 and 2 skip both.
			if ( symbol == 0 )
			{
				if ( goBuf.transform.childCount > 0 )
				{
					string str = goBuf.transform.GetChild( 0 ).name;
					if ( str.Equals( "wild_ani" ) )
					{
						if ( indexPrefab == 0 && slots_result_data_first != null )
						{
							//wild
							if ( slots_result_data_first[locIDs[i]] == 2 )
							{
								goBuf.transform.GetChild( 0 ).gameObject.SetActive( false );
								goBuf.transform.GetChild( 1 ).gameObject.SetActive( true );
							}
						}
					}
					if ( goBuf.transform.GetChild( 0 ) != null && !str.Equals( "wild_ani" ) )
					{
						GameObject goChild = goBuf.transform.GetChild( 0 ).gameObject;
						if ( goChild.transform.GetChild( 0 ) != null )
						{
							GameObject goGGGChild = goChild.transform.GetChild( 0 ).gameObject;
							IconSprite iconSp = ( IconSprite )goGGGChild.GetComponent( "IconSprite" );
							iconSp.SetFrame( symbol );
						}
					}
				}
			}
		}
		// Effects are added for every entry in locIDs, hidden positions included, and only for
		// symbol 0 and 1 layers.
		createPrizeEffect( _empty_object, locIDs, symbol );
		_empty_object.SetActive( false );
		return _empty_object;
	}

	/// <summary>
	/// Builds the free-spin wild layer from the given positions with symbol 1, so each position
	/// gets a prize clone and a looping effect. The layer goes into the last _prize_layer slot,
	/// replacing whatever was there.
	/// </summary>
	public void createFreeSpinWildsAni( List<int> data )
	{
		// With no earlier layers, a one-slot array is created to hold this layer.
		if ( _prize_layer == null )
		{
			_prize_layer = new GameObject[1];

		}

		int[] _locID = new int[data.Count];
		for ( int i = 0; i < _locID.Length; i++ )
		{
			_locID[i] = data[i];
		}
		_prize_layer[_prize_layer.Length - 1] = creatPrizeLayer( _locID.Length, 1, _locID );
		// The layer is active only while its Animators are collected, because
		// GetComponentsInChildren without an argument skips inactive objects.
		_prize_layer[_prize_layer.Length - 1].SetActive( true );
		ani = _prize_layer[_prize_layer.Length - 1].GetComponentsInChildren<Animator>();
		_prize_layer[_prize_layer.Length - 1].SetActive( false );
	}

	/// <summary>
	/// Clones the effect template at each position and starts its looping fx_cycle state; symbols
	/// above 1 get nothing.
	/// </summary>
	private void createPrizeEffect( GameObject _empty_object, int[] locIDs, int targetSymbol )
	{
		if ( targetSymbol > 1 )
		{ return; }
		for ( int j = 0; j < locIDs.Length; j++ )
		{
			GameObject goBuf = null;
			goBuf = GameObject.Instantiate( _prize_effect ) as GameObject;
			goBuf.transform.parent = _empty_object.transform;
			goBuf.transform.localScale = Vector3.one;
			goBuf.transform.localPosition = _prize_position[locIDs[j]];
			Animator _ani = goBuf.transform.GetComponent<Animator>();
			goBuf.SetActive( true );
			_ani.Play( "fx_cycle" );
		}
	}

	public void setFreeSpinWildsAni( int id, int which )
	{
		// The layer is shown even when ani is null, before the early return.
		_prize_layer[_prize_layer.Length - 1].SetActive( true );
		if ( ani == null )
		{
			return;
		}
		// Values 108, 109 and 110 select prize3, prize4 and prize0; any other value plays prize1.
		switch ( which )
		{
			case 108:
				ani[id].Play( "prize3" );
				break;
			case 109:
				ani[id].Play( "prize4" );
				break;
			case 110:
				ani[id].Play( "prize0" );
				break;
			default:
				ani[id].Play( "prize1" );
				break;
		}
		// The Animator is disabled right after Play; showAllWildsAni re-enables every Animator in
		// ani.
		ani[id].enabled = false;
	}

	public void showAllWildsAni()
	{
		if ( ani == null )
		{
			return;
		}
		for ( int i = 0; i < ani.Length; i++ )
		{
			ani[i].enabled = true;
		}
		_prize_layer[_prize_layer.Length - 1].SetActive( true );
	}

	/// <summary>
	/// Clearing ani makes later setFreeSpinWildsAni and showAllWildsAni calls skip their animation
	/// work until createFreeSpinWildsAni runs again.
	/// </summary>
	public void hideFreeSpinWildsAni()
	{

		ani = null;
		_prize_layer[_prize_layer.Length - 1].SetActive( false );
	}

	/// <summary>
	/// Clones the effect template at one position and plays an effect chosen by type. The clone
	/// stays under this object until clearEffect.
	/// </summary>
	public void showFreeSpinWildsEffect( int loc, int effect_type, bool isPlayer )
	{
		GameObject goBuf = null;
		goBuf = GameObject.Instantiate( _prize_effect ) as GameObject;
		goBuf.transform.parent = gameObject.transform;
		goBuf.transform.localScale = Vector3.one;
		goBuf.transform.localPosition = _prize_position[loc];
		Animator _ani = goBuf.transform.GetComponent<Animator>();
		GameObject _child = null;
		goBuf.SetActive( true );
		// Effects for anyone other than the player always take the default fx_bomb branch.
		if ( !isPlayer )
		{
			effect_type = 1;
		}
		// Values 108, 109 and 110 start the particle system on a named child of the clone; any
		// other value plays the fx_bomb Animator state.
		switch ( effect_type )
		{
			case 108:
				_child = goBuf.transform.Find( "i003_01" ).gameObject;
				_child.GetComponent<ParticleSystem>().Play();
				break;
			case 109:
				_child = goBuf.transform.Find( "i004_01/fx" ).gameObject;
				_child.GetComponent<ParticleSystem>().Play();

				break;
			case 110:
				_child = goBuf.transform.Find( "i002_01" ).gameObject;
				_child.GetComponent<ParticleSystem>().Play();

				break;
			default:
				_ani.Play( "fx_bomb" );
				break;
		}
	}

	/// <summary>
	/// loc % 3 picks one of three shot animations; for example, loc 4 gives 1 and plays fx_shot2.
	/// </summary>
	public void showShotEffect( int loc )
	{
		GameObject _empty_object = new GameObject();
		_empty_object.transform.parent = gameObject.transform;
		_empty_object.transform.localScale = Vector3.one;
		_empty_object.transform.localPosition = _prize_position[loc];
		GameObject goBuf = null;
		goBuf = GameObject.Instantiate( _prize_effect ) as GameObject;
		goBuf.transform.parent = _empty_object.transform;
		goBuf.transform.localScale = Vector3.one;
		goBuf.transform.localPosition = Vector3.zero;
		Animator _ani = goBuf.transform.GetComponent<Animator>();
		GameObject _child = goBuf.transform.Find( "i001_01" ).gameObject;
		goBuf.SetActive( true );
		if ( loc % 3 == 0 )
		{
			_child.SetActive( true );
			_ani.Play( "fx_shot" );

		}
		if ( loc % 3 == 1 )
		{
			_child.SetActive( true );
			_ani.Play( "fx_shot2" );

		}
		if ( loc % 3 == 2 )
		{
			_child.SetActive( true );
			_ani.Play( "fx_shot3" );
		}
	}

	/// <summary>
	/// Works like the single-argument overload and also sets the target square's height by loc % 3.
	/// Outside free spins, it flattens the square to 0.45 of its height.
	/// </summary>
	public void showShotEffect( int loc, bool isFreeSpin )
	{
		GameObject _empty_object = new GameObject();
		_empty_object.transform.parent = gameObject.transform;
		_empty_object.transform.localScale = Vector3.one;
		_empty_object.transform.localPosition = _prize_position[loc];
		GameObject goBuf = null;
		goBuf = GameObject.Instantiate( _prize_effect ) as GameObject;
		goBuf.transform.parent = _empty_object.transform;
		goBuf.transform.localScale = Vector3.one;
		goBuf.transform.localPosition = Vector3.zero;
		Animator _ani = goBuf.transform.GetComponent<Animator>();
		GameObject _child = goBuf.transform.Find( "i001_01" ).gameObject;
		GameObject _square = _child.transform.Find( "target" ).gameObject;
		GameObject _scale = _square.transform.Find( "square" ).gameObject;
		goBuf.SetActive( true );
		if ( isFreeSpin )
		{ }
		else
		{
			_scale.transform.localScale = new Vector3( 1, 0.45f, 1 );
		}
		// Heights are 125, 250 and 375 outside free spins and 200, 325 and 445 in free spins,
		// keeping the child's x and z. For example, loc 5 in a free spin gives index 2 and y 445.
		if ( loc % 3 == 0 )
		{
			if ( isFreeSpin )
			{
				_square.transform.localPosition = new Vector3( _child.transform.localPosition.x, 200, _child.transform.localPosition.z );
			}
			else
			{
				_square.transform.localPosition = new Vector3( _child.transform.localPosition.x, 125, _child.transform.localPosition.z );
			}
			_child.SetActive( true );
			_ani.Play( "fx_shot" );

		}
		if ( loc % 3 == 1 )
		{
			if ( isFreeSpin )
			{
				_square.transform.localPosition = new Vector3( _child.transform.localPosition.x, 325, _child.transform.localPosition.z );
			}
			else
			{
				_square.transform.localPosition = new Vector3( _child.transform.localPosition.x, 250, _child.transform.localPosition.z );
			}
			_child.SetActive( true );
			_ani.Play( "fx_shot2" );
		}
		if ( loc % 3 == 2 )
		{
			if ( isFreeSpin )
			{
				_square.transform.localPosition = new Vector3( _child.transform.localPosition.x, 445, _child.transform.localPosition.z );
			}
			else
			{
				_square.transform.localPosition = new Vector3( _child.transform.localPosition.x, 375, _child.transform.localPosition.z );
			}
			_child.SetActive( true );
			_ani.Play( "fx_shot3" );
		}
	}

	/// <summary>
	/// Places the end icon clone at 0.8 scale, 65 units below the position of loc.
	/// </summary>
	public void showEndIconAni( int loc, bool isFreeSpin )
	{
		GameObject _empty_object = new GameObject();
		_empty_object.transform.parent = gameObject.transform;
		_empty_object.transform.localScale = new Vector3( 0.8f, 0.8f, 1f );
		_empty_object.transform.localPosition = new Vector3( _prize_position[loc].x, _prize_position[loc].y - 65, _prize_position[loc].z );
		GameObject goBuf = null;
		goBuf = GameObject.Instantiate( _fx_end ) as GameObject;
		goBuf.transform.parent = _empty_object.transform;
		goBuf.transform.localScale = Vector3.one;
		goBuf.transform.localPosition = Vector3.zero;
		goBuf.SetActive( true );
	}

	/// <summary>
	/// Plays the i005_01 particle system at the holder's origin under this object, not at a reel
	/// position.
	/// </summary>
	public void showLastIconEffect( int loc, bool isFreeSpin )
	{
		GameObject _empty_object = new GameObject();
		_empty_object.transform.parent = gameObject.transform;
		_empty_object.transform.localScale = Vector3.one;
		_empty_object.transform.localPosition = Vector3.zero;
		GameObject goBuf = null;
		goBuf = GameObject.Instantiate( _prize_effect ) as GameObject;
		goBuf.transform.parent = _empty_object.transform;
		goBuf.transform.localScale = Vector3.one;
		goBuf.transform.localPosition = Vector3.zero;
		goBuf.SetActive( true );
		Animator _ani = goBuf.transform.GetComponent<Animator>();
		GameObject _child1 = goBuf.transform.Find( "i005_01" ).gameObject;
		_child1.GetComponent<ParticleSystem>().Play();
	}

	/// <summary>
	/// The holder goes 20 units lower in z for the cycle light and, in free spins only, 70 units
	/// higher in y for other lights.
	/// </summary>
	public void showUpIconEffect( Vector3 loc, string light_name, bool isFreeSpin = false )
	{
		GameObject _child = null;

		GameObject _empty_object = new GameObject();
		_empty_object.transform.parent = gameObject.transform;
		_empty_object.transform.localScale = Vector3.one;
		if ( isFreeSpin )
		{
			if ( light_name.Equals( "cycle" ) )
			{
				_empty_object.transform.localPosition = new Vector3( loc.x, loc.y, loc.z - 20 );

			}
			else
			{
				_empty_object.transform.localPosition = new Vector3( loc.x, loc.y + 70, loc.z );

			}
		}
		else
		{
			if ( light_name.Equals( "cycle" ) )
			{
				_empty_object.transform.localPosition = new Vector3( loc.x, loc.y, loc.z - 20 );
			}
			else
			{
				_empty_object.transform.localPosition = new Vector3( loc.x, loc.y, loc.z );
			}
		}
		_child = GameObject.Instantiate( _prize_effect ) as GameObject;
		_child.transform.parent = _empty_object.transform;
		_child.transform.localScale = Vector3.one;
		_child.transform.localPosition = Vector3.zero;
		Animator _iconAni = _child.transform.GetComponent<Animator>();
		_child.SetActive( true );

		// The state name is built from light_name: cycle plays fx_cycle, or fx_cycle_freegame in
		// free spins.
		if ( isFreeSpin )
		{
			_iconAni.Play( "fx_" + light_name + "_freegame" );
		}
		else
		{
			_iconAni.Play( "fx_" + light_name );
		}
	}

	public void showUpIconAni( Vector3 loc, int type, float hero_time )
	{
		GameObject _child = null;

		GameObject _empty_object = new GameObject();
		_empty_object.transform.parent = gameObject.transform;
		_empty_object.transform.localScale = Vector3.one;
		_empty_object.transform.localPosition = new Vector3( loc.x, loc.y, loc.z - 10 );

		GameObject _script = null;
		// Type 108 clones the g template, 109 the p template and 110 the o template; any other
		// type falls back to g.
		switch ( type )
		{
			case 108:
				_script = _fx_gun_g;
				break;
			case 109:
				_script = _fx_gun_p;
				break;
			case 110:
				_script = _fx_gun_o;
				break;
			default:
				_script = _fx_gun_g;
				break;

		}
		_child = GameObject.Instantiate( _script ) as GameObject;
		_child.transform.parent = _empty_object.transform;
		_child.transform.localScale = Vector3.one;
		_child.transform.localPosition = new Vector3( 0, 0, -20 );
		_child.SetActive( true );

		Transform hero = _child.transform.Find( "hero" );
		if ( hero != null )
		{
			hero.gameObject.GetComponent<Animator>().Play( "bat_atk" );
		}
		// Only the clone is destroyed after hero_time seconds; its empty holder stays until
		// clearEffect.
		float d = hero_time;
		GameObject.Destroy( _child, d );
	}

	/// <summary>
	/// Clones the template at a fixed spot and passes the four states to its Animator as integer
	/// parameters, with pass reset to false.
	/// </summary>
	public void showBoyCorssOver( int stateA, int stateB, int stateC, int stateLoop )
	{
		GameObject _child = null;
		_child = GameObject.Instantiate( _prize_boy ) as GameObject;
		_child.transform.parent = gameObject.transform;
		_child.transform.localScale = Vector3.one;
		_child.transform.localPosition = new Vector3( 390, -130, -20 );
		Animator _boyAni = _child.transform.GetComponent<Animator>();
		_child.SetActive( true );
		_boyAni.SetInteger( "stateA", stateA );
		_boyAni.SetInteger( "stateB", stateB );
		_boyAni.SetInteger( "stateC", stateC );
		_boyAni.SetInteger( "stateLoop", stateLoop );
		_boyAni.SetBool( "pass", false );
	}

	public void showGunFx( string type )
	{
		string _str = string.Empty;
		GameObject loop = null;
		loop = GameObject.Instantiate( _prize_gun ) as GameObject;
		loop.transform.parent = gameObject.transform;
		loop.transform.localScale = new Vector3( 1.3f, 1.3f, 1f );
		Animator _gunAni = loop.transform.GetComponent<Animator>();
		// typeG, typeO and typeP each play their own state at z -20, -22 and -24; any other string
		// behaves like typeG.
		switch ( type )
		{
			case "typeG":
				_str = "fx_G";
				loop.transform.localPosition = new Vector3( 415, 40, -20 );
				break;
			case "typeO":
				_str = "fx_O";
				loop.transform.localPosition = new Vector3( 415, 40, -22 );
				break;
			case "typeP":
				_str = "fx_P";
				loop.transform.localPosition = new Vector3( 415, 40, -24 );
				break;
			default:
				_str = "fx_G";
				loop.transform.localPosition = new Vector3( 415, 40, -20 );
				break;
		}
		loop.SetActive( true );
		_gunAni.Play( _str );
		// Only the newest clone's Animator is kept, so dissGunFx affects that clone alone.
		_fx_gun = null;
		_fx_gun = _gunAni;
	}

	/// <summary>
	/// Must follow showGunFx, because _fx_gun is null before the first call.
	/// </summary>
	public void dissGunFx()
	{
		_fx_gun.SetBool( "pass", true );
	}

	/// <summary>
	/// Types 0, 1 and 2 play the G, O and P bullet states. The up and down Animators start
	/// disabled, and only type 2 turns them on.
	/// </summary>
	public void showRayLight( int type )
	{
		string _str = string.Empty;

		GameObject borbot = null;
		borbot = GameObject.Instantiate( _fx_bullet ) as GameObject;
		borbot.transform.parent = gameObject.transform;
		borbot.transform.localScale = Vector3.one;
		borbot.transform.localPosition = new Vector3( 265, -104, -20 );
		Animator _childAni = borbot.transform.Find( "fx_bullet" ).GetComponent<Animator>();
		Animator _childAniUp = borbot.transform.Find( "fx_bullet_up" ).GetComponent<Animator>();
		Animator _childAniDown = borbot.transform.Find( "fx_bullet_down" ).GetComponent<Animator>();
		_childAniUp.enabled = false;
		_childAniDown.enabled = false;
		borbot.SetActive( true );
		switch ( type )
		{
			case 0:
				_str = "fx_bullet_G";
				break;
			case 1:
				_str = "fx_bullet_O";
				break;
			case 2:
				_str = "fx_bullet_P";
				_childAniUp.enabled = true;
				_childAniDown.enabled = true;
				break;
			default:
				_str = "fx_bullet_G";
				break;
		}
		_childAni.Play( _str );
	}

	/// <summary>
	/// Destroys every child of this object, including prize layers and all effect holders. Unity
	/// carries out Destroy at the end of the frame, so the objects remain until then.
	/// </summary>
	public void clearEffect()
	{
		foreach ( Transform child in gameObject.transform )
			Destroy( child.gameObject );
	}
}
