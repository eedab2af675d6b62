/*
 * Message status values: not sent, pending, billed or failed, numbered 0 to 3.
 */
namespace mp
{
	public enum MessageStatus
	{
		NotSent,
		Pending,
		Billed,
		Failed
	}
}
