namespace FH2EventStruct
{
    /// <summary>
    /// Turn of a range shot's direction.
    /// </summary>
    public enum RotateType
    {
        NONE = 0,
    }
}
