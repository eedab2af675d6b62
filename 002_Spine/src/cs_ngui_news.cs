/*
 * Shows one broadcast news item at a time in a banner panel and keeps at most one waiting item.
 * Items arrive through V_OnNguiBridge from the news subject and go to TryShowWnd. TryShowWnd
 * checks IsCanShow and IsCanAllAreaNewsOverride, then InitAllUI hides every element, SettingMode
 * turns on the elements for the item's play area, and ContentAnalysis fills in the name and
 * amount. Game-state notifications switch an ignore mode on and off; while it is on, only items
 * whose weight reaches SUPER_LARGE get through. FrameOut and ShowNextNews are public and are not
 * called inside this class, so ending an item is driven from outside through them, ShowFrame and
 * State.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public sealed class cs_ngui_news : cs_ngui_base
{
    /// <summary>
    /// Clickable root of the banner. Every label and sprite below is looked up under it, and
    /// ImmediateMode switches off its BoxCollider.
    /// </summary>
    private GameObject _button;
    private UISprite _spriteLabel1;
    private UISprite _spriteLabel1Other;
    private UISprite _spriteLabel1Lottery;
    private UISprite _spriteLabel1MachineJP;
    private GameObject _spriteLabel1BG;
    private GameObject _spriteLabel1BGR;
    private GameObject _spriteLabel2;
    private GameObject _spriteLabel2LotteryResault;
    private GameObject _spriteLabel2LotteryCD;
    private GameObject _spriteLabel2Lottery;
    private GameObject _spriteLabel2BosswarResult;
    private UILabel _nameLabel;
    private UILabel _numLabel;
    private UILabel _nameLabelLotteryResault;
    private UILabel _numLabelLotteryResault;
    private UILabel _numLabelLotteryCD;
    private UILabel _numLabelLottery;
    private UILabel _nameLabelLottery;
    private UILabel _numLabelBosswarResult;
    private GameObject _spriteLabel1BingoJP;
    private GameObject _spriteLabel1BingoNo1;
    private GameObject _spriteLabel1Scratch;
    private GameObject _spriteLabel1Luckybox;
    private GameObject _spriteLabel1HorseJP;
    private GameObject _spriteLabel1HorseBW;
    private GameObject _spriteLabel1MonopolyDJP;
    private GameObject _spriteLabel1MonopolyCJP;
    private GameObject _spriteLabel1AllDumpingWin;
    private GameObject _spriteLabel1Bosswar;
    private GameObject _spriteLabel1MJBingo;
    private TweenAlpha _tweenAlpha;
    private GameObject _background;
    private GameObject _radBackground;
    /// <summary>
    /// Set by ImmediateMode. While it is true, ContentAnalysis leaves the label text alone. The
    /// next InitAllUI turns the button collider back on and clears it.
    /// </summary>
    private bool _isActiveImmediateMode;
    /// <summary>
    /// Values of _state: NO_SHOW after ShowNextNews, FADE_IN after FrameIn and FADE_OUT after
    /// FrameOut.
    /// </summary>
    public const int NO_SHOW = 0;
    public const int FADE_IN = 1;
    public const int FADE_OUT = 2;
    /// <summary>
    /// The value 1000 is also the notify kind for incoming news and for the click notification sent
    /// to CommonSubject.
    /// </summary>
    public const int MAX_SHOW_FRAME = 1000;
    public const int FADE_OUT_TIME = 250;
    private string _sceneName = "";
    private uint _oldNewsWeight;
    private int _showFrame;
    private int _state;
    /// <summary>
    /// True between game-state notifications 1014 and 1015. While it is set, IsCanShow admits only
    /// items whose weight reaches SUPER_LARGE.
    /// </summary>
    private bool _isIgnoreNews;
    /// <summary>
    /// Applied in V_Create and RestorePositionAndScale. The scene-name constructor leaves them at
    /// zero and one.
    /// </summary>
    private Vector3 _localPosition = Vector3.zero;
    private Vector3 _localScale = Vector3.one;
    private UIPanel _panel;
    /// <summary>
    /// Holds at most one item, because NewsBufferAddNews clears it before each enqueue. A newer
    /// rejected item therefore replaces an older waiting one.
    /// </summary>
    private Queue<cs_news_content> _newsBuffer = new Queue<cs_news_content>();
    /// <summary>
    /// Item currently laid out, or null when there is none. TryShowWnd compares new items against
    /// it, and the click handler reads its account id.
    /// </summary>
    private cs_news_content _newsContent;
    /// <summary>
    /// Both constructors load the same prefab and subscribe to news and game-state notifications.
    /// This one also records the scene name and keeps the default position and scale.
    /// </summary>
    public cs_ngui_news(string sceneName)
        :
        base(false, false, null)
    {
        _prefabName = "share/panel_slot_news";
        _pixelPerfect = false;
        _sceneName = sceneName;
        attachObesrvCb(NewsObs.Instance);
        attachObesrvCb(GameStateObs.Instance);
    }
    /// <summary>
    /// Places and scales the panel at the given values when it is created and whenever
    /// RestorePositionAndScale runs.
    /// </summary>
    public cs_ngui_news(Vector3 localPosition, Vector3 localScale)
        :
        base(false, false, null)
    {
        _prefabName = "share/panel_slot_news";
        _localPosition = localPosition;
        _localScale = localScale;
        _pixelPerfect = false;
        attachObesrvCb(NewsObs.Instance);
        attachObesrvCb(GameStateObs.Instance);
    }
    public int ShowFrame
    {
        get
        {
            return _showFrame;
        }
        set
        {
            _showFrame = value;
        }
    }
    public int State
    {
        get
        {
            return _state;
        }
    }
    protected override void V_Create()
    {
        // Every child is looked up by name under the prefab. A missing child makes Find return
        // null, and the following .gameObject or GetComponent access then throws.
        _button = _panelGameObj.transform.Find("NewsButton").gameObject;
        _panel = _panelGameObj.transform.GetComponent<UIPanel>();
        _tweenAlpha = panelGameObj.transform.GetComponent<TweenAlpha>();
        _panelGameObj.transform.localPosition = _localPosition;
        _panelGameObj.transform.localScale = _localScale;
        _background = _button.transform.Find("Background").gameObject;
        _radBackground = _button.transform.Find("BackgroundRad").gameObject;
        _spriteLabel1BG = _button.transform.Find("SpriteLabel1_BG").gameObject;
        _spriteLabel1BGR = _button.transform.Find("SpriteLabel1_BGR").gameObject;
        _nameLabel = _button.transform.Find("NameLabel").GetComponent<UILabel>();
        _nameLabelLottery = _button.transform.Find("NameLabel_lottery").GetComponent<UILabel>();
        _nameLabelLotteryResault = _button.transform.Find("NameLabel_lottery_resault").GetComponent<UILabel>();
        _numLabel = _button.transform.Find("NumLabel").GetComponent<UILabel>();
        _numLabelLotteryResault = _button.transform.Find("NumLabel_lottery_resault").GetComponent<UILabel>();
        _numLabelLotteryCD = _button.transform.Find("NumLabel_lottery_cd").GetComponent<UILabel>();
        _numLabelLottery = _button.transform.Find("NumLabel_lottery").GetComponent<UILabel>();
        _numLabelBosswarResult = _button.transform.Find("NumLabel_Bosswar_result").GetComponent<UILabel>();
        _spriteLabel1 = _button.transform.Find("SpriteLabel1").GetComponent<UISprite>();
        _spriteLabel1Other = _button.transform.Find("SpriteLabel1_other").GetComponent<UISprite>();
        _spriteLabel1Lottery = _button.transform.Find("SpriteLabel1_lottery").GetComponent<UISprite>();
        _spriteLabel1BingoJP = _button.transform.Find("SpriteLabel1_BingoJP").gameObject;
        _spriteLabel1BingoNo1 = _button.transform.Find("SpriteLabel1_BingoNO1").gameObject;
        _spriteLabel1Scratch = _button.transform.Find("SpriteLabel1_Scratch").gameObject;
        _spriteLabel1Luckybox = _button.transform.Find("SpriteLabel1_Luckybox").gameObject;
        _spriteLabel1HorseJP = _button.transform.Find("SpriteLabel1_HorseJP").gameObject;
        _spriteLabel1HorseBW = _button.transform.Find("SpriteLabel1_HorseBW").gameObject;
        _spriteLabel1MonopolyDJP = _button.transform.Find("SpriteLabel1_MonopolyDJP").gameObject;
        _spriteLabel1MonopolyCJP = _button.transform.Find("SpriteLabel1_MonopolyCJP").gameObject;
        _spriteLabel1AllDumpingWin = _button.transform.Find("SpriteLabel1_AllDumpingWin").gameObject;
        _spriteLabel1Bosswar = _button.transform.Find("SpriteLabel1_Bosswar").gameObject;
        _spriteLabel1MachineJP = _button.transform.Find("SpriteLabel1_MachineJP").GetComponent<UISprite>();
        _spriteLabel1MJBingo = _button.transform.Find("SpriteLabel1_MJBingo").gameObject;
        _spriteLabel2 = _button.transform.Find("SpriteLabel2").gameObject;
        _spriteLabel2LotteryResault = _button.transform.Find("SpriteLabel2_lottery_resault").gameObject;
        _spriteLabel2LotteryCD = _button.transform.Find("SpriteLabel2_lottery_cd").gameObject;
        _spriteLabel2Lottery = _button.transform.Find("SpriteLabel2_lottery").gameObject;
        _spriteLabel2BosswarResult = _button.transform.Find("SpriteLabel2_Bosswar_resault").gameObject;
        // The panel starts hidden and stays so until TryShowWnd accepts the first item.
        V_postVisible(false);
        setOrder(DefNguiOrder.SLOT_NEWS);
    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        // Every click is reported as handled. Only a click on the banner whose current item has a
        // positive account id forwards that id to CommonSubject under kind 1000.
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj == _button && _newsContent.news_acc_id > 0)
            {
                ArrayList list = new ArrayList();
                list.Add((int)_newsContent.news_acc_id);
                CommonSubject.Instance.SubjectNotify(MAX_SHOW_FRAME, list);
            }
            return true;
        }
        return false;
    }
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.NEWS)
        {
            switch (notify_kind)
            {
                case MAX_SHOW_FRAME:
                    // args[0] must be a cs_news_content. An item that cannot be shown now becomes
                    // the single buffered item rather than being dropped.
                    cs_news_content newsContent = ((cs_news_content)(args[0]));
                    if (!TryShowWnd(newsContent))
                    {
                        NewsBufferAddNews(newsContent);
                    }
                    break;
            }
        }
        else if (suject.getSubjectKind() == SubjectKind.GAME_STATE)
        {
            switch (notify_kind)
            {
                // Entering ignore mode removes the current item at once and hides the panel,
                // unless the item's weight reaches SUPER_LARGE.
                case 1014:
                    _isIgnoreNews = true;
                    if (_newsContent != null)
                    {
                        if (ImportantNewsCheck(_newsContent) == false)
                        {
                            _newsContent = null;
                            this.V_postVisible(false);
                        }
                    }
                    break;
                case 1015:
                    // Leaving ignore mode tries the one buffered item. If TryShowWnd rejects it,
                    // it is not buffered again and is lost.
                    _isIgnoreNews = false;
                    if (_newsBuffer.Count > 0)
                    {
                        TryShowWnd(_newsBuffer.Dequeue());
                    }
                    break;
            }
        }
    }
    protected override void V_postVisible(bool isVisible)
    {
        // Visibility is the panel object's active flag, so hiding also deactivates every child.
        _panelGameObj.SetActive(isVisible);
    }
    protected override void V_Destroy()
    {
    }
    /// <summary>
    /// Sets the current alpha and the tween's end value together, so the next FrameIn fades up to
    /// this same level.
    /// </summary>
    public void SetMaxAlpha(float value)
    {
        _panel.alpha = value;
        _tweenAlpha.to = value;
    }
    void NewsBufferAddNews(cs_news_content newContent)
    {
        _newsBuffer.Clear();
        _newsBuffer.Enqueue(newContent);
    }
    bool ImportantNewsCheck(cs_news_content newsContent)
    {
        // The weight depends only on the play area id. An area whose weight is SUPER_LARGE or
        // higher returns true, and such an item is shown even in ignore mode.
        int weight = DefAllAreaNews.GetWeight(newsContent.news_play_area_id);
        if (weight >= (uint)DefAllAreaNews.WEIGHT_ENUM.SUPER_LARGE)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The second parameter is not read. The result depends only on the bingo page and on ignore
    /// mode.
    /// </summary>
    bool IsCanShow(cs_news_content newNewsContent, cs_news_content oldNewsContent = null)
    {
        // Nothing is shown while the bingo object reports page 1. When the call comes from the
        // news notification, the rejected item is buffered.
        if (cs_main.getInstance.getCsBingo.CurPage == 1)
        {
            return false;
        }
        if (_isIgnoreNews && ImportantNewsCheck(newNewsContent) == false)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns the banner to a blank state before each layout, so each mode method only has to turn
    /// on its own elements.
    /// </summary>
    void InitAllUI()
    {
        //Button
        _spriteLabel1.gameObject.SetActive(false);
        _spriteLabel1Other.gameObject.SetActive(false);
        _spriteLabel1Lottery.gameObject.SetActive(false);

        _spriteLabel1BG.SetActive(false);
        _spriteLabel1BGR.SetActive(false);
        _background.SetActive(false);
        _radBackground.SetActive(false);

        _nameLabel.gameObject.SetActive(false);
        _nameLabelLotteryResault.gameObject.SetActive(false);
        _nameLabelLottery.gameObject.SetActive(false);

        _numLabel.gameObject.SetActive(false);
        _numLabelLotteryResault.gameObject.SetActive(false);
        _numLabelLotteryCD.gameObject.SetActive(false);
        _numLabelLottery.gameObject.SetActive(false);
        _numLabelBosswarResult.gameObject.SetActive(false);

        _spriteLabel2.SetActive(false);
        _spriteLabel2LotteryResault.SetActive(false);
        _spriteLabel2LotteryCD.SetActive(false);
        _spriteLabel2Lottery.SetActive(false);
        _spriteLabel2BosswarResult.SetActive(false);

        _spriteLabel1BingoJP.SetActive(false);
        _spriteLabel1BingoNo1.SetActive(false);
        _spriteLabel1HorseJP.SetActive(false);
        _spriteLabel1HorseBW.SetActive(false);
        _spriteLabel1AllDumpingWin.SetActive(false);
        _spriteLabel1Scratch.SetActive(false);
        _spriteLabel1Luckybox.SetActive(false);
        _spriteLabel1MonopolyDJP.SetActive(false);
        _spriteLabel1MonopolyCJP.SetActive(false);
        _spriteLabel1Bosswar.SetActive(false);
        _spriteLabel1MachineJP.gameObject.SetActive(false);
        _spriteLabel1MJBingo.SetActive(false);

        // Restores the default name position, width and text, which GoldJackpotMode, BingoMode,
        // HorseMode and ImmediateMode change. The amount label's text is not cleared, so it keeps
        // the last value until ContentAnalysis overwrites it.
        _nameLabel.transform.localPosition = new Vector3(-107f, -3f, -5f);
        _nameLabel.width = 280;
        _nameLabel.text = "";
        // Clearing the flag here, before SettingMode runs, matters: otherwise ContentAnalysis
        // would skip every item after one immediate-mode item.
        if (true == _isActiveImmediateMode)
        {
            _button.GetComponent<BoxCollider>().enabled = true;
            _isActiveImmediateMode = false;
        }
    }
    bool TryShowWnd(cs_news_content newsContent)
    {
        if (IsCanShow(newsContent) == false)
        {
            return false;
        }
        // With no current item, the new one is compared with itself. That always passes the
        // override check, because the game id and weight are equal.
        if (_newsContent == null)
        {
            _newsContent = newsContent;
        }
        // While an item is shown, a new one replaces it only if it is for the same game and its
        // weight is at least as large. Otherwise false is returned and the notification handler
        // buffers it.
        if (IsCanAllAreaNewsOverride(newsContent, _newsContent) == false)
        {
            return false;
        }
        // The order is reset, then layout, then text. ContentAnalysis depends on the
        // immediate-mode flag that SettingMode may have just set.
        InitAllUI();
        SettingMode(newsContent);
        ContentAnalysis(newsContent);
        // Set only after a successful layout. A rejected item leaves the current one in place.
        _newsContent = newsContent;
        V_postVisible(true);
        FrameIn();
        return true;
    }
    void SettingMode(cs_news_content newsContent)
    {
        // Maps the play area id to one layout method. An id with no case leaves every element
        // hidden from InitAllUI, yet TryShowWnd still makes the panel visible.
        switch (newsContent.news_play_area_id)
        {
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.IMMEDIATE_GRAND_JACKPOT:                   //直接彈出-超級大獎
                ImmediateMode();
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.GOLD_JACKPOT:                              //金色-大獎
                GoldJackpotMode();
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.BIG_WIN:                                   //微墨黃-BigWin
                BigWinMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.HUGE_WIN:
                BigWinMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.SUPER_WIN:                                 //深黑金-MegaWin
                BigWinMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.GAMING_JACKPOT:                            //遊戲大獎-博美獎
                OtherMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.GAMING_SUPER:                              //遊戲超級獎-超級獎
                OtherMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.GAMING_EPIC:                               //遊戲超超級獎-神獎
                OtherMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.Lottery:                                   //直接彈出-彩券
                LotteryMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.Lottery_CD:                                //直接彈出-彩券cd
                LotteryMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.Lottery_sorteo:                            //直接彈出-彩券摸彩結果
                LotteryMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.BINGO_JACKPOT:                             //直接彈出-Bingo金色大獎
                BingoMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.BINGO_GOLD:                                //直接彈出-Bingo白色1獎
                BingoMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.SCRATCH_COLA:                              //Scratch-可樂轟炸
                ScratchMode();
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.SCRATCH_7GIFT:                             //Scratch-七星禮金
                ScratchMode();
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.SCRATCH_GOLDENJP:                          //Scratch-驚喜777
                ScratchMode();
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.SCRATCH_7UP:                               //Scratch-7up滑輪
                ScratchMode();
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.HORSE_JACKPOT:                             //賽馬大獎
                HorseMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.HORSE_BIG_WIN:                             //大賽全轉
                HorseMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.LUCKY_BOX:                                 //直接彈出-彩金盒
                LuckyBoxMode();
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.MONOPOLY_REAL_BANKCAPITAL_WIN:             //大富翁大獎
                MonopolyMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.MONOPOLY_REAL_RICHCAPITAL_WIN:             //大富翁資金池
                MonopolyMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.PANDA_ALL_DUMPING_WIN:                     //Panda一泄千里
                PandaMode();
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.BOSSWAR_BIG_WINNER:                        //Bosswar大獎
                BosssarMode(newsContent);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.MACHINE_JP_LIST_0:                         //机率累加
                // The first argument picks the sprite suffix in MachineJPMode: 25, 26 and 27 give
                // 1, 2 and 3. news_param_B is passed as the slot id.
                MachineJPMode(25, newsContent.news_param_B);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.MACHINE_JP_LIST_1:                         //机率累加
                MachineJPMode(26, newsContent.news_param_B);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.MACHINE_JP_LIST_2:                         //机率累加
                MachineJPMode(27, newsContent.news_param_B);
                break;
            case (uint)DefAllAreaNews.PLAY_AREA_TYPE.MJ_BINGO_JP:                               //麻将Bingo JP
                MJBingoMode();
                break;
        }
    }
    void ContentAnalysis(cs_news_content newsContent)
    {
        // The immediate layout already holds its own text in _nameLabel, so the parameter string
        // is not applied.
        if (_isActiveImmediateMode)
            return;

        // news_param_str is expected as "name,amount". For example ",1500" gives the name "Mystery
        // man" and the amount conversionCashPoint("1500", 3). A string with no comma changes
        // neither label. This runs for every mode, including ones whose _nameLabel and _numLabel
        // stay hidden.
        string[] tmpStr = newsContent.news_param_str.Split(',');
        if (tmpStr.Length >= 2)
        {
            _nameLabel.text = tmpStr[0];
            if (_nameLabel.text.Equals(string.Empty))
            {
                _nameLabel.text = "Mystery man";
            }
            _numLabel.text = GMethod.conversionCashPoint(tmpStr[1], 3);
        }
    }
    void BigWinMode(cs_news_content newsContent)
    {
        _background.SetActive(true);
        _spriteLabel1.gameObject.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);
        // HUGE_WIN and BIG_WIN both get the big-win sprite. Only SUPER_WIN gets the mega-win
        // sprite.
        if (newsContent.news_play_area_id != (uint)DefAllAreaNews.PLAY_AREA_TYPE.SUPER_WIN)
        {
            _spriteLabel1.spriteName = "ingame_bigwin";
        }
        else
        {
            _spriteLabel1.spriteName = "ingame_megawin";
        }
        _nameLabel.transform.localPosition = new Vector3(-107f, -3f, -5f);
        // Resizes the sprite to the dimensions of the sprite just named.
        _spriteLabel1.MakePixelPerfect();
    }
    void GoldJackpotMode()
    {
        _background.SetActive(true);
        _spriteLabel1.gameObject.SetActive(true);
        _spriteLabel1BG.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);
        _spriteLabel1.spriteName = "ingame_jackpot";
        // Shifts the name 17 units right of the default -107 set in InitAllUI. BingoMode and
        // HorseMode use the same offset.
        _nameLabel.transform.localPosition = new Vector3(-90f, -3f, -5f);
        _spriteLabel1.MakePixelPerfect();
    }
    void OtherMode(cs_news_content newsContent)
    {
        _background.SetActive(true);
        _spriteLabel1Other.gameObject.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);

        string specialPath = GMethod.getLanguageFileNameWithSpecialCase();
        uint slot_id = newsContent.news_param_B;
        // For example, area id A with news_param_B 7 gives "ingame_A_7_" followed by the language
        // suffix. The atlas must hold a sprite with that exact name.
        string key = string.Format("ingame_{0}_{1}_{2}", newsContent.news_play_area_id, slot_id, specialPath);
        _spriteLabel1Other.spriteName = key;
        _spriteLabel1Other.MakePixelPerfect();
    }
    //--------------------------------------------Lottery--------------------------------------------
    void LotteryMode(cs_news_content newsContent)
    {
        // Lottery items use the alternate background and their own labels. The shared name and
        // amount labels stay hidden, although ContentAnalysis still writes to them afterwards.
        _radBackground.SetActive(true);
        _spriteLabel1Lottery.gameObject.SetActive(true);
        _spriteLabel1BGR.SetActive(true);
        if (newsContent.news_play_area_id == (uint)DefAllAreaNews.PLAY_AREA_TYPE.Lottery_CD)
        {
            _numLabelLotteryCD.gameObject.SetActive(true);
            _spriteLabel2LotteryCD.SetActive(true);
            // The countdown text is shown as received, without splitting.
            _numLabelLotteryCD.text = newsContent.news_param_str;
        }
        else if (newsContent.news_play_area_id == (uint)DefAllAreaNews.PLAY_AREA_TYPE.Lottery_sorteo)
        {
            _spriteLabel2LotteryResault.SetActive(true);
            _nameLabelLotteryResault.gameObject.SetActive(true);
            _numLabelLotteryResault.gameObject.SetActive(true);
            // Expects at least one comma. With none, index [1] is out of range and the layout
            // throws.
            _nameLabelLotteryResault.text = newsContent.news_param_str.Split(',')[0];
            _numLabelLotteryResault.text = newsContent.news_param_str.Split(',')[1];
        }
        else if (newsContent.news_play_area_id == (uint)DefAllAreaNews.PLAY_AREA_TYPE.Lottery)
        {
            _nameLabelLottery.gameObject.SetActive(true);
            _numLabelLottery.gameObject.SetActive(true);
            _spriteLabel2Lottery.SetActive(true);
            int pos = newsContent.news_param_str.IndexOf(",");
            // pos > 0 requires a non-empty name before the comma. For "P01,2000" the name is "P01"
            // and the amount is conversionCashPoint("2000", 3). Otherwise both lottery labels keep
            // their previous text.
            if (pos > 0)
            {
                _nameLabelLottery.text = newsContent.news_param_str.Substring(0, pos);
                _numLabelLottery.text = GMethod.conversionCashPoint(newsContent.news_param_str.Substring(pos+1), 3);
            }
        }
    }
    void BingoMode(cs_news_content newsContent)
    {
        _background.SetActive(true);
        _spriteLabel1BG.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);

        // The bingo, horse and monopoly layouts turn on a fixed sprite object for each area id
        // instead of setting _spriteLabel1's sprite name. An id matching neither branch shows no
        // title sprite.
        if (newsContent.news_play_area_id == (uint)DefAllAreaNews.PLAY_AREA_TYPE.BINGO_JACKPOT)
        {
            _spriteLabel1BingoJP.SetActive(true);
        }
        else if (newsContent.news_play_area_id == (uint)DefAllAreaNews.PLAY_AREA_TYPE.BINGO_GOLD)
        {
            _spriteLabel1BingoNo1.SetActive(true);
        }
        _nameLabel.transform.localPosition = new Vector3(-90f, -3f, -5f);
    }
    void ScratchMode()
    {
        _background.SetActive(true);
        _spriteLabel1Scratch.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);
    }
    void HorseMode(cs_news_content newsContent)
    {
        _background.SetActive(true);
        _spriteLabel1BG.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);

        if (newsContent.news_play_area_id == (uint)DefAllAreaNews.PLAY_AREA_TYPE.HORSE_JACKPOT)
        {
            _spriteLabel1HorseJP.SetActive(true);
        }
        else if (newsContent.news_play_area_id == (uint)DefAllAreaNews.PLAY_AREA_TYPE.HORSE_BIG_WIN)
        {
            _spriteLabel1HorseBW.SetActive(true);
        }
        _nameLabel.transform.localPosition = new Vector3(-90f, -3f, -5f);
    }
    void LuckyBoxMode()
    {
        _background.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);
        _spriteLabel1Luckybox.SetActive(true);
    }
    void MonopolyMode(cs_news_content newsContent)
    {
        _background.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);

        if (newsContent.news_play_area_id == (uint)DefAllAreaNews.PLAY_AREA_TYPE.MONOPOLY_REAL_RICHCAPITAL_WIN)
        {
            _spriteLabel1MonopolyCJP.SetActive(true);
        }
        else if (newsContent.news_play_area_id == (uint)DefAllAreaNews.PLAY_AREA_TYPE.MONOPOLY_REAL_BANKCAPITAL_WIN)
        {
            _spriteLabel1MonopolyDJP.SetActive(true);
        }
    }
    void PandaMode()
    {
        _background.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);
        _spriteLabel1AllDumpingWin.SetActive(true);
    }
    void ImmediateMode()
    {
        // Disables clicking while the immediate message is up. InitAllUI turns the collider back
        // on for the next item.
        _button.GetComponent<BoxCollider>().enabled = false;
        _background.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _nameLabel.transform.localPosition = new Vector3(0f, -3f, -5f);
        _nameLabel.width = 800;
        // Shows two localized strings joined by " , ", centered and widened to 800. The flag set
        // next stops ContentAnalysis from replacing this text.
        _nameLabel.text = cs_xml_data.getInstance.getStr(2326) + " , " + cs_xml_data.getInstance.getStr(2327);
        _isActiveImmediateMode = true;
    }
    void BosssarMode(cs_news_content newsContent)
    {
        _background.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _numLabelBosswarResult.gameObject.SetActive(true);
        _spriteLabel1Bosswar.SetActive(true);
        _spriteLabel2BosswarResult.SetActive(true);
        int posX;
        // The result label's x depends on the language, -160 for Chinese and -200 otherwise. Its y
        // and z are kept.
        if (GMethod.IsLangChinese())
        {
            posX = -160;
        }
        else
        {
            posX = -200;
        }
        var temp = new Vector3(posX, _numLabelBosswarResult.transform.localPosition.y, _numLabelBosswarResult.transform.localPosition.z);
        _numLabelBosswarResult.transform.localPosition = temp;
        // Only the first comma part goes here. ContentAnalysis then puts the formatted second
        // part, if present, into _numLabel, the only other label this layout shows.
        _numLabelBosswarResult.text = newsContent.news_param_str.Split(',')[0];
    }
    void MachineJPMode(uint type, uint slot_id)
    {
        _background.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);

        // The suffix is "tw" for the Chinese or Simplified language and "us" for all others. For
        // example, type 26, slot 12 and Chinese give "machinejp_12_2_tw".
        var langugae = "us";
        if ("Chinese" == Localization.language || "Simplified" == Localization.language)
            langugae = "tw";

        // A type other than 25, 26 or 27 leaves the sprite hidden.
        switch (type)
        {
            case 25:
                _spriteLabel1MachineJP.gameObject.SetActive(true);
                _spriteLabel1MachineJP.spriteName = string.Format("machinejp_{0}_{1}_{2}", slot_id, "1", langugae);
                break;

            case 26:
                _spriteLabel1MachineJP.gameObject.SetActive(true);
                _spriteLabel1MachineJP.spriteName = string.Format("machinejp_{0}_{1}_{2}", slot_id, "2", langugae);
                break;

            case 27:
                _spriteLabel1MachineJP.gameObject.SetActive(true);
                _spriteLabel1MachineJP.spriteName = string.Format("machinejp_{0}_{1}_{2}", slot_id, "3", langugae);
                break;
        }
    }
    void MJBingoMode()
    {
        _background.SetActive(true);
        _spriteLabel1MJBingo.SetActive(true);
        _nameLabel.gameObject.SetActive(true);
        _numLabel.gameObject.SetActive(true);
        _spriteLabel2.SetActive(true);
    }
    void FrameIn()
    {
        // Plays the alpha tween toward its "to" value and restarts the frame count exposed through
        // ShowFrame.
        _tweenAlpha.PlayForward();
        _showFrame = 0;
        _state = FADE_IN;
    }
    public void FrameOut()
    {
        // Plays the same tween backwards. The item stays current until ShowNextNews clears it.
        _tweenAlpha.PlayReverse();
        _showFrame = 0;
        _state = FADE_OUT;
    }
    public void ShowNextNews()
    {
        // Clearing the current item first means the buffered item is compared only with itself in
        // TryShowWnd.
        _newsContent = null;
        _state = NO_SHOW;
        // The buffer holds at most one item, so this tries it once. An item rejected by IsCanShow
        // is dequeued and discarded.
        for (int index = 0; index < _newsBuffer.Count; index++)
        {
            if (TryShowWnd(_newsBuffer.Dequeue()) == true)
            {
                return;
            }
        }
        // The state is still NO_SHOW only when nothing was accepted, because a successful
        // TryShowWnd moves it to FADE_IN through FrameIn.
        if (_state == NO_SHOW)
        {
            V_postVisible(false);
        }
    }
    bool IsCanAllAreaNewsOverride(cs_news_content newNewsContent, cs_news_content oldNewsContent)
    {
        // Items from different games never replace each other. For the same game with old weight
        // 3, a new weight of 5 replaces it and a new weight of 2 does not.
        if (newNewsContent.news_game_id == oldNewsContent.news_game_id)
        {
            int newWeight = DefAllAreaNews.GetWeight(newNewsContent.news_play_area_id);
            int oldWeight = DefAllAreaNews.GetWeight(oldNewsContent.news_play_area_id);
            if (newWeight == 0)
            {
                // Warns that no weight is defined for this area id. A zero weight can still
                // replace an item whose weight is zero or less.
                Debug.LogWarning("沒有定義廣播的權重，news_play_area_id : " + newNewsContent.news_play_area_id);
            }
            if (newWeight >= oldWeight)
            {
                return true;
            }
        }
        return false;
    }
    public void PositionOutOfCamera()
    {
        // Sets x to 0 and y to -10000, keeping z. RestorePositionAndScale puts back the stored
        // position and scale.
        _panelGameObj.transform.localPosition = new Vector3(0f, -10000f, _panelGameObj.transform.localPosition.z);
    }
    public void RestorePositionAndScale()
    {
        panelGameObj.transform.localPosition = _localPosition;
        panelGameObj.transform.localScale = _localScale;
    }
}
