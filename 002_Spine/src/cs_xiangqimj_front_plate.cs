/*
 * Drives one tile that can show its face or its back. The constructor caches the Back and Word
 * children and the starting local position. SetWord stores a number, and FlipPlate later turns
 * that number into sprite names, while CoverPlate hides the face. EnterListen raises the tile once
 * by a fixed offset, and hiding the tile puts it back at its starting position.
 */
using UnityEngine;

public class cs_xiangqimj_front_plate
{
    /// <summary>
    /// Local-unit distance that EnterListen adds to y.
    /// </summary>
    private readonly int LISTEN_TRANSFER_DISTANCE = 20;

    private GameObject _Plate;
    private GameObject Back = null;
    private GameObject Word = null;

    private int _WordNumber;

    private Vector2 InitialPosition = new Vector2();

    //-----------------------------------------------------------

    public cs_xiangqimj_front_plate(GameObject Plate)
    {
        _Plate = Plate;
        Back = _Plate.transform.Find("Back").gameObject;
        Word = _Plate.transform.Find("Word").gameObject;

        // Captured once, at construction. EnterListen uses it to detect whether the tile is
        // already raised, and hiding restores it.
        InitialPosition = _Plate.transform.localPosition;
    }

    public void SetVisible(bool Visible)
    {
        if (_Plate.activeSelf == true && Visible == false)
        {
            _Plate.SetActive(false);

            BackToInitialPosition();
        }

        else if (_Plate.activeSelf == false && Visible == true)
        {
            _Plate.SetActive(true);
        }
    }

    /// <summary>
    /// 翻開牌
    /// </summary>
    public void FlipPlate()
    {
        // Only numbers 1 to 14 are drawn. The default of 0 before SetWord, or any out-of-range
        // value, leaves the sprites unchanged.
        if (_WordNumber <= 0 || _WordNumber> 14)
        {
            return;
        }

        //修改下半部圖片
        if (_WordNumber <= 7)
        {
            Back.GetComponent<UISprite>().spriteName = "BlackBlank";
        }

        else
        {
            //修改下半部圖片
            Back.GetComponent<UISprite>().spriteName = "RedBlank";
        }

        string num;

        // Builds a two-digit sprite name, for example 7 becomes "07" and 12 stays "12".
        if (_WordNumber < 10)
        {
            num = "0"+_WordNumber;
        }

        else
        {
            num = "" + _WordNumber;
        }

        Word.GetComponent<UISprite>().spriteName = num;

        Word.gameObject.SetActive(true);
    }

    /// <summary>
    /// 蓋上牌(背面)
    /// </summary>
    public void CoverPlate()
    {
        Back.GetComponent<UISprite>().spriteName = "CoveredFront";

        Word.gameObject.SetActive(false);
    }

    /// <summary>
    /// 移動到指定區塊
    /// </summary>
    public void TransferPosition(Vector2 NewPosition)
    {
        _Plate.transform.localPosition = NewPosition;
    }

    /// <summary>
    /// 進入準備聽牌狀態
    /// </summary>
    public void EnterListen()
    {
        // Compares only y, using exact float equality. A tile starting at y 0 moves to 20, and a
        // second call sees 20 and does nothing.
        if (_Plate.transform.localPosition.y == InitialPosition.y)
        {
            _Plate.transform.localPosition = new Vector2(_Plate.transform.localPosition.x, _Plate.transform.localPosition.y + LISTEN_TRANSFER_DISTANCE);
        }
    }

    private void BackToInitialPosition()
    {
        _Plate.transform.localPosition = InitialPosition;
    }

    /// <summary>
    /// return true if isVisable =TRUE
    /// </summary>
    /// <returns>is visible or not</returns>
    public bool IsVisible()
    {
        return _Plate.activeSelf;
    }

    public bool IsCovered()
    {
        // Covered means the Word child is inactive: CoverPlate sets this and FlipPlate clears it.
        return !Word.gameObject.activeSelf;
    }

    public void SetWord(int WordNum)
    {
        _WordNumber = WordNum;
    }
}
