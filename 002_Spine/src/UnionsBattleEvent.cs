/// <summary>
/// Union-battle rank activity: the constructor reads the player's current table, derives a slot ID
/// from its bet ID and takes its game ID, so the panel is bound to that table when the event is
/// created. Show requests UNION_BAT with 2 and 1 and publishes OPEN_ACTIVITY; Hide publishes
/// CLOSE_ACTIVITY.
/// </summary>
public class UnionsBattleEvent : ActivityEventBase
{
    public UnionsBattleEvent(int nId)
        : base(nId)
    {
        cs_player_self_data data = cs_player_self_data.getInstance;
        int betId = (int)data.table_Info.getBetID();
        int slotId = cs_xml_data.getInstance.getSlotID(betId);
        int gameId = data.table_Info.game_id;
        _nguiContent = new cs_ngui_unionsbattle_rank(slotId, gameId, false);
        _nguiContent.create(DefNguiNameID.UNIONSBATTLE_RANK, true);
    }

    public override void Show()
    {
        cs_net_sender.getInstance.sendClientAction((int)cs_net_protocol.TYPE_REQUEST.UNION_BAT, 2, 1);
        UnionsBattleSubject.Instance.SubjectNotify(UnionsBattleSubject.OPEN_ACTIVITY);
    }
    public override void Hide()
    {
        UnionsBattleSubject.Instance.SubjectNotify(UnionsBattleSubject.CLOSE_ACTIVITY);
    }

    public override void FixedUpdate()
    {
    }
}
