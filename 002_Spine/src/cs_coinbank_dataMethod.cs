/*
 * Holds a coin bank variant passed in at construction and exposes it read-only.
 */
using UnityEngine;

public class cs_coinbank_dataMethod {
	private cs_coinbank_base _cs_coinbank_base;

	public cs_coinbank_dataMethod(cs_coinbank_base _InCoinBank)
	{
		_cs_coinbank_base = _InCoinBank;
	}

	public cs_coinbank_base getCoinBankBase{
		get{
			return _cs_coinbank_base;
		}
	}
}
