/*
 * Empty HOTween/TweenMediator component whose Start does nothing.
 */
using UnityEngine;
 
 
//-- Example Scrīpt  --// 

[AddComponentMenu("HOTween/TweenMediator")] 
public class tween_mediator : MonoBehaviour {

	void Start () {
		
	}
	
}
