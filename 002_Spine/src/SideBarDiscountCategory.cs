/*
 * Builds the discount section of the side bar: a header, then one ObjectDiscountOptionControl per
 * purchase entry, each placed by its list index. The section starts folded, with _length equal to
 * the header height. Its header dot shows whether any discount entry has a red point.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideBarDiscountCategory : cs_ngui_side_bar_category
{
    public SideBarDiscountCategory(bool bInTable) : base(bInTable)
    {

    }

    public void CreatDiscountContent(List<DiscountPurchaseData> datas, GameObject parent, int category, int locY, int selectSpaceY, int optionSpaceY)
    {

		GameObject select = ResourcesBundleLoader.Load("_prefab/ngui/sideBar/select", typeof(GameObject)) as GameObject;

        _category = category;
        _locY = locY;
        _selectSpaceY = selectSpaceY;
        _optionSpaceY = optionSpaceY;
        _countDisplyItem = 0;


        CreatCategorySelect(
                            select, 
                            parent, 
                            BUTTON_KEY_DISCOUNT_SELECT,//Category Name Key
                            GMethod.getLocalizeString("44453"),//Category Name
                            ICON_SELECT_DISCOUNT, // Icon 
                            BG_SELECT_DISCOUNT //Bg Sprite Name
                            );

        for (int i = 0; i < datas.Count; ++i)
        {
            // Each control paints itself and listens for its own updates. Only its GameObject is
            // kept in _optionContainer, and _countDisplyItem counts the entries added.
            ObjectDiscountOptionControl option = new ObjectDiscountOptionControl(parent, datas[i]);
            option.Create().Show();
            option.SetPosition(0,CalculateY(_locY, selectSpaceY, optionSpaceY, i));

            _optionContainer.Add(option.UIObj.gameObject);
            _countDisplyItem++;
        }

        CloseCategoryFastVer();
        ChangeFullBtnUIDisplaysInfo(_bFull);

        _length = selectSpaceY;
		UpdateRedPoint();

    }

	public override void UpdateRedPoint()
	{
		_menuSelect.transform.Find ("RedPoint").gameObject.SetActive ( 
			DatasManager.Get<DiscountPurchaseDatas>().HaveRedPoint()
		);
	}
}
