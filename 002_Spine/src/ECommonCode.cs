/// <summary>
/// CommonSubject notices that show and hide the download mask, numbered after CommonSubject's own.
/// </summary>
public enum ECommonCode
{
    eShowDownloadMask = 1200,
    eHideDownloadMask = 1201,
}
