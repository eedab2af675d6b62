// 头像框数据注册类
public class AvaterDataRegister : EventRegister
{
    // Event types of the avatar frames (RegisterType).
    public enum EventType
    {
        /// <summary>
        /// Enum initializers must be constants, so RegisterType.ShowRedPoint is a compile-time
        /// number, and casting this member gives back that same number.
        /// </summary>
        OnRedPointChanged = RegisterType.ShowRedPoint,
    }

    private static AvaterDataRegister _instance = null;

    public static AvaterDataRegister Instance
    {
        get
        {
            // Built on the first read of Instance; every later read returns this same object.
            if (_instance == null)
            {
                _instance = new AvaterDataRegister();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Codes 0 to 2 are counted on their own, apart from the RegisterType numbers.
    /// </summary>
    public const int UpdateType_AvaterFrame = 0;//头像框
    public const int UpdateType_AvaterFrameTime = 1;//头像框时间
    public const int UpdateType_AvaterFrameRedPoint = 2;//头像框红点
}
