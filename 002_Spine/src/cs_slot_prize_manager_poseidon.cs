/*
 * Shows and removes two kinds of overlay for this slot: a full overlay cloned from the main slot's
 * fever object, and a numbered show object cloned from a child of the scene's prize_object. Each
 * clone is parented under this object and kept in a field so the matching hide method can destroy
 * it, and its PackedSprite animation starts on creation. showOtherShow clears any earlier show
 * object first, so at most one exists at a time.
 */
using UnityEngine;

using Holoville.HOTween.Core;
using Holoville.HOTween;

using pdata = cs_player_self_data;


public class cs_slot_prize_manager_poseidon : cs_slot_prize_manager
{
	private GameObject _obj_wildshow;

	public override void showOtherOverlay()
	{
		cs_g_assetbundle_manager __cs_am = cs_main.getInstance.getCsAM;
		_obj_overall = GameObject.Instantiate( cs_slot_main.getInstance.feverObject ) as GameObject;
		_obj_overall.transform.parent = gameObject.transform;
		_obj_overall.transform.localScale = new Vector3( 1f, 1f, 1f );
		_obj_overall.transform.localPosition = Vector3.zero;

		// Only the first child of the fever clone is animated, using animation index 0.
		GameObject play = _obj_overall.transform.GetChild( 0 ).gameObject;
		PackedSprite ps = ( PackedSprite )play.GetComponent( "PackedSprite" );
		ps.PlayAnim( 0 );
	}



	public override void hideOtherOverall()
	{
		if ( _obj_overall == null )
		{
			return;
		}

		GameObject.Destroy( _obj_overall );
		_obj_overall = null;
	}



	public override void showOtherShow( float col, int shownumber )
	{

		if ( _obj_wildshow != null )
		{
			hideOtherShow();
		}


		cs_g_assetbundle_manager __cs_am = cs_main.getInstance.getCsAM;

		GameObject prize_object = GameObject.Find( "prize_object" );

		GameObject goTemp = ( GameObject )prize_object.transform.Find( string.Format( "show{0}", shownumber ) ).gameObject;


		_obj_wildshow = GameObject.Instantiate( goTemp ) as GameObject;
		_obj_wildshow.transform.parent = gameObject.transform;
		_obj_wildshow.SetActive( true );
		_obj_wildshow.transform.localScale = new Vector3( 1f, 1f, 1f );

		// Show 1 sits 10 units further left than any other show number; all of them sit at y 310.
		if ( shownumber == 1 )
		{
			_obj_wildshow.transform.localPosition = new Vector3( -45f, 310f, 0 );
		}
		else
		{
			_obj_wildshow.transform.localPosition = new Vector3( -35f, 310f, 0 );
		}



		PackedSprite ps = ( PackedSprite )_obj_wildshow.GetComponent( "PackedSprite" );
		ps.PlayAnim( 1 );
	}

	public override void hideOtherShow()
	{
		if ( _obj_wildshow == null )
		{
			return;
		}

		GameObject.Destroy( _obj_wildshow );
		_obj_wildshow = null;
	}
}
