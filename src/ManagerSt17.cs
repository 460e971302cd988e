/*
 * Stage controller built on GameManager with a dirt-wiping hint and a four-press eye sequence
 * lock. Each press of buttons 1 to 4 appends its digit to st17.input_num and starts GimmicEye.
 * GimmicEye moves the two eye objects with ObjectMove while hiding every input button, then checks
 * the typed prefix. Any entry that is not a prefix of "2143" resets the sequence, so the fourth
 * press reaches ToggleCheck only with the full code, which hides the inputs, locks the menu and
 * starts StageClear.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt17 : GameManager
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
		public tk2dSprite	st17_dummy01;	//アイテム表示時
		public tk2dSprite	st17_dummy02;	//アイテム表示時
	}
	public Question01 quest01;
	#endregion
	
	#region Hint
	[Serializable]public struct Hint01
	{
		public tk2dSprite	st17_dirt;	//クイック表示時
		public tk2dSprite	st17_dummy;	//クイック表示時
	}
	public Hint01 hint01;
	#endregion
	
	#region St17Input
	[Serializable]public struct St17Input
	{
		public string		input_num;
		/// <summary>
		/// Counts the presses in the current attempt and is reset together with input_num whenever
		/// the sequence goes wrong.
		/// </summary>
		public int			input_cnt;
		public int			input_max;
		public GameObject[]	st17_Eye;
		public GameObject[]	st17_input;
	}
	public St17Input st17;
	public GameObject students;
	
	// コルーチン用
	IEnumerator col01;
	/// <summary>
	/// Paired with col01, this holds one of the two eye-move enumerators so GimmicEye can stop them
	/// after waiting.
	/// </summary>
	IEnumerator col02;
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
		
		st17.input_max = 4;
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
			#region Question01
		case "Item1":	
			quest01.st17_dummy01.renderer.enabled = false;
			quest01.st17_dummy02.renderer.enabled = false;
			break;
			#endregion
		case "St17_Dirt":
			// The wipe needs Item1: it consumes the item, hides the dummy at once and fades the
			// dirt through GimmicCloth.
			if(IM.item_state.Contains("Item1"))
			{
				AudioController.Play("st18_wipe");
				IM.UseItemViewDisable(1);
				hint01.st17_dummy.renderer.enabled = false;				
				StartCoroutine("GimmicCloth");
			}
			break;
			#region StageClear
		case "Clear_Btn":	students.SetActive(false);    break;
			#endregion	
		}
		
		if(Name.Contains("St17_Input_0"))
		{
			AudioController.Play("btn_input");
			int num;//分岐用の数字を取得
			int.TryParse(Name.Replace("St17_Input_0",string.Empty),out num);
			// Unlike the dial stages, the parsed number is passed unchanged, so "St17_Input_02" is
			// button 2.
			BtnToggle(num);
		}
	}
	
	
	protected override void BackBtnAction()
	{
		base.BackBtnAction();
	}

	public void BtnToggle(int num)
	{
		st17.input_cnt++;
		if(num == 1)
		{
			st17.input_num = st17.input_num + "1";
			StartCoroutine("GimmicEye",1);
		}
		else if(num == 2)
		{
			st17.input_num = st17.input_num + "2";
			StartCoroutine("GimmicEye",2);
		}
		else if(num == 3)
		{
			st17.input_num = st17.input_num + "3";
			StartCoroutine("GimmicEye",3);
		}
		else if(num == 4)
		{
			st17.input_num = st17.input_num + "4";
			StartCoroutine("GimmicEye",4);
		}
	}
	
	private void ToggleCheck()
	{
		if(st17.input_num == "2143")
		{
			for(int i = 0; i < input.sprt.Length;i++)
			{
				st17.st17_input[i].SetActive(false);
			}
			tool.upscreen_close.SetActive(false);
			tool.menu.collider2D.enabled = false;
			StartCoroutine("StageClear");	
		}
		else
		{
			st17.input_cnt = 0;
			st17.input_num = string.Empty;
		}
	}
	
	private IEnumerator GimmicEye(int num)
	{
		if(num == 1)
		{
			col01 = ObjectMove(st17.st17_Eye[0],1,-0.8f,0.1f);
			col02 = ObjectMove(st17.st17_Eye[1],1,0.7f,0.1f);
		}
		else if(num == 2)
		{
			col01 = ObjectMove(st17.st17_Eye[0],1,-0.6f,0.1f);
			col02 = ObjectMove(st17.st17_Eye[1],1,0.9f,0.1f);
		}
		else if(num == 4)
		{
			col01 = ObjectMove(st17.st17_Eye[0],1,-0.6f,0.4f);
			col02 = ObjectMove(st17.st17_Eye[1],1,0.7f,0.4f);
		}
		else if(num == 3)
		{
			col01 = ObjectMove(st17.st17_Eye[0],1,-0.6f,0.1f);
			col02 = ObjectMove(st17.st17_Eye[1],1,0.7f,0.1f);
		}
		// The inputs stay hidden until the eye moves finish, so no press can start a second move
		// in the meantime.
		st17.st17_input[0].SetActive(false);
		st17.st17_input[1].SetActive(false);
		st17.st17_input[2].SetActive(false);
		st17.st17_input[3].SetActive(false);
		StartCoroutine(col01);
		// Both moves start together, but only col02 is awaited before the inputs return.
		yield return StartCoroutine(col02);

		st17.st17_input[0].SetActive(true);
		st17.st17_input[1].SetActive(true);
		st17.st17_input[2].SetActive(true);
		st17.st17_input[3].SetActive(true);
		
		// Example: presses 2, 1, 3 give "213", which is not one of these prefixes, so the count
		// and the text reset to empty.
		if(st17.input_num == "2" || st17.input_num == "21" || st17.input_num == "214" || st17.input_num == "2143")
		{
		}
		else
		{
			st17.input_cnt = 0;
			st17.input_num = string.Empty;
		}
		
		if(st17.input_cnt == 4)
		{
			ToggleCheck();
		}

		StopCoroutine(col01);
		StopCoroutine(col02);
	}
	private IEnumerator GimmicCloth()
	{
		IEnumerator goalpha0 = GoAlpha0(hint01.st17_dirt,1f,1f);
		// The close button and menu stay disabled for the whole fade, so the view cannot be left
		// partway through.
		tool.upscreen_close.SetActive(false);
		tool.menu.collider2D.enabled = false;
		yield return StartCoroutine(goalpha0);
		tool.upscreen_close.SetActive(true);
		tool.menu.collider2D.enabled = true;
		StopCoroutine(goalpha0);
		StopCoroutine("GimmicCloth");
	}
	
	#endregion ystart
}
