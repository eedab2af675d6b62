/// <summary>
/// AlterMessageSubject codes of the lucky buddha slot.
/// </summary>
public class AlterMessageKind
{
	public const int SHOW_AREAL_EFFECT = 4460;
	public const int SHOW_TITLE_EFFECT = 4461;
}
