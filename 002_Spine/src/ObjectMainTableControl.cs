/*
 * Controls a main table tile. On creation it wires the favorite buttons and sets the jackpot
 * counters to zero, and UpdateState rebuilds the whole tile from _data. UpdateState first hides
 * every optional element and resets the button position, then shows only what the data calls for:
 * a mask for closed tables, event or new badges, download progress, favorite buttons, and jackpot
 * or time displays chosen by table id. The favorite handlers send an add or delete request
 * followed by an inquiry, and flip the buttons at once. The two-argument SetData is the only place
 * the favorite flag is set.
 */
using System;
using UnityEngine;

public class ObjectMainTableControl : ObjectSimpleTableControl
{
    /// <summary>
    /// Typed view of _uiObj, assigned in V_Create; it is null before creation, which UpdateState
    /// checks for.
    /// </summary>
    protected ObjectMainTable _objMainTable;

    /// <summary>
    /// Whether favorite buttons may appear; only the two-argument SetData changes it, and it stays
    /// false until then.
    /// </summary>
    private bool _isShowFavorite;

    public ObjectMainTableControl(GameObject parnet) : base(parnet)
    {
    }

    protected override string PrefabName
    {
        get { return "lobby/SelectTable/ObjectMainTable"; }
    }

    public ObjectMainTable ObjMainTable
    {
        get { return _objMainTable; }
    }

    /// <summary>
    /// Local position the button group moves to when any jackpot display is shown; UpdateState
    /// resets it to zero before each rebuild.
    /// </summary>
    protected virtual Vector3 HaveJPBtnsPosition
    {
        get { return new Vector3(0, 50f, 0); }
    }

    protected override void V_Create()
    {
        base.V_Create();
        _objMainTable = (ObjectMainTable)_uiObj;
        _objMainTable.ButtonAddFavorite.AddEvent(OnClickAddFavorite);
        _objMainTable.ButtonDelFavorite.AddEvent(OnClickDelFavorite);
        // Every jackpot counter starts at 0; later updates go through PlayScrollValue.
        _objMainTable.LabelJP.InitDisplayValue(0);
        _objMainTable.LabelMonopolyC.InitDisplayValue(0);
        _objMainTable.LabelMonopolyD.InitDisplayValue(0);
    }

    public void SetData(ITableData data, bool isShowFavorite)
    {
        // Stored before calling the one-argument SetData, so anything that call triggers already
        // sees the new flag.
        _isShowFavorite = isShowFavorite;
        SetData(data);
    }

    /// <summary>
    /// 設定UI顯示物件的初始狀態
    /// </summary>
    protected override void UpdateState()
    {
        // Guard for calls that come before V_Create has assigned _objMainTable.
        if (_objMainTable == null)
        {
            return;
        }

        // Reset block: every optional element is hidden and the button group moved back to zero,
        // so a reused tile shows nothing left over from its previous data.
        _objMainTable.Mask.SetActive(false);
        _objMainTable.ButtonIn.Interactable = true;
        _objMainTable.ObjBtns.transform.localPosition = Vector3.zero;
        _objMainTable.ButtonDownload.gameObject.SetActive(false);
        _objMainTable.ButtonAddFavorite.gameObject.SetActive(false);
        _objMainTable.ButtonDelFavorite.gameObject.SetActive(false);
        _objMainTable.SpriteShadow.gameObject.SetActive(false);
        _objMainTable.SpriteShadow.fillAmount = 1f;
        _objMainTable.LabelProgress.text = string.Empty;
        _objMainTable.ObjLockIcon.SetActive(false);
        _objMainTable.LabelLockLevel.gameObject.SetActive(false);
        _objMainTable.SpriteLockVipLevel.gameObject.SetActive(false);
        _objMainTable.SpriteActivities.gameObject.SetActive(false);
        _objMainTable.LabelSec.gameObject.SetActive(false);
        _objMainTable.JPContent.gameObject.SetActive(false);
        _objMainTable.MonopolyJPContent.gameObject.SetActive(false);

        // A closed table gets only the mask and a disabled enter button; badges, lock, download,
        // favorite and jackpot handling are all skipped.
        if (IsClose) 
        {
            _objMainTable.Mask.SetActive(true);
            _objMainTable.ButtonIn.Interactable = false;
        }
        else
        {
            // Delete, and any type not listed here, leaves the badge hidden.
            switch (_data.TopType)
            {
                case DefSlot.TableTopType.Delete:
                    break;

                case DefSlot.TableTopType.Activities:
                    _objMainTable.SpriteActivities.gameObject.SetActive(true);
                    // The sprite name joins a fixed prefix with the DefMultiLang.GetFileNameCU
                    // value, so one badge sprite is expected per value of that suffix.
                    _objMainTable.SpriteActivities.spriteName = "lable_Event_" + DefMultiLang.GetFileNameCU();
                    break;

                case DefSlot.TableTopType.New:
                    _objMainTable.SpriteActivities.gameObject.SetActive(true);
                    _objMainTable.SpriteActivities.spriteName = "lable_New_" + DefMultiLang.GetFileNameCU();
                    break;
            }

            UpdateLock();

            if (_data is GameTableData)
            {
                GameTableData gameData = (GameTableData)_data;
                // Download state and favorite buttons apply only to unlocked tables; the id-based
                // jackpot and time displays below still run for locked ones.
                if (!_data.IsLock)
                {
                    switch (gameData.State)
                    {
                        case GameTableData.TableState.NeedDownload:
                            _objMainTable.ButtonDownload.gameObject.SetActive(true);
                            break;

                        case GameTableData.TableState.Downloading:
                            _objMainTable.Mask.SetActive(true);
                            _objMainTable.LabelProgress.ExBBBoldText(string.Format("{0}%", gameData.Progress));
                            _objMainTable.SpriteShadow.gameObject.SetActive(true);
                            // The shadow fill shrinks as Progress grows, because the fill is one
                            // minus the rate returned by ExPercentToRate.
                            _objMainTable.SpriteShadow.fillAmount = 1f - gameData.Progress.ExPercentToRate();
                            break;

                        case GameTableData.TableState.DownloadComplete:
                            break;
                    }

                    // Favorite buttons appear only after the download is complete and when SetData
                    // allowed them; exactly one of the two is shown, matching IsFavorite.
                    if (_isShowFavorite && gameData.State == GameTableData.TableState.DownloadComplete)
                    {
                        _objMainTable.ButtonAddFavorite.gameObject.SetActive(!gameData.IsFavorite);
                        _objMainTable.ButtonDelFavorite.gameObject.SetActive(gameData.IsFavorite);
                    }
                }

                // 特殊機台的特別處理
                switch (gameData.Id)
                {
                    // Ids 40000, 80001 and 100001 cast _data to a specific data type, so data with
                    // one of these ids must be that type or the cast throws InvalidCastException.
                    case 40000: // 王子與公主 (時間)
                        UpdateTime(((LotteryTableData)_data).LastTime);
                        UpdateLotteryJP(((LotteryTableData)_data).Jackpot);
                        break;

                    case 80001: // Monopoly (大富翁)
                        UpdateMonopolyJP((MonopolyTableData)_data);
                        break;
                    case 100001: // Boss Battle (機台JP)
                        UpdateJP(((FishHunterTableData)_data).Jackpot);
                        break;
                    default:
                        // Any other slot table shows its jackpot only when it is above 0; a zero
                        // jackpot leaves the button group at the reset position.
                        if (gameData is SlotTableData)
                        {
                            SlotTableData data = (SlotTableData)gameData;
                            if (data.Jackpot > 0)
                            {
                                UpdateJP(data.Jackpot);
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Shows the single jackpot counter scrolling to num and lifts the button group to make room
    /// for it.
    /// </summary>
    private void UpdateJP(double num)
    {
        _objMainTable.ObjBtns.transform.localPosition = HaveJPBtnsPosition;
        _objMainTable.JPContent.gameObject.SetActive(true);
        _objMainTable.LabelJP.PlayScrollValue(num);
    }

    /// <summary>
    /// Shows both Monopoly counters and lifts the button group, using the same offset as the single
    /// jackpot.
    /// </summary>
    private void UpdateMonopolyJP(MonopolyTableData data)
    {
        _objMainTable.ObjBtns.transform.localPosition = HaveJPBtnsPosition;
        _objMainTable.MonopolyJPContent.gameObject.SetActive(true);
        _objMainTable.LabelMonopolyC.PlayScrollValue(data.JackpotC);
        _objMainTable.LabelMonopolyD.PlayScrollValue(data.JackpotD);
    }

    /// <summary>
    /// Performs the same steps as UpdateJP; it is used for table id 40000.
    /// </summary>
    private void UpdateLotteryJP(double num)
    {
        _objMainTable.ObjBtns.transform.localPosition = HaveJPBtnsPosition;
        _objMainTable.JPContent.gameObject.SetActive(true);
        _objMainTable.LabelJP.PlayScrollValue(num);
    }

    private void UpdateTime(string time)
    {
        // The label is shown only for a non-empty time; otherwise it stays hidden from the reset.
        if (!time.Equals(string.Empty))
        {
            _objMainTable.LabelSec.gameObject.SetActive(true);
            _objMainTable.LabelSec.ExBBBoldText(time);
        }
    }

    private void OnClickAddFavorite(GameObject button)
    {
        if (_data is SlotTableData)
        {
            SlotTableData data = (SlotTableData)_data;
            // Default list for slot machines whose MachineType matches none of the cases below.
            uint listType = (uint)FavoriteList.TopSlotList.GPS_SLOTLIST;
            switch (data.MachineType)
            {
                case 3:
                    listType = (uint)FavoriteList.TopSlotList.GPS_LUCKYKETTLE_LIST;
                    break;
                case 4:
                case 24:
                    listType = (uint)FavoriteList.TopSlotList.GPS_SAMURAI_LIST;
                    break;
                case 15:
                    listType = (uint)FavoriteList.TopSlotList.GPS_SPONGEBOB_LIST;
                    break;
                case 5:
                    listType = (uint)FavoriteList.TopSlotList.GPS_HTR_LIST;
                    break;
                case 6:
                    listType = (uint)FavoriteList.TopSlotList.GPS_PA_LIST;
                    break;
                case 2:
                case 11:
                case 23:
                    listType = (uint)FavoriteList.TopSlotList.GPS_SPANISHTRIP_LIST;
                    break;
                case 7:
                    listType = (uint)FavoriteList.TopSlotList.Castle_LIST;
                    break;
                case 9:
                    listType = (uint)FavoriteList.TopSlotList.Gp_baymax_LIST;
                    break;
                case 34:
                    listType = (uint)FavoriteList.TopSlotList.Dragon;
                    break;
                case 31:
                    listType = (uint)FavoriteList.TopSlotList.Rapid_Fire;
                    break;
            }

            // The add request is followed by a favorite inquiry, and the buttons are switched
            // straight away; the code does not wait for a reply.
            cs_net_sender.getInstance.sendAddFavoriteGame(listType, (uint)data.SlotId);
            cs_net_sender.getInstance.sendInquiryFavoriteGame();
            _objMainTable.ButtonAddFavorite.gameObject.SetActive(false);
            _objMainTable.ButtonDelFavorite.gameObject.SetActive(true);
        }
    }

    private void OnClickDelFavorite(GameObject button)
    {
        if (_data is SlotTableData)
        {
            SlotTableData data = (SlotTableData)_data;
            // Deleting uses the stored FavoriteSortID, which is cleared to 0 once the request is
            // sent. When IsFavorite is false, nothing is sent and the buttons stay as they are.
            if (data.IsFavorite)
            {
                cs_net_sender.getInstance.sendDelFavoriteGame(data.FavoriteSortID);
                cs_net_sender.getInstance.sendInquiryFavoriteGame();
                data.FavoriteSortID = 0;
                _objMainTable.ButtonAddFavorite.gameObject.SetActive(true);
                _objMainTable.ButtonDelFavorite.gameObject.SetActive(false);
            }
        }
    }
}
