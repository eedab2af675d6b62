/*
 * Plays a water-splash burst with four droplet sprites found once under a holder object. Each Play
 * picks random start, middle and end points around the given object's local position. It then
 * shows each droplet at its start with zero scale and tweens it along a curve through the middle
 * to the end, while its scale rises to 1.2 and falls back to 0.
 */
using UnityEngine;
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

namespace EvlaTra.SplashBehavior
{
    public sealed class Splash
    {
        private GameObject[] _splashArray = new GameObject[4];
        private string[] _gObjName = new string[]{"splash_1","splash_2","splash_3","splash_4"};
        private PackedSprite[] _splashPsArray = new PackedSprite[4];
        /// <summary>
        /// Applied as the starting localScale, not as a position: zero x and y keep each droplet
        /// invisible until its tween grows it.
        /// </summary>
        private Vector3[] _initPos = new Vector3[]{
            new Vector3(0,0,-1),
            new Vector3(0,0,-1),
            new Vector3(0,0,-1),
            new Vector3(0,0,-1)
        };
        public Splash (GameObject parent)
        {
            for(int i = 0 ; i < _gObjName.Length; i++)
            {
                // The holder must have children splash_1 to splash_4, and each one is hidden until
                // Play.
                _splashArray[i] = parent.transform.Find(_gObjName[i]).gameObject;
                _splashPsArray[i] = _splashArray[i].GetComponent<PackedSprite>();
                _splashPsArray[i].Hide(true);
            }
        }
        
        public void Play(GameObject parent)
        {
            // These are local, not world, coordinates: the droplets keep their own parent and use
            // these numbers directly.
            Vector3 parentLcPos = parent.transform.localPosition;
            // Start points: droplets 0 and 1 begin 60 to 80 left of the object, droplets 2 and 3
            // the same distance right, at varied heights, and all one unit lower in z.
            Vector3[] splashLastVec = new Vector3[]{
                new Vector3(parentLcPos.x - UnityEngine.Random.Range(60f,80f) ,
                            parentLcPos.y - UnityEngine.Random.Range(50f,100f) ,
                            parentLcPos.z - 1 ),
                new Vector3(parentLcPos.x - UnityEngine.Random.Range(60f,80f) ,
                            parentLcPos.y - UnityEngine.Random.Range(0f,10f) ,
                            parentLcPos.z - 1 ),
                new Vector3(parentLcPos.x + UnityEngine.Random.Range(60f,80f) ,
                            parentLcPos.y - UnityEngine.Random.Range(0f,100f) ,
                            parentLcPos.z - 1 ),
                new Vector3(parentLcPos.x + UnityEngine.Random.Range(60f,80f) ,
                            parentLcPos.y + UnityEngine.Random.Range(20f,70f) ,
                            parentLcPos.z - 1 ) 
                };
                
            // End points move each droplet further out on its own side, by 60 to 100 units (40 to
            // 80 for the last), and lower it by 10 to 25.
            Vector3[] splashEndVec = new Vector3[]{
                new Vector3(splashLastVec[0].x - UnityEngine.Random.Range(60f,100f),
                            splashLastVec[0].y - 25 ,
                            parentLcPos.z - 1 ),
                new Vector3(splashLastVec[1].x - UnityEngine.Random.Range(60f,100f),
                            splashLastVec[1].y - 20 ,
                            parentLcPos.z - 1 ),
                new Vector3(splashLastVec[2].x + UnityEngine.Random.Range(60f,100f),
                            splashLastVec[2].y - 20 ,
                            parentLcPos.z - 1 ),
                new Vector3(splashLastVec[3].x + UnityEngine.Random.Range(40f,80f),
                            splashLastVec[3].y - 10 ,
                            parentLcPos.z - 1 )
            };
            
            // Middle x is halfway between start and end. For example, start x −70 and end x −150
            // give middle x −110, raised 1 to 3 above the start.
            Vector3[] splashMidVec = new Vector3[]{
                new Vector3(
                    splashLastVec[0].x - Mathf.Abs(splashLastVec[0].x - splashEndVec[0].x)*0.5f ,
                    splashLastVec[0].y + UnityEngine.Random.Range(1f , 3f) ,
                    parentLcPos.z - 1 ),
                    
                new Vector3(
                    splashLastVec[1].x - Mathf.Abs(splashLastVec[1].x - splashEndVec[1].x)*0.5f ,
                    splashLastVec[1].y + UnityEngine.Random.Range(1f , 3f) ,
                    parentLcPos.z - 1 ),
                    
                new Vector3(
                    splashLastVec[2].x + Mathf.Abs(splashLastVec[2].x - splashEndVec[2].x)*0.5f ,
                    splashLastVec[2].y + UnityEngine.Random.Range(1f , 3f) ,
                    parentLcPos.z - 1 ),
                    
                new Vector3(
                    splashLastVec[3].x + Mathf.Abs(splashLastVec[3].x - splashEndVec[3].x)*0.5f ,
                    splashLastVec[3].y + UnityEngine.Random.Range(1f , 3f) ,
                    parentLcPos.z - 1 )       
            };
            
            TweenParms[] splashTweenParm = new TweenParms[_splashArray.Length];
            for (int i = 0 ; i < _splashArray.Length ; i++)
            {
                // The path runs through the middle point to the end, and a random 0.1–0.3 second
                // delay keeps the droplets from moving in step.
                splashTweenParm[i] = new TweenParms()
                    .Prop("localPosition",
                            new PlugVector3Path(new Vector3[]{splashMidVec[i],splashEndVec[i]},false,PathType.Curved))
                    .Delay(UnityEngine.Random.Range(0.1f , 0.3f))
                    .Prop("localScale",new PlugVector3Path(new Vector3[]{
                                new Vector3(1.2f,1.2f,0),
                                new Vector3(0,0,0)},
                                false,
                                PathType.Curved));

            }
            
            for(int i = 0 ; i < _splashArray.Length ; i++)
            {
                _splashArray[i].transform.localPosition = splashLastVec[i];
                _splashArray[i].transform.localScale = _initPos[i];
                _splashPsArray[i].Hide(false);
                // Each tween lasts 0.5 seconds and ends with the droplet at scale 0.
                HOTween.To(_splashArray[i].transform , 0.5f , splashTweenParm[i]);
            }   
        }
    }
}
