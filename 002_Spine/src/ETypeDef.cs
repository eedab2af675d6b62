/// <summary>
/// valueA of client action 37.
/// </summary>
public enum ETypeDef
{
	QUERY_PAYITEM_DATA = 1,
}
