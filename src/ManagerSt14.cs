/*
 * Stage controller built on GameManager that handles a car view with a hint sparkle and a
 * three-dial rotary lock. Tapping a dial calls BtnToggle, which steps that dial through four
 * positions, rotates its sprite and runs ToggleCheck. The right combination locks the dials and
 * starts StageClear after half a second. The car_up flag, set when the input view opens, makes the
 * back button return to the car view and keeps BgAction from replaying the sparkle.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt14 : GameManager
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
		public bool	input_up	{ get; set; }
	}
	public Question01 quest01;
	#endregion
	
	#region Hint
	[Serializable]public struct Hint01
	{
		public Animation	sparkle_anim;	//きらきら
		public tk2dSprite[]	sparkle;		//sparkle_anim中のsprite
		public bool			car_up	{ get; set; }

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
	
	/********
	 *	ボトムメニュー
	 */
	protected override void UpScreenGimmic(string Name)
	{
		base.UpScreenGimmic(Name);
		switch(Name)
		{
			#region BG05
		case "Bg05_Car":
			hint01.sparkle_anim.Stop("Sparkle");
			hint01.sparkle[0].renderer.enabled = false;
			hint01.sparkle[1].renderer.enabled = false;
			break;
		case "St14_Input":
			UpScreenChange("St14_Input","non");
			hint01.car_up = true;
			break;
			#endregion	
			#region StageClear
		case "Clear_Btn":	students.SetActive(false);    break;
			#endregion	
		}
		if(Name.Contains("St14_Input_0"))
		{
			AudioController.Play("st04_gear");
			int num;//分岐用の数字を取得
			// "St14_Input_02" leaves "2", which selects dial index 1.
			int.TryParse(Name.Replace("St14_Input_0",string.Empty),out num);
			BtnToggle(num-1);
		}
	}
	
	
	protected override void BackBtnAction()
	{
		base.BackBtnAction();
		if(hint01.car_up)
		{
			UpScreen("Bg05_Car","Upscreen");
			hint01.car_up = false;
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
			if(!hint01.car_up)
			{
				hint01.sparkle_anim.Stop("Sparkle");
			}
		}
		else if(num == 5)
		{
			if(!hint01.car_up)
			{
				hint01.sparkle_anim.Play("Sparkle");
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
	
	// Toggle4用
	public void BtnToggle(int num)
	{
		// Each dial holds 0 to 3. From 3 it wraps to 0 and the sprite snaps back to 0 degrees;
		// otherwise z drops by another 90, e.g. going from 1 to 2 moves it from -90 to -180.
		if(input.number[num] == 3)
		{
			input.number[num] = 0;
			input.sprt[num].transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
		else
		{
			input.number[num]++;
			input.sprt[num].transform.localEulerAngles = new Vector3 (0,0,input.sprt[num].transform.localEulerAngles.z-90);
		}
		ToggleCheck();
	}
	
	private void ToggleCheck()
	{
		if(input.number[0] == 2 && input.number[1] == 1 && input.number[2] == 3 )
		{
			// Every dial collider is disabled so no press can change the solved combination during
			// the 0.5 second wait.
			for(int i = 0; i < input.sprt.Length;i++)
			{
				input.sprt[i].collider.enabled = false;
			}
			Invoke("InvokeClear",0.5f);	
		}
	}
	
	private void InvokeClear()
	{
		StartCoroutine("StageClear");
	}
	#endregion ystart
}
