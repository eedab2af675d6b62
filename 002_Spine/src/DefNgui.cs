/// <summary>
/// String table ids of the daily login window.
/// </summary>
public class DefNgui
{
	/// <summary>
	/// Each name repeats its own string table id. Changing a value without renaming the constant
	/// leaves the name showing one id while the code loads another.
	/// </summary>
	public const int STRING_9093 = 9093;
	public const int STRING_9094 = 9094;
	public const int STRING_9095 = 9095;
	public const int STRING_9096 = 9096;
	public const int STRING_9100 = 9100;
	public const int STRING_9101 = 9101;
	public const int STRING_9102 = 9102;
	public const int STRING_9103 = 9103;
	public const int STRING_9105 = 9105;
	public const int STRING_9107 = 9107;
	public const int STRING_9109 = 9109;
	public const int STRING_9110 = 9110;
}
