/// <summary>
/// Carnival wheel kind: the carnival sends wheel * 100 + 3 as valueA, so the result's last two
/// digits are 3.
/// </summary>
public class WheelCarnivalControl
{
    public const int TYPE_WHEEL_3 = 3;
}
