/*
 * Subject for news broadcasts with a single code, 1000, reported as SubjectKind.NEWS through one
 * shared Instance.
 */
using UnityEngine;

public class NewsSubject : Subject 
{
    /// <summary>
    /// RECEIVE_News mirrors NotifyKind_NewsNotice, 1000; cast to int before comparing with a
    /// received code.
    /// </summary>
    public enum enNotifyKind
    {
        RECEIVE_News = NotifyKind_NewsNotice,
    }

	//通知種類（グループ内で重複しないように定義する事）

	// @desc ニュースを通知
	public const int NotifyKind_NewsNotice			= 1000;

    //======================================================
    //以下実装
    //======================================================

    //======================================================
    #region 実装

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public NewsSubject() : base( "NewsSubject"){ }

	public static NewsSubject Instance
	{
		get{ return Soloist.instance; }
	}
	
	/// <summary>
	/// Subjectの種類を取得
	/// </summary>
	/// <returns></returns>
	public override SubjectKind getSubjectKind()
	{
		return SubjectKind.NEWS;
	}
	
	/// <summary>
	/// 内部クラス、Instanceを遅延して作るため
	/// </summary>
	private class Soloist
	{
		internal static readonly NewsSubject instance = new NewsSubject();
	}

	#endregion
}
