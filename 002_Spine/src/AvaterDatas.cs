/*
 * Keeps the client's avatar-frame records keyed by frame id and fills them from server packets.
 * GetAllData sends client action 90 with sub-type 0, then waits on a static request until
 * OnRecvGetAllFrameData hands it the packet. SetFrameData then parses the packet and restarts a
 * 300-second loop that reruns GetAllData, and only after that is the data marked ready. Update
 * packets through OnRecvUpdateFrameData are dropped until then, and once applied they raise the
 * red point when a frame turns alive. SelectAvaterFrame sends sub-type 1 with the frame id, and
 * each static request field blocks a second request of its kind while one is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TcpNet;

public class AvaterDatas : IDatas {

    public const int DefaultFrameID = 1;

    /// <summary>
    /// Seconds between automatic full reloads, so 300 means one reload every five minutes.
    /// </summary>
    public const int AutoUpdateDataSec = 300;
    /// <summary>
    /// Both requests use this action id; the second argument picks the request, 0 for all data and
    /// 1 for selecting a frame.
    /// </summary>
    private const uint AvaterFrameClientAction = 90;
    /// <summary>
    /// Static so the static packet handlers can read it; only GetAllData sets it true, and the
    /// constructor and Clear reset it.
    /// </summary>
    private static bool _isReady = false;

    /// <summary>
    /// Non-null only while a request waits for its reply; a reply arriving while it is null is
    /// ignored.
    /// </summary>
    private static WaitForRequest<FlashResponseBase> _reqAllFrameData = null;
    private static WaitForRequest<object[]> _reqSelectFrame = null;

    private Dictionary<int, AvaterFrameData> _avaterFrameDatas;

    public AvaterDatas() {
        _isReady = false;
        _avaterFrameDatas = new Dictionary<int, AvaterFrameData>();
    }

    /// <summary>
    /// Stops every frame's timer before dropping it, then stops coroutines owned by this instance,
    /// which ends the refresh loop.
    /// </summary>
    public void Clear() {
        _isReady = false;
        foreach(var kvp in _avaterFrameDatas) {
            kvp.Value.Stop();
        }
        _avaterFrameDatas.Clear();

        CoroutineV2.StopCoroutinesBy(this, true);
    }

    /// <summary>
    /// Packet layout: an unsigned short count, that many frame records, then a flag that raises the
    /// red point.
    /// </summary>
    public void SetFrameData(FlashResponseBase prt) {
        int amount = prt.readUnsignedShort();
        for (int i = 0; i < amount; i++) {
            AvaterFrameData data = new AvaterFrameData(prt);
            AddFrameData(data);
        }
        if(prt.readC_BOOL()) {
            ShowRedPoint();
        }

        // Stopping before starting keeps a single refresh loop per instance even when data is
        // reloaded.
        CoroutineV2.StopCoroutinesBy(this, true);
        CoroutineV2.Single(AutoUpdateAllData()).Start(this);
    }
    //添加个人头像框新数据
    public void AddFrameData(AvaterFrameData data) {
        // An existing entry keeps its object and only takes the new IsAlive and Time, so held
        // references stay current; Start runs in both branches.
        if(_avaterFrameDatas.ContainsKey(data.Id)) {
            _avaterFrameDatas[data.Id].UpdateData(data);
        }
        else {
            _avaterFrameDatas.Add(data.Id, data);
        }
        _avaterFrameDatas[data.Id].Start();
    }
    //是否存在头像框数据
    public bool IsContainsFrameData(int id) {
        return _avaterFrameDatas.ContainsKey(id);
    }
    //获取单一头像框数据
    public AvaterFrameData GetFrameData(int id) {
        if(_avaterFrameDatas.ContainsKey(id)) {
            return _avaterFrameDatas[id];
        }
        return null;
    }
    //获取所有头像框数据
    public List<AvaterFrameData> GetFrameList() {
        List<AvaterFrameData> result = new List<AvaterFrameData>();
        foreach(var kvp in _avaterFrameDatas) {
            result.Add(kvp.Value);
        }
        // Ascending SortId, which places frames that are not alive after alive ones.
        result.Sort((AvaterFrameData x, AvaterFrameData y) => {
            return x.SortId.CompareTo(y.SortId);
        });
        return result;
    }

    /// <summary>
    /// Must run before AddFrameData, which overwrites the stored IsAlive; ids not yet stored never
    /// raise the red point.
    /// </summary>
    public void CheckShowRedPoint(AvaterFrameData newData) {
        if (_avaterFrameDatas.ContainsKey(newData.Id)) {
            if (!_avaterFrameDatas[newData.Id].IsAlive && newData.IsAlive) {
                ShowRedPoint();
            }
        }
    }
    private void ShowRedPoint() {
        PlayerPrefs.SetInt("GetNewAvaterFrame", 1);
        AvaterDataRegister.Instance.Invoke(RegisterType.ShowRedPoint);
    }

    #region Coroutine
    /// <summary>
    /// Never exits by itself and ends only when StopCoroutinesBy(this) runs in Clear or
    /// SetFrameData; GetAllData starts with no owner, so that call does not stop it.
    /// </summary>
    private IEnumerator AutoUpdateAllData() {
        while (true) {
            yield return new WaitForSeconds(AutoUpdateDataSec);
            if (GameConfig.DEBUG) {
                Debug.Log("AvaterDatas: AutoUpdateAllData");
            }
            CoroutineV2.Single(GetAllData()).Start(null);
        }
    }
    #endregion

    #region Static
    public static void OnRecvGetAllFrameData(FlashResponseBase prt) {
        if (GameConfig.DEBUG) {
            Debug.Log("OnRecv: PRT_AVATER_FRAME_DATA ");
        }
        if (_reqAllFrameData != null) {
            _reqAllFrameData.SetResultData(prt);
        }
    }
    /// <summary>
    /// Before the first full load finishes, updates are dropped because the full data will bring
    /// the current state.
    /// </summary>
    public static void OnRecvUpdateFrameData(FlashResponseBase prt) {
        if (_isReady) {
            if (GameConfig.DEBUG) {
                Debug.Log("OnRecv: PRT_UPDATE_AVATER_FRAME_DATA ");
            }
            AvaterFrameData data = new AvaterFrameData(prt);
            DatasManager.Get<AvaterDatas>().CheckShowRedPoint(data);
            DatasManager.Get<AvaterDatas>().AddFrameData(data);
        }
    }
    public static void OnRecvSelectFrame(int valueA, int valueB) {
        if (GameConfig.DEBUG) {
            Debug.Log("OnRecv: REQ_TYPE_AVATERFRAME ");
        }
        if (_reqSelectFrame != null) {
            _reqSelectFrame.SetResultData(new object[] { valueA, valueB });
        }
    }

    /// <summary>
    /// The null check keeps overlapping calls, such as the refresh loop and a manual call, from
    /// sending a second request.
    /// </summary>
    public static IEnumerator GetAllData() {
        if (_reqAllFrameData == null) {
            cs_net_sender.getInstance.sendClientAction(AvaterFrameClientAction, 0, 0);
            _reqAllFrameData = new WaitForRequest<TcpNet.FlashResponseBase>();
            yield return _reqAllFrameData;
            DatasManager.Get<AvaterDatas>().SetFrameData(_reqAllFrameData.ResultData);
            _isReady = true;
            _reqAllFrameData = null;
        }
    }
    #endregion
    /// <summary>
    /// Reads the reply's second value and clears the guard so another selection can be sent.
    /// </summary>
    public static IEnumerator SelectAvaterFrame(int frameId) {
        if (_reqSelectFrame == null) {
            cs_net_sender.getInstance.sendClientAction(AvaterFrameClientAction, 1, frameId);
            _reqSelectFrame = new WaitForRequest<object[]>();
            yield return _reqSelectFrame;
            int resultState = (int)_reqSelectFrame.ResultData[1];
            _reqSelectFrame = null;
        }
    }
}
