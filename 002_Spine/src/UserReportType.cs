/// <summary>
/// Options of the user report page.
/// </summary>
public enum UserReportType
{
	SELECTED_OPTION_REPORT = 1,
	SELECTED_OPTION_EXCHANGE = 2,
}
