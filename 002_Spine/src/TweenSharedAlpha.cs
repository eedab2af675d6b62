using UnityEngine;

/// <summary>
/// Tweens the alpha of the shared material of the renderer on its object, so every sprite using
/// that material fades together.
/// </summary>
public class TweenSharedAlpha : UITweener
{
    [Range(0f, 1f)] public float from = 1f;
    [Range(0f, 1f)] public float to = 1f;

    private Material SharedMaterial
    {
        get
        {
            Renderer r = GetComponent<Renderer>();
            return r != null ? r.sharedMaterial : null;
        }
    }

    public float value
    {
        get
        {
            Material mat = SharedMaterial;
            return mat != null ? mat.color.a : 1f;
        }
        set
        {
            Material mat = SharedMaterial;
            if (mat != null)
            {
                Color c = mat.color;
                c.a = value;
                mat.color = c;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
