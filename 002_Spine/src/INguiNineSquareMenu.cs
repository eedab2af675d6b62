/*
 * Contract for the menu panel of a nine-square game: create and destroy it, switch between full
 * and other modes, and push the bet, line, total and win numbers. It also controls fast spin, the
 * auto spin count, the fever icon, and the total score multiplier display.
 */
using UnityEngine;

public interface INguiNineSquareMenu
{
	GameObject panelGameObj { get; }

	void create(string _GameName, bool isMoveCoin);

	void destroy();

	void addTotalScoreMulti(GameObject multiObj);

	void setBellAndStarCount(int bell_num, int star_num);

	void changeMode(bool isFullMode);

	void setBetNum(int _betVal);

	void setLineNum(int current_line_num);

	void setTotalNum(int _val);

	void setWinNum(double _val);

	void SetFastSpin(bool isOn);

	void showTotalScoreMulti(bool _bShow, double _fScore, double _tScore, int _multi);

	void setFeverIcon(GameObject plateObj);

	void initAutoSpinCount(bool _bAutoSpinCount);

	void setAutoSpinCount(bool _bAutoSpinCount, int _iAutoSpinCount);
}
