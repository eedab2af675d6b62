/*
 * Turns one received-gift record into the display values ReceiveGiftItemUI reads: mode, title,
 * content, remaining time, icon settings and bonus rate. The constructor resets every property
 * with Init, then branches on the record's reason. Reason 6 goes through InitSystemGiftData, which
 * picks a mode method from the item table's Param2 and the record's proto; any other reason goes
 * through InitFriendGiftData. Most mode methods share helpers for title and time, for content with
 * placeholder replacement, and for icon data, while formatString supplies template text. Public
 * getters expose the raw record and sender details, and Update refreshes whether a friend request
 * can be sent back.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// Values are computed once in the constructor. Only TextContent is publicly settable, and only
/// SendBankType is recomputed later, by Update.
/// </summary>
public class ReceiveGiftItemUIData
{
	/// <summary>
	/// Prefix joined with the item table's icon field to form a sprite name in MonopolyMode.
	/// </summary>
	private const string ITEM_NAME = "itemicon_";

	private cs_gift_recv_data _data;
	private cs_game_social_user_data _GSUData;
	/// <summary>
	/// Set only by TournamentMode from message field 0. It stays 0 for every other gift, so
	/// InitSystemTextTitleAndTime then uses the plain system title.
	/// </summary>
	private int _topicType;

	public ReceiveGiftItemUIData(cs_gift_recv_data data)
	{
		// Init runs before the record is stored so every property starts from a known default;
		// each mode method sets only what it needs, and everything else keeps these defaults.
		Init();
		_data = data;
		// Both claim flags come from the record itself; ReceiveGiftItemUI reads CanNotClickReceive
		// to show no buttons.
		CanNotOneClickAllReceive = data.CanNotOneClickAllReceive();
		CanNotClickReceive = data.CanNotClickReceive();

		// 系統大獎，直接顯示在道具欄
		if ( _data.reason == 6 )
		{
			InitSystemGiftData();
		}
		else // 送錢給玩家，也叫禮物
		{
			InitFriendGiftData();
		}
	}

	public cs_gift_recv_data GetGiftData
	{
		get
		{
			return _data;
		}
	}

    public enum DefGiftMode
    {
        FriendSend = 0,
        FriendAsk = 1,
        System = 2,
    }

    public enum DefBonusRateType
    {
        Empty = 0,
        Normal = 1,
        LuckyStar = 2,
    }

    public DefGiftMode GiftMode { get; private set; }

    public DefBonusRateType BonusRateType { get; private set; }

    public IResourceItem ResourceItem { get; private set; }

    public string TextContent { get; set; }

    public string TextTitle { get; private set; }

    public string TextBonusRate { get; private set; }

    public string TextRemainTime { get; private set; }

    public string SystemIconName { get; private set; }
    
    public string BonusRateBackgroundName { get; private set; }

    public Vector2 SystemIconDimensions { get; private set; }
    
    public Vector3 SystemIconPosition { get; private set; }

    public bool IsSystemIconPixelPerfect { get; private set; }

    public bool CanNotOneClickAllReceive { get; private set; }

    public bool CanNotClickReceive { get; private set; }

    /// <summary>
    /// Result of the send-back check for FriendAsk gifts; ReceiveGiftItemUI greys the Yes button
    /// when it is below 1.
    /// </summary>
    public int SendBankType { get; private set; }

	private void Init()
    {
        GiftMode = DefGiftMode.FriendSend;
		BonusRateType = DefBonusRateType.Empty;
		ResourceItem = null;
        TextContent = string.Empty;
        TextTitle = string.Empty;
        TextBonusRate = string.Empty;
        SystemIconName = string.Empty;
        BonusRateBackgroundName = string.Empty;
        SystemIconDimensions = Vector2.zero;
        SystemIconPosition = Vector3.zero;
        IsSystemIconPixelPerfect = false;
        CanNotOneClickAllReceive = false;
        CanNotClickReceive = false;
        SendBankType = 0;
    }
    
    /// <summary>
    /// Only FriendAsk gifts query the send-back state, by gift ID; other modes keep SendBankType at
    /// 0. InitFriendGiftData calls this once, and callers can call it again before redrawing the
    /// row.
    /// </summary>
    public void Update()
    {
        if ( GiftMode == DefGiftMode.FriendAsk )
        {
            SendBankType = cs_main.getInstance.getCsGy.isCanSendBackThisGift( _data.giftID );
        }
    }

    #region Private Function
    private void InitFriendGiftData()
    {
        // Reasons 1 and 9 are sends and 4 is a request; any other friend reason keeps FriendSend
        // from Init.
        switch ( ( (int)_data.reason ) )
        {
            case 1:
            case 9:
                GiftMode = DefGiftMode.FriendSend;
                break;
            case 4:
                GiftMode = DefGiftMode.FriendAsk;
                break;
        }

        TextContent = cs_gift_def.getGiftRequestMessage( (int)_data.reason , (int)_data.proto , (int)_data.param , _data.addMoney );

        TextRemainTime = GMethod.getWordTimeFromSec( _data.remainTime , 1 );
        // The social-user lookup must come before GetSenderName, which falls back to this data
        // when the record carries no sender name.
        _GSUData = cs_main.getInstance.getCsGs.getGameSocialUserDataByAccID( _data.senderAccID );
        TextTitle = GetSenderName();
        Update();
    }

    private void InitSystemGiftData()
    {
        GiftMode = DefGiftMode.System;
        // With no item entry the gift keeps System mode but has an empty title, empty content and
        // no icon name.
        cs_item_data_xml itemData = cs_xml_data.getInstance.getItemData( (int)_data.proto );

        if ( itemData == null )
        {            
            return;
        }

        switch ( itemData.getParam2 )
        {
            case 1: // 賓果
            case 5: // 手機捕魚-道具-一般	
            case 10: // 彩券				
                // For these groups the record's count holds the content template's string ID, and
                // the proto chooses the layout. Any proto not listed is treated as a tournament
                // reward whose message field 0 is the topic type. A count of 1 or less, or an
                // empty message, leaves all text at its defaults.
                int textID = (int)_data.count;
                if ( textID > 1 && _data.message != string.Empty )
                {
                    string[] dataMsgList = _data.message.Split( ',' );

                    if ( _data.proto == 608 || _data.proto == 626 )
                    {
                        LotteryMode( textID , dataMsgList );
                    }
                    else if ( _data.proto == 620 )
                    {
                        BingoMode( textID , dataMsgList );
                    }
                    else if ( _data.proto == 621 )
                    {
                        LevelAndDailyBankMode( textID , dataMsgList );
                    }
                    else if ( _data.proto == 625 )
                    {
                        HorseRaceMode( textID , dataMsgList );
                    }
                    else
                    {
                        TournamentMode( textID , dataMsgList );
                    }
                }
                break;
            // Groups 2 and 3 set nothing beyond System mode.
            case 2:
                break;
            case 3: // 挑戰任務
                break;
            case 6: // 刮刮樂
            case 7:
            case 8:
                if ( _data.proto == 622 || _data.proto == 623 || _data.proto == 624 )
                {
                    ScratchMode( itemData );
                }
                break;
            case 9: // 每日轉盤
                if ( _data.proto == 627 || _data.proto == 638 )
                {
                    DailyWheelMode( itemData );
                }
                break;
            case 12: // 道具贈送
                if ( _data.proto == 628 )
                {
                    ItemGiftMode();
                }
                break;
            case 13: // 大富翁
                if ( _data.proto == 630 )
                {
                    MonopolyMode( itemData );
                }
                break;
            case 11: // 火福喜神
                if ( _data.proto == 629 )
                {
                    MoneyReboundMode();
                }
                break;
            case 14: // 活動獎勵
                if ( _data.proto == 631 || _data.proto == 632 || _data.proto == 633 )
                {
                    AnyTypeMode();
                }
                else if ( _data.proto >= 642 && _data.proto <= 647 )
                {
                    LoginBonusMode( _data.message , itemData );
                }
                break;
            case 15: // Boss大戰
                // Boss fights and common resource rewards are handled for any proto in their
                // group, while the other groups check the proto first.
                BossFightMode( itemData );
                break;
            case 16: //MJ賓果
                if ( _data.proto == 636 )
                {
                    MJBingoMode( itemData );
                }
                break;
            case 17: // 象棋麻將
                if ( _data.proto == 639 )
                {
                    XiangqiMJMode( itemData );
                }
                break;
            case 0:  // 其他 (目前不分類使用)
                if ( _data.proto == 637 )
                {
                    AnyTypeMode( true );
                }
                break;
            case 18:  // 公會錦標
            case 19:  // 公會情誼				
                // Here the template ID comes from the item table's Param1 rather than from the
                // record's count.
                textID = itemData.getParam1;
                if ( textID > 1 && _data.message != string.Empty )
                {
                    string[] dataMsgList = _data.message.Split( ',' );
                    UnionsBattleMode( textID , dataMsgList );
                }
                break;
            case 21: // 通用資源獎勵
                CommonResourceMode( itemData );
                break;
            case 20: // 手機捕魚2 道具 卡片組之類的
                if ( _data.proto == 648 )
                {
                    FH2Mode( itemData );
                }
                break;
            default:
                // Unknown groups log an error and leave the gift with System mode and default
                // text.
                Debug.LogError( "GIFT_MONEY_DEF Not Defined !! item_data Param2 =  " + itemData.getParam2 );
                break;
        }
    }

    /// <summary>
    /// With isCustomize the given title is used as is. Otherwise the title is the system string,
    /// replaced by a topic title when _topicType is above 0 and not 100; for example, topic 3 reads
    /// string 5300 + 3 = 5303. Remaining time is set in both cases.
    /// </summary>
    private void InitSystemTextTitleAndTime( bool isCustomize = false , string customizeText = "" )
    {
        if ( isCustomize )
        {
            TextTitle = customizeText;
        }
        else
        {
            // 系統 
            TextTitle = cs_xml_data.getInstance.getStr( 5283 );

            // 獎勵Topic
            if ( _topicType > 0 && _topicType != 100 )
            {
                string tournamentTypeText = cs_xml_data.getInstance.getStr( ( 5300 + _topicType ) );
                string bonusText = cs_xml_data.getInstance.getStr( 5288 );
                // Only the Simplified and Chinese languages get the bonus text appended to the
                // topic title.
                if ( Localization.language == "Simplified" || Localization.language == "Chinese" )
                {
                    TextTitle = tournamentTypeText + bonusText;
                }
                else
                {
                    TextTitle = tournamentTypeText;
                }
            }
        }        
        
        // remain time
        TextRemainTime = GMethod.getWordTimeFromSec( _data.remainTime , 1 );
    }

    /// <summary>
    /// Message fields 0 and 1 are skipped, and field i fills placeholder %s(i-1), so field 2 fills
    /// %s1 and field 3 fills %s2. After the fields, %gift becomes the record's addMoney.
    /// </summary>
    private void InitSystemTextContent( int strID , string[] dataMsgList )
    {
        // 設定 content & 要替換值的文字
        string serverString = formatString( strID );

        for ( int i = 2 ; i < dataMsgList.Length ; i++ )
        {
            string pragma = "%s" + ( i - 1 ).ToString();
            string replaceString = string.Empty;
            // A field starting with "%s" is a string ID after the marker, so "%s123"
            // becomes getStr of int.Parse("123").
            if ( dataMsgList[i].StartsWith( "%s" ) )
            {
                replaceString = cs_xml_data.getInstance.getStr( int.Parse( dataMsgList[i].Substring( 2 ) ) );
            }
            else
            {
                replaceString = dataMsgList[i];
            }

            // Strips NUL characters at either end before the value is inserted.
            replaceString = replaceString.Trim( '\0' );
            serverString = serverString.Replace( pragma , replaceString );
        }

        serverString = serverString.Replace( "%gift" , _data.addMoney.ToString() );
        TextContent = serverString;
    }

    /// <summary>
    /// Leaving dimensions at the default zero keeps the earlier SystemIconDimensions, which the
    /// view treats as no size override. Every call also sets the position to (-410, 0, 0), which
    /// the view applies because it is non-zero.
    /// </summary>
    private void InitSystemIconData( string iconName , Vector2 dimensions = default(Vector2) , bool isPixelPerfect = false )
    {
        SystemIconName = iconName;

        if ( dimensions != Vector2.zero )
        {
            SystemIconDimensions = dimensions;
        }

        SystemIconPosition = new Vector3( -410 , 0, 0 );
        IsSystemIconPixelPerfect = isPixelPerfect;
    }
    
    private void InitBonusRateContent( float bonusRate , string backgroundName = "" )
    {
        // The text is a literal "$x" prefix followed by GMethod.checkPoint's rendering of the rate
        // with 2 as its second argument.
        TextBonusRate = string.Format( "$x{0}" , GMethod.checkPoint( bonusRate , 2 ) );
        BonusRateBackgroundName = backgroundName;
    }

    private void LotteryMode( int strID , string[] dataMsgList )
    {
        // init title and time
        InitSystemTextTitleAndTime();

        // init system text content
        InitSystemTextContent( strID , dataMsgList );
        
        // init system icon data
        InitSystemIconData( "itemicon_110045" , new Vector2( 110 , 127 ) );        
    }

    private void BingoMode( int strID , string[] dataMsgList )
    {
        // init title and time
        InitSystemTextTitleAndTime();

        // init system text content
        InitSystemTextContent( strID , dataMsgList );

        // init system icon data
        InitSystemIconData( "itemicon_bingo" , new Vector2( 126 , 111 ) );
    }

    private void LevelAndDailyBankMode( int strID , string[] dataMsgList )
    {
        // init title and time
        InitSystemTextTitleAndTime();

        // init system text content
        InitSystemTextContent( strID , dataMsgList );

        // init system icon data
        InitSystemIconData( "a99" , new Vector2( 108 , 108 ) );
    }

    private void HorseRaceMode( int strID , string[] dataMsgList )
    {
        // init title and time
        InitSystemTextTitleAndTime();

        // init system text content
        InitSystemTextContent( strID , dataMsgList );        

        // init system icon data
        InitSystemIconData( "a99" , new Vector2( 108 , 108 ) );
    }

    private void TournamentMode( int strID , string[] dataMsgList )
    {
        // Field 0 is the topic type and must parse as an integer. A topic below 100 gets a
        // bonus-rate icon, exactly 100 gets the a99 icon, and above 100 leaves the icon name
        // empty.
        _topicType = int.Parse( dataMsgList[0] );

        // init title and time
        InitSystemTextTitleAndTime();

        // init system text content
        InitSystemTextContent( strID , dataMsgList );

        // init system icon data , bonusRate
        if ( _topicType < 100 )
        {
            // Message values are percentages, so a field 1 of 150 gives 1.5; only a rate above 1
            // counts as a bonus.
            float bonusRate = float.Parse( dataMsgList[1] ) * 0.01f;
            if ( bonusRate > 1 )
            {
                BonusRateType = DefBonusRateType.Normal;
            }

            // luckyStar
            float luckyStarBonusRate = 1;
            // Field 8, when present, is a lucky-star percentage that multiplies the base rate.
            // With 150 and 200 the rate becomes 1.5 times 2.0, that is 3.0, and the type becomes
            // LuckyStar even when field 1 gave no Normal bonus.
            if ( dataMsgList.Length >= 9 )
            {
                luckyStarBonusRate = float.Parse( dataMsgList[8] ) * 0.01f;
                if ( luckyStarBonusRate > 1 )
                {
                    BonusRateType = DefBonusRateType.LuckyStar;
                    bonusRate *= luckyStarBonusRate;
                }
            }

            // The Normal case also records gift_icon2_n as the background name; the LuckyStar case
            // uses the star icon and leaves that name empty.
            switch ( BonusRateType )
            {
                case DefBonusRateType.Empty:
                    InitSystemIconData( "gift_icon2" , new Vector2( 108 , 108 ) );
                    break;
                case DefBonusRateType.Normal:
                    InitSystemIconData( "gift_icon2" , new Vector2( 108 , 108 ) );
                    InitBonusRateContent( bonusRate , "gift_icon2_n" );
                    break;
                case DefBonusRateType.LuckyStar:
                    InitSystemIconData( "gift_icon_star" , new Vector2( 108 , 108 ) );
                    InitBonusRateContent( bonusRate );
                    break;
            }
        }
        else if ( _topicType == 100 )
        {
            InitSystemIconData( "a99" , new Vector2( 108 , 108 ) );
        }
    }

    private void ScratchMode( cs_item_data_xml itemData )
    {
        // init title and time
        InitSystemTextTitleAndTime();

        // init SystemIcon data
        InitSystemIconData( "itemicon_scratch" , new Vector2( 108 , 108 ) );

        // Without a handle, shopID is the scratch ID and the bet stays 0. For protos 624 and 645,
        // shopID is a handle that GMethod splits into a scratch ID and a bet ID, and the bet comes
        // from bet table 15 when that bet ID is found.
        int scratchId = (int)_data.shopID;
        double betting = 0;
        if ( _data.proto == 624 || _data.proto == 645 )
        {
            scratchId = GMethod.getScratchIDFromHandleID( (int)_data.shopID );
            int betId = GMethod.getScratchBetIDFromHandleID( (int)_data.shopID );

            Dictionary<int , cs_bet_setting_data_xml> dict = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID( 15 , scratchId );
            if ( dict.ContainsKey( betId ) )
            {
                betting = dict[betId].bet;
            }
        }

        // insert content
        cs_scratch_data_xml scratchData = cs_xml_data.getInstance.getScratchData( scratchId );
        string scratchName = string.Empty;
        if ( scratchData != null )
        {
            scratchName = cs_xml_data.getInstance.getStr( scratchData.getNameId );
        }

        // The template comes from Param1, or from the message when Param1 is 1 or less. %S1
        // becomes the scratch name, %S2 the addMoney amount and %S3 the formatted bet.
        string pragma = formatString( itemData.getParam1 );
        pragma = pragma.Trim( '\0' );
        pragma = pragma.Replace( "%S1" , scratchName );
        pragma = pragma.Replace( "%S2" , _data.addMoney.ToString() );
        pragma = pragma.Replace( "%S3" , GMethod.conversionCash( betting , 2 ) );
        TextContent = pragma;
    }    

    private void DailyWheelMode( cs_item_data_xml itemData )
    {
        // An empty message leaves everything at its defaults, including the title.
        if ( _data.message != string.Empty )
        {
            // init title and time
            InitSystemTextTitleAndTime();

            // init SystemIcon data
            InitSystemIconData( "itemicon_dailywheel" , new Vector2( 126 , 126 ) );

            string serverString = cs_xml_data.getInstance.getStr( itemData.getParam1 );
            string[] dataMsgList = _data.message.Split( ',' );

            // A single field carries only a place name, and a fixed template in the player's
            // language is used instead of the string table.
            if ( dataMsgList.Length == 1 )
            {
                if ( GMethod.IsLangChinese() )
                {
                    serverString = "恭喜您在%S1轉到了%S2大獎(請於7日內領取)";
                }
                else
                {
                    serverString = "You have won the %S2 prize on %S1. (Please claim the prize within 7 days.)";
                }

                serverString = serverString.Replace( "%S1" , dataMsgList[0].Trim( '\0' ) ); // 地點              
                serverString = serverString.Replace( "%S2" , _data.addMoney.ToString() ); // 金額                
                TextContent = serverString;
            }
            else
            {
                // Field 1 is the returned amount: with addMoney 1000 and 200 returned, %S2 shows
                // 800, %S3 shows 200 and %S4 shows 1000.
                long back = long.Parse( dataMsgList[1] ); // 退回金額

                serverString = serverString.Replace( "%S1" , dataMsgList[0].Trim( '\0' ) ); // 地點              
                serverString = serverString.Replace( "%S2" , ( _data.addMoney - back ).ToString() ); // 獎勵基本金額               
                serverString = serverString.Replace( "%S3" , back.ToString() ); // 退回金額              
                serverString = serverString.Replace( "%S4" , _data.addMoney.ToString() ); // 金額
                TextContent = serverString;
            }
        }
    }

    /// <summary>
    /// Fills %s1 with the trimmed message and %gift with the name of the item card that shopID
    /// selects. An empty message leaves everything at its defaults.
    /// </summary>
    private void ItemGiftMode()
    {
        if ( _data.message != string.Empty )
        {
            // init title and time
            InitSystemTextTitleAndTime();

            // init SystemIcon data
            InitSystemIconData( "card_icon2" , new Vector2( 140 , 140 ) );

            string serverString = cs_xml_data.getInstance.getStr( 9544 );
            cs_item_card_data_xml itemCardData = cs_xml_data.getInstance.getItemCardData( (int)_data.shopID );

            string itemName = cs_xml_data.getInstance.getStr( itemCardData.name_id );
            string name = _data.message;
            name = name.Trim( '\0' );

            serverString = serverString.Replace( "%s1" , name ); // 送禮道具的來源
            serverString = serverString.Replace( "%gift" , itemName ); // 道具名稱  
            TextContent = serverString;
        }
    }

    private void MonopolyMode( cs_item_data_xml itemData )
    {
        // init title and time
        InitSystemTextTitleAndTime();

        // init SystemIcon data
        InitSystemIconData( ( ITEM_NAME + itemData.getIcon ) , new Vector2( 108 , 108 ) );

        string serverString = cs_xml_data.getInstance.getStr( itemData.getParam1 );
        serverString = serverString.Replace( "%S1" , _data.addMoney.ToString() ); // 金額
        Dictionary<int , cs_bet_setting_data_xml> betDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID( 18 , 0 );
        // The bet from table 18 at shopID is multiplied by 1000 before GMethod.conversionCash
        // formats it with 0 as its second argument.
        serverString = serverString.Replace( "%S2" , GMethod.conversionCash( betDatas[(int)_data.shopID].bet * 1000 , 0 ) ); // 下注金額
        TextContent = serverString;
    }

    private void MoneyReboundMode()
    {
        // init title and time
        InitSystemTextTitleAndTime();

        // init SystemIcon data
        InitSystemIconData( "a99" , new Vector2( 108 , 108 ) );

        // Here the record's count is the template's string ID, and every %s in the template
        // becomes addMoney.
        string serverString = cs_xml_data.getInstance.getStr( (int)_data.count );
        serverString = serverString.Replace( "%s" , _data.addMoney.ToString() );
        TextContent = serverString;
    }

    /// <summary>
    /// The message is split on '^'. From a message (proto 637), field 0 is the title and all later
    /// fields are joined without separators into the content. Otherwise field 0 must parse as a
    /// title string ID, and field i fills %s(i) in the template named by count. Protos 632 and 633
    /// pick card icons; any other proto gets a99.
    /// </summary>
    private void AnyTypeMode( bool isFromMessage = false )
    {
        string resourceName = "a99";
        if ( _data.proto == 632 )
        {
            resourceName = "itemicon_card1";
        }
        else if ( _data.proto == 633 )
        {
            resourceName = "itemicon_card2";
        }

        // init SystemIcon data
        InitSystemIconData( resourceName , new Vector2( 108 , 108 ) );

        // msg head
        string[] list = _data.message.Split( '^' );
        string titleText = string.Empty;
        string contentText = string.Empty;
        int i = 0;

        if ( isFromMessage )
        {
            titleText = list[0].Trim( '\0' );
            i = 1;
            for ( ; i < list.Length ; i++ )
            {
                contentText += list[i].Trim( '\0' );
            }
        }
        else
        {
            titleText = cs_xml_data.getInstance.getStr( int.Parse( list[0] ) );
            contentText = formatString( (int)_data.count );
            i = 1;
            for ( ; i < list.Length ; i++ )
            {
                string pragma = "%s" + i.ToString();
                contentText = contentText.Replace( pragma , list[i].Trim( '\0' ) );
            }
        }

        // init title and time
        InitSystemTextTitleAndTime( true , titleText );

        // msg content
        TextContent = contentText;
    }

    private void BossFightMode( cs_item_data_xml itemData )
    {
        string serverString = formatString( itemData.getParam1 );

        // init title and time
        InitSystemTextTitleAndTime();
        InitSystemIconData( "itemicon_bosswar" , new Vector2( 108 , 108 ) );

        if ( _data.proto == 634 )
        {
            // For proto 634, message fields fill %s1, %s2 and so on, starting from field 0, and
            // %gift becomes addMoney grouped by GMethod.conversionCashPoint. For 635 only %s1
            // takes that amount, and any other proto keeps the raw template.
            string[] b = _data.message.Split( ',' );
            for ( int i = 0 ; i < b.Length ; i++ )
            {
                string tmp = "%s" + ( i + 1 ).ToString();
                serverString = serverString.Replace( tmp , b[i].Trim( '\0' ) );
            }

            serverString = serverString.Replace( "%gift" , GMethod.conversionCashPoint( _data.addMoney , 3 , "," ) );
        }
        else if ( _data.proto == 635 )
        {
            serverString = serverString.Replace( "%s1" , GMethod.conversionCashPoint( _data.addMoney , 3 , "," ) );
        }

        TextContent = serverString;
    }

    private void MJBingoMode( cs_item_data_xml itemData )
    {
        InitSystemTextTitleAndTime();
        InitSystemIconData( "itemicon_mjbingo" , new Vector2( 108 , 108 ) );

        uint betting = 0;
        string marjongBingoName = string.Empty;

        // shopID is split by the same handle helpers used for scratch cards. The bet comes from
        // table 20 and stays 0 when its bet ID is missing.
        int marjongBingoID = GMethod.getScratchIDFromHandleID( (int)_data.shopID );
        int marjongBingoBetID = GMethod.getScratchBetIDFromHandleID( (int)_data.shopID );
        Dictionary<int , cs_bet_setting_data_xml> dict = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID( 20 , marjongBingoID );
        if ( dict.ContainsKey( marjongBingoBetID ) )
        {
            betting = dict[marjongBingoBetID].bet;
        }

        cs_mjbingo_data_xml marjongScratchData = cs_xml_data.getInstance.getMJBingoData( marjongBingoID );
        if ( marjongScratchData != null )
        {
            marjongBingoName = cs_xml_data.getInstance.getStr( marjongScratchData.getNameId );
        }

        string pragma = formatString( itemData.getParam1 );
        pragma = pragma.Trim( '\0' );
        pragma = pragma.Replace( "%S1" , marjongBingoName );
        pragma = pragma.Replace( "%S2" , _data.addMoney.ToString() );
        pragma = pragma.Replace( "%S3" , GMethod.conversionCash( betting , 2 ) );
        TextContent = pragma;
    }

    private void FH2Mode( cs_item_data_xml itemData )
    {
        InitSystemTextTitleAndTime();
        InitSystemIconData( "itemicon_fishhunter2" , new Vector2( 108 , 108 ) );

        string cardSuitName = string.Empty;
        int cardSuitID = (int)_data.shopID;

        // The card-suit name stays empty when FH2Data has no entry for shopID.
        if ( FH2Data.CardListDatas.ContainsKey( cardSuitID ) )
        {
            cardSuitName = cs_xml_data.getInstance.getStr( FH2Data.CardListDatas[cardSuitID].nCardName );
        }

        string pragma = formatString( itemData.getParam1 );
        pragma = pragma.Trim( '\0' );
        pragma = pragma.Replace( "%S1" , cardSuitName );
        pragma = pragma.Replace( "%S2" , _data.addMoney.ToString() );
        TextContent = pragma;
    }

    private void XiangqiMJMode( cs_item_data_xml itemData )
    {
        InitSystemTextTitleAndTime();
        InitSystemIconData( "itemicon_xiangqimj" , new Vector2( 108 , 108 ) );

        uint betting = 0;
        string xiangqiMJName = string.Empty;

        // Same handle split as MJBingoMode, with bet table 22; the bet stays 0 when the bet ID is
        // missing.
        int xiangqiMJID = GMethod.getScratchIDFromHandleID( (int)_data.shopID );
        int xiangqiMJBetID = GMethod.getScratchBetIDFromHandleID( (int)_data.shopID );
        Dictionary<int , cs_bet_setting_data_xml> dict = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID( 22 , xiangqiMJID );
        if ( dict.ContainsKey( xiangqiMJBetID ) )
        {
            betting = dict[xiangqiMJBetID].bet;
        }

        cs_xiangqi_mj_data_xml xiangqiMJData = cs_xml_data.getInstance.getXiangqiMJData( xiangqiMJID );
        if ( xiangqiMJData != null )
        {
            xiangqiMJName = cs_xml_data.getInstance.getStr( xiangqiMJData.getNameId );
        }

        string pragma = formatString( itemData.getParam1 );
        pragma = pragma.Trim( '\0' );
        pragma = pragma.Replace( "%S1" , xiangqiMJName );
        pragma = pragma.Replace( "%S2" , _data.addMoney.ToString() );
        pragma = pragma.Replace( "%S3" , GMethod.conversionCash( betting , 2 ) );
        TextContent = pragma;
    }

    private void UnionsBattleMode( int strID , string[] dataMsgList )
    {
        // init title and time
        InitSystemTextTitleAndTime();

        // init system icon data
        InitSystemIconData( "itemicon_unionsbattle" , new Vector2( 108 , 108 ) );

        // init content
        string serverString = formatString( strID );
        // Unlike InitSystemTextContent, every field is used here, and field i fills %s(i+1), so
        // field 0 fills %s1. A field starting with %s is a string ID to look up.
        for ( int i = 0 ; i < dataMsgList.Length ; i++ )
        {
            string pragma = "%s" + ( i + 1 ).ToString();
            string replaceString = string.Empty;
            if ( dataMsgList[i].StartsWith( "%s" ) )
            {
                replaceString = cs_xml_data.getInstance.getStr( int.Parse( dataMsgList[i].Substring( 2 ) ) );
            }
            else
            {
                replaceString = dataMsgList[i];
            }

            replaceString = replaceString.Trim( '\0' );
            serverString = serverString.Replace( pragma , replaceString );
        }

        serverString = serverString.Replace( "%gift" , _data.addMoney.ToString() );
        TextContent = serverString;
    }

    /// <summary>
    /// Each proto first builds icon and text through the matching mode method, then the message
    /// adds a title and a first line. Field 1 set to 1 or 2 picks one of two custom titles. Any
    /// other value keeps whatever title the branch set, and for 642 no title is set.
    /// </summary>
    private void LoginBonusMode( string message , cs_item_data_xml itemData )
    {
        string serverString = string.Empty;

        if ( _data.proto == 642 )
        {
            InitSystemIconData( "itemicon_money" , new Vector2( 108 , 108 ) );
            serverString = formatString( 11063 );
            serverString = serverString.Replace( "%S1" , _data.addMoney.ToString() );
            TextContent = serverString;
        }
        else if ( _data.proto == 643 )
        {
            ItemGiftMode();
            TextContent = TextContent.Remove( 0 , ( message.Length - 1 ) ); // 去除message
        }
        else if ( _data.proto == 644 )
        {
            MonopolyMode( itemData );
            // The icon set by MonopolyMode is overwritten here with a fixed sprite.
            InitSystemIconData( ( "itemicon_110046" ) , new Vector2( 108 , 108 ) );
        }
        else if ( _data.proto == 645 )
        {
            ScratchMode( itemData );
        }
        else if ( _data.proto == 646 )
        {
            MJBingoMode( itemData );
        }
        else if ( _data.proto == 647 )
        {
            XiangqiMJMode( itemData );
        }

        // message split title msg
        string[] msgList = message.Split( ',' );
        int msgStringID = int.Parse( msgList[1] );
        if ( msgStringID == 1 )
        {
            InitSystemTextTitleAndTime( true , cs_xml_data.getInstance.getStr( 11069 ) );
        }
        else if ( msgStringID == 2 )
        {
            InitSystemTextTitleAndTime( true , cs_xml_data.getInstance.getStr( 11070 ) );
        }

        // head add one msg
        TextContent = formatString( 11062 ).Replace( "%S1" , msgList[0] ) + "\n" + TextContent;
    }

    private void CommonResourceMode( cs_item_data_xml itemData )
    {
        // The message is JSON. Its get array builds the ResourceItem, which makes the view draw
        // that item's icon, and its numeric t is the title's string ID. Title and time are set
        // directly instead of through InitSystemTextTitleAndTime.
        JSONObject jsonObj = JSONObject.Parse( _data.message );

        //設定獎勵物件
        ResourceItem = ResourceManager.GetResourceItemFromXml( jsonObj.GetArray( "get" ) );
        TextTitle = cs_xml_data.getInstance.GetStrV2( (int)jsonObj.GetNumber( "t" ) );
        TextContent = cs_xml_data.getInstance.GetStrV2( 30200 ) + ResourceItem.GetItemDescription;
        TextRemainTime = GMethod.getWordTimeFromSec( _data.remainTime , 1 );
    }

    public uint GetReason()
    {
        return _data.reason;
    }

    public double GetGiftID()
    {
        return _data.giftID;
    }

    public uint GetProto()
    {
        return _data.proto;
    }

    /// <summary>
    /// Prefers the name in the record and falls back to the social-user data only when that name is
    /// empty; when neither has a name, an empty name is returned.
    /// </summary>
    public string GetSenderName()
    {
        if ( _data != null )
        {
            string name = _data.senderName;
            if ( name == string.Empty && _GSUData != null )
            {
                name = _GSUData.getName().Trim( '\0' ); // CString return; 會有空白物件
            }
            return name;
        }
        else
        {
            Debug.LogError( "GetSenderName: data is null" );
            return string.Empty;
        }
    }

    public string GetSenderUID()
    {
        if ( _data != null )
        {
            return _data.loginWebUID;
        }
        else
        {
            Debug.LogError( "GetSenderUID: data is null" );
            return string.Empty;
        }
    }

    public int GetSenderLoginWebType()
    {
        if ( _data != null )
        {
            return _data.loginWebType;
        }
        else
        {
            Debug.LogError( "GetSenderLoginWebType: data is null" );
            return 0;
        }
    }

    /// <summary>
    /// Without social-user data, the fixed fallback image ID is returned; system gifts never look
    /// that data up, so they always get it.
    /// </summary>
    public int GetSenderProfileImage()
    {
        if ( _GSUData != null )
        {
            return _GSUData.getProfileImage();
        }

        return 98; // 預設系統圖案
    }

    /// <summary>
    /// Frame 0 is returned when there is no social-user data.
    /// </summary>
    public int GetSenderAvaterFrame()
    {
        if ( _GSUData != null )
        {
            return _GSUData.getAvaterFrameId();
        }
        return 0;
    }

    public uint GetSenderAccID()
    {
        if ( _data != null )
        {
            return _data.senderAccID;
        }
        else
        {
            Debug.LogError( "GetSenderProfileImage: data is null" );
            return 0;
        }
    }

    /// <summary>
    /// IDs above 1 read the string table, and 1 or less use the raw message. Escaped and real line
    /// breaks are removed and #n becomes a newline, so a template reading A, backslash-n, B, #n, C
    /// ends as AB, then C on the next line.
    /// </summary>
    private string formatString( int strID )
    {
        string s = null;
        if ( strID > 1 )
        {
            s = cs_xml_data.getInstance.getStr( strID );
        }
        else
        {
            s = _data.message;
        }

        s = s.Replace( "\\n" , string.Empty );
        s = s.Replace( "\n" , string.Empty );
        s = s.Replace( "#n" , "\n" );
        return s;
    }
    #endregion
}
