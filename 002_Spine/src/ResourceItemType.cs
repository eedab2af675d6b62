/*
 * Icon shapes and resource kinds; the kinds start at 1, so Money is 1 and AvaterFrame is 9.
 */
using System;

public enum ResourceItemIconType
{
	Normal,
	Square
}

public enum ResourceItemType
{
	Money = 1,
	Card,
	Monopoly,
	Scratch,
	MJBingo,
	XiangqiMJ,
	Buffer,
	Fish2,
	AvaterFrame
}
