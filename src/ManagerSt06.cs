/*
 * Runs one stage's puzzles by overriding base-class hooks. StageStart sets a four-press code and
 * starts a delayed coroutine that first plays the door sparkle. UpScreenGimmic reacts to the names
 * of tapped objects, BgAction replays sparkles for hints not yet found, and Bed_Cover decides
 * whether the first item can be tapped. The flags in the serialized structs (door opened,
 * timetable seen, item taken) are the shared state that decides whether sparkles restart. Code
 * entry adds up over several taps: each input tap records a digit and counts up, and only the tap
 * that reaches the maximum checks the answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * st06専用のマネージャクラス
 */
public class ManagerSt06 : GameManager {
	//電話をかける
	[System.Serializable]
	public struct Question01 {
		public tk2dSprite item1;//ダミー
		public tk2dSprite dummy;//取得後のアイテム
		public bool item1_get{ get; set; }
	}
	public Question01 quest01;

	//ドア開け
	[System.Serializable]
	public struct Hint01 {
		public Animation	sparkle_anim;//見つけてほしいところ用のアニメーション
		public tk2dSprite[]	sparkle;//見つけてほしいところ用
		public tk2dSprite	sprt;
		public bool door2_move{ get; set; }
	}
	public Hint01 hint01;

	//暦を見る
	[System.Serializable]
	public struct Hint02 {
		public Animation	sparkle_anim;//見つけてほしいところ用のアニメーション
		public tk2dSprite[]	sparkle;//見つけてほしいところ用
		public bool timetable_see{ get; set; }
	}
	public Hint02 hint02;

	static Dictionary<string, int> jr = null;
	
	protected override void StageStart(){
		// One attempt is four presses; UpScreenGimmic compares input.cnt against this value.
		input.max = 4;
		BtnInit();
		StartCoroutine("_Start");
	}
	IEnumerator _Start(){		
		// The door sparkle first plays 3.5 seconds after the stage starts.
		yield return new WaitForSeconds(3.5f);		
		hint01.sparkle_anim.Play("Sparkle");
		input.failed = "dark";
		StopCoroutine("_Start");
	}
		
	protected override void UpScreenGimmic(string Name){
		base.UpScreenGimmic(Name);
		
		switch(Name){
		case "Bg01_Door02":		
			hint01.sparkle_anim.Stop("Sparkle");
			hint01.sparkle[0].renderer.enabled = false;
			hint01.sparkle[1].renderer.enabled = false;	
			hint01.door2_move = true;
			break;
			
		case "Up_Blood":
			// The blood tap only combines items when Item1 is in item_state: it hides item views 1
			// and 2, grants item 3 in their place, and replaces the pickup sound with the scissors
			// sound.
			if(IM.item_state.Contains("Item1")){
				IM.UseItemViewDisable(1);
				IM.UseItemViewDisable(2);
				IM.ItemGet(3, "st06_item_blood02", true);
				AudioController.Stop("item_get");			
				AudioController.Play("st06_scissors");			
			}
			break;
			
		case "Item1":
			quest01.item1_get = true;
			break;
			
		case "Item2":
			quest01.dummy.renderer.enabled = false;
			break;		
			
		case "Bg04_Timetable":		
			hint02.sparkle_anim.Stop("Sparkle");
			hint02.sparkle[0].renderer.enabled = false;
			hint02.sparkle[1].renderer.enabled = false;	
			hint02.timetable_see = true;
			break;
		case "St06_Hint":
			if(IM.item_state.Contains("Item3")){
				AudioController.Play("st06_water");			
				hint01.sprt.SetSprite("st06_hint02");
				IM.UseItemViewDisable(3);	
			}
			break;
		}
		
		
		if(Name.Contains("St06_Input_0")){
			AudioController.Play("st06_wood");			
			int No;			
			// Removing the prefix turns "St06_Input_03" into 3; if the rest is not a number,
			// TryParse leaves No at 0.
			int.TryParse(Name.Replace("St06_Input_0", System.String.Empty), out No);
			BtnInput(No);			

			input.cnt++;
			// The check runs only when the count equals the max exactly, so with max 4 the fourth
			// press compares the entered sequence with "1201" and starts StageClear only on
			// "clear".
			if(input.cnt == input.max){
				string result = BtnCheck("1201");						
						if(result == "clear"){							
							StartCoroutine(StageClear());	
						}
			}
		}
	}

	protected override void BackBtnAction(){
		base.BackBtnAction();		
	}	

	
	protected override void BgAction(int num){
		base.BgAction(num);
		// Background 1 restarts the door sparkle and background 4 the timetable sparkle, each only
		// until its hint has been tapped.
		if(num == 1 && hint01.door2_move == false){
			hint01.sparkle_anim.Play("Sparkle");
		}
		
		if(num == 4 && hint02.timetable_see == false){
			hint02.sparkle_anim.Play("Sparkle");
		}
	}	
	
	protected override void Bed_Cover(){
		base.Bed_Cover();
		// The item's collider follows the bed cover only while the item has not been taken; after
		// pickup it is left as it is.
		if(com.cover_tgl && !quest01.item1_get){//ベットカバーをつけたとき、まだアイテムを手に入れていなかったら
			quest01.item1.collider.enabled = true;			
		}else if(!com.cover_tgl && !quest01.item1_get){//つけていなかったら
			quest01.item1.collider.enabled = false;
		}
	}	
}
