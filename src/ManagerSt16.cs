/*
 * Stage controller built on GameManager with a shake-to-reveal monitor and a three-digit lock.
 * StageUpdate counts left-right shakes only while the monitor view is open, and the tenth shake
 * calls GimmicMonitor. GimmicMonitor swaps in the second monitor sprites and starts an ECG sound;
 * after that, CrossFade replays a second sound on a timer while the view stays open. Digit taps
 * run BtnToggle and ToggleCheck, and the right digits disable the keys and start StageClear half a
 * second later.
 */
using UnityEngine;
using System.Collections;
using System;

public class ManagerSt16 : GameManager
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
	#endregion
	
	#region Hint
	[Serializable]public struct Hint01
	{
		public bool flower_up{ get; set; }
		/// <summary>
		/// While true, CrossFade skips the frame so the timer does not advance.
		/// </summary>
		public bool pause;		//time停止フラグ
		public float timer;	//現在のtime
	}
	[Serializable]public struct Hint02
	{
		public bool			monitor_up	{ get; set; }
		public bool			shake_ok	{ get; set; }
		public bool			shake_tgl	{ get; set; }
		public int			shake_cnt	{ get; set; }
		public float		katamuki_x;
		public GameObject	monitor01;
		public GameObject	dummy01;
		public tk2dSprite	monitor02;
		public tk2dSprite	dummy02;
	}
	public Hint01				hint01;
	public Hint02				hint02;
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
		if(hint02.monitor_up && !hint02.shake_ok)
		{
			hint02.katamuki_x = Input.acceleration.x;
			
			// One shake is an x value below -0.5, which arms shake_tgl, followed by a value above
			// 0.5, which disarms it and adds one to shake_cnt; holding one side never counts
			// twice.
			if(!hint02.shake_tgl && hint02.katamuki_x < -0.5f)
			{
				hint02.shake_tgl = true;
			}
			else if(hint02.shake_tgl && hint02.katamuki_x > 0.5f)
			{
				hint02.shake_tgl = false;
				hint02.shake_cnt++;
			}
			// Once GimmicMonitor sets shake_ok, counting stops, so the count cannot pass 10.
			if(hint02.shake_cnt == 10)
			{
				GimmicMonitor();
			}
		}
		if(hint02.monitor_up && hint02.shake_ok)
		{
			CrossFade();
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
			#region BG04
		case "St16_Flower":
			hint01.flower_up = true;
			UpScreenChange("St16_Flower","non");
			break;
			#endregion	
			#region BG03
		case "Bg03_Monitor":
			hint02.monitor_up = true;
			if(hint02.shake_ok)
			{
				AudioController.Play("st03_ecg02");
			}
			break;
			#endregion
			#region StageClear
		case "Clear_Btn":	students.SetActive(false);    break;
			#endregion	
		}
		
		if(Name.Contains("St16_Input_0"))
		{
			AudioController.Play("btn_input");
			int num;//分岐用の数字を取得
			int.TryParse(Name.Replace("St16_Input_0",string.Empty),out num);
			BtnToggle(num-1);
		}
	}
	
	
	protected override void BackBtnAction()
	{
		base.BackBtnAction();
		
		#region Bg04
		if(hint01.flower_up)
		{
			UpScreen("Bg04_Wood","Upscreen");
			hint01.flower_up = false;
		}
		#endregion
		
		#region Bg03
		if(hint02.monitor_up)
		{
			if(hint02.shake_ok)
			{
				// Both sounds are stopped only if the monitor was revealed, since neither plays
				// before that.
				AudioController.Stop("st03_ecg02");
				AudioController.Stop("st03_ecg03");
			}
			hint02.monitor_up = false;
		}
		#endregion
	}
	private void GimmicMonitor()
	{
		hint02.shake_ok = true;
		hint02.monitor01.SetActive(false);
		hint02.dummy01.SetActive(false);
		hint02.monitor02.renderer.enabled = true;
		hint02.dummy02.renderer.enabled = true;
		
		AudioController.Play("st03_ecg02");
	}	// Toggle10用
	public void BtnToggle(int num)
	{
		// Digits cycle 0 to 9 and the sprite name is built from the new digit, e.g. 9 wraps to 0
		// and shows "tenkey_n_0".
		if(input.number[num] == 9)
		{
			input.number[num] = 0;
		}
		else
		{
			input.number[num]++;
			
		}
		input.sprt[num].SetSprite("tenkey_n_" + input.number[num]);
		ToggleCheck();
	}
	
	private void ToggleCheck()
	{
		if(input.number[0] == 8 && input.number[1] == 3 && input.number[2] == 3)
		{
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
	
	private void CrossFade()
	{
		if(hint01.pause)
		{
			return;
		}
		hint01.timer = hint01.timer + Time.deltaTime;
		
		// The timer is not reset when the view closes, so the remaining wait carries over to the
		// next visit.
		if(hint01.timer >= 8.919f)
		{
			AudioController.Play("st03_ecg03");
			hint01.timer = 0f;
		}
	}
	#endregion ystart
}
