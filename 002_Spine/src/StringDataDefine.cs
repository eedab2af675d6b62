/// <summary>
/// String table ids of the login and connection messages (after the login errors 2002-2005).
/// </summary>
public enum StringDataDefine
{
	能透過客服查詢帳號狀態 = 2006,
	近期登入功能有異常 = 2007,
	网络连线中断 = 2008,
	严重的连线问题 = 2009,
	正在嘗試連線到遊戲主機 = 2010,
}
