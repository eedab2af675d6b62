/// <summary>
/// CommonSubject codes of the VIP and paytable windows.
/// </summary>
public class DefCommonNotify
{
	public const int UPDATE_VIP = CommonSubject.NotifyKind_UpdateVipInfo;
	public const int VIP_LEVEL_UP = 4491;
	public const int ON_NGUI_LOADING_ANIME_START = 4492;
	public const int ON_NGUI_BUYCOINS_START = 4493;
}
