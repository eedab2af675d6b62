/// <summary>
/// CommonSubject code sent when a win message closes.
/// </summary>
public enum CsInfos
{
	Ngui_Win = 4436,
}
