/*
 * Constants for a music bonus game: sound effect ids, layer and mouse mode names, note colors and
 * note lengths, plus two generic callback delegate shapes.
 */
namespace BonusGame.Fantasia
{
	public enum EffectSound
	{
		/// <summary>
		/// Starting at 1 gives Re 2 through GetScore 7, and 0 names no sound.
		/// </summary>
		Do = 1,
		Re,
		Mi,
		Fa,
		Sol,
		StaveFin,
		GetScore
	}

	internal static class GameLayer
	{
		public const string Foreground = "Foreground";

		public const string Middle = "Middle";

		public const string Background = "Background";
	}

	internal static class MouseMode
	{
		public const string DRAG = "Drag";

		public const string MOUSE_DOWN = "Down";

		public const string MOUSE_UP = "Up";
	}

	public enum NoteColor
	{
		Yellow,
		Red,
		Blue,
		/// <summary>
		/// Count is 3, the number of colors declared before it.
		/// </summary>
		Count
	}

	public enum NoteType
	{
		Note1,
		Note2,
		Note4,
		Note8,
		Note16,
		/// <summary>
		/// Count is 5, the number of note types declared before it.
		/// </summary>
		Count
	}

	public delegate void ParamsEvent<T>(T obj);

	public delegate U ParamsEvent<T, U>(T obj);
}
