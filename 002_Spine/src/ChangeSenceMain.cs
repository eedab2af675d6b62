/*
 * Acts as the step between scenes that moves the player onto a game table and then into the
 * matching game scene. On start it plays the base music. Then, by the change-scene type set on
 * cs_main, it joins the first-time game area, a pending in-game table, the bet tied to an item
 * card, or a stored bet. Once the server connection succeeds, it sends a login and asks the
 * process manager to run the loader chosen by the next scene's name. A static instance is set in
 * Awake and cleared on destroy, so other code can reach it while the scene lives.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeSenceMain : cs_proc_base
{
    private cs_main _main;
    static Dictionary<string, int> dicCounterGameBet;
    static ChangeSenceMain _instance = null;

    public ChangeSenceMain()
    { }

    /// <summary>
    /// Logs an error when no instance is registered or it was destroyed, but still returns null, so
    /// callers must check the result.
    /// </summary>
    public static ChangeSenceMain getInstance
    {
        get
        {
            if (_instance == null)
            { Debug.LogError("ChangeSenceMain instance == null"); }

            return _instance;
        }
    }

    /// <summary>
    /// Registers this object as the process manager's current process and keeps the component as
    /// the shared instance before any start logic runs.
    /// </summary>
    void Awake()
    {
        cs_main.getInstance.getPM.objProcNow = this;
        _instance = gameObject.GetComponent<ChangeSenceMain>();
    }


    protected override void V_Start()
    {
        _main = cs_main.getInstance;

        //播放BGM，避免播到一半了
        _main.getCsAudioM.playBGMusic(Def.CsMusic.BASE);

		// A change-scene type other than 1, 2 or 3 joins nothing, so only the music plays.
		switch (_main.ChangeSceneType) 
		{
            case 1://轉桌.....
			{
                // A value of -1 means no table change is pending, so the entry is treated as a
                // first arrival and joins the first-time game and bet.
                if (cs_main.getInstance.inGameChgTableID == -1) {
                    cs_main.getInstance.HandlePlayerComeInGame();
                    if (DefBasicInfo.AUTO_FB_LIKE)
                    {
                        cs_net_sender.getInstance.sendFBlike();
                    }
                    cs_main.getInstance.tryJoinGameArea(DefBasicInfo.FIRST_TIME_GAME_ID, DefBasicInfo.FIRST_TIME_BET_ID, 0);

                } else {
                    if (GameConfig.DEBUG)
                    {   Debug.Log("競賽聽換桌:" + cs_main.getInstance.inGameChgTableID);   }
                    _main.getCsAudioM.playBGMusic(Def.CsMusic.BASE);
                    GMethod.tryJoinGameArea(cs_main.getInstance.inGameChgTableID);
                    // Reset to -1 after joining so a later scene change does not reuse this table
                    // id.
                    cs_main.getInstance.inGameChgTableID = -1;
                }

			        break;
			    }
            case 2://過關斬將換桌.....
			{
			        // Type 2 looks up the bet id tied to the item card used for the table change.
			        int betId = cs_xml_data.getInstance.getBetID(cs_main.getInstance.inGameChangeTableByItemCardID);
			        GMethod.tryJoinGameArea(betId);
			        break;
			    }
            case 3:
			{
                int betId = _main.GetChangeSceneBetID;
			    GMethod.tryJoinGameArea(betId);
			    break;
			}
        }
    }
    
    protected override void V_Destroy()
    {
        // After this, getInstance logs an error and returns null until a new Awake runs.
        _instance = null;
        if (GameConfig.DEBUG)
        { Debug.Log("_simple_new_char_main was destroyed"); }
    }
    protected override void OpenHint() { }
    public override void onSvrConnectSuccess()
    {
        if (GameConfig.DEBUG)
        { Debug.Log("從假大廳切換server : LOGIN OK"); }

        cs_net_sender.getInstance.sendLogin();
        
        // Several in-game scenes share one loader. A scene name not listed here still sends the
        // login but starts no loader.
        switch (cs_main.getInstance.getPM.next_scene)
        {
            case "_InGame":
            case "_InGameMario":
            case "_InGameNineSquare":
            case "_InGameMatch3":
            case "_InGamePaylineMag":
            case "_InGameClassic":
            case "_InGameCluster":
                cs_main.getInstance.getPM.runScene("loadSceneWithAssetbundle");
                break;
            case "_InGamePachiSlot":
                cs_main.getInstance.getPM.runScene("loadPachislotWithAssetbundle");
                break;

            case "_InGameLottery":
                cs_main.getInstance.getPM.runScene("loadLotteryWithAssetbundle");
                break;
            case "_InGameScratch":
                cs_main.getInstance.getPM.runScene("loadScene");
                break;

            case "_InGameHorseBet":
                cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
                break;
            
            case "_InGameSuperEight":
                cs_main.getInstance.getPM.runScene("loadSuperEightSceneWithAssetbundle");
                break;
            case "_InGameMJBingo":
                cs_main.getInstance.getPM.runScene("loadMJBingoWithAssetbundle");
                break;
            case "_InGameFishHunter":
                cs_main.getInstance.getPM.runScene("loadFishHunterWithAssetbundle");
                break;
            case "_InGameFishHunter2":
                cs_main.getInstance.getPM.runScene("loadFishHunter2WithAssetbundle");
                break;
        }
    }
    public override void onSvrConnectClose(bool is_client_drive)
    {
        if (GameConfig.DEBUG)
        { Debug.LogWarning("load socket Close"); }
    }
    public override void onSvrConnectError(string error_msg)
    {
        if (GameConfig.DEBUG)
        { Debug.LogWarning("load socket error"); }
    }
}
