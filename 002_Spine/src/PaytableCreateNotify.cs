/// <summary>
/// PaytableCreateSubject codes used by the monopoly info panel.
/// </summary>
public class PaytableCreateNotify
{
	public const int CREATE = PaytableCreateSubject.NotifyKind_PCMonopoly;
}
