/// <summary>
/// Decimal places of GMethod.conversionCash (12.3K).
/// </summary>
public class AmountDecimalType
{
	public const int AmountDecimalType_KILO = 1;
}
