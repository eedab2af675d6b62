/// <summary>
/// Table-entry money constants, with a single entry whose value is zero.
/// </summary>
public class DefEnterTableMoney
{
	public const int CIRCLEATREASURYCLOSE = 0;
}
