using System.Collections.Generic;
using UnityEngine;

namespace Game.Racing
{
	/// <summary>
	/// Sound clips loaded for the racing scenes, kept by name until the scene leaves.
	/// </summary>
	public class RacingSound
	{
		private Dictionary<string, AudioClip> _clips = new Dictionary<string, AudioClip>();

		/// <summary>
		/// Drops every loaded clip; the bet and racing scenes call it when they are destroyed.
		/// </summary>
		public void UnLoad()
		{
			_clips.Clear();
		}
	}
}
