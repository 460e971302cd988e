/*
 * Runs a stage with a signboard code entry and a light hint. Picking up Item1 stops its sparkle,
 * and using it on the light hides the light and fades in the piano hint. Each signboard press
 * flips one toggle button, disables it and appends its index to input.num. After four presses,
 * ToggleCheck either clears the stage or resets all buttons. BackBtnAction returns from the
 * signboard view to the statue view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//作品名「ブラックピアノ」
public class ManagerSt23 : GameManager {

	[System.Serializable]
	public struct Hint01{
		public bool item_get {get; set;}
		public Animation sparkle_anim;
		public tk2dSprite[] sparkle;
	}
	public Hint01 hint01;

	[System.Serializable]
	public struct Question01{
		public bool input_up {get; set;} //立て看板
	}
	public Question01 quest01;

	[System.Serializable]
	public struct Hint02{
		public tk2dSprite light_sprt;
		public tk2dSprite light_dummy;
		public tk2dSprite sprt_01;
		public tk2dSprite sprt_02;
		public tk2dSprite dummy_02;
	}
	public Hint02 hint02;

	protected override void StageStart() {
		input.max = 4;
		StartCoroutine ("_Start");
	}
	
	IEnumerator _Start(){
		

		yield return new WaitForSeconds(3.5f);
		StopCoroutine("_Start");
	}

	IEnumerator go_alpha255;

	protected override void UpScreenGimmic(string Name){
		base.UpScreenGimmic(Name);

		switch(Name){
		case "St23_Input":
			// quest01.input_up records that the signboard view is open, which BackBtnAction reads
			// to return to the statue view.
			UpScreenChange("St23_Input", "non");
			quest01.input_up = true;
			break;

		case "Item1":
			hint01.item_get = true;
			hint01.sparkle_anim.Stop("Sparkle");
			hint01.sparkle[0].renderer.enabled = false;
			hint01.sparkle[1].renderer.enabled = false;
			break;

		case "St23_Light":
			if(IM.item_state.Contains("Item1")){
				IM.UseItemViewDisable(1);
				StartCoroutine("GimmicHint");
			}
			break;
		}

		if(Name.Contains("St23_Input_0")){
			AudioController.Play("btn_input");
			int _num; int.TryParse(Name.Replace("St23_Input_0", string.Empty), out _num);
			BtnToggle(_num - 1);
		}
	}

	protected override void BackBtnAction(){
		base.BackBtnAction();

		//立て看板、戻るボタンで元に戻す
		if(quest01.input_up){
			UpScreen("Bg06_Statue", "Upscreen");
			quest01.input_up = false;
		}
	}

	protected override void BgAction(int num){
		base.BgAction(num);

		if(num != 5 && !hint01.item_get){
			//スパークル非表示
			hint01.sparkle_anim.Stop("Sparkle");
		}else if(num == 5 && !hint01.item_get){ //スパークル表示
			hint01.sparkle_anim.Play("Sparkle");
		}
	}

	//ピアノヒント表示
	IEnumerator GimmicHint(){

		hint02.light_sprt.renderer.enabled = false;
		hint02.light_sprt.collider.enabled = false;
		hint02.light_dummy.renderer.enabled = false;

		hint02.sprt_02.renderer.enabled = true;
		hint02.dummy_02.renderer.enabled = true;

		//フェードイン
		go_alpha255 = GoAlpha255(hint02.sprt_01, 1.0f);

		tool.upscreen_close.SetActive(false);
		tool.menu.collider2D.enabled = false;

		yield return StartCoroutine(go_alpha255);

		tool.upscreen_close.SetActive(true);
		tool.menu.collider2D.enabled = true;

		StopCoroutine("GimmicHint");
	}

	//2進数のトグルボタン
	public void BtnToggle(int num){
		input.cnt++;
		// input.num is a string here, so each index is appended in press order; pressing buttons
		// 01, 02, 04 and 05 builds 0, 01, 013, then 0134.
		input.num = input.num + num;

		if(input.number[num] == 0){
			input.number[num] = 1;
		}else{
			input.number[num] = 0;
		}
		// A button at 0 flips to 1, which shows frame _02, so button 01 becomes st23_input01_02.
		input.sprt[num].SetSprite("st23_input0" + (num + 1) + "_0" + (input.number[num] + 1));
		// Disabling the pressed button lets each count once per round, so the four presses are
		// four different buttons.
		input.sprt[num].collider.enabled = false;
		
		if(input.cnt == input.max){
			//答え判定
			ToggleCheck();
		}
	}
	
	void ToggleCheck(){
		if(input.num == "0134"){
			//全ボタン反応無しに
			for(int i = 0; i < input.sprt.Length; i++){
				input.sprt[i].collider.enabled = false;
			}
			tool.upscreen_close.SetActive(false);
			tool.menu.collider2D.enabled = false;
			
			Invoke("InvokeClear", 0.5f);
		}else{
			// Any other sequence resets every button to its first frame, re-enables it and empties
			// the string, so the player enters four presses again.
			for(int i = 0; i < input.sprt.Length; i++){
				input.number[i] = 0;
				input.sprt[i].SetSprite("st23_input0" + (i + 1) + "_0" + (input.number[i] + 1));
				input.sprt[i].collider.enabled = true;
				input.cnt = 0;
			}
			input.num = string.Empty;
		}
	}
	
	void InvokeClear(){
		StartCoroutine("StageClear");
	}
}
