/*
 * Carries the current stage number across scenes and moves between them. The number is parsed from
 * the scene name after its first two characters, so a scene named st07 gives 7. StageSave records
 * it as progress and as the best stage. SceneMove loads the next scene according to a numeric
 * choice.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

	public int StageNo;													////ステージナンバー
	public bool TitleSetFlg;											////タイトルセットフラグ
	public bool SelectStageSetFlg;
	GameObject AdIcon1;
	GameObject AdIcon2;
	GameObject AdEscapeIcon;
	AdWebViewMenu HintObj;
	AdManager AM;
	
	void Awake() {
		DontDestroyOnLoad(this);
		StageNo = int.Parse(Application.loadedLevelName.Substring(2));
		Debug.Log("StageNo===" + StageNo);
	}

	void Start () {
	}
	
	void StageSave() {													////ステージの内容を保存する
		PlayerPrefs.SetInt ("StageNo", StageNo);
		PlayerPrefs.SetInt ("StageNo" + StageNo, StageNo);
		if (!PlayerPrefs.HasKey ("MyScore") || (StageNo > PlayerPrefs.GetInt ("MyScore"))){
			PlayerPrefs.SetInt ("MyScore",StageNo);
		}
		Debug.Log ("StageNo" + StageNo);
		PlayerPrefs.SetString("ClearStage"+ StageNo,"Clear");
		Debug.Log ("StageNo" + StageNo + "ClearStage" + PlayerPrefs.GetString("ClearStage"+ StageNo));
	}
	
	void SceneMove(int ClearNum) {										////最後に現在のステージに応じて次のステージに移行する時に呼ばれる
		if(ClearNum == 1) {
			// Stage names are zero-padded to two digits: stage 7 reloads st07 and stage 12 reloads
			// st12.
			if(StageNo < 10) {
				Application.LoadLevel ("st0" + StageNo);
			}else {
				Application.LoadLevel ("st" + StageNo);
			}
		}
		
		if(ClearNum == 2) {
			// Stage 25 is the last and leads to the ending; otherwise stage 8 goes to st09 and
			// stage 9 to st10.
			if(StageNo == 25) {
				Application.LoadLevel("HappyEnd");	
			}else if(StageNo < 9) {
				Application.LoadLevel ("st0" + (StageNo+1));
			}else {
				Application.LoadLevel ("st" + (StageNo+1));
			}
		}
		
		if(ClearNum == 3) {
			Application.LoadLevel ("StageSelect");
		}
		if(ClearNum == 4) {
			Application.LoadLevel("Result");
		}
		if(ClearNum == 5) {
			Application.LoadLevel ("Title");
		}
	}
	
	void TitleSet() {													////タイトルセット
		TitleSetFlg = true;
	}
	
	void StageSelectSet() {												////ステージセレセクトセット
		SelectStageSetFlg = true;
	}
	
	void StageMove(string which) {
		Destroy(this);	
	}
}
