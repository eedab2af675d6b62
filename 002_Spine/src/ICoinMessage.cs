/// <summary>
/// One-method contract for an object that can hide its coin display.
/// </summary>
public interface ICoinMessage
{
	void HideCoin();
}
