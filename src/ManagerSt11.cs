/*
 * Runs a stage where watering the flower pot with item 1 reveals a hint and a four-digit dial
 * opens the exit. Each dial tap maps a one-based input name to a slot; BtnToggle steps that digit
 * from 0 up to 9 and back to 0 and shows the matching keypad sprite, then ToggleCheck tests for 2,
 * 8, 6, 7. On a match the dials, menu and close control are turned off and StageClear starts one
 * second later through Invoke.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * st11専用のマネージャクラス
 */
public class ManagerSt11 : GameManager {
	//ヒントアイテムを取得
	[System.Serializable]
	public struct Hint01 {
		public Animation	sparkle_anim;//見つけてほしいところ用のアニメーション
		public tk2dSprite[]	sparkle;//見つけてほしいところ用
		public bool item_get{ get; set; }
	}
	public Hint01 hint01;

	//植木鉢元に戻して鍵ゲット
	[System.Serializable]
	public struct Question01 {
		public tk2dSprite st11_flower;
		public tk2dSprite st11_dummy;
	}	
	public Question01 quest01;
	
	static Dictionary<string, int> jw = null;
	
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
			
		case "St11_Flower01":
			if(IM.item_state.Contains("Item1")){
				AudioController.Play("st06_water");				
				IM.UseItemViewDisable(1);
				quest01.st11_dummy.renderer.enabled = true;
				quest01.st11_flower.renderer.enabled = true;
			}
			break;		
		}
		
		if(Name.Contains("St11_Input_0")){
			AudioController.Play("btn_input");
			int No;
			int.TryParse(Name.Replace("St11_Input_0", System.String.Empty), out No);			
			BtnToggle(No - 1);
		}
	}
	
	protected override void BackBtnAction(){
		base.BackBtnAction();
	}
	
	protected override void BgAction(int num){
		base.BgAction(num);
		// The item sparkle runs only on background 2, and only until the item is taken.
		if(num != 2 && hint01.item_get == false){
			hint01.sparkle_anim.Stop("Sparkle");
		}else if(num == 2 && hint01.item_get == false){
			hint01.sparkle_anim.Play("Sparkle");
		}
	}
	
	
	public void BtnToggle (int num) {
		if(input.number[num] == 9){
			input.number[num] = 0;		
		}else{
			input.number[num] += 1;			
		}					
		// The sprite name follows the digit, so after 9 wraps to 0 the sprite shown is
		// "tenkey_a_0".
		input.sprt[num].SetSprite("tenkey_a_"+input.number[num]);
		
		ToggleCheck();		
	}	
	
	
	void ToggleCheck () {
		
		if(input.number[0] == 2 && input.number[1] == 8 && input.number[2] == 6 && input.number[3] == 7){
			for (int i = 0; i < input.sprt.Length; i++) {
				input.sprt[i].collider.enabled = false;				
			}
			tool.menu.collider2D.enabled = false;			
			tool.upscreen_close.SetActive(false);			
			// Invoke runs InvokeClear by name after one second; everything is already locked by
			// then, so no tap can change the digits.
			Invoke("InvokeClear", 1);
		}		
	}
	
	void InvokeClear () {
		StartCoroutine("StageClear");					
	}
	
	
}
