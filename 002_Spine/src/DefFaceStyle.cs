using UnityEngine;

/// <summary>
/// 會員頭貼類型
/// </summary>
class DefFaceStyle 
{
	/// <summary>
	/// 方型
	/// </summary>
	public const int SQUARE						= 0;
	
	/// <summary>
	/// 圓角方型
	/// </summary>
	public const int ROUNDED_RECTANGLE			= 1;
	
	/// <summary>
	/// 圓形
	/// </summary>
	public const int SPHERIC					= 2;
}
