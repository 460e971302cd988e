/*
 * Runs one stage's puzzle. While the blood view is open, tilting the device swaps the blood
 * sprites. A five-press code input opens the garbage view, and using Item1 on the picture fades
 * its top sprite and clears the stage. UpScreenGimmic turns tap names into flags that StageUpdate
 * polls each frame, and _Start prepares the fade iterator that GimmicPicture later runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt20 : GameManager {

	[System.Serializable]
	public struct Hint01{
		public bool blood_up {get; set;}
		public float katamuki_x; // 傾き検知
		public bool clear_blood {get;set;}
		public tk2dSprite blood_dummy01;
		public tk2dSprite blood_dummy02;
		public tk2dSprite blood_01; 
		public tk2dSprite blood_02; 
	}
	public Hint01 hint01;

	[System.Serializable]
	public struct Question01{ 
		public tk2dSprite up_garbage;
		public tk2dSprite item_dummy;
		public tk2dSprite picture_top; //消しゴム用スプライト
		public tk2dSprite picture_dummy;
	}
	public Question01 quest01;

	protected override void StageStart() {
		BtnInit ();
		input.max = 5;
		StartCoroutine ("_Start");
	}
	
	protected override void StageUpdate() {
		//血溜まりクリア
		if (hint01.blood_up && !hint01.clear_blood) {
			// The swap fires once the x reading drops below -0.5, and clear_blood keeps it from
			// firing again on later frames.
			hint01.katamuki_x = Input.acceleration.x;
			if (hint01.katamuki_x < -0.5f) {
				AudioController.Play("st02_water01");
				hint01.blood_01.renderer.enabled = false;
				hint01.blood_dummy01.renderer.enabled = false;
				hint01.blood_02.renderer.enabled = true;
				hint01.blood_dummy02.renderer.enabled = true;
				hint01.clear_blood = true;
			}
		}
	}

	IEnumerator _Start(){

		yield return new WaitForSeconds(3.5f);

		input.failed = "dark"; //フェードアウト切り替え
		// The fade is only created here, not started; GimmicPicture runs it, so _Start has to have
		// finished before the picture is used.
		go_alpha0 = GoAlpha0 (quest01.picture_top, 1.0f, 1.0f);
		StopCoroutine("_Start");
	}

	IEnumerator go_alpha0;

	protected override void UpScreenGimmic(string Name){
		base.UpScreenGimmic(Name);

		switch(Name){
		case "St20_Blood":
			hint01.blood_up = true;
			break;

		case "Item1":
			quest01.item_dummy.renderer.enabled = false; //ダミー先に非表示
			break;

		case "Up_Picture03_Top":
			if(IM.item_state.Contains("Item1")){
				AudioController.Play("st18_wipe");
				IM.UseItemViewDisable(1);
				StartCoroutine("GimmicPicture");
			}
			break;
		}

		if(Name.Contains("St20_Input_0")){
			AudioController.Play("btn_input");
			// The text after the prefix is the button number, so St20_Input_03 gives 3 and index
			// 2; a suffix that does not parse leaves _num at 0.
			int _num; int.TryParse(Name.Replace("St20_Input_0", string.Empty), out _num);
			BtnInput(_num - 1);

			input.cnt++;
			// The code is judged only when the press count reaches input.max, set to five in
			// StageStart.
			if(input.cnt == input.max){
				//解答判定
				string _check = BtnCheck("21302");
				if(_check == "clear"){
					quest01.up_garbage.collider.enabled = true;
					UpScreenChange("Up_Garbage", "non");
				}
			}
		}
	}

	protected override void BackBtnAction(){
		base.BackBtnAction();

		if(hint01.blood_up){
			// Leaving the view clears the flag, so tilting only counts while the blood view is
			// open.
			hint01.blood_up = false;
		}
	}

	//ピクチャーイベント
	IEnumerator GimmicPicture(){
		// The close button and menu are not turned back on here, because the stage clear follows
		// the fade.
		tool.upscreen_close.SetActive(false);
		tool.menu.collider2D.enabled = false;

		yield return StartCoroutine(go_alpha0);
		
		StopCoroutine(go_alpha0);
		
		yield return new WaitForSeconds(0.5f);
		
		quest01.picture_dummy.SetSprite("st20_picture02"); //上からゴミが消える
		StartCoroutine("StageClear");
	}
}
