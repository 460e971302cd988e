/*
 * Runs a stage that combines a bear item chain, a heart monitor and a five-press code at a post
 * box. Using item 2 on the bear swaps items 1 and 2 for item 3. Giving item 3 to the flower man
 * sets bear_ok. While bear_ok and the monitor flag moni_tgl are both set, StageUpdate calls
 * CrossFade each frame, which replays a heartbeat sound every 8.919 seconds. A correct code opens
 * the post, turns off its input and simulates a back press; BackBtnAction returns to the post
 * close-up while st10_post is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * st10専用のマネージャクラス
 */
public class ManagerSt10 : GameManager {
	//人形を手に入れる
	[System.Serializable]
	public struct Question01 {
		public tk2dSprite item1_dummy;//ダミースプライト
		public bool item_get{ get; set; }		
		public Animation sparkle_anim;
		public tk2dSprite[] sparkle;
		
		public tk2dSprite dummy;
		
		public float timer;
		public bool pause;
	}	
	public Question01 quest01;
	
	
	//ポストに入れる
	[System.Serializable]
	public struct Question02 {
		public GameObject post_top;
		public GameObject St10_Input;
		public bool st10_post{ get; set; }
	}	
	public Question02 quest02;
	
	static Dictionary<string, int> jv = null;	
	
	[System.Serializable]
	public struct Hint01 {
		public Animation line_anim;
		public tk2dSprite st10_hint;
		public GameObject st03_line;
		public bool moni_tgl{ get; set; }
		public bool bear_ok{ get; set; }	
		public tk2dSprite dummy;
		public tk2dSprite bg;		
	}	
	public Hint01 hint01;
	
	
	protected override void StageStart(){
		// Five presses make up one attempt, checked against "10010".
		input.max = 5;
		BtnInit();		
		StartCoroutine("_Start");
	}
	
	protected override void StageUpdate(){
		if(hint01.moni_tgl && hint01.bear_ok){
			CrossFade();
		}
	}
	
	void CrossFade () {		
		// While pause is set the timer is frozen but not reset, so the time already counted
		// carries over on resume.
		if(quest01.pause){
			return;
		}
		quest01.timer += Time.deltaTime;
		// The timer adds up frame time; when it reaches 8.919 the sound plays and the timer
		// restarts from 0, discarding any overshoot.
		if(quest01.timer >= 8.919f){
			AudioController.Play("st03_ecg03");
			quest01.timer = 0;
		}
	}
	
	IEnumerator _Start(){		
		yield return new WaitForSeconds(3.5f);		
		input.failed = "dark";
		StopCoroutine("_Start");		
	}
		
	protected override void UpScreenGimmic(string Name){
		base.UpScreenGimmic(Name);
		
		switch(Name){
		case "Item1":
			quest01.item1_dummy.renderer.enabled = false;						
			quest01.item_get = true;			
			quest01.sparkle_anim.Stop("Sparkle");
			quest01.sparkle[0].renderer.enabled = false;
			quest01.sparkle[1].renderer.enabled = false;	
			break;
			
		case "Up_Bear01":
			if(IM.item_state.Contains("Item2")){
				IM.UseItemViewDisable(1);
				IM.UseItemViewDisable(2);
				IM.ItemGet(3, "st10_item_bear02", true);
			}
			break;
			
		case "St10_FlowerMan":
			if(IM.item_state.Contains("Item3")){
				AudioController.Play("st10_flower");				
				IM.UseItemViewDisable(3);
				quest01.dummy.renderer.enabled = true;
				hint01.st10_hint.renderer.enabled = true;
				hint01.st03_line.SetActive(true);				
				hint01.dummy.color = new Color(1, 1, 1, 1);
				hint01.bg.color = new Color(1, 1, 1, 1);
				hint01.bear_ok = true;
				// Placing the bear lowers the st03_ecg01 sound to volume 0.7.
				AudioController.GetAudioItem("st03_ecg01").Volume = 0.7f;
			}
			break;
			
		case "Bg03_Monitor":			
			hint01.line_anim.Play("St03_Ecg_Move");
			hint01.moni_tgl = true;				
			// The monitor tap plays the second heartbeat sound only if the bear was already given;
			// the repeat comes from CrossFade.
			if(hint01.bear_ok){
				AudioController.Play("st03_ecg02");
			}
			break;
			
		case "St10_Input":			
			// Opening the input screen sets st10_post, so the back button returns to the post
			// close-up instead of the background.
			UpScreenChange("St10_Input", "non");				
			quest02.st10_post = true;			
			break;		
			
		case "StageClear":			
			StartCoroutine(StageClear());			
			break;			
		}
		
		if(Name.Contains("St10_Input_0")){
			AudioController.Play("btn_input");
			int No;
			int.TryParse(Name.Replace("St10_Input_0", System.String.Empty), out No);
			// Names are one-based, so "St10_Input_02" records index 1.
			BtnInput(No - 1);					

			input.cnt++;
			if(input.cnt == input.max){
				string result = BtnCheck("10010");											
				if(result == "clear"){					
					for (int i = 0; i < input.sprt.Length; i++) {
						input.sprt[i].collider.enabled = false;						
					}
					AudioController.Play("bg03_garbage");					
					quest02.post_top.SetActive(true);
					quest02.St10_Input.collider.enabled = false;
					BackBtnOnMouseDown(BackBtnStr);
				}
			}			
		}
	}

	protected override void BackBtnAction(){
		base.BackBtnAction();
		
		if(hint01.moni_tgl){						
			// Leaving the monitor stops both heartbeat sounds and the line animation and clears
			// moni_tgl, which halts CrossFade until the monitor is tapped again.
			AudioController.Stop("st03_ecg02");
			AudioController.Stop("st03_ecg03");	
			hint01.line_anim.Stop("St03_Ecg_Move");
			hint01.moni_tgl = false;
		}
		
		if(quest02.st10_post){
			UpScreen("Bg05_Post", "Upscreen");
			quest02.st10_post = false;	
		}
	}	

	
	protected override void BgAction(int num){
		base.BgAction(num);
		if(num != 3 && quest01.item_get == false){
			quest01.sparkle_anim.Stop("Sparkle");
		}else if(num == 3 && quest01.item_get == false){
			quest01.sparkle_anim.Play("Sparkle");
		}
	}

}
