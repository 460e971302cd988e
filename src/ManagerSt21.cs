/*
 * Runs a stage where the desk view is opened and the device tilted twice. The first tilt past 0.5
 * on x plays the first eye animation and makes the eye sprite tappable. Using Item2 on that sprite
 * arms the second tilt, which plays the second animation and clears the stage. Separately, Item1
 * fed to the post shows the post's upper half. StageUpdate polls the tilt each frame while the
 * desk view is open, and UpScreenGimmic, BgAction and BackBtnAction set the flags it reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ManagerSt21 : GameManager {

	[System.Serializable]
	public struct Hint01{
		public bool desk_up {get; set;}
		public Animation sparkle_anim;
		public tk2dSprite[] sparkle; 
	}
	public Hint01 hint01;

	[System.Serializable]
	public struct Question01{ 
		public bool eye_set {get; set;}
		public Animation Eye_anim;
		public float katamuki_x; // 傾き検知
	}
	public Question01 quest01;

	[System.Serializable]
	public struct Question02{
		public bool eye_get {get; set;}
		public tk2dSprite item_dummy;
		public Animation letter_anim;
		public GameObject post_top;
	}
	public Question02 quest02;

	[System.Serializable]
	public struct Question03{ 
		public bool eye_set {get; set;}
		public bool clear {get; set;}
		public tk2dSprite eye_sprt;
		public float katamuki_x; // 傾き検知
	}
	public Question03 quest03;

	/// <summary>
	/// Tracks whether the desk view is open right now and is reset by the back button, unlike
	/// hint01.desk_up, which stays true and keeps the sparkle off once the desk has been seen.
	/// </summary>
	bool desk_up = false;

	protected override void StageStart() {
		StartCoroutine ("_Start");
	}
	
	protected override void StageUpdate() {

		//卓上の目ぱっちり
		if(desk_up && !quest01.eye_set) {
			quest01.katamuki_x = Input.acceleration.x;
			if(quest01.katamuki_x > 0.5f) {
				// GimmicEye01 sets eye_set before its first yield, so this coroutine starts only
				// once even though the check runs every frame.
				StartCoroutine("GimmicEye01");
			}
		}
		
		//卓上のクリア目ぱっちり
		if(desk_up && quest03.eye_set && !quest03.clear) {
			quest01.katamuki_x = Input.acceleration.x;
			if(quest01.katamuki_x > 0.5f) {
				// GimmicEye02 sets quest03.clear before yielding, which stops the next frame from
				// starting it again.
				StartCoroutine("GimmicEye02");
			}
		}
	}
	
	IEnumerator _Start(){
		

		yield return new WaitForSeconds(3.5f);
		StopCoroutine("_Start");
	}

	protected override void UpScreenGimmic(string Name){
		base.UpScreenGimmic(Name);

		switch(Name){
		case "Bg06_Desk":
			desk_up = true;
			//スパークル非表示
			hint01.sparkle_anim.Stop("Sparkle");
			hint01.sparkle[0].renderer.enabled = false;
			hint01.sparkle[1].renderer.enabled = false;
			hint01.desk_up = true;
			break;

		case "Item1":
			quest02.item_dummy.renderer.enabled = false; //ポスト開ける前は非表示
			break;

		case "St12_Post01":
			if(IM.item_state.Contains("Item1")){
				AudioController.Play("st12_eat");
				StartCoroutine("GimmicPost");
				IM.UseItemViewDisable(1);
			}
			break;

		case "St21_Eye02":
			// Item2 only takes effect after the first eye animation has set quest01.eye_set; it
			// then sets quest03.eye_set, which lets the second tilt through.
			if(quest01.eye_set && IM.item_state.Contains("Item2")){
				IM.UseItemViewDisable(2);
				quest03.eye_sprt.renderer.enabled = true;
				quest03.eye_set = true;
			}
			break;
		}
	}

	protected override void BackBtnAction(){
		base.BackBtnAction();

		if(desk_up){
			desk_up = false;
		}
	}

	protected override void BgAction(int num){
		base.BgAction(num);

		// The sparkle plays only on background 6 and only until the desk has been opened; any
		// other background stops it.
		if(num != 6 && !hint01.desk_up){
			//スパークル非表示
			hint01.sparkle_anim.Stop("Sparkle");
		}else if(num == 6 && !hint01.desk_up){ //スパークル表示
			hint01.sparkle_anim.Play("Sparkle");
		}
	}

	//卓上開く
	IEnumerator GimmicEye01(){
		quest01.Eye_anim.Play("St21_Eye01");
		quest01.eye_set = true;

		tool.upscreen_close.SetActive(false);
		tool.menu.collider2D.enabled = false;

		yield return new WaitForSeconds(1.5f);

		tool.upscreen_close.SetActive(true);
		tool.menu.collider2D.enabled = true;

		quest03.eye_sprt.collider.enabled = true;

		StopCoroutine("GimmicEye01");
	}

	//ポスト開く
	IEnumerator GimmicPost(){
		quest02.letter_anim.Play("St12_Post");
		
		tool.upscreen_close.SetActive(false);
		tool.menu.collider2D.enabled = false;
		
		yield return new WaitForSeconds(1.0f);
		
		tool.upscreen_close.SetActive(true);
		tool.menu.collider2D.enabled = true;
		quest02.post_top.SetActive(true); //ポスト上半分表示

		StopCoroutine("GimmicPost");
	}

	//卓上をクリア用に開く
	IEnumerator GimmicEye02(){
		quest01.Eye_anim.Play("St21_Eye02");
		quest03.clear = true;

		tool.upscreen_close.SetActive(false);
		tool.menu.collider2D.enabled = false;

		yield return new WaitForSeconds(2.5f);
		// The clear runs 0.5 seconds after the 2.5 second wait, 3 seconds after the animation
		// starts, and the close button and menu stay off until then.
		Invoke("InvokeClear", 0.5f); //卓上を再度開いたらクリア
		StopCoroutine("GimmicEye02");
	}
	
	void InvokeClear(){
		StartCoroutine("StageClear");
	}
}
