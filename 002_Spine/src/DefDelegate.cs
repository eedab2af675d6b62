/*
 * Callback signatures for creation and finish hooks, server responses, resuming after a time span,
 * starting a purchase and getting product data.
 */
using System;
using TcpNet;

public delegate void MdpCreateFun();

public delegate void MdpFinishFun();

public delegate void ResponseFun(FlashResponseBase prt);

public delegate void ResumeHandler(TimeSpan ts);

public delegate void StartPurchaseFun();

public delegate void SushiEvent();

public delegate void delegate_getProductDataFromPlatform(int[] payment_list);

/// <summary>
/// If the caller omits them, purchaseKind and PayItemDataID are both -1.
/// </summary>
public delegate void delegate_readyPurchaseProduct(string purchaseID, int purchaseKind = -1, int PayItemDataID = -1);
