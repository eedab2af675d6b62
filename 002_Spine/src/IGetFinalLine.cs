/// <summary>
/// Contract that cuts the final line for one horse id and sets up a replay cut.
/// </summary>
public interface IGetFinalLine
{
	void GetFinalLineCut(int _horseID);

	void SetReplayCutHorse();
}
