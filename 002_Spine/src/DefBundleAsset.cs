/// <summary>
/// String constants holding asset names; each value is the exact key text, so any change must match
/// the name of the asset inside its bundle.
/// </summary>
internal class DefBundleAsset
{
  public const string OtherMask                 = "othermask";
  public const string LineLayer                 = "lineLayer";
  public const string CollectEmitter            = "collectEmitter";
  public const string CollectFlyIcon            = "collectFlyIcon";
  public const string FreeSpinEffect            = "freeSpinEffect";
  public const string BonusMaterialList         = "BonusMaterialList";
  public const string PlateBig                  = "plateBig";
}
