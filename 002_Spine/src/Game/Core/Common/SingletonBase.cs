namespace Game.Core.Common
{
	/// <summary>
	/// One shared instance per type, made on first use. A type that derives from SingletonBase of
	/// itself can also be reached as T.Instance.
	/// </summary>
	public class SingletonBase<T> where T : class, new()
	{
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new T();
				}
				return _instance;
			}
		}
	}
}
