/*
 * Base MonoBehaviour for a scene's game controller. It receives TCP network events and routes each
 * one by receive type to a callback registered through setNetCallbackFunc. It offers empty virtual
 * game hooks for subclasses, rescales the main game object for older slot layouts, and keeps one
 * pooled panel per panel type. Start opens hints before V_Start runs. OnDestroy turns hints off,
 * clears message skins and destroys every pooled panel before V_Destroy, so subclasses extend
 * setup and teardown through those two hooks.
 */
using UnityEngine;
using System.Collections;
using TcpNet;
using System;
using System.Collections.Generic;

public class cs_proc_base : MonoBehaviour, TcpNet.INetReceiver 
{
    /// <summary>
    /// Callbacks keyed by receive type; each type holds at most one callback.
    /// </summary>
    private Dictionary<int, ResponseFun> _response_func = new Dictionary<int, ResponseFun>();
    private Dictionary<Type, UIBasePanelControl> _panelPool = new Dictionary<Type, UIBasePanelControl>();

    public virtual void  onSvrConnectSuccess(){}
    public virtual void  onSvrConnectClose(bool is_client_drive){}
    public virtual void  onSvrConnectError(string error_msg){}
    /// <summary>
    /// Looks the receive type up in the callback table and invokes its callback with the response.
    /// Types with no registered callback are dropped silently, and an override that skips
    /// base.onSvrNetEvent loses this routing.
    /// </summary>
    public virtual void  onSvrNetEvent(uint recv_type,TcpNet.FlashResponseBase prt)
    {
        int id = (int)recv_type;
        if (_response_func.ContainsKey(id))
        {
            _response_func[id](prt);
        }
    }
    public virtual void  ShowMessage(string sAddMessage){}

    public virtual void initDisplayInfo(int seat_id){}        //初始化顯示組資訊

    
    public virtual void initWager(int seat_id){}
    public virtual void setWagerStart(int seat_id){}
    public virtual void setWagerInfo(int seat_id,cs_wager_result_data wager_result_data){}
    public virtual void wagerMenuDoCollectWagerBank(double value){}
    public virtual void setSpinInfo(int seat_id,cs_slots_result_data slots_result_data, bool free_spin){}
    public virtual void setSpinInfo(int seat_id, cs_mario_result_data mario_result_data, long getMoney = -1){}
    public virtual void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin) { }
    public virtual void setSpinInfo(int seat_id, cs_roulette_income roulette_income, long getMoney = -1) { }
    public virtual void isGoOutsideScene(bool display){}
    public virtual void setBonusGameInfo(int level, int play_bet, int[] rewardParams) { }
    public virtual void setBonusGameInfo(int level, int play_bet, long[] rewardParams) { }
    public virtual void setBonusGameInfo(int level , int play_bet ,double prize, int[] rewardParams) {}
    public virtual void EndBonusGame() { }
    public virtual void StartFreeSpinGame() { }
    public virtual void StartFreeSpinWheel(ArrayList args) { }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if the type is already registered, so each receive
    /// type can be registered only once per instance.
    /// </summary>
    public void setNetCallbackFunc(int recv_type, ResponseFun pCallbackFunc)
    {
            _response_func.Add(recv_type, new ResponseFun(pCallbackFunc));
    }

    // for MainGameScaleToOldSetting use
    protected void MainGameScaleToOldSetting(GameObject main, int slotID, bool isNineSquare = false)
    {
        // Only slots that pass IsMainGameScaleToOldSetting are scaled. Nine-square layouts get
        // 0.885 on the first _0 child, and all others get 0.83.
        if (IsMainGameScaleToOldSetting(slotID))
        {
            if (isNineSquare)
            {
                MainGameScaleToTargetSetting(main, new Vector3(0.885f, 0.885f, 0.885f));
            }
            else
            {
                MainGameScaleToTargetSetting(main, new Vector3(0.83f, 0.83f, 0.83f));
            }
        }
    }

    // 強制副本要轉0.83。因為線在它之前的設定值跟其他副本一樣突然
    protected void MainGameScaleForceToOldSetting(GameObject main)
    {
        MainGameScaleToTargetSetting(main, new Vector3(0.83f, 0.83f, 0.83f));
    }

    /// <summary>
    /// Returns false for any ID in DefMainGameScaleToOldSettingID.ExcIDs, then false for IDs above
    /// 93 except 104. For example, an unlisted 50 gives true, 120 gives false, and an unlisted 104
    /// gives true.
    /// </summary>
    private bool IsMainGameScaleToOldSetting(int slotID)
    {
        for(int i = 0; i < DefMainGameScaleToOldSettingID.ExcIDs.Count; i++)
        {
            if (slotID == DefMainGameScaleToOldSettingID.ExcIDs[i])
            {
                return false;
            }
        }

        // 從(94)大富翁_3_X_5輪開始，架構已重整，圖示與線的對齊已改為脆弱性物件的layout所負責，所以要排除xforms的調整
		// exception: (104)古羅馬競技場
        if (slotID > 93 && slotID != 104)
        {
            return false;
        }
        return true;
    }

    // 會去找mian底下名稱結尾為 _0 的物件，套指定的Scale
    private void MainGameScaleToTargetSetting(GameObject main, Vector3 TargetSize)
    {
        // GetComponentsInChildren includes main itself and, by default, only active objects. Only
        // the first transform in that order whose name ends with _0 is rescaled; if none matches,
        // nothing changes.
        Transform[] trans = main.transform.GetComponentsInChildren<Transform>();
        for (int i = 0; i < trans.Length; i++)
        {
            if (trans[i].name.EndsWith("_0"))
            {
                trans[i].localScale = TargetSize;
                return;
            }
        }
    }

    #region Override and Base Functions
    // Script's Start function.
    // Operation that is the same as each games will be done here.
    void Start()
    {
        // OpenHint is virtual, so a subclass can change hint opening; it always runs before
        // V_Start.
        OpenHint();
        V_Start();
    }

    protected virtual void V_Start() { }
    
    // 場景切換時清理
    void OnDestroy() 
    {
        // Teardown runs in this order: hints off, message skins cleared, pooled panels destroyed,
        // then V_Destroy. By the time V_Destroy runs, the panel pool is already empty.
        HintManager.Switch(false);
        cs_g_message_manager.ClearAllSkin();
        DestroyPanelPool();
        V_Destroy();
    }

    protected virtual void V_Destroy() { }

    protected virtual void OpenHint()
    {
        HintManager.Switch(true);
    }
    #endregion

    #region Control Panel in Game Panel Pool
    /// <summary>
    /// Returns the pooled panel of type T if a non-null one exists. A null entry is removed, and a
    /// new panel is fetched from UIManager, given Create, and pooled. If UIManager supplies none,
    /// null is returned and nothing is pooled. param is used only when a new panel is made.
    /// </summary>
    public T CreatePanel<T>(object[] param = null) where T : UIBasePanelControl
    {
        var type = typeof(T);

        if(_panelPool.ContainsKey(type))
        {
            if (_panelPool[type] != null)
            {
                return (T)_panelPool[type];
            }
            else
            {
                _panelPool.Remove(type);
            }
        }

        T newPanel = UIManager.GetPanel<T>(param);
        if (newPanel != null)
        {
            newPanel.Create();
            _panelPool.Add(type, newPanel);
            return newPanel;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns false when T was never created or its pool entry is null; otherwise returns the
    /// panel's Visible flag.
    /// </summary>
    public bool IsPanelOpen<T>() where T : UIBasePanelControl
    {
        var type = typeof(T);

        if (_panelPool.ContainsKey(type) && _panelPool[type] != null)
        {
            return _panelPool[type].Visible;
        }
        return false;
    }

    /// <summary>
    /// Returns the panel's Hide coroutine so callers can yield on it, or null when no non-null
    /// panel of type T is pooled. The panel stays in the pool after hiding.
    /// </summary>
    public Coroutine HidePanel<T>() where T : UIBasePanelControl
    {
        var type = typeof(T);

        if (_panelPool.ContainsKey(type) && _panelPool[type] != null)
        {
            return _panelPool[type].Hide();
        }
        return null;
    }

    /// <summary>
    /// Destroys the pooled panel of type T if it is non-null and drops its pool entry either way,
    /// so the next CreatePanel builds a fresh one.
    /// </summary>
    public void DestroyPanel<T>() where T : UIBasePanelControl
    {
        var type = typeof(T);

        if (_panelPool.ContainsKey(type))
        {
            if (_panelPool[type] != null)
            {
                _panelPool[type].Destroy();
            }

            _panelPool.Remove(type);
        }
    }

    /// <summary>
    /// Destroys every non-null pooled panel, then empties the pool; OnDestroy calls this.
    /// </summary>
    public void DestroyPanelPool()
    {
        foreach (KeyValuePair<Type, UIBasePanelControl> panel in _panelPool)
        {
            if (panel.Value != null)
            {
                panel.Value.Destroy();
            }
        }

        _panelPool.Clear();
    }
    #endregion
}
