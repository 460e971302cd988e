/*
 * Runs a bookshelf and candle stage. Tapping the second book slides it aside and then makes Item1
 * tappable. Using Item1 on the candle, or Item2 on the mino spot, turns the hint on. Four color
 * buttons cycle through red, blue, green and yellow, each paired with a dummy sprite of the same
 * color, and the stage clears once they read green, blue, blue, green.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//ロウソクと本棚
public class ManagerSt24 : GameManager {

	[System.Serializable]
	public struct Question01{
		public GameObject book02;
		public tk2dSprite Item1;
		public GameObject hint;
		public tk2dSprite[] input_dummy;
		public tk2dSprite st24_mino;
		public tk2dSprite dummy_mino;
	}
	public Question01 quest01;

	protected override void StageStart() {
		StartCoroutine ("_Start");
	}
	
	IEnumerator _Start(){

		yield return new WaitForSeconds(3.5f);
		StopCoroutine("_Start");
	}

	protected override void UpScreenGimmic(string Name){
		base.UpScreenGimmic(Name);

		switch(Name){
		case "St24_Book02":
			AudioController.Play("st24_move");
			StartCoroutine("GimmicBook");
			break;
		case "St24_Candle":
			if(IM.item_state.Contains("Item1")){
				AudioController.Play("st09_match");
				IM.UseItemViewDisable(1);
				quest01.hint.SetActive(true);
			}
			break;

		case "St24_Mino":
			if(IM.item_state.Contains("Item2")){
				AudioController.Play("st24_kachi");
				IM.UseItemViewDisable(2);
				quest01.hint.SetActive(true);
				quest01.st24_mino.renderer.enabled = true;
				quest01.st24_mino.collider.enabled = false;
				// Item2 also shows the mino sprite and disables its collider, so that spot takes
				// no further taps.
				ChangeColorSprt(quest01.dummy_mino, string.Empty, 1f);
			}
			break;
		}

		//カラー管理式
		if(Name.Contains("St24_Input_0")){
			AudioController.Play("btn_input");
			int _num; int.TryParse(Name.Replace("St24_Input_0", string.Empty), out _num);
			BtnToggle(_num - 1);
		}
	}

	protected override void BackBtnAction(){
		base.BackBtnAction();

	}

	IEnumerator move;
	//ヒント開ける
	IEnumerator GimmicBook(){
		move = ObjectMove(quest01.book02, 1f, 1.25f, 0xffff, 0xffff);
		// The book's collider goes off before the move starts, so a second tap cannot start
		// another slide; Item1 only becomes tappable after the move finishes.
		quest01.book02.collider.enabled = false;
		
		tool.upscreen_close.SetActive(false);
		tool.menu.collider2D.enabled = false;
		
		yield return StartCoroutine(move);
		
		quest01.Item1.collider.enabled = true;

		tool.upscreen_close.SetActive(true);
		tool.menu.collider2D.enabled = true;
	}

	//カラー管理式
	public void BtnToggle(int num){
		// Values cycle 0 to 3 and back, so one press on a 3 gives 0 and red.
		if(input.number[num] == 3){
			input.number[num] = 0;
		}else{
			input.number[num]++;
		}
		
		// Each branch sets the button and its dummy to the same color, keeping the two in step.
		if(input.number[num] == 0){
			ChangeColorSprt(input.sprt[num], "red", 0xffff);
			ChangeColorSprt(quest01.input_dummy[num], "red", 0xffff);
		}else if(input.number[num] == 1){
			ChangeColorSprt(input.sprt[num], "blue", 0xffff);
			ChangeColorSprt(quest01.input_dummy[num], "blue", 0xffff);
		}else if(input.number[num] == 2){
			ChangeColorSprt(input.sprt[num], "green", 0xffff);
			ChangeColorSprt(quest01.input_dummy[num], "green", 0xffff);
		}else if(input.number[num] == 3){
			ChangeColorSprt(input.sprt[num], "yellow", 0xffff);
			ChangeColorSprt(quest01.input_dummy[num], "yellow", 0xffff);
		}
		
		//答え判定
		ToggleCheck();
	}

	void ToggleCheck(){
		// Green, blue, blue, green is 2, 1, 1, 2; the check runs after every press, and on a match
		// all buttons and the menu lock before the clear 0.5 seconds later.
		if(input.number[0] == 2 && input.number[1] == 1 && input.number[2] == 1 && input.number[3] == 2){
			//全ボタン反応無しに
			for(int i = 0; i < input.sprt.Length; i++){
				input.sprt[i].collider.enabled = false;
			}
			//メニューボタンも反応無しに
			tool.menu.collider2D.enabled = false;
			tool.upscreen_close.SetActive(false);

			Invoke("InvokeClear", 0.5f);
		}
	}
	
	void InvokeClear(){
		StartCoroutine("StageClear");
	}
}
