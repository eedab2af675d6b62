/*
 * Swaps five treasure-box sprites onto an atlas taken from a per-level asset bundle.
 * dlAndChangeBoxAtlas unloads the previously loaded bundle, then starts a coroutine that looks up
 * the bundle version, downloads it through the cache and retries network errors. The coroutine
 * finds the asset whose name contains the bundle name and points each sprite at it. After a
 * half-second pause, any failure is reported through the message manager. The five sprites are
 * assigned in the inspector, and Start logs each one that is missing.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System;
using TcpNet;

/// <summary>
/// cs_luckybox_manager
/// </summary>
public class cs_luckybox_manager : MonoBehaviour
{
    /// <summary>
    /// Network errors are retried until the counter exceeds this value, so there are at most five
    /// attempts.
    /// </summary>
    private const int MAX_DOWNLOAD_AGAIN = 4; //下載失敗重試上限
    //
    private AssetBundle _curAsset;

    public UISprite _boxSprite; //寶箱本體
    public UISprite _boxShineSprite; //在寶箱正下方閃光的圖片Sprite
    public UISprite _fgLightSprite; //寶箱打開前閃光(會變色，正面)
    public UISprite _bgLightSprite; //寶箱打開後閃光(背面)
    public UISprite _openLightSprite; //寶箱打開時的閃光

    #region MonoBehaviour
    /// <summary>
    /// constructor
    /// </summary>
    public cs_luckybox_manager()
    {
    }

    public void init()
    {
    }
    #endregion

    /// <summary>
    /// Use this for initialization 
    /// </summary>
    void Start()
    {
        if (_boxSprite == null)
        {
            Debug.LogError("請把寶箱物件拖進來");
        }
        if (_boxShineSprite == null)
        {
            Debug.LogError("請把寶箱底下的光物件拖進來");
        }
        if (_fgLightSprite == null)
        {
            Debug.LogError("請把寶箱打開後的閃光(前)物件拖進來");
        }
        if (_bgLightSprite == null)
        {
            Debug.LogError("請把寶箱打開後的閃光(後)物件拖進來");
        }
        if (_openLightSprite == null)
        {
            Debug.LogError("請把寶箱打開時的閃光物件拖進來");
        }
    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {

    }

    /// <summary>
    /// 下載寶箱等級圖檔
    /// </summary>
    /// <param name="boxlv">[1] 寶箱等級</param>
    public void dlAndChangeBoxAtlas(int boxlv)
    {
        // Unload(true) on the old bundle also unloads objects loaded from it, before the new
        // download starts.
        clear();

        // Started by name, with boxlv as the coroutine's single argument.
        StartCoroutine("loadBoxLvAssetbundle", boxlv);
    }

    /// <summary>
    /// luckyBox sprite
    /// </summary>
    /// <param name="boxlv">[1] 寶箱等級</param>
    IEnumerator loadBoxLvAssetbundle(int boxlv)
    {
        #region 載入bundle
        string error_msg = string.Empty;

        //normalLv、proLv
        string download_name = string.Format("_luckybox_boxlv{0}_2dui", boxlv);
        int download_ver = -1;
        if (GameConfig.DEBUG)
        {
            Debug.LogWarning("loadBoxLvAssetbundle, download_name" + download_name);
        }

        download_ver = cs_xml_data.getInstance.getVer(download_name);

        string asset_name = string.Format("{0}.asset", download_name);
        string path = cs_main.getInstance.getCsAM.getCommonPath("activity/" + asset_name, download_ver);

        // A version of -1 skips the download entirely and only queues the error message.
        if (download_ver == -1)
        {
            error_msg = string.Format("luckybox等級版號錯誤[{0}]/[{1}]\n", boxlv, "" + download_ver + ", download_name = " + download_name);
        }
        else
        {
            #region 檢查是否有在cache
            bool retry = false;
            int retryCount = 0;
            do
            {
                retry = false;
                using (var www = GMethod.LoadFromCacheOrDownload(path, download_ver))
                {
                    yield return www.Send();
                    // Either a transport error or an HTTP status of 400 or above counts as a
                    // failure.
                    if (www.isError || www.responseCode >= 400)
                    {
                        retryCount++;
                        // HTTP 400+ fails at once, while transport errors retry. Example: errors
                        // on attempts 1 to 4 set retry, and the fifth makes retryCount 5, which is
                        // over 4, so it fails.
                        if (retryCount > MAX_DOWNLOAD_AGAIN || www.responseCode >= 400)
                        {
                            Debug.LogError(string.Format("load luckybox assetbundle failed, error: {0}, response code: {1}, lv: {2}",
                                www.error, www.responseCode, boxlv));

                            error_msg = string.Format("luckybox等級載入失敗[{0}]/[{1}]\n", boxlv, www.error);
                        }
                        else
                        {
                            retry = true;
                        }
                    }
                    else
                    {
                        _curAsset = DownloadHandlerAssetBundle.GetContent(www);

                        //改取object name
                        string assetName = "ui_name not found in asset bundle";
                        string[] names = _curAsset.GetAllAssetNames();
                        // The first asset name containing the bundle name wins. If none matches,
                        // the placeholder name is loaded instead.
                        for (int i = 0; i < names.Length; ++i)
                        {
                            if (names[i].Contains(download_name))
                            {
                                assetName = names[i];
                                break;
                            }
                        }

                        //讀取peta
                        GameObject obj = _curAsset.LoadAsset(assetName) as GameObject;
                        if (obj == null)
                        {
                            Debug.LogWarning(download_name + " load failed.");
                        }

                        // Yielding a plain object waits one frame before the atlas is applied.
                        yield return obj;

                        //依照動態取出的boxlv來changeAtlas 
                        UIAtlas atlas = obj.GetComponent<UIAtlas>();
                        if (atlas != null)
                        {
                            //1.寶箱main
                            changeAtlas(atlas, _boxSprite, string.Format("chest01_0004", boxlv));

                            //2.寶箱底下打開前的光
                            changeAtlas(atlas, _boxShineSprite, "fx_flash");
                            //3.寶箱打開前的光 (前景)
                            changeAtlas(atlas, _fgLightSprite, "fx_shine0001");
                            //4.寶箱打開後的光 (背景)
                            changeAtlas(atlas, _bgLightSprite, "fx_ray01", false);
                            //5.寶箱打開時的閃光
                            changeAtlas(atlas, _openLightSprite, "fx_ray02", false);
                        }
                    }
                }
            } while (retry);
            #endregion
        }
        #endregion

        // The half-second wait runs on both success and failure, before any error is reported.
        yield return new WaitForSeconds(0.5f);

        //show error message
        if (!string.IsNullOrEmpty(error_msg))
        {
            // The message arguments are button id 0, message id 4003, true, and the error text
            // wrapped in an object array.
            ArrayList args = new ArrayList();
            args.Add(0/*btn_id*/);
            args.Add(4003);
            args.Add(true);
            args.Add(new object[1] { error_msg });
            cs_main.getInstance.getCsMM.addMessage(1,
                args, MsgUniqueType.NORMAL
                , null);
            yield return null;
        }
        else if (GameConfig.DEBUG)
        {
            Debug.LogWarning("luckyBoxlv bundle load over");
        }
    }

    /// <summary>
    /// 改變成其他物件的Atlas
    /// </summary>
    /// <param name="atlas"></param>
    private void changeAtlas(UIAtlas atlas, UISprite sprite, string spriteName, bool pixelPerfect = true)
    {
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        // Each sprite is forced to a simple, fully filled, non-inverted draw. MakePixelPerfect
        // then sizes it to the sprite's native size.
        sprite.type = UIBasicSprite.Type.Simple;
        sprite.centerType = UIBasicSprite.AdvancedType.Sliced;
        sprite.fillAmount = 1;
        sprite.fillDirection = UIBasicSprite.FillDirection.Radial360;
        sprite.invert = false;
        if (pixelPerfect)
            sprite.MakePixelPerfect();
    }

    public void clear()
    {
        if (_curAsset != null)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("_curAsset Unload " + _curAsset);
            }
            // Unload(true) also destroys objects loaded from the bundle, including the atlas the
            // sprites use.
            _curAsset.Unload(true);
        }
    }
}
