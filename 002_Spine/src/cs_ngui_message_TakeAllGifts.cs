/*
 * Shows one popup listing every gift collected at once. V_Create groups the incoming records by
 * gift type, giving one TakeAllGiftItem row per type, each built from one shared prefab under the
 * scroll view's touch background. Rows are stacked downward with 10 px gaps, and the background is
 * sized to their total height so the list can scroll. Each row keeps parallel lists of SPIDs and
 * counts. Handle picks a layout from the row's type, fills labels from xml strings, and for
 * multi-line types clones the info label and grows the row background to fit. The OK button clears
 * the message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_message_TakeAllGifts : cs_ngui_base
{
    #region instance
    private GameObject _buttonOk;
    private GameObject _touchBackground;

    /// <summary>
    /// Holds cs_gift_system.TakeAllGifitData records, cast in V_Create. When it is null, no rows
    /// are built.
    /// </summary>
    private ArrayList _content;
    #endregion

    public cs_ngui_message_TakeAllGifts (ArrayList content)
        :base(true, false)
    {
        _prefabName     = "message/panel_message_TakeAllGifts";
        _pixelPerfect   = false;

        _content = content;
    }

    #region overwrite access function

    protected override void V_Create()
    {
        _buttonOk = bindGameObject("ButtonOk");
        _touchBackground = bindGameObject("ScrollView/TouchBackground");
        const string pre_path = "_prefab/ngui/TakeAllGiftItem";
        // Loaded once and passed to every row, so each row instantiates the same template.
        GameObject prefab = ResourcesBundleLoader.Load(pre_path, typeof(GameObject)) as GameObject;
        // Keyed by gift type. The first record of a type creates the row, and later records of
        // that type only add lines to it.
        Dictionary<uint, TakeAllGiftItem> gifts = new Dictionary<uint, TakeAllGiftItem>();
        if (_content != null)
        {
            //把同個GiftType結合一起放
            for (int i = 0; i < _content.Count; ++i)
            {
                cs_gift_system.TakeAllGifitData data = (cs_gift_system.TakeAllGifitData)_content[i];
                if (!gifts.ContainsKey(data.giftType))
                {
                    TakeAllGiftItem gift = new TakeAllGiftItem(_touchBackground.transform, data.giftType, prefab);
                    gift.SetGiftSPIDAndCount(data.giftSPID, data.count);
                    gifts.Add(data.giftType, gift);
                }
                else
                {
                    gifts[data.giftType].SetGiftSPIDAndCount(data.giftSPID, data.count);
                }
            }

            //依照數量刷新版面
            int cur_pos_y = 0;
            int total_height = 0;
            TakeAllGiftItem last_gift = null;
            foreach (KeyValuePair<uint, TakeAllGiftItem> gift in gifts)
            {
                last_gift = gift.Value;
                last_gift.SetLocalPositionY(-cur_pos_y);
                last_gift.Handle();
                cur_pos_y = last_gift.GetBackgroundHeight() + cur_pos_y + 10;
                total_height += last_gift.GetBackgroundHeight() + 10;
            }
            // The width is fixed at 1020, and the height covers every row plus its trailing 10 px
            // gap.
            _touchBackground.GetComponent<UIWidget>().SetDimensions(1020, total_height);
        }

        setOrder(DefNguiOrder.MESSAGE);
    }
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // Every click returns true, so clicks anywhere in the popup are consumed, but only
            // ButtonOk closes it.
            if (e.fromGameObj.Equals(_buttonOk))
            {
                cs_main.getInstance.getCsMM.clearMessage();
            }
            return true;
        }
        return false;
    }

    protected override void V_postVisible(bool isVisible)
    {
        if (isVisible)
        {

        }
    }

    protected override void V_Destroy()
    {

    }

    #endregion
    //存放每個禮物資料的類別
    private class TakeAllGiftItem
    {
        private Transform _transform;
        /// <summary>
        /// _giftSPIDs and _giftCounts are parallel lists, and index i in one matches index i in the
        /// other. SetLabelNum gives _infos one label per SPID at the same index.
        /// </summary>
        private List<uint> _giftSPIDs;
        private List<long> _giftCounts;
        private List<Transform> _infos;
        private uint _giftType;

        private Transform _otherIcon;
        private Transform _otherInfo;
        private UISprite _background;
        private GameObject _moneyAnchor;
        private GameObject _otherAnchor;
        private UILabel _moneyText;

        public TakeAllGiftItem(Transform parent, uint giftType, GameObject takeAllGiftItemPrefab)
        {
            // The instance copies the prefab's local position and scale after reparenting. Its y
            // is later replaced by SetLocalPositionY.
            _transform = ((GameObject)GameObject.Instantiate(takeAllGiftItemPrefab)).transform;
            _transform.parent = parent;
            _transform.localPosition = takeAllGiftItemPrefab.transform.localPosition;
            _transform.localScale = takeAllGiftItemPrefab.transform.localScale;

            _background = _transform.Find("Background").GetComponent<UISprite>();

            _moneyAnchor = _transform.Find("MoneyAnchor").gameObject;
            _moneyText = _moneyAnchor.transform.Find("Money").GetComponent<UILabel>();
            // The money anchor starts hidden, and only MoneyMode shows it.
            _moneyAnchor.SetActive(false);

            _otherAnchor = _transform.Find("OtherAnchor").gameObject;
            _otherIcon = _otherAnchor.transform.Find("Icon");
            _otherInfo = _otherAnchor.transform.Find("Info");

            _giftSPIDs = new List<uint>();
            _giftCounts = new List<long>();
            _infos = new List<Transform>();
            _giftType = giftType;
        }

        /// <summary>
        /// A repeated SPID within one type is logged and dropped, so the first count wins and the
        /// two lists stay the same length.
        /// </summary>
        public void SetGiftSPIDAndCount(uint giftSPID, long count)
        {
            if (!_giftSPIDs.Contains(giftSPID))
            {
                _giftSPIDs.Add(giftSPID);
                _giftCounts.Add(count);
            }
            else
            {
                UnityEngine.Debug.LogError("giftSPID 重複了 ID: " + giftSPID);
            }
        }
        /// <summary>
        /// Types 1 to 8 each have a layout. An unknown type is logged, and the row keeps the
        /// prefab's look. Every layout except money calls SetLabelNum before writing labels and
        /// SetFrame after, so _infos is filled before it is indexed.
        /// </summary>
        public void Handle()
        {
            switch(_giftType)
            {
                case 1:
                    MoneyMode();
                    break;
                case 2:
                    ScratchMode();
                    break;
                case 3:
                    ItemGiftMode();
                    break;
                case 4:
                    MonopolyMode();
                    break;
                case 5:
                    MJBingoMode();
                    break;
                case 6:
                    XiangqiMJMode();
                    break;
                case 7:
                    CommonResourceMode();
                    break;
                case 8:
                    FH2Mode();
                    break;
                default:
                    UnityEngine.Debug.LogError("Handle : GIFT_TYPE is unknown");
                    break;
            }
        }
        public int GetBackgroundHeight()
        {
            return _background.height;
        }
        public void SetLocalPositionY(int posY)
        {
            _transform.localPosition = new Vector3(_transform.localPosition.x, posY, _transform.localPosition.z);
        }
        //依照對應的類型產出
        private void MoneyMode()
        {
            _otherAnchor.SetActive(false);
            _moneyAnchor.SetActive(true);
            // Only the first count is shown. Any other SPIDs of the money type are not displayed.
            if( _giftCounts.Count > 0 )
            {
                _moneyText.text = GMethod.conversionCashPoint((double)_giftCounts[0]);
            }
        }

        private void ScratchMode()
        {
            SetIcon("itemicon_scratch");
            SetLabelNum();

            for (int i = 0; i < _giftSPIDs.Count; ++i)
            {
                // The handle id splits into a scratch id and a bet id. The bet comes from setting
                // table 15 for that scratch id and stays 0 when the bet id is missing. The card
                // name stays empty when no scratch data exists.
                int handle_id = (int)_giftSPIDs[i];
                int scratch_id = GMethod.getScratchIDFromHandleID(handle_id);
                int betID = GMethod.getScratchBetIDFromHandleID(handle_id);
                Dictionary<int, cs_bet_setting_data_xml> xmlDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(15, scratch_id);
                double bet = 0;
                if (xmlDatas.ContainsKey(betID))
                {
                    bet = xmlDatas[betID].bet;
                }
                cs_scratch_data_xml temp = cs_xml_data.getInstance.getScratchData(scratch_id);
                string card_name = string.Empty;
                if (temp != null)
                {
                    card_name = cs_xml_data.getInstance.getStr(temp.getNameId);
                }
                string str = formatString(9561);
                // Null characters at either end of the xml text are trimmed before the
                // placeholders are replaced.
                str = str.Trim('\0');
                // %S1 is the card name, %S2 the count, and %S3 the bet formatted with 2 decimals.
                str = str.Replace("%S1", card_name);
                str = str.Replace("%S2", _giftCounts[i].ToString());
                str = str.Replace("%S3", GMethod.conversionCash(bet, 2));
                _infos[i].GetComponent<UILabel>().text = str;
            }
            SetFrame();
        }
        private void ItemGiftMode()
        {
            SetIcon("card_icon2");
            SetLabelNum();

            for (int i = 0; i < _giftSPIDs.Count; ++i)
            {
                // The template is re-read on each pass, because Replace returns a new string and
                // each line must start from the raw text.
                string str = cs_xml_data.getInstance.getStr(10880);
                cs_item_card_data_xml data = cs_xml_data.getInstance.getItemCardData((int)_giftSPIDs[i]);
                string card_name = cs_xml_data.getInstance.getStr(data.name_id);
                str = str.Replace("%gift", card_name);
                _infos[i].GetComponent<UILabel>().text = str;//text %gift decription
            }
            SetFrame();
        }
        private void MonopolyMode()
        {
            SetIcon("itemicon_110046");
            SetLabelNum();

            for (int i = 0; i < _giftSPIDs.Count; ++i)
            {
                string str = cs_xml_data.getInstance.getStr(2711); 
                str = str.Replace("%S1", _giftCounts[i].ToString());
                // Setting table 18 is keyed directly by the gift SPID. The bet is cast to uint and
                // multiplied by 1000 before formatting with no decimals, so a bet of 5 shows as
                // 5000.
                Dictionary<int, cs_bet_setting_data_xml> xmlDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(18, 0); //0沒意義
                str = str.Replace("%S2", GMethod.conversionCash((uint)xmlDatas[(int)_giftSPIDs[i]].bet*1000u, 0));
                _infos[i].GetComponent<UILabel>().text = str;
            }
            SetFrame();
        }
        private void MJBingoMode()
        {
            SetIcon("itemicon_mjbingo");
            SetLabelNum();

            for (int i = 0; i < _giftSPIDs.Count; ++i)
            {
                uint bet = 0;
                string title = string.Empty;
                int handle_id = (int)_giftSPIDs[i];
                int scratch_id = GMethod.getScratchIDFromHandleID(handle_id);
                int betID = GMethod.getScratchBetIDFromHandleID(handle_id);
                // Same split and fallbacks as ScratchMode, but with setting table 20 and MJBingo
                // data for the title.
                Dictionary<int, cs_bet_setting_data_xml> xmlDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(20, scratch_id);
                if (xmlDatas.ContainsKey(betID))
                {
                    bet = xmlDatas[betID].bet;
                }
                cs_mjbingo_data_xml temp = cs_xml_data.getInstance.getMJBingoData(scratch_id);
                if (temp != null)
                {
                    title = cs_xml_data.getInstance.getStr(temp.getNameId);
                }
                string str = formatString(10802);
                str = str.Trim('\0');
                str = str.Replace("%S1", title);
                str = str.Replace("%S2", _giftCounts[i].ToString());
                str = str.Replace("%S3", GMethod.conversionCash(bet, 2));
                _infos[i].GetComponent<UILabel>().text = str;
            }
            SetFrame();
        }
        private void XiangqiMJMode()
        {
            SetIcon("itemicon_xiangqimj");
            SetLabelNum();

            for (int i = 0; i < _giftSPIDs.Count; ++i)
            {
                uint bet = 0;
                string title = string.Empty;
                int handle_id = (int)_giftSPIDs[i];
                int scratch_id = GMethod.getScratchIDFromHandleID(handle_id);
                int betID = GMethod.getScratchBetIDFromHandleID(handle_id);
                // Same split and fallbacks as ScratchMode, but with setting table 22 and Xiangqi
                // MJ data for the title.
                Dictionary<int, cs_bet_setting_data_xml> xmlDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBetID(22, scratch_id);
                if (xmlDatas.ContainsKey(betID))
                {
                    bet = xmlDatas[betID].bet;
                }
                cs_xiangqi_mj_data_xml temp = cs_xml_data.getInstance.getXiangqiMJData(scratch_id);
                if (temp != null)
                {
                    title = cs_xml_data.getInstance.getStr(temp.getNameId);
                }
                string str = formatString(11001);
                str = str.Trim('\0');
                str = str.Replace("%S1", title);
                str = str.Replace("%S2", _giftCounts[i].ToString());
                str = str.Replace("%S3", GMethod.conversionCash(bet, 2));
                _infos[i].GetComponent<UILabel>().text = str;
            }
            SetFrame();
        }
        private void CommonResourceMode()
        {
            SetIcon("itemicon_110004");
            SetLabelNum();

            for (int i = 0; i < _giftSPIDs.Count; ++i)
            {
                // Each line is the resource's string followed by " x " and the count, so a count
                // of 3 reads "<name> x 3".
                _infos[i].GetComponent<UILabel>().text = cs_xml_data.getInstance.GetStrV2((int)_giftSPIDs[i]) + " x " + _giftCounts[i];
            }
            SetFrame();
        }
        private void FH2Mode()
        {
            SetIcon("itemicon_fishhunter2");
            SetLabelNum();

            for (int i = 0; i < _giftSPIDs.Count; ++i)
            {
                string title = string.Empty;
                int cardID = (int)_giftSPIDs[i];
                // The title stays empty when the card id is not in the card list. This template
                // has no bet placeholder.
                if (FH2Data.CardListDatas.ContainsKey(cardID))
                {
                    title = cs_xml_data.getInstance.getStr(FH2Data.CardListDatas[cardID].nCardName);
                }
                string str = formatString(11185);
                str = str.Trim('\0');
                str = str.Replace("%S1", title);
                str = str.Replace("%S2", _giftCounts[i].ToString());
                _infos[i].GetComponent<UILabel>().text = str;
            }
            SetFrame();
        }
        private void SetFrame()
        {
            // A single line is placed at y -55 with _otherInfo's x and z, and the background and
            // icon keep their prefab sizes.
            if(_infos.Count == 1)
            {
                _infos[0].localPosition = new Vector3(_otherInfo.localPosition.x, -55.0f, _otherInfo.localPosition.z);
            }
            else
            {
                //init data
                int EDGE_SIZE = 15;
                int MIN_HIGH = 120;
                int full_high = 0;
                int y_size = 10; //line y distance
                float y_shift = 0;
                //change infos position by itself
                for (int i = 0; i < _infos.Count; ++i)
                {
                    if (i == 0)
                    {
                        _infos[i].localPosition = new Vector3(_otherInfo.localPosition.x, 
                            _otherInfo.localPosition.y, 
                            _otherInfo.localPosition.z);
                    }
                    else
                    {
                        // Each following line sits below the previous one by that line's height
                        // plus 10.
                        y_shift = _infos[i - 1].localPosition.y - _infos[i - 1].GetComponent<UIWidget>().height- (float)y_size;
                        _infos[i].localPosition = new Vector3(_otherInfo.localPosition.x, 
                            y_shift, 
                            _otherInfo.localPosition.z);
                    }
                    // full_high adds each line's height plus 10, then 15 for the edge, with a
                    // floor of 135. Two lines of height 30 give 80+15 = 95, which is raised to
                    // 135. Four lines give 160+15 = 175.
                    full_high += _infos[i].GetComponent<UIWidget>().height+ (int)y_size;
                }
                full_high += EDGE_SIZE;
                if (full_high < EDGE_SIZE + MIN_HIGH)
                {
                    full_high = EDGE_SIZE + MIN_HIGH;
                }
                _background.height = full_high;
                // The icon is centred vertically in the new height. With full_high 135 and an icon
                // width of 100, y = -(67.5-50) = -17.5.
                _otherIcon.localPosition = new Vector3(_otherIcon.localPosition.x, -(full_high * 0.5f - _otherIcon.GetComponent<UISprite>().width * 0.5f), _otherIcon.localPosition.z);
            }
        }
        private void SetLabelNum()
        {
            // One SPID reuses the prefab's own Info label. With more SPIDs, the first reuses it
            // and the rest are clones given the same parent and local transform. Zero SPIDs add
            // nothing.
            if (_giftSPIDs.Count == 1)
            {
                _infos.Add(_otherInfo);
            }
            else
            {
                Transform info = null;
                for (int i = 0; i < _giftSPIDs.Count; ++i)
                {
                    if (i == 0)
                    {
                        info = _otherInfo;
                    }
                    else
                    {
                        info = (Transform)GameObject.Instantiate(_otherInfo);
                    }
                    info.parent = _transform.transform;
                    info.localPosition = _otherInfo.localPosition;
                    info.localScale = _otherInfo.localScale;
                    info.localRotation = _otherInfo.localRotation;
                    _infos.Add(info);
                }
            }
        }
        /// <summary>
        /// The multi-language sprite component is preferred when present. Otherwise iconName is
        /// assigned to the plain UISprite's name.
        /// </summary>
        private void SetIcon(string iconName)
        {
            UISprite_MultiLang MultiIcon = _otherIcon.GetComponent<UISprite_MultiLang>();
            if (MultiIcon != null)
            {
                MultiIcon.sprite_name = iconName;
            }
            else
            {
                _otherIcon.GetComponent<UISprite>().name = iconName;
            }
        }

        /// <summary>
        /// Ids above 1 are looked up. Literal backslash-n sequences and real newlines are removed,
        /// and then each "#n" marker becomes a newline, so only "#n" breaks a line.
        /// </summary>
        private string formatString(int strID)
        {
            string str = null;
            if( strID>1 ) str=cs_xml_data.getInstance.getStr(strID);

            str = str.Replace("\\n", string.Empty);
            str = str.Replace("\n", string.Empty);
            str = str.Replace("#n", "\n");
            
            return str;
        }
    }

}
