public class MonopolyRequest : GameBundleRequest
{
    public enum Key
    {
        design,             // 디자인 데이터
        monopoly_audio,     // 게임 사운드
        panel_mnpl_bg,      // 게임 배경
        panel_mnpl_core,    // 게임 코어
        panel_mnpl_info,    // 정보, 튜토리얼
        panel_mnpl_map,     // 이동맵
        panel_mnpl_ui,      // 게임 UI
    }

    public MonopolyRequest()
        : base("platemonopoly", System.Enum.GetNames(typeof(Key)))
    {
    }

    /// <summary>
    /// Add throws if "design" is already present, so this must run only once per request.
    /// </summary>
    public override void InsertExBundle(GameExBundleRequest req)
    {
        Objects.Add(Key.design.ToString(), req.GetMainObject());
    }
}
