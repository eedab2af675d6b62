/*
 * View component that holds the texture an ad image is drawn into.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class ObjectAdImage : UIBaseObject {
    public UITexture TextureAd;
}
