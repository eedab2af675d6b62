/// <summary>
/// Notices of the chat and lottery packets. The chat ones are the ChatSubject kinds the chat window
/// handles; the lottery bet and money notices come after the other subjects' kinds.
/// </summary>
public class BattleProtoType
{
    public const int ProtoType_Set_ERROR_Chennel = ChatSubject.NotifyKind_ChgChannel;
    public const int ProtoType_Get_RoomState = ChatSubject.NotifyKind_ChannelState;
    public const int ProtoType_Get_Silent_Time = ChatSubject.NotifyKind_SilentTime;
    public const int ProtoType_Get_6005_ClubChennel = ChatSubject.NotifyKind_RecvClubID;
    public const int ProtoType_Set_ClubLeaveSuccess = ChatSubject.NotifyKind_LeaveClub;
    public const int ProtoType_Set_MakeSingleBet = 3001;
    public const int ProtoType_Set_MakeMultipleBet = 3002;
    public const int ProtoType_Set_Limit_Money = 3003;
}
