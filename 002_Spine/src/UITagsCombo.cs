/*
 * Runs a tab group in which each Combo pairs selected and deselected button images, extra objects
 * for either case, and a page. SetPage gives the entry at the index its selected look and page,
 * and gives every other entry its deselected look. A click on either button of an entry makes that
 * entry current.
 */
using UnityEngine;

/// <summary>
/// 非常簡單, 就是多個按鈕, 內容代換的功能, 初始化時請一定要給他 Nowpage 喔~
/// 還有 combo, 要放所有 Combo 內的物件, 會一起隱藏啟動~
/// 特性:
/// 1. 支援按鈕的 選取 與 未選取 圖片顯示
/// 2. 支援設定其他 選取的時候 要啟動的其他物件
/// 3. 支援設定其他 沒選取的時候 要啟動的其他物件
/// </summary>
public class UITagsCombo : MonoBehaviour {
	public int nowpage;	//記錄現在選的page.要給他預設值

	[System.Serializable]
	public class Combo {
		public GameObject SelectedBtn; //選取物件
		public GameObject DeselectBtn; //未選取物件
		public GameObject[] OtherSelected; //選取時啟動的其他物件
		public GameObject[] OtherDeselect; //未選取時啟動的其他物件
		public GameObject Page; //頁面物件
	}
	public Combo[] combo;	//元組設定

	void Start(){
		SetPage(nowpage);
	}

	protected bool OnFenmeRelForwardMessage(aNguiEvent e)
	{
		// Events other than clicks return false. Any click returns true, whether or not it matched
		// a button.
		if(e.evnetType != NguiEventType.onClick) return false;

		for(int i = 0; i<combo.Length;i++){
			if(e.fromGameObj == combo[i].SelectedBtn ||
			   e.fromGameObj == combo[i].DeselectBtn){
				nowpage = i;
				SetPage(nowpage);
				break;
			}
		}
		return true;
	}


	void SetPage(int page){
		for(int i = 0; i<combo.Length;i++){
			if(i==page){
				//圖片切換
				if(combo[i].SelectedBtn!=combo[i].DeselectBtn){
					combo[i].SelectedBtn.SetActive(true);
					combo[i].DeselectBtn.SetActive(false);
				}
				for(int j=0;j<combo[i].OtherSelected.Length;j++){
					combo[i].OtherSelected[j].SetActive(true);
				}
				for(int j=0;j<combo[i].OtherDeselect.Length;j++){
					combo[i].OtherDeselect[j].SetActive(false);
				}
				combo[i].Page.SetActive(true);
			}else{
				//圖片切換
				if(combo[i].SelectedBtn!=combo[i].DeselectBtn){
					combo[i].SelectedBtn.SetActive(false);
					combo[i].DeselectBtn.SetActive(true);
				}
				for(int j=0;j<combo[i].OtherSelected.Length;j++){
					combo[i].OtherSelected[j].SetActive(false);
				}
				for(int j=0;j<combo[i].OtherDeselect.Length;j++){
					combo[i].OtherDeselect[j].SetActive(true);
				}
				combo[i].Page.SetActive(false);
			}
		}
	}
	//以下處理物件該如何啟動
	public void SetActive(bool isActive)
	{
		for (int i = 0; i < combo.Length; i++) {
			combo[i].Page.SetActive(isActive);
		}
		// All pages are switched together first; on activation SetPage then hides every page
		// except the current one.
		if(isActive) SetPage(nowpage);
	}

}
