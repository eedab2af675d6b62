// buff数据注册类
public class BufferRegister : EventRegister
{
    // Event types of the buffs (RegisterType).
    public enum EventType
    {
        /// <summary>
        /// OnCreateBuffer shares the RegisterType.Update number, so casting it gives that constant
        /// and not a value of its own.
        /// </summary>
        OnCreateBuffer = RegisterType.Update,
    }

    private static BufferRegister _instance = null;

    public static BufferRegister Instance
    {
        get
        {
            // Made on the first Instance read and reused afterwards.
            if (_instance == null)
            {
                _instance = new BufferRegister();
            }
            return _instance;
        }
    }

    public const int UpdateType_State = 0;//状态
    public const int UpdateType_Time = 1;//倒计时
}
