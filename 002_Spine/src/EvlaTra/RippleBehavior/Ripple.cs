/*
 * Plays water-ripple animations with two ripple sprites that are found once under a holder and
 * then moved under whichever object needs them. A single ripple uses only the first sprite. A
 * double ripple tweens both sprites outward, then uses the supplied coroutine starter to run a
 * second, smaller wave after 1.4 seconds. Each tween's completion callback hides its sprite, and
 * the first wave's callbacks also put each sprite back at its anchor, reading sprite, object and
 * position from the callback's parameter array.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Core;

namespace EvlaTra.RippleBehavior
{
    /// <summary>
    /// The constructor needs a parent with ripple_1 and ripple_2 children, because it reads
    /// gameObject from each Find result.
    /// </summary>
    public sealed class Ripple
    {
        ///////////////////////////////////////////////////
        /// 宣告區
        ///////////////////////////////////////////////////
        // 跳躍水波事件
        private CoroutineDelegate _coroutineDel = null;
        
        // 漣漪物件陣列，漣漪物件的名稱陣列
        private GameObject[] _rippleArray = new GameObject[2];
        /// <summary>
        /// Parallel to _rippleArray index for index, so each sprite can be shown or hidden without
        /// another GetComponent call.
        /// </summary>
        private PackedSprite[] _ripplePsArray = new PackedSprite[2];
        private string[] _objName = new string[]{"ripple_1","ripple_2"};
        
        ///////////////////////////////////////////////////
        /// 建構式 : 初始化漣漪物件陣列
        ///////////////////////////////////////////////////
        public Ripple(GameObject parent, CoroutineDelegate coroutineDel)
        {
            for(int i= 0 ; i < _objName.Length; i++)
            {
                _rippleArray[i] = parent.transform.Find(_objName[i]).gameObject;
                _ripplePsArray[i] = _rippleArray[i].GetComponent<PackedSprite>();
                // Both ripples start hidden until a play method shows them.
                _ripplePsArray[i].Hide(true);
            }
            _coroutineDel = coroutineDel;
        }
        ///////////////////////////////////////////////////
        /// 執行水波動畫
        ///////////////////////////////////////////////////
        public void PlaySignleRipple(GameObject parent, Vector3 anchor)
        {
            // 將ripple放置到其他平台上
            _rippleArray[0].transform.parent = parent.transform;
            _rippleArray[0].transform.localPosition = anchor;
            // Zero scale lets the relative scale tween grow the ripple to 1.4 in x and y, while z
            // stays 0.
            _rippleArray[0].transform.localScale = new Vector3(0,0,0);
            
            _ripplePsArray[0].Hide(false);
            // Both props are relative, so the ripple drifts 40 units down from the anchor while it
            // grows. The completion parameters are captured after localPosition was set to the
            // anchor, so ResetLocPos returns the ripple there and hides it.
            TweenParms param = new TweenParms()
                .Prop("localPosition", new Vector3(0,-40,0), true) //x > 0 (RIGHT) , x < 0 (LEFT)
                .Prop("localScale", new Vector3(1.4f, 1.4f, 0), true)
                .Ease(EaseType.Linear)
                .OnComplete(ResetLocPos, new object[]{_ripplePsArray[0],_rippleArray[0],_rippleArray[0].transform.localPosition});
            HOTween.To(_rippleArray[0].transform , 1.2f , param);
        }
        
        ///////////////////////////////////////////////////
        /// 執行水波動畫
        ///////////////////////////////////////////////////
        public IEnumerator PlayDoubleRipple(GameObject parent, Vector3 anchor)
        {
            // 將ripple放置到其他平台上            
            for(int i = 0 ; i < _rippleArray.Length; i++)
            {
                // Reparenting takes the ripples off their original holder, and they stay under the
                // new parent after the animation.
                _rippleArray[i].transform.parent = parent.transform;
                _rippleArray[i].transform.localPosition = anchor;
                _rippleArray[i].transform.localScale = new Vector3(0,0,0);
                _ripplePsArray[i].Hide(false);
            }

            // The first ripple drifts 40 down and grows to 1.2, the second drifts 20 down and
            // grows to 0.8, both relative to the anchor, with the default ease since none is set.
            TweenParms[] param = new TweenParms[]{
                new TweenParms()
                    .Prop("localPosition", new Vector3(0,-40,0), true) //x > 0 (RIGHT) , x < 0 (LEFT)
                    .Prop("localScale", new Vector3(1.2f, 1.2f, 0), true)
                    .OnComplete(ResetLocPos, new object[]{_ripplePsArray[0],_rippleArray[0],_rippleArray[0].transform.localPosition}),
                new TweenParms()
                    .Prop("localPosition", new Vector3(0,-20,0), true) //x > 0 (RIGHT) , x < 0 (LEFT)
                    .Prop("localScale", new Vector3(0.8f, 0.8f, 0), true)
                    .OnComplete(ResetLocPos, new object[]{_ripplePsArray[1],_rippleArray[1],_rippleArray[1].transform.localPosition})
            };
            HOTween.To(_rippleArray[0].transform , 1.4f , param[0]);
            HOTween.To(_rippleArray[1].transform , 1.4f , param[1]);
            // The follow-up wave runs through the delegate because this method has no yield: it
            // does all its work when called and returns null.
            _coroutineDel(EndRippleProc());
            return null;
        }
        
        ///////////////////////////////////////////////////
        /// 最後一幀
        ///////////////////////////////////////////////////
        private IEnumerator EndRippleProc()
        {
            // Waits the same 1.4 seconds as the first wave's tweens, so the second wave starts
            // about when the first ends.
            yield return new WaitForSeconds(1.4f);
            for(int i = 0 ; i < _rippleArray.Length; i++)
            {
                _rippleArray[i].transform.localScale = new Vector3(0,0,0);
                // Hide(false) shows the sprites again after the first wave's callbacks hid them,
                // and zero scale makes them regrow from nothing.
                _ripplePsArray[i].Hide(false);            
            }
            // This wave passes only the sprite to HideObject, so positions are not restored when
            // it ends.
            TweenParms[] param = new TweenParms[]{
                new TweenParms()
                    .Prop("localPosition", new Vector3(0,-30,0), true) //x > 0 (RIGHT) , x < 0 (LEFT)
                    .Prop("localScale", new Vector3(0.8f, 0.8f, 0), true)
                    .OnComplete(HideObject, new object[]{_ripplePsArray[0]}),
                new TweenParms()
                    .Prop("localPosition", new Vector3(0,-10,0), true) //x > 0 (RIGHT) , x < 0 (LEFT)
                    .Prop("localScale", new Vector3(0.5f, 0.5f, 0), true)
                    .OnComplete(HideObject, new object[]{_ripplePsArray[1]})
            };
            HOTween.To(_rippleArray[0].transform , 1.4f , param[0]);
            HOTween.To(_rippleArray[1].transform , 1.4f , param[1]);
        }
        
        private void ResetLocPos(TweenEvent data)
        {
            // Expects the parameter array in the order sprite, object, original position; index 2
            // is unboxed as a Vector3.
            GameObject gObj = ((object[])data.parms)[1] as GameObject;
            Vector3 vecPos = (Vector3)((object[])data.parms)[2];
            gObj.transform.localPosition = vecPos;
            // 關閉元件
            HideObject(data);
        }
        
        private void HideObject(TweenEvent data)
        {
            PackedSprite ps = ((object[])data.parms)[0] as PackedSprite;
            // Does nothing if the first parameter is missing or is not a PackedSprite.
            if(ps != null)
            {
                ps.Hide(true);
            }
        }
        ///////////////////////////////////////////////////
        /// 委派事件
        ///////////////////////////////////////////////////
        public delegate Coroutine CoroutineDelegate(IEnumerator routine);
    }
}
