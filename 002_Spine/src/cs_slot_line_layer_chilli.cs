/*
 * Same pay-line visibility layer as the renderer-based version, but each child "line_{k+1}"
 * carries an NGUI UISprite whose enabled flag is toggled. Awake must run first to fill and hide
 * the buffer; after that Show, Hide, ShowRange and the SlotsWinLineData overloads address lines by
 * zero-based index, with win_line_id taken as that index.
 */
using UnityEngine;

public class cs_slot_line_layer_chilli : MonoBehaviour,IPayLine
{
	private UISprite[] _line_buffer;

	private void Awake()
	{
		this._line_buffer = new UISprite[this.transform.childCount];
		for (int index = 0; index < this._line_buffer.Length; index++)
		{
			this._line_buffer[index] = this.transform.Find("line_" + (index + 1).ToString()).gameObject.GetComponent<UISprite>();
			this._line_buffer[index].enabled = false;
		}
	}

	public void Show(int lineIndex)
	{
		_line_buffer[lineIndex].enabled = true;
	}
	public void Show(SlotsWinLineData winLineData)
	{
		Show(winLineData.win_line_id);
	}

    public void ShowAll()
    {
		for (int index = 0; index < this._line_buffer.Length; index++)
		{
			this.Show(index);
		}
    }
	public void ShowAll(SlotsWinLineData[] slotsWinLineDatas)
	{
		ShowAll();
	}

	public void ShowRange(int startIndex, int endIndex)
    {
		for (int index = 0; index < this._line_buffer.Length; index++)
		{
            if (index >= startIndex && index <= endIndex)
            {
				this.Show(index);
			}
			else
            {
				this.Hide(index);
			}
		}
	}

	public void Hide(int lineIndex)
	{
		_line_buffer[lineIndex].enabled = false;
	}
    public void Hide(SlotsWinLineData slotsWinLineData)
    {
		Hide(slotsWinLineData.win_line_id);
    }

    public void HideAll()
    {
		for (int index = 0; index < this._line_buffer.Length; index++)
		{
			this.Hide(index);
		}
	}

    public void SetColor(int lineIndex, Color color)
    {
		this._line_buffer[lineIndex].material.color = color;
	}

	public void SetPosition(Vector3 position)
	{
		transform.localPosition = position;
	}
	public Vector3 GetPosition()
	{
		return transform.localPosition;
	}
	public void SetScale(Vector3 scale)
	{
		transform.localScale = scale;
	}
	public Vector3 GetScale()
	{
		return transform.localScale;
	}
	public bool IsWayGame()
	{
		return false;
	}
}
