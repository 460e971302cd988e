/*
 * Runs an eye-drop stage. Taking item 1 ends its hint sparkle. Tapping the syringe while Item1 is
 * in item_state plays a 2.5-second drop animation and then sets drops_in. Tapping the eye with
 * both conditions met plays the tear sequence, which ends in StageClear. The menu collider and
 * close control are turned off during each animation; GimmicDrops turns them back on itself.
 * BgAction keeps the item sparkle on background 2 only, until the item is taken.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * st08専用のマネージャクラス
 */
public class ManagerSt08 : GameManager {
	//ターンテーブルを追加
	[System.Serializable]
	public struct Hint01 {
		public Animation	sparkle_anim;//見つけてほしいところ用のアニメーション
		public tk2dSprite[]	sparkle;//見つけてほしいところ用
		public bool item_get{ get; set; }
	}
	public Hint01 hint01;	
	
	//眼薬でエラーを直す
	[System.Serializable]
	public struct Question01 {
		public GameObject bottle;
		public Animation bottle_anim;		
		public tk2dSprite drops;//滴り落ちるアニメーション
		public bool drops_in{ get; set; }
		public tk2dSprite[] up_eye;
		public tk2dSprite[] moon_eye;
		public tk2dSprite tear;
		public Animation tear_anim;
	}
	public Question01 quest01;
	
	static Dictionary<string, int> jt = null;
	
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
			
		case "Up_Syringe":
			if(IM.item_state.Contains("Item1")){		
				StartCoroutine("GimmicDrops");
			}
			break;

		case "Up_Eye":
			// drops_in is set only at the end of GimmicDrops, so tapping the eye during the drop
			// animation does nothing.
			if(IM.item_state.Contains("Item1") && quest01.drops_in){
				StartCoroutine("GimmicTear");
			}
			break;
		}
	}
	
	protected override void BackBtnAction(){
		base.BackBtnAction();
	}	
	
	protected override void BgAction(int num){
		base.BgAction(num);
		// Leaving background 2 stops the sparkle and returning to it restarts it; once the item is
		// taken neither branch runs.
		if(num != 2 && hint01.item_get == false){
			hint01.sparkle_anim.Stop("Sparkle");
		}else if(num == 2 && hint01.item_get == false){
			hint01.sparkle_anim.Play("Sparkle");
		}
	}
	
	
	IEnumerator GimmicDrops () {
		AudioController.Play("st08_water");
		tool.menu.collider2D.enabled = false;
		tool.upscreen_close.SetActive(false);
		quest01.bottle.SetActive(true);
		quest01.bottle_anim.Play("St08_Drop");
		
		yield return new WaitForSeconds(2.5f);
		quest01.drops.renderer.enabled = true;
		quest01.drops_in = true;
		tool.menu.collider2D.enabled = true;
		tool.upscreen_close.SetActive(true);	
		quest01.bottle.SetActive(false);
		
		StopCoroutine("GimmicDrops");
	}
	
	
	IEnumerator GimmicTear () {	
		AudioController.Play("st08_drops");	
		IM.UseItemViewDisable(1);	
		tool.menu.collider2D.enabled = false;
		tool.upscreen_close.SetActive(false);

		// Both moon animations stop and the eye sprites are hidden before the close-up is left.
		com.Bg04_Moon_anim.Stop("Bg04_Moon");
		com.Bg04_Up_Moon_anim.Stop("Bg04_Up_Moon");
		quest01.moon_eye[0].renderer.enabled = false;
		quest01.moon_eye[1].renderer.enabled = false;		
		quest01.up_eye[0].renderer.enabled = false;
		quest01.up_eye[1].renderer.enabled = false;	
		
		yield return new WaitForSeconds(0.5f);
		// A back press is simulated to leave the close-up, then move_base is hidden so the
		// background cannot change while the tear plays.
		BackBtnOnMouseDown(BackBtnStr);
		tool.move_base.SetActive(false);
		quest01.tear_anim.Play("St08_Tear");	
		
		// Waits eight seconds in total, in two steps, before restoring movement and starting the
		// clear.
		yield return new WaitForSeconds(4);		
		yield return new WaitForSeconds(4);		
		tool.move_base.SetActive(true);
		StartCoroutine("StageClear");		
	}
	
}
