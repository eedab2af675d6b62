/*
 * Builds fish-hunter game packets and sends them through cs_net_agent, using one instance created
 * on first access. initGamePacket starts every packet with code 18u, the game ID as a byte and the
 * protocol type as a short. sendAction adds a sub-type short and three ints, and the named senders
 * only choose those ints. sendKillFish writes one int per fish ID instead.
 */
using UnityEngine;
using TcpNet;

public class cs_net_sender_fishhunter
{
	/// <summary>
	/// Instance property over a static field, so the value set here goes into every packet; the
	/// default is 21.
	/// </summary>
	public int setGameID
	{
		get{return _gameID;}
		set{ _gameID = value;}
	}
	static int _gameID = 21;

	static cs_net_sender_fishhunter _instance = null;

	public static cs_net_sender_fishhunter getInstance
	{
		get{
			if(_instance == null)
			{
				_instance = new cs_net_sender_fishhunter();
			}
			return _instance;
		}
	}
	public FlashRequestWithStr initGamePacket(int protocol_game_type)
	{
		FlashRequestWithStr sfs = new FlashRequestWithStr(18u);
		//字段1 遊戲ID
		sfs.writeByte(_gameID);
		//字段2 協議類型
		sfs.writeShort(protocol_game_type);

		return sfs;
	}
	/// <summary>
	/// The layout is fixed: a sub-type short and always three ints, with unused values sent as 0.
	/// </summary>
	public void sendAction( int type, int valueA=0, int valueB=0, int valueC=0)
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("要求 server 執行動作 :" + type);
		}

		FlashRequestWithStr sfs = initGamePacket(ProtocolFishHunterSend.GAMECMD_FISHHUNTER_ACTION);
		//協議區(決定子協議種類)
		sfs.writeShort(type);
		sfs.writeInt(valueA);
		sfs.writeInt(valueB);
		sfs.writeInt(valueC);
		cs_net_agent.getInstance.send(sfs);
	}
	public void sendShoot(int BetID)
	{
		sendAction(
			ProtocolFishHunterAction_Sub.GAMECMD_ACT_FISHHUNTER_SHOOT,
			BetID,0,0);
	}
	public void sendHit(int BetID, int FishUID)
	{
		sendAction(
			ProtocolFishHunterAction_Sub.GAMECMD_ACT_FISHHUNTER_HIT,
			BetID,FishUID,0);
	}
	public void sendSit(int SeatID)
	{
		sendAction(
			ProtocolFishHunterAction_Sub.GAMECMD_ACT_FISHHUNTER_SIT,
			SeatID,0,0);
	}
	public void sendBetChange(int BetID)
	{
		sendAction(
			ProtocolFishHunterAction_Sub.GAMECMD_ACT_FISHHUNTER_BET_CHANGE,
			BetID,0,0);
	}
	public void sendFinishHit( int FishUID )
	{
		sendAction(
			ProtocolFishHunterAction_Sub.GAMECMD_ACT_FISHHUNTER_FINISH_HIT,
			FishUID,0,0);
	}
	public void sendUseSkill( int SkillID )
	{
		sendAction(
			ProtocolFishHunterAction_Sub.GAMECMD_ACT_FISHHUNTER_SKILL,
			SkillID,0,0);
	}

    public void sendJoinGame()
    {
        sendAction(
            ProtocolFishHunterAction_Sub.GAMECMD_ACT_JOIN_GAME,
            0,0,0);
    }
    /// <summary>
    /// Tide end and state check share REQUIRE. Tide end sends 1 in the first int, and a state check
    /// sends 0 there with StateID second.
    /// </summary>
    public void sendTideEnd()
    {
        sendAction(
            ProtocolFishHunterAction_Sub.GAMECMD_ACT_FISHHUNTER_REQUIRE,
            1,0,0);
    }
    public void sendStateChack(int StateID)
    {
        sendAction(
            ProtocolFishHunterAction_Sub.GAMECMD_ACT_FISHHUNTER_REQUIRE,
            0, StateID, 0);
    }
    /// <summary>
    /// No count comes before the IDs. An empty array sends only the header.
    /// </summary>
    public void sendKillFish(int[] FishUID)
    {
        if (GameConfig.DEBUG)
        {
            Debug.Log("要求 server 執行動作 :");
        }
        FlashRequestWithStr sfs = initGamePacket(ProtocolFishHunterSend.GAMECMD_FISHHUNTER_KILL_FISH);
        for (int i = 0; i < FishUID.Length; i++ )
        {
            sfs.writeInt(FishUID[i]);
        }
        cs_net_agent.getInstance.send(sfs);
    }
}
