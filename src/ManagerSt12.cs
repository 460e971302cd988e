/*
 * Runs a letter-feeding puzzle. Opening the box grants four letter items. Each tap on the post
 * takes the first of Item1 to Item4 found in item_state and appends that letter's number to
 * input_num. After the fourth letter the string is compared with "2413": a match opens the post,
 * and a mismatch shows a reaction sprite, gives back all four letters and clears the entry for
 * another try. box_up tracks the box close-up so the back button returns to the tower screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * st12専用のマネージャクラス
 */
public class ManagerSt12 : GameManager {
	//文字に気付く
	[System.Serializable]
	public struct Question01 {
		public tk2dSprite st12_box;
		public bool box_up{ get; set; }
		public string input_num{ get; set; }
		public int input_cnt{ get; set; }	
		public Animation post_anim;//いつものアニメーション
		public GameObject post_top;//開いた状態のポスト
		public tk2dSprite st12_post01;//入力するポスト
	}	
	public Question01 quest01;
	
	[System.Serializable]
	public struct Hint01 {
		public Animation	sparkle_anim;//見つけてほしいところ用のアニメーション
		public tk2dSprite[]	sparkle;//見つけてほしいところ用
		public bool item_get{ get; set; }
	}
	public Hint01 hint01;
	static Dictionary<string, int> jx = null;
	
	protected override void StageStart(){		
		StartCoroutine("_Start");
	}
	IEnumerator _Start(){		
		yield return new WaitForSeconds(3.5f);		
		StopCoroutine("_Start");
	}
		
	protected override void UpScreenGimmic(string Name){
		base.UpScreenGimmic(Name);
		
		switch(Name){				
		case "St12_Box":
			UpScreenChange("St12_Box", "non");
			// box_up makes BackBtnAction return to "Bg05_Tower02" rather than the plain
			// background.
			quest01.box_up = true;
			break;
			
		case "Up_Box":
			GimmicLetters();
			hint01.item_get = true;			
			hint01.sparkle_anim.Stop("Sparkle");
			hint01.sparkle[0].renderer.enabled = false;
			hint01.sparkle[1].renderer.enabled = false;	
			break;

		case "St12_Post01":
			StartCoroutine("GimmicPost");
			break;
			
		case "StageClear":
			StartCoroutine(StageClear());
			break;
		}
	}
	
	protected override void BackBtnAction(){
		base.BackBtnAction();
		if(quest01.box_up){
			UpScreen("Bg05_Tower02", "Upscreen");
			quest01.box_up = false;
		}
	}
		
	protected override void BgAction(int num){
		base.BgAction(num);
		
		if(num != 5 && hint01.item_get == false){
			hint01.sparkle_anim.Stop("Sparkle");
		}else if(num == 5 && hint01.item_get == false){
			hint01.sparkle_anim.Play("Sparkle");
		}
	}
	
	void GimmicLetters () {
		IM.ItemGet(1, "st12_item_letter01", false);
		IM.ItemGet(2, "st12_item_letter02", false);
		IM.ItemGet(3, "st12_item_letter03", false);
		IM.ItemGet(4, "st12_item_letter04", false);
		UpScreenChange("St12_Letters", "non");
		// The letters screen replaces the box close-up, so box_up is cleared; the box collider
		// goes off so the letters are granted only once.
		quest01.box_up = false;
		quest01.st12_box.collider.enabled = false;
	}
	
	IEnumerator GimmicPost () {	
		if(IM.item_state.Contains("Item1")){
			AudioController.Play("st12_eat");
			IM.UseItemViewDisable(1);				
			// input_num starts as null and C# concatenation treats null as empty, so the first
			// letter gives "1"; feeding letters 2, 4, 1 and 3 builds "2413". If no letter is
			// found, nothing is added but the post still animates.
			quest01.input_cnt++;		
			quest01.input_num = quest01.input_num+"1";	
		}else if(IM.item_state.Contains("Item2")){
			AudioController.Play("st12_eat");
			IM.UseItemViewDisable(2);			
			quest01.input_cnt++;
			quest01.input_num = quest01.input_num+"2";
		}else if(IM.item_state.Contains("Item3")){
			AudioController.Play("st12_eat");
			IM.UseItemViewDisable(3);				
			quest01.input_cnt++;
			quest01.input_num = quest01.input_num+"3";	
		}else if(IM.item_state.Contains("Item4")){
			AudioController.Play("st12_eat");
			IM.UseItemViewDisable(4);				
			quest01.input_cnt++;
			quest01.input_num = quest01.input_num+"4";	
		}	
		
		quest01.post_anim.Play("St12_Post");
		yield return new WaitForSeconds(1.5f);
		
		// The answer is compared only on the fourth letter; before that, the post just plays its
		// animation.
		if(quest01.input_cnt == 4){			
			tool.menu.collider2D.enabled = false;
			tool.upscreen_close.SetActive(true);		
			yield return new WaitForSeconds(0.5f);
			if(quest01.input_num == "2413"){	//入力した数値が合っていたら
				AudioController.Play("bg03_garbage");
				quest01.st12_post01.collider.enabled = false;		
				quest01.post_top.SetActive(true);				
			}else{	//間違えていたら
				AudioController.Play("st12_haku");				
				quest01.st12_post01.renderer.enabled = true;		
				// Giving back all four letters and resetting the count and string starts a fresh
				// attempt; the reaction sprite hides after two more seconds.
				IM.ItemGet(1, "st12_item_letter01", false);
				IM.ItemGet(2, "st12_item_letter02", false);
				IM.ItemGet(3, "st12_item_letter03", false);
				IM.ItemGet(4, "st12_item_letter04", false);
				quest01.input_cnt = 0;
				quest01.input_num = string.Empty;	
								
				yield return new WaitForSeconds(2);
				quest01.st12_post01.renderer.enabled = false;							
			}					
		}		
	}
}
