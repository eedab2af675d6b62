/// <summary>
/// Paired calls that add a close-purchase handler and later remove it.
/// </summary>
public interface IClosePurchaseFunc
{
	void AddClosePurchaseFunc();

	void RemoveClosePurchaseFunc();
}
