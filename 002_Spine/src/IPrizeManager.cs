/*
 * Contract for slot prize display: final plate index, reel prize layers, seat id, prize position
 * and showing a prize by index.
 */
using UnityEngine;

public interface IPrizeManager
{
	int getFinalplateIndex();

	void resetFinalplateIndex();

	void showReelPrizeLayer(int order);

	int GetSeatID();

	int SetSeatID(int seatID);

	Vector3 GetPrizePosition();

	bool isAllReelPrize();

	void showAllReelPrize();

	void hideAllReelPrize();

	void showPrize(int index, int vipAnimIndex = 0);
}
