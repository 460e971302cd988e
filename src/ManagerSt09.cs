/*
 * Runs a stage where item 1 lights a candle, a four-slot pose dial opens a box, and tapping the
 * opened box clears the stage. Each dial tap cycles one slot through the values 0 to 2, showing a
 * hand sprite for slots 0 and 1 and a leg sprite for slots 2 and 3, and ToggleCheck tests the
 * combination after every tap. On a match the dial colliders are turned off and GimmicOpen plays a
 * three-second opening, then makes the box tappable and starts its sparkle. BgAction keeps each
 * hint sparkle on its own background (3 for the item, 5 for the candle) until that step is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/**
 * st09専用のマネージャクラス
 */
public class ManagerSt09 : GameManager {
	//ろうそくを持ってくる
	[System.Serializable]
	public struct Hint01 {
		public Animation	sparkle_anim;//見つけてほしいところ用のアニメーション
		public tk2dSprite[]	sparkle;//見つけてほしいところ用
		public bool item_get{ get; set; }
	}
	public Hint01 hint01;

	//ろうそくに灯り
	[System.Serializable]
	public struct Hint02 {
		public tk2dSprite candle;
		public tk2dSprite sprt;		
		public Animation	sparkle_anim;//見つけてほしいところ用のアニメーション
		public tk2dSprite[]	sparkle;//見つけてほしいところ用
		public bool tap_flg{ get; set; }
	}
	public Hint02 hint02;

	//箱を開ける
	[System.Serializable]
	public struct Question01 {
		public tk2dSprite bed_cover;
		public GameObject open;
		public tk2dSprite open_dummy;
		public Animation open_anim;	
		public Animation sparkle_anim;	
		public tk2dSprite[] sparkle;		
		public tk2dUIMask mask;
	}	
	public Question01 quest01;
	
	static Dictionary<string, int> ju = null;
	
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
		case "Item1":
			hint01.item_get = true;			
			hint01.sparkle_anim.Stop("Sparkle");
			hint01.sparkle[0].renderer.enabled = false;
			hint01.sparkle[1].renderer.enabled = false;	
			break;
			
		case "St09_Candle":
			if(IM.item_state.Contains("Item1")){
				AudioController.Play("st09_match");				
				IM.UseItemViewDisable(1);	
				// Lighting happens once: the candle collider goes off, the lit sprite shows, and
				// tap_flg stops BgAction from restarting the candle sparkle.
				hint02.candle.collider.enabled = false;
				hint02.sprt.renderer.enabled = true;				
				hint02.sparkle_anim.Stop("Sparkle");
				hint02.sparkle[0].renderer.enabled = false;
				hint02.sparkle[1].renderer.enabled = false;	
				hint02.tap_flg = true;
			}
			break;
			
		case "Bed_Cover":				
			// Tapping the bed cover disables it and hides the mask; BackBtnAction turns both back
			// on when cover_tgl is false.
			quest01.bed_cover.collider.enabled = false;
			quest01.mask.renderer.enabled = false;				
			break;
			
		case "St09_Open":					
			quest01.sparkle_anim.Stop("Sparkle");
			quest01.sparkle[0].renderer.enabled = false;
			quest01.sparkle[1].renderer.enabled = false;	
			// Tapping the opened box is the last step: it ends the box sparkle and starts the
			// clear.
			StartCoroutine("StageClear");			
			break;
		}
		
		if(Name.Contains("St09_Input_0")){
			AudioController.Play("btn_input");
			int No;
			int.TryParse(Name.Replace("St09_Input_0", System.String.Empty), out No);			
			// Names are one-based, so "St09_Input_03" toggles slot 2.
			BtnToggle(No - 1);
		}
	}
	
	protected override void BackBtnAction(){
		base.BackBtnAction();
		if(com.cover_tgl == false){
			quest01.bed_cover.collider.enabled = true;
			quest01.mask.renderer.enabled = true;
		}
	}
	
	protected override void BgAction(int num){
		base.BgAction(num);
		if(num != 3 && hint01.item_get == false){
			hint01.sparkle_anim.Stop("Sparkle");
		}else if(num == 3 && hint01.item_get == false){
			hint01.sparkle_anim.Play("Sparkle");
		}
		if(num != 5 && hint02.tap_flg == false){
			hint02.sparkle_anim.Stop("Sparkle");
		}else if(num == 5 && hint02.tap_flg == false){
			hint02.sparkle_anim.Play("Sparkle");
		}
	}		
	
	
	public void BtnToggle (int num) {
		
		if(num == 0 || num == 1){
			if(input.number[num] == 2){
				input.number[num] = 0;
			}else{
				input.number[num] += 1;
			}
			// Sprite names are one-based: value 0 shows "st09_hand01" and value 2 shows
			// "st09_hand03".
			input.sprt[num].SetSprite("st09_hand0"+(input.number[num] + 1));
		}else{
			if(input.number[num] == 2){
				input.number[num] = 0;
			}else{
				input.number[num] += 1;
			}
			input.sprt[num].SetSprite("st09_leg0"+(input.number[num] + 1));
		}			

		ToggleCheck();		
	}	
	
	
	void ToggleCheck () {
		
		// The answer is 2, 2, 1, 2; starting from all zeros, slot 2 needs one tap and each other
		// slot needs two.
		if(input.number[0] == 2 && input.number[1] == 2 && input.number[2] == 1 && input.number[3] == 2){
			for (int i = 0; i < input.sprt.Length; i++) {
				input.sprt[i].collider.enabled = false;				
			}
			StartCoroutine("GimmicOpen");
		}		
	}
	
	IEnumerator GimmicOpen () {	
		tool.menu.collider2D.enabled = false;
		tool.upscreen_close.SetActive(false);
		quest01.open_anim.Play("St09_Open");
		yield return new WaitForSeconds(3);		
		// The box becomes tappable only after the three-second animation, and its tap starts
		// StageClear in UpScreenGimmic.
		quest01.open.collider.enabled = true;
		quest01.sparkle_anim.Play("Sparkle");
		quest01.open_dummy.renderer.enabled = true;
		tool.menu.collider2D.enabled = true;
		tool.upscreen_close.SetActive(true);		
		
		StopCoroutine("GimmicOpen");
	}
}
