/// <summary>
/// Fruits room modes; the normal room is 0, the default value.
/// </summary>
public enum FruitsRoomMode
{
	NormalRoom = 0,
}
