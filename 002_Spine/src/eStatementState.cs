/// <summary>
/// Statement state sent with the enter-process request (31 unity).
/// </summary>
public enum eStatementState
{
	UNITY = 31,
}
