/*
 * Wraps one instantiated scroll-indicator prefab with an empty and a full child marker, tagged by
 * an index. The constructor loads and instantiates the prefab, finds both markers and starts
 * empty; SetFull and SetEmpty then swap which marker is active.
 */
using UnityEngine;

// 捲軸點 item
public class ScrollItemPoint
{
	private GameObject _pointItemPrefab = null;
	private GameObject _content = null;
	private GameObject _scrollPointEmpty = null;
	private GameObject _scrollPointFull = null;

	private const string PATH = "_prefab/ngui/lobby/scrollPointItem";

	private bool _bChoose = false;
	private int _nID = -1;

	public ScrollItemPoint(int nID)
	{
		_nID 				= nID;
		_pointItemPrefab 	= ResourcesBundleLoader.Load(PATH, typeof(GameObject)) as GameObject;
		_content 			= GameObject.Instantiate(_pointItemPrefab) as GameObject;

		if(_content != null)
		{
			// Both child names must exist in the prefab; otherwise Find returns null and reading
			// .gameObject throws.
			_scrollPointEmpty 	= _content.transform.Find("scrollPointEmpty").gameObject;
			_scrollPointFull 	= _content.transform.Find("scrollPointFull").gameObject;

			SetEmpty();
		}
		else
		{
			Debug.LogError("Creat ScrollItemPoint is error, path : " + PATH);
		}
	}

	public GameObject GetContent
	{
		get { return this._content; }
	}

	public GameObject GetPoint
	{
		get { return this._scrollPointEmpty; }
	}

	public int GetIndex
	{
		get { return this._nID; }
	}

	/// <summary>
	/// Moves only the empty marker; the full marker keeps its own position.
	/// </summary>
	public void SetLocPosition(int x, int y)
	{
		this._scrollPointEmpty.transform.localPosition = new Vector2(x, y);
	}

	public void SetFull()
	{
		_scrollPointEmpty.SetActive(false);
		_scrollPointFull.SetActive(true);
	}

	public void SetEmpty()
	{
		_scrollPointEmpty.SetActive(true);
		_scrollPointFull.SetActive(false);
	}

	/// <summary>
	/// Both markers must carry a FenmeRel_ForwardEvents component, or GetComponent returns null
	/// here.
	/// </summary>
	public void SetPanelGameObject(GameObject gameObj)
	{
		this._scrollPointEmpty.GetComponent<FenmeRel_ForwardEvents>().panelGameobj	= gameObj;
		this._scrollPointFull.GetComponent<FenmeRel_ForwardEvents>().panelGameobj	= gameObj;
	}
}
