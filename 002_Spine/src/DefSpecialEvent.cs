/// <summary>
/// Special event ids; showing the coin effect is 1.
/// </summary>
public enum DefSpecialEvent
{
	COIN_EFFECT_SHOW = 1,
}
