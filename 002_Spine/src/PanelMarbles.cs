using UnityEngine;

/// <summary>
/// Marble mini-game panel: the player drags a bar to charge the spring, and the charge is kept in
/// SpringRate.
/// </summary>
public class PanelMarbles : UIBasePanel
{
	//<------------彈珠台物件------------>//

	/// <summary>
	/// 面板遮罩
	/// </summary>
	[HeavyDutyInspector.Comment("彈珠台物件")]
	public GameObject ObjectMarblesMask;

	/// <summary>
	/// 三倍卡倒數時間
	/// </summary>
	public UILabel LabelTime;

	/// <summary>
	/// TIP: 剩餘遊戲次數
	/// </summary>
	public UILabel LabelPlayTime;

	/// <summary>
	/// 遊戲次數
	/// </summary>
	public UILabel LabelPrice;

	/// <summary>
	/// TIP: 彈珠桿
	/// </summary>
	public GameObject ObjectSpring;

	/// <summary>
	/// TIP: 控制桿
	/// </summary>
	public GameObject ObjectBar;

	/// <summary>
	/// 彈珠
	/// </summary>
	public UISprite SpriteBall;

	/// <summary>
	/// 控制桿讀條
	/// </summary>
	public UIScrollView ScrollPlayBar;

	/// <summary>
	/// TIP: 手指引導
	/// </summary>
	public GameObject ObjectFinger;

	//<------------獎勵------------>//

	/// <summary>
	/// 寶箱
	/// </summary>
	[HeavyDutyInspector.Comment("獎勵")]
	public UISprite[] SpriteBox;

	/// <summary>
	/// 寶箱獎勵獲得
	/// </summary>
	public UILabel[] LabelRewards;

	//<------------VIP------------>//

	/// <summary>
	/// TIP: 當前VIP等級
	/// </summary>
	[HeavyDutyInspector.Comment("VIP")]
	public GameObject ObjectNowVip;

	/// <summary>
	/// 當前VIP圖示
	/// </summary>
	public UISprite SpriteNowVip;

	/// <summary>
	/// 當前VIP加成
	/// </summary>
	public UILabel LabelNowVipBonus;

	/// <summary>
	/// TIP: 下一階VIP等級
	/// </summary>
	public GameObject ObjectNextVip;

	/// <summary>
	/// 下一階VIP圖示
	/// </summary>
	public UISprite SpriteNextVip;

	/// <summary>
	/// 下一階VIP加成
	/// </summary>
	public UILabel LabelNextVipBonus;

	//<------------特效------------>//

	/// <summary>
	/// 手指特效
	/// </summary>
	[HeavyDutyInspector.Comment("特效")]
	public Animator EffectArrow;

	/// <summary>
	/// 箱子發亮特效
	/// </summary>
	public GameObject EffectLight;

	/// <summary>
	/// 箱子發亮貼圖
	/// </summary>
	public UISprite EffectBox;

	/// <summary>
	/// 貼圖特效
	/// </summary>
	public UISprite EffectReward;

	//<------------按鈕------------>//

	/// <summary>
	/// 獎勵資訊按鈕
	/// </summary>
	[HeavyDutyInspector.Comment("按鈕")]
	public UIButtonClickEx ButtonInfo;

	/// <summary>
	/// 購買按鈕
	/// </summary>
	public UIButtonClickEx ButtonBuy;

	/// <summary>
	/// 取消購買按鈕
	/// </summary>
	public UIButtonClickEx ButtonCancel;

	//<------------遊戲變數------------>//

	/// <summary>
	/// 開始拖動
	/// </summary>
	private bool _startDrag;

	/// <summary>
	/// 控制條拖曳結果
	/// </summary>
	private float _springRate;

	/// <summary>
	/// 離開遊戲清除協程
	/// </summary>
	protected override void StopOtherCoroutines()
	{
		// Stops coroutines tied to the ball and the two timer labels so none keeps running after
		// the panel closes.
		CoroutineV2.StopCoroutinesBy(this.SpriteBall, true);
		CoroutineV2.StopCoroutinesBy(this.LabelTime, true);
		CoroutineV2.StopCoroutinesBy(this.LabelPlayTime, true);
	}

	/// <summary>
	/// 控制條拖曳結果
	/// </summary>
	public float SpringRate
	{
		get
		{
			return this._springRate;
		}
		set
		{
			this._springRate = value;
		}
	}

	/// <summary>
	/// 離開遊戲清除圖示
	/// </summary>
	private void OnDisable()
	{
		//關閉彈珠台的功能
		this.StopOtherCoroutines();
	}

	/// <summary>
	/// 控制條
	/// </summary>
	private void Update()
	{
		if(this._startDrag)
		{
			//計算控制條拖曳長度
			//0.25 ~ 1.0 (長度600)
			this._springRate = (600f + this.ScrollPlayBar.transform.localPosition.y) / 600f;

			if(this._springRate > 1f)
			{
				this._springRate = 1f;
			}
			else if(this._springRate < 0.25f)
			{
				this._springRate = 0.25f;
			}

			// Z scale is 0, which flattens the spring.
			this.ObjectSpring.transform.localScale = new Vector3(1f, this._springRate, 0f);
			// The bar drops by at most 73 * 0.75 = 54.75 at the lowest charge.
			this.ObjectBar.transform.localPosition = new Vector3(0f, -(73f * (1f - this._springRate)), 0f);
		}
	}

	/// <summary>
	/// 開始拖動彈珠台
	/// </summary>
	public void StartDragPlayBar()
	{
		this._startDrag = true;

		//設定初始位置
		this.ScrollPlayBar.transform.localPosition = Vector3.zero;
		this.ObjectSpring.transform.localScale = Vector3.one;
		this.ObjectBar.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// 結束拖動彈珠台
	/// </summary>
	public void StopDragPlayBar()
	{
		// SpringRate keeps the last dragged value after release; only the visuals are reset.
		this._startDrag = false;

		//設定初始位置
		this.ScrollPlayBar.transform.localPosition = Vector3.zero;
		this.ObjectSpring.transform.localScale = Vector3.one;
		this.ObjectBar.transform.localPosition = Vector3.zero;
	}
}
