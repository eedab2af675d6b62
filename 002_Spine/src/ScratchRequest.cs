/// <summary>
/// Requests one scratch bundle per id, so id 3 loads platescratch3, with four object keys.
/// </summary>
public class ScratchRequest : GameBundleRequest
{
    public enum Key
    {
        background,
        bonusGame,
        patch_music,
        plate,
    }

    public ScratchRequest(int scratchId)
        : base("platescratch" + scratchId, System.Enum.GetNames(typeof(Key)))
    {
    }
}
