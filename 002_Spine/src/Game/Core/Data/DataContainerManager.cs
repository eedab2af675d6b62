using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Racing;

namespace Game.Core.Data
{
	/// <summary>
	/// Keeps one data container per type for the whole session; the racing scenes fill and read
	/// them through GetDataContainer.
	/// </summary>
	public class DataContainerManager : SingletonBase<DataContainerManager>
	{
		private Dictionary<Type, object> _containers = new Dictionary<Type, object>();
		private RacingSound _racingSound = new RacingSound();

		/// <summary>
		/// The container of type T; the first call creates it.
		/// </summary>
		public T GetDataContainer<T>() where T : class, new()
		{
			object container;
			if (!_containers.TryGetValue(typeof(T), out container))
			{
				container = new T();
				_containers.Add(typeof(T), container);
			}
			return (T)container;
		}

		public RacingSound GetRacingSound()
		{
			return _racingSound;
		}
	}
}
