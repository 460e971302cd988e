/*
 * Stage controller built on GameManager that combines a tilt gimmick and a four-dial lock. While
 * the platform view is open, StageUpdate reads the accelerometer, and an x value below -0.5 runs
 * GimmicBall. GimmicBall plays the ball animation, locks the close button and menu for three
 * seconds, then swaps the smoke sprites for the dummy. Dial taps go through BtnToggle and
 * ToggleCheck. A solved lock shows post_top, disables the input sprite and leaves the view through
 * the back button, while the stage clear itself starts from a separate "StageClear" tap.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt15 : GameManager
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
		public GameObject	post_top;
		public tk2dSprite	St15_Input;
		public bool			input_up	{ get; set; }
	}
	public Question01 quest01;
	#endregion
	
	#region Hint
	[Serializable]public struct Hint01
	{
		public Animation	smoke_anim;
		public Animation	ball_anim;
		public float		katamuki_x;
		public tk2dSprite	st15_dummy;
		public tk2dSprite	smoke_dummy;
		public tk2dSprite	smoke_top;
		public tk2dSprite	smoke_bottom;
		/// <summary>
		/// Set by GimmicBall and never cleared, so the ball runs once and the smoke animation stays
		/// stopped afterwards.
		/// </summary>
		public bool			clear_smoke	{ get; set; }
		public bool			plat_up	{ get; set; }
	}
	public Hint01 hint01;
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
		StartCoroutine ("_Start");
	}
	
	IEnumerator _Start()
	{
		yield return new WaitForSeconds(3.5f);
		StopCoroutine ("_Start");
	}
	
	/********
	 *	ステージアップデート
	 */
	protected override void StageUpdate()
	{
		if(hint01.plat_up && !hint01.clear_smoke)
		{
			hint01.katamuki_x = Input.acceleration.x;
			if(hint01.katamuki_x < -0.5f)
			{
				// This runs every frame the condition holds, but GimmicBall sets clear_smoke
				// before its first yield, so only one instance starts.
				StartCoroutine("GimmicBall");
			}
		}
	}
	
	/********
	 *	ボトムメニュー
	 */
	protected override void UpScreenGimmic(string Name)
	{
		base.UpScreenGimmic(Name);
		switch(Name)
		{
			#region BG07
		case "Bg07_Platform":
			hint01.plat_up = true;
			break;
			#endregion	
		case "St15_Input":
			quest01.input_up = true;
			UpScreenChange("St15_Input","non");
			break;
		case "StageClear":StartCoroutine(StageClear()); break;
			#region StageClear
		case "Clear_Btn":	students.SetActive(false);    break;
			#endregion	
		}
		if(Name.Contains("St15_Input_0"))
		{
			AudioController.Play("btn_input");
			int num;//分岐用の数字を取得
			int.TryParse(Name.Replace("St15_Input_0",string.Empty),out num);
			BtnToggle(num-1);
		}
	}
	
	
	protected override void BackBtnAction()
	{
		base.BackBtnAction();
		if(hint01.plat_up)
		{
			hint01.plat_up = false;
		}
		if(quest01.input_up)
		{
			// Closing the input view returns to the post view rather than the base screen.
			UpScreen("Bg05_Post","Upscreen");
			quest01.input_up = false;
		}
	}
	
	protected override void BgAction(int num)
	{
		base.BgAction(num);
		
		#region Bg01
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
		if(num != 7)
		{
			if(!hint01.clear_smoke)
			{
				hint01.smoke_anim.Stop("St15_Smoke_Dummy");
			}
		}
		else if(num == 7)
		{
			if(!hint01.clear_smoke)
			{
				hint01.smoke_anim.Play("St15_Smoke_Dummy");
			}
		}
		#endregion
		#region Bg08
		#endregion
		#region Bg09
		#endregion
		#region Bg10
		#endregion
	}
	
	// Toggle4用
	public void BtnToggle(int num)
	{
		if(input.number[num] == 3)
		{
			input.number[num] = 0;
		    input.sprt[num].transform.localEulerAngles = new Vector3 (0, 0, 0);
			// Dial 0 also drives the St15_Input sprite, so that sprite's rotation mirrors the
			// first dial.
			if(num == 0)
			{
				quest01.St15_Input.transform.localEulerAngles = new Vector3 (0, 0,0);
			}
		}
		else
		{
			input.number[num]++;
			input.sprt[num].transform.localEulerAngles = new Vector3 (0,0,input.sprt[num].transform.localEulerAngles.z-90);
			if(num == 0)
			{
				quest01.St15_Input.transform.localEulerAngles = new Vector3 (0,0,quest01.St15_Input.transform.localEulerAngles.z-90);
			}
		}
		ToggleCheck();
	}
	
	private void ToggleCheck()
	{
		// The first dial must sit at 0, which means either untouched or turned through a full four
		// steps.
		if(input.number[0] == 0 && input.number[1] == 2
		   && input.number[2] == 3 && input.number[3] == 1 )
		{
			for(int i = 0; i < input.sprt.Length;i++)
			{
				input.sprt[i].collider.enabled = false;
			}
			Invoke("InvokeClear",0.5f);
		}
	}
	
	private IEnumerator GimmicBall()
	{
		hint01.clear_smoke = true;
		hint01.ball_anim.Play("St15_Ball");
		tool.upscreen_close.SetActive(false);
		tool.menu.collider2D.enabled = false;
		yield return new WaitForSeconds(3f);
		hint01.smoke_dummy.renderer.enabled = false;
		hint01.smoke_top.renderer.enabled = false;
		hint01.smoke_bottom.renderer.enabled = false;
		hint01.st15_dummy.renderer.enabled = true;
		hint01.smoke_anim.Stop("St15_Smoke_Dummy");
		tool.upscreen_close.SetActive(true);
		tool.menu.collider2D.enabled = true;
		StopCoroutine("GimmicBall");
	}
	
	
	
	private void InvokeClear()
	{
		quest01.post_top.SetActive(true);
		quest01.St15_Input.collider.enabled = false;
		// Passes BackBtnStr to the back-button handler so the input view closes the same way a
		// user's back press would.
		BackBtnOnMouseDown(BackBtnStr);
	}
	#endregion ystart
}
