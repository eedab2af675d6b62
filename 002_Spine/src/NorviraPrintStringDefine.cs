/// <summary>
/// String table id of the message for an unknown login error.
/// </summary>
public enum NorviraPrintStringDefine
{
	程式_檢查網路狀態 = 2011,
}
