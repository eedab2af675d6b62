/*
 * Two fixed face ids: GM_TOTO is 99 and GUEST is 98.
 */
using UnityEngine;

class DefSysFace
{
	public const int GM_TOTO = 99;
	
	public const int GUEST = 98;
}
