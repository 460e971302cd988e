/*
 * Plays character dialogue from three text tables. SelectEvent picks an entry by name from the
 * stage, common or item table. TextChange then shows line text_cnt, placing the label by the
 * line's position and asking the character manager to show the speaker. If the next line's
 * character is End, the close button appears and the counter resets; otherwise the tap button
 * appears. SetAction returns the event string of the current line.
 */
using UnityEngine;

public class SerifuManager : MonoBehaviour {
	
	[SerializeField] GameManager GM;											///// ゲームマネージャー
	[SerializeField] CharacterManager CM;										////　キャラマネージャー
	[SerializeField] UILabel serifu_label;										///// おじさんの発言が書かれるラベル
	[SerializeField] GameObject btn_tap;										///// タップボタン
	[SerializeField] GameObject upscreen_close;									///// アップスクリーンを閉じるボタン
	
	[SerializeField] TextSetting cmn;											///// 共通発言スクリプタブル
	[SerializeField] TextSetting item;											///// アイテム発言スクリプタブル
	[SerializeField] TextSetting stage;											///// ステージ発言スクリプタブル
	
	//// こういった形で頭に書くの非常に大事・・・ここからVer1.5つまり２章に突入する
	TextSetting.Data data;														///// 発言データ格納
	public int text_cnt;														///// 現在のテキスト何番目を読んでるか
	
	public void SelectEvent(string name, string mode = "stage"){
		if(mode == "stage") {
			// Scans the whole table, so with duplicate names the last match wins; with no match
			// the previous entry stays selected.
			for(int i=0;i<stage.data.Length;i++){
				if(stage.data[i].name == name){
					data = stage.data[i];
				}
			}
		}else if(mode == "cmn"){
			for(int i=0;i<cmn.data.Length;i++){
				if(cmn.data[i].name == name){
					data = cmn.data[i];
				}
			}
		}else if(mode == "item"){
			for(int i=0;i<item.data.Length;i++){
				if(item.data[i].name == name){
					data = item.data[i];
				}
			}
		}
	}
	
	public void TextChange(int num = 0) {										//// テキストチェンジする
		btn_tap.SetActive(false); 												//// 一回発言が終わったらタップボタンは消える
		upscreen_close.SetActive(false);										//// 一回発言が終わったらクローズも消す
		if(num != 0) {
			text_cnt = num;
		}else {
			text_cnt = 0;
		}
		// Looks one line ahead, so each entry must end with an End line or this index runs past
		// the data.
		if(data.param[text_cnt+1].chara.ToString() == "End") {					//// 現在読んでるところから、次の文を caranme-EndのEnd・・・下を見てね
			btn_tap.SetActive(false);											//// 最後だったらタップボタンは消えてアップスクリーンクローズを表示
			Invoke ("InvokeCloseShow",0.001f);
			TextProcessing(text_cnt);											//// テキスト処理
			// After the last line the counter is reset, so SetAction then reads the first line's
			// event.
			text_cnt = 0;
		}else {
			Invoke ("InvokeTapShow", 0.001f);									//// 一回発言が終わったら表示	
			upscreen_close.SetActive(false);
			TextProcessing(text_cnt);											//// まだ続いてたら、２行目以降・・・
		}
	}
	
	void InvokeTapShow() {														//// タップボタンを表示する
		btn_tap.SetActive(true);
	}
	
	void InvokeCloseShow() {													//// アップスクリーンを閉じるボタン表示
		upscreen_close.SetActive (true);
	}
	
	void TextProcessing(int num) {												//// テキスト処理
		
		// ポジション情報
		string pos = data.param[num].pos.ToString();
		
		// キャラネーム
		string cn = data.param[num].chara.ToString();
		
		// position initalize
		if(pos == "Left") {
			// Anchor offsets narrow the label from one side for the Left and Right positions and
			// from both sides for Center.
			serifu_label.leftAnchor.absolute = 152;
			serifu_label.rightAnchor.absolute = 0;
			serifu_label.ResetAndUpdateAnchors();
			serifu_label.pivot = UIWidget.Pivot.TopLeft;
		}else if(pos == "Right") {
			serifu_label.leftAnchor.absolute = 11;
			serifu_label.rightAnchor.absolute = -141;
			serifu_label.ResetAndUpdateAnchors();
			serifu_label.pivot = UIWidget.Pivot.TopLeft;
		}else if(pos == "Center") {
			serifu_label.leftAnchor.absolute = 76;
			serifu_label.rightAnchor.absolute = -76;
			serifu_label.ResetAndUpdateAnchors();
			serifu_label.pivot = UIWidget.Pivot.Top;
		}
		
		// Event lines change neither the label nor text_cnt, so the speaker and text stay as they
		// were.
		if(cn != "Event") {														//// caranmeがEventでなければ・・・
			CM.CharaOn(cn, pos);												//// logの文を読む
			serifu_label.text = data.param[num].text;							//// テキストをラベルに代入
			text_cnt++;															//// ヒアリングカウント　・・・
		}
	}
	
	public string SetAction() {													//// アクション取得・・・
		return data.param[text_cnt].eve;
	}
}
