/*
 * Base class for the image requests. The constructor fixes the language-suffixed texture name and
 * subclasses build Path from it. TrySetDataFromCache or the caller fills ResultTexture, and
 * IsSuccess means it is non-null.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class WebImageRequest
{
    protected string _textureName;

    public WebImageRequest(string textureName)
    {
        // Lang is virtual and read here in the base constructor. A subclass override therefore
        // runs before the subclass constructor body and must not depend on that subclass's fields.
        _textureName = GetTextureNameWithLang(textureName);
        ResultTexture = null;
    }

    public virtual string Path
    {
        get
        {
            throw new System.NotSupportedException("Path必須被override");
        }
    }
    public virtual int Ver { get { return -1; } }
    public virtual string Lang { get { return string.Empty; } }
    public virtual string Extension { get { return "png"; } }
    public virtual bool InCache { get { return false; } }

    public bool IsSuccess { get { return ResultTexture != null; } }
    public Texture2D ResultTexture { get; set; }

    public bool TrySetDataFromCache(Dictionary<string, Texture2D> cache)
    {
        string path = Path;
        if (cache.ContainsKey(path)) {
            ResultTexture = cache[path];
            return true;
        }
        return false;
    }

    private string GetTextureNameWithLang(string textureName)
    {
        if (Lang.Equals(""))
            return textureName;
        return string.Format("{0}_{1}", textureName, Lang);
    }
}
