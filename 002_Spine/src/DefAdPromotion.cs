/// <summary>
/// Advertiser of a rewarded video ad.
/// </summary>
public class DefAdPromotion
{
	public const int RewardedVideo = 1;
}
