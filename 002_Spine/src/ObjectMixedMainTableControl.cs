/*
 * Lays out either one big table tile or two small ones inside the mixed table prefab. The two
 * small controls are built at creation; the big one is built only when it is first needed. SetData
 * hides all three anchors, then shows the big anchor for a one-item list or both small anchors for
 * a two-item list.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectMixedMainTableControl : UIBaseObjectControl
{
    protected ObjectMixedMainTable _objMixedMainTable;

    private ObjectMainTableControl _small1;
    private ObjectMainTableControl _small2;
    private ObjectBigMainTableControl _big;

    public ObjectMixedMainTableControl(GameObject parnet)
        : base(parnet, false)
    {
    }

    protected override string PrefabName
    {
        get { return "lobby/SelectTable/ObjectMixedMainTable"; }
    }

    protected override void V_Create()
    {
        base.V_Create();

        _objMixedMainTable = (ObjectMixedMainTable)_uiObj;

        _small1 = new ObjectMainTableControl(_objMixedMainTable.PointSmall_1);
        _small1.Create().Show();
        _small1.SetPosition(0, 0);

        _small2 = new ObjectMainTableControl(_objMixedMainTable.PointSmall_2);
        _small2.Create().Show();
        _small2.SetPosition(0, 0);
    }

    public void SetData(List<ITableData> data, bool isShowFavorite)
    {
        _objMixedMainTable.PointSmall_1.SetActive(false);
        _objMixedMainTable.PointSmall_2.SetActive(false);
        _objMixedMainTable.PointBig.SetActive(false);

        // Any other count, including an empty list or three or more items, leaves all three
        // anchors hidden.
        if (data.Count == 1) 
        {
            _objMixedMainTable.PointBig.SetActive(true);

            // Created lazily on the first single-item call and reused on later ones.
            if (_big == null)
            {
                _big = new ObjectBigMainTableControl(_objMixedMainTable.PointBig);
                _big.Create().Show();
                _big.SetPosition(0, 0);
            }

            _big.SetData(data[0], isShowFavorite);
        }
        else if (data.Count == 2)
        {
            _objMixedMainTable.PointSmall_1.SetActive(true);
            _objMixedMainTable.PointSmall_2.SetActive(true);
            _small1.SetData(data[0], isShowFavorite);
            _small2.SetData(data[1], isShowFavorite);
        }
    }
}
