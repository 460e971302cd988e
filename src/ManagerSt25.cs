/*
 * Runs one stage of the game: gimmick names from taps go through UpScreenGimmic, which plays the
 * first-door sound, counts shelf hits and passes lever taps on to BtnToggle. The third hit unlocks
 * the hint button, and GimmicBtn then enables the lever inputs and sets quest01.hint. With that
 * flag set, the next back-button press flashes the reset base once. Every lever tap ends in
 * ToggleCheck; the right combination starts InvokeClear, which runs StageClear and then sets
 * End_Flg. The next LeftMove then starts GameEnd, which plays the ending, saves and loads the
 * Ending scene.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class ManagerSt25 : GameManager
{

	#region struct Question01

	/// <summary>
	/// 問題1 を 管理する構造体
	/// </summary>
	[Serializable]
	public struct Question01
	{
		/// <summary>
		/// 割れた物置棚を 管理する tk2dSprite
		/// </summary>
		public tk2dSprite break_01,break_02;

		/// <summary>
		/// 割れた物置棚の破片を 確認する為の ダミー tk2dSprite
		/// </summary>
		public tk2dSprite dummy_01,dummy_02;

		/// <summary>
		/// 攻撃された物置棚を 管理する GameObject
		/// </summary>
		public GameObject rack;

		/// <summary>
		/// 攻撃された物置棚の破片を 管理する GameObject
		/// </summary>
		public GameObject dummy;

		/// <summary>
		/// 初期化ヒントの ボタン を 管理する tk2dSprite
		/// </summary>
		public tk2dSprite hint_02;

		/// <summary>
		/// ヒントを表示しているか 確認する為の フラグ
		/// </summary>
		public bool hint;

		/// <summary>
		/// 初回表示時の 扉SE を鳴らす為の フラグ
		/// </summary>
		public bool first;

		/// <summary>
		/// 物置棚を 攻撃した回数
		/// </summary>
		public int attack{ get; set;}
	}

	#endregion

	#region struct TheEnd

	/// <summary>
	/// End を 管理する構造体
	/// </summary>
	[Serializable]
	public struct TheEnd{

		/// <summary>
		/// 定位置に戻した為 色が変わった 電光掲示板 を 管理する GameObject
		/// </summary>
		public GameObject red;

		/// <summary>
		/// クリア瞬間時に 机を右から左に動かす Animation
		/// </summary>
		public Animation end_anim;

		/// <summary>
		/// 机が左側に移動したら 生徒達を 表示する為の GameObject
		/// </summary>
		public GameObject students;
		/// <summary>
		/// 机が左側に移動したら Flowerを表示する為の GameObject
		/// </summary>
		public GameObject Flower;

		/// <summary>
		/// クリア後に エンディングを 開始する為の フラグ
		/// </summary>
		public bool End_Flg{ get; set;}
	}

	#endregion

	#region struct Question02

	/// <summary>
	/// 問題2 を 管理する構造体
	/// </summary>
	[Serializable]
	public struct Question02{
		/// <summary>
		/// 1列目の 大から小までの タイマーレバーを 管理する tk2dSprite配列
		/// </summary>
		public tk2dSprite[] bar_01;

		/// <summary>
		/// 2列目の 大から小までの タイマーレバーを 管理する tk2dSprite配列
		/// </summary>
		public tk2dSprite[] bar_02;

		/// <summary>
		/// 3列目の 大から小までの タイマーレバーを 管理する tk2dSprite配列
		/// </summary>
		public tk2dSprite[] bar_03;

		/// <summary>
		/// 4列目の 大から小までの タイマーレバーを 管理する tk2dSprite配列
		/// </summary>
		public tk2dSprite[] bar_04;

		/// <summary>
		/// 1つ前の状態を 保存しておくための 1列目の 大から小までの タイマーレバーの ダミー tk2dSprite配列
		/// </summary>
		public tk2dSprite[] dummy_01;

		/// <summary>
		/// 1つ前の状態を 保存しておくための 2列目の 大から小までの タイマーレバーの ダミー tk2dSprite配列
		/// </summary>
		public tk2dSprite[] dummy_02;

		/// <summary>
		/// 1つ前の状態を 保存しておくための 3列目の 大から小までの タイマーレバーの ダミー tk2dSprite配列
		/// </summary>
		public tk2dSprite[] dummy_03;

		/// <summary>
		/// 1つ前の状態を 保存しておくための 4列目の 大から小までの タイマーレバーの ダミー tk2dSprite配列
		/// </summary>
		public tk2dSprite[] dummy_04;

		/// <summary>
		/// ゲーム起動後に 初期化ボタンを押した際に タイマーレバーの位置を戻す為の 台 tk2dSprite
		/// </summary>
		public tk2dSprite input_base;

		/// <summary>
		/// ヒントの矢印ボタンを押した際に 初期化ボタンが点滅する為の ボタン tk2dSprite
		/// </summary>
		public tk2dSprite dummy_base;
	}

	#endregion

	/// <summary>
	/// 問題1を 管理するためのの 構造体
	/// </summary>
	public Question01 quest01;

	/// <summary>
	/// 問題2のを 管理するためのの 構造体
	/// </summary>
	public Question02 quest02;

	/// <summary>
	/// End を 管理するためのの 構造体
	/// </summary>
	public TheEnd the_end;

	/// <summary>
	/// tk2dSprite の IEnumerator を 管理する 変数
	/// </summary>
	private IEnumerator go_alpha255;

	private static Dictionary<string, int> kk;

	#region void StageStart()

	/// <summary>
	/// ステージの初期化を行う
	/// </summary>
	protected override void StageStart ()
	{
		// The coroutine is started by its string name so that it can stop itself by that name; it
		// only waits 3.5 seconds and changes no state.
		StartCoroutine("_Start");
	}

	private IEnumerator _Start ()
	{
		yield return new WaitForSeconds (3.5f);
		StopCoroutine("_Start");
	}

	#endregion

	#region void UpScreenGimmic(string name)

	/// <summary>
	/// <para>ギミック発動時に 行動する。</para>
	/// パラメータ:
	/// </summary>
	/// <param name="name">Name.</param>
	protected override void UpScreenGimmic(string Name)
	{
		base.UpScreenGimmic (Name);

		// The three door cases share quest01.first: whichever door opens first plays op_lol2, and
		// the flag flips to true so later door opens stay silent. Door01 only plays the sound;
		// Door02 and Door03 then run their own handlers.
		switch (Name) {
		case "Bg01_Door01":
			if(!quest01.first)
			{
				AudioController.Play("op_lol2");
				quest01.first = !quest01.first;
			}
			break;
		
		case "Bg01_Door02":
			if(!quest01.first)
			{
				AudioController.Play("op_lol2");
				quest01.first = !quest01.first;
			}
			this.Bg01_Door02();
			break;
			
		case "Bg01_Door03":
			if(!quest01.first)
			{
				AudioController.Play("op_lol2");
				quest01.first = !quest01.first;
			}
			this.Bg01_Door03();
			break;
			
		case "St25_Attack":
			this.GimmicAttack();
			break;

		case "St25_Hint02":
			AudioController.Play("st24_kachi");
			this.GimmicBtn();
			break;

		default:
			break;
		}
		
		
		// This check runs after the switch, for every name. For "St25_Input_03" the prefix is
		// removed, leaving "3", and k-1 gives row index 2 for BtnToggle.
		if(Name.Contains("St25_Input_0"))
		{
			AudioController.Play("btn_input");

			int k;
			int.TryParse(Name.Replace("St25_Input_0",String.Empty),out k);				
			this.BtnToggle(k-1);
		}
	}

	#endregion

	#region void LeftMove()

	/// <summary>
	/// <para>ベース画像が 左に動いた際に 行動する。</para>
	/// パラメータ:
	/// </summary>
	public override void LeftMove()
	{
		base.LeftMove();

		// End_Flg becomes true only at the end of InvokeClear, so the ending starts on the first
		// left move after the stage is cleared.
		if(the_end.End_Flg)
		{
			StartCoroutine ("GameEnd");
		}
	}

	#endregion

	#region void BackBtnAction()

	/// <summary>
	/// <para>戻るボタン押下後に 行動する。</para>
	/// パラメータ:
	/// </summary>
	protected override void BackBtnAction()
	{
		base.BackBtnAction();

		// quest01.hint is set by GimmicBtn and cleared when GimmicHintBase finishes, so the
		// reset-base flash plays once per press of the hint button.
		if(quest01.hint)
		{
			StartCoroutine("GimmicHintBase");
		}
	}

	#endregion

	#region void GimmicAttack()

	private void GimmicAttack()
	{
		// The counter rises on every hit. Hits 1 and 2 each show one more crack sprite with its
		// dummy. Hit 3 swaps the rack for the debris and enables the hint button's collider. Later
		// hits change nothing else.
		quest01.attack++;
		if(quest01.attack == 1)
		{	
			AudioController.Play("st25_crash");
			quest01.break_01.renderer.enabled = true;
			quest01.dummy_01.renderer.enabled = true;

		}else if(quest01.attack == 2)
		{
			AudioController.Play("st25_crash");
			quest01.break_02.renderer.enabled = true;
			quest01.dummy_02.renderer.enabled = true;
		}else if(quest01.attack == 3)
		{
			AudioController.Play("st25_crash");
			quest01.rack.SetActive(false);
			quest01.dummy.SetActive (true);
			quest01.hint_02.collider.enabled = true;
		}
	}

	#endregion

	#region IEnumerator GimmicHintBase()

	/// <summary>
	/// <para>ギミックで 発生した方法を 問題でヒントとして表示する。</para>
	/// パラメータ:
	/// </summary>
	/// <returns>The hint base.</returns>
	private IEnumerator GimmicHintBase()
	{
		// While dummy_base fades in through GoAlpha255 with 1f, the menu and move base are
		// switched off and the fade collider is switched on, so taps are blocked. All three are
		// restored after the fade.
		this.tool.menu.collider2D.enabled = false;
		this.tool.move_base.SetActive(false);
		this.fade.tk2d_collider.collider.enabled = true;
		
		go_alpha255 = GoAlpha255(quest02.dummy_base,1f);
		yield return StartCoroutine(go_alpha255);
		this.tool.menu.collider2D.enabled = true;
		this.tool.move_base.SetActive(true);
		this.fade.tk2d_collider.collider.enabled = false;
		this.quest01.hint = false;
		StopCoroutine("GimmicHintBase");
	}
	
	#endregion

	#region void BtnToggle(int num)

	/// <summary>
	/// 番号をカウントし、処理を行う
	/// </summary>
	/// <param name="num">Number.</param>
	public void BtnToggle(int num)
	{
		// Each row counter in input.number cycles 0, 1, 2, 3. Below 3, a tap shows the lever at
		// the counter's index and then adds one, so three taps show levers 0, 1 and 2. At 3, a tap
		// hides all three levers and resets the counter to 0. For example, counter 1 shows bar[1]
		// and becomes 2. Each bar and dummy array must hold at least three sprites.
		if(this.input.number[num] == 3)
		{
			this.input.number [num] = 0;
			
			switch (num) {
			case 0:
				for(int k=0;k<3;k++)
				{
					quest02.bar_01[k].renderer.enabled = false;
					quest02.dummy_01[k].renderer.enabled = false;
				}
				break;
			case 1:
				for(int k=0;k<3;k++)
				{
					quest02.bar_02[k].renderer.enabled = false;
					quest02.dummy_02[k].renderer.enabled = false;
				}
				break;
			case 2:
				for(int k=0;k<3;k++)
				{
					quest02.bar_03[k].renderer.enabled = false;
					quest02.dummy_03[k].renderer.enabled = false;
				}
				break;
			case 3:
				for(int k=0;k<3;k++)
				{
					quest02.bar_04[k].renderer.enabled = false;
					quest02.dummy_04[k].renderer.enabled = false;
				}
				break;
				
			default:
				break;
			}
		}else{
			
			switch (num) {
			case 0:
				quest02.bar_01[this.input.number [num]].renderer.enabled = true;
				quest02.dummy_01[this.input.number[num]].renderer.enabled = true;
				break;
			case 1:
				quest02.bar_02[this.input.number [num]].renderer.enabled = true;
				quest02.dummy_02[this.input.number[num]].renderer.enabled = true;
				break;
			case 2:
				quest02.bar_03[this.input.number [num]].renderer.enabled = true;
				quest02.dummy_03[this.input.number[num]].renderer.enabled = true;
				break;
			case 3:
				quest02.bar_04[this.input.number [num]].renderer.enabled = true;
				quest02.dummy_04[this.input.number[num]].renderer.enabled = true;
				break;
			default:
				break;
			}
			
			this.input.number [num]++;
		}
		
		// The check runs after every tap, resets included, so the stage clears the moment the last
		// row reaches its value.
		ToggleCheck();
	}

	#endregion

	private void GimmicBtn()
	{
		// The hint button turns its own collider off, so it works once. The lever inputs become
		// tappable only here, after the shelf has been broken.
		quest01.hint_02.collider.enabled = false;

		for(int k=0;k<input.sprt.Length;k++)
		{
			input.sprt[k].collider.enabled = true;
		}

		quest02.input_base.renderer.enabled = true;
		quest01.hint = true;
		StartCoroutine ("BtnTapColor",quest01.hint_02);
	}

	#region void ToggleCheck()

	/// <summary>
	/// ボタンのチェック
	/// </summary>
	private void ToggleCheck ()
	{
		// A row's counter equals its tap count mod 4. So the solution is 3, 1, 1 and 3 taps per
		// row: rows 1 and 4 show all three levers, and rows 2 and 3 show one.
		if(this.input.number[0] == 3
		   && this.input.number[1] == 1
		   && this.input.number[2] == 1
		   && this.input.number[3] == 3)
		{
			// Locking the inputs, the menu and the close button keeps taps from changing the
			// counters while the clear sequence runs.
			for(int k=0;k<input.sprt.Length;k++)
			{
				input.sprt[k].collider.enabled = false;
			}

			this.tool.menu.collider2D.enabled = false;
			this.tool.upscreen_close.SetActive(false);
			StartCoroutine ("InvokeClear");
		}
	}

	#endregion

	public override IEnumerator StageClear ()
	{
		this.BackBtnOnMouseDown (base.BackBtnStr);
		this.BackBtnOnMouseDown (base.BackBtnStr);
		// The music stops and com.pause is set. The fade colour turns white before the fade out,
		// and the red board appears while the screen is covered, so it shows as the fade in
		// finishes.
		AudioController.StopMusic (3);
		AudioController.Stop ("yume_field_loop2");
		this.com.pause = true;
		this.tool.top.SetActive (false);
		this.tool.bottom.SetActive (false);
		this.fade.sprt.fade_sprt.color = new Color (1, 1, 1, 1f);
		yield return StartCoroutine ("StageFadeOut");
		this.the_end.red.SetActive (true);
		yield return StartCoroutine ("StageFadeIn");
		base.StopCoroutine ("StageClear");
	}

	#region IEnumerator InvokeClear()

	/// <returns>The clear.</returns>
	private IEnumerator InvokeClear()
	{
		// There is a half-second pause after the final lever before the clear sequence. The
		// toolbars hidden by StageClear come back before End_Flg arms the ending.
		yield return new WaitForSeconds(0.5f);
		yield return StartCoroutine ("StageClear");
		this.tool.top.SetActive(true);
		this.tool.bottom.SetActive(true);
		the_end.End_Flg = true;
		StopCoroutine("InvokeClear");
	}

	#endregion

	#region IEnumerator GameEnd()

	/// <summary>
	/// エンディングを 再生する
	/// </summary>
	/// <returns>The end.</returns>
	private IEnumerator GameEnd()
	{
		// All three ad banners are hidden by name before the ending animation plays.
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("上段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");

		AudioController.PlayMusic("st25_bgm");
		
		fade.tk2d_collider.collider.enabled = true;
		this.tool.top.SetActive(false);
		this.tool.bottom.SetActive(false);
		
		// The looping student animation stops so that end_anim's "GameEnd" clip moves the desk,
		// and the students are shown for the 8.2-second wait.
		com.Bg06_Student_anim.Stop ("Bg06_Student");
		the_end.end_anim.Play("GameEnd");
		
		the_end.students.SetActive(true);
		yield return new WaitForSeconds (8.2f);

		AudioController.StopMusic ();
		AudioController.Play ("btn_imp");
		// A white flash covers the swap from the students to the flower, and StageFadeIn reveals
		// it. After two seconds a black fade starts the closing sequence.
		fade.sprt.fade_sprt.color = new Color(1,1,1,1);
		fade.sprt.UIFadeOn();
		
		the_end.students.SetActive(false);
		the_end.Flower.SetActive(true);
		
		yield return StartCoroutine ("StageFadeIn");
		yield return new WaitForSeconds (2f);
		fade.sprt.fade_sprt.color = new Color(0,0,0,1);
		fade.sprt.UIFadeOn();

		// ServerSend is started without waiting for it. After two more seconds, 25 is stored under
		// "save", StageSave runs, and the Ending scene loads.
		StartCoroutine ("ServerSend");
		yield return new WaitForSeconds (2f);
		PlayerPrefs.SetInt("save", 25);
		StageSave();
		Application.LoadLevel("Ending");
	}

	#endregion
}
