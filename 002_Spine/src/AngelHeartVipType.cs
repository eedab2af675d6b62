/// <summary>
/// The only named VIP type is 2, so a default-initialised field holds an unnamed 0.
/// </summary>
public enum AngelHeartVipType
{
	VIP_ANGEL_HEART_MODE_2 = 2,
}
