/// <summary>
/// CommonSubject codes of the level bank and the loading bar.
/// </summary>
public enum DefCommonObsMessage
{
	ACTIVITY_BANK_STATE = CommonSubject.NotifyKind_SaveLevelBankData,
	ACTIVITY_BANK_BUY = CommonSubject.NotifyKind_ShowLevelBank,
	RESOURCE_DOWNLOAD_STATE = 4501,
}
