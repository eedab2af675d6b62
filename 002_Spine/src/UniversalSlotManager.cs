/*
 * Abstract base for slot managers. It holds the seat number, a write-only machine config and the
 * collect emitter. It also declares hooks for setup, spins and animations. Each virtual hook
 * except LoadPatchData only logs a warning, so a subclass that leaves one unoverridden gets a
 * warning instead of behavior. CreateEmitter builds and wires the collect emitter.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class UniversalSlotManager : MonoBehaviour {
    public CollectEmitter collectEmitter;
    private Vector3 _collectTarget;
    private GameObject _collectBaseObject;
    private ObjectPool _objPool;
    protected List<int> _dontHideOnPrize = new List<int>();
    private string _prefab = "_prefab/sp/inGame/collect/";

    /// <summary>
    /// -1 means no one sits at this seat; ThirteenbirdsSlotManager.stop checks it before
    /// broadcasting a result.
    /// </summary>
    protected int _seat_id = -1;
    //設定0~3個人代號，-1為沒人
	public int seatID{
		get{ return _seat_id; }
        set{ _seat_id = value; }
    }

    protected cs_slots_machine_config _machineConfig;
    /// <summary>
    /// Write-only: subclasses read the config through the protected field.
    /// </summary>
    public cs_slots_machine_config MachineConfig{
        set { _machineConfig = value; }
    }

    //取得Asset patch 中的相關資料(例teample內容)
	public virtual void LoadPatchData() {}

    protected void CreateEmitter(GameObject managerObject, GameObject bundleEmitter, int count, GameObject prefabInstance, Vector3[] position)
    {
        // The emitter is parented to the manager and its scale and position reset, so it sits at
        // the manager's origin at unit scale whatever the prefab's own transform.
        GameObject go = Instantiate(bundleEmitter) as GameObject;
        go.transform.parent = managerObject.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        // The first CollectEmitter on the instance or its children is used, so the prefab must
        // contain one. The positions are copied into a new list, so later changes to the array do
        // not reach the emitter.
        this.collectEmitter = go.GetComponentInChildren<CollectEmitter>();
        this.collectEmitter.CollectBaseObject = prefabInstance;
        this.collectEmitter.Positions = new List<Vector3>(position);
    }

    //取盤面線設置資料
    //Called by cs_slot_main.cs function bindGameObject
    public virtual void bindLineLayer(string name) { Debug.LogWarning("[UniversalSlotManager] calling virtual bindLineLayer"); }
    
    //清除中間獎項指示圖樣設定(個別DataTable設定)
    //called by cs_slot_main.cs function bindGameObject
    public virtual void bindSlotPrizeManager() { Debug.LogWarning("[UniversalSlotManager] calling virtual bindSlotPrizeManager"); }
	
    //個別設定轉軸燈數量
    //called by cs_slot_main.cs function setBetChange
    public virtual void setBetLight(int num, bool isLower = false) { Debug.LogWarning("[UniversalSlotManager] calling virtual setBetLight"); }
    
    //初始化轉軸圖示(DataTable設定)
    //called by cs_slot_main.cs function initPlate
    public virtual void initPlate(UnityEngine.GameObject obj, int[] start_frame) { Debug.LogWarning("[UniversalSlotManager] calling virtual initPlate"); }
    
    //初始化轉軸特殊號碼
    //called by cs_slot_main.cs function initPlateNumber
    public virtual void InitShowType(int[] showTypeInfo) { Debug.LogWarning("[UniversalSlotManager] calling virtual InitShowType"); }
    
    //取BG的GO
    //called by cs_slots_main.cs function initBackground
    public virtual void setBackground(UnityEngine.GameObject obj) { Debug.LogWarning("[UniversalSlotManager] calling virtual setBackground"); }
    
    public virtual void initSlotState() { Debug.LogWarning("[UniversalSlotManager] calling virtual initSlotState"); }

    public virtual void bindSlotVipAnimManager() { Debug.LogWarning("[UniversalSlotManager] calling virtual bindSlotVipAnimManager"); }
    public virtual void bindSlotAnimationManager(GameObject slotAnim) { Debug.LogWarning("[UniversalSlotManager] calling virtual bindSlotAnimationManager"); }
    public virtual void playSlotAnimation(int reward_type, params object[] param) { Debug.LogWarning("[UniversalSlotManager] calling virtual playSlotAnimation"); }

    //[刷新畫面顯示]啟動遊戲後成功回傳給遊戲遊戲畫面者開啟指令，將開始依據使用者效能、網路與其他裝置喊值不同而不同
    public virtual void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool combo_spin) { Debug.LogWarning("[UniversalSlotManager] calling virtual runSlot( cs_slots_result_data, bool, bool )"); }
    //[刷新畫面顯示]啟動遊戲後成功回傳給遊戲遊戲畫面者開啟指令，將開始依據使用者效能、網路與其他裝置喊值不同而不同
    public virtual void runSlot(cs_slots_result_data slots_result_data, bool free_spin) { Debug.LogWarning("[UniversalSlotManager] calling virtual runSlot( cs_slots_result_data, bool )"); }
    //[刷新畫面顯示]啟動遊戲後成功回傳給遊戲遊戲畫面者開啟指令，將開始依據使用者效能、網路與其他裝置喊值不同而不同
    public virtual void runSlot(int[] final_plate, int[] prize_line, int[][] prize_pos) { Debug.LogWarning("[UniversalSlotManager] calling virtual runSlot( int[], int[], int[][] )"); }

    //用以強制展開所有獲獎線
    public virtual void showAllPrizelLine() { Debug.LogWarning("[UniversalSlotManager] calling virtual showAllPrizelLine"); }

    //手動停止轉盤
    public virtual void stop() {
        // ThirteenbirdsSlotManager overrides this and treats each call as one reel stopping.
        Debug.LogWarning("[UniversalSlotManager] calling virtual stop");
    }
}
