/*
 * Keeps several coin bank variants alive at once, one per activity type, inside a shared NGUI
 * view. Types are registered with addType. createView then builds the container once and, for each
 * type, has the manager build a variant, which it stores by type. The do* methods route to one
 * variant by type id, while window events and notifications go to all of them. destoryUI tears
 * down every variant and the container and empties the map, so createView can run again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_coinbank_view  {
    public List<int> _activityType;
    public Dictionary<int, cs_coinbank_base> _dic_coinbank_Bases;
    private cs_ngui_coinbank_view _ngui_coinbank_view;

    /// <summary>
    /// Maps each purchase slot to the same product ids that cs_coinbank_manager uses when a
    /// prepare-break reply arrives.
    /// </summary>
    public Dictionary<int, int> PURCHASE_ID_MAP = new Dictionary<int, int>
        {
            { 0, 12007 },
            { 1, 12010 },
        };

    private int _default_ui_value = 0;
    
	public cs_coinbank_view()
	{
		_activityType = new List<int>();
        _dic_coinbank_Bases = new Dictionary<int, cs_coinbank_base>();
	}

    public cs_ngui_coinbank_view getNguiCoinBank
    {
		get{
			return _ngui_coinbank_view;
		}
	}

    public int DefaultUiValue
    {
        get { return _default_ui_value; }
        set { _default_ui_value = value; }
    }

    /// <summary>
    /// Here i is a position in the registered type list, not a type id; the element is bound before
    /// data is refreshed on the same variant.
    /// </summary>
    public void doSetViewUI(int i, Transform t)
    {
        int _id = _activityType[i];
        doSetUiElement(_id, t);
        doUpdateData(_id);
    }


    public void createView()
    {
        if (_ngui_coinbank_view == null)
        {
            _ngui_coinbank_view = new cs_ngui_coinbank_view("lobby_main");
            _ngui_coinbank_view.create(DefNguiNameID.COINBANK);
        }


        // Each pass overwrites the manager's current variant, so afterwards the manager points at
        // the last type's variant. Dictionary.Add throws on a key already present, so destoryUI
        // must run before building again.
        for (int i = 0; i < _activityType.Count; i++)
        {
            int _type = _activityType[i];
            cs_main.getInstance.getCsCBManager.selectCoinBankType(_type);
            _dic_coinbank_Bases.Add(_type, cs_main.getInstance.getCsCBManager.getBase());
        }
    }

    public void showView()
    {

        
    }

	public void addType(int _id){

		// Duplicates are ignored, which keeps the keys unique for createView.
		if(_activityType.Contains(_id)){
			return;
		}

		_activityType.Add(_id);
	}


    public void clearType()
    {
        _activityType.Clear();
    }

    public void doUpdateData(int _id)
    {
        if (_dic_coinbank_Bases.Count == 0)
        {
            return;
        }

        // Only types that have been built by createView have a bank to update.
        if (_dic_coinbank_Bases.ContainsKey(_id) == false)
        {
            return;
        }

        _dic_coinbank_Bases[_id].updateData();
    }

    public void doSetCoinMoney(int _id, string _coin)
    {

        // No separate empty-map check is needed here, since ContainsKey already fails on an empty
        // map.
        if (_dic_coinbank_Bases.ContainsKey(_id) == false)
        {
            return;
        }

        _dic_coinbank_Bases[_id].setCoinMoney(_coin);
    }

    public void doHitBroken(int _id)
    {

        if (_dic_coinbank_Bases.ContainsKey(_id) == false)
        {
            return;
        }

        _dic_coinbank_Bases[_id].hitBroken();
    }

    public void doChangeTexture(int _id, string _texID)
    {
        if (_dic_coinbank_Bases.Count == 0)
        {
            return;
        }

        if (_dic_coinbank_Bases.ContainsKey(_id) == false)
        {
            return;
        }

        _dic_coinbank_Bases[_id].changeTexture(_texID);
    }

    public void doUpdateVipTexture(int _id)
    {
        if (_dic_coinbank_Bases.Count == 0)
        {
            return;
        }

        if (_dic_coinbank_Bases.ContainsKey(_id) == false)
        {
            return;
        }

        _dic_coinbank_Bases[_id].updateVipTexture();
    }

    public void destoryUI()
    {
        foreach (var item in _dic_coinbank_Bases)
        {
            item.Value.destoryUI();
        }

        if (_ngui_coinbank_view != null)
        {
            _ngui_coinbank_view.destroy();
            _ngui_coinbank_view = null;
        }

        _dic_coinbank_Bases.Clear();
    }

    public void doOnNguiWndEvent(aNguiEvent e)
    {
        // Check if CoinBank is alive
        if (_dic_coinbank_Bases.Count == 0)
        {
            Debug.LogWarning("CoinBank data is not setting.");
            return;
        }

        // Every variant receives the event; the limited activity variant ignores it.
        foreach (cs_coinbank_base _base in _dic_coinbank_Bases.Values)
        {
            _base.V_OnNguiWndEvent(e);
        }
    }

    public void doOnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (_dic_coinbank_Bases.Count == 0)
        {
            return;
        }


        foreach (cs_coinbank_base _base in _dic_coinbank_Bases.Values)
        {
            _base.V_OnNguiBridge(suject, notify_kind, args);
        }
    }

    private void doSetUiElement(int _id, Transform t)
    {
        if (_dic_coinbank_Bases.ContainsKey(_id) == false)
        {
            return;
        }

        _dic_coinbank_Bases[_id].setUiElement(t);
    }
}
