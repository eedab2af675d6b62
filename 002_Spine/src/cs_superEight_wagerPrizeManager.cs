/*
 * Shows the wager result icon and its star effect. Awake takes child 0 as the result IconSprite
 * and child 1 as the star group, so child order matters, and hides both until ShowResult and
 * ShowStar are called.
 */
using UnityEngine;

/// <summary>
/// 祖瑪下注區增加特殊的轉輪，來判斷下注賠額
/// </summary>
public class cs_superEight_wagerPrizeManager : MonoBehaviour
{

    private GameObject _reult;
    
    private IconSprite _resultIconSp;

    private GameObject _groupStar;

    #region Mono Functions

    private void Awake()
    {
        _reult = gameObject.transform.GetChild(0).gameObject;
        _resultIconSp = _reult.GetComponent<IconSprite>();
        _reult.SetActive(false);

        _groupStar = gameObject.transform.GetChild(1).gameObject;
        _groupStar.SetActive(false);
    }

    #endregion


    public void Allhide()
    {
        _reult.SetActive(false);
        _groupStar.SetActive(false);
    }

    public void ShowResult(int resultFe)
    {
        _reult.SetActive(true);
        // resultFe is passed straight through as the frame index.
        _resultIconSp.SetFrame(resultFe);
    }

    public void ShowStar()
    {
        _groupStar.SetActive(true);
    }

    public void DisplayResult()
    {
        // Hides the result icon only; the stars keep their state.
        _reult.SetActive(false);
    }

    public void ChangeResultLayerUp()
    {
        SpriteRenderer _spriteR = _reult.GetComponent<SpriteRenderer>();
        // The result goes to ORDER_8+4 and the stars to ORDER_8+3, so the icon draws over the
        // stars.
        _spriteR.sortingOrder = (int)SlotMachine206.FRONTEST_SORTING.ORDER_8+4;

        SpriteRenderer[] _starSp = _groupStar.GetComponentsInChildren<SpriteRenderer>();
        int l = _starSp.Length;
        for (int i = 0; i < l; i++)
        {
            _starSp[i].sortingOrder = (int)SlotMachine206.FRONTEST_SORTING.ORDER_8+3;
        }
    }
}
