/// <summary>
/// Contract for a slot game's main controller: spin, step or set the bet and line counts, and show
/// the paytable.
/// </summary>
public interface IGameMain
{
	int Current_bet_index { get; }

	int Current_line_num { get; }

	void onSpin(bool v, bool isFastSpin);

	void upBetNumber();

	void downBetNumber();

	void upLineNumber();

	void maxLineNumber();

	void showPaytable();

	void goBetNumber(int targetBetVal);

	void goLineNumber(int targetLineVal);
}
