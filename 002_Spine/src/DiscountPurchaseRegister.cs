// 限时优惠注册类
public class DiscountPurchaseRegister : EventRegister
{
    // Event types of the discount data (RegisterType).
    public const int UPDATE_VIEW = RegisterType.Update;
    public const int UPDATE_TIME = RegisterType.InfoTime;
    public const int UPDATE_RED_POINT = RegisterType.ShowRedPoint;
    /// <summary>
    /// Each member equals one of the ints above: OnCreateDiscount matches UPDATE_VIEW and
    /// OnRedPointChanged matches UPDATE_RED_POINT, while UPDATE_TIME has no enum member.
    /// </summary>
    public enum EventType
    {
        OnCreateDiscount = RegisterType.Update,
        OnRedPointChanged = RegisterType.ShowRedPoint,
    }

    private static DiscountPurchaseRegister _instance = null;

    public static DiscountPurchaseRegister Instance
    {
        get
        {
            // Made on the first read of Instance; every later read returns that object.
            if (_instance == null)
            {
                _instance = new DiscountPurchaseRegister();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Update codes 0, 1 and 2 are counted apart from the RegisterType numbers.
    /// </summary>
    public const int UpdateType_State = 0;//状态
    public const int UpdateType_Time = 1;//倒计时
    public const int UpdateType_RedPoint = 2;//红点
}
