using UnityEngine;

public class MarblesClips : MonoBehaviour
{
	/// <summary>
	/// 失敗動畫
	/// </summary>
	public AnimationClip[] FailClips;

	/// <summary>
	/// 寶箱動畫
	/// </summary>
	public MarblesClips.Box[] Boxs;

	/// <summary>
	/// 依照彈珠台類型取得不同動畫
	/// </summary>
	/// <param name="boxIndex">
	/// A <see cref="System.Int32"/>
	/// 彈珠台寶箱索引
	/// </param>
	/// <param name="power">
	/// A <see cref="System.Int32"/>
	/// 彈珠結果
	/// 失敗[0] 低蓄力[1] 中蓄力[2] 高蓄力[3]
	/// </param>
	/// <returns>
	/// A <see cref="AnimationClip"/>
	/// 隨機的動畫
	/// </returns>
	public AnimationClip GetClip(int boxIndex, MarblesEvent.Spring power)
	{
		// Checks only the upper bound, so a negative index still throws.
		if(boxIndex >= this.Boxs.Length)
		{
			Debug.LogError("彈珠台數量錯誤: " + boxIndex);
			return null;
		}

		AnimationClip[] clips = null;

		switch(power)
		{
			// Each fail result returns a fixed clip from FailClips, which needs at least three
			// entries.
			case MarblesEvent.Spring.Fail1:
				return this.FailClips[0];

			case MarblesEvent.Spring.Fail2:
				return this.FailClips[1];

			case MarblesEvent.Spring.Fail3:
				return this.FailClips[2];

			case MarblesEvent.Spring.Power1:
				clips = this.Boxs[boxIndex].Power1Clips;
				break;

			case MarblesEvent.Spring.Power2:
				clips = this.Boxs[boxIndex].Power2Clips;
				break;

			case MarblesEvent.Spring.Power3:
				clips = this.Boxs[boxIndex].Power3Clips;
				break;

			// Any other result falls back to a random fail clip.
			default:
				clips = this.FailClips;
				break;
		}

		// Assuming RandomEx.GetInt has an exclusive upper bound, this picks any clip; an empty
		// array throws.
		return clips[RandomEx.GetInt(0, clips.Length)];
	}

	[System.Serializable]
	public class Box
	{
		/// <summary>
		/// 第一種開彈珠動畫(小亮晶晶)
		/// </summary>
		public AnimationClip[] Power1Clips;

		/// <summary>
		/// 第二種開彈珠動畫(大亮晶晶)
		/// </summary>
		public AnimationClip[] Power2Clips;

		/// <summary>
		/// 第三種開彈珠動畫(絢愛)
		/// </summary>
		public AnimationClip[] Power3Clips;
	}
}
