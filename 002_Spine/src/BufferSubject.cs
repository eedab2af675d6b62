/// <summary>
/// Event types of BufferRegister under the names of the profile view.
/// </summary>
public class BufferSubject
{
    public enum FieldKind
    {
        Update = RegisterType.Update,
    }
}
