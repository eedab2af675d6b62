/// <summary>
/// Chooses resources for A/B tests. No test is configured, so every player is in the control
/// group and gets the resource at the given path.
/// </summary>
public static class GoogleABTestManager
{
    public static string ChooseWelletorPath(string path)
    {
        return path;
    }
}
