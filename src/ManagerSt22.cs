/*
 * Runs a stage with three interactive parts. The shelf and clock views carry sparkles until they
 * are first opened, and the clock hand plays an animation with a gear sound. A three-digit dial
 * clears the stage on 4-3-9. UpScreenGimmic receives the taps: it hides sparkles, plays the hand,
 * or routes input buttons to BtnToggle, which advances one digit and checks the answer on every
 * press.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//奥のタンス
public class ManagerSt22 : GameManager {

	[System.Serializable]
	public struct Hint01{
		public bool shelf_up {get; set;}
		public Animation sparkle_anim;
		public tk2dSprite[] sparkle;
	}
	public Hint01 hint01;

	[System.Serializable]
	public struct Hint02{
		public bool clock_up {get; set;}
		public Animation sparkle_anim;
		public tk2dSprite[] sparkle;
	}
	public Hint02 hint02;

	[System.Serializable]
	public struct Hint03{ //置物（時計）
		public Animation hand_anim;
	}
	public Hint03 hint03;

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
		case "Bg02_Shelf":
			hint01.shelf_up = true;
			//スパークル非表示
			hint01.sparkle_anim.Stop("Sparkle");
			hint01.sparkle[0].renderer.enabled = false;
			hint01.sparkle[1].renderer.enabled = false;
			break;
		case "Bg05_Clock":
			hint02.clock_up = true;
			//スパークル非表示
			hint02.sparkle_anim.Stop("Sparkle");
			hint02.sparkle[0].renderer.enabled = false;
			hint02.sparkle[1].renderer.enabled = false;
			break;

		case "St22_ClockHand":
			AudioController.Play("st04_gear2");
			hint03.hand_anim.Play("St22_Hand");
			// Each tap plays the sound again and schedules its own stop one second later.
			Invoke("InvokeStop", 1.0f);
			break;
		}

		if(Name.Contains("St22_Input_0")){
			AudioController.Play("btn_input");
			int _num; int.TryParse(Name.Replace("St22_Input_0", string.Empty), out _num);
			BtnToggle(_num - 1);
		}
	}

	protected override void BackBtnAction(){
		base.BackBtnAction();
	}

	protected override void BgAction(int num){
		base.BgAction(num);

		// Background 2 shows the shelf sparkle and background 5 the clock sparkle, each only until
		// its view has been opened.
		if(num != 2 && !hint01.shelf_up){
			//スパークル非表示
			hint01.sparkle_anim.Stop("Sparkle");
		}
		if(num == 2 && !hint01.shelf_up){ //スパークル表示
			hint01.sparkle_anim.Play("Sparkle");
		}

		base.BgAction(num);

		if(num != 5 && !hint02.clock_up){
			//スパークル非表示
			hint02.sparkle_anim.Stop("Sparkle");
		}
		if(num == 5 && !hint02.clock_up){ //スパークル表示
			hint02.sparkle_anim.Play("Sparkle");
		}
	}

	//奥のタンス
	protected override void Shelf_Top(){
		// com.bg02_shelf_tgl alternates the two calls, so successive taps take turns between
		// AnimPlay and AnimRePlay on the same clip.
		if(!com.bg02_shelf_tgl) 
		{
			AnimPlay(com.bg02_shelf_anim, "St22_Up_Shelf");
			com.bg02_shelf_tgl = true;
		}else{
			AnimRePlay(com.bg02_shelf_anim, "St22_Up_Shelf");
			com.bg02_shelf_tgl = false;
		}
	}

	//テンキー入力
	public void BtnToggle(int num){
		// Digits wrap from 9 back to 0, and the sprite name carries the digit, so a 9 pressed once
		// shows tenkey_a_0.
		if(input.number[num] == 9){
			input.number[num] = 0;
		}else{
			input.number[num]++;
		}
		input.sprt[num].SetSprite("tenkey_a_" + input.number[num]);
		
		//答え判定
		ToggleCheck();
	}
	
	void ToggleCheck(){
		// Checked after every press, so the stage clears as soon as the three digits read 4, 3, 9,
		// whatever order they were set in; buttons and menu are locked so nothing changes during
		// the 0.5 second delay.
		if(input.number[0] == 4 && input.number[1] == 3 && input.number[2] == 9){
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
	
	void InvokeStop(){ //時計の音停止
		AudioController.Stop("st04_gear2");
	}
}
