//<summary>
//釋放信用卡
//</summary>
class DefFreeMyCard
{
	//內頁show出來的檔位
	public const int FREE_MY_CARD_LEVEL_LIMIT = 5;
}
