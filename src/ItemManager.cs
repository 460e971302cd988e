/*
 * Runs the four-slot item bar. ItemGet fills the first empty slot with the item's sprite and id.
 * In default mode it also steps the game screen back twice and shows the item enlarged. Presses go
 * through UseItem to SingleItemSelect, which cycles a slot through selected, enlarged and cleared,
 * recording it in item_state as Item<id>_use or Item<id>_up. pre_state remembers the last pressed
 * slot so that a repeated press advances the cycle.
 */
using UnityEngine;
using System.Collections.Generic;
using StageStat;

public class ItemManager : MonoBehaviour {
	
	public string item_state{get; set;}											///// ステート文字
	public bool itemup_flg{get; set;}											///// アイテムをアップしてるかどうか
	
	[SerializeField] GameManager GM;											///// ゲームマネージャー
	
	#region master functions

	void Start () {
		item_state = string.Empty;
		// Slots are disabled a moment after start so every slot begins empty.
		Invoke("ActiveFalse", 0.002f);
	}
	
	#endregion
	
	#region for menubar's UI master funcs
	
	private int pre_state;														///// 前のステートを保管・・・
	private int item_cnt;														///// アイテムカウント
	private int ItemSelectMode;													////// アイテムセレクトモード
	List<string> item_sprt = new List<string>();								////// リストスプライト
	
	[SerializeField] UISprite[] UseItemSprite = new UISprite[4];				////// アイテムスプライト
	[SerializeField] UISprite[] ItemUseFocus = new UISprite[4];					////// アイテムフォーカス
	
	/// <summary>
	/// Item id stored per slot; UseItemViewDisable matches on it and item_state is built from it.
	/// </summary>
	int[] box_state = new int[4];												//////　何番目のアイテムに入ったかを確認する
	
	public void Push1(){
		UseItem(1);
	}
	
	public void Push2() {
		UseItem(2);
	}
	
	public void Push3() {
		UseItem(3);
	}
	
	public void Push4() {
		UseItem(4);
	}
	
	public void Push5() {
		UseItem(5);
	}
	
	public void ItemGet(int num, string name, bool mode = true) {
		item_sprt.Add(name);
		item_cnt++;
		AudioController.Play("item_get");										////// 音を出す
		for(int i=0;i<UseItemSprite.Length;i++) {
			// Takes the first disabled slot; with all four full the item is still added to the
			// list and count but shown nowhere.
			if(UseItemSprite[i].enabled == false) {
				if(i<UseItemSprite.Length) {
					UseItemSprite[i].enabled = true;
					UseItemSprite[i].spriteName = name;							////// アイテムの写真をLoadするのに用いる
					box_state[i] = num;
					ItemResize(UseItemSprite[i]);								////// コリジョンを上げるのに使う感じだわ
					break;
				}
			}
		}
		if(mode) {	
			GM.BackBtnOnMouseDown(GM.BackBtnStr);								////// 後方に何個か送りたいわけだ
			GM.BackBtnOnMouseDown(GM.BackBtnStr);								////// の繰り返し、２枚送るだけど・・・	
			Debug.Log("name " + name);
			GM.UpScreen(name, "ItemItemUp");
		}
	}
	
	void ItemResize(UISprite item_sprt) {										////////アイテムリサイズする
		item_sprt.MakePixelPerfect ();
		
		float y = item_sprt.localSize.y;
		float x = item_sprt.localSize.x;
		
		// Fits the longer side to 64 while the aspect lock keeps proportions, then unlocks; e.g. a
		// 40x80 sprite becomes 32x64.
		if(y > x) {
			item_sprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
			item_sprt.height = 64;
			item_sprt.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		}else {
			item_sprt.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
			item_sprt.width = 64;
			item_sprt.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		}
		item_sprt.GetComponent<BoxCollider2D>().size = new Vector3(64, 67, 0);
	}
	
	public void UseItem(int UseItemNum) {
		// Only mode 0 is handled, and the field is never assigned here, so every press goes
		// through single selection.
		if(ItemSelectMode == 0) {
			SingleItemSelect(UseItemNum);
		}
	}
	
	void SingleItemSelect(int ItemFrame) {										//// ここがアイテムを選択するために使われる
		// Example: a first press on slot 2 selects it (Item<id>_use), pressing 2 again enlarges it
		// (_up), and a third press clears the focus and resets pre_state to 0.
		if(pre_state != ItemFrame) {											//// 前のステートと最新のステートを比較して処理する
			AudioController.Play("item_select");								//// 音を出す
			ItemSelectReset(ItemFrame);											//// ItemResetを行う
			ItemUseFocus[ItemFrame-1].spriteName = "tool_item_on";
			item_state = "Item" + box_state[ItemFrame-1] + "_use";
			pre_state = ItemFrame;
		}else if(item_state.Contains("_use")&&pre_state == ItemFrame&&GM.up_state == false){						//// アイテムでかい写真を出す！
			string spt_name = UseItemSprite[ItemFrame-1].GetAtlasSprite().name;
			GM.UpScreen(spt_name, "ItemUp");									//// アイテムをアップするように指令を出す。
			ItemSelectReset(ItemFrame);
			ItemUseFocus[ItemFrame-1].spriteName = "tool_item_on";
			item_state = "Item" + box_state[ItemFrame-1] + "_up";
			pre_state = ItemFrame;
		}else if(item_state.Contains("_up")&&pre_state == ItemFrame||GM.up_state == true){														//// ここでアイテムを消す
			AudioController.Play("item_select");								//// 音を出す
			ItemSelectReset(ItemFrame);											////　セレクトをリセットするだよ in ItemManager
			pre_state = 0;
		}
	}
	
	public void ItemSelectReset(int framenum) {									//// アイテムセレクトをリセットする
		item_state = string.Empty;												//// アイテムステート・・・
		for(int i=0;i<4;i++) {
			ItemUseFocus[i].spriteName = "tool_item_off";
		}
	}
	
	public void UseItemViewDisable(int num) {
		for(int i=0;i<4;i++) {
			if(box_state[i] == num) {
				ItemUseFocus[i].spriteName = "tool_item_off";
				UseItemSprite[i].enabled = false;
				item_state = string.Empty;
				pre_state = 0;
			}
		}
	}
	
	void ActiveFalse() {
		for(int i=0;i<UseItemSprite.Length;i++) {
			UseItemSprite[i].enabled = false;
		}
	}
	
	#endregion
}
