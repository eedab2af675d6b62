/*
 * Spawns, shows and removes prize effect objects over a grid of plates. Start collects the
 * width×height plates and the "slot_prize_manager" parent, and init collects templates named
 * effect0, effect1 and so on from a "prize_effect" object. The create methods clone a template by
 * type, place it at a plate, hide it, and record it keyed by plate index and type. showEffect
 * activates and plays the first matching record, and the destroy methods remove records. Creating
 * needs both Start and init to have run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TMPro;

public class cs_classic_effect : MonoBehaviour {

	/// <summary>
	/// Templates indexed by type, filled by name, so child i must be named "effect" + i or the Find
	/// lookup fails.
	/// </summary>
	GameObject 	[]						_prize_effect_sub;
	GameObject 							_prize_effect;
	public GameObject 					[]_anchorPoint;
	GameObject							_effect_set_target;

	/// <summary>
	/// Plate count is width×height; 3×3 gives nine anchors, plate_0 to plate_8.
	/// </summary>
	public int							_width			= 3;
	public int							_height			= 3;

	bool  								_isInit			= false;
	public bool							IsInit {
		set{ _isInit = value; }
		get { return _isInit; }
	}
	/// <summary>
	/// createEffect can add duplicate plate/type pairs; show and destroy only act on the first
	/// match.
	/// </summary>
	List<EffectData> 					_effect_container = new List<EffectData>();
	
	public struct EffectData {
		/// <summary>
		/// Chaining to this() lets the struct's auto-properties be assigned in the constructor.
		/// </summary>
		public EffectData (int markValue, int typeValue, GameObject elementValue) : this() {
			Mark = markValue;
			Type = typeValue;
			Element = elementValue;
		}
		public int Mark { get; private  set; }
		public int Type { get; private  set; }
		public GameObject Element { get; private  set; }
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	// (共通関数)Unity3D
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	// Use this for initialization
	void Start () {
		// Replaces any array set in the Inspector.
		_anchorPoint = new GameObject[_width*_height];
		for(int n=0; n<_anchorPoint.Length; n++){
			_anchorPoint[n] = this.gameObject.transform.Find("plate_"+n).gameObject;
		}
		_effect_set_target = this.gameObject.transform.Find("slot_prize_manager").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	// function
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void init() {
		_prize_effect = GameObject.Find ("prize_effect");
		// Leaves IsInit false when the object is missing.
		if ( _prize_effect == null ) {
			Debug.LogError ("prize_effect is null");
			return;
		}
		var intChildCount = _prize_effect.transform.childCount;	
		_prize_effect_sub = new GameObject[intChildCount];
		for ( int i = 0 ; i < intChildCount ; i ++ ) {
			GameObject objectElement = null;
			objectElement = _prize_effect.transform.Find(string.Format("effect{0}", i)).gameObject;
			_prize_effect_sub[ i ] = objectElement;
		}
		_isInit = true;
	}
	public void createEffect(int target, int type) {
		GameObject obj;
		// type indexes the templates and target indexes the anchors; an out-of-range value throws.
		obj = (GameObject)Instantiate(_prize_effect_sub[type]);
		obj.transform.parent = _effect_set_target.transform;
		obj.transform.localScale = _prize_effect_sub[type].transform.localScale;
		// Copies the plate's local x/y and keeps the clone's own z; this only lines up while the
		// plates and slot_prize_manager share a local frame.
		obj.transform.localPosition =new Vector3(_anchorPoint[target].transform.localPosition.x, _anchorPoint[target].transform.localPosition.y, obj.transform.localPosition.z);
		// Stays hidden until showEffect finds it.
		obj.SetActive( false );
		_effect_container.Add ( new EffectData(target, type, obj) );
	}
	public void createSingleEffect(int target, int type) {
		bool isExistObj = false;
		GameObject obj;
		
		// Unlike createEffect, this does nothing if that plate already has an effect of this type.
		isExistObj = checkObjIsAlive(target, _effect_container,  type);
		if ( isExistObj ) {
			return;
		}
		
		obj = (GameObject)Instantiate(_prize_effect_sub[type]);
		obj.transform.parent = _effect_set_target.transform;
		obj.transform.localScale = _prize_effect_sub[type].transform.localScale;
		obj.transform.localPosition =new Vector3(_anchorPoint[target].transform.localPosition.x, _anchorPoint[target].transform.localPosition.y, obj.transform.localPosition.z);
		obj.SetActive( false );
		_effect_container.Add ( new EffectData(target, type, obj) );
	}
	public void showEffect( int target, int type ){
		showAndCheckElementActive( target, _effect_container, type );
	}
	public void destroyEffect(int target, int type) {
		checkObjDestroy(target, _effect_container, type);
	}
	
	public void destroyAllEffect() {
			foreach ( EffectData stcData in _effect_container ) {
				GameObject.Destroy( stcData.Element );
			}
			// Clearing after destroying keeps the list from holding destroyed objects.
			_effect_container.Clear( );
	}
			
	private void showAndCheckElementActive( int 											obj_target, 
										 	List<EffectData> 								obj_data, 
										 	int 											obj_type ) {
		foreach ( EffectData stcData in obj_data ) {
			if ( stcData.Mark == obj_target ) {
				if ( stcData.Type == obj_type ) {
					GameObject objElement = stcData.Element;
					PackedSprite[] sprites = null;
					sprites = objElement.GetComponentsInChildren<PackedSprite>();
					if ( sprites != null ) {
						// Activates the object, then restarts the animation on each child sprite.
						objElement.SetActive( true );
						foreach ( PackedSprite s in sprites ) {
							s.PlayAnim( 0 );
						}
					}
					// Stops after the first matching record.
					return ;
				}
			}
		}
	}
	
	private void checkObjDestroy(int 										obj_target, 
								 List<EffectData>								obj_data,  
								 int 											obj_type ){

		// -1 means no match, so a missing pair is ignored.
		int delKey = -1;
		for ( int i = 0 ; i < obj_data.Count ; i ++ ) {
			if ( obj_data[i].Mark == obj_target ) {
				if ( obj_data[i].Type == obj_type ) {
					delKey = i;
					break;	
				}
			}
		}
		if ( delKey > -1 ) {
			GameObject.Destroy( obj_data[delKey].Element );
			// Removal happens after the search loop, so the list is never changed while it is
			// being scanned.
			obj_data.RemoveAt( delKey );
		}
	}
	
	private bool checkObjIsAlive( int 										obj_target, 
							 	  List<EffectData>							obj_data, 
							 	  int 										obj_type ){

		// Same search as checkObjDestroy, returning only whether a match exists.
		bool isExistObj = false;
		for ( int i = 0 ; i < obj_data.Count ; i ++ ) {
			if ( obj_data[i].Mark == obj_target ) {
				if ( obj_data[i].Type == obj_type ) {
					isExistObj = true;
					break;	
				}
			}
		}
		return isExistObj;
	}
}
