/*
 * Builds one scrolling news ticker entry from a server news record. The record's play-area id
 * picks a mode method, which sets the title sprite and fills five labels, mostly from localized
 * strings and the fields of the comma-separated news_param_str. After the mode runs, SortLabelPos
 * places the labels left to right after the title sprite and stores the total width.
 * PanelNewsControl reads that width to time and size the scroll. BgSpriteName gives the background
 * sprite the panel should use for the same record, and clicking the entry opens the sender's
 * profile when the record carries an account id.
 */
using UnityEngine;

public class ObjectNewsItemControl : UIBaseObjectControl
{
    /// <summary>
    /// Chooses the text color and effect that SetReword applies to the first label; it does not
    /// change which labels are filled.
    /// </summary>
    private enum RewordType
    {
        Slot,
        Fish,
        MJBingo,
        XiangqiMJ,
        Other,
        Event
    }

    private ObjectNewsItem _objItem;
    private cs_news_content _newsContent;
    /// <summary>
    /// Gap, in widget units, that SortLabelPos leaves after the title sprite and after every label,
    /// and that GetWidth counts again for each of them.
    /// </summary>
    private readonly int Offset = 10;

    public ObjectNewsItemControl(GameObject parnet, cs_news_content newsContent)
        : base(parnet)
    {
        _newsContent = newsContent;
    }

    protected override string PrefabName
    {
        get
        {
            return "share/News/ObjectNewsItem";
        }
    }

    /// <summary>
    /// Set only by SortLabelPos at the end of V_Create, so it reads zero before the item is
    /// created.
    /// </summary>
    public int TotalWidth
    {
        get;
        private set;
    }

    /// <summary>
    /// Area 1 maps to the blue background, areas 8 to 10 (the same ids LotteryMode handles) to red,
    /// and every other id to yellow.
    /// </summary>
    public string BgSpriteName
    {
        get
        {
            switch (_newsContent.news_play_area_id)
            {
                case 1:
                    return "JP_numberbg_blue";
                case 8:
                case 9:
                case 10:
                    return "JP_numberbg_red";
                default:
                    return "JP_numberbg_yellow";
            }
        }
    }

    /// <summary>
    /// Dispatches on the play-area id. Ids with no case fall through to DefaultMode, which shows
    /// the raw id.
    /// </summary>
    protected override void V_Create()
    {
        base.V_Create();

        // The base creation must have instantiated the prefab as an ObjectNewsItem, or this cast
        // throws.
        _objItem = (ObjectNewsItem)_uiObj;
        _objItem.Button.AddEvent(OnClick);

        switch (_newsContent.news_play_area_id)
        {
            case 1:
                ImmediateMode();
                break;
            case 4:
                JackpotMode();
                break;
            case 2:
            case 3:
            case 5:
                BigWinMode();
                break;
            case 6:
            case 7:
            case 11:
            case 23:
                OtherMode();
                break;
            case 12:
            case 13:
                BingoMode();
                break;
            case 14:
            case 15:
            case 16:
            case 17:
                ScratchMode();
                break;
            case 18:
            case 19:
                HorseMode();
                break;
            case 20:
                LuckyBoxMode();
                break;
            case 21:
            case 22:
                MonopolyMode();
                break;
            case 24:
                BosssarMode();
                break;
            case 25:
            case 26:
            case 27:
            case 34:
            case 35:
                MachineJPMode();
                break;
            case 28:
                MJBingoMode();
                break;
            case 29:
            case 31:
            case 32:
                FishHunterMode();
                break;
            case 33:
                XiangqiMJMode();
                break;
            case 36:
            case 37:
            case 38:
            case 39:
                UnionsBattleMode();
                break;
            case 40:
            case 41:
            case 42:
                SmallMario3Mode();
                break;
            case 8:
            case 9:
            case 10:
                LotteryMode();
                break;
            case 43:
                FishHunter2Mode();
                break;
            default:
                DefaultMode(_newsContent.news_play_area_id);
                break;
        }

        // Must come after the mode method, because label positions come from the widths the title
        // sprite and labels take once their content is set.
        SortLabelPos(_objItem.SpriteTitle.width);
    }

    /// <summary>
    /// Joins two localized strings with " , " into the single label of a plain news entry.
    /// </summary>
    private void ImmediateMode()
    {
        SetNews(cs_xml_data.getInstance.getStr(2326) + " , " + cs_xml_data.getInstance.getStr(2327));
    }

    private void JackpotMode()
    {
        SetWinReword(RewordType.Slot, GetString(12277));
    }

    /// <summary>
    /// Ids 2 and 3 keep the shared title 12275; only id 5 gets its own.
    /// </summary>
    private void BigWinMode()
    {
        string title = GetString(12275);

        switch (_newsContent.news_play_area_id)
        {
            case 5:
                title = GetString(12276);
                break;
        }

        SetWinReword(RewordType.Slot, title);
    }

    /// <summary>
    /// Picks the title from a second switch on news_param_B inside each area. A news_param_B with
    /// no case, e.g. area 6 with 40, keeps the 12275 title.
    /// </summary>
    private void OtherMode()
    {
        string title = GetString(12275);

        switch (_newsContent.news_play_area_id)
        {
            case 6:
                switch (_newsContent.news_param_B)
                {
                    case 33:
                        title = GetString(12203);
                        break;
                    case 45:
                        title = GetString(12204);
                        break;
                    case 57:
                        title = GetString(12205);
                        break;
                    case 59:
                        title = GetString(12206);
                        break;
                    case 67:
                        title = GetString(12207);
                        break;
                    case 85:
                        title = GetString(12208);
                        break;
                    case 118:
                        title = GetString(12234);
                        break;
                }
                break;
            case 7:
                switch (_newsContent.news_param_B)
                {
                    case 33:
                        title = GetString(12209);
                        break;
                    case 45:
                        title = GetString(12210);
                        break;
                    case 57:
                        title = GetString(12211);
                        break;
                    case 59:
                        title = GetString(12212);
                        break;
                    case 67:
                        title = GetString(12213);
                        break;
                    case 85:
                        title = GetString(12214);
                        break;
                    case 118:
                        title = GetString(12235);
                        break;
                }
                break;
            case 11:
                switch (_newsContent.news_param_B)
                {
                    case 64:
                        title = GetString(12201);
                        break;
                    case 73:
                        title = GetString(12202);
                        break;
                }
                break;
            case 23:
                switch (_newsContent.news_param_B)
                {
                    case 87:
                        title = GetString(12229);
                        break;
                    case 113:
                        title = GetString(12230);
                        break;
                }
                break;
        }

        SetWinReword(RewordType.Slot, title);
    }

    private void BingoMode()
    {
        string title = GetString(12275);

        switch (_newsContent.news_play_area_id)
        {
            case 12:
                title = GetString(12218);
                break;
            case 13:
                title = GetString(12219);
                break;
        }

        SetWinReword(RewordType.Other, title);
    }

    private void ScratchMode()
    {
        SetWinReword(RewordType.Other, GetString(12274));
    }

    private void HorseMode()
    {
        string title = GetString(12275);

        switch (_newsContent.news_play_area_id)
        {
            case 18:
                title = GetString(12226);
                break;
            case 19:
                title = GetString(12225);
                break;
        }

        SetWinReword(RewordType.Other, title);
    }

    private void LuckyBoxMode()
    {
        SetWinReword(RewordType.Event, GetString(12215));
    }

    private void MonopolyMode()
    {
        string title = GetString(12275);

        switch (_newsContent.news_play_area_id)
        {
            case 21:
                title = GetString(12227);
                break;
            case 22:
                title = GetString(12228);
                break;
        }

        SetWinReword(RewordType.Other, title);
    }

    private void PandaMode()
    {
        SetWinReword(RewordType.Slot, GetString(12229));
    }

    /// <summary>
    /// Puts field 0 into the 12221 format string and shows field 1 as a comma-grouped number, so
    /// news_param_str needs at least two fields or indexing throws.
    /// </summary>
    private void BosssarMode()
    {
        string[] newsArray = _newsContent.news_param_str.Split(',');

        SetReword(RewordType.Event, GetString(12220), string.Empty, string.Format(GetString(12221), newsArray[0]), newsArray[1].ExFormatNumberWithComma(), string.Empty);
    }

    /// <summary>
    /// Maps areas 25, 26, 27, 34 and 35 to indexes 1 to 5 and passes news_param_B as the first
    /// argument of SetSpecialReword. For example, area 26 with news_param_B 3 gives string id 20000
    /// + 3 * 10 + 2 = 20032.
    /// </summary>
    private void MachineJPMode()
    {
        uint slotId = _newsContent.news_play_area_id;
        int jpType = (int)_newsContent.news_param_B;
        int mjIndex = 1;

        switch (slotId)
        {
            case 25:
                mjIndex = 1;
                break;
            case 26:
                mjIndex = 2;
                break;
            case 27:
                mjIndex = 3;
                break;
            case 34:
                mjIndex = 4;
                break;
            case 35:
                mjIndex = 5;
                break;
        }

        SetSpecialReword(jpType, mjIndex);
    }

    private void MJBingoMode()
    {
        SetWinReword(RewordType.MJBingo, GetString(12272));
    }

    private void FishHunterMode()
    {
        string title = GetString(12275);

        switch (_newsContent.news_play_area_id)
        {
            case 32:
                title = GetString(12222);
                break;
            case 29:
                title = GetString(12224);
                break;
            case 31:
                title = GetString(12223);
                break;
        }

        SetWinReword(RewordType.Fish, title);
    }

    /// <summary>
    /// Uses fields 0 and 2 of news_param_str, so it needs three fields; field 1 is not shown.
    /// </summary>
    private void FishHunter2Mode()
    {
        string title = GetString(11181);

        string[] newsArray = _newsContent.news_param_str.Split(',');

        SetReword(RewordType.Fish, title, GetName(newsArray[0]), GetString(12278), newsArray[2].ExFormatNumberWithComma(), string.Empty);
    }

    private void XiangqiMJMode()
    {
        SetWinReword(RewordType.XiangqiMJ, GetString(12273));
    }

    /// <summary>
    /// Areas 36 and 38 need at least two fields (a numeric room kind and a room name), and areas 37
    /// and 39 need at least three. Shorter strings skip SetReword entirely, so no label or title
    /// sprite is set.
    /// </summary>
    private void UnionsBattleMode()
    {
        string[] newsArray = _newsContent.news_param_str.Split(',');

        switch (_newsContent.news_play_area_id)
        {
            case 36:
            case 38:
                if (newsArray.Length >= 2)
                {
                    string labelString = cs_xml_data.getInstance.getStr(11050);
                    // int.Parse throws if field 0 is not an integer; kinds outside 1 to 5 show
                    // "----".
                    int kind = int.Parse(newsArray[0]);
                    string roomName = newsArray[1];
                    string roomKind;

                    switch (kind)
                    {
                        case 1:
                            roomKind = cs_xml_data.getInstance.getStr(11037);
                            break;
                        case 2:
                            roomKind = cs_xml_data.getInstance.getStr(11038);
                            break;
                        case 3:
                            roomKind = cs_xml_data.getInstance.getStr(11034);
                            break;
                        case 4:
                            roomKind = cs_xml_data.getInstance.getStr(11035);
                            break;
                        case 5:
                            roomKind = cs_xml_data.getInstance.getStr(11036);
                            break;
                        default:
                            roomKind = "----";
                            break;
                    }

                    string labelString2 = string.Format(labelString, roomKind, roomName);

                    switch (_newsContent.news_play_area_id)
                    {
                        case 36:
                            SetReword(RewordType.Event, GetString(12216), string.Empty, labelString2, string.Empty, string.Empty);
                            break;
                        case 38:
                            SetReword(RewordType.Event, GetString(12217), string.Empty, labelString2, string.Empty, string.Empty);
                            break;
                    }
                }
                break;
            case 37:
            case 39:
                if (newsArray.Length >= 3)
                {
                    string labelString = cs_xml_data.getInstance.getStr(11049);
                    // Field 1 goes into the 11049 format, field 0 is shown as the player name and
                    // field 2 as the comma-grouped amount.
                    string award = newsArray[1];
                    string labelString2 = string.Format(labelString, award);

                    switch (_newsContent.news_play_area_id)
                    {
                        case 37:
                            SetReword(RewordType.Event, GetString(12216), GetName(newsArray[0]), labelString2, newsArray[2].ExFormatNumberWithComma(), string.Empty);
                            break;
                        case 39:
                            SetReword(RewordType.Event, GetString(12217), GetName(newsArray[0]), labelString2, newsArray[2].ExFormatNumberWithComma(), string.Empty);
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Areas 42, 40 and 41 map to indexes 1, 2 and 3 and share the fixed first argument 112. For
    /// example, area 40 gives string id 20000 + 1120 + 2 = 21122.
    /// </summary>
    private void SmallMario3Mode()
    {
        int mjIndex = 1;

        switch (_newsContent.news_play_area_id)
        {
            case 42:
                mjIndex = 1;
                break;
            case 40:
                mjIndex = 2;
                break;
            case 41:
                mjIndex = 3;
                break;
        }

		int newsJackPotType = 112;

        SetSpecialReword(newsJackPotType, mjIndex);
    }

    /// <summary>
    /// Area 10 formats the whole news_param_str into 12232. Area 8 shows field 0 and formats field
    /// 1 into 12233, and area 9 shows a winner line. All three use the lottery title sprite.
    /// </summary>
    private void LotteryMode()
    {
        switch (_newsContent.news_play_area_id)
        {
            case 10:
                SetLottery(string.Format(GetString(12232), _newsContent.news_param_str), string.Empty, string.Empty, string.Empty, string.Empty);
                break;
            case 8:
                string[] newsArray = _newsContent.news_param_str.Split(',');
                SetLottery(newsArray[0], string.Format(GetString(12233), newsArray[1]), string.Empty, string.Empty, string.Empty);
                break;
            case 9:
                SetWinLottery();
                break;
        }
    }

    /// <summary>
    /// Shows the unhandled id as text, with the same title sprite as SetNews.
    /// </summary>
    private void DefaultMode(uint areaId)
    {
        _objItem.SpriteTitle.spriteName = Localization.Get("104011");
        _objItem.SpriteTitle.MakePixelPerfect();
        SetLabels("Unknown: " + areaId, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    /// <summary>
    /// Shared layout for winner entries: the name from field 0 (empty becomes "Mystery man"),
    /// string 12278 in label 2 and field 1 as a comma-grouped amount. news_param_str must hold at
    /// least two fields.
    /// </summary>
    private void SetWinReword(RewordType type, string title)
    {
        string[] newsArray = _newsContent.news_param_str.Split(',');

        SetReword(type, title, GetName(newsArray[0]), GetString(12278), newsArray[1].ExFormatNumberWithComma(), string.Empty);
    }

    /// <summary>
    /// Builds the string id as 20000 + first argument * 10 + second argument. When cs_xml_data has
    /// no such id, it falls back to the 12275 title, so a missing entry still yields a title.
    /// </summary>
    private void SetSpecialReword(int slotId, int jpType)
    {
        int str_id = 20000 + (slotId * 10) + jpType;

        if (cs_xml_data.getInstance.ContainsStr(str_id))
        {
            SetWinReword(RewordType.Slot, GetString(str_id));
        }
        else
        {
            SetWinReword(RewordType.Slot, GetString(12275));
        }
    }

    /// <summary>
    /// Sets the title sprite to the localized name for key 104010 and resizes it to its native
    /// size, which SortLabelPos later reads as the starting x. Only label 0 gets the type-specific
    /// color and effect.
    /// </summary>
    private void SetReword(RewordType type, string label0, string label1 = "", string label2 = "", string label3 = "", string label4 = "")
    {
        _objItem.SpriteTitle.spriteName = Localization.Get("104010");
        _objItem.SpriteTitle.MakePixelPerfect();
        SetLabels(label0, label1, label2, label3, label4);

        UILabel label = _objItem.Labels[0];

        switch (type)
        {
            case RewordType.Slot:

                label.color = ColorEx.GetColorFromHex32("0064FFFF");
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = ColorEx.GetColorFromHex32("FFFF64FF");

                break;
            case RewordType.Fish:

                label.color = ColorEx.GetColorFromHex32("00FFBEFF");
                label.effectStyle = UILabel.Effect.Shadow;
                label.effectColor = ColorEx.GetColorFromHex32("000000FF");

                break;
            case RewordType.MJBingo:
                label.color = ColorEx.GetColorFromHex32("00FF00FF");
                label.effectStyle = UILabel.Effect.Shadow;
                label.effectColor = ColorEx.GetColorFromHex32("000000FF");

                break;
            case RewordType.XiangqiMJ:
                label.color = ColorEx.GetColorFromHex32("9BFF50FF");
                label.effectStyle = UILabel.Effect.Shadow;
                label.effectColor = ColorEx.GetColorFromHex32("000000FF");

                break;
            case RewordType.Other:
                label.color = ColorEx.GetColorFromHex32("FF9BFFFF");
                label.effectStyle = UILabel.Effect.Shadow;
                label.effectColor = ColorEx.GetColorFromHex32("000000FF");

                break;
            case RewordType.Event:
                label.color = ColorEx.GetColorFromHex32("00FFFFFF");
                label.effectStyle = UILabel.Effect.Outline8;
                label.effectColor = ColorEx.GetColorFromHex32("FF00FFFF");

                break;
        }
    }

    /// <summary>
    /// Leaves label 0 empty and fills labels 1 to 3 from fields 0 and 1, like SetWinReword, but
    /// with the lottery title sprite.
    /// </summary>
    private void SetWinLottery()
    {
        string[] newsArray = _newsContent.news_param_str.Split(',');

        SetLottery(string.Empty, GetName(newsArray[0]), GetString(12278), newsArray[1].ExFormatNumberWithComma(), string.Empty);
    }

    private void SetLottery(string label0, string label1 = "", string label2 = "", string label3 = "", string label4 = "")
    {
        _objItem.SpriteTitle.spriteName = Localization.Get("104012");
        _objItem.SpriteTitle.MakePixelPerfect();
        SetLabels(label0, label1, label2, label3, label4);
    }

    private void SetNews(string label0)
    {
        _objItem.SpriteTitle.spriteName = Localization.Get("104011");
        _objItem.SpriteTitle.MakePixelPerfect();
        SetLabels(label0, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    /// <summary>
    /// Split never yields null elements, so only the empty name needs replacing here.
    /// </summary>
    private string GetName(string name)
    {
        if (name.Equals(string.Empty))
        {
            return "Mystery man";
        }

        return name;
    }

    private string GetString(int id)
    {
        return cs_xml_data.getInstance.GetStrV2(id);
    }

    /// <summary>
    /// Requires Labels to hold at least five elements. Every call writes all five, passing empty
    /// text for the unused ones.
    /// </summary>
    private void SetLabels(string label0 = "", string label1 = "", string label2 = "", string label3 = "", string label4 = "")
    {
        _objItem.Labels[0].ExBBBoldText(label0);
        _objItem.Labels[1].ExBBBoldText(label1);
        _objItem.Labels[2].ExBBBoldText(label2);
        _objItem.Labels[3].ExBBBoldText(label3);
        _objItem.Labels[4].ExBBBoldText(label4);
    }

    /// <summary>
    /// Lays out the labels in one row at y 0: label 0 starts at initPos + Offset, and each next
    /// label at the previous label's x plus its width plus Offset. With a 100-wide title, Offset 10
    /// and a 50-wide label 0, label 0 sits at x 110 and label 1 at x 170.
    /// </summary>
    private void SortLabelPos(int initPos)
    {
        for (int i = 0, j = _objItem.Labels.Length; i < j; i++)
        {
            if (i == 0)
                _objItem.Labels[i].transform.localPosition = new Vector2(initPos + Offset, 0f);
            else
                _objItem.Labels[i].transform.localPosition = new Vector2(_objItem.Labels[i - 1].transform.localPosition.x + _objItem.Labels[i - 1].width + Offset, 0f);
        }

        // The button widget is stretched to the full row width, so the whole entry takes clicks.
        TotalWidth = GetWidth();

        _objItem.Button.GetComponent<UIWidget>().width = TotalWidth;
    }

    /// <summary>
    /// Sums the title width and every label width, each followed by one Offset. A 100-wide title
    /// and labels 50, 0, 0, 0, 0 wide give 100 + 10 + 50 + 10 + 4 * 10 = 210.
    /// </summary>
    private int GetWidth()
    {
        int width = 0;

        width += _objItem.SpriteTitle.width;
        width += Offset;

        foreach (var label in _objItem.Labels)
        {
            width += label.width;
            width += Offset;
        }

        return width;
    }




    /// <summary>
    /// A zero news_acc_id makes clicks do nothing.
    /// </summary>
    private void OnClick(GameObject button)
    {
        if (_newsContent.news_acc_id > 0)
            PanelPlayerInfoControl.ShowProfile((int)_newsContent.news_acc_id);
    }
}
