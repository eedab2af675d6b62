/// <summary>
/// One-method contract for a data holder that can reset its contents.
/// </summary>
public interface IDatas
{
	void Clear();
}
