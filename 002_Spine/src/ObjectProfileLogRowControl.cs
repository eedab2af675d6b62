/*
 * Defines the view for one ranking history row and the control that fills it from a
 * PlayerProfileLogData. ObjectProfileControl creates these rows for its scroll view and calls
 * SetData with each row's data and list index.
 */
using UnityEngine;

public class ObjectProfileLogRow : UIBaseObject
{
    public UILabel LabelName;
    public UILabel LabelNum;
    public UISprite SpriteBg;
    public GameObject ObjectArrowUp;
    public GameObject ObjectArrowDown;
}

public class ObjectProfileLogRowControl : UIBaseObjectControl
{
    private ObjectProfileLogRow _rowObj;
    private PlayerProfileLogData _data;

    public ObjectProfileLogRowControl(GameObject parnet) : base(parnet, false) { }

    protected override string PrefabName
    {
        get { return R2D.ObjectProfileLogRow; }
    }

    protected override void V_Create()
    {
        base.V_Create();

        _rowObj = (ObjectProfileLogRow)_uiObj;
    }

    public void SetData(PlayerProfileLogData data, int index)
    {
        _data = data;
        // Rows alternate background alpha by index: even rows use 255 and odd rows 140, so index 3
        // is drawn at alpha 140.
        _rowObj.SpriteBg.color = (index % 2 == 0) ? ColorEx.GetColorFromRGB(255, 255, 255, 255) :
            ColorEx.GetColorFromRGB(255, 255, 255, 140);

        // Fallback label id, kept when the main type matches none of the cases below.
        int strID = 11251;
        string num = "0";

        // SubType -1 marks the row built locally in ObjectProfileControl.SetLogData; it gets its
        // own label and a comma-formatted number instead of a rank.
        if (_data.SubType == -1)
        {
            strID = 11262;
            num = data.RankThisWeek.ExFormatNumberWithComma();
        }
        else
        {
            // SubType serves as the index into the name table of the row's main type.
            switch (data.MainType)
            {
                case cs_rank_def.MAIN_TYPE.GLOBAL:
                    strID = cs_rank_def.GLOBAL_RANK_TYPE_NAME[data.SubType];
                    break;
                case cs_rank_def.MAIN_TYPE.HALL_OF_FAME:
                    strID = cs_rank_def.HALL_OF_FAME_RANK_TYPE_NAME[data.SubType];
                    break;
                case cs_rank_def.MAIN_TYPE.REGIONAL:
                    strID = cs_rank_def.REGIONAL_RANK_TYPE_NAME[data.SubType];
                    break;
            }

            // Rank 0 shows a dash placeholder; any other rank shows as "NO." plus the number, e.g.
            // 12 gives "NO.12".
            if (data.RankThisWeek == 0)
            {
                num = "-------";
            }
            else
            {
                num = string.Format("NO.{0}", data.RankThisWeek);
            }
        }

        _rowObj.LabelName.text = cs_xml_data.getInstance.GetStrV2(strID);
        _rowObj.LabelNum.text = num;

        // Shows at most one arrow; a value outside these three cases leaves both arrows as they
        // were.
        switch (_data.Arrow)
        {
            case PlayerProfileLogData.ArrowType.None:
                _rowObj.ObjectArrowUp.SetActive(false);
                _rowObj.ObjectArrowDown.SetActive(false);
                break;
            case PlayerProfileLogData.ArrowType.Up:
                _rowObj.ObjectArrowUp.SetActive(true);
                _rowObj.ObjectArrowDown.SetActive(false);
                break;
            case PlayerProfileLogData.ArrowType.Down:
                _rowObj.ObjectArrowUp.SetActive(false);
                _rowObj.ObjectArrowDown.SetActive(true);
                break;
        }
    }
}
