/// <summary>
/// Tweens the fill amount of the sprite on its object from "from" to "to".
/// </summary>
public class TweenFilled : TweenFill
{
}
