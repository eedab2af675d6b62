/// <summary>
/// Message ids the win messages report to cs_mario_main.OnFinishBigWin.
/// </summary>
public enum MasterEvent
{
	BigWin = MessageId.TypeMegaWin,
	MajorWin = MessageId.TypeMajorWin,
}
