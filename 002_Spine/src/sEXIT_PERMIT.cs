/// <summary>
/// Value of the return-button action that lets the player leave the table.
/// </summary>
public enum sEXIT_PERMIT
{
    Permit = 1,
}
