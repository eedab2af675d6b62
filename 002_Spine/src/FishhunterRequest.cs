/// <summary>
/// Requests the platefishhunter bundle with ten object keys taken from the Key names, whose
/// spellings, such as BackGround, differ from the other games' keys.
/// </summary>
public class FishhunterRequest : GameBundleRequest
{
    public enum Key
    {
        BackGround,
        BulletPrefab,
        Fish_AddMoney,
        FishPrefab,
        FortPrefab,
        NetPrefab,
        panel_Menu,
        panel_Reward,
        panel_Tournament,
        patch_music,
    }

    public FishhunterRequest()
        : base("platefishhunter", System.Enum.GetNames(typeof(Key)))
    {
    }
}
