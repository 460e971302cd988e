/*
 * Stage controller built on GameManager that reacts to named taps, back presses and background
 * switches to drive hint sparkles, a skull and eye gimmick, and a five-press button code. The
 * hint01 and hint02 flags carry state between handlers: UpScreenGimmic sets them, BgAction reads
 * them to decide whether to restart a sparkle, and BackBtnAction reads them to choose where to
 * return. Code presses are counted in input.cnt and checked once input.max presses are reached,
 * and a match starts StageClear.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt13 : GameManager
{
	/*******
	 *	変数設定スクリプト
	 */
	// start position 
	#region ystart:変数設定スクリプト
	/********
	 *	初期設定
	 */
	
	#region Question
	[Serializable]public struct Question01
	{
		public tk2dSprite    item1;		//パズル拡大　
	}
	public Question01 quest01;
	#endregion
	
	#region Hint
	[Serializable]public struct Hint01
	{
		public Animation	sparkle_anim;	//きらきら
		public tk2dSprite[]	sparkle;		//sparkle_anim中のsprite
		/// <summary>
		/// Set once the door view is opened; from then on BgAction no longer replays the first
		/// sparkle.
		/// </summary>
		public bool			door03_in{get;set;}
	}
	[Serializable]public struct Hint02
	{
		public Animation	sparkle_anim;	//きらきら
		public tk2dSprite[]	sparkle;		//sparkle_anim中のsprite
		
		public Animation	eye_anim;		//eye_anim
		public tk2dSprite	up_eye;
		
		public bool		shelf_up	{ get; set; }
		public bool		skull_up	{ get; set; }
		/// <summary>
		/// Set on the first skull pickup and never cleared, so opening the shelf again no longer
		/// starts the shelf sparkle.
		/// </summary>
		public bool		skull_once	{ get; set; }
		public bool 	item_use	{ get; set; }
	}
	public Hint01 hint01;
	public Hint02 hint02;
	#endregion
	public GameObject students;
	#endregion ystart
	
	/*******
	 *	マネージャースクリプト
	 */
	#region ystart:マネージャースクリプト
	
	/********
	 *	ステージ開始
	 */
	protected override void StageStart ()
	{
		// Five presses make one attempt; UpScreenGimmic checks the code when input.cnt reaches
		// this value.
		input.max = 5;
		BtnInit();
		StartCoroutine ("_Start");
	}
	
	IEnumerator _Start()
	{
		// The sparkle and the failure state are applied only after a 3.5 second delay.
		yield return new WaitForSeconds(3.5f);
		hint01.sparkle_anim.Play("Sparkle");
		input.failed = "dark";
		StopCoroutine ("_Start");
	}
	
	/********
	 *	ステージアップデート
	 */
	
	/********
	 *	ボトムメニュー
	 */
	protected override void UpScreenGimmic(string Name)
	{
		base.UpScreenGimmic(Name);
		switch(Name)
		{
			#region BG01
		case "Bg01_Door03":
			hint01.door03_in = true;
			hint01.sparkle_anim.Stop("Sparkle");
			hint01.sparkle[0].renderer.enabled = false;
			hint01.sparkle[1].renderer.enabled = false;
			break;
			#endregion	
		case "Bg02_Shelf":
			if(!hint02.skull_once)
			{
				hint02.sparkle_anim.Play("Sparkle");
				hint02.shelf_up = true;
			}
			break;
		case "St13_Skull":		GimmicSkull();break;
		case "Up_Eye":
			// The eye needs Item1 held; using it consumes the item view and sets item_use, so
			// later skull and back actions replay or stop the eye.
			if(IM.item_state.Contains("Item1"))
			{
				IM.UseItemViewDisable(1);
				hint02.up_eye.renderer.enabled = true;
				hint02.eye_anim.Play("St13_Eye");
				hint02.item_use = true;
			}
			break;
			#region StageClear
		case "Clear_Btn":	students.SetActive(false);    break;
			#endregion	
		}
		
		if(Name.Contains("St13_Input_0"))
		{
			AudioController.Play("btn_input");
			int num;//分岐用の数字を取得
			// The text left after removing the prefix is the one-based button number:
			// "St13_Input_03" leaves "3", giving index 2 for BtnInput.
			int.TryParse(Name.Replace("St13_Input_0",string.Empty),out num);
			BtnInput(num-1);
			
			input.cnt++;
			// Checked only on the press that reaches input.max; BtnCheck compares the stored
			// presses with "10011", and only a "clear" result starts StageClear.
			if(input.cnt == input.max)
			{
				string result = BtnCheck("10011");
				if(result == "clear")
				{
					StartCoroutine (StageClear());
				}
			}
			
		}
	}
	
	
	protected override void BackBtnAction()
	{
		base.BackBtnAction();
		
		// Leaving the shelf before the skull has been taken stops its sparkle.
		if(hint02.shelf_up && !hint02.skull_once)
		{
			hint02.sparkle_anim.Stop("Sparkle");
			hint02.shelf_up = false;
		}

		// From the skull view, back returns to the shelf view instead of the base screen and stops
		// the eye animation if it was started.
		if(hint02.skull_up)
		{
			UpScreen("Bg02_Shelf","Upscreen");
			if(hint02.item_use)
			{
				hint02.eye_anim.Stop("St13_Eye");
			}
			hint02.skull_up = false;
		}
	}
	
	protected override void BgAction(int num)
	{
		base.BgAction(num);
		
		#region Bg01
		// The sparkle plays only while background 1 is shown and the door has not been opened.
		if(num != 1)
		{
			if(!hint01.door03_in)
			{
				hint01.sparkle_anim.Stop("Sparkle");
			}
		}
		else if(num == 1)
		{
			if(!hint01.door03_in)
			{
				hint01.sparkle_anim.Play("Sparkle");
			}
		}
		#endregion
		
		#region Bg02
		#endregion
		
		#region Bg03
		#endregion
		
		#region Bg04
		#endregion
		
		#region Bg05
		#endregion
		
		#region Bg06
		#endregion
		
		#region Bg07
		#endregion
		
		#region Bg08
		#endregion
		
		#region Bg09
		#endregion
		
		#region Bg10
		#endregion
	}
	
	protected override  void ShoesCase_Top()
	{
		base.ShoesCase_Top();
		// After the base class toggles the case, item1 is set to z -0.05 while com.shoes_tgl is
		// true and to -0.01 otherwise.
		if(!com.shoes_tgl)
		{
			ItemPosDown();
		}
		else
		{
			ItemPosUp();
		}
	}
	/// <summary>
	/// 髑髏を持った際の処理
	/// </summary>
	private void GimmicSkull()
	{
		// skull_up sends the next back press to the shelf view; skull_once keeps the shelf sparkle
		// off for the rest of the stage.
		hint02.skull_up = true;
		hint02.skull_once = true;
		hint02.sparkle_anim.Stop("Sparkle");
		hint02.sparkle[0].renderer.enabled = false;
		hint02.sparkle[1].renderer.enabled = false;
			
		UpScreenChange("St13_Skull","non");
		if(hint02.item_use)
		{
			hint02.eye_anim.Play("St13_Eye");
		}
	}
	/// <summary>
	/// アイテムを上にする
	/// </summary>
	private void ItemPosUp()
	{
		float x_pos = quest01.item1.transform.localPosition.x;
		float y_pos = quest01.item1.transform.localPosition.y;
		// Only z changes; x and y are read back so the item stays in place while its depth
		// changes.
		quest01.item1.transform.localPosition = new Vector3(x_pos,y_pos,-0.05f);
	}
	/// <summary>
	/// アイテムを下にする
	/// </summary>
	private void ItemPosDown()
	{
		float x_pos = quest01.item1.transform.localPosition.x;
		float y_pos = quest01.item1.transform.localPosition.y;
		quest01.item1.transform.localPosition = new Vector3(x_pos,y_pos,-0.01f);
	}
	#endregion ystart
}
