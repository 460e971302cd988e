/*
 * Stage controller built on GameManager with four hint buttons, a shoes view sparkle and a
 * three-key lock. Each hint button plays a click, and GimmicHint swaps both the hint sprite and
 * its dummy to the matching image. Key taps step a four-position key through BtnToggle.
 * ToggleCheck starts StageClear half a second after the right combination, with the keys, menu and
 * close button disabled. BgAction runs the Bg06 sparkle and the com character animation only while
 * that background is shown.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt19 : GameManager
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
	}
	public Question01 quest01;
	#endregion
	
	#region Hint
	[Serializable]public struct Hint01
	{
		public tk2dSprite	sprt;
		public tk2dSprite	dummy;
	}
	[Serializable]public struct Hint02
	{
		public Animation	sparkle_anim;	//きらきら
		public tk2dSprite[]	sparkle;		//sparkle_anim中のsprite
		/// <summary>
		/// Set when the shoes view opens so BgAction stops restarting its sparkle.
		/// </summary>
		public bool			shose_up	{ get; set; }
	}
	
	public Hint01 hint01;
	public Hint02 hint02;
	#endregion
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
	
	/********
	 *	ボトムメニュー
	 */
	
	
	protected override void UpScreenGimmic(string Name)
	{
		base.UpScreenGimmic(Name);
		switch(Name)
		{
		case "St19_Btn01":
			AudioController.Play("btn_input");
			GimmicHint(1);
			break;
		case "St19_Btn02":
			AudioController.Play("btn_input");
			GimmicHint(2);
			break;
		case "St19_Btn03":
			AudioController.Play("btn_input");
			GimmicHint(3);
			break;
		case "St19_Btn04":
			AudioController.Play("btn_input");
			GimmicHint(4);
			break;
		case "Bg06_Shoes":
			hint02.sparkle_anim.Stop("Sparkle");
			hint02.sparkle[0].renderer.enabled = false;
			hint02.sparkle[1].renderer.enabled = false;
			hint02.shose_up = true;
			break;

		}
		
		if(Name.Contains("St19_Input_0"))
		{
			AudioController.Play("btn_input");
			int num;//分岐用の数字を取得
			int.TryParse(Name.Replace("St19_Input_0",string.Empty),out num);
			BtnToggle(num-1);
		}
	}
	
	
	protected override void BackBtnAction()
	{
		base.BackBtnAction();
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
		if(num != 6)
		{
			if(!hint02.shose_up)
			{
				hint02.sparkle_anim.Stop("Sparkle");
			}
			// The character animation stops on every switch away and restarts on return, whatever
			// shose_up holds.
			com.Bg06_Female01_anim.Stop("Bg06_Female01_ana");
		}
		else if(num == 6)
		{
			if(!hint02.shose_up)
			{
				hint02.sparkle_anim.Play("Sparkle");
			}
			com.Bg06_Female01_anim.Play("Bg06_Female01_ana");
			
		}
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
	
	// Toggle4用
	public void BtnToggle(int num)
	{
		// Keys cycle 0 to 3 and the sprite is "tenkey_m_" plus the digit, e.g. 3 wraps to 0 and
		// shows "tenkey_m_0".
		if(input.number[num] == 3)
		{
			input.number[num] = 0;
		}
		else
		{
			input.number[num]++;
		}
		input.sprt[num].SetSprite("tenkey_m_" + input.number[num]);
		ToggleCheck();
	}
	
	private void ToggleCheck()
	{
		// The target is 1, 0, 2 on the first three keys.
		if(input.number[0] == 1 && input.number[1] == 0
		   && input.number[2] == 2 )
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
	
	private void GimmicHint(int num)
	{
		// The name is built from the button number, so button 3 shows "st19_hint03" on both
		// sprites.
		hint01.sprt.SetSprite("st19_hint0" + num);
		hint01.dummy.SetSprite("st19_hint0" + num);
	}
	#endregion ystart
}
