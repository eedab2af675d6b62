// 桌子数据注册类
public class TableDataRegister : EventRegister
{
    private static TableDataRegister _instance = null;

    public static TableDataRegister Instance
    {
        get
        {
            // Created on the first Instance read; the same object is returned afterwards.
            if (_instance == null)
            {
                _instance = new TableDataRegister();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Codes 0 and 1 tell table-state updates apart from award-info updates.
    /// </summary>
    public const int UpdateType_TableState = 0;//桌子状态
    public const int UpdateType_ScratchInfo = 1;//获奖信息
}
