/*
 * Shows one player's profile page: identity, coins, level and experience bar, recent achievements,
 * an experience-buffer effect and a list of ranking history rows, with buttons that depend on
 * whether the shown account is the local player's. PanelPlayerInfoControl drives it in order:
 * Reset blanks the view, setPlayerInfo stores the received cs_player_full_show_info and fills the
 * fields, and SetLogData then reads ranking rows from a network response into that same object's
 * LogDatas and hands them to the scroll view. Button handlers turn clicks into network requests,
 * message boxes or subject notifications, and several of them close the surrounding panel
 * afterwards. Buffer and avatar-list events can re-run their refresh methods at any time, so those
 * methods check for a missing player first.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;

public class ObjectProfileControl : UIBaseObjectControl
{
    /// <summary>
    /// View cast from _uiObj in V_Create; almost every method goes through it, so none of them may
    /// run before Create.
    /// </summary>
    private ObjectProfile _objProfile;
    private ObjectFaceControl _profileFace;
    private ObjectAchIconControl[] _profileAchIcons;
    private ObjectBufferEffectControl _objBufferEffect;
    /// <summary>
    /// Club id from setClubInfo; 0 means no club, which makes OnClickClub open the club creation UI
    /// instead of a member panel.
    /// </summary>
    private uint _clubID;
    /// <summary>
    /// Player data last passed to setPlayerInfo, null until then. SetLogData appends to its
    /// LogDatas, and the scroll view's row callback reads from that list by index.
    /// </summary>
    private cs_player_full_show_info _fullInfo;

    public ObjectProfileControl(GameObject parnet) : base(parnet, false) { }

    protected override string PrefabName
    {
        get { return R2D.ObjectProfile; }
    }

    public ObjectProfile ObjProfile
    {
        get { return _objProfile; }
    }

    protected override void V_Create()
    {
        base.V_Create();

        // These handlers can fire before setPlayerInfo has run, which is why UpdateBufferState and
        // UpdateFaceRedPoint test _fullInfo for null.
        _uiObj.AddEvent(BufferRegister.Instance, (int)BufferSubject.FieldKind.Update, (x) =>
        {
            UpdateBufferState();
        });
        _uiObj.AddEvent(AvaterDataRegister.Instance, (int)AvatarSubject.FieldKind.UpdateAvatarList, (x) =>
        {
            UpdateFaceRedPoint();
        });

        _objProfile = (ObjectProfile)_uiObj;
        _objProfile.ButtonFace.AddEvent(OnClickFace);
        _objProfile._btn_rename.AddEvent(OnClickRename);
        _objProfile.ButtonAddFriend.AddEvent(OnClickAddFriend);
        _objProfile.ButtonDelFriend.AddEvent(OnClickDelFriend);
        _objProfile.ButtonLevel.AddEvent(OnClickLevel);
        _objProfile.ButtonVip.AddEvent(OnClickVip);
        _objProfile.ButtonPayment.AddEvent(OnClickPayment);
        _objProfile.ButtonClup.AddEvent(OnClickClub);
        _objProfile._btn_GM.AddEvent(OnClickGM);

        // The scroll view builds row objects through OnCreateLog and fills them through
        // OnUpdateLogData, which SetLogData registers.
        _objProfile.ScrollViewLog.onItemCreate = OnCreateLog;

        _profileFace = new ObjectFaceControl(_objProfile.PointFace, ObjectFaceControl.GotoType.None);
        _profileFace.Create().Show();

        // Three icon slots are built once; UpdateRecentAchs shows at most this many achievements
        // and hides the rest.
        _profileAchIcons = new ObjectAchIconControl[3];
        for (int i = 0, imax = _profileAchIcons.Length; i < imax; ++i)
        {
            _profileAchIcons[i] = new ObjectAchIconControl(_objProfile.GridAchIcon.gameObject, ObjectAchIconControl.Type.NoName);
            _profileAchIcons[i].Create().Show();
        }

        _objBufferEffect = new ObjectBufferEffectControl(_objProfile.PointBufferEffect);
        _objBufferEffect.Create();
        _objBufferEffect.ShowTimer();
    }

    protected override void V_Destroy()
    {
        base.V_Destroy();

        _profileFace.Destroy();
    }


    /// <summary>
    /// Builds one row control for the scroll view and returns its transform so the view can place
    /// and reuse it.
    /// </summary>
    private Transform OnCreateLog(Transform parent)
    {
        var control = new ObjectProfileLogRowControl(parent.gameObject);
        control.Create().Show();
        return control.UIObj.transform;
    }

    /// <summary>
    /// Called per visible row with its data index; an index past the end of LogDatas leaves the row
    /// as it was.
    /// </summary>
    private void OnUpdateLogData(ObjectProfileLogRow obj, int index)
    {
        if (index < _fullInfo.LogDatas.Count)
        {
            obj.UIControl.Cast<ObjectProfileLogRowControl>().SetData(_fullInfo.LogDatas[index], index);
        }
    }

    /// <summary>
    /// Hides the friend buttons, the empty-achievement marker and the club button and blanks the
    /// text, so a reused panel shows no values from an earlier player before setPlayerInfo runs.
    /// </summary>
    public void Reset()
    {
        _objProfile.ButtonAddFriend.gameObject.SetActive(false);
        _objProfile.ButtonDelFriend.gameObject.SetActive(false);
        _objProfile._object_profile_no_recent_ach.SetActive(false);
        _objProfile.ButtonClup.gameObject.SetActive(false);

        _clubID = 0;

        _objProfile.LabelId.text = string.Empty;
        _objProfile.LabelName.text = string.Empty;
        _objProfile.LabelCoin.text = "0";
        _objProfile.LabelLevel.text = "0";
        _objProfile.LabelExpPercent.text = "0%";
        _objProfile.SpriteExpEffect.fillAmount = 0.0f;
    }

    /// <summary>
    /// Only a positive id has an effect: it shows the club button and remembers the id for
    /// OnClickClub; 0 leaves the earlier state untouched.
    /// </summary>
    public void setClubInfo(uint clubID, string title)
    {
        if( 0 < clubID)
        {
            _objProfile.ButtonClup.gameObject.SetActive(true);
            _clubID = clubID;
        }
    }

    /// <summary>
    /// Must run before SetLogData, which appends rows to the object stored here; a null argument is
    /// logged and leaves the page unchanged.
    /// </summary>
    public void setPlayerInfo(cs_player_full_show_info fullInfo)
    {
        if(fullInfo == null)
        {
            Debug.LogError("fullInfo is null");
            return;
        }

        _fullInfo = fullInfo;

        // The game id arrives asynchronously, so LabelId stays blank, as Reset left it, until the
        // callback runs.
        cs_net_sender.getInstance.sendGetGID(_fullInfo.accID, delegate(uint accID, string gID)
        {
            _objProfile.LabelId.text = gID;
        });

        _profileFace.SetData(_fullInfo);
        _objProfile.LabelName.text = _fullInfo.nickname;
        _objProfile.LabelCoin.text = NumberExtension.ExFormatNumberWithComma(_fullInfo.money);
        _objProfile.LabelLevel.text = _fullInfo.main_level.ToString();
        UpdateExp();
        UpdateBufferState();
        UpdateFaceRedPoint();

        // On the own profile the face and level buttons respond and VIP, payment and club buttons
        // appear. On another player's profile those are disabled or hidden, and either the add or
        // the delete friend button shows, chosen by whether the account is in the friend roster;
        // the club button is then left as Reset and setClubInfo set it.
        if(_fullInfo.accID == cs_player_self_data.getInstance.full_show_info.accID)
        {
            _objProfile.ButtonFace.Interactable = true;
            _objProfile.ButtonLevel.Interactable = true;
            _objProfile.ButtonVip.gameObject.SetActive(true);
            _objProfile.ButtonPayment.gameObject.SetActive(true);
            _objProfile.ButtonClup.gameObject.SetActive(true);
        }
        else
        {
            _objProfile.ButtonFace.Interactable = false;
            _objProfile.ButtonLevel.Interactable = false;
            _objProfile.ButtonVip.gameObject.SetActive(false);
            _objProfile.ButtonPayment.gameObject.SetActive(false);

            //add button / del button
            if (false == cs_main.getInstance.getCsGs.getFriendRoster().Contains(_fullInfo.accID))
            {
                _objProfile.ButtonAddFriend.gameObject.SetActive(true);
                _objProfile.ButtonDelFriend.gameObject.SetActive(false);
            }
            else
            {
                _objProfile.ButtonAddFriend.gameObject.SetActive(false);
                _objProfile.ButtonDelFriend.gameObject.SetActive(true);
            }
        }

        UpdateRecentAchs();

        //rename
        if (cs_player_self_data.getInstance.CanRename && _fullInfo.accID == cs_player_self_data.getInstance.full_show_info.accID && cs_player_self_data.getInstance.table_Info.game_id == 0)
        {
            // Reached only for the own profile while CanRename is set and table_Info.game_id is 0.
            // The prompt is queued once per device, because the PlayerPrefs key is set to "yes"
            // right after, while the rename button keeps showing on later openings.
            if (!PlayerPrefs.GetString("RenameMsgShown").Equals("yes"))
            {
                ArrayList args = new ArrayList();
                args.Add(0);
                args.Add(2013);
                args.Add(false);

                cs_main.getInstance.getCsMM.addMessage(1, args);

                PlayerPrefs.SetString("RenameMsgShown", "yes");
            }

            _objProfile._btn_rename.gameObject.SetActive(true);
        }
        else
        {
            _objProfile._btn_rename.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Appends the stream's ranking rows to LogDatas plus one row built locally from
    /// once_win_money, which lands second. The count is raised by one to make room for it. Example:
    /// a count of 3 gives logCount 4; i = 1, 3 and 4 read rows from prt and i = 2 adds the local
    /// row. A count of 0 gives logCount 1, Math.Min(2, 1) is 1, so only the local row is added and
    /// nothing more is read.
    /// </summary>
    public void SetLogData(TcpNet.FlashResponseBase prt)
    {
        const int PART_OF_THE_WORLD_ITEM_INDEX = 2;

        // Read so that the next read starts at the row count.
        uint accountId = prt.readC_DWORD();
        int logCount = prt.readInt();
        logCount++;

        for (int i = 1; i <= logCount; i++)
        {
            if (i == Math.Min(PART_OF_THE_WORLD_ITEM_INDEX, logCount))
            {
                // SubType -1 makes ObjectProfileLogRowControl label this row differently and show
                // its number comma-formatted instead of as a rank.
                _fullInfo.LogDatas.Add(new PlayerProfileLogData(cs_rank_def.MAIN_TYPE.GLOBAL, -1, _fullInfo.once_win_money, 1));
            }
            else
            {
                // C# evaluates arguments left to right, so the reads consume word, word, dword,
                // byte in this order from the stream.
                _fullInfo.LogDatas.Add(new PlayerProfileLogData((cs_rank_def.MAIN_TYPE)prt.readC_WORD(), prt.readC_WORD(), prt.readC_DWORD(), prt.readC_BYTE()));
            }
        }

        _objProfile.ScrollViewLog.Reposition();
        // The count covers the whole list, so every appended row gets a slot in the scroll view.
        _objProfile.ScrollViewLog.SetContent<ObjectProfileLogRow>(_fullInfo.LogDatas.Count, OnUpdateLogData, false);
        
    }

    /// <summary>
    /// Progress within the current level is (exp - threshold(lv)) / (threshold(lv + 1) -
    /// threshold(lv)), capped at 1. Example: thresholds 1000 and 1500 with 1250 exp give 250 / 500
    /// = 0.5, a half-filled bar.
    /// </summary>
    private void UpdateExp()
    {
        cs_xml_data xml = cs_xml_data.getInstance;
        int lv = (int)_fullInfo.main_level;

        //現在等級區間
        double total_range = xml.getLevelUpExp(lv + 1) - xml.getLevelUpExp(lv);
        //現在擁有經驗百分比相對於等級區間
        double now_random = _fullInfo.main_exp - xml.getLevelUpExp(lv);

        float percent = (float)(now_random / total_range);
        if (1.0f < percent)
        {
            percent = 1.0f;
        }

        _objProfile.LabelExpPercent.text = percent.ExRateToPercent() + "%";
        _objProfile.SpriteExpEffect.fillAmount = percent;
    }

    private void UpdateRecentAchs()
    {
        // Becomes true only when at least one id resolves to achievement data; otherwise the "no
        // recent achievement" object is shown.
        bool hasAch = false;
        uint[] achs = _fullInfo.ach_recent;

        _profileAchIcons.ForEach(x =>
        {
            x.UIObj.gameObject.SetActive(false);
        });

        // Slot i shows ach_recent[i]; ids beyond the third are ignored and an id without data
        // leaves its slot hidden.
        for (int i = 0, imax = achs.Length; i < imax; ++i)
        {
            if( i < _profileAchIcons.Length)
            {
                cs_achievement_data_xml achData = cs_xml_data.getInstance.getAchData((int)achs[i]);
                if (achData != null)
                {
                    _profileAchIcons[i].SetData(achData);
                    _profileAchIcons[i].UIObj.gameObject.SetActive(true);
                    hasAch = true;
                }
            }
        }

        if(hasAch)
        {
            // Re-lays the grid after icons were shown or hidden.
            _objProfile.GridAchIcon.Reposition();
            _objProfile._object_profile_no_recent_ach.SetActive(false);
        }
        else
        {
            _objProfile._object_profile_no_recent_ach.SetActive(true);
        }
    }

    /// <summary>
    /// The effect is hidden first and shown again only on the local player's own profile when an
    /// experience buffer exists, so another player's profile never shows the viewer's buffer.
    /// </summary>
    private void UpdateBufferState()
    {
        _objBufferEffect.Hide();

        if (_fullInfo != null && _fullInfo.accID == cs_player_self_data.getInstance.full_show_info.accID)
        {
            var data = DatasManager.Get<BufferDatas>().GetData(BufferType.Exp);
            if (data != null)
            {
                _objBufferEffect.SetData(data);
                _objBufferEffect.Show();
            }
        }
    }

    private void UpdateFaceRedPoint()
    {
        // The red dot appears only on the local player's own profile and only while the
        // PlayerPrefs flag for a new avatar frame equals 1.
        var isShow = _fullInfo != null
            && _fullInfo.accID == cs_player_self_data.getInstance.full_show_info.accID
             && PlayerPrefs.GetInt(PlayerPrefString.GetNewAvaterFrame) == 1;

        _objProfile.ObjectFaceNotification.gameObject.SetActive(isShow);
    }


    /// <summary>
    /// add button / del button CallBack
    /// </summary>
    public void CallbackGIDToAdd(uint accID, string gID)
    {
        // Receives the game id from sendGetGID; adding a friend goes through a player search by
        // that id.
        cs_net_sender.getInstance.sendSearchPlayer(gID);
    }

    /// <summary>
    /// Sends the removal and closes the player info panel at once, without waiting for a reply.
    /// </summary>
    public void CallbackGIDToDel(uint accID, string gID)
    {
        cs_net_sender.getInstance.sendDelFriend(gID);
        CommonSubject.Instance.SubjectNotify((int)CommonSubject.FieldKind.ClosePanelPlayerInfo);
    }

    /// <summary>
    /// Runs after a successful rename: on the own profile it copies name and image from the local
    /// player's data and refreshes face and name; the rename button is hidden either way.
    /// </summary>
    public void OnFinishRename()
    {
        if (_fullInfo.accID == cs_player_self_data.getInstance.full_show_info.accID)
        {
            _fullInfo.nickname = cs_player_self_data.getInstance.full_show_info.nickname;
            _fullInfo.profileImage = cs_player_self_data.getInstance.full_show_info.profileImage;

            _profileFace.SetData(_fullInfo);
            _objProfile.LabelName.text = _fullInfo.nickname;
        }

        _objProfile._btn_rename.gameObject.SetActive(false);
    }

    #region Button Event
    private void OnClickFace(GameObject button)
    {
        PanelSelectAvaterControl.ShowUI();
    }

    private void OnClickAddFriend(GameObject button)
    {
        cs_net_sender.getInstance.sendGetGID(_fullInfo.accID, CallbackGIDToAdd);
    }

    /// <summary>
    /// Asks for confirmation first; only a CONFIRM response fetches the game id and continues in
    /// CallbackGIDToDel.
    /// </summary>
    private void OnClickDelFriend(GameObject button)
    {
        var args = new ArrayList();
        args.Add(1);
        args.Add(7015);
        args.Add(false);
        cs_main.getInstance.getCsMM.addMessage(0, args,
                                               MsgUniqueType.NORMAL,
                                                delegate(MsgUserResponse response)
                                                {
                                                    if (response == MsgUserResponse.CONFIRM)
                                                    {
                                                        cs_net_sender.getInstance.sendGetGID(_fullInfo.accID, CallbackGIDToDel);
                                                    }
                                                });

    }

    /// <summary>
    /// The rename request always carries the local player's account id, not the id of the shown
    /// profile.
    /// </summary>
    private void OnClickRename(GameObject button)
    {
        ArrayList args = new ArrayList();
        args.Add((int)cs_player_self_data.getInstance.full_show_info.accID);
        ((Subject)RenameSubject.Instance).SubjectNotify((int)RenameSubject.FieldKind.StartRename, args);
    }

    /// <summary>
    /// Queues a level-up message box for the shown player's current level.
    /// </summary>
    private void OnClickLevel(GameObject button)
    {
        var args = new ArrayList();
        args.Add(PanelMessageLevelUpControl.Type.NextLevel);
        args.Add((int)_fullInfo.main_level);
        cs_main.getInstance.getCsMM.addMessage(50, args);
    }

    private void OnClickVip(GameObject button)
    {
        PanelVipControl.ShowUI();
        CommonSubject.Instance.SubjectNotify((int)CommonSubject.FieldKind.ClosePanelPlayerInfo);
    }

    private void OnClickPayment(GameObject button)
    {
        cs_main.getInstance.getCsIAP.requestPayment();
        CommonSubject.Instance.SubjectNotify((int)CommonSubject.FieldKind.ClosePanelPlayerInfo);
    }

    /// <summary>
    /// With a known club id this opens that club's member panel, otherwise the club creation UI;
    /// both paths then close the player info panel.
    /// </summary>
    private void OnClickClub(GameObject button)
    {
        if (0 < _clubID)
        {
            ArrayList args = new ArrayList();
            args.Add(_clubID);
            ClubSubject.Instance.SubjectNotify((int)ClubSubject.FieldKind.OpenClubMemberPanel, args);
        }
        else
        {
                cs_ngui_club.Create();
        }

        CommonSubject.Instance.SubjectNotify((int)CommonSubject.FieldKind.ClosePanelPlayerInfo);
    }

    private void OnClickGM(GameObject button)
    {
        cs_net_sender.getInstance.sendClientAction(17, 0, 0);
    }
    #endregion
}
