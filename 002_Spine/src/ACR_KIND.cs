/// <summary>
/// Client action of collecting the scratch activity.
/// </summary>
public class ACR_KIND
{
	public const uint ACR_ScratchCollect = 183;
}
