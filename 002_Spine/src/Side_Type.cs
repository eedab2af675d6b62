/// <summary>
/// Side bar data kinds.
/// </summary>
public class Side_Type
{
	public const int DISCOUNT = 1;
}
