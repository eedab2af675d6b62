/// <summary>
/// Nine-square machines with a bonus scene (the first three) or extra reels (the last three).
/// </summary>
public enum SlotsType
{
	goldenPigTreasure = DefNineSquareSlotID.NS_GOLDENPIG,
	poseidonGold = DefNineSquareSlotID.NS_CRAZYFARM,
	diningCar = DefNineSquareSlotID.NS_MOONRABBIT,
	nineSquareThor = DefNineSquareSlotID.NS_CASINOTYCOON,
	nineSquareOcean = DefNineSquareSlotID.NS_THIRTEENBIRDS,
	nineSquareXman = DefNineSquareSlotID.NS_LUCKYDINER,
}
