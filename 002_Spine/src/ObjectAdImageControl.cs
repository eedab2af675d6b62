/*
 * Creates an ad image view from a prefab and fills its texture from a download. On creation the
 * view is renamed to the activity's ID, any coroutines already running on it are stopped, and a
 * single download coroutine is started on it. Only when the request succeeds is the texture
 * assigned, after which OnCompleteDownloadAd lets subclasses add extra content.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class ObjectAdImageControl : UIBaseObjectControl {
    protected ObjectAdImage _objAd;
    protected ActivityDataXml _xmlData;

    private bool _isLast;

    public ObjectAdImageControl(GameObject parnet, ActivityDataXml xmlData, bool isLast) : base(parnet)
    {
        _xmlData = xmlData;
        _isLast = isLast;
    }

    protected override string PrefabName { get { return "share/Ad/ObjectAdImage"; } }

    protected override void V_Create()
    {
        base.V_Create();

        _objAd = (ObjectAdImage)_uiObj;
        _objAd.gameObject.name = _xmlData.getID.ToString();
        CoroutineV2.StopCoroutinesBy(_objAd, true);
        CoroutineV2.Single(DownloadAd()).Start(_objAd);
    }

    protected virtual void OnCompleteDownloadAd()
    {

    }

    IEnumerator DownloadAd()
    {
        var request = new AdRequest(_xmlData.getADName);
        yield return CoroutineV2.Single(cs_main.getInstance.getCsWS.Load(request, _isLast)).Start();
        if (request.IsSuccess)
        {
            _objAd.TextureAd.mainTexture = request.ResultTexture;
            OnCompleteDownloadAd();
        }
    }
}
