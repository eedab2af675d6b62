/*
 * Builds one activity section of the side bar from a list of activity ids: a header button, one
 * option per id, and red dots that follow each activity's state. A category holding just one
 * regular roulette entry is drawn as a bare header with no options, and it never folds.
 * CreatContent must run before the other members, since they read the id list, the category data
 * and the buttons it creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class SideBarActiveityCategory : cs_ngui_side_bar_category
{

    private List<int> _contentContainer;
    public SideBarActiveityCategory(bool bInTable) : base(bInTable)
    {
        
    }

    /// <summary>
    /// Records the layout values, then picks a layout. In the single-roulette case it makes only a
    /// header, and _length is one header height. Otherwise it makes a generic header plus one
    /// option per id, each placed by CalculateY from its index. If the section is left open,
    /// _length is the header plus the options: 3 ids with optionSpaceY 60 and selectSpaceY 80 give
    /// 260. A selectOpenState of 0 closes the section at once instead.
    /// </summary>
    public void CreatContent(List<int> contentContainer, GameObject parent, int category, int locY, int selectSpaceY, int optionSpaceY,int selectOpenState,int categoryIndex)
    {

		GameObject select = ResourcesBundleLoader.Load("_prefab/ngui/sideBar/select", typeof(GameObject)) as GameObject;
		GameObject option = ResourcesBundleLoader.Load("_prefab/ngui/sideBar/option", typeof(GameObject)) as GameObject;

        // The caller's list is kept by reference, so Destroy clearing it also empties the caller's
        // list.
        _contentContainer = contentContainer;
        

        _category = category;
        _locY = locY;
        _selectSpaceY = selectSpaceY;
        _optionSpaceY = optionSpaceY;

        _categoryDataContainer = ActivityData.GetCategoryDataFromID(category);

        if (
        (_categoryDataContainer.Count == 1) && 
        (_categoryDataContainer[0].GetCateGoryType == (int)ACTIVITY_CATEGORY_TYPE.ACT_REGULAR_ROULETTE)
        )
        {

            // The key and the title come from different lists here: the key from the first content
            // id, the title and icon from the first category entry's ID.
            CreatCategorySelect(
                                select,
                                parent,
                                BUTTON_KEY_ACTIVITY + _contentContainer[0].ToString(),//Category Name Key
                                GMethod.getLocalizeString(SideBarDef.SIDE_BAR_ACTIVITY_BUTTON_SET[_categoryDataContainer[0].GetID].GetTitleID.ToString()),//Category Name
                                SideBarDef.SIDE_BAR_ACTIVITY_BUTTON_SET[_categoryDataContainer[0].GetID].GetIconName, // Icon
                                BG_SELECT_DEFAULT //Bg Sprite Name
                                );

            _length = selectSpaceY;
        }
        else
        {

            CreatCategorySelect(
                                select,
                                parent,
                                BUTTON_KEY_SELECT + categoryIndex.ToString(),//Category Name Key
                                GMethod.getLocalizeString("44400"),//Category Name
                                ICON_SELECT_DEFAULT, // Icon 
                                BG_SELECT_DEFAULT //Bg Sprite Name
                                );

            for (int i = 0; i < _contentContainer.Count; ++i)
            {
                CreatCategoryOption(
                                        option,
                                        parent,
                                        new Vector3(0f, CalculateY(_locY, selectSpaceY, optionSpaceY, i), 0f),
                                        BUTTON_KEY_ACTIVITY + _contentContainer[i].ToString(),//Content Name Key
                                        GMethod.getLocalizeString(SideBarDef.SIDE_BAR_ACTIVITY_BUTTON_SET[_contentContainer[i]].GetTitleID.ToString())//Content Name Key
                                    );
            }


            if (selectOpenState == 0)
            {
                CloseCategoryFastVer();
            }
            else
            {
                _length = (_contentContainer.Count * optionSpaceY) + selectSpaceY;
            }
        }
           
        
		UpdateRedPoint();

    }

    /// <summary>
    /// Scans the whole list and reports whether nActID appears in it; duplicates make no
    /// difference.
    /// </summary>
    public override bool CheckActivityInThisCategory(int nActID)
    {
        bool bCheckValue = false;
        for (int i = 0; i < _contentContainer.Count; ++i)
        {
            if (_contentContainer[i] == nActID)
            {
                bCheckValue = true;
            }
        }
        return bCheckValue;
    }


	public override void UpdateRedPoint()
	{
		// A single id is handled on its own. With no options (the roulette header) only the header
		// dot is set; otherwise the option dot and the header dot both mirror that activity.
		if (_contentContainer.Count == 1) {
			ActivityStateObj activityInThisCategory = ActivityData.GetActivityStateObjFromID (_contentContainer [0]);

			if (_optionContainer.Count == 0) {
				GameObject redPoint_reg_roul = _menuSelect.transform.Find ("RedPoint").gameObject;
				redPoint_reg_roul.SetActive (activityInThisCategory.bRedDotEnable);
			} else {
				_optionContainer [0].transform.Find ("RedPoint").gameObject.SetActive (activityInThisCategory.bRedDotEnable);
				_menuSelect.transform.Find ("RedPoint").gameObject.SetActive (activityInThisCategory.bRedDotEnable);
			}
			return;
		}

		bool bHintSelect = false;
		// Indexes _optionContainer with the same i as _contentContainer, so both lists must keep
		// the same length and order. The header dot lights only when some activity has a red dot
		// and is also shown, so an empty list leaves it off.
		for (int i = 0; i < _contentContainer.Count; ++i) {
			ActivityStateObj activityInThisCategory = ActivityData.GetActivityStateObjFromID (_contentContainer [i]);

			GameObject redPoint = _optionContainer [i].transform.Find ("RedPoint").gameObject;
			redPoint.SetActive (activityInThisCategory.bRedDotEnable);

			if (activityInThisCategory.bRedDotEnable && activityInThisCategory.bShow) {
				bHintSelect = true;
			}
		} 
		_menuSelect.transform.Find ("RedPoint").gameObject.SetActive (bHintSelect);
	}



	public override void SwitchTheCategory()
    {
        //一般轉盤活動固定只會在這個類別 所以要隱藏展開符號 且不會被收合
        if (_contentContainer.Count == 1)
        {
            for (int i = 0; i < _categoryDataContainer.Count; ++i)
            {
                if (
                    (_categoryDataContainer[i].GetID == _contentContainer[0]) &&
                    (_categoryDataContainer[i].GetCateGoryType == (int)ACTIVITY_CATEGORY_TYPE.ACT_REGULAR_ROULETTE)
                    )
                {
                    return;
                }
            }
        }

        if (_bCategoryOpenState == false)
        {
            OpenCategory();
        }
        else
        {
            CloseCategory();
        }
        

    }

    public override void Destroy()
    {
        base.Destroy();

        if (_contentContainer != null)
        {
            _contentContainer.Clear();
            _contentContainer = null;
        }

    }

}
