/*
 * Scene process that, on start, sends the player straight into a slot table: either the
 * FRUIT_WING_BET table or a table id left in inGameChgTableID. On Awake it registers itself as the
 * current process and as the single instance. Once the server connection succeeds it sends login
 * and runs the loader scene that matches the pending next scene name.
 */
using UnityEngine;
using System.Collections.Generic;

class DefNewsWeight
{
    public const uint NEWS_WEIGHT_NONE      = 0;//0不顯示
	public const uint NEWS_WEIGHT_1			= 1;//1自動輪播
	public const uint NEWS_WEIGHT_2			= 2;//2自動輪播
	public const uint NEWS_WEIGHT_3			= 3;//3跑馬燈
	public const uint NEWS_WEIGHT_4			= 4;//4置頂跑馬燈
}

public class cs_simple_new_char_main : cs_proc_base {
	private static cs_simple_new_char_main _instance = null;
	public	static cs_simple_new_char_main	getInstance	{
		get{
			
			// Logs before returning null, so callers outside this scene's lifetime get null plus
			// an error entry.
			if( _instance == null )
			{
				Debug.LogError("cs_simple_new_char_main instance == null");
			}
			return _instance; ;
		}
	}
    void Awake()
    {
        cs_main.getInstance.getPM.objProcNow = this;
        _instance = gameObject.GetComponent<cs_simple_new_char_main>();
    }


	void Start()
	{
        cs_main.getInstance.getCsAudioM.playBGMusic( DefGameBGM.OTHER_BGM );
		// A value of -1 means no pending table change.
		if (cs_main.getInstance.inGameChgTableID == -1)
		{
			cs_main.getInstance.HandlePlayerComeInGame();
			
			cs_player_data csPD = cs_main.getInstance.getCsPSF ;
			
			// The player must have reached the slot's level. For example, slot level 10 with main
			// level 8 stops here without joining any table.
			if ( cs_xml_data.getInstance.getSlotData( DefGameType.FRUIT_WING_BET ).getLevel > (long)csPD.full_show_info.main_level )
			{
				if(GameConfig.DEBUG) Debug.LogError("We don't have correct slot data.");
				return;
			}
			
			
			int bet_id = cs_xml_data.getInstance.getBetID( DefGameType.FRUIT_WING_BET );
            
			GMethod.tryJoinGameArea( bet_id );
		}
		else
		{
            if(GameConfig.DEBUG) Debug.Log("競賽聽換桌:"+cs_main.getInstance.inGameChgTableID);
			gotoSlot(cs_main.getInstance.inGameChgTableID);
			// Reset so the next Start takes the default path.
			cs_main.getInstance.inGameChgTableID = -1;
		}
	}

    void OnDestroy()
    {
		// Cleared so that getInstance reports an error rather than handing out a destroyed
		// component.
		_instance = null;
        if (GameConfig.DEBUG) Debug.Log("_simple_new_char_main was destroyed");
    }

	public override void onSvrConnectSuccess()
	{

        if (GameConfig.DEBUG) Debug.Log("從假大廳切換server : LOGIN OK");
		cs_net_sender.getInstance.sendLogin();

        // A next_scene name not listed here runs no loader after login.
        switch (cs_main.getInstance.getPM.next_scene)
        {
            case "_InGame":
            case "_InGameMario":
            case "_InGameNineSquare":
            case "_InGameMatch3":
                cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
                break;
            case "_InGamePachiSlot":
                cs_main.getInstance.getPM.runScene("loadPachislotWithAssetbundle");
                break;
            case "_InGameLottery":
                cs_main.getInstance.getPM.runScene("loadLotteryWithAssetbundle");
                break;
            case "_InGameScratch":
                cs_main.getInstance.getPM.runScene("loadScene");//因為歷史系統 所以走這條路線
                break;
            case "_InGameHorseBet":
                cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
                break;
        }
	}
	
	public override void onSvrConnectClose(bool is_client_drive)
	{
        if (GameConfig.DEBUG) Debug.LogWarning("load socket Close");
	}
	
	public override void onSvrConnectError(string error_msg)
	{
        if (GameConfig.DEBUG) Debug.LogWarning("load socket error");
	}

	/// <summary>
	/// Restarts the background music, then joins the table. Start's table-change path goes through
	/// here.
	/// </summary>
	public void gotoSlot( int bet_id)//选择某个机台
	{
		cs_main.getInstance.getCsAudioM.playBGMusic( DefGameBGM.OTHER_BGM );
		GMethod.tryJoinGameArea( bet_id );
	}

	static Dictionary<string, int> ux;  

}
