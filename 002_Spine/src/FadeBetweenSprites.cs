/*
 * Cross-fades sprites with a generated child renderer that shows SecondSprite, with members
 * grouped by the Group number. Awake registers each member in a static per-group list. For the
 * first member of a group, it also creates one material and one TweenSharedAlpha for the original
 * renderers (alpha 1 to 0) and one for the child renderers (0 to 1); later members only adopt the
 * group's materials. Switch turns on both renderers in every member of a group and plays both
 * tweens forward or backward. When the normal tween finishes, OnFadeComplete hides whichever
 * renderer faded out. OnDestroy removes the member and clears all of the group's static entries
 * once its list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 將兩個同樣的Sprite淡進淡出
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]  
public class FadeBetweenSprites : MonoBehaviour
{
    /// <summary>
    /// These static tables are shared by every instance and keyed by Group, so members with the
    /// same Group number fade together.
    /// </summary>
    private static Dictionary<int, List<FadeBetweenSprites>> StaticGroups            = new Dictionary<int, List<FadeBetweenSprites>>();
    private static Dictionary<int, Material> StaticNormalMaterials                   = new Dictionary<int, Material>();
    private static Dictionary<int, Material> StaticSecondMaterials                   = new Dictionary<int, Material>();
    private static Dictionary<int, TweenSharedAlpha> StaticNormalTweeners            = new Dictionary<int, TweenSharedAlpha>();
    private static Dictionary<int, TweenSharedAlpha> StaticSecondTweeners            = new Dictionary<int, TweenSharedAlpha>();
    private static float Duration = 0.3f;
    
    /// <summary>
    /// Incremented for each new second material so that each copy gets a distinct name suffix.
    /// </summary>
    private static int count = 0;
    public SpriteRenderer SpriteRenderer;
    public SpriteRenderer SecondSpriteRenderer;
    public Sprite SecondSprite;
    public int OrderInLayer;
    public bool IsSecond;
    public int Group                            = -1;
    public string SpriteSortingLayer            = "Default";

    private void Awake()
    {
        // Without a SecondSprite the component never joins a group, gets no child renderer and is
        // ignored by Switch.
        if(null == SecondSprite) return;

        SpriteRenderer = GetComponent<SpriteRenderer>();

        // The order matters: the normal renderer is handled first, then the child renderer is
        // created, and only then can the second material and tween be set up for it.
        ManageMaterialAndTweener(StaticNormalMaterials, StaticNormalTweeners, SpriteRenderer,false);

        // 將本身加入
        if (!StaticGroups.ContainsKey(Group))
        {
            StaticGroups.Add(Group, new List<FadeBetweenSprites>());
        }
        if (!StaticGroups[Group].Contains(this))
        {
            StaticGroups[Group].Add(this);
        }

        // 生成 Shadow
        CreateSecondSprite();

        ManageMaterialAndTweener(StaticSecondMaterials, StaticSecondTweeners, SecondSpriteRenderer,true);
    }



    /// <summary>
    /// 使用Tween做色澤縮放&& Material處理
    /// </summary>
    /// <param name="matDic"></param>
    /// <param name="twnaDic"></param>
    /// <param name="r"></param>
    /// <param name="second"></param>
    private void ManageMaterialAndTweener(Dictionary<int, Material> matDic, Dictionary<int, TweenSharedAlpha> twnaDic, SpriteRenderer r, bool second)
    {
        // Later members of a group reuse the stored material and get no tween, so only the group's
        // first member carries each TweenSharedAlpha.
        if (matDic.ContainsKey(Group))
        {
            r.sharedMaterial = matDic[Group];
            return;
        }
        Material mat;

        TweenSharedAlpha tween;
        if (second)
        {
            // Reading Renderer.material gives this renderer its own material instance, so the
            // second material is separate from the one the originals share.
            mat = r.material;
            mat.name += (++count).ToString();
            tween = r.gameObject.AddComponent<TweenSharedAlpha>();
        }
        else
        {
            mat = SpriteRenderer.sharedMaterial;
            tween = this.gameObject.AddComponent<TweenSharedAlpha>();
        }

        r.sharedMaterial = mat;

        tween.duration = Duration;
        if (second)
        {
            // The second layer fades in while the normal layer fades out, so playing forward
            // crosses to SecondSprite and playing backward crosses back.
            tween.from = 0f;
            tween.to = 1f;
        }
        else
        {
            tween.from 	= 1f;
            tween.to 		= 0f;
        }
        // Reset and disabled, the tween stays at its starting alpha until Switch plays it.
        tween.ResetToBeginning();

        tween.enabled = false;

        matDic.Add(Group, mat);
        twnaDic.Add(Group, tween);

    }

    /// <summary>
    /// 實際生成Shadow
    /// </summary>
    private void CreateSecondSprite()
    {
        // The child is parented with zero offset, unit scale and the same flip and draw settings,
        // so it overlays the original exactly; it stays hidden until Switch.
        SecondSpriteRenderer                    = new GameObject(SpriteRenderer.name + "_Shadow").AddComponent<SpriteRenderer>();
        SecondSpriteRenderer.gameObject.layer   = SpriteRenderer.gameObject.layer;
        SecondSpriteRenderer.transform.parent   = SpriteRenderer.transform;
        SecondSpriteRenderer.transform.localPosition = Vector3.zero;
        SecondSpriteRenderer.transform.localScale    = Vector3.one;
        SecondSpriteRenderer.flipX              = SpriteRenderer.flipX;
        SecondSpriteRenderer.flipY              = SpriteRenderer.flipY;
        SecondSpriteRenderer.drawMode           = SpriteRenderer.drawMode;
        SecondSpriteRenderer.tileMode           = SpriteRenderer.tileMode;
        SecondSpriteRenderer.sprite             = SecondSprite;
        SecondSpriteRenderer.sortingLayerName   = SpriteSortingLayer;
        SecondSpriteRenderer.sortingOrder       = OrderInLayer;
        SecondSpriteRenderer.enabled            = false;
    }

    /// <summary>
    /// 切換指定Sprite淡入淡出
    /// </summary>
    /// <param name="group">指定的Sprit</param>
    /// <param name="toSecond">是否要轉換</param>
    public static void Switch(int group, bool toSecond)
    {
        // The group must already have a registered member, or the dictionary indexer throws.
        foreach (FadeBetweenSprites fadeSprite in StaticGroups[group])
        {
            fadeSprite.IsSecond = toSecond;
            fadeSprite.SpriteRenderer.enabled = true;
            fadeSprite.SecondSpriteRenderer.enabled = true;
        }

        TweenSharedAlpha tween = StaticNormalTweeners[group];
        if (tween != null)
        {
            // The callback runs on the component that owns the normal tween, which is the group's
            // first member, and that member's IsSecond was just set above.
            EventDelegate onfinished = new EventDelegate(tween.GetComponent<FadeBetweenSprites>().OnFadeComplete);
            tween.AddOnFinished(onfinished);
            tween.Play(toSecond);
        }

        TweenSharedAlpha tween1 = StaticSecondTweeners[group];
        if (tween1 != null)
        {
            tween1.Play(toSecond);
        }
    }

    private void OnDestroy()
    {
        // Destroying a member removes it from its group; the group's shared tables are cleared once it is empty.
        List<FadeBetweenSprites> members;
        // Nothing happens for a component that never registered, such as one without a
        // SecondSprite.
        if (!StaticGroups.TryGetValue(Group, out members) || !members.Remove(this)) return;
        if (members.Count > 0) return;
        StaticGroups.Remove(Group);
        StaticNormalMaterials.Remove(Group);
        StaticNormalTweeners.Remove(Group);
        StaticSecondMaterials.Remove(Group);
        StaticSecondTweeners.Remove(Group);
    }

    public void OnFadeComplete()
    {
        foreach (FadeBetweenSprites fadeSprite in StaticGroups[Group])
        {
            // The owner's IsSecond picks the layer for every member: after Switch(g, true), each
            // original renderer turns off and each child stays on.
            fadeSprite.SpriteRenderer.enabled = !this.IsSecond;
            fadeSprite.SecondSpriteRenderer.enabled = this.IsSecond;
        }
    }
}
