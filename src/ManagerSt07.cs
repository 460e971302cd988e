/*
 * Runs a clock puzzle stage. Using item 1 on the dirt starts Clock, which fades the dirt out for
 * two seconds and then enables the input colliders so the clock hands can be turned. Each input
 * tap moves one hand by one step through BtnToggle, and ToggleCheck queues the clear half a second
 * later once the three hands read 0, 1 and 11. The color_move enumerator is built once in
 * StageStart and shared by Clock, which starts and stops it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * st07専用のマネージャクラス
 */
public class ManagerSt07 : GameManager {
	//リモコン使って時計を消す
	[System.Serializable]
	public struct Question01 {
		public tk2dSprite dummy;//リモコン
		public tk2dSprite st07_dirt;//時計にかかっている汚れ
		public tk2dSprite[] st07_input;	
		public tk2dSprite item_dummy;
		public tk2dSprite dirt_dummy;//取得後のアイテム
		public tk2dSprite[] input;
	}	
	public Question01 quest01;
	
	static Dictionary<string, int> js = null;

	IEnumerator color_move = null;
	
	protected override void StageStart(){
		BtnInit();
		// The fade enumerator is created here so that Clock can start and later stop the same
		// instance.
		color_move = GoAlpha0(quest01.st07_dirt, 1, 1);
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
			quest01.dummy.renderer.enabled = false;		
			break;

		case "Item2":
			quest01.item_dummy.renderer.enabled = false;		
			break;			
			
		case "St07_Dirt":
			if(IM.item_state.Contains("Item1")){				
				IM.UseItemViewDisable(1);
				StartCoroutine("Clock");
			}
			break;						
		}
		
		if(Name.Contains("St07_Input_0")){
			AudioController.Play("btn_input");
			int No;
			int.TryParse(Name.Replace("St07_Input_0", System.String.Empty), out No);			
			// Input names are one-based, so "St07_Input_01" toggles index 0.
			BtnToggle(No - 1);
		}
	}

	protected override void BackBtnAction(){
		base.BackBtnAction();
	}	
		
	private IEnumerator Clock() {		
		AudioController.Play("st18_wipe");
		// The close control stays hidden during the two-second wipe and comes back once the dirt
		// is gone.
		tool.upscreen_close.SetActive(false);
		IM.UseItemViewDisable(1);	
		StartCoroutine(color_move);
		yield return new WaitForSeconds(2);		

		quest01.dirt_dummy.renderer.enabled = false;
		tool.upscreen_close.SetActive(true);
		quest01.st07_dirt.collider.enabled = false;
		

		for (int i = 0; i < quest01.st07_input.Length; i++) {
			quest01.st07_input[i].collider.enabled = true;				
		}
		
		StopCoroutine(color_move);		
	}
	
	public void BtnToggle (int num) {
		// Each hand wraps from 11 back to 0 and resets to 90 degrees; every other step subtracts
		// 30 degrees, so after a wrap, value n sits at 90 - 30n degrees (for example 3 at 0
		// degrees).
		if(input.number[num] == 11){
			input.number[num] = 0;
			input.sprt[num].transform.localEulerAngles = new Vector3(0, 0, 90);			
		}else{
			input.number[num] += 1;
			input.sprt[num].transform.localEulerAngles = new Vector3(0, 0, input.sprt[num].transform.localEulerAngles.z - 30);			
		}			

		ToggleCheck();		
	}	

	
	void ToggleCheck () {
		
		if(input.number[0] == 0 && input.number[1] == 1 && input.number[2] == 11 ){
			// Disabling these colliders stops any further turns during the half-second before the
			// clear.
			for (int i = 0; i < quest01.input.Length; i++) {
				quest01.input[i].collider.enabled = false;				
			}
			Invoke("InvokeClear", 0.5f);
		}		
	}
	
	void InvokeClear () {
		StartCoroutine("StageClear");					
	}

	
}
