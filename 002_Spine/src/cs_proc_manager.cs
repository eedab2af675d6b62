/*
 * Tracks the current and pending scene names and forwards network events and game-state calls to
 * the scene controller held in objProcNow. runScene commits next_scene as the current scene and
 * loads it. The login scene loads directly; any other scene loads through the _Loading scene with
 * action_type recorded.
 */
using UnityEngine;
using System.Collections;
using TcpNet;
using System;

/**1. scene_name實際上是在紀錄"現在所在的scene"。
 *2. next_scene是開始換了Scene會在的那個"目的地"。
 * */
public class cs_proc_manager : INetReceiver
{
	public static uint LOADING_THEN_DO_SEND_LOGIN = 1;
	public static uint LOADING_THEN_DO_SEND_RELOGIN = 2;
	public static uint LOADING_THEN_DO_NONE = 0;
	
	/// <summary>
	/// The forwarding methods below dereference this field, so it must be set before any network
	/// event or game call is forwarded.
	/// </summary>
	private cs_proc_base _obj_proc_now;//也跟scene同生災死的方法存在的可以在這邊 其他OBJ會在換scene就死掉了
	private string _next_scene;
	/// <summary>
	/// Starts as _Login, so a first runScene that targets _Login counts as a repeat and is ignored.
	/// </summary>
	private string _scene_name = "_Login";
	private string _action_type;

	public cs_proc_base objProcNow{ get { return _obj_proc_now; } set { _obj_proc_now = value; } }
	public string next_scene{ get { return _next_scene; } set { _next_scene = value; } }
	public string scene_name{ get { return _scene_name; } set { _scene_name = value; } }
	public string action_type{ get { return _action_type; } }

	public void  onSvrConnectSuccess(){_obj_proc_now.onSvrConnectSuccess();}
	public void  onSvrConnectClose(bool is_client_drive){_obj_proc_now.onSvrConnectClose(is_client_drive);}
    public void  onSvrConnectError(string error_msg){ _obj_proc_now.onSvrConnectError(error_msg); }
	public void  onSvrNetEvent(uint recv_type,FlashResponseBase prt){_obj_proc_now.onSvrNetEvent(recv_type,prt); }
	/// <summary>
	/// Unlike the other members, ShowMessage does nothing and is not forwarded.
	/// </summary>
	public void ShowMessage(string sAddMessage){}
    public void initDisplayInfo(int seat_id) { _obj_proc_now.initDisplayInfo(seat_id);}        //初始化顯示組資訊
    public void initWager(int seat_id) { _obj_proc_now.initWager(seat_id); }
    public void setWagerStart(int seat_id) { _obj_proc_now.setWagerStart(seat_id); }
    public void setWagerInfo(int seat_id, cs_wager_result_data wager_result_data) { _obj_proc_now.setWagerInfo(seat_id, wager_result_data); }
    public void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin) { _obj_proc_now.setSpinInfo(seat_id, slots_result_data, free_spin); }
    public void setSpinInfo(int seat_id, cs_mario_result_data mario_result_data, long getMoney = -1) { _obj_proc_now.setSpinInfo(seat_id, mario_result_data,getMoney); }
    public void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool bonus_spin) { _obj_proc_now.setSpinInfo(seat_id, slots_result_data, free_spin , bonus_spin); }
    public void isGoOutsideScene(bool display) { _obj_proc_now.isGoOutsideScene(display); }
	public void setBonusGameInfo(int level ,int play_bet, int[] rewardParams) { _obj_proc_now.setBonusGameInfo(level, play_bet,rewardParams); }
    public void setBonusGameInfo(int level, int play_bet, long[] rewardParams) { _obj_proc_now.setBonusGameInfo(level, play_bet, rewardParams); }
	public void setBonusGameInfo(int storyID, int play_bet, double prize, int[] rewardParams) { _obj_proc_now.setBonusGameInfo(storyID, play_bet, prize, rewardParams); }
	public void StartFreeSpinGame(){_obj_proc_now.StartFreeSpinGame();}

	/// <summary>
	/// Flow: reject an empty target; ignore a target equal to the current scene unless it is
	/// _InGameBlackjack or _InGameScratch, which may be reloaded; otherwise commit the target and
	/// action, clear next_scene, and load. For example, a current _InGameScratch with next
	/// _InGameScratch and action "join" still reloads through _Loading.
	/// </summary>
	public void runScene(string action = "")
	{
		if(string.IsNullOrEmpty(_next_scene))
		{
			UnityEngine.Debug.LogError("未知的scene");
			return;
		}

        //斷線重連，不應跳至新場景
        if (_next_scene.Equals(_scene_name) && !_next_scene.Equals("_InGameBlackjack") && !_next_scene.Equals("_InGameScratch"))
        {
            if (GameConfig.DEBUG) UnityEngine.Debug.LogWarning("前往同樣的scene : " + _next_scene);
            return;
        }

		// scene_name, action_type and the cleared next_scene are set here, before any load. They
		// stay set even when the empty-action check below returns early.
		_scene_name = _next_scene;
		_action_type = action;

		if(GameConfig.DEBUG) Debug.Log(_scene_name);
		_next_scene = null;

		if(_scene_name.Equals("_Login"))
		{
            // Returning to login clears every registered escape handler before the login scene is
            // loaded directly.
            EscapeManager.Instance.ClearAllRegisters();
			ResourcesBundleLoader.LoadScene(_scene_name);
		}
		else
		{
			if(_action_type == string.Empty)
			{
				UnityEngine.Debug.LogError("_action_type is empty");
				return;
			}
			// Non-login targets go through _Loading; the real target is left in scene_name and
			// action_type.
			ResourcesBundleLoader.LoadScene("_Loading");
		}
		
	}

	public void StartFreeSpinWheel(ArrayList args) { _obj_proc_now.StartFreeSpinWheel(args); }
}
