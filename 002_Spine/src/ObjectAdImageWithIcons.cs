/*
 * Ad image view that adds a template icon sprite and a grid.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class ObjectAdImageWithIcons : ObjectAdImage
{
    public UISprite SourceIcon;
    public UIGrid Grid;
}
