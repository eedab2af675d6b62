/*
 * Prepares the prize prefabs used for win display on this reel machine and drives a small icon
 * bonus popup. Start fills _prize_buffer with seven templates and loads the big-win coin effect
 * prefab into _effect_coin_org. initIconBonus must run before showIconBonus: it wraps a popup
 * object. Each show pops the popup's multiplier, slides it away, fades every sprite and then
 * resets the popup for reuse.
 */
using UnityEngine;

using Holoville.HOTween.Core;
using Holoville.HOTween;

using pdata = cs_player_self_data;


public class cs_slot_prize_manager_paylinemag : cs_slot_prize_manager
{
	class IconBonus
	{
		private GameObject _go;

		private GameObject _rate;
		private GameObject _icon;
		private PackedSprite _iconPs;

		private PackedSprite[] psGroup;

		// Use this for initialization
		public IconBonus()
		{
		}

		/// <summary>
		/// Expects children named x2 and icon. The popup starts hidden, and the sprite list
		/// includes inactive children so that all of them fade together.
		/// </summary>
		public void init( GameObject go )
		{
			_go = go;

			_rate = (GameObject)go.transform.Find( "x2" ).gameObject;
			_icon = (GameObject)go.transform.Find( "icon" ).gameObject;
			_iconPs = _icon.GetComponent<PackedSprite>();

			_go.SetActive( false );
			_go.transform.localScale = new Vector3( 1.3f, 1.4f, 1.3f );


			psGroup = _go.GetComponentsInChildren<PackedSprite>( true );
		}


		public void show( int iconIndex )
		{
			_go.SetActive( true );
			_iconPs.PlayAnim( 0, iconIndex );

			_rate.transform.localScale = Vector3.one;


			// The multiplier grows to 2x in 0.25 s and shrinks back in 0.25 s; the slide below
			// waits for that 0.5 s to finish and then lasts 1 s.
			Sequence s = new Sequence( new SequenceParms().AutoKill( true ) );
			s.Append( HOTween.To( _rate.transform, 0.25f, new TweenParms().Prop( "localScale", new Vector3( 2f, 2f, 2f ) ).Ease( EaseType.Linear ) ) );
			s.Append( HOTween.To( _rate.transform, 0.25f, new TweenParms().Prop( "localScale", Vector3.one ).Ease( EaseType.EaseInQuart ) ) );
			s.Play();


			TweenParms parms;
			float tweenTime = 0.5f;

			parms = new TweenParms();
			parms.Delay( 0.5f );
			parms.Prop( "localPosition", new Vector3( 260f, -180f, -10f ) );
			parms.Ease( EaseType.EaseInOutCubic );
			HOTween.To( _rate.transform, 1f, parms );


			// One parms object is shared by every sprite tween, so each sprite fades to alpha 0
			// over 0.5 s after a 1 s delay, and each one calls cb_reset when done.
			parms = new TweenParms();
			parms.Delay( 1f );
			parms.Prop( "Color", new Color( 1f, 1f, 1f, 0f ) );
			parms.Ease( EaseType.Linear );
			parms.OnComplete( cb_reset );

			for ( int i = 0; i < psGroup.Length; ++i )
			{
				HOTween.To( psGroup[i], tweenTime, parms );
			}

		}

		/// <summary>
		/// Hides the popup and restores the multiplier position and full sprite alpha, so the next
		/// show starts from the same state.
		/// </summary>
		public void cb_reset()
		{

			_go.SetActive( false );
			_go.transform.localScale = new Vector3( 1.3f, 1.5f, 1.3f );

			_rate.transform.localPosition = new Vector3( 78.7f, -3.7f, -10f );
			for ( int i = 0; i < psGroup.Length; ++i )
			{
				psGroup[i].Color = new Color( 1f, 1f, 1f, 1f );
			}
		}
	}


	// prize generic name is ( prize[mark] ex. prize0, prize1 )



	private IconBonus _iconBonus;

	// Use this for initialization
	void Start()
	{
		#region set data

		int kind = ( int )cs_player_self_data.getInstance.table_Info.getBetID();
		int slot = cs_xml_data.getInstance.getSlotID( kind );


		int buffer = 1;





		GameObject prize_genericObject = null;

		// Seven prize slots: indices 0 to 2 come from prize_object, 3 to 6 from
		// prize_generic_object.
		buffer = 7;
		prize_genericObject = GameObject.Find( "prize_generic_object" );
		if ( prize_genericObject == null )
		{
			Debug.LogError( "prize_generic_object is null" );
			return;
		}

		_prize_buffer = new GameObject[buffer];




		GameObject comPrizeObject = GameObject.Find( "prize_object" );
		if ( comPrizeObject == null )
		{
			Debug.LogError( "prize_object is null" );
			return;
		}

		for ( int i = 0; i < buffer; i++ )
		{
			GameObject tempBuffer = null;

			if ( i < 3 )
			{
				tempBuffer = ( GameObject )comPrizeObject.transform.Find( string.Format( "prize{0}", i ) ).gameObject;
			}
			else
			{
				tempBuffer = ( GameObject )prize_genericObject.transform.Find( string.Format( "prize{0}", i ) ).gameObject;
			}

			_prize_buffer[i] = tempBuffer;
			if ( tempBuffer == null )
			{
				// A missing slot is logged, tagged generic for indices 3 and up, and the loop goes
				// on to the next slot.
				Debug.LogError( string.Format( "prize {0} is null : {1} ", ( ( i < 3 ) ? ( string.Empty ) : ( "generic" ) ), i ) );
			}
		}

		string paths = "_prefab/sm2/inGame/other_game_big_win";
		_effect_coin_org = ResourcesBundleLoader.Load( paths, typeof( GameObject ) ) as GameObject;
		#endregion
	}





	public void initIconBonus( GameObject go )
	{
		_iconBonus = new IconBonus();
		_iconBonus.init( go );
	}

	public void showIconBonus( int index )
	{
		_iconBonus.show( index );
	}


	public void hideIconBonus()
	{
	}
}
