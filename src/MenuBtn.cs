/*
 * Leaves the current scene after a one-second delay. HomeBtnGo heads for the title and SelectBtnGo
 * for stage select, and both destroy the root Master object first.
 */
using UnityEngine;
using System.Collections;

public class MenuBtn : MonoBehaviour {	////// 戻るボタンとタイトルへ戻るボタンとステージ選択へ戻るボタン

	void Start () {
		
	}

	void Update () {
		
	}
	
	public GameObject HomeBtn;
	public GameObject SelectBtn;
	
	IEnumerator HomeBtnGo () {
		yield return new WaitForSeconds(1);
		menumove(true);
	}
	
	IEnumerator SelectBtnGo () {
		yield return new WaitForSeconds(1);
		menumove(false);
	}
	
	void menumove(bool HomeBtnflg) {	////コレクションからはタイトルに戻る、ゲーム画面キャラセレクトからはゲーム画面、キャラセレクトに戻る
		Destroy(GameObject.Find(("/Master")));
		// From the Collection scene both buttons go to the title; elsewhere the ad icon is told to
		// remove itself before loading.
		if(Application.loadedLevelName == "Collection") {
			Application.LoadLevel("Title");
		}else {
			GameObject.Find("AdWebViewIcon").SendMessage("iconDestory");
			if(HomeBtnflg == true) {
				Application.LoadLevel("Title");	
			}else if(HomeBtnflg == false){
				Application.LoadLevel("StageSelect");
			}
		}
	}
	
	void Gohomesean() {	////Ver1.1以降
		Application.LoadLevel("Title");
	}
}
