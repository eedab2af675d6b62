/// <summary>
/// Reward kinds of a fish hunter 2 gacha result.
/// </summary>
public class FH2_GACHA_DATA_TYPE
{
	public const int COIN = 0;
	public const int CARD = FH2Def.CARD_TYPE_SKILL;
	public const int PEARL = FH2Def.CARD_TYPE_PEARL;
	public const int SHARD = FH2Def.CARD_TYPE_FRAGMENT;
}
