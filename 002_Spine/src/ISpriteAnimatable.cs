/// <summary>
/// Animatable node linked through prev and next, stepped with a time value and returning a bool.
/// </summary>
public interface ISpriteAnimatable
{
	bool StepAnim(float time);

	ISpriteAnimatable prev { get; set; }

	ISpriteAnimatable next { get; set; }
}
