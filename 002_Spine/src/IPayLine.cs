/*
 * Contract for drawing pay lines: show or hide one by index or win data, show all or a range,
 * recolor one line, and move or scale the whole set.
 */
using UnityEngine;

public interface IPayLine
{
	void Show(int index);

	void Show(SlotsWinLineData winLineData);

	void ShowAll();

	void ShowAll(SlotsWinLineData[] winLineDatas);

	void ShowRange(int startIndex, int endIndex);

	void Hide(int index);

	void Hide(SlotsWinLineData winLineData);

	void HideAll();

	void SetColor(int lineIndex, Color color);

	void SetPosition(Vector3 position);

	Vector3 GetPosition();

	void SetScale(Vector3 scale);

	Vector3 GetScale();

	bool IsWayGame();
}
