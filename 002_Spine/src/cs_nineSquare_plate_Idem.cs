/*
 * Wraps one plate GameObject of a slot grid and shows a symbol on it through PackedSprite
 * animations chosen by slot type: 0 uses "slot", 1 uses "starSlot" and 2 uses "bellSlot". setPlate
 * turns a given symbol into an animation index through mappingSymbol, while setPlateRandom picks a
 * random face and stores it in _curIndex. Create must run before any call that touches _GObj.
 */
using UnityEngine;

public class cs_nineSquare_plate_Idem
{
    protected GameObject _GObj = null;
    protected int _curIndex = 0;
    private int _position;
    private bool _isFaceSide;

    public cs_nineSquare_plate_Idem()
    {
    }

    public int plate_position
    {
        set { _position = value; }
        get { return _position; }
    }

    public bool isFaceSide
    {
        set { _isFaceSide = value;}
        get { return _isFaceSide; }
    }

    public void Create(GameObject plate,int pos)
    {
        _GObj = plate;
        _position = pos;
    }

    public int getCurIndex()
    {
        return _curIndex;
    }

    /// <summary>
    /// An unknown slotType plays nothing, and _curIndex is not changed here.
    /// </summary>
    public virtual void setPlate(int slotType, int index)
    {
        int idx = mappingSymbol(slotType, index);
        PackedSprite ps = _GObj.GetComponent<PackedSprite>();

        switch (slotType)
        {
            case 0:
                ps.PlayAnim("slot", idx);
                break;

            case 1:
                ps.PlayAnim("starSlot", idx);
                break;

            case 2:
                ps.PlayAnim("bellSlot", idx);
                break;
        }
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its maximum, so faces are 1–13 for type 0, 0–3 for
    /// stars and 0–1 for bells. isFuzzy switches to the "fuzzy" animation for type 0 only.
    /// </summary>
    public virtual void setPlateRandom(int slotType,bool isFuzzy)
    {
        PackedSprite ps = _GObj.GetComponent<PackedSprite>();

        switch (slotType)
        {
            case 0:
                _curIndex = Random.Range(1, 14);
                
                if(isFuzzy)
                {
                    ps.PlayAnim("fuzzy", _curIndex);
                }
                else
                {
                    ps.PlayAnim("slot", _curIndex);
                }
                

                break;

            case 1:
                _curIndex = Random.Range(0, 4);
                ps.PlayAnim("starSlot", _curIndex);
                break;

            case 2:
                _curIndex = Random.Range(0, 2);
                ps.PlayAnim("bellSlot", _curIndex);
                break;
        }
    }

    /// <summary>
    /// When MachineID is 85, and for type 0, symbols pass through unchanged. Star symbols 0, 6, 7
    /// and 8 become 0–3, and bell symbols 0 and 3 become 0 and 1; for example, star 7 gives 2. Any
    /// other value is logged and returned as is.
    /// </summary>
    protected int mappingSymbol(int type, int symbol)
    {
        int outSymbol = symbol;
        if (cs_main.getInstance.getCsNSc.MachineID == 85)
        {
            return outSymbol;
        }

        if (type == 0)
        {
            return outSymbol;
        }
        // 星星
        else if (type == 1)
        {
            switch (symbol)
            {
                case 0:
                    outSymbol = 0;
                    break;
                case 6:
                    outSymbol = 1;
                    break;
                case 7:
                    outSymbol = 2;
                    break;
                case 8:
                    outSymbol = 3;
                    break;
                default:
                    Debug.Log("symbol error...type = " + type + ",  symbol = " + symbol);
                    break;
            }
        }
        // 鈴鐺
        else if (type == 2)
        {
            switch (symbol)
            {
                case 0:
                    outSymbol = 0;
                    break;
                case 3:
                    outSymbol = 1;
                    break;
                default:
                	Debug.Log("symbol error...type = " + type + ",  symbol = " + symbol);
                    break;
            }
        }
        else
        {
            Debug.Log("type error...type = " + type);
        }

        return outSymbol;
    }

    /// <summary>
    /// Only clears the face-up flag; the frame that is shown is left as is.
    /// </summary>
    public void resetPlate()
    {
        _isFaceSide = false;
    }

    public void SetActive(bool active)
    {
        _GObj.SetActive(active);
    }

    /// <summary>
    /// 設為灰色 
    /// </summary>
    public void SetGray(bool isGray)
    {
        // Does nothing when the plate has no SpriteRenderer; white restores the normal tint.
        SpriteRenderer l_SpriteRenderer = _GObj.GetComponent<SpriteRenderer>();
        if (l_SpriteRenderer != null)
        {
            if (isGray)
            {
                l_SpriteRenderer.color = Color.gray;
            }
            else
            {
                l_SpriteRenderer.color = Color.white;
            }
        }
    }
}
