/*
 * Keeps one shared activity event register, made on the first read of Instance and reused after
 * that, plus update codes 0 for state and 1 for red point.
 */
using UnityEngine;


// 活动数据注册类
public class ActivityDataRegister : EventRegister
{
    private static ActivityDataRegister _instance = null;

    public static ActivityDataRegister Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ActivityDataRegister();
            }
            return _instance;
        }
    }

    public const int UpdateType_State = 0;//状态
    public const int UpdateType_RedPoint = 1;//红点
}
