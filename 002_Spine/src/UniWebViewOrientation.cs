/// <summary>
/// Web view orientation: Portrait at 0 or LandScape at 1.
/// </summary>
public enum UniWebViewOrientation
{
	Portrait,
	LandScape
}
