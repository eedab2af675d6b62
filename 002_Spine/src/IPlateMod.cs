/// <summary>
/// Contract for a plate modification: a plate id, a condition check and an execute step.
/// </summary>
public interface IPlateMod
{
	int SetPlateID();

	int GetPlateID();

	bool CheckCondition();

	void ExecuteMod();
}
