using UnityEngine;
using System.Collections;

/// <summary>
/// The requester arraylist has two param, accIDm , option
/// </summary>
public class List_club_request_handler : MonoBehaviour {
	public uint accID = 0;
	public int option = 0; // 0 ok, 1 refuse
	
	void OnClick(){
		Debug.LogWarning("click accid:" + accID);
		// The notification payload is ordered as accID first, then option.
		ArrayList args = new ArrayList(); 
		args.Add (accID); 
		args.Add (option);
		
		ClubSubject.Instance.SubjectNotify((int)ClubSubject.NotifyID.click_request_item , args ); 
		
	}
}
