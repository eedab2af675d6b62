/*
 * Drives a looping snowfall. Ten copies of a snowflake template are spread across the top of a
 * parent of the given width and height, and each copy gets its own random zig-zag falling path.
 * All tweens are created paused; Play starts all ten, and Reset rewinds and pauses them, while
 * between those calls the tweens loop without end.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace EvlaTra.SnowflakeBehavior
{
    public sealed class Snowflake
    {
        private TweenParms[] _param = null;
        private GameObject[] _snowflakeArray = new GameObject[10];
        private string _name = "snowflake";
        private Tweener[] _tweenerArray = new Tweener[10];
        
        public Snowflake(GameObject parent, float width, float height)
        {
            // The template child is only cloned here, never moved or hidden.
            GameObject snowflakeGobj = parent.transform.Find(_name).gameObject;
            float Yoffset = height * 0.5f;
            float Xoffset = width * 0.5f;
            // Half the width split into sixths; for example, width 600 gives Xoffset 300 and steps
            // of 50.
            float splitXoffset = Xoffset / 6.00f;
            for(int i = 1; i <= _snowflakeArray.Length; i++)
            {
                _snowflakeArray[i-1] = GameObject.Instantiate(snowflakeGobj) as GameObject;
                _snowflakeArray[i-1].transform.parent = parent.transform;
                _snowflakeArray[i-1].transform.localScale = new Vector3(1.5f,1.5f,1.5f);
                // With steps of 50, flakes 1–5 sit at x 50 to 250 and flakes 6–10 at (5 - i) × 50,
                // which is x −50 to −250, mirroring the row around the centre. All flakes sit 15
                // above the top edge at z −5.
                if(i <= 5)
                {
                    Vector3 localPos = new Vector3(
                                    i * splitXoffset,
                                    Yoffset + 15,
                                    -5);
                    _snowflakeArray[i-1].transform.localPosition = localPos;
                }
                else // 6 7 8 9 10
                {
                    Vector3 localPos = new Vector3(
                                    (5 - i) * splitXoffset,
                                    Yoffset + 15,
                                    -5);
                    _snowflakeArray[i-1].transform.localPosition = localPos;
                }
            }
            CreateTweenParam();
            CreateTweener();
        }
        
        private void CreateTweenParam()
        {
            _param = new TweenParms[_snowflakeArray.Length];
            
            Vector3[] firstVec = new Vector3[_snowflakeArray.Length];
            Vector3[] secondVec = new Vector3[_snowflakeArray.Length];
            Vector3[] thirdVec = new Vector3[_snowflakeArray.Length];
            Vector3[] fourthVec = new Vector3[_snowflakeArray.Length];
            
            for(int i = 0 ; i < _snowflakeArray.Length ; i++)
            {
                // Integer Random.Range excludes its maximum, so the sideways offset runs from −50
                // to 49 and each drop from 200 to 219.
                Vector3 _snowflakeVec = _snowflakeArray[i].transform.localPosition;
                firstVec[i] = new Vector3(
                    _snowflakeVec.x + UnityEngine.Random.Range(-50,50) ,
                    _snowflakeVec.y - UnityEngine.Random.Range(200,220) ,
                    -5
                    );

                // Each next point mirrors the previous offset to the other side of the start x,
                // giving a zig-zag. For example, start x 100 with first x 130 gives 70, then 130,
                // then 70; an offset of 0 keeps every point at the start x.
                if(firstVec[i].x > _snowflakeVec.x)
                {
                    secondVec[i] = new Vector3(
                        _snowflakeVec.x - Mathf.Abs(firstVec[i].x - _snowflakeVec.x),
                        firstVec[i].y - UnityEngine.Random.Range(200,220) ,
                        firstVec[i].z
                        );
                }else{
                    secondVec[i] = new Vector3(
                        _snowflakeVec.x + Mathf.Abs(firstVec[i].x - _snowflakeVec.x),
                        firstVec[i].y - UnityEngine.Random.Range(200,220) ,
                        firstVec[i].z
                        );
                }
                
                if(secondVec[i].x > _snowflakeVec.x)
                {
                    thirdVec[i] = new Vector3(
                        _snowflakeVec.x - Mathf.Abs(secondVec[i].x - _snowflakeVec.x),
                        secondVec[i].y - UnityEngine.Random.Range(200,220) ,
                        firstVec[i].z
                        );
                }else{
                    thirdVec[i] = new Vector3(
                        _snowflakeVec.x + Mathf.Abs(secondVec[i].x - _snowflakeVec.x),
                        secondVec[i].y - UnityEngine.Random.Range(200,220) ,
                        firstVec[i].z
                        );
                }
                
                if(thirdVec[i].x > _snowflakeVec.x)
                {
                    fourthVec[i] = new Vector3(
                        _snowflakeVec.x - Mathf.Abs(thirdVec[i].x - _snowflakeVec.x),
                        thirdVec[i].y - UnityEngine.Random.Range(200,220) ,
                        firstVec[i].z
                        );
                }else{
                    fourthVec[i] = new Vector3(
                        _snowflakeVec.x + Mathf.Abs(thirdVec[i].x - _snowflakeVec.x),
                        thirdVec[i].y - UnityEngine.Random.Range(200,220) ,
                        firstVec[i].z
                        );
                }
                
                // Curved path through the four points, with a random 1–5 second delay and endless
                // restart loops. The absolute scale prop shrinks each flake from 1.5 to 0 over the
                // same run.
                _param[i] = new TweenParms()
                    .Prop("localPosition",
                            new PlugVector3Path(
                                new Vector3[]{firstVec[i],secondVec[i],thirdVec[i],fourthVec[i]},false,PathType.Curved
                            ))
                    .Delay(UnityEngine.Random.Range(1f , 5f))
                    .Loops(-1,LoopType.Restart)
                    .Prop("localScale",new Vector3(0,0,0),false);
            }
        }
        
        private void CreateTweener()
        {
            for(int i = 0 ; i < _snowflakeArray.Length ; i++)
            {
                // Each run lasts 15 seconds, and pausing right after creation keeps the flakes
                // still until Play.
                _tweenerArray[i] = HOTween.To(_snowflakeArray[i].transform , 15 , _param[i]);
                _tweenerArray[i].Pause();
            }
        }
        
        public void Play()
        {
            for(int i=0 ; i < _snowflakeArray.Length ; i++)
            {
                _tweenerArray[i].Play();
            }
        
        }
        
        public void Reset()
        {
            for(int i=0 ; i < _snowflakeArray.Length ; i++)
            {
                // Restart rewinds the tween and plays it, so the Pause right after holds it at the
                // start.
                _tweenerArray[i].Restart();
                _tweenerArray[i].Pause();                
            }
        }
        
    }
}
