/// <summary>
/// Event types of AvaterDataRegister under the names of the profile view.
/// </summary>
public class AvatarSubject
{
    public enum FieldKind
    {
        UpdateAvatarList = RegisterType.Update,
    }
}
