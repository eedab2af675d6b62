/*
 * Keeps the client's discount bundles keyed by Id and talks to the server about them through four
 * request/response pairs. GetAllData sends command 150 and parks on _reqAllData until
 * OnRecvGetAllData fills it. SetData then merges the entries and restarts a 300-second refresh
 * loop that calls GetAllData again. Server pushes arriving through OnRecvUpdateData are merged
 * only after a First load has set _isReady. OpenPanel sends command 152 to verify payment and then
 * shows one purchase panel per bundle in turn. Trigger sends command 151. The pending-request
 * fields, _isReady and _isRunningPanel are static, so every instance and every static handler
 * shares them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 折扣組合資料中心.
/// 負責折扣組合資料的往來與狀態.
/// </summary>
public class DiscountPurchaseDatas : IDatas
{
    /// <summary>
    /// 自動更新間隔時間(秒)
    /// </summary>
    const int AutoUpdateDataSec = 300;

    /// <summary>
    /// 折扣優惠
    /// </summary>
    private Dictionary<int, DiscountPurchaseData> _discountDatas;

    /// <summary>
    /// 折扣組合購買面板是否執行中
    /// </summary>
    private static bool _isRunningPanel = false;

    /// <summary>
    /// Holds the pending full-data request. While it is non-null, a second GetAllData call does
    /// nothing, and OnRecvGetAllData delivers only while it is set.
    /// </summary>
    private static WaitForRequest<TcpNet.FlashResponseBase> _reqAllData;

    /// <summary>
    /// Holds the pending payment check for OpenPanel, filled by OnRecvPayItem. A reply that arrives
    /// while it is null is dropped.
    /// </summary>
    private static WaitForRequest<bool> _reqPayItem;

    /// <summary>
    /// Holds the pending trigger reply for RunTrigger. While it is non-null, further triggers are
    /// ignored.
    /// </summary>
    private static WaitForRequest<TcpNet.FlashResponseBase> _reqTrigger;

    /// <summary>
    /// 是否初始完成
    /// </summary>
    private static bool _isReady = false;

    /// <summary>
    /// 取得全部資料類型
    /// </summary>
    public enum GetAllType
    {
        /// <summary>
        /// 首次拿取(初始化)
        /// </summary>
        First,

        /// <summary>
        /// 更新資料
        /// </summary>
        Update
    }

    /// <summary>
    /// 觸發類型
    /// </summary>
    public enum TriggerType
    {
        /// <summary>
        /// 免費加入組合
        /// </summary>
        Trigger_1 = 1,

        /// <summary>
        /// 提示1次
        /// </summary>
        Trigger_2,

        /// <summary>
        /// 續前提示
        /// </summary>
        Trigger_3,

        /// <summary>
        /// 老虎機結束
        /// </summary>
        Trigger_4,

        /// <summary>
        /// 免費抽轉盤
        /// </summary>
        Trigger_5,

        /// <summary>
        /// 免費抽紅利金
        /// </summary>
        Trigger_6,

        /// <summary>
        /// 免費抽攀岩機
        /// </summary>
        Trigger_7,

        /// <summary>
        /// 老虎機免費抽豪華卡
        /// </summary>
        Trigger_8,

        /// <summary>
        /// 遊戲哈拉少年免費玩三次
        /// </summary>
        Trigger_10 = 10
    }

    /// <summary>
    /// Clears the shared _isReady flag, so pushed updates are ignored again until the next First
    /// load completes.
    /// </summary>
    public DiscountPurchaseDatas()
    {
        _isReady = false;
        _discountDatas = new Dictionary<int, DiscountPurchaseData>();
    }

    #region - Table Json to Datas -

    /// <summary>
    /// Stops every entry's own Start activity before emptying the map. It also stops coroutines
    /// owned by this instance, which includes the refresh loop. It resets both shared flags, so a
    /// panel run and update pushes start over.
    /// </summary>
    public void Clear()
    {
        _isReady = false;
        _isRunningPanel = false;
        foreach (KeyValuePair<int, DiscountPurchaseData> pair in _discountDatas)
        {
            pair.Value.Stop();
        }

        _discountDatas.Clear();
        CoroutineV2.StopCoroutinesBy(this, true);
    }

    /// <summary>
    /// 設定資料
    /// </summary>
    public void SetData(TcpNet.FlashResponseBase prt)
    {
        // The packet holds an unsigned 16-bit count followed by that many records. Each record is
        // parsed in place by DiscountPurchaseData, so the records must be read in order.
        int count = prt.readUnsignedShort();
        for (int i = 0; i < count; i++)
        {
            DiscountPurchaseData data = new DiscountPurchaseData(prt);
            AddData(data);
        }

        // Stops loops owned by this instance before starting a new one. Each full refresh
        // therefore restarts the 300-second countdown instead of stacking loops.
        CoroutineV2.StopCoroutinesBy(this, true);
        CoroutineV2.Single(AutoUpdateAllData()).Start(this);
    }

    /// <summary>
    /// 新增多筆資料
    /// </summary>
    public List<DiscountPurchaseData> AddDatas(TcpNet.FlashResponseBase prt)
    {
        List<DiscountPurchaseData> list = new List<DiscountPurchaseData>();
        // The record format is the same as SetData's, but here the refresh loop is not restarted.
        // The returned list holds the stored entries in packet order.
        int count = prt.readUnsignedShort();
        for (int i = 0; i < count; i++)
        {
            DiscountPurchaseData data = new DiscountPurchaseData(prt);
            list.Add(AddData(data));
        }

        return list;
    }

    /// <summary>
    /// 新增一筆資料
    /// </summary>
    public DiscountPurchaseData AddData(DiscountPurchaseData data)
    {
        int id = data.Id;
        // A known Id updates the existing object in place, so references held elsewhere stay
        // valid. The returned entry is the stored one, not the argument.
        if (_discountDatas.ContainsKey(id))
        {
            _discountDatas[id].UpdateData(data);
        }
        else
        {
            _discountDatas.Add(id, data);
        }

        // Start runs for new and updated entries alike.
        _discountDatas[id].Start();
        return _discountDatas[id];
    }

    /// <summary>
    /// 取得折扣優惠資料
    /// </summary>
    public DiscountPurchaseData GetData(int id)
    {
        // Returns null for an unknown Id rather than throwing.
        if (_discountDatas.ContainsKey(id))
        {
            return _discountDatas[id];
        }

        return null;
    }

    /// <summary>
    /// 取得有效資料
    /// </summary>
    public List<DiscountPurchaseData> GetAliveDatas()
    {
        List<DiscountPurchaseData> aliveList = new List<DiscountPurchaseData>();
        foreach (KeyValuePair<int, DiscountPurchaseData> pair in _discountDatas)
        {
            if (pair.Value.IsAlive)
            {
                aliveList.Add(pair.Value);
            }
        }

        // Returns live entries in ascending SortId, for example SortIds 3, 1, 2 come back as 1, 2,
        // 3. An empty map gives an empty list.
        aliveList.Sort((DiscountPurchaseData x, DiscountPurchaseData y) => { return x.SortId.CompareTo(y.SortId); });
        return aliveList;
    }

    /// <summary>
    /// 判斷是否有任何有效折扣組合
    /// </summary>
    public bool HaveAliveData()
    {
        foreach (KeyValuePair<int, DiscountPurchaseData> pair in _discountDatas)
        {
            if (pair.Value.IsAlive)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 判斷是否有任何紅點
    /// </summary>
    public bool HaveRedPoint()
    {
        foreach (KeyValuePair<int, DiscountPurchaseData> pair in _discountDatas)
        {
            if (pair.Value.RedPoint)
            {
                return true;
            }
        }

        return false;
    }
    #endregion

    /// <summary>
    /// Loops until stopped from Clear or from SetData. Each pass waits AutoUpdateDataSec seconds
    /// and then runs GetAllData as an Update, which leaves _isReady unchanged.
    /// </summary>
    private IEnumerator AutoUpdateAllData()
    {
        while (true)
        {
            yield return new WaitForSeconds(AutoUpdateDataSec);
            Debug.Log("DiscountPurchaseDatas: AutoUpdateAllData");
            CoroutineV2.Single(GetAllData(GetAllType.Update)).Start();
        }
    }

    #region - Packet Receive -

    /// <summary>
    /// 收到所有資料
    /// </summary>
    public static void OnRecvGetAllData(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("OnRecv: PRT_ALL_DISCOUNT_DATA");
        }

        // Replies that arrive with no request pending are dropped.
        if (null != _reqAllData)
        {
            _reqAllData.SetResultData(prt);
        }
    }

    /// <summary>
    /// 收到要更新的折扣組合資料(由PRT_GET_SLOT..etc後端回來,必須要有初始值後才可接受)
    /// </summary>
    public static void OnRecvUpdateData(TcpNet.FlashResponseBase prt)
    {
        // Pushes received before a First load has finished are ignored completely and their bytes
        // are never read.
        if (_isReady)
        {
            if (GameConfig.DEBUG)
            {
                Debug.Log("OnRecv: PRT_UPDATE_DISCOUNT_DATA");
            }

            // The panel flag precedes the record list in the packet, so it must be read first.
            bool isOpenPanel = prt.readC_BOOL();
            List<DiscountPurchaseData> list = DatasManager.Get<DiscountPurchaseDatas>().AddDatas(prt);
            // An empty push neither refreshes the sidebar nor opens a panel.
            if (list.Count > 0)
            {
                cs_main.getInstance.getSideBarMng.OnUpdateData(DefSlot.UpdateType.DiscountPurchase);
                if (isOpenPanel)
                {
                    // Passes false, so an unsupported-payment check during a server push fails
                    // without showing a message.
                    CoroutineV2.Single(OpenPanel(list, false)).Start();
                }
            }
        }
    }

    /// <summary>
    /// 收到驗證Excel購買折扣組合
    /// </summary>
    public static void OnRecvPayItem(bool isCorrect)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("OnRecv: PRT_PAYMENT");
        }

        if (null != _reqPayItem)
        {
            _reqPayItem.SetResultData(isCorrect);
        }
    }

    /// <summary>
    /// 收到驗證Excel更新折扣組合
    /// </summary>
    public static void OnRecvUpdateAfterBuy(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("OnRecv: PRT_UPDATE_DISCOUNT_BUY");
        }

        // Reads the granted items straight from the packet and shows them; the stored discount
        // data is not changed here.
        List<IResourceItem> items = ResourceManager.GetResourceItemsFromServer(prt);
        PanelObtain.Show(items);
    }

    /// <summary>
    /// 收到驗證Excel更新折扣組合購買(打折轉盤等觸發)結果
    /// </summary>
    public static void OnRecvTrigger(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("OnRecv: PRT_DISCOUNT_TRIGGER");
        }

        if (null != _reqTrigger)
        {
            _reqTrigger.SetResultData(prt);
        }
    }
    #endregion

    #region - Packet Send -

    public static IEnumerator GetAllData(GetAllType type)
    {
        // If a request is already pending, this call ends at once. Only the first caller's request
        // is sent and handled.
        if (null == _reqAllData)
        {
            TcpNet.FlashRequestWithStr cmd = new TcpNet.FlashRequestWithStr(150u);
            // The GetAllType value is sent as one byte: First is 0 and Update is 1.
            cmd.writeByte((int)type);
            TcpNet.cs_net_agent.getInstance.send(cmd);
            _reqAllData = new WaitForRequest<TcpNet.FlashResponseBase>();
            yield return _reqAllData;

            // Applies the reply to the instance registered in DatasManager, not to any particular
            // caller's object.
            DatasManager.Get<DiscountPurchaseDatas>().SetData(_reqAllData.ResultData);
            // Cleared before the flags update, so a new GetAllData may be issued from here on.
            _reqAllData = null;

            // Only a First load opens the gate for OnRecvUpdateData; Update refreshes leave it as
            // it is.
            if (type == GetAllType.First)
            {
                _isReady = true;
            }

            cs_main.getInstance.getSideBarMng.OnUpdateData(DefSlot.UpdateType.DiscountPurchase);
        }
    }

    /// <summary>
    /// 通知後端觸發後續動作 
    /// </summary>
    public static void Trigger(TriggerType trigger)
    {
        // Fire-and-forget; the caller cannot wait for the reply.
        CoroutineV2.Single(RunTrigger(trigger)).Start();
    }

    /// <summary>
    /// 通知後端觸發後續動作
    /// </summary>
    private static IEnumerator RunTrigger(TriggerType trigger)
    {
        // If another trigger is awaiting its reply, this one is dropped without being sent.
        if (null == _reqTrigger)
        {
            TcpNet.FlashRequestWithStr cmd = new TcpNet.FlashRequestWithStr(151u);
            cmd.writeByte((int)trigger);
            TcpNet.cs_net_agent.getInstance.send(cmd);
            _reqTrigger = new WaitForRequest<TcpNet.FlashResponseBase>();
            yield return _reqTrigger;

            // The reply's first value is a success flag.
            bool isSuccess = _reqTrigger.ResultData.readC_BOOL();
            if (!isSuccess)
            {
                // Only a failed Trigger_8 leads to a payment request; failures of any other
                // trigger are silently ignored.
                if (trigger == TriggerType.Trigger_8)
                {
                    cs_main.getInstance.getCsIAP.requestPayment();
                }
            }

            // Cleared last, so a trigger sent during the payment call above would be dropped.
            _reqTrigger = null;
        }
    }

    /// <summary>
    /// 通知後端購買折扣組合
    /// </summary>
    public static IEnumerator OpenPanel(List<DiscountPurchaseData> datas, bool noSupportShowMsg = true)
    {
        // The payment-support check comes first, so an unsupported device never sets the running
        // flag.
        if (!cs_main.getInstance.getCsIAP.checkPaymentSupport(noSupportShowMsg))
        {
            yield break;
        }

        // 已經開啟即不再操作
        if (_isRunningPanel)
        {
            yield break;
        }

        // Every early exit below resets this flag, so a failed run does not block later panels.
        _isRunningPanel = true;

        // 資料不存在即離開
        if (datas.Count == 0)
        {
            _isRunningPanel = false;
            yield break;
        }

        // 驗證串包
        cs_main.getInstance.getNguiLoadPage.showLoadPage(string.Empty);
        TcpNet.FlashRequestWithStr cmd = new TcpNet.FlashRequestWithStr(152u);
        TcpNet.cs_net_agent.getInstance.send(cmd);
        // OnRecvPayItem completes this wait. The load page stays up until the reply arrives.
        _reqPayItem = new WaitForRequest<bool>();
        yield return _reqPayItem;
        cs_main.getInstance.getNguiLoadPage.hideLoadPage();

        // 驗證失敗即離開
        if (!_reqPayItem.ResultData)
        {
            _isRunningPanel = false;
            yield break;
        }

        // 逐一顯示面板
        foreach (DiscountPurchaseData data in datas)
        {
            cs_purchase_data payItemData = cs_main.getInstance.getCsIAP.GetDiscountPurchaseDataFromPayitemID(data.PayItemId);
            if (null != payItemData)
            {
                // Each panel's coroutine is awaited before the next starts, so panels appear one
                // at a time in list order. Entries whose PayItemId has no purchase data are
                // skipped.
                yield return CoroutineV2.Single(PanelDiscountPurchaseControl.ShowUI(data, payItemData)).Start();
            }
        }

        _isRunningPanel = false;
    }
    #endregion
}
