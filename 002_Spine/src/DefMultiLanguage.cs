/// <summary>
/// Holds a multi-language key as a string rather than a number.
/// </summary>
public class DefMultiLanguage
{
	public const string ID_44012 = "44012";
}
