/// <summary>
/// One item card (a bag card that changes a game, raises the bet limit or similar). Fields keep
/// the column names of itemcard.xml; icon_id is a sprite name.
/// </summary>
public class cs_item_card_data_xml
{
    public readonly int id;
    public readonly int name_id;        // string id of the card name
    public readonly int title_id;       // string id of the card description
    public readonly int vip_min;        // 0 means no VIP limit
    public readonly int bet_max;        // 0 means no bet limit
    private readonly int _count_max;
    public readonly int life_limited;   // 0 means the card never expires
    public readonly string icon_id;
    public readonly int game_id;        // 0 means any game
    public readonly int theme_id;       // slot id the card takes the player to

    public cs_item_card_data_xml(int id, int name_id, int title_id, int vip_min, int bet_max, int count_max,
        int life_limited, string icon_id, int game_id, int theme_id)
    {
        this.id = id;
        this.name_id = name_id;
        this.title_id = title_id;
        this.vip_min = vip_min;
        this.bet_max = bet_max;
        _count_max = count_max;
        this.life_limited = life_limited;
        this.icon_id = icon_id;
        this.game_id = game_id;
        this.theme_id = theme_id;
    }
}
