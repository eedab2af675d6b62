////+= ===========================================================================
///|  This file is common defines.
////+= ===========================================================================

class DefUJPlatform
{
	/// <summary>
	/// The redirect codes are 3, 5 and 6, and no constant here takes the values in between.
	/// </summary>
	public const int REDIRECT_PAYMENT = 3;
	public const int REDIRECT_CONTACT_US = 5;
	public const int REDIRECT_EXCHANGE = 6;
};
