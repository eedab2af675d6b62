/*
 * Owns the current coin bank variant and a list of coin bank data records. selectCoinBankType
 * builds the variant for an activity type, and each do* method then forwards to it or quietly
 * returns while none exists. doDestory tears the UI down and drops the variant, after which
 * checkNeedCreateObj reports true again. Records are merged by ID and can be sorted. A TCP
 * prepare-break reply becomes either an in-app purchase or a queued error message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class cs_coinbank_manager {
    private cs_coinbank_base _coinbank_base;
	private int _activityType = -1;
	private int _textureType = 1;

	private bool _isOpenActivityUI = false;

	private List<cs_coinbank_data> _coinbankData = new List<cs_coinbank_data>();

	private int _isEnable = 1;

	/// <summary>
	/// Logs an error and returns null when no variant has been selected yet; cs_coinbank_view
	/// stores whatever this returns.
	/// </summary>
	public cs_coinbank_base getBase(){
		if(_coinbank_base == null){
			Debug.LogError("_coinbank_base is null!!");
			return null;
		}

		return _coinbank_base;
	}

	public List<cs_coinbank_data> getCoinBankData{
		get{
			return _coinbankData;
		}
	}

	public int  ActivityType{
		set{
			_activityType = value;
		}
		get{
			return _activityType;
		}
	}

	public int TextureType{
		set{
			_textureType = value;
		}
		get{
			return _textureType;
		}
	}


    public bool IsOpenActivityUI{
	    set{
		    _isOpenActivityUI = value;
	    }
	    get{
		    return _isOpenActivityUI;
	    }
	}
    public int  IsEnable{
        get{
            return _isEnable;
        }
        set{
            _isEnable = value;
        }
    }

    
	/// <summary>
	/// Merges by ID. A record with a new ID is appended. For an existing ID, the stored object
	/// keeps its identity and gets LimitTime, NowCoin, UpLimitCoin and PaymentItem copied from
	/// data. Example: with ID 3 stored at NowCoin 10, adding ID 3 with NowCoin 50 leaves one entry
	/// showing 50.
	/// </summary>
	public void addData(cs_coinbank_data data){
		if(data == null){
			Debug.LogError("data info is null");
			return;
		}
		
		if(_coinbankData.Count == 0){
			_coinbankData.Add(data);
		}else{
			bool _found = false;
			for(int i=0; i<_coinbankData.Count; i++){
				if(_coinbankData[i].ID == data.ID){
					_coinbankData[i].ID = data.ID;
					_coinbankData[i].LimitTime = data.LimitTime;
					_coinbankData[i].NowCoin = data.NowCoin;
					_coinbankData[i].UpLimitCoin = data.UpLimitCoin;

					_coinbankData[i].PaymentItem = data.PaymentItem;

					_found = true;
				}
			}

			if(!_found){
				_coinbankData.Add(data);
			}
		}
	}

    /// <summary>
    /// Changes NowCoin on every record with this ID; an unknown ID changes nothing.
    /// </summary>
    public void updateNowCoin(int _id, double _coin)
    {
       for(int i=0; i<_coinbankData.Count; i++){
            if(_coinbankData[i].ID == _id){
                _coinbankData[i].NowCoin = _coin;
            }
        }
    }
    
	public void init(){
	}

    public bool checkNeedCreateObj()
    {
        bool _isOk = false;
        if (_coinbank_base == null)
            _isOk = true;
        return _isOk;
    }

	/// <summary>
	/// Replaces the current variant without calling destoryUI on the one it drops, so callers that
	/// still need the old one must keep their own reference, as cs_coinbank_view does. An unknown
	/// type logs, sets the type to -1 and leaves the existing variant in place.
	/// </summary>
	public void selectCoinBankType(int _type)
	{
		_activityType = _type;

		switch (_activityType) {
		case (int)defCoinBank.activity.NORMAL:
			_coinbank_base = new cs_coinbank_normal();
			break;
        // The LIMIT type creates a limited activity bank.
        case (int)defCoinBank.activity.LIMIT:
            _coinbank_base = new cs_coinbank_limitedActivity();
		    break;
        case (int)defCoinBank.activity.FORTUNETREE:
            _coinbank_base = new cs_coinbank_fortunetree();
            break;
		default:
			Debug.LogError("error coinbank act ID: "+_activityType);
			_activityType = -1;
			break;
		}
	}

    /// <summary>
    /// Queues a message of kind 1 whose argument list is positional: index, error code, the
    /// isErrorCode flag and the error payload, in that order.
    /// </summary>
    public void onPurchaseFailedForFree(int error_code, object[] error)
    {
        ArrayList _prt = new ArrayList();
        _prt.Add(0);  // index
        _prt.Add(error_code); // eror_code
        _prt.Add(true); // isErrorCode
        _prt.Add(error); // error
        cs_main.getInstance.getCsMM.addMessage(1, _prt, MsgUniqueType.NORMAL);
    }

    // TCP
    public void onCoinbankPrepareBreakForPay(TcpNet.FlashResponseBase prt)
    {
        if(GameConfig.DEBUG)
		{
			Debug.Log("===================onCoinbankPrepareBreakForPay=================");
		}

        cs_main.getInstance.getNguiLoadPage.hideLoadPage();
        // The first byte picks the purchase slot and the second is a flag. With a nonzero flag,
        // slot 0 buys 12007, slot 1 buys 12010 and any other slot does nothing. With a zero flag,
        // a 2505 error message is queued instead.
        int index = prt.readByte();
        bool _isErrorCode = prt.readByte() == 0 ? false : true;
        if (_isErrorCode)
        {
            if (index == 0)
            {
                cs_main.getInstance.getCsIAP.Purchase(12007, -1);
            }else if (index == 1)
            {
                cs_main.getInstance.getCsIAP.Purchase(12010, -1);
            }
        }
        else
        {
            onPurchaseFailedForFree(2505, new object[] { -999 });
        }
    }

    

    public void doCreateUI()
    {
        if (_coinbank_base == null)
        {
            return;
        }

        _coinbank_base.createUI();
    }

    public void doDestory()
    {
        if (_coinbank_base == null)
        {
            return;
        }

        _coinbank_base.destoryUI();

        // Clearing the reference makes every later do* call a no-op and lets checkNeedCreateObj
        // return true until a type is selected again.
        _coinbank_base = null;
    }

    public void doSetCoinMoney( string _coin)
    {
        if (_coinbank_base == null)
        {
            return;
        }

        _coinbank_base.setCoinMoney(_coin);
    }
    
    public void doUpdateData()
    {
        if (_coinbank_base == null)
        {
            return;
        }

        _coinbank_base.updateData();
    }

    public void doHitBroken()
    {
        if (_coinbank_base == null)
        {
            return;
        }

        _coinbank_base.hitBroken();
    }

    public void doChangeTexture(string _texID)
    {
        if (_coinbank_base == null)
        {
            return;
        }

        _coinbank_base.changeTexture(_texID);
    }

    public void doUpdateVipTexture()
    {
        if (_coinbank_base == null)
        {
            return;
        }

        _coinbank_base.updateVipTexture();
    }

    public void doSetUiElement(Transform t)
    {
        if (_coinbank_base == null)
        {
            return;
        }

        _coinbank_base.setUiElement(t);
           
    }

    public void doTestNormal()
    {
        // The as cast yields null for another variant or no variant, so the call is skipped
        // instead of throwing.
        cs_coinbank_normal _normal = _coinbank_base as cs_coinbank_normal;
        if (_normal != null)
        {
            _normal.test();
        }
    }

    public void doTestLimit()
    {
        cs_coinbank_limitedActivity _limitType = _coinbank_base as cs_coinbank_limitedActivity;
        if (_limitType != null)
        {
            _limitType.test();
        }
    }


	/// <summary>
	/// Orders records by descending ID in place, working like an insertion sort on the growing
	/// prefix. Example: IDs 1,2,3 become 2,1,3 after i=1 and 3,2,1 after i=2.
	/// </summary>
	public void doSort(){

		cs_coinbank_data _data = null;

		for(int i=0; i<_coinbankData.Count; i++){
			for(int j=0; j<i; j++){
				if(_coinbankData[j].ID < _coinbankData[i].ID){
					_data = _coinbankData[i];
					_coinbankData[i] = _coinbankData[j];
					_coinbankData[j] = _data;
				}
			}
		}
	}

}
