/*
 * Contract for showing and hiding prize highlights in a nine-square game: prize frames, special
 * and extra frames, overall plates, jackpot icon animations, coins and reel prizes.
 * registerPrizeLayer takes a slots result and a seat id, and isAllReelPrize and isPrizeLayer
 * return booleans about the reel prize and prize layers.
 */
using UnityEngine;

public interface INineSquarePrizeManager
{
	int seatID { get; set; }

	void hiddenAllSpecailFrame();

	void hiddenAllExtraFrame();

	void showOverall(int type, GameObject overallPlate);

	void hideOverall();

	void showPrize_frame(int[] prize_frame);

	void hiddenAllPrize_frame();

	void showJpIconAnim();

	void showCoin(int coin_type, float _val);

	void hideJpIconAnim(SpriteBase sp = null);

	void hideEffect();

	void showAllReelPrize();

	void hideAllReelPrize();

	void showExtraFrame(int id);

	void showPrize(int index, int vipAnim = 0);

	void hidePrize(int index);

	void clearPrizeLayer();

	void clearReelPrizeLayer();

	void showSpecialFrame(int[] lind_id);

	void registerPrizeLayer(cs_slots_result_data slots_result_data, int seatId);

	bool isAllReelPrize();

	bool isPrizeLayer();
}
