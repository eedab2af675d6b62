/*
 * Shows the end-of-tournament reward panel with a scripted HOTween animation. For a
 * TournamentReward the constructor unpacks rank, prizes and rates from the content list and
 * resolves the bonus rate, topic type and type id from XML. V_Create keeps only the decoration,
 * title and subtitle children that match those values, then builds a sequence. The sequence pops
 * the bonus badge and scrolls the prize, runs a lucky-star stage when the lucky-star rate exceeds
 * 1, takes a screenshot and finally reveals the share and close buttons. NorFillAmount and
 * StarFillAmount exist so HOTween can tween sprite fill amounts by property name.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;

/// <summary>
/// 用來處理獎勵的訊息跳出
/// </summary>
public class cs_ngui_message_getReward : cs_ngui_base
{
	/// <summary>
	/// Compared with _titleType, which holds content[0].
	/// </summary>
	private const int weeklyReward = 0;
	private const int tournamentReward = 1;
	//==================================================================
	//	public method
	//==================================================================
	public cs_ngui_message_getReward( RewardType type, System.Collections.ArrayList content )
		: base( true, false, null ) // 這個 msg 沒有自動關閉畫面的功能
	{
		_prefabName = "message/panel_message_getReward_new";
		
		_pixelPerfect = false;
		
		_type = type;
		
		// Other reward types store nothing here, so V_Create only binds the shared objects for
		// them, stops the win sounds and sets the order.
		if( _type == RewardType.TournamentReward )		// content: type,topicType,rank,startPrize,targetPrize,luckyStarRate,finalPrize
		{
			_titleType = (int)content[ 0 ];				// WEEKLY = 0;HOURLY = 1
			int topicType = (int)content[ 1 ];
			
			// Bonus rate, topic type and type id are all looked up from the same topicType value
			// taken from content[1].
			_bonusRate = cs_xml_data.getInstance.getTournamentBonusRate( topicType );		// TournamentBonusRate
			_rank = (int)content[ 2 ];
			_startPrize = (double)content[ 3 ];
			_targetPrize = (double)content[ 4 ];
			_luckyStarRate = (double)content[ 5 ];
			_finalPrize = (double)content[ 6 ];
			
			_topicType = cs_xml_data.getInstance.getTournamentTopicType( topicType );
			_type_id = cs_xml_data.getInstance.getTournamentType( topicType );
			if( GameConfig.DEBUG )
				Debug.Log( "message~~~~~~跳訊息: rank = " + _rank + "   ,加碼備率(bonusRate) = " + _bonusRate + "   ,_startPrize = " + _startPrize + "   ,_targetPrize = " + _targetPrize + "   ,_luckyStarRate = " + _luckyStarRate + "   ,_finalPrize = " + _finalPrize );
		}
	}
	
	/// <summary>
	/// The setter writes straight to the sprite, so it must not be used before
	/// _sprite_decMark_normal is bound in V_Create.
	/// </summary>
	public float NorFillAmount
	{
		get
		{
			return _norFillAmount;
		}
		set
		{
			_norFillAmount = value;
			_sprite_decMark_normal.GetComponent<UISprite>().fillAmount = _norFillAmount;
		}
	}
	
	public float StarFillAmount
	{
		get
		{
			return _starFillAmount;
		}
		set
		{
			_starFillAmount = value;
			_sprite_decMark_star.GetComponent<UISprite>().fillAmount = _starFillAmount;
		}
	}
	//==================================================================
	//	protected method
	//==================================================================
	protected override void V_Create()
	{
		_message = bindGameObject( "message" );
		_btn_share = bindGameObject( "message/button_share" );
		_btn_close = bindGameObject( "message/button_x" );
		_sprite_bonns = bindGameObject( "message/Sprite_bonus" );
		_sprite_bonns.SetActive( true );
		_sprite_background = bindGameObject( "SlicedSprite (black)" );
		
		if( _type == RewardType.TournamentReward )
		{
			// Share and close stay hidden until setShareBtnActive runs at the end of the sequence.
			_btn_share.SetActive( false );
			_btn_close.SetActive( false );
			
			//set title
			_sprite_titleGroup = bindGameObject( "message/Sprite_title/Title" );
			
			//set rank
			_label_rank = bindLabel( "message/Label_rank" );
			_label_rank.text = string.Format( GMethod.getLocalizeString("401"), _rank );
			
			//set prize
			_label_prize = bindLabel( "message/Label_coin" );
			_label_prize.text = GMethod.conversionCashPoint( _startPrize, 3, "," );
			
			//set bonus rate - big
			_label_bonusRate = bindLabel( "message/Sprite_bonus/Label_bonusRate" );
			_label_bonusRate.text = "x" + _bonusRate.ToString();
			// The bonus badge starts at zero scale, so it stays invisible until a tween enlarges
			// it.
			_label_bonusRate.transform.parent.transform.localScale = Vector3.zero;
			
			//set bonus rate - star
			_label_bonusRateStar = bindLabel( "message/Sprite_bonus_star/Label_bonusRate" );
			_label_bonusRateStar.text = _bonusRate.ToString();
			_label_bonusRateStar.transform.parent.transform.localScale = Vector3.zero;
			_label_bonusRateStar.transform.parent.gameObject.SetActive( false );
			// Binds the same object as _sprite_bonns; anim_step_3 hides it when the star badge
			// replaces it.
			_sprite_bonusRate = bindGameObject( "message/Sprite_bonus" );
			_sprite_bonusRateStar = bindGameObject( "message/Sprite_bonus_star" );
			_sprite_bonusRateStar.SetActive( false );
			
			//set decoration
			int childCount = _panelGameObj.transform.Find( "message/Decoration" ).gameObject.transform.childCount;
			// Only the child named after the topic type stays active; with _topicType 3 that is
			// "TopicType_3", and the loop below deactivates every sibling.
			string nameTopCnt = "TopicType_" + _topicType.ToString();
			_sprite_decStar = bindGameObject( "message/Decoration/"+nameTopCnt+"/star" );
			_sprite_decLight = bindGameObject( "message/Decoration/"+nameTopCnt+"/light" );
			_sprite_decBGStar = bindGameObject( "message/Decoration/"+nameTopCnt+"/bg_star" );
			_sprite_white = bindGameObject( "message/Decoration/"+nameTopCnt+"/Sprite_white" );
			_sprite_decMark_normal = bindGameObject( "message/Decoration/"+nameTopCnt+"/Sprite_mark_normal" );
			_sprite_decMark_star = bindGameObject( "message/Decoration/"+nameTopCnt+"/Sprite_mark_star" );
			
			_sprite_decLight.SetActive( false );
			_sprite_decBGStar.SetActive( false );
			_sprite_decMark_star.SetActive( false );
			// The white overlay starts fully transparent; anim_step_1 fades it to 0.3 alpha as a
			// flash.
			_sprite_white.GetComponent<UISprite>().color = new Color( 1f,1f,1f,0f );
			// The normal mark starts full and the star mark empty; the lucky-star stage drains the
			// first and fills the second.
			NorFillAmount = 1f;
			StarFillAmount = 0f;
			
			for( int i = 0 ; i < childCount ; i++ )
			{
				GameObject obj_child = _panelGameObj.transform.Find( "message/Decoration" ).gameObject.transform.GetChild( i ).gameObject;
				if( obj_child.name != nameTopCnt ) obj_child.SetActive( false );
			}
			
			//set title
			string nameWorldTitle = "Sprite_world_" + _titleType.ToString();
			int childCount_title = _panelGameObj.transform.Find( "message/Sprite_title/Title" ).gameObject.transform.childCount;
			for( int i = 0 ; i < childCount_title ; i++ )
			{
				GameObject obj_child = _panelGameObj.transform.Find( "message/Sprite_title/Title" ).gameObject.transform.GetChild( i ).gameObject;
				if( obj_child.name != nameWorldTitle ) obj_child.SetActive( false );
			}
			_sprite_title = bindGameObject( "message/Sprite_title/Title/" + nameWorldTitle );
			
			//set subtitle
			string nameSubTitle = "Subtitle_" + _type_id.ToString();
			int childCount_subtitle = _panelGameObj.transform.Find( "message/Sprite_title/SubTitle" ).gameObject.transform.childCount;
			for( int i = 0 ; i < childCount_subtitle ; i++ )
			{
				GameObject obj_child = _panelGameObj.transform.Find( "message/Sprite_title/SubTitle" ).gameObject.transform.GetChild( i ).gameObject;
				if( obj_child.name != nameSubTitle ) obj_child.SetActive( false );
			}
			
			// for 週獎勵，沒有 Bonus Rate
			if( _titleType == weeklyReward )
			{
				_sprite_bonns.SetActive( false );
				// With no bonus badge, the whole message group is moved to the world origin.
				_panelGameObj.transform.Find( "message" ).transform.position = Vector3.zero;
			}
						
			Sequence s = new Sequence( new SequenceParms() );
			// The bonus path sets the badge to 2x, holds it there for 0.5s, then shrinks it to 0.8
			// in 0.35s. It pulses to 1.5 and settles at 1 in 0.2s, then starts the prize scroll
			// after about 1.05s.
			if(_bonusRate != 1 && cs_player_self_data.getInstance.table_Info.game_id != 11)
			{
				_label_bonusRate.transform.parent.transform.localScale = new Vector3( 2f,2f,2f );
				s.Append( HOTween.To( _label_bonusRate.transform.parent.transform, 0.5f, new TweenParms().Prop( "localScale", new Vector3( 2f,2f,2f ) ).Ease( EaseType.EaseOutQuart ) ) );
				s.Append( HOTween.To( _label_bonusRate.transform.parent.transform, 0.35f, new TweenParms().Prop( "localScale", new Vector3( 0.8f,0.8f,0.8f ) ).Ease( EaseType.EaseOutQuart ) ) );
				s.Append( HOTween.To( _label_bonusRate.transform.parent.transform, 0.1f, new TweenParms().Prop( "localScale", new Vector3( 1.5f,1.5f,1.3f ) ).Ease( EaseType.Linear ) ) );
				s.Append( HOTween.To( _label_bonusRate.transform.parent.transform, 0.1f, new TweenParms().Prop( "localScale", Vector3.one ).Ease( EaseType.Linear ) ) );
				s.AppendCallback( callScrollPrize );
				setSecquenceAnim( s );
			}
			else if(cs_player_self_data.getInstance.table_Info.game_id == 11)
			{
				// Game 11 shows the target prize at once with no scroll, and with a bonus only
				// plays a 0.2s pop of the badge from zero scale.
				_label_prize.text = GMethod.conversionCashPoint(_targetPrize, 3, ",");
				if(_bonusRate != 1)
				{
					s.Append( HOTween.To( _label_bonusRate.transform.parent.transform, 0.1f, new TweenParms().Prop( "localScale", new Vector3( 1.5f,1.5f,1.3f ) ).Ease( EaseType.Linear ) ) );
					s.Append( HOTween.To( _label_bonusRate.transform.parent.transform, 0.1f, new TweenParms().Prop( "localScale", Vector3.one ).Ease( EaseType.Linear ) ) );
				}
				setSecquenceAnim( s );
			}
			else
			{
				// With no multiplier and no game 11, there is no badge animation: only a pause, then
				// the lucky-star stage if any, the screenshot and the buttons.
				s.AppendInterval(0.5f);
				setSecquenceAnim( s );
			}
			
		}
		
		cs_main.getInstance.getCsAudioM.stopEffectSound( "slot_big_win_copper" );
		cs_main.getInstance.getCsAudioM.stopEffectSound( "slot_big_win_silver" );
		cs_main.getInstance.getCsAudioM.stopEffectSound( "slot_mega_win" );
		cs_main.getInstance.getCsAudioM.stopEffectSound( "effect_free_spin_end" );
		
		setOrder(DefNguiOrder.MESSAGE);
	}
	
	/// <summary>
	/// Appends the tail shared by all branches and plays the sequence. A lucky-star rate of 1 or
	/// less goes straight to a 1s wait, the screenshot, another 1s and the buttons. Above 1, the
	/// lucky-star stage starts after 0.75s and the 2.5s wait that follows covers its timeline
	/// before the screenshot.
	/// </summary>
	private void setSecquenceAnim( Sequence seq )
	{
		//檢查是否無加碼
		if( _luckyStarRate <= 1 )
		{
			seq.AppendInterval(1);
			seq.AppendCallback( callSavePhoto );
			seq.AppendInterval( 1 );
			seq.AppendCallback( setShareBtnActive );
			seq.Play();
		}
		else
		{
			seq.AppendInterval(0.75f);
			seq.AppendCallback( callScrollSecondPrize );
			seq.AppendInterval(2.5f);
			seq.AppendCallback( callSavePhoto );
			seq.AppendInterval( 1 );
			seq.AppendCallback( setShareBtnActive );
			seq.Play();
		}
	}
	
	private void setShareBtnActive()
	{
		// The callback runs seconds after creation, so it acts only while _panelGameObj is still
		// non-null.
		if( _panelGameObj != null )
		{
			_btn_share.SetActive( true );
			_btn_close.SetActive( true );
		}
	}
	
	private void callSavePhoto()
	{
		if( GameConfig.DEBUG )
			Debug.LogWarning( "callSavePhoto" );
		cs_main.getInstance.getCsGs.screenPostImage();
	}
	
	protected override bool V_OnNguiWndEvent( aNguiEvent e )
	{
		if( e.evnetType == NguiEventType.onClick )
		{
			if( e.fromGameObj.Equals( _btn_close ) )
			{
				cs_main.getInstance.getCsMM.clearMessage();
			}
			else if( e.fromGameObj.Equals( _btn_share ) )
			{
				
				cs_game_social gameSocial = cs_main.getInstance.getCsGs;
				// Without a Facebook login the share button just closes the message.
				if( !gameSocial.isFacebookLogin() )
				{
					cs_main.getInstance.getCsMM.clearMessage();
					return true;
				}
				if( gameSocial.checkPublishPermissions() ) // 如果已有發文權限
				{
					gameSocial.postImageToSN();
					cs_main.getInstance.getCsMM.clearMessage();
				}
				else
					gameSocial.LogInWithPublishPermissions();
				
			}
			return true;
		}
		
		return false;
	}
	
	protected override void V_postVisible( bool isVisible )
	{
	}
	protected override void V_Destroy()
	{
	}
	
	void callScrollPrize()
	{
		if( GameConfig.DEBUG )
			Debug.Log( "播錢動畫~~~" );
		if( _label_prize.GetComponent<cs_scroll_value>() != null )
			_label_prize.GetComponent<cs_scroll_value>().PlayScrollValue( _targetPrize, (_luckyStarRate > 1)?0.5f:1 );
	}
	
	/// <summary>
	/// Runs the lucky-star stage on its own sequence: step 1 at 0s, step 2 at 0.5s and step 3 at
	/// 1.1s. Step 3's 0.5s tween ends in cb_fin at about 1.6s.
	/// </summary>
	void callScrollSecondPrize()
	{
		Sequence s = new Sequence( new SequenceParms() );
		s.AppendCallback( anim_step_1 );
		s.AppendInterval(0.5f);
		s.AppendCallback( anim_step_2 );
		s.AppendInterval(0.6f);
		s.AppendCallback( anim_step_3 );
		s.Play();
	}
	
	/// <summary>
	/// Shrinks the star decoration and the title group to nothing and drains the normal mark over
	/// 0.5s. After 0.3s it flashes the white overlay to 0.3 alpha and squashes the message to 0.95.
	/// </summary>
	void anim_step_1()
	{
		TweenParms tp = new TweenParms();
		tp.Prop("localScale",Vector3.zero);
		HOTween.To(_sprite_decStar.transform, .5f, tp);
		
		HOTween.To(_sprite_titleGroup.transform, .5f, tp);
		HOTween.To(this, 0.5f , new TweenParms().Prop("NorFillAmount", 0).Ease(EaseType.Linear));
		
		TweenParms tp2 = new TweenParms();
		tp2.Prop("color",new Color( 1,1,1,0.3f ));
		tp2.Delay( .3f );
		HOTween.To(_sprite_white.GetComponent<UISprite>(), .1f, tp2);
		
		TweenParms tp3 = new TweenParms();
		tp3.Prop("localScale",new Vector3(0.95f,0.95f,0.95f));
		tp3.Delay( .3f );
		tp3.Ease( EaseType.EaseInBounce );
		HOTween.To(_message.transform, .1f, tp3);
	}
	
	void anim_step_2()
	{
		// Swaps the title to the lucky-star image for the current language, then scales the
		// shrunken parts back to 1 and fills the star mark over 0.6s.
		string title_pic = string.Format("title_lucky_star_{0}",GMethod.getLanguageFileNameWithSpecialCase());
		_sprite_title.GetComponent<UISprite>().spriteName = title_pic;
		_sprite_title.GetComponent<UISprite>().MakePixelPerfect();
		_sprite_white.SetActive( false );
		_sprite_decLight.SetActive( true );
		_sprite_decLight.transform.localScale = Vector3.zero;
		TweenParms tp = new TweenParms();
		tp.Prop("localScale",Vector3.one);
		tp.Ease( EaseType.EaseInOutBack );
		// All four tweens share this TweenParms, so its completion callback can run once for each
		// of them.
		tp.OnComplete( cb_anim_step_2 );
		
		HOTween.To(_sprite_decStar.transform, .5f, tp);
		
		HOTween.To(_sprite_decLight.transform, .6f, tp);
		
		HOTween.To(_sprite_titleGroup.transform, .4f, tp);
		
		HOTween.To(_message.transform, .1f, tp);
		
		_sprite_decMark_star.SetActive( true );
		StarFillAmount = 0f;
		HOTween.To(this, 0.6f , new TweenParms().Prop("StarFillAmount", 1).Ease(EaseType.Linear));
	}
	
	void cb_anim_step_2()
	{
		// The active check makes repeated completion callbacks harmless.
		if( _sprite_decBGStar.activeInHierarchy == false ) _sprite_decBGStar.SetActive( true );
	}
	
	void anim_step_3()
	{
		// Replaces the normal bonus badge with the star badge, dropping it from 4x to 1x, and
		// calls cb_fin when done.
		_sprite_bonusRateStar.transform.localScale = new Vector3(4f,4f,4f);
		_sprite_bonusRateStar.SetActive( true );
		_sprite_bonusRate.SetActive( false );
		TweenParms tp = new TweenParms();
		tp.Prop("localScale",Vector3.one);
		tp.Ease( EaseType.EaseInOutBack );
		tp.OnComplete( cb_fin );
		HOTween.To(_sprite_bonusRateStar.transform, .5f, tp);
	}
	
	void cb_fin()
	{
		_label_prize.GetComponent<cs_scroll_value>().PlayScrollValue( _finalPrize, 0.75f ,true, 0);
		// The combined multiplier is rounded to 3 decimals and its string length sets digit, which
		// is length minus 2 when that is 4 or more. Example: 1.5 * 2.25 = 3.375, length 5, digit
		// 3, and the "x" label is moved left; 2 * 1.5 = 3, length 1, digit stays 1.
		double BonusPrize = System.Math.Round(_bonusRate * _luckyStarRate,3);
		int BonusPrize_digit = (BonusPrize.ToString()).Length;
		int digit = 1;
		if(BonusPrize_digit >= 4)
		{
			digit = BonusPrize_digit - 2;
			bindGameObject("message/Sprite_bonus_star/Label_bonusRate_x").gameObject.transform.localPosition = new Vector3(-35f,-9f,0);
		}
		_label_bonusRateStar.GetComponent<cs_scroll_value>().PlayScrollValue( BonusPrize, 0.75f ,true, digit);
	}
	
	//==================================================================
	//	private property
	//==================================================================
	private GameObject _message;
	private GameObject _btn_share;
	private GameObject _btn_close;
	private GameObject _sprite_bonns;
	private GameObject _sprite_background;
	private GameObject _sprite_titleGroup;
	private GameObject _sprite_title;
	private GameObject _sprite_white;
	private GameObject _sprite_bonusRate;
	private GameObject _sprite_bonusRateStar;
	private GameObject _sprite_decStar;
	private GameObject _sprite_decLight;
	private GameObject _sprite_decBGStar;
	private GameObject _sprite_decMark_normal;
	private GameObject _sprite_decMark_star;
	
	private UILabel _label_rank;
	private int _rank;
	private UILabel _label_prize;
	private double _startPrize;
	private double _targetPrize;
	
	private int _topicType;
	private int _titleType;
	private int _type_id;
	
	private UILabel _label_bonusRate;
	private UILabel _label_bonusRateStar;
	private float _bonusRate;
	
	/// <summary>
	/// Values of 1 or less mean no lucky-star stage.
	/// </summary>
	private double _luckyStarRate;			// 幸運星數
	private double _finalPrize;
	
	private float _norFillAmount;
	private float _starFillAmount;

	private RewardType _type;
}
