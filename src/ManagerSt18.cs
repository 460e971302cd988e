/*
 * Stage controller built on GameManager with a wipe-to-reveal hint, a clock view with a sparkle
 * and a five-digit lock. After the 3.5 second start delay, a fade enumerator is prepared in
 * go_alpha0, and GimmicHint runs it later when Item1 is used on the hint. Digit taps run BtnToggle
 * and ToggleCheck; the right digits disable the keys, menu and close button and start StageClear
 * after half a second. Rack_Top changes item1's depth when the rack is toggled.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt18 : GameManager
{
	/*******
	 *	変数設定スクリプト
	 */
	// start position 
	#region ystart:変数設定スクリプト
	/********
	 *	初期設定
	 */
	
	// コルーチン用
	IEnumerator go_alpha0;
	
	#region Question
	[Serializable]public struct Question01
	{
		public GameObject	item1;
		public bool			input_up { get; set; }
	}
	public Question01 quest01;
	#endregion
	
	#region Hint
	[Serializable]public struct Hint01
	{
		public tk2dSprite	sprt;
		public tk2dSprite	dummy;
	}
	public Hint01 hint01;
	#endregion
	
	#region Hint02
	[Serializable]public struct Hint02
	{
		public Animation	sparkle_anim;	//きらきら
		public tk2dSprite[]	sparkle;		//sparkle_anim中のsprite
		/// <summary>
		/// Set when the clock view opens, after which BgAction stops replaying the sparkle.
		/// </summary>
		public bool			clock_up	{ get; set; }
	}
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
	protected override void StageStart()
	{
		StartCoroutine ("_Start");
	}
	
	IEnumerator _Start()
	{
		yield return new WaitForSeconds(3.5f);
		// The fade is built here, after the delay, and run later by GimmicHint, so the hint relies
		// on this step having run.
		go_alpha0 = GoAlpha0(hint01.sprt,1f,1f);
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
		case "St18_Hint01":
			if(IM.item_state.Contains("Item1"))
			{
				AudioController.Play("st18_wipe");
				IM.UseItemViewDisable(1);
				StartCoroutine("GimmicHint");
			}
			break;
		case "St18_Input":
			UpScreenChange("St18_Input","non");
			quest01.input_up = true;
			break;
		case "Bg05_Clock":
			hint02.sparkle_anim.Stop("Sparkle");
			hint02.sparkle[0].renderer.enabled = false;
			hint02.sparkle[1].renderer.enabled = false;
			hint02.clock_up = true;
			break;
			#region StageClear
		case "Clear_Btn":	students.SetActive(false);    break;
			#endregion	
		}
		
		if(Name.Contains("St18_Input_0"))
		{
			AudioController.Play("btn_input");
			int num;//分岐用の数字を取得
			int.TryParse(Name.Replace("St18_Input_0",string.Empty),out num);
			BtnToggle(num-1);
		}
	}
	
	
	protected override void BackBtnAction()
	{
		base.BackBtnAction();
		if(quest01.input_up)
		{
			// Leaving the input view returns to the clock view.
			UpScreen("Bg05_Clock","Upscreen");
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
		if(num != 5)
		{
			if(!hint02.clock_up)
			{
				hint02.sparkle_anim.Stop("Sparkle");
			}
		}
		else if(num == 5)
		{
			if(!hint02.clock_up)
			{
				hint02.sparkle_anim.Play("Sparkle");
			}
		}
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
	
	protected override void Rack_Top()
	{
		base.Rack_Top();
		// Sets item1's z to -0.05 while com.rack_tgl is true and to -0.01 otherwise.
		if(com.rack_tgl)
		{
			ObjectPos(quest01.item1,65535f,65535f,-0.05f);
		}
		else
		{
			ObjectPos(quest01.item1,65535f,65535f,-0.01f);
		}
	}
	
	public void BtnToggle(int num)
	{
		if(input.number[num] == 9)
		{
			input.number[num] = 0;
		}
		else
		{
			input.number[num]++;
		}
		input.sprt[num].SetSprite("tenkey_a_" + input.number[num]);
		ToggleCheck();
	}
	
	private void ToggleCheck()
	{
		// The five keys are checked in order against 1, 5, 1, 5, 0. Each key steps 0 to 9 and
		// wraps, showing "tenkey_a_" plus the digit.
		if(input.number[0] == 1 && input.number[1] == 5
		   && input.number[2] == 1 && input.number[3] == 5
		   && input.number[4] == 0)
		{
			for(int i = 0; i < input.sprt.Length;i++)
			{
				input.sprt[i].collider.enabled = false;
			}
			tool.menu.collider2D.enabled = false;
			tool.upscreen_close.SetActive(false);
			Invoke("InvokeClear",0.5f);	
		}
	}
	
	private void InvokeClear()
	{
		StartCoroutine("StageClear");
	}

	
	
	private IEnumerator GimmicHint()
	{
		tool.upscreen_close.SetActive(false);
		tool.menu.collider2D.enabled = false;
		// Closing stays locked while the stored fade runs; afterwards the dummy sprite is hidden
		// and the controls return.
		yield return StartCoroutine(go_alpha0);
		hint01.dummy.renderer.enabled = false;
		tool.upscreen_close.SetActive(true);
		tool.menu.collider2D.enabled = true;
		StopCoroutine (go_alpha0);
		StopCoroutine ("GimmicHint");
	}
	#endregion ystart
}
