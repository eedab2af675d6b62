/// <summary>
/// Prize animations of the classic roulette.
/// </summary>
public enum AnimType
{
	ANI_SPIN_NULL = 0,
	ANI_SHOW_PRIZE = 1,
}
