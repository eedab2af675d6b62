/// <summary>
/// Slot ids of single products that need their own handling, named after the product number.
/// </summary>
public enum GsProductId
{
    PRODUCT_541034_SHIN = 541034,
}
