/// <summary>
/// Kind of slot animation object: a mob_type of "3D" is is3D, anything else is2D.
/// </summary>
public enum eAnimationType
{
    is2D,
    is3D,
}
