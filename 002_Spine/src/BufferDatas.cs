/*
 * Stores the current buffs, one per BufferType, loaded from the server. GetAllData sends message
 * 81 and waits until OnRecvGetAllData passes it the packet; SetData then parses the packet,
 * restarts a 300-second refresh loop and marks the data ready. Single update packets are applied
 * only after that first load. GetBufferDataFromServer decodes each record and returns null for
 * types without a class, and callers skip those.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TcpNet;

public class BufferDatas : IDatas {

    private const int AutoUpdateDataSec = 300;
    private const uint ReqGetAllBufferDataMsgId = 81;
    private static bool _isReady = false;

    private static WaitForRequest<FlashResponseBase> _reqAllData = null;


    private Dictionary<BufferType, BaseBuffer> _bufferDatas;

    public BufferDatas() {
        _isReady = false;
        _bufferDatas = new Dictionary<BufferType, BaseBuffer>();
    }
    //清除資料
    public void Clear() {
        _isReady = false;
        foreach (var kvp in _bufferDatas) {
            kvp.Value.Stop();
        }
        _bufferDatas.Clear();

        CoroutineV2.StopCoroutinesBy(this, true);
    }
    //取得伺服器全部資料後寫入
    public void SetData(FlashResponseBase prt) {
        // Layout: an unsigned short count, then records that each begin with an unsigned short
        // buffer type.
        int amount = prt.readUnsignedShort();

        for (int i = 0; i < amount; i++) {
            BaseBuffer data = GetBufferDataFromServer(prt);
            if (data != null) {
                AddData(data);
            }
        }

        CoroutineV2.StopCoroutinesBy(this, true);
        CoroutineV2.Single(AutoUpdateAllData()).Start(this);
    }
    //添加新資料
    public void AddData(BaseBuffer data) {
        // An existing buff keeps its object and takes the new IsAlive and Time; Start runs in both
        // branches.
        if (_bufferDatas.ContainsKey(data.BufferType)) {
            _bufferDatas[data.BufferType].UpdateData(data);
        } else {
            _bufferDatas.Add(data.BufferType, data);
        }
        _bufferDatas[data.BufferType].Start();
    }
    //取得Buff資料
    public BaseBuffer GetData(BufferType type) {
        // Returns null both for a missing type and for a stored buff that is not alive, so callers
        // cannot tell these apart.
        if (_bufferDatas.ContainsKey(type) && _bufferDatas[type].IsAlive) {
            return _bufferDatas[type];
        }
        //無buff
        return null;
    }
    #region Coroutine
    private IEnumerator AutoUpdateAllData() {
        while (true) {
            yield return new WaitForSeconds(AutoUpdateDataSec);
            // Logs on every reload, whatever the value of GameConfig.DEBUG.
            Debug.Log("BufferDatas: AutoUpdateAllData");
            CoroutineV2.Single(GetAllData()).Start(null);
        }
    }
    #endregion

    #region Static
    public static void OnRecvGetAllData(FlashResponseBase prt) {
        if (GameConfig.DEBUG) {
            Debug.Log("OnRecv: PRT_ALL_BUFFER_DATA");
        }
        if (_reqAllData != null) {
            _reqAllData.SetResultData(prt);
        }
    }
    public static void OnRecvUpdateData(FlashResponseBase prt) {
        if (_isReady) {
            if (GameConfig.DEBUG) {
                Debug.Log("OnRecv: PRT_UPDATE_BUFFER_DATA");
            }
            BaseBuffer data = GetBufferDataFromServer(prt);
            if (data != null) {
                DatasManager.Get<BufferDatas>().AddData(data);
            }
        }
    }
    #endregion

    public static BaseBuffer GetBufferDataFromServer(FlashResponseBase prt) {
        // Only Exp maps to a class; any other type yields null.
        BufferType type = (BufferType)prt.readUnsignedShort();
        switch (type) {
            case BufferType.Exp:
                return new ExpBuffer(prt);
            default:
                break;
        }
        return null;
    }

    //--------
    //Request
    //--------
    public static IEnumerator GetAllData() {
        // The null check stops a second request while one is still waiting for its reply.
        if (_reqAllData == null) {
            FlashRequestWithStr cmd = new FlashRequestWithStr(ReqGetAllBufferDataMsgId);
            cs_net_agent.getInstance.send(cmd);
            _reqAllData = new WaitForRequest<FlashResponseBase>();
            yield return _reqAllData;
            DatasManager.Get<BufferDatas>().SetData(_reqAllData.ResultData);
            _reqAllData = null;
            _isReady = true;
        }
    }
}
