/*
 * Builds and drives a daily login bonus panel. V_Create binds the prefab's widgets, clones the
 * first reward slot once per day, records each icon's default atlas, position and size, and starts
 * a one-second countdown. The protected fill, background and animation methods, together with the
 * virtual hooks V_Init and V_RefreshUI, let derived classes show the free or pay track and mark
 * claimed days. The animation of the last claimed day ends in AfterReceivedAnimation, which sends
 * the claim with NowLoginBonusType and NowRewardAct. Reward types are routed through two
 * dictionaries to formatters for the short slot labels and for the longer reward message text.
 */
using System;
using System.Collections.Generic;
using System.Timers;

using UnityEngine;



using Holoville.HOTween;

/// <summary>
/// Daily login bonus screen. A week of reward slots is shared by the free and the paid track. The
/// screen plays the claim animations, shows the reward message, counts down to the next day and
/// sends the claim to the server. V_Create takes _BonusData of NowLoginBonusType, which must have
/// arrived by then, because the slot arrays are sized from it.
/// </summary>
public class cs_ngui_LoginBonus : cs_ngui_base
{
    // Reward tracks of the login bonus claim.
    public const int _ACTIVITY_FREE = (int)MsgServerType._on_req_login_bonus_get._free_reward;
    public const int _ACTIVITY_PAY = 1;

    /// <summary>
    /// Instance ID of the close button, cached in V_Create.
    /// </summary>
    protected int               ID_BtnX                         = 0;
    protected GameObject        BtnX                            = null;

    protected UILabel           LabelFinishedDay                = null;
    protected UILabel           LabelNowDayNumber               = null;

    /// <summary>
    /// One entry per day slot, indexed by zero-based day and sized in V_Create from
    /// FreeRewardDayNum.
    /// </summary>
    protected GameObject[]      RewardsObjectParent             = null;
    protected UILabel[]         LabelRewardDayNumber            = null;
    protected GameObject[]      SpriteGotRewardBG               = null;
    protected GameObject[]      SpriteGotRewardIcon             = null;
    protected GameObject[]      SpriteGotRewardFlash            = null;

    protected GameObject        AniTodayShow                    = null;

    /// <summary>
    /// Keyed by zero-based day index, each value holding MAX_REWARD_NUM_EVERYDAY widgets. They are
    /// filled with Add in V_Create, so a second V_Create on the same instance would throw on the
    /// duplicate keys.
    /// </summary>
    protected Dictionary<int, GameObject[]>         ObjectRewardItems           = new Dictionary<int, GameObject[]>();
    protected Dictionary<int, UILabel[]>            LabelItemQuantity           = new Dictionary<int, UILabel[]>();
    protected Dictionary<int, UILabel[]>            LabelItemQuantityShadow     = new Dictionary<int, UILabel[]>();
    protected Dictionary<int, UISprite[]>           SpriteBonusIcon             = new Dictionary<int, UISprite[]>();

    /// <summary>
    /// Six digit sprites. SetTotalRewardValue writes one character of the total into each of them.
    /// </summary>
    private UISprite[]           AutoNumber         = null;
    protected GameObject        ObjTotalDollarUnit   = null;

    protected UILabel           LabelRemainTime      = null;

    protected GameObject        ObjMessageBox        = null;
    protected int               ID_MessageBoxButtonOK   = 0;
    protected UjScrollView      ScrollViewRewardMsg     = null;

    protected GameObject        ObjMessageRewardBlackScreen     = null;

    protected GameObject        BackgroundObject        = null;
    protected UITexture         BackgroundTexture       = null;
    /// <summary>
    /// Both URLs stay empty until DownloadBackground builds them, and they serve as keys into
    /// _DownloadTexturesTemporary.
    /// </summary>
    protected string            FreeBackgroundURL       = null;
    protected string            PayBackgroundURL        = null;
    /// <summary>
    /// Keyed by background URL. Holds the preallocated textures handed to the download call and
    /// later read by the SetBackground methods.
    /// </summary>
    private Dictionary<string, Texture2D> _DownloadTexturesTemporary = new Dictionary<string, Texture2D>();

    /// <summary>
    /// Dispatch tables keyed by reward type. A type that is missing here throws
    /// KeyNotFoundException at lookup time.
    /// </summary>
    private Dictionary<int, DelegateMessageContent> MakeMessageMapping = new Dictionary<int, DelegateMessageContent>();
    private Dictionary<int, DelegateRewardContent> MakeRewardContent = new Dictionary<int, DelegateRewardContent>();

    protected LoginBonusManager _LoginBonusManager                       = null;
    protected cs_LoginBonusBaseData _BonusData                          = null;
    /// <summary>
    /// Must be set before V_Create runs, because it selects which bonus data is loaded.
    /// </summary>
    protected int NowLoginBonusType;
    /// <summary>
    /// Track whose rewards the message shows and whose claim is sent. V_Create resets it to the
    /// free track.
    /// </summary>
    protected int NowRewardAct;
    private PELMEVOTimer TimerRemainTime = null;

    /// <summary>
    /// Each day slot has Item0 and Item1. SetItemContentByDay lays out either one or two of them.
    /// </summary>
    private const int MAX_REWARD_NUM_EVERYDAY = 2;

    /// <summary>
    /// Defaults captured per icon so SetItemContentByDay can undo the special sizing applied for
    /// coins on days 3 and 7 and for avatar frames when a slot is refilled.
    /// </summary>
    private Dictionary<UISprite, UIAtlas> IconDefaultAtlas = new Dictionary<UISprite, UIAtlas>();
    private Dictionary<UISprite, Vector3> IconDefaultPosition = new Dictionary<UISprite, Vector3>();
    private Dictionary<UISprite, int[]> IconDefaultSize = new Dictionary<UISprite, int[]>();

    public cs_ngui_LoginBonus()
        : base(false, false, null)
    {
        // Only the manager is fetched here. The bonus data itself is read later, in V_Create.
        _LoginBonusManager = cs_main.getInstance.GetLoginBonusManager;

        //Initial Message Content
        MakeMessageMapping.Add((int)DefLoginBonusReward.RWTP._COINS, MsgMoney);
        MakeMessageMapping.Add((int)DefLoginBonusReward.RWTP._ITEM_CARD, MsgItemCard);
        MakeMessageMapping.Add((int)DefLoginBonusReward.RWTP._MONOPOLY_TICKET, MsgMonopoly);
        MakeMessageMapping.Add((int)DefLoginBonusReward.RWTP._LUCKY_CARD, MsgScratch);
        MakeMessageMapping.Add((int)DefLoginBonusReward.RWTP._BINGO_HALL, MsgMJBingo);
        MakeMessageMapping.Add((int)DefLoginBonusReward.RWTP._CHESS_HALL, MsgXiangqiMJ);
        // The avatar frame message uses RewardContentAvatarFrame, which returns an empty string,
        // so that reward adds empty text to the message.
        MakeMessageMapping.Add((int)DefLoginBonusReward.RWTP._AVATAR_FRAME, RewardContentAvatarFrame);

        //Initial Reward Content
        MakeRewardContent.Add((int)DefLoginBonusReward.RWTP._COINS, RewardContentMoney);
        MakeRewardContent.Add((int)DefLoginBonusReward.RWTP._ITEM_CARD, RewardContentItemCard);
        MakeRewardContent.Add((int)DefLoginBonusReward.RWTP._MONOPOLY_TICKET, RewardContentMonopoly);
        MakeRewardContent.Add((int)DefLoginBonusReward.RWTP._LUCKY_CARD, RewardContentScratch);
        MakeRewardContent.Add((int)DefLoginBonusReward.RWTP._BINGO_HALL, RewardContentMJBingo);
        MakeRewardContent.Add((int)DefLoginBonusReward.RWTP._CHESS_HALL, RewardContentXiangqiMJ);
        MakeRewardContent.Add((int)DefLoginBonusReward.RWTP._AVATAR_FRAME, RewardContentAvatarFrame);
    }

    override protected void V_Create()
    {
        // Everything below is sized from this object's FreeRewardDayNum, so it has to be present
        // for NowLoginBonusType.
        _BonusData          = _LoginBonusManager.GetLoginBonusData(NowLoginBonusType);
        BtnX                = bindGameObject("ButtonX");
        ID_BtnX             = BtnX.GetInstanceID();

        BackgroundObject        = bindGameObject("DownloadBackground");
        BackgroundTexture       = BackgroundObject.GetComponent<UITexture>();
        FreeBackgroundURL       = string.Empty;
        PayBackgroundURL        = string.Empty;

        LabelFinishedDay        = bindGameObject("Content/LabelFinishedDay").GetComponent<UILabel>();
        LabelNowDayNumber       = bindGameObject("Content/LabelDayNumber").GetComponent<UILabel>();

        LabelRewardDayNumber    = new UILabel[_BonusData.FreeRewardDayNum];
        SpriteGotRewardBG       = new GameObject[_BonusData.FreeRewardDayNum];
        SpriteGotRewardIcon     = new GameObject[_BonusData.FreeRewardDayNum];
        SpriteGotRewardFlash    = new GameObject[_BonusData.FreeRewardDayNum];
        RewardsObjectParent     = new GameObject[_BonusData.FreeRewardDayNum];

        GameObject ContentParent    = bindGameObject("Content");

        // Slot 0 comes from the prefab and serves as the template for every other day. Its
        // position anchors the whole row.
        RewardsObjectParent[0]      = bindGameObject("Content/RewardItem0");
        Vector3 InitPosition        = RewardsObjectParent[0].transform.localPosition;
        for (int DayIndex = 0; DayIndex < LabelRewardDayNumber.Length; ++DayIndex)
        {
            if (DayIndex != 0)
            {
                // The clone copies slot 0 with all its children. It is renamed before the
                // bindGameObject calls below so that the "Content/RewardItem{n}" paths can find
                // it.
                RewardsObjectParent[DayIndex] = (GameObject)GameObject.Instantiate(RewardsObjectParent[0]);
                RewardsObjectParent[DayIndex].name = string.Format("RewardItem{0}", DayIndex);
            }

            // An Instantiate without a parent places the clone at the scene root, so it is
            // reparented under Content and its scale is reset.
            RewardsObjectParent[DayIndex].transform.parent          = ContentParent.transform;
            RewardsObjectParent[DayIndex].transform.localScale      = Vector3.one;
            RewardsObjectParent[DayIndex].transform.localPosition   = Vector3.zero;
            // Slots are spaced 167 units apart on x. For example, with InitPosition.x = -500, day
            // index 3 lands at -500 + 501 = 1.
            RewardsObjectParent[DayIndex].transform.localPosition   = new Vector3((InitPosition.x + (167 * DayIndex)), InitPosition.y, InitPosition.z);

            UILabel LabelReward                                     = bindGameObject(string.Format("Content/RewardItem{0}/DayNumber", DayIndex)).GetComponent<UILabel>();
            // The label is one-based, so DayIndex 0 shows day 1.
            LabelReward.text = AddBBCodeSymbol(GetDayNumberText(DayIndex + 1));
            // Indices 2 and 6 (days 3 and 7) get a yellow-to-red gradient. SetItemContentByDay
            // gives coin rewards on these same indices a larger icon.
            if (DayIndex == 2 || DayIndex == 6)
            {
                LabelReward.gradientTop = new Color(1f, 1f, 0);
                LabelReward.gradientBottom = Color.red;
                LabelReward.applyGradient = true;
            }


            SpriteGotRewardBG[DayIndex] = bindGameObject(string.Format("Content/RewardItem{0}/SpriteGotRewardBG", DayIndex));
            SpriteGotRewardIcon[DayIndex] = bindGameObject(string.Format("Content/RewardItem{0}/SpriteGotRewardIcon", DayIndex));
            SpriteGotRewardFlash[DayIndex] = bindGameObject(string.Format("Content/RewardItem{0}/SpriteGotRewardFlash", DayIndex));

            // Each day's arrays are created here and then bound to Item0 and Item1 under that
            // day's slot.
            ObjectRewardItems.Add(DayIndex, new GameObject[MAX_REWARD_NUM_EVERYDAY]);
            LabelItemQuantity.Add(DayIndex, new UILabel[MAX_REWARD_NUM_EVERYDAY]);
            LabelItemQuantityShadow.Add(DayIndex, new UILabel[MAX_REWARD_NUM_EVERYDAY]);
            SpriteBonusIcon.Add(DayIndex, new UISprite[MAX_REWARD_NUM_EVERYDAY]);
            for (int ItemIndex = 0; ItemIndex < MAX_REWARD_NUM_EVERYDAY; ++ItemIndex)
            {
                ObjectRewardItems[DayIndex][ItemIndex]          = bindGameObject(string.Format("Content/RewardItem{0}/Item{1}", DayIndex, ItemIndex));
                LabelItemQuantity[DayIndex][ItemIndex]          = bindGameObject(string.Format("Content/RewardItem{0}/Item{1}/LabelItemQuantity", DayIndex, ItemIndex)).GetComponent<UILabel>();
                LabelItemQuantityShadow[DayIndex][ItemIndex]    = bindGameObject(string.Format("Content/RewardItem{0}/Item{1}/LabelItemQuantityShadow", DayIndex, ItemIndex)).GetComponent<UILabel>();
                SpriteBonusIcon[DayIndex][ItemIndex]            = bindGameObject(string.Format("Content/RewardItem{0}/Item{1}/SpriteBonusIcon", DayIndex, ItemIndex)).GetComponent<UISprite>();
                UISprite BoundIcon = SpriteBonusIcon[DayIndex][ItemIndex];
                // Snapshot of the prefab defaults for this icon, taken before any reward styling
                // is applied.
                IconDefaultAtlas[BoundIcon] = BoundIcon.atlas;
                IconDefaultPosition[BoundIcon] = BoundIcon.transform.localPosition;
                IconDefaultSize[BoundIcon] = new int[] { BoundIcon.width, BoundIcon.height };
            }
        }

        AniTodayShow = bindGameObject("AniTodayShow");

        // Binds the sprites Number_0 through Number_5.
        AutoNumber = new UISprite[6];
        for (int index = 0; index < AutoNumber.Length; index++)
        {
            AutoNumber[index] = bindGameObject("AutoNumber/Number_" + index).GetComponent<UISprite>();
        }

        ObjTotalDollarUnit = bindGameObject("TitleTotalDollarUnit");
        // The two listed language values select the _tw unit sprite. Every other language selects
        // _us.
        if (Localization.language == "Chinese" || Localization.language == "Simplified")
        {
            ObjTotalDollarUnit.GetComponent<UISprite>().spriteName = "totalvalue_dollar_tw";
        }
        else
        {
            ObjTotalDollarUnit.GetComponent<UISprite>().spriteName = "totalvalue_dollar_us"; 
        }

        ObjMessageRewardBlackScreen = bindGameObject("MessageRewardBlackScreen");

        ObjMessageBox = bindGameObject("MessageReward");
        ID_MessageBoxButtonOK = bindGameObject("MessageReward/ButtonOK").GetInstanceID();
        ScrollViewRewardMsg = bindGameObject("MessageReward/RewardContent/Anchor/ContentBox/Content").GetComponent<UjScrollView>();
        // Texts come from the XML string table through FormatXMLString.
        bindGameObject("MessageReward/LabelYouGotIt").GetComponent<UILabel>().text = FormatXMLString(11072);
        UILabel LabelDesc = bindGameObject("MessageReward/LabelDesc").GetComponent<UILabel>();
        // English uses font size 28 and all other languages use 36.
        if (Localization.language == "English")
        {
            LabelDesc.fontSize = 28;
        }
        else
        {
            LabelDesc.fontSize = 36;
        }
        LabelDesc.text = FormatXMLString(11073);

        LabelRemainTime = bindGameObject("Content/LabelRemainTime").GetComponent<UILabel>();

        // The reward message and its black backdrop start hidden. OnClickMessageBoxButtonOK hides
        // them again.
        ObjMessageRewardBlackScreen.SetActive(false);
        ObjMessageBox.SetActive(false);

        // The timer ticks every 1000 ms. The direct call right after starting it fills the label
        // at once instead of waiting for the first tick.
        TimerRemainTime = new PELMEVOTimer();
        TimerRemainTime.Elapsed += OnUpdateByTimer;
        TimerRemainTime.Interval = 1000;
        TimerRemainTime.Enabled = true;
        TimerRemainTime.Start();
        OnUpdateByTimer(null, null);

        // The free track is the default until a caller switches NowRewardAct.
        NowRewardAct = (int)MsgServerType._on_req_login_bonus_get._free_reward;

        // Runs after all bindings are done, so V_Init can use every field bound above.
        V_Init();
        setOrder(DefNguiOrder.LOGIN_BONUS);
    }

    protected virtual void V_Init()
    {
            
    }

    protected void RefreshUI()
    {
        LabelFinishedDay.text = _BonusData.LastTime.ToString();
        // Replaces the %S1 placeholder with the login day count.
        LabelNowDayNumber.text = FormatXMLString(11061).Replace("%S1", _BonusData.LoginDayCount.ToString());

        // LoginDayCount is one-based, so index LoginDayCount - 1 is today's slot. A value of 0, or
        // one above the slot count, throws IndexOutOfRangeException. The marker is then raised 18
        // units above the slot.
        AniTodayShow.transform.localPosition = RewardsObjectParent[_BonusData.LoginDayCount - 1].transform.localPosition;
        AniTodayShow.transform.localPosition += new Vector3(0, 18, 0);

        V_RefreshUI();
    }

    protected virtual void V_RefreshUI()
    {

    }

    /// <summary>
    /// Fills every slot from the free track. Days with an index below ReceivedDayCount show the
    /// claimed marks. For example, ReceivedDayCount 3 marks indices 0, 1 and 2.
    /// </summary>
    protected void SetItemsToFreeType()
    {
        for (int DayNum = 0; DayNum < _BonusData.FreeRewardDayNum; ++DayNum)
        {
            SetItemContentByDay(DayNum, _BonusData.FreeRewardData[DayNum]);

            if (DayNum < _BonusData.ReceivedDayCount)
            {
                SpriteGotRewardBG[DayNum].SetActive(true);
                SpriteGotRewardIcon[DayNum].SetActive(true);
            }
            else
            {
                SpriteGotRewardBG[DayNum].SetActive(false);
                SpriteGotRewardIcon[DayNum].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The slot arrays are sized from FreeRewardDayNum, so PayRewardDayNum must not be larger.
    /// </summary>
    protected void SetItemsToPayType()
    {
        for (int DayNum = 0; DayNum < _BonusData.PayRewardDayNum; ++DayNum)
        {
            SetItemContentByDay(DayNum, _BonusData.PayRewardData[DayNum]);

            // Claimed marks appear only once payment is accepted. Otherwise every mark is cleared,
            // even for days already received on the free track.
            if (_BonusData.PaymentStatus == (int)MsgServerType._on_req_login_bonus_new_type._payment_accept
                && DayNum < _BonusData.ReceivedDayCount)
            {
                SpriteGotRewardBG[DayNum].SetActive(true);
                SpriteGotRewardIcon[DayNum].SetActive(true);
            }
            else
            {
                SpriteGotRewardBG[DayNum].SetActive(false);
                SpriteGotRewardIcon[DayNum].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows up to MAX_REWARD_NUM_EVERYDAY items of one day, fills their icon and text, and hides
    /// the item widgets the day has no data for.
    /// </summary>
    private void SetItemContentByDay(int DayNum, LoginBonusItemData[] ItemsData)
    {
        string SetContent = string.Empty;

        for (int ItemIndex = 0; ItemIndex < MAX_REWARD_NUM_EVERYDAY; ++ItemIndex)
        {
            if (ItemIndex < ItemsData.Length)
            {
                if (ObjectRewardItems[DayNum][ItemIndex].activeSelf == false)
                {
                    ObjectRewardItems[DayNum][ItemIndex].SetActive(true);
                }

                // Slots are reused when switching tracks, so the icon is reset to its captured
                // defaults before any type-specific styling is applied.
                UISprite Icon = SpriteBonusIcon[DayNum][ItemIndex];
                Icon.atlas = IconDefaultAtlas[Icon];
                Icon.transform.localPosition = IconDefaultPosition[Icon];
                Icon.width = IconDefaultSize[Icon][0];
                Icon.height = IconDefaultSize[Icon][1];
                Icon.spriteName = GetRewardItemIconName(ItemsData[ItemIndex].RewardType, ItemsData[ItemIndex], DayNum);
                if (DayNum == 2 || DayNum == 6)
                {
                    if (ItemsData[ItemIndex].RewardType == (int)DefLoginBonusReward.RWTP._COINS)
                    {
                        //愛心神卡特殊樣式
                        Icon.transform.localPosition = Vector3.zero;
                        Icon.width = 117;
                        Icon.height = 104;
                    }
                }
                // Avatar frame icons come from a separate atlas loaded from the bundle. They are
                // drawn at 100x100 and shifted 26 units down.
                if (ItemsData[ItemIndex].RewardType == (int)DefLoginBonusReward.RWTP._AVATAR_FRAME)
                {
                    Icon.atlas = ResourcesBundleLoader.Load("_atlas/frameIcon/frame_icon_1_2dui", typeof(UIAtlas)) as UIAtlas;
                    Icon.transform.localPosition = new Vector3(0, -26);
                    Icon.width = 100;
                    Icon.height = 100;
                }

                // The label and its shadow receive the same bold text, built by the slot formatter
                // for this reward type.
                SetContent = AddBBCodeSymbol(MakeRewardContent[ItemsData[ItemIndex].RewardType](ItemsData[ItemIndex]));
                LabelItemQuantity[DayNum][ItemIndex].text = SetContent;
                LabelItemQuantityShadow[DayNum][ItemIndex].text = SetContent;
            }
            else
            {
                if (ObjectRewardItems[DayNum][ItemIndex].activeSelf == true)
                {
                    ObjectRewardItems[DayNum][ItemIndex].SetActive(false);
                }
            }
        }

        // A single item is centered at the origin. With two items, Item0 moves up to y = 72 and
        // Item1 keeps its prefab position.
        if (ItemsData.Length == 1)
        {
            ObjectRewardItems[DayNum][0].transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (ItemsData.Length == 2)
        {
            ObjectRewardItems[DayNum][0].transform.localPosition = new Vector3(0, 72, 0);
        }
    }

    /// <summary>
    /// Timeline: the background fades in over 1 s; the icon fades in and shrinks from scale 12 to 1
    /// over 0.5 s; the flash waits 0.4 s, then fades to 0.6 alpha in 0.2 s and out in 0.1 s while
    /// scaling from 1 to 3 over 0.3 s.
    /// </summary>
    protected void PlayItemToReceived(int BonusItemIndex, bool OnAnimationFinished = true)
    {
        SpriteGotRewardBG[BonusItemIndex].SetActive(true);
        UISprite BGSprite = SpriteGotRewardBG[BonusItemIndex].GetComponent<UISprite>();
        BGSprite.color = new Color(1, 1, 1, 0);

        TweenParms tp = new TweenParms();
        tp.Prop("color", new Color(1f, 1f, 1f, 1f));
        // Only the 1 s background fade carries the completion callback, so with the default true
        // value the claim goes out about 1 s after the call.
        if (OnAnimationFinished)
        {
            tp.OnComplete(AfterReceivedAnimation);     // 動畫完之後做的動作     
        }
        HOTween.To(BGSprite, 1, tp);//持續時間


        SpriteGotRewardIcon[BonusItemIndex].SetActive(true);
        UISprite IconButton = SpriteGotRewardIcon[BonusItemIndex].GetComponent<UISprite>();
        IconButton.color = new Color(1, 1, 1, 0);

        tp = new TweenParms();
        tp.Prop("color", new Color(1f, 1f, 1f, 1f));
        tp.Ease(EaseType.EaseInCirc);


        HOTween.To(IconButton, 0.5f, tp); //持續時間


        TweenParms tp2 = new TweenParms();
        SpriteGotRewardIcon[BonusItemIndex].transform.localScale = new Vector3(12, 12, 12);
        tp2.Prop("localScale", new Vector3(1, 1, 1));
        tp2.Ease(EaseType.EaseInCirc);

        HOTween.To(SpriteGotRewardIcon[BonusItemIndex].transform, 0.5f, tp2); //持續時間


        SpriteGotRewardFlash[BonusItemIndex].SetActive(true);
        IconButton = SpriteGotRewardFlash[BonusItemIndex].GetComponent<UISprite>();
        IconButton.color = new Color(1, 1, 1, 0);

        Sequence seqFlash = new Sequence(new SequenceParms());
        seqFlash.AppendInterval(0.4f);
        seqFlash.Append(HOTween.To(IconButton, 0.2f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0.6f))));
        seqFlash.Append(HOTween.To(IconButton, 0.1f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f))));
        seqFlash.Play();

        TweenParms tp3 = new TweenParms();
        SpriteGotRewardFlash[BonusItemIndex].transform.localScale = new Vector3(1f, 1f, 1f);
        tp3.Delay(0.4f);
        tp3.Prop("localScale", new Vector3(3, 3, 3));
        HOTween.To(SpriteGotRewardFlash[BonusItemIndex].transform, 0.3f, tp3);

        // The close button stays hidden for 1 s, the length of the background fade. The
        // auto-killed sequence then shows it again.
        BtnX.SetActive(false);
        Sequence seqDelayButton = new Sequence(new SequenceParms().AutoKill(true));
        seqDelayButton.AppendInterval(1f);
        seqDelayButton.AppendCallback(() =>
        {
            BtnX.SetActive(true);
        });
        seqDelayButton.Play();
    }

    protected void AfterReceivedAnimation()
    {
        // The claim carries the bonus type and NowRewardAct, so NowRewardAct has to name the
        // intended track before the last animation finishes.
        cs_net_sender.getInstance.sendClientAction((ushort)Protocol.CS_ACT_REQ_LOGIN_BONUS_GET, NowLoginBonusType, NowRewardAct);
    }

    protected void OnClickMessageBoxButtonOK()
    {
        // Hides the message and its backdrop and brings back the close button.
        ObjMessageBox.SetActive(false);
        ObjMessageRewardBlackScreen.SetActive(false);
        BtnX.SetActive(true);
    }
    
    /// <summary>
    /// Builds both keys under activity_background/ and preallocates 590x286 RGBA4444 textures for
    /// the download call. Dictionary.Add throws ArgumentException if called again before V_Destroy
    /// clears it, or if both names are equal.
    /// </summary>
    protected void DownloadBackground(string FreeTextureName, string PayTextureName)
    {
        FreeBackgroundURL = "activity_background/" + FreeTextureName;
        _DownloadTexturesTemporary.Add(FreeBackgroundURL, new Texture2D(590, 286, TextureFormat.RGBA4444, false, true));

        PayBackgroundURL = "activity_background/" + PayTextureName;
        _DownloadTexturesTemporary.Add(PayBackgroundURL, new Texture2D(590, 286, TextureFormat.RGBA4444, false, true));

        cs_main.getInstance.getCsWS.DownloadLoginBonusImage(_DownloadTexturesTemporary);
    }

    /// <summary>
    /// True when exactly the two entries added by DownloadBackground are present.
    /// </summary>
    protected bool IsDownloadTextures()
    {
        if (_DownloadTexturesTemporary.Count == 2)
        {
            return true;
        }

        return false;
    }

    protected void SetBackgroundToFreeState()
    {
        // Throws KeyNotFoundException if DownloadBackground has not run, because the URL is then
        // not a key.
        BackgroundTexture.mainTexture = _DownloadTexturesTemporary[FreeBackgroundURL];
    }

    protected void SetBackgroundToPayState()
    {
        BackgroundTexture.mainTexture = _DownloadTexturesTemporary[PayBackgroundURL];
    }

    /// <summary>
    /// Stopping the timer ends the ticks that write to the label. Clearing the dictionary lets a
    /// later DownloadBackground add its keys again.
    /// </summary>
    override protected void V_Destroy()
    {
        if (TimerRemainTime != null)
            TimerRemainTime.Stop();
        _DownloadTexturesTemporary.Clear();
    }

    /// <summary>
    /// The table string has null characters trimmed from both ends, then %S1 is replaced with
    /// RewardParam1.
    /// </summary>
    private string MsgMoney(LoginBonusItemData itemData)
    {
        string format = FormatXMLString(11063);
        format = format.Trim(new char[] { '\0' });
        format = format.Replace("%S1", itemData.RewardParam1.ToString());
        return format;
    }

    /// <summary>
    /// %S1 is the scratch card name found through RewardParam2, %S2 is RewardParam3 as cash text,
    /// and %S3 is RewardParam1. If the scratch data is missing, the name ID is 0, which
    /// FormatXMLString logs and turns into empty text.
    /// </summary>
    private string MsgScratch(LoginBonusItemData itemData)
    {
        string formatOrigin = FormatXMLString(11064);
        string format = formatOrigin.Replace("%S1", FormatXMLString(GetScratchNameID((int)itemData.RewardParam2)));
        format = format.Replace("%S2", GMethod.conversionCash(itemData.RewardParam3, 0));
        format = format.Replace("%S3", itemData.RewardParam1.ToString());

        return format;
    }

    /// <summary>
    /// Fills only %S2 with RewardParam3 as cash text and %S3 with RewardParam1.
    /// </summary>
    private string MsgXiangqiMJ(LoginBonusItemData itemData)
    {
        string formatOrigin = FormatXMLString(11066);
        string format = formatOrigin.Replace("%S2", GMethod.conversionCash(itemData.RewardParam3, 0));
        format = format.Replace("%S3", itemData.RewardParam1.ToString());

        return format;
    }

    /// <summary>
    /// Same substitution as MsgXiangqiMJ, but using its own table string.
    /// </summary>
    private string MsgMJBingo(LoginBonusItemData itemData)
    {
        string formatOrigin = FormatXMLString(11065);
        string format = formatOrigin.Replace("%S2", GMethod.conversionCash(itemData.RewardParam3, 0));
        format = format.Replace("%S3", itemData.RewardParam1.ToString());

        return format;
    }

    /// <summary>
    /// %S1 is the item card name looked up by RewardParam1, and %S2 is the count in RewardParam2.
    /// </summary>
    private string MsgItemCard(LoginBonusItemData itemData)
    {
        string format = FormatXMLString(11068);

        format = format.Trim(new char[] { '\0' });
        format = format.Replace("%S1", GetItemCardName((int)itemData.RewardParam1));
        format = format.Replace("%S2", itemData.RewardParam2.ToString());

        return format;
    }

    /// <summary>
    /// %S1 takes RewardParam2, and %S2 takes RewardParam1 as cash text.
    /// </summary>
    private string MsgMonopoly(LoginBonusItemData itemData)
    {
        string format = FormatXMLString(11067);
        format = format.Trim(new char[] { '\0' });
        format = format.Replace("%S1", itemData.RewardParam2.ToString());
        format = format.Replace("%S2", GMethod.conversionCash(itemData.RewardParam1, 0));

        return format;
    }

    /// <summary>
    /// Slot label formatters. The "x" forms put a count after the value, so RewardParam3 = 5 gives
    /// a text ending in "x5".
    /// </summary>
    private string RewardContentMoney(LoginBonusItemData itemData)
    {
        return itemData.RewardParam1.ToString();
    }

    private string RewardContentScratch(LoginBonusItemData itemData)
    {
        return GMethod.conversionCash(itemData.RewardParam1, 0) + "x" + itemData.RewardParam3.ToString();
    }
    private string RewardContentXiangqiMJ(LoginBonusItemData itemData)
    {
        return GMethod.conversionCash(itemData.RewardParam1, 0) + "x" + itemData.RewardParam3.ToString();
    }
    private string RewardContentMJBingo(LoginBonusItemData itemData)
    {
        return GMethod.conversionCash(itemData.RewardParam1, 0) + "x" + itemData.RewardParam3.ToString();
    }

    private string RewardContentItemCard(LoginBonusItemData itemData)
    {
        return GetItemCardName((int)itemData.RewardParam1) + "x" + itemData.RewardParam2.ToString();
    }

    private string RewardContentMonopoly(LoginBonusItemData itemData)
    {
        return GMethod.conversionCash(itemData.RewardParam1, 0) + "x" + itemData.RewardParam2.ToString();
    }
    private string RewardContentAvatarFrame(LoginBonusItemData itemData)
    {
        return string.Empty;
    }
    /// <summary>
    /// Shaped as a per-row callback. The index is ignored and every row shows today's rewards from
    /// the track in NowRewardAct, one message per line.
    /// </summary>
    private void UpdateMessageScrollView(Transform t, int index)
    {
        t.Find("LabelTitle").GetComponent<UILabel>().text = GetDayNumberText(_BonusData.LoginDayCount);

        LoginBonusItemData[] ItemsData;
        if (NowRewardAct == (int)MsgServerType._on_req_login_bonus_get._free_reward)
        {
            ItemsData = _BonusData.FreeRewardData[_BonusData.LoginDayCount - 1];
        }
        else
            ItemsData = _BonusData.PayRewardData[_BonusData.LoginDayCount - 1];

        string SetContent = string.Empty;
        for (int DataIndex = 0; DataIndex < ItemsData.Length; ++DataIndex)
        {
            if (DataIndex > 0)
            {
                SetContent += "\n";
            }

            SetContent += MakeMessageMapping[ItemsData[DataIndex].RewardType](ItemsData[DataIndex]);
        }
        t.Find("LabelContent").GetComponent<UILabel>().text = SetContent;
    }
    /// <summary>
    /// Row index maps to pay day StartDayToReceive + index. For example, StartDayToReceive 2 and
    /// row 0 read PayRewardData[2] under the title for day 3.
    /// </summary>
    private void UpdateMessageScrollViewAfterPurchase(Transform t, int index)
    {
        t.Find("LabelTitle").GetComponent<UILabel>().text = GetDayNumberText(_BonusData.StartDayToReceive + index + 1);
        LoginBonusItemData[] ItemsData = _BonusData.PayRewardData[_BonusData.StartDayToReceive + index];

        string SetContent = string.Empty;
        for (int DataIndex = 0; DataIndex < ItemsData.Length; ++DataIndex)
        {
            if (DataIndex > 0)
            {
                SetContent += "\n";
            }

            SetContent += MakeMessageMapping[ItemsData[DataIndex].RewardType](ItemsData[DataIndex]);
        }
        t.Find("LabelContent").GetComponent<UILabel>().text = SetContent;
    }

    /// <summary>
    /// Same mapping as the purchase variant, but it reads the free track, so several claimed free
    /// days can be listed one per row.
    /// </summary>
    private void UpdateMessageScrollViewMultiReward(Transform t, int index)
    {
        t.Find("LabelTitle").GetComponent<UILabel>().text = GetDayNumberText(_BonusData.StartDayToReceive+index+1);
        LoginBonusItemData[] ItemsData = _BonusData.FreeRewardData[_BonusData.StartDayToReceive + index];

        string SetContent = string.Empty;
        for (int DataIndex = 0; DataIndex < ItemsData.Length; ++DataIndex)
        {
            if (DataIndex > 0)
            {
                SetContent += "\n";
            }

            SetContent += MakeMessageMapping[ItemsData[DataIndex].RewardType](ItemsData[DataIndex]);
        }
        t.Find("LabelContent").GetComponent<UILabel>().text = SetContent;
    }

    /// <summary>
    /// IDs of 1 or less are logged and yield an empty string. Otherwise the table text has each
    /// literal backslash-n turned into a real newline.
    /// </summary>
    private string FormatXMLString(int strID)
    {
        string ret = null;

        if (strID > 1)
        {
            ret = cs_xml_data.getInstance.getStr(strID);
        }
        else
        {
            Debug.LogError("Unknow string ID = " + strID);
            return string.Empty;
        }
        ret = ret.Replace("\\n", "\n");

        return ret;
    }

    private string GetRewardItemIconName(int RewardType, LoginBonusItemData itemData, int DayNum)
    {
        // The item ID is offset from _COINS_0 by RewardType - 1. RewardType 1 maps to _COINS_0
        // itself and RewardType 3 maps two past it.
        cs_item_data_xml ItemsXml = cs_xml_data.getInstance.getItemData(((itemData.RewardType - 1) + (int)DefLoginBonusReward.RWTP_IMG._COINS_0));
        if(ItemsXml == null)
        {
            Debug.LogError("[LoginBonus] Item data is not exist ! ItemID = " + ((itemData.RewardType - 1) + (int)DefLoginBonusReward.RWTP_IMG._COINS_0));
            return string.Empty;
        }

        string ItemIconName = string.Empty;
        if (RewardType == (int)DefLoginBonusReward.RWTP._COINS)
        {
            // Coin icon tiers by zero-based day: indices 0 and 1 use _1, indices 3 and 4 use _2,
            // and index 2 plus 5 and above use _3.
            if (DayNum == 2 || DayNum >= 5)
            {
                return "loginbonus_icon_" + ItemsXml.getIcon + "_3";
            }
            else if (DayNum > 2)
            {
                return "loginbonus_icon_" + ItemsXml.getIcon + "_2";
            }
            else
                return "loginbonus_icon_" + ItemsXml.getIcon + "_1";
        }
        else if (RewardType == (int)DefLoginBonusReward.RWTP._LUCKY_CARD)
        {
            // Scratch cards, item cards and avatar frames take their icon names from their own
            // data. Other types fall through to the item XML icon.
            return GetScratchIconName((int)itemData.RewardParam2);
        }
        else if (RewardType == (int)DefLoginBonusReward.RWTP._ITEM_CARD)
        {
            return GetItemCardIconName((int)itemData.RewardParam1);
        }
        else if (RewardType == (int)DefLoginBonusReward.RWTP._AVATAR_FRAME)
        {
            return GetAvatarFrameName((int)itemData.RewardParam1);
        }

        ItemIconName = ItemsXml.getIcon.ToString();
        return "loginbonus_icon_" + ItemIconName;
    }

    /// <summary>
    /// Each of these lookups returns an empty string, or 0 for the name ID, when its data entry is
    /// missing.
    /// </summary>
    private string GetScratchIconName(int ScratchID)
    {
        cs_scratch_data_xml ScratchXml = cs_xml_data.getInstance.getScratchData(ScratchID);
        if (ScratchXml == null)
        {
            return string.Empty;
        }

        return ScratchXml.getThemeName;
    }

    private int GetScratchNameID(int ScratchID)
    {
        cs_scratch_data_xml ScratchXml = cs_xml_data.getInstance.getScratchData(ScratchID);
        if (ScratchXml == null)
        {
            return 0;
        }

        return ScratchXml.getNameId;
    }

    private string GetItemCardIconName(int ItemCardID)
    {
        cs_item_card_data_xml ItemCardDataXml = cs_xml_data.getInstance.getItemCardData(ItemCardID);
        if (ItemCardDataXml == null)
        {
            return string.Empty;
        }

        return ItemCardDataXml.icon_id;
    }

    private string GetAvatarFrameName(int _avaterFrameId)
    {
        AvaterFrameData dataFrame = DatasManager.Get<AvaterDatas>().GetFrameData(_avaterFrameId);
        if (dataFrame == null)
        {
            return string.Empty;
        }
        return dataFrame.IconName;
    }

    private string GetItemCardName(int ItemCardID)
    {
        cs_item_card_data_xml ItemCardDataXml = cs_xml_data.getInstance.getItemCardData(ItemCardID);
        if (ItemCardDataXml == null)
        {
            return string.Empty;
        }

        return FormatXMLString(ItemCardDataXml.name_id);
    }

    /// <summary>
    /// Fills %S1 with the day number, then trims full-width colons from both ends of the text.
    /// </summary>
    private string GetDayNumberText(int DayNumber)
    {
        string getDayNumber = FormatXMLString(11062);
        getDayNumber = getDayNumber.Replace("%S1", DayNumber.ToString()).Trim(new char[] { '：' });

        return getDayNumber;
    }

    /// <summary>
    /// Wraps the text in NGUI's bold BBCode tags.
    /// </summary>
    public string AddBBCodeSymbol(string Word)
    {
        return string.Format("[b]{0}[/b]", Word);
    }

    /// <summary>
    /// Maps each character to a digit sprite, uses the point sprite for '.', and blanks unused
    /// sprites. Characters past the sixth are dropped.
    /// </summary>
    protected void SetTotalRewardValue(string Number)
    {
        char[] CharsNumber = Number.ToCharArray();

        int valueLength = CharsNumber.Length;

        for (int index = 0; index < AutoNumber.Length; index++)
        {
            if (index < valueLength)
            {
                if (string.Compare(CharsNumber[index].ToString(), ".") == 0)
                {
                    AutoNumber[index].spriteName = "loginbonus_number_point";
                }
                else
                {
                    AutoNumber[index].spriteName = "loginbonus_number_" + CharsNumber[index];
                }
            }
            else
            {
                AutoNumber[index].spriteName = string.Empty;
            }
        }

        // Moves the unit 30 units left per blank sprite, so "12.5" leaves two blanks and shifts it
        // 60 units. The shift is relative to the current position, so it adds up across calls.
        ObjTotalDollarUnit.transform.localPosition = new Vector3(ObjTotalDollarUnit.transform.localPosition.x - ((AutoNumber.Length - valueLength) * 30),
                                                                    ObjTotalDollarUnit.transform.localPosition.y,
                                                                    ObjTotalDollarUnit.transform.localPosition.z);
    }

    /// <summary>
    /// Sums the coin rewards of free days from StartDayToReceive through LoginDayCount - 1. For
    /// example, a start of 1 with day count 4 adds days 1, 2 and 3. Any other track leaves the
    /// total at 0, and no animation plays.
    /// </summary>
    protected void ShowAddMoneyAnimation(int RewardAct)
    {
        long MoneyNumber = 0;

        LoginBonusItemData[] ItemsData = null;

        if (RewardAct == (int)MsgServerType._on_req_login_bonus_get._free_reward)
        {
            for (int DataIndex = _BonusData.StartDayToReceive; DataIndex < _BonusData.LoginDayCount; ++DataIndex)
            {
                ItemsData = _BonusData.FreeRewardData[DataIndex];

                MoneyNumber += GetMoneyNumberInRewardItem(ItemsData);
            }
        }


        if (MoneyNumber > 0)
        {
            GMethod.setAddMoneyAnime(_panelGameObj, MoneyNumber, 1, 10);
        }
    }

    /// <summary>
    /// Returns the RewardParam1 of the first coin item only, or 0 if the day has no coins.
    /// </summary>
    private long GetMoneyNumberInRewardItem(LoginBonusItemData[] itemsData)
    {
        for (int Index = 0; Index < itemsData.Length; ++Index)
        {
            if(itemsData[Index].RewardType == (int)DefLoginBonusReward.RWTP._COINS)
            {
                return itemsData[Index].RewardParam1;
            }    
        }

        return 0;
    }
    
    /// <summary>
    /// Queues one callback every 0.3 s for days StartDay through EndDay - 1. For example, 2 to 5
    /// plays days 2, 3 and 4 at 0, 0.3 and 0.6 s.
    /// </summary>
    protected void SequencePlayReceiveAnimaition(int StartDay, int EndDay)
    {
        Sequence seqReceived = new Sequence();
        
        for (int DayIndex = StartDay; DayIndex < EndDay; ++DayIndex)
        {
            seqReceived.AppendCallback(PlayReceiveAnimation, DayIndex);
            seqReceived.AppendInterval(0.3f);
        }

        seqReceived.Play();
    }

    private void PlayReceiveAnimation(TweenEvent data)
    {
        // parms[0] is the day index passed to AppendCallback. Only today's index, LoginDayCount -
        // 1, plays with the completion callback that sends the claim.
        int DayNumber = (int)((object[])data.parms)[0];
        if (DayNumber == _BonusData.LoginDayCount - 1)
        {
            //最後一項播完動畫後進行其他流程
            PlayItemToReceived(DayNumber);
        }
        else
        {
            //播放道具領取動畫
            PlayItemToReceived(DayNumber, false);
        }
    }

    /// <summary>
    /// Each call takes one second off the shared ChangeDateTime, including the direct call in
    /// V_Create, and the shown value stops at 0.
    /// </summary>
    private void OnUpdateByTimer(object source, System.Timers.ElapsedEventArgs e)
    {
        if (_BonusData.ChangeDateTime > 0)
        {
            _BonusData.ChangeDateTime--;

            LabelRemainTime.text = FormatXMLString(11077) + GMethod.getTimeFromSec(_BonusData.ChangeDateTime);
        }
        else
        {
            LabelRemainTime.text = FormatXMLString(11077) + GMethod.getTimeFromSec(0);
        }
    }

    /// <summary>
    /// Escape first closes an open reward message. Otherwise it unregisters the panel and hides it
    /// without destroying it.
    /// </summary>
    public override void EscapeHandle()
    {
        if(ObjMessageBox.activeSelf == true)
        {
            OnClickMessageBoxButtonOK();
        }
        else
        {
            EscapeManager.Instance.Unregister(this);
            _panelGameObj.SetActive(false);
        }
    }
}
