/*
 * Friend system constants: a cap on friend count, add and delete operation codes, and result codes
 * for each operation.
 */
using UnityEngine;

class DefFriendSystem
{
	public const int MAX_FRIEND_COUNT = 1000;

	public const int FRIEND_MOD_ADD = 1;

	public const int FRIEND_MOD_DEL = 2;

	/// <summary>
	/// Add and delete results both use 0 for success, so a code only makes sense next to the
	/// operation it answers.
	/// </summary>
	public const int FRIEND_ADD_SUCCESS				= 0;
	public const int FRIEND_ADD_RESPONSE_OVER_LIMIT	= 1;
	public const int FRIEND_ADD_RESPONSE_SILENT		= 2;
	public const int FRIEND_ADD_RESPONSE_SELF		= 3;
	public const int FRIEND_ADD_RESPONSE_OTHER_LIMIT = 4;
	public const int FRIEND_ADD_RESPONSE_IS_FRIEND	= 5;

	public const int FRIEND_DEL_SUCCESS				= 0;
	public const int FRIEND_DEL_RESPONSE_FAIL		= 1;
	public const int FRIEND_DEL_SLIENT				= 2;
	public const int FRIEND_DEL_RESPONSE_SELF		= 3;
}
