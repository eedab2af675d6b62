/*
 * Receives animation-event callbacks: Completed sends UnityAnimCompleted up the hierarchy with
 * this object, and the other two hide or show child Head/Eye.
 */
using UnityEngine;

public class cs_AnimationEvent : MonoBehaviour
{

	//關鍵影格傳出 接此function
	void Completed()
	{
		//關鍵影格傳出時 發送UnityAnimCompleted封包
		SendMessageUpwards("UnityAnimCompleted", gameObject);
	}
	
	
	public void onEnableObj()
	{
		GameObject gg = this.gameObject.transform.Find("Head/Eye").gameObject;
		gg.SetActive(false);
	}
	
	public void onShowObj()
	{
		GameObject gg = this.gameObject.transform.Find("Head/Eye").gameObject;
		gg.SetActive(true);
	}
}
