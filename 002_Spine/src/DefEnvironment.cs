////+= ===========================================================================
///|  This file is common defines.
////+= ===========================================================================

public class DefEnvironment
{
    /// <summary>
    /// Build environment codes 0 to 6. RE (2) is production, and the FC codes are later builds of
    /// each environment.
    /// </summary>
    public const int FCTS = 0;//市场部测试环境
    public const int BETA = 1;//研发内部测试环境
    public const int RE = 2;//生产环境
    public const int FC95 = 3;//生产环境最新版本
    public const int FC35 = 4;//市场部环境最新版本
    public const int FC76 = 5;//商务环境最新版本
    public const int FC77 = 6;//市场部个人测试环境最新版本使用
};
