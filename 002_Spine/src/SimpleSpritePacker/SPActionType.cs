/*
 * Serializable sprite packer action, either add (0) or remove (1).
 */
using System;

namespace SimpleSpritePacker
{
	[Serializable]
	public enum SPActionType
	{
		Sprite_Add,
		Sprite_Remove
	}
}
