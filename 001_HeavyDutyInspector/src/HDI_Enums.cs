using UnityEngine;


namespace HeavyDutyInspector {
	//used to customize positions of things
	public enum Alignment{
		Left,
		Center,
		Right
	}

	/// <summary>
	/// None is a valid choice, so a field can show no note.
	/// </summary>
	public enum CommentType{
		Error,
		Info,
		None,
		Warning,
		Define,
		Information,
		NO_INSPECTOR
	}

	/// <summary>
	/// How a chosen file path is stored: relative to Assets, to Resources, or name only.
	/// </summary>
	public enum PathOptions{
		RelativeToAssets,
		RelativeToResources,
		FilenameOnly
	}

	public enum Style{
		Box,
		Line
	}


} //end of namespace
