/*
 * Runs the fort skin store as a five-slot carousel over FH2Data.fortSkinDatas. The centered skin
 * gets a detail block with title, bullet icons, expiry text and a Buy or Use button, and two
 * preview icons sit on each side. Paging slides the icons with 0.5 s tweens; a delayed callback
 * then steps _showIndex, rewrites every sprite for the new index and snaps the icons back to rest,
 * so the slots never stay moved. Show, UpdateStore and UpdateData each reload the skin array
 * first; the constructor only binds children of the given root.
 */
using System;
using Holoville.HOTween;
using UnityEngine;

public class FH2MenuFortStore
{
    private FH2EventStruct.FortSkinData[] _fortSkinDatas;
    private int _showIndex;
    private GameObject _main;
    private GameObject _maskOut;
    private GameObject _btnClose;
    private GameObject _btnPrev;
    private GameObject _btnNext;

    private UISprite _fortNextIcon;
    private UISprite _fortNextOutIcon;
    private UISprite _fortNowIcon;
    private UISprite _fortPrevIcon;
    private UISprite _fortPrevOutIcon;

    private GameObject _ChooseFortBtnBuy;
    private GameObject _ChooseFortBtnUse;
    private UISprite _title;
    private UILabel _fortTip;
    private UISprite _bulletIcon1;
    private UISprite _bulletIcon2;

    private GameObject _chooseFortBlock;

    private const string SKIN_TURRET_NAME = "skin_turret_";
    private const string SKIN_BULLET_OWN_NAME = "skin_bullet_own_";
    private const string SKIN_BULLET_OTHER_NAME = "skin_bullet_other_";
    private const string SKIN_TITLE_NAME = "skin_title_";

    /// <summary>
    /// Rest and off-edge slots: inner previews sit at x ±380 and outer ones at ±573, all at 0.7
    /// scale beside the full-size center.
    /// </summary>
    private Vector3 _rightIconPos = new Vector3(380, -7, 0);
    private Vector3 _leftIconPos = new Vector3(-380, -7, 0);
    private Vector3 _centerIconPos = new Vector3(41, 1, 0);

    private Vector3 _rightIconOutPos = new Vector3(573, -7, 0);
    private Vector3 _leftIconOutPos = new Vector3(-573, -7, 0);

    private Vector3 _centerScale = Vector3.one;
    private Vector3 _preViewScale = new Vector3(0.7f, 0.7f, 0.7f);
    private float _tweenTime = 0.5f;
    private Coroutine _coroutine;

    /// <summary>
    /// Paths are relative to main; the four previews sit under fortMask, while the center icon does
    /// not.
    /// </summary>
    public FH2MenuFortStore(GameObject main)
    {
        _main = main;

        _maskOut = bindGameObject("maskOut");
        _btnClose = bindGameObject("btnClose");

        _btnPrev = bindGameObject("btnPrev");
        _btnNext = bindGameObject("btnNext");

        _fortNextIcon = bindSprite("fortMask/fortNextIcon");
        _fortNextOutIcon = bindSprite("fortMask/fortNextOutIcon");
        _fortNowIcon = bindSprite("fortNowIcon");
        _fortPrevIcon = bindSprite("fortMask/fortPrevIcon");
        _fortPrevOutIcon = bindSprite("fortMask/fortPrevOutIcon");

        _chooseFortBlock = bindGameObject("ChooseFortBlock");
        _ChooseFortBtnBuy = bindGameObject("ChooseFortBlock/btnBuy");
        _ChooseFortBtnUse = bindGameObject("ChooseFortBlock/btnUse");
        _title = bindSprite("ChooseFortBlock/title");
        _bulletIcon1 = bindSprite("ChooseFortBlock/bulletIcon1");
        _bulletIcon2 = bindSprite("ChooseFortBlock/bulletIcon2");
        _fortTip = bindLabel("ChooseFortBlock/tip");
    }

    /// <summary>
    /// Returns every icon to its rest slot and reshows the detail block. Because it runs right
    /// after the sprites are reassigned, each slot shows the same picture before and after the jump
    /// back.
    /// </summary>
    private void ReState()
    {
        _chooseFortBlock.SetActive(true);

        _fortNowIcon.transform.localPosition = _centerIconPos;
        _fortNowIcon.transform.localScale = _centerScale;

        _fortPrevIcon.transform.localPosition = _leftIconPos;
        _fortPrevIcon.transform.localScale = _preViewScale;
        _fortPrevOutIcon.transform.localPosition = _leftIconOutPos;
        _fortPrevOutIcon.transform.localScale = _preViewScale;

        _fortNextIcon.transform.localPosition = _rightIconPos;
        _fortNextIcon.transform.localScale = _preViewScale;
        _fortNextOutIcon.transform.localPosition = _rightIconOutPos;
        _fortNextOutIcon.transform.localScale = _preViewScale;
    }

    public void OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_maskOut) || e.fromGameObj.Equals(_btnClose))
            {
                _main.SetActive(false);
            }

            else if (e.fromGameObj.Equals(_btnNext))
            {
                // Next slides icons left and raises the index; prev does the reverse.
                MoveLeft();
            }
            else if (e.fromGameObj.Equals(_btnPrev))
            {
                MoveRight();
            }
            else if (e.fromGameObj.Equals(_ChooseFortBtnUse))
            {
                // Buy and Use send the 1-based position _showIndex + 1, not the skin's GetID. Use
                // also closes the store, while Buy leaves it open.
                NetSenderFH2.getInstance.sendEquipFort(_showIndex + 1);
                Hide();
            }
            else if (e.fromGameObj.Equals(_ChooseFortBtnBuy))
            {
                NetSenderFH2.getInstance.sendButFort(_showIndex + 1);
            }
        }
    }

    private void SetMainSkinBlock(FH2EventStruct.FortSkinData skinData)
    {
        var id = skinData.GetID();
        // AdornNum pads to two digits, so ID 3 yields "skin_turret_03" and "skin_title_03".
        var strId = FH2Tool.AdornNum(id);
        _fortNowIcon.spriteName = SKIN_TURRET_NAME + strId;
        _title.spriteName = SKIN_TITLE_NAME + strId;
        _title.MakePixelPerfect();
        _bulletIcon2.spriteName = SKIN_BULLET_OTHER_NAME + strId;
        var atlas = _bulletIcon1.atlas;
        // Falls back to the _02 bullet sprites when the atlas has none for this ID.
        if (atlas.GetSprite(SKIN_BULLET_OWN_NAME + strId) == null)
            _bulletIcon1.spriteName = "skin_bullet_own_02";
        else
            _bulletIcon1.spriteName = SKIN_BULLET_OWN_NAME + strId;
        var atlas2 = _bulletIcon2.atlas;
        if (atlas2.GetSprite(SKIN_BULLET_OTHER_NAME + strId) == null)
            _bulletIcon2.spriteName = "skin_bullet_other_02";
        else
            _bulletIcon2.spriteName = SKIN_BULLET_OTHER_NAME + strId;

        // Zero expiry seconds shows the no-limit text; any other value is formatted by
        // GMethod.getWordTimeFromSec.
        if (skinData.GetExpirySec() == 0)
        {
            _fortTip.text = "無期限";
        }
        else
        {
            _fortTip.text = "使用期限 : " + GMethod.getWordTimeFromSec(skinData.GetExpirySec(), 3);
        }

        // Available skins offer Use and the rest offer Buy; exactly one of the two buttons is
        // active.
        if (skinData.GetAvailable())
        {
            _ChooseFortBtnBuy.SetActive(false);
            _ChooseFortBtnUse.SetActive(true);
        }
        else
        {
            _ChooseFortBtnBuy.SetActive(true);
            _ChooseFortBtnUse.SetActive(false);
        }
    }

    private void MoveGameObjToPosAndScale(GameObject item, Vector3 pos, Vector3 scale)
    {
        HOTween.To(item.transform, _tweenTime, new TweenParms().Prop("localPosition", pos).Prop("localScale", scale));
    }

    /// <summary>
    /// Always opens at the first skin; ShowByIndex needs the data loaded on the line above.
    /// </summary>
    public void Show()
    {
        _fortSkinDatas = FH2Data.fortSkinDatas;
        ShowByIndex(0);
        _main.SetActive(true);
        ReState();
    }

    /// <summary>
    /// Reloads the data and keeps the current index while forcing the store visible.
    /// </summary>
    public void UpdateStore()
    {
        _fortSkinDatas = FH2Data.fortSkinDatas;
        ShowByIndex(_showIndex);
        _main.SetActive(true);
        ReState();
    }

    /// <summary>
    /// Redraws only if the store is already open, so it can be called while the store is hidden.
    /// </summary>
    public void UpdateData()
    {
        _fortSkinDatas = FH2Data.fortSkinDatas;
        if (_main.activeSelf)
        {
            ShowByIndex(_showIndex);
            ReState();
        }
    }

    //Index降
    private void MoveRight()
    {
        _chooseFortBlock.SetActive(false);

        // Slides everything one step right: the previous skin grows into the center, the current
        // one shrinks to the right slot, the right icon leaves to the outer slot, and the left
        // outer icon moves in.
        MoveGameObjToPosAndScale(_fortNowIcon.gameObject, _rightIconPos, _preViewScale);
        MoveGameObjToPosAndScale(_fortPrevIcon.gameObject, _centerIconPos, _centerScale);
        MoveGameObjToPosAndScale(_fortNextIcon.gameObject, _rightIconOutPos, _preViewScale);
        MoveGameObjToPosAndScale(_fortPrevOutIcon.gameObject, _leftIconPos, _preViewScale);

        // Fires when the 0.5 s tweens end; the detail block stays hidden until ReState.
        _coroutine = CoroutineV2.Action(DoRightMoveComplete, _tweenTime).Start(FH2Data.mainCanvas);
    }

    //Index升
    private void MoveLeft()
    {
        _chooseFortBlock.SetActive(false);

        // Mirror of MoveRight: the next skin slides into the center.
        MoveGameObjToPosAndScale(_fortNowIcon.gameObject, _leftIconPos, _preViewScale);
        MoveGameObjToPosAndScale(_fortNextIcon.gameObject, _centerIconPos, _centerScale);
        MoveGameObjToPosAndScale(_fortPrevIcon.gameObject, _leftIconOutPos, _preViewScale);
        MoveGameObjToPosAndScale(_fortNextOutIcon.gameObject, _rightIconPos, _preViewScale);

        _coroutine = CoroutineV2.Action(DoLeftMoveComplete, _tweenTime).Start(FH2Data.mainCanvas);
    }

    private void DoRightMoveComplete()
    {
        // May reach -1; ShowByIndex wraps it and writes the wrapped value back.
        _showIndex--;
        ShowByIndex(_showIndex);
        ReState();
    }

    private void DoLeftMoveComplete()
    {
        _showIndex++;
        ShowByIndex(_showIndex);
        ReState();
    }

    public void ShowByIndex(int index)
    {
        // Wraps the index and its neighbours, e.g. with 5 skins and index 0: prev 4, prev-out 3,
        // next 1, next-out 2. The side icons then read skin_turret_05, _04, _02 and _03.
        var fixIndex = CheckIndex(index);
        var fixPrev = CheckIndex(fixIndex - 1);
        var fixPrevOut = CheckIndex(fixIndex - 2);
        var fixNext = CheckIndex(fixIndex + 1);
        var fixNextOut = CheckIndex(fixIndex + 2);
        // The center takes its names from the skin's GetID, while the side icons use position + 1.
        var item = _fortSkinDatas[fixIndex];

        SetMainSkinBlock(item);
        _fortPrevIcon.spriteName = SKIN_TURRET_NAME + FH2Tool.AdornNum(fixPrev + 1);
        _fortNextIcon.spriteName = SKIN_TURRET_NAME + FH2Tool.AdornNum(fixNext + 1);
        _fortPrevOutIcon.spriteName = SKIN_TURRET_NAME + FH2Tool.AdornNum(fixPrevOut + 1);
        _fortNextOutIcon.spriteName = SKIN_TURRET_NAME + FH2Tool.AdornNum(fixNextOut + 1);
        _showIndex = fixIndex;
    }

    public void Hide()
    {
        _main.SetActive(false);
    }

    private GameObject bindGameObject(string path)
    {
        return GMethod.bindGameObject(_main, path);
    }

    private UISprite bindSprite(string path)
    {
        return GMethod.bindGameObject(_main, path).GetComponent<UISprite>();
    }

    private UILabel bindLabel(string path)
    {
        return GMethod.bindGameObject(_main, path).GetComponent<UILabel>();
    }

    /// <summary>
    /// Wraps an index that overshoots the array by one or two: with 5 skins (tail 4), 5 gives 0, 6
    /// gives 1, -1 gives 4 and -2 gives 3. Any larger overshoot still maps to 1 or tail - 1.
    /// </summary>
    private int CheckIndex(int index)
    {
        var head = 0;
        var tail = _fortSkinDatas.Length - 1;

        if (index > tail)
        {
            index = (index - tail) >= 2 ? head + 1 : head;
        }

        if (index < head)
        {
            index = (head - index) >= 2 ? tail - 1 : tail;
        }

        return index;
    }


}
