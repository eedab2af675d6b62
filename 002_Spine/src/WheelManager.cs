/*
 * Integer constants naming wheel kinds and spin-button UI states.
 */
using UnityEngine;



class WHEEL_TYPE
{   
	public static int NORMAL = 0;
	public static int MEGA = 1;
	public static int EPIC = 2;
}


class SPIN_BTN_UI_STATE
{
	public static int ON_PRESS = 0;
	public static int DISABLE = 1;	
}
