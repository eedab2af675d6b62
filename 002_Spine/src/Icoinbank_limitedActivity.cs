/// <summary>
/// Contract whose only member is one parameterless method, test.
/// </summary>
public interface Icoinbank_limitedActivity
{
	void test();
}
