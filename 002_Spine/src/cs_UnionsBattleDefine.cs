/// <summary>
/// UnionsBattleSubject codes of the union battle control.
/// </summary>
public class cs_UnionsBattleDefine
{
    public enum SubjectEventType
    {
        /// <summary>
        /// These members reuse UnionsBattleSubject notify kinds, so both names carry one value.
        /// </summary>
        SHOW_GAME_INFO = UnionsBattleSubject.NotifyKind_UpdateInfo,
        REFRESH_RANK = UnionsBattleSubject.NotifyKind_UpdateSingleRank,
        REFRESH_RANK_UPDATE = UnionsBattleSubject.NotifyKind_UpdateRank,
        SHOW_RESULT = UnionsBattleSubject.NotifyKind_MsgReward,
        SHOW_UIINFO = UnionsBattleSubject.NotifyKind_UpdateSelfInfo,
        /// <summary>
        /// SHOW_STRATEGY and SHOW_NO_DATA are fixed numbers, not UnionsBattleSubject kinds.
        /// </summary>
        SHOW_STRATEGY = 4524,
        SHOW_NO_DATA = 4525,
    }
}
