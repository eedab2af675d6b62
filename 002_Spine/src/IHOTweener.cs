/// <summary>
/// Contract that plays a tween forward by default or backward, and restarts it.
/// </summary>
public interface IHOTweener
{
	void play(bool forward = true);

	void restart();
}
