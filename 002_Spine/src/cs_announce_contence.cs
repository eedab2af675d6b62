/*
 * Holds one announcement's type, remaining seconds and three text parameters; Countdown subtracts
 * seconds and returns true below 1, so 2 then two calls gives false, then true.
 */
using UnityEngine;

public class cs_announce_contence {

	public int cType;
	public int nTimeCountdown;
	public string sStrParam1;
	public string sStrParam2;
	public string sStrParam3;

	public cs_announce_contence()
	{

	}

	public bool Countdown(int nSecond = 1)
	{
		nTimeCountdown -= nSecond;

		if (nTimeCountdown < 1)
		{
			return true;
		}
		return false;
	}
}
