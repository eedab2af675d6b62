/*
 * Builds one ObjectScratchTableControl per anchor in the page prefab at creation, in array order.
 * SetData routes data by index to those controls, and V_Destroy destroys each of them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ObjectScratchPageControl : UIBaseObjectControl
{
    private ObjectScratchPage _objScratchPage;
    private List<ObjectScratchTableControl> _tables = new List<ObjectScratchTableControl>();

    public ObjectScratchPageControl(GameObject parnet)
        : base(parnet, false)
    {
    }

    protected override string PrefabName
    {
        get { return "lobby/SelectTable/ObjectScratchPage"; }
    }

    protected override void V_Create()
    {
        base.V_Create();

        _objScratchPage = (ObjectScratchPage)_uiObj;

        foreach (GameObject obj in _objScratchPage.Points)
        {
            var table = new ObjectScratchTableControl(obj);
            table.Create().Show();
            _tables.Add(table);
        }
    }

    public void SetData(int index, ITableData data)
    {
        // Indexes at or beyond the number of anchors are silently ignored.
        if (index < _tables.Count)
        {
            _tables[index].SetData(data);
        }
    }

    protected override void V_Destroy()
    {
        _tables.ForEach(x => x.Destroy());
    }
}
