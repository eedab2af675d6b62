using UnityEngine;

/// <summary>
/// 擴充 UIButtonEx 的功能, 讓按鈕指向的 UILabel 會發生以下方式改變:
/// 1. 改變字顏色
/// 2. 改變描邊顏色
/// 3. 改變字的陰影效果
/// 4. 改變陰影距離
/// </summary>
[RequireComponent(typeof(UIButtonBaseEx))]
public class UIButtonLabelEx : MonoBehaviour
{
	/// <summary>
	/// 設定字的各種屬性, 包含效果, 顏色, 陰影與陰影距離
	/// </summary>
	[System.Serializable]
	public class LabelSetter
	{
		public UILabel.Effect Effect;
		public Color Color = Color.white;
		public Color EffectColor = Color.white;
		/// <summary>
		/// Zero by default, so the effect sits directly under the text until a distance is set.
		/// </summary>
		public Vector2 EffectDistance = new Vector2(0, 0);

		/// <summary>
		/// All four properties are written on every call, so a state change fully replaces what the
		/// previous state set.
		/// </summary>
		public void Apply(UILabel label)
		{
			label.color = Color;
			label.effectStyle = Effect;
			label.effectColor = EffectColor;
			label.effectDistance = EffectDistance;
		}
	}

	/// <summary>
	/// 要改變的 UILabel 物件
	/// </summary>
	public UILabel Target;
	/// <summary>
	/// 一般正常的時候所使用的設定
	/// </summary>	
	public LabelSetter Normal;
	/// <summary>
	/// 關閉時使用的設定
	/// </summary>
	public LabelSetter Disabled;

	/// <summary>
	/// 設定新的狀態給按鈕
	/// </summary>
	public void SetState(UIButtonBaseEx.State state)
	{
		switch (state)
		{
			// Pressed reuses the Normal settings; only Disabled changes the label, and any other
			// state leaves it untouched.
			case UIButtonBaseEx.State.Normal:
			case UIButtonBaseEx.State.Pressed: Normal.Apply(Target); break;
			case UIButtonBaseEx.State.Disabled: Disabled.Apply(Target); break;
		}
	}
}
