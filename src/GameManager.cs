/*
 * Runs one stage scene of a tap-driven room game. It tracks which background screen is shown,
 * moves between screens, opens and closes enlarged upper-screen views of tapped objects, handles
 * item pickups, toggles shared gimmicks, and drives fades, ads and scene loads. Awake and Start
 * set up the stage number, saved positions and toolbar layout, then Update raycasts each tap and
 * hands the hit name to UpScreen, item pickup and the virtual UpScreenGimmic. Stage subclasses
 * hook in through StageStart, StageUpdate, BgAction, BackBtnAction and the gimmick methods.
 * StageMove relies on StagetState and PrevStageState being updated first, and upper-screen state
 * is kept in UpScreenNameString, BackBtnStr and up_state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base behaviour for a stage; most methods are virtual or protected so a stage subclass can
/// replace a single step and keep the shared flow.
/// </summary>
public class GameManager : MonoBehaviour {
	
	
	#region 共通定義
	
	/// <summary>
	/// Shared references and flags read by BgAction, AnimAllStop, the gimmick methods,
	/// BackBtnAction and LoopCrossFade.
	/// </summary>
	[System.Serializable]
	public struct Common
	{
		//==背景オブジェクト==//
		public Animation Bg02_Faucet_anim;	
		public Animation Bg02_Light_anim;	
		public Animation Bg03_Light_anim;
		public Animation Bg03_Nurse_anim;
		/// <summary>
		/// The drip object is shown and animated only by BgAction(2) and hidden only by
		/// BgAction(1); the other backgrounds leave it as it was.
		/// </summary>
		public GameObject Bg23_Drip;
		public Animation Bg23_Drip_anim;
		public Animation Bg04_Moon_anim;
		public Animation Bg04_Up_Moon_anim;
		/// <summary>
		/// Sprite animators are played and stopped without a clip name, unlike the Animation
		/// fields, which always name their clip.
		/// </summary>
		public tk2dSpriteAnimator Bg04_Light_anim;		
		public Animation Bg05_Butterfly_anim;
		public Animation Bg05_Clock_anim;
		public tk2dSpriteAnimator Bg05_Light_anim;		
		public Animation Bg06_Desk_anim;				
		public Animation Bg06_Student_anim;
		public Animation Bg06_Scissor02_anim;
		public Animation Bg06_Female01_anim;
		public Animation Bg06_Female02_anim;
		public Animation Bg07_BlackBoard_anim;
		public Animation Bg07_Student_anim;
		public Animation Bg07_Female_anim;
		
		//==クリアボタン関連==//
		public GameObject Clear_btn;		
		public Animation Clear_anim;
		/// <summary>
		/// Set by the first tap on Clear_Btn so GoJoint starts only once; nothing in this class
		/// sets it back to false.
		/// </summary>
		public bool tap_on;
		
		
		//==タップ・スライド関連==//
		public bool cover_tgl { get; set; }
		public tk2dSprite bed_cover;
		
		/// <summary>
		/// True after the shelf has played forward; the next Shelf_Top call plays it in reverse and
		/// clears the flag.
		/// </summary>
		public bool bg02_shelf_tgl { get; set; }
		public Animation bg02_shelf_anim;
		
		/// <summary>
		/// Set by Up_Garbage; BackBtnAction clears it and reopens Bg03_Garbage, so closing the
		/// garbage close-up steps back to that view.
		/// </summary>
		public bool bg03_garbage_tgl { get; set; }
		
		public bool car_tgl { get; set; }
		public tk2dSprite[] car_top;
		
		public bool shoes_tgl { get; set; }
		public tk2dSprite shoes_top;
		
		public bool rack_tgl { get; set; }
		public tk2dSprite rack_top;
		
		//==共通サウンド関連==//
		public bool sound_car { get; set; }
		public bool sound_shoes { get; set; }
		public bool sound_rack { get; set; }
		/// <summary>
		/// Once set by the clear tap, LoopCrossFade returns at once and no longer replays the loop
		/// track.
		/// </summary>
		public bool pause;
		/// <summary>
		/// Seconds collected by LoopCrossFade since the loop track was last started.
		/// </summary>
		public float timer;
		
	}
	public Common com;
	
	
	/// <summary>
	/// State for number-button puzzles: the buttons, the digits typed so far, the colour name used
	/// on failure, and the original colours that BtnInit saves so BtnCheckFailed can restore them.
	/// </summary>
	[System.Serializable]
	public struct InputCommon
	{
		public tk2dSprite[] sprt;
		public int[] number;
		/// <summary>
		/// Built by BtnInput. It starts as null, and string concatenation treats null as empty, so
		/// a first press of 3 gives "3".
		/// </summary>
		public string num { get; set; }
		public int cnt;
		public int max;
		/// <summary>
		/// Colour name passed to ChangeColorSprt on a wrong answer; Start sets it to "red".
		/// </summary>
		public string failed;
		
		public float[] r;
		public float[] g;
		public float[] b;
		public float[] a;
		
	}
	public InputCommon input;
	
	#endregion
	
	
	#region シリアライズ定数
	[SerializeField] protected BtnManager BM;
	[SerializeField] protected ItemManager IM;
	[SerializeField] protected CharacterManager CM;
	[SerializeField] protected SerifuManager SM;
	[SerializeField] protected HintWebView HM;
	[SerializeField] protected ClearObj Clear;
	/// <summary>
	/// Indexed by stage state value; StageMove turns one entry off and another on.
	/// </summary>
	[SerializeField] private GameObject[] ScreenSet;			// 各背景オブジェクト格納配列
    #endregion
    
	#region 変数定数
	/// <summary>
	/// Stays at the origin; an opened upper screen is moved to its x and y, and its own z is kept.
	/// </summary>
	private Vector3 TempCenterPos;                              // 引用元座標保管用
	/// <summary>
	/// Copy of StageStat.Stage.GetStageState(), refreshed after every change and used as the index
	/// into ScreenSet for the screen to show.
	/// </summary>
	private int StagetState;                                    // ステージ部屋状態保管
	/// <summary>
	/// State before the latest change, so StageMove knows which screen to hide.
	/// </summary>
	private int PrevStageState;                                 // 前のステージ状態保管用
    /// <summary>
    /// Screen pair in use: 0 for Bg01, 1 for Bg02/Bg03, 2 for Bg04/Bg05, 3 for Bg06/Bg07. Only
    /// BgAction cases 1, 2, 4 and 6 set it, so moving within a pair keeps the value.
    /// </summary>
    private int FloorNum;                                       // 上位オブジェクト状態
    /// <summary>
    /// Parsed from the scene name in Awake; it stays 0 when the name has no "st".
    /// </summary>
    private int StageNum;
    #endregion
    
	#region ローカル・スクリーン用・UIアクセス関数群
	/// <summary>
	/// Replaced in Awake by the children of the "Gimmic" object, whatever the inspector held.
	/// </summary>
	[SerializeField] private GameObject[] upscreen_obj;
	/// <summary>
	/// Original world positions, at the same indices as upscreen_obj, used to put a closed upper
	/// screen back.
	/// </summary>
	private Vector3[] upscreen_pos;
    private int up_num;
    /// <summary>
    /// Name of the open upper screen, or empty when none is open; UpScreen only opens a view while
    /// it is empty.
    /// </summary>
    private string UpScreenNameString;
    
    public string BackBtnStr { get; set; }			// 現在表示されている上位スクリーンの名前を格納
    
    [SerializeField] private GameObject NGUIRoot;
    public Tool tool;
    
    [System.Serializable]
    public struct Tool
    {
		public GameObject top;
		public UISprite top_base;
		public UISprite menu;
		public GameObject bottom;
		public UISprite bottom_base;
		public GameObject move_base;
		/// <summary>
		/// Index 0 is the left arrow and index 1 the right. BgAction sets their enabled flag to
		/// show which way leads to the paired screen, while opening and closing upper screens
		/// switches their active state.
		/// </summary>
		public UISprite[] move;
		public GameObject btn_tap;
		public GameObject upscreen_close;
		public UISprite serifu_frame;
		public UILabel serifu_label;
		public UISprite location;
	}
	
	[SerializeField] private Menu menu;
    [System.Serializable]
    struct Menu
    {
		public GameObject obj;
		public UISprite close;
		public UISprite MenuStNum01_sprt;
		public UISprite MenuStNum10_sprt;
	}
	[SerializeField] private Joint joint;
    [System.Serializable]
    struct Joint
    {
		public GameObject obj;
		public UISprite JointStNum01_sprt;
		public UISprite JointStNum10_sprt;		
	}

	public Fade fade;
	[System.Serializable]
	public struct Fade
	{
		public NGUIFade sprt;
		/// <summary>
		/// Its collider is enabled during fades and while the menu is open, and disabled when a
		/// fade-in ends or the menu closes.
		/// </summary>
		public GameObject tk2d_collider;
	}
	/// <summary>
	/// Kept so ClearFade can stop the exact enumerator it started.
	/// </summary>
	IEnumerator go_alpha255;
	
	public bool up_state { get; set; }					// 上位スクリーンの開閉状態を格納
	#endregion
	
	#region GameManagerの実装メソッド
	
	#region 初期化処理 ~ Start関連
	/// <summary>
	/// Sets the stage state to Bg01 first, so StagetState and the later StageWarp("Bg01") in Start
	/// start from a known screen.
	/// </summary>
	protected virtual void Awake()
	{
		StageStat.Stage.SetStageState(StageStat.Stage.Bg01);
		StagetState = StageStat.Stage.GetStageState();
		TempCenterPos = new Vector3(0, 0, 0);
		
		// Expects a scene object named "Gimmic"; each child becomes an upper-screen target,
		// matched later by name.
		GameObject obj = GameObject.Find("Gimmic");			// 上位スクリーンのオブジェクトを子のオブジェクトから一括で参照
        upscreen_obj = new GameObject[obj.transform.childCount];
        for(int i = 0; i < upscreen_obj.Length; i++)
        {
			upscreen_obj[i] = obj.transform.GetChild(i).gameObject;
		}
		
		// Contains is case-sensitive. For a name such as "st12", Substring(2) is "12" and StageNum
		// becomes 12; the text after the first two characters must be digits, or int.Parse throws.
		if(Application.loadedLevelName.Contains("st"))
		{
			StageNum = int.Parse(Application.loadedLevelName.Substring(2));
		}
		
		
        upscreen_pos = new Vector3[upscreen_obj.Length];
        UpScreenNameString = string.Empty;
        // Saved before any view is opened, so these are the closed positions.
        for(int i = 0; i < upscreen_obj.Length; i++)		// 上位表示の引数を元の座標に戻すために保存
        {
			upscreen_pos[i] = upscreen_obj[i].transform.position;
		}

		// The screen starts covered by the fade, with its collider on, until StageFadeIn lifts it.
		fade.sprt.UIFadeOn();
		fade.tk2d_collider.collider.enabled = true;
		
		// Saved toolbar offsets shift both anchors of each bar. With the default top of -8, the
		// top bar's anchors become -108 and -248.
		int top = PlayerPrefs.GetInt("tool_top", -8);
		int bottom = PlayerPrefs.GetInt("tool_bottom", 20);
		tool.top_base.topAnchor.absolute = -100 + top;
		tool.top_base.bottomAnchor.absolute = -240 + top;
		tool.bottom_base.topAnchor.absolute = 400 + bottom;
		tool.bottom_base.bottomAnchor.absolute = 100 + bottom;
		
		// Splits the stage number into two digits. Stage 12 gives ten 1 and one 2, so the sprites
		// are "menu_text_num01" and "menu_text_num02"; digits beyond the tens are dropped.
		int ten = (StageNum / 10) % 10;
		int one = (StageNum / 1) % 10;
		menu.MenuStNum01_sprt.spriteName = "menu_text_num0" + one;
		menu.MenuStNum10_sprt.spriteName = "menu_text_num0" + ten;
		joint.JointStNum01_sprt.spriteName = "menu_text_num0" + one;
		joint.JointStNum10_sprt.spriteName = "menu_text_num0" + ten;
	}
	
	
	/// <summary>
	/// ActiveFalse runs by name after a 0.001 s delay, so the toolbar pieces are hidden on a later
	/// frame rather than during Start.
	/// </summary>
	protected virtual void Start()
	{
		Invoke("ActiveFalse", 0.001f);
		StageSetUp();

		if(Application.loadedLevelName.Contains("st"))
		{
			// For stage 1 none of this runs here, so the fade from Awake stays until something
			// else lifts it.
			if(StageNum != 1)
			{
				Singleton<AdManager>.Instance.BannerShow("上段バナー");
				Singleton<AdManager>.Instance.BannerShow("下段バナー");
				StartCoroutine("StageFadeIn");
				AudioController.PlayMusic("yume_field_loop");
			}
		}
		
		HM.Init(StageNum);	// - WebViewの初期化
		input.failed = "red";	// - 入力系共通サウンドの代入
		// Runs last, after the common setup, so a stage's own start can rely on the screen, hint
		// view and input defaults already being in place.
		StageStart();	// - virtual、各ステージ固有の初期化およびスタート時演出を記述
	}
	
	/// <summary>
	/// Empty hook; stage subclasses put their own setup here.
	/// </summary>
	protected virtual void StageStart()
	{
		// オーバーライド用
	}
	#endregion
	
	#region 更新処理 ~ オブジェ位置関連
	/// <summary>
	/// On a mouse-button press, one 3D raycast from the main camera finds the tapped object. Its
	/// name is then checked in turn as an upper-screen target, as an item and as a gimmick, so a
	/// single object can trigger all three.
	/// </summary>
	void Update()
	{
		if (Input.GetMouseButtonDown(0))					// タップを検知する
		{
			Ray ray   = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit  hit;
			
			if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity)) 
			{
				// The loop does not stop at the first match, but UpScreen ignores a call while a
				// view is already open.
				for(int i = 0; i < upscreen_obj.Length; i++)				// 上位表示検索
				{
					if(hit.transform.name == upscreen_obj[i].name)
					{
						Debug.Log(hit.transform.name);
						AudioController.Play("btn_tap");
						UpScreen(hit.transform.name, "Upscreen");
					}
				}
				
				// Names like "Item12" give item number 12. The length check makes sure something
				// follows "Item", but it must be digits or int.Parse throws.
				if(hit.transform.name.Length >= 5)
				{
					if(hit.transform.name.Substring(0,4) == "Item")		// アイテムを得る処理
					{
						int itemNumber = int.Parse(hit.transform.name.Substring(4));
						// The sprite name currently shown on the tapped object is passed to the
						// item manager with the number.
						string spriteName = hit.transform.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name;
						IM.ItemGet(itemNumber, spriteName, true);
						hit.transform.gameObject.Disable();
					}
				}
				
				UpScreenGimmic(hit.transform.name);					// 上位スクリーンのギミック系処理
			}
		}

		// Runs every frame in stage scenes so the loop track is restarted on time.
		if(Application.loadedLevelName.Contains("st"))
		{
			LoopCrossFade();
		}
		
		StageUpdate();	// - virtual、各ステージ固有のギミックを記述
	}
	
	/// <summary>
	/// Empty hook called at the end of every Update.
	/// </summary>
	protected virtual void StageUpdate()
	{
		// オーバーライド用
	}
	#endregion
	
	#region 左右移動処理
	/// <summary>
	/// Every stage number falls to the default, so each stage starts on Bg01.
	/// </summary>
	void StageSetUp()
	{
		switch(StageNum)
		{
			default: StageWarp("Bg01"); break;
		}
	}
	
	/// <summary>
	/// Reads the old state, sets the new one and copies it into StagetState before StageMove, which
	/// needs both. BgAction then sets up the toolbar and animations. Only Bg01, Bg02, Bg04 and Bg06
	/// are handled; any other name does nothing. At start-up Bg01 warps to Bg01, so StageMove hides
	/// and re-shows the same screen.
	/// </summary>
	public void StageWarp(string StageName)
    {
		switch (StageName)
		{
			case "Bg01":
				PrevStageState = StageStat.Stage.GetStageState();
				StageStat.Stage.SetStageState(StageStat.Stage.Bg01);
				StagetState = StageStat.Stage.GetStageState();
				StageMove(PrevStageState);
				BgAction(1);
				break;
			case "Bg02":
				PrevStageState = StageStat.Stage.GetStageState();
				StageStat.Stage.SetStageState(StageStat.Stage.Bg02);
				StagetState = StageStat.Stage.GetStageState();
				StageMove(PrevStageState);
				BgAction(2);
				break;
			case "Bg04":
				PrevStageState = StageStat.Stage.GetStageState();
				StageStat.Stage.SetStageState(StageStat.Stage.Bg04);
				StagetState = StageStat.Stage.GetStageState();
				StageMove(PrevStageState);
				BgAction(4);
				break;
			case "Bg06":
				PrevStageState = StageStat.Stage.GetStageState();
				StageStat.Stage.SetStageState(StageStat.Stage.Bg06);
				StagetState = StageStat.Stage.GetStageState();
				StageMove(PrevStageState);
				BgAction(6);
				break;
		}
	}
	
	/// <summary>
	/// Each case sets the location label, stops every background animation, starts the ones for
	/// this screen, and enables the one arrow leading to the paired screen. Bg02, for example,
	/// enables only the right arrow, which RightMove turns into Bg03. Cases 3, 5 and 7 leave
	/// FloorNum unchanged, so the pair stays selected.
	/// </summary>
	protected virtual void BgAction(int num)
	{
		switch(num)
		{
			case 1:
				tool.location.spriteName = "tool_location_room";
				AnimAllStop();
				tool.move[0].enabled = false;
				tool.move[1].enabled = false;
				// Only case 1 hides and stops the drip; cases 3 to 7 leave it as it is.
				com.Bg23_Drip.SetActive(false); 
				com.Bg23_Drip_anim.Stop("Bg23_Drip");
				FloorNum = 0;
				break;
			case 2:
				tool.location.spriteName = "tool_location_hospital";
				AnimAllStop();
				com.Bg02_Faucet_anim.Play("Bg02_Faucet");
				com.Bg02_Light_anim.Play("Bg02_Light");
				
				com.Bg23_Drip.SetActive(true);
				com.Bg23_Drip_anim.Play("Bg23_Drip");
				
				tool.move[0].enabled = false;
				tool.move[1].enabled = true;
				FloorNum = 1;
				break;
			case 3:
				tool.location.spriteName = "tool_location_hospital";
				AnimAllStop();
				com.Bg03_Light_anim.Play("Bg03_Light");
				com.Bg03_Nurse_anim.Play("Bg03_Nurse");

				tool.move[0].enabled = true;
				tool.move[1].enabled = false;
				break;
			case 4:
				tool.location.spriteName = "tool_location_street";
				AnimAllStop();
				com.Bg04_Light_anim.Play();
				com.Bg04_Moon_anim.Play("Bg04_Moon");
				com.Bg04_Up_Moon_anim.Play("Bg04_Up_Moon");
				
				tool.move[0].enabled = false;
				tool.move[1].enabled = true;
				FloorNum = 2;
				break;
			case 5:
				tool.location.spriteName = "tool_location_street";
				AnimAllStop();
				com.Bg05_Butterfly_anim.Play("Bg05_Butterfly");
				com.Bg05_Light_anim.Play();

				tool.move[0].enabled = true;
				tool.move[1].enabled = false;
				break;
			case 6:
				tool.location.spriteName = "tool_location_school";
				AnimAllStop();
				com.Bg06_Desk_anim.Play("Bg06_Desk");
				// The two female animations play only on stages below 16; the Bg07 female plays
				// only below stage 18.
				if(StageNum < 16)
				{
					com.Bg06_Female01_anim.Play("Bg06_Female01");
					com.Bg06_Female02_anim.Play("Bg06_Female02");
				}
				com.Bg06_Scissor02_anim.Play("Bg06_Scissor");
				com.Bg06_Student_anim.Play("Bg06_Student");
				
				tool.move[0].enabled = false;
				tool.move[1].enabled = true;
				FloorNum = 3;
				break;
			case 7:
				tool.location.spriteName = "tool_location_school";
				AnimAllStop();
				com.Bg07_BlackBoard_anim.Play("Bg07_BlackBoard");
				if(StageNum < 18)
				{
					com.Bg07_Female_anim.Play("Bg07_Female");
				}
				com.Bg07_Student_anim.Play("Bg07_Student");

				tool.move[0].enabled = true;
				tool.move[1].enabled = false;
				break;
			default: break;
		}
	}
	
    
    // - 右に移動
    public virtual void RightMove()
    {

		// Only one branch runs, because BgAction 3, 5 and 7 do not change FloorNum. With FloorNum
		// 1 on Bg02, BgAction(3) runs, the state becomes Bg03, and StageMove hides Bg02 and shows
		// Bg03. On Bg01, or on the right-hand screen of a pair, the default case only logs and the
		// state stays the same.
		if(FloorNum == 0)
		{
			PrevStageState = StageStat.Stage.GetStageState();
            switch (StagetState)
            {
                default: Debug.Log("Stage Load Error ----> Staget = " + StagetState);
                         break;
            }
            // Re-read even after the default case, so StageMove always gets a valid current index.
            StagetState = StageStat.Stage.GetStageState();
            StageMove(PrevStageState);
		}
		
        if(FloorNum == 1)
        {
			PrevStageState = StageStat.Stage.GetStageState();
            switch (StagetState)
            {
                case StageStat.Stage.Bg02: BgAction(3);
                        StageStat.Stage.SetStageState(StageStat.Stage.Bg03);
                        StagetState = StageStat.Stage.GetStageState();
                        break;
				default: Debug.Log("Stage Load Error ----> Staget = " + StagetState);
                         break;
            }
            StagetState = StageStat.Stage.GetStageState();
            StageMove(PrevStageState);
        }
        
        if(FloorNum == 2)
        {
			PrevStageState = StageStat.Stage.GetStageState();
            switch (StagetState)
            {
                case StageStat.Stage.Bg04: BgAction(5);
                        StageStat.Stage.SetStageState(StageStat.Stage.Bg05);
                        StagetState = StageStat.Stage.GetStageState();
                        break;
                default: Debug.Log("Stage Load Error ----> Staget = " + StagetState);
                         break;
            }
            StagetState = StageStat.Stage.GetStageState();
            StageMove(PrevStageState);
        }
        
        if(FloorNum == 3)
        {
			PrevStageState = StageStat.Stage.GetStageState();
            switch (StagetState)
            {
                case StageStat.Stage.Bg06: BgAction(7);
                        StageStat.Stage.SetStageState(StageStat.Stage.Bg07);
                        StagetState = StageStat.Stage.GetStageState();
                        break;
                default: Debug.Log("Stage Load Error ----> Staget = " + StagetState);
                         break;
            }
            StagetState = StageStat.Stage.GetStageState();
            StageMove(PrevStageState);
        }
    }
    
    
    // - 左に移動
    public virtual void LeftMove()
    {
		// Mirrors RightMove. Only the right-hand screen of a pair (Bg03, Bg05, Bg07) moves back to
		// its left partner; anything else logs and redraws the same screen.
		if(FloorNum == 0)
		{
			PrevStageState = StageStat.Stage.GetStageState();
            switch (StagetState)
            {
                default: Debug.Log("Stage Load Error ----> Staget = " + StagetState);
                         break;
            }
            StagetState = StageStat.Stage.GetStageState();
            StageMove(PrevStageState);
		}
        if(FloorNum == 1)
        {
			PrevStageState = StageStat.Stage.GetStageState();
            switch (StagetState)
            {
                case StageStat.Stage.Bg03: BgAction(2);
                        StageStat.Stage.SetStageState(StageStat.Stage.Bg02);
                        StagetState = StageStat.Stage.GetStageState();
                        break;
                default: Debug.Log("Stage Load Error ----> Staget = " + StagetState);
                         break;
            }
            StagetState = StageStat.Stage.GetStageState();
            StageMove(PrevStageState);
        }
        if(FloorNum == 2)
        {
			PrevStageState = StageStat.Stage.GetStageState();
            switch (StagetState)
            {
                case StageStat.Stage.Bg05: BgAction(4);
                        StageStat.Stage.SetStageState(StageStat.Stage.Bg04);
                        StagetState = StageStat.Stage.GetStageState();
                        break;
                default: Debug.Log("Stage Load Error ----> Staget = " + StagetState);
                         break;
            }
            StagetState = StageStat.Stage.GetStageState();
            StageMove(PrevStageState);
        }
        if(FloorNum == 3)
        {
			PrevStageState = StageStat.Stage.GetStageState();
            switch (StagetState)
            {
                case StageStat.Stage.Bg07: BgAction(6);
                        StageStat.Stage.SetStageState(StageStat.Stage.Bg06);
                        StagetState = StageStat.Stage.GetStageState();
                        break;
                default: Debug.Log("Stage Load Error ----> Staget = " + StagetState);
                         break;
            }
            StagetState = StageStat.Stage.GetStageState();
            StageMove(PrevStageState);
        }
    }
    
    // - 背景オブジェの切り替え
    void StageMove(int prevstage)
    {
        ScreenSet[prevstage].SetActive(false);
		ScreenSet[StagetState].SetActive(true);
    }
    #endregion

	#region 上位スクリーン開閉関連
	/// <summary>
	/// Does nothing while another view is open. Otherwise it swaps the lower banner for the raised
	/// one, shows the close button, records the name for BackBtnStr and BM, hides both arrows and
	/// sets up_state. It then moves the matching object to TempCenterPos. If the name matches no
	/// object, the state is still set but nothing moves.
	/// </summary>
	public void UpScreen(string UpScreenName, string Situation = "Upscreen")
	{
			if(UpScreenNameString == string.Empty)
			{
				Singleton<AdManager>.Instance.BannerHide("下段バナー");
				Singleton<AdManager>.Instance.BannerShow("下段バナーUP");
				
				tool.upscreen_close.SetActive(true);
				UpScreenNameString = UpScreenName;
				BackBtnStr = UpScreenName;
				BM.upscreen_name = UpScreenName;
				
				tool.move[0].SetActive(false);
				tool.move[1].SetActive(false);
				
				up_state = true;
				
				// Callers that pass "ItemUp" also get the tap sound and the gimmick for that name,
				// which Update would otherwise have handled.
				if(Situation == "ItemUp")							// それぞれの呼び出し元によって処理の変更
				{
					AudioController.Play("btn_tap");
					UpScreenGimmic(UpScreenName);
				}
				
				float x = TempCenterPos.x;
				float y = TempCenterPos.y;
				for(int i = 0; i < upscreen_obj.Length; i++)		// 上位表示処理
					if(UpScreenName == upscreen_obj[i].name)
					{
						upscreen_obj[i].transform.position = new Vector3(x, y, upscreen_obj[i].transform.position.z);
						break;
					}
			}
	}
	
	// 開いている上位スクリーンから別の上位スクリーンに切り替えるときの処理
	public void UpScreenChange(string show, string back = "non")
	{
		if(back == "non") back = BackBtnStr;
		for(int i = 0; i < upscreen_obj.Length; i++)		// 上位表示の処理
			if(back == upscreen_obj[i].name)
			{
				upscreen_obj[i].transform.position = upscreen_pos[i];
				UpScreenNameString = string.Empty;
				break;
			}
		
		UpScreenNameString = show;
		BackBtnStr = show;
		BM.upscreen_name = show;
		
		float x = TempCenterPos.x;
		float y = TempCenterPos.y;
		for(int i = 0; i < upscreen_obj.Length; i++)		// 上位表示の処理
			if(show == upscreen_obj[i].name)
			{
				upscreen_obj[i].transform.position = new Vector3(x, y, upscreen_obj[i].transform.position.z);
				break;
			}
	}
			
	/// <summary>
	/// Undoes UpScreen: it restores the normal banner, arrows and close button, hides the character
	/// and clears up_state. It then returns the named object to its saved position. If the name
	/// matches no object, UpScreenNameString stays set and UpScreen keeps ignoring calls.
	/// </summary>
	public void BackBtnOnMouseDown(string BackBtnName)
	{
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		Singleton<AdManager>.Instance.BannerShow("下段バナー");
		
		tool.move[0].SetActive(true);
		tool.move[1].SetActive(true);
		tool.upscreen_close.SetActive(false);
		CM.CharaOff();
		up_state = false;
		
		for(int i = 0; i < upscreen_obj.Length; i++)		// 上位表示の引数をリセット
			if(BackBtnName == upscreen_obj[i].name)
			{
				upscreen_obj[i].transform.position = upscreen_pos[i];
				UpScreenNameString = string.Empty;
				break;
			}
			
		// Called after UpScreenNameString is cleared, so the override can open another view at
		// once.
		BackBtnAction();									// 派生クラスでこの関数をオーバーライドして固有の処理させている
	}
	
	/// <summary>
	/// Runs after a view closes. If the garbage close-up was open, Bg03_Garbage reopens. The bed
	/// cover, shoe case and rack are put back if open, with no close sound because their sound
	/// flags are false here; the car and shelf are left as they are.
	/// </summary>
	protected virtual void BackBtnAction()					// ItemManagerで使う為のオーバーライド用
	{
					/* 共通ギミック */
		if(com.bg03_garbage_tgl)
		{
			com.bg03_garbage_tgl = false;
			UpScreen("Bg03_Garbage", "Upscreen");
		}
					/* 共通ギミック */
		if(com.cover_tgl) Bed_Cover();
		if(com.shoes_tgl) ShoesCase_Top();
		if(com.rack_tgl) Rack_Top();
	}

	/// <summary>
	/// Banner calls are skipped if no AdManager instance exists. The rectangle ad appears only when
	/// ads are on, and the fade collider is enabled while the menu is shown.
	/// </summary>
	public void MenuOn()
	{
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide("上段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナー");
			Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
			if(AdManager.IsAd) Singleton<AdManager>.Instance.RectangleShow(string.Empty);
		}

		tool.top.SetActive(false);
		tool.bottom.SetActive(false);
		fade.tk2d_collider.collider.enabled = true;
		menu.obj.SetActive(true);
	}
	
	/// <summary>
	/// Reverses MenuOn: banners and rectangle ad are swapped back, the menu is hidden, the fade
	/// collider is turned off and both toolbars return.
	/// </summary>
	public void MenuOff()
	{
		if(Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			if(AdManager.IsAd) Singleton<AdManager>.Instance.RectangleHide(string.Empty);
		}
		
		menu.obj.SetActive(false);
		fade.tk2d_collider.collider.enabled = false;
		tool.top.SetActive(true);
		tool.bottom.SetActive(true);
	}
	
	/// <summary>
	/// Hides the rectangle ad while the hint is shown; HintOff shows it again. Both apply only when
	/// ads are on.
	/// </summary>
	public void HintOn()
	{
		if(AdManager.IsAd) Singleton<AdManager>.Instance.RectangleHide(string.Empty);
	}
	
	public void HintOff()
	{
		if(AdManager.IsAd) Singleton<AdManager>.Instance.RectangleShow(string.Empty);
	}
	
	/// <summary>
	/// Builds two-digit scene names from the current or next stage number. Retry on stage 7 loads
	/// "St07", and next from stage 9 loads "St10". Next from stage 18 loads "Interlude" instead.
	/// Title, result and ending use the 0.5 s fade-out, the others the 1.0 s one; an unknown value
	/// does nothing.
	/// </summary>
	public IEnumerator SceneMove(string where)
	{
		int ten = (StageNum / 10) % 10;
		int one = (StageNum / 1) % 10;
		
		if(where == "next")
		{
			ten = ((StageNum + 1) / 10) % 10;
			one = ((StageNum + 1) / 1) % 10;
		}
		
		switch(where)
		{
			case "retry": yield return StartCoroutine("StageFadeOut2");
						Application.LoadLevel("St" + ten + one);
						break;
			case "StageSelect": yield return StartCoroutine("StageFadeOut2");
						Application.LoadLevel("StageSelect");
						break;
			case "next": yield return StartCoroutine("StageFadeOut2");
						if(StageNum == 18)
						{
							Application.LoadLevel("Interlude");
						}
						else
						{
							Application.LoadLevel("St" + ten + one);
						}
						break;
			case "title": yield return StartCoroutine("StageFadeOut");
						Application.LoadLevel("Title");
						break;
			case "result": yield return StartCoroutine("StageFadeOut");
						Application.LoadLevel("Result");
						break;
			case "ending": yield return StartCoroutine("StageFadeOut");
						Application.LoadLevel("Ending");
						break;
			case "opening": yield return StartCoroutine("StageFadeOut2");
						Application.LoadLevel("Opening");
						break;
		}
	}
	
	/// <summary>
	/// Clear sequence: it picks random fade and wait times from saved limits (defaults 2.1–2.4 s
	/// and 0.2–0.4 s), saves progress, and sends the clear to the server without waiting for it. It
	/// then fades the collider sprite in, waits 1 s, triggers the clear object, waits again, and
	/// leaves the fade sprite opaque black.
	/// </summary>
	public IEnumerator GoJoint()
	{
		float fade_min = PlayerPrefs.GetFloat("fade_min", 2.1f);
		float fade_max = PlayerPrefs.GetFloat("fade_max", 2.4f);
		float fade_time = Random.Range(fade_min, fade_max);
		float joint_min = PlayerPrefs.GetFloat("joint_min", 0.2f);
		float joint_max = PlayerPrefs.GetFloat("joint_max", 0.4f);
		float joint_time = Random.Range(joint_min, joint_max);

		
		PlayerPrefs.SetInt("save", StageNum);
		StartCoroutine("ServerSend");
		
		StageSave();
		// GoAlpha255 advances at half speed, so a fade_time of 2.2 takes about 4.4 s.
		yield return StartCoroutine("ClearFade", fade_time);
		yield return new WaitForSeconds(1.0f);
		Clear.OnMouseDown();
		yield return new WaitForSeconds(joint_time);
		yield return new WaitForSeconds(0.01f);
		fade.sprt.UIFadeOff();
		fade.sprt.fade_sprt.color = new Color(0, 0, 0, 1.0f);
		StopCoroutine("GoJoint");
	}
	
	/// <summary>
	/// Posts a "clearstage" record with the stage number and waits for the transmission coroutine
	/// to finish.
	/// </summary>
	protected IEnumerator ServerSend()
	{
		PririVan.PostData clearstage = new PririVan.PostData("clearstage", StageNum);
		yield return StartCoroutine(PririVan.DataTransmission.LogToServer(false, clearstage));
	}
	
    /// <summary>
    /// StageNo keeps the last cleared stage, StageNo&lt;n&gt; and ClearStage&lt;n&gt; mark each
    /// stage, and MyScore keeps the highest. Clearing stage 5 after stage 8 sets StageNo to 5 but
    /// leaves MyScore at 8.
    /// </summary>
    protected void StageSave()
    {
        PlayerPrefs.SetInt("StageNo", StageNum);
        PlayerPrefs.SetInt("StageNo" + StageNum, StageNum);

        if (!PlayerPrefs.HasKey("MyScore") || StageNum > PlayerPrefs.GetInt("MyScore"))
        {
            PlayerPrefs.SetInt("MyScore", StageNum);
        }

        PlayerPrefs.SetString("ClearStage" + StageNum, "Clear");
    }
	
	/// <summary>
	/// Called through Invoke from Start; it hides the tap button, close button and dialogue frame.
	/// </summary>
	void ActiveFalse()
	{
		tool.btn_tap.SetActive(false);
		tool.upscreen_close.SetActive(false);
		tool.serifu_frame.SetActive(false);
	}
	
	/// <summary>
	/// Stops every coroutine started on this behaviour when the object is destroyed.
	/// </summary>
	void OnDestroy()
	{
		StopAllCoroutines();
	}
	
	public void GameOver()
	{
	}
	
	/// <summary>
	/// Waits for the 1.5 s fade-in, turns the fade off, and keeps the collider on for another 0.6 s
	/// before releasing taps.
	/// </summary>
	public IEnumerator StageFadeIn()
	{
		yield return StartCoroutine(fade.sprt.UIFadeIn(255f, 1.5f));
		fade.sprt.UIFadeOff();
		yield return new WaitForSeconds(0.6f);
		fade.tk2d_collider.collider.enabled = false;
		StopCoroutine("StageFadeIn");
	}
	
	/// <summary>
	/// Covers the screen with the fade and its collider, then fades over 0.5 s; StageFadeOut2 is
	/// the same with 1.0 s.
	/// </summary>
	public IEnumerator StageFadeOut()
	{
		fade.sprt.UIFadeOn();
		fade.tk2d_collider.collider.enabled = true;
		yield return StartCoroutine(fade.sprt.UIFadeOut(0, 0.5f));
		StopCoroutine("StageFadeOut");
	}
	
	/// <summary>
	/// Turns the collider on, then fades the tk2d sprite on that same object up to full opacity
	/// over the given time.
	/// </summary>
	public IEnumerator ClearFade(float time)
	{
		fade.tk2d_collider.collider.enabled = true;
		
		tk2dSprite tk2dcol = fade.tk2d_collider.GetComponent<tk2dSprite>();
		go_alpha255 = GoAlpha255(tk2dcol, time);
		yield return StartCoroutine(go_alpha255);
		StopCoroutine(go_alpha255);
		StopCoroutine("ClearFade");
	}
	
	public IEnumerator StageFadeOut2()
	{
		fade.sprt.UIFadeOn();
		fade.tk2d_collider.collider.enabled = true;
		yield return StartCoroutine(fade.sprt.UIFadeOut(0, 1.0f));
		StopCoroutine("StageFadeOut2");
	}
	
	#region 各サプライト、画像のα値を調整する関数 ~ クリア判定釦演出
	// tk2dSpriteクラスを継承した場合
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec)
	{
		float aTime = 0.0f;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			float a = Mathf.Lerp(0f, 1.0f, aTime / sec);
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, a);
			yield return 0;
		}
		sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, 1.0f);
		yield return 0;
	}
	// NGUI System : UISpriteクラスを継承した場合
	public IEnumerator GoAlpha255(UISprite sprite, float sec)
	{
		float aTime = 0.0f;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, 1.0f);
		yield return 0;
	}
	// NGUI System : UI2DSpriteクラスを継承した場合
	public IEnumerator GoAlpha255(UI2DSprite sprite, float sec)
	{
		float aTime = 0.0f;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, aTime / sec);
			yield return 0;
		}
		yield return 0;
	}
	
	// tk2dSpriteクラスを継承した場合
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, float color = 1f)
	{
		float aTime = 0.0f;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, color * (sec - aTime) / sec);
			yield return 0;
		}
		yield return 0;
	}
	// NGUI System : UISpriteクラスを継承した場合
	public IEnumerator GoAlpha0(UISprite sprite, float sec)
	{
		float aTime = 0.0f;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, (sec - aTime) / sec);
			yield return 0;
		}
		yield return 0;
	}
	// NGUI System : UI2DSpriteクラスを継承した場合
	public IEnumerator GoAlpha0(UI2DSprite sprite, float sec)
	{
		float aTime = 0.0f;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, (sec - aTime) / sec);
			yield return 0;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Targets are given in 0–255 and divided by 255. Each frame lerps from the current colour, so
	/// the change eases in and reaches the target when aTime reaches sec. Alpha is kept, and the
	/// run takes about twice sec.
	/// </summary>
	public IEnumerator GoColor(tk2dSprite sprite, float sec, float tg_r = 255f, float tg_g = 255f, float tg_b = 255f)
	{
		float aTime = 0.0f;
		while(aTime < sec)
		{
			aTime += Time.deltaTime / 2f;
			float r = Mathf.Lerp(sprite.color.r, tg_r/255f, aTime / sec);
			float g = Mathf.Lerp(sprite.color.g, tg_g/255f, aTime / sec);
			float b = Mathf.Lerp(sprite.color.b, tg_b/255f, aTime / sec);
			sprite.color = new Color (r, g, b, sprite.color.a);
			yield return 0;
		}
		yield return 0;
	}
	#endregion
	
	#endregion
	
	#region 上位スクリーン、ギミック関数群 ~ SE BGM関連
	#region 上位スクリーンギミックの処理
	/// <summary>
	/// Receives every tapped name from Update and "ItemUp" names from UpScreen. Each gimmick plays
	/// its sound, then calls its virtual method so stages can override it. The car, shoe case and
	/// rack set a sound flag instead, letting their own methods choose between the open and close
	/// sounds.
	/// </summary>
	protected virtual void UpScreenGimmic(string Name)
	{
		switch(Name)
		{
			case "Bg01_Door01": AudioController.Play("btn_door"); Bg01_Door01(); break;
			case "Bg01_Door02": AudioController.Play("btn_door"); Bg01_Door02(); break;
			case "Bg01_Door03": AudioController.Play("btn_door"); Bg01_Door03(); break;
			case "Bed_Cover": AudioController.Play("bg01_bed"); Bed_Cover(); break;
			case "Bg02_Door": AudioController.Play("btn_door"); Bg02_Door(); break;
			case "Shelf_Top": AudioController.Play("bg02_shelf"); Shelf_Top(); break;
			case "Up_Garbage": AudioController.Stop("btn_tap"); AudioController.Play("bg03_garbage"); Up_Garbage(); break;
			case "Bg04_Door": AudioController.Play("btn_door"); Bg04_Door(); break;
			case "Car_Top": com.sound_car = true; Car_Top(); break;
			case "Bg06_Door": AudioController.Play("btn_door"); Bg06_Door(); break;
			case "ShoesCase_Top": com.sound_shoes = true; ShoesCase_Top(); break;
			case "Rack_Top": com.sound_rack = true; Rack_Top(); break;
			// tap_on lets only the first tap start the clear: the music stops over 3 s, the loop
			// replay is paused and GoJoint begins.
			case "Clear_Btn": if(!com.tap_on)
							  {
									AudioController.Play("btn_clear");
									AudioController.StopMusic(3f);
									com.pause = true;
									AudioController.Stop("yume_field_loop2");
									com.tap_on = true;
									StartCoroutine("GoJoint");
							  }
							  break;
		}
	}
	
	/// <summary>
	/// The three doors on Bg01 lead to Bg02, Bg04 and Bg06; each of those doors leads back to Bg01.
	/// </summary>
	protected virtual void Bg01_Door01()
	{
		StageWarp("Bg02");
	}
	protected virtual void Bg01_Door02()
	{
		StageWarp("Bg04");
	}
	protected virtual void Bg01_Door03()
	{
		StageWarp("Bg06");
	}
	
	protected virtual void Bg02_Door()	{ StageWarp("Bg01"); }
	protected virtual void Bg04_Door()	{ StageWarp("Bg01"); }
	protected virtual void Bg06_Door()	{ StageWarp("Bg01"); }
	
	/// <summary>
	/// Hides the cover renderer on the first tap and shows it again on the next, with cover_tgl
	/// recording which state is current.
	/// </summary>
	protected virtual void Bed_Cover()
	{
		if(!com.cover_tgl)
		{
			com.bed_cover.renderer.enabled = false;
			com.cover_tgl = true;
		}
		else
		{
			com.bed_cover.renderer.enabled = true;
			com.cover_tgl = false;
		}
	}
	
	/// <summary>
	/// Stage 22 uses its own clip; otherwise the shelf plays forward when closed and backward when
	/// open.
	/// </summary>
	protected virtual void Shelf_Top()
	{
		if(!com.bg02_shelf_tgl)
		{
			if(StageNum == 22)
			{
				AnimPlay(com.bg02_shelf_anim, "St22_Up_Shelf");
				com.bg02_shelf_tgl = true;
			}
			else
			{
				AnimPlay(com.bg02_shelf_anim, "Bg02_Up_Shelf");
				com.bg02_shelf_tgl = true;
			}
		}
		else
		{
			if(StageNum == 22)
			{
				AnimRePlay(com.bg02_shelf_anim, "St22_Up_Shelf");
				com.bg02_shelf_tgl = false;
			}
			else
			{
				AnimRePlay(com.bg02_shelf_anim, "Bg02_Up_Shelf");
				com.bg02_shelf_tgl = false;
			}
		}
	}
	
	/// <summary>
	/// Sets the flag before switching views so that closing the close-up brings back Bg03_Garbage
	/// through BackBtnAction.
	/// </summary>
	protected virtual void Up_Garbage()
	{
		com.bg03_garbage_tgl = true;
		UpScreenChange("Up_Garbage", "non");
	}
		
		
	/// <summary>
	/// Opening always plays the car sound and hides both top sprites. Closing plays its sound only
	/// when the tap came through UpScreenGimmic. Both paths clear sound_car.
	/// </summary>
	protected virtual void Car_Top()
	{
		if(!com.car_tgl)
		{
			AudioController.Play("bg05_car");
			com.car_top[0].renderer.enabled = false;
			com.car_top[1].renderer.enabled = false;
			com.car_tgl = true;
			com.sound_car = false;
		}
		else
		{
			if(com.sound_car) AudioController.Play("bg05_car_close");
			com.car_top[0].renderer.enabled = true;
			com.car_top[1].renderer.enabled = true;
			com.car_tgl = false;
			com.sound_car = false;
		}
	}
	
	/// <summary>
	/// Same open and close pattern as Car_Top, for the single shoe case sprite.
	/// </summary>
	protected virtual void ShoesCase_Top()
	{
		if(!com.shoes_tgl)
		{
			AudioController.Play("bg06_shoes");
			com.shoes_top.renderer.enabled = false;
			com.shoes_tgl = true;
			com.sound_shoes = false;
		}
		else
		{
			if(com.sound_shoes) AudioController.Play("bg06_shoes_close");
			com.shoes_top.renderer.enabled = true;
			com.shoes_tgl = false;
			com.sound_shoes = false;
		}
	}

	/// <summary>
	/// Same open and close pattern as Car_Top, for the rack sprite.
	/// </summary>
	protected virtual void Rack_Top()
	{
		if(!com.rack_tgl)
		{
			AudioController.Play("bg07_rack");
			com.rack_top.renderer.enabled = false;
			com.rack_tgl = true;
			com.sound_rack = false;
		}
		else
		{
			if(com.sound_rack) AudioController.Play("bg07_rack_close");
			com.rack_top.renderer.enabled = true;
			com.rack_tgl = false;
			com.sound_rack = false;
		}
	}
	#endregion
	
	#region 台詞選択と、演出
	// 新ステージ配列の初期化
	public void SerifuChange()
	{
		// The event name from SM.SetAction goes to TextActction first, then the text at
		// SM.text_cnt is shown.
		TextActction(SM.SetAction());
		SM.TextChange(SM.text_cnt);
	}
	
	/// <summary>
	/// Only a default case is present, so every event name passes through with no effect here.
	/// </summary>
	void TextActction(string eve)
	{
		switch(eve)
		{
			default: break;
		}
	}
	#endregion
	
	#region ステージクリア時の演出
	/// <summary>
	/// The view is closed twice because BackBtnAction can reopen one. With the garbage close-up
	/// open, the first call closes it and reopens Bg03_Garbage, which sets BackBtnStr, and the
	/// second call closes that. Then a white 0.5 s fade-out runs, the clear button appears and
	/// plays its animation, and the screen fades back in.
	/// </summary>
	public virtual IEnumerator StageClear()
	{
		BackBtnOnMouseDown(BackBtnStr);
		BackBtnOnMouseDown(BackBtnStr);
		AudioController.Play("btn_imp");
		tool.top.SetActive(false);
		tool.bottom.SetActive(false);
		fade.sprt.fade_sprt.color = new Color(1f, 1f, 1f, 1f);
		yield return StartCoroutine("StageFadeOut");
		com.Clear_btn.SetActive(true);
		com.Clear_anim.Play("Clear");
		yield return StartCoroutine("StageFadeIn");
		StopCoroutine("StageClear");
	}
	#endregion
	
	#region 各種その他関数群　（主に自作アニメーション処理用）
	void OnApplicationPause(bool Pause)
	{
		// Only on resume (Pause false) in stage scenes; the saved interstitial mode picks which ad
		// to show, and any other value shows none.
		if(AdManager.IsAd)	// Noad仕様にする場合はBool値で囲む
		{
			if(!Pause)
			{
				if(Application.loadedLevelName.Contains("st"))
				{
					if(PlayerPrefs.GetString("interstitialmode") == "nend")
					{
						Singleton<AdManager>.Instance.NendInterstitialShow();
					}
					else if(PlayerPrefs.GetString("interstitialmode") == "goodad")
					{
						Singleton<AdManager>.Instance.GoodAdShow();
					}
				}
			}
		}
	}

	
	/**********************
	 * テキスト演出設定を行う
	 * gimmic : String型で キーワードを入れる
	 * num : int型で 2回目以降の会話用に設定。 - 初期値0
	 **********************/
	public void GimmicText(string gimmic, int num = 0)
	{
		// Selects the named event in the "stage" group, then shows text number num of that event.
		SM.SelectEvent(gimmic, "stage");
		SM.TextChange(num);
	}
	
	// テキスト演出に必要な、台詞アップ表示
	public void Textup(string gimmic = "TextUp")
	{
		// Opens through UpScreen, so it is ignored while another view is open.
		UpScreen(gimmic, "Upscreen");
	}
	
	/// <summary>
	/// 65535 means keep the current local coordinate, so ObjectPos(o, y: 2) changes only y and that
	/// exact value cannot be used as a target.
	/// </summary>
	public void ObjectPos(GameObject obj, float x = 65535f, float y = 65535f, float z = 65535f)
	{
		if(x == 65535f) x = obj.transform.localPosition.x;
		if(y == 65535f) y = obj.transform.localPosition.y;
		if(z == 65535f) z = obj.transform.localPosition.z;
		
		obj.transform.localPosition = new Vector3(x, y, z);
	}
	
	/// <summary>
	/// Uses the same 65535 convention. It lerps from the current position each frame (easing in)
	/// using full deltaTime, then snaps to the target; a time of 0 snaps at once.
	/// </summary>
	public IEnumerator ObjectMove(GameObject obj, float time, float x = 65535f, float y = 65535f, float z = 65535f)
	{
		if(x == 65535f) x = obj.transform.localPosition.x;
		if(y == 65535f) y = obj.transform.localPosition.y;
		if(z == 65535f) z = obj.transform.localPosition.z;
		
		float aTime = 0.0f;
		while(aTime < time)
		{
			aTime += Time.deltaTime;
			float mx = Mathf.Lerp(obj.transform.localPosition.x, x, aTime / time);
			float my = Mathf.Lerp(obj.transform.localPosition.y, y, aTime / time);
			float mz = Mathf.Lerp(obj.transform.localPosition.z, z, aTime / time);
			obj.transform.localPosition = new Vector3(mx, my, mz);
			yield return 0;
		}
		obj.transform.localPosition = new Vector3(x, y, z);
	}
	#endregion
	#endregion

	#region 組み込みクラス以上の入力設定依存の処理群 ~ アニメーション制御
	
	#region 入力処理共通
	/// <summary>
	/// Must run before any failed check, because BtnCheckFailed restores colours from these arrays
	/// by index.
	/// </summary>
	public void BtnInit()
	{
		input.r = new float[input.sprt.Length];
		input.g = new float[input.sprt.Length];
		input.b = new float[input.sprt.Length];
		input.a = new float[input.sprt.Length];
		for(int i = 0; i < input.sprt.Length; i++)
		{
			input.r[i] = input.sprt[i].color.r;
			input.g[i] = input.sprt[i].color.g;
			input.b[i] = input.sprt[i].color.b;
			input.a[i] = input.sprt[i].color.a;
		}
	}
	
	// - 数値を文字列として結合させる
	public void BtnInput(int num)
	{
		// num is both the digit appended and the index of its button, so sprt[num] must be the
		// button for that digit; pressing 3 after "12" gives "123".
		input.num = input.num + num;
		StartCoroutine("BtnTapColor", input.sprt[num]);
	}
	
	// - 入力結果の文字列を解釈し「成功/失敗」を判断させている
	public string BtnCheck(string answer)
	{
		// Exact string match: "1234" against typed "1243" fails. A match disables every button
		// collider so no more input is accepted.
		if(input.num == answer)
		{
			for(int i = 0; i < input.sprt.Length; i++)
			{
				input.sprt[i].collider.enabled = false;
			}
			return "clear";
		}
		
		StartCoroutine("BtnCheckFailed");
		return "Failed";
	}
	
	/* 共通コルーチン */
	
	// - タップした時点で点滅しているように見せる
	public IEnumerator BtnTapColor(tk2dSprite sprt)
	{
		float r = sprt.color.r;
		float g = sprt.color.g;
		float b = sprt.color.b;
		float a = sprt.color.a;
		// Darkens each channel by 45/255 for 0.1 s, then restores the colour captured at the
		// start.
		sprt.color = new Color (r - 45f / 255f, g - 45f / 255f, b - 45f / 255f, a);
		yield return new WaitForSeconds(0.1f);
		sprt.color = new Color (r, g, b, a);
		
		StopCoroutine("BtnTapColor");
	}
	
	// - 入力値が失敗だった場合、数秒間の入力を不可能にする
	public IEnumerator BtnCheckFailed()
	{
		// A running flash would write its saved colour back after 0.1 s, over the failure colour.
		StopCoroutine("BtnTapColor");
		input.cnt = 0;
		input.num = string.Empty;
		for(int i = 0; i < input.sprt.Length; i++)
		{
			ChangeColorSprt(input.sprt[i], input.failed);
			input.sprt[i].collider.enabled = false;
		}
		// Buttons stay red and untappable for 2 s, then get their BtnInit colours and colliders
		// back.
		yield return new WaitForSeconds(2f);
		
		for(int i = 0; i < input.sprt.Length; i++)
		{
			input.sprt[i].collider.enabled = true;
			input.sprt[i].color = new Color(input.r[i], input.g[i], input.b[i], input.a[i]);
		}
		
		StopCoroutine("BtnTapColor");
	}
	#endregion
	

	
	
	/* アニメーションの制御関数 */
	
	public void AnimPlay(Animation anim, string clip)
	{
		// Resets speed and time so the clip always plays forward from the start, even after
		// AnimRePlay left it reversed.
		anim[clip].speed = 1;
		anim[clip].time = 0f;
		anim.Play(clip);
	}
	
	public void AnimRePlay(Animation anim, string clip)
	{
		// A negative speed starting at the clip's length plays it backward to the start.
		anim[clip].speed = -1;
		anim[clip].time = anim[clip].length;
		anim.Play(clip);
		anim.Play(clip);
	}
	
	/// <summary>
	/// Every field it touches must be assigned, even for backgrounds the stage never shows, because
	/// BgAction calls this on every screen change.
	/// </summary>
	public void AnimAllStop()
	{
		com.Bg02_Faucet_anim.Stop("Bg02_Faucet");
		com.Bg02_Light_anim.Stop("Bg02_Light");
		com.Bg03_Light_anim.Stop("Bg03_Light");
		com.Bg03_Nurse_anim.Stop("Bg03_Nurse");
		com.Bg04_Light_anim.Stop();
		com.Bg04_Moon_anim.Stop("Bg04_Moon");
		com.Bg04_Up_Moon_anim.Stop("Bg04_Up_Moon");
		com.Bg05_Butterfly_anim.Stop("Bg05_Butterfly");
		com.Bg05_Clock_anim.Stop("Bg05_Clock");
		com.Bg05_Light_anim.Stop();
		com.Bg06_Desk_anim.Stop("Bg06_Desk");
		com.Bg06_Female01_anim.Stop("Bg06_Female01");
		com.Bg06_Female02_anim.Stop("Bg06_Female02");
		com.Bg06_Scissor02_anim.Stop("Bg06_Scissor");
		com.Bg06_Student_anim.Stop("Bg06_Student");
		com.Bg07_BlackBoard_anim.Stop("Bg07_BlackBoard");
		com.Bg07_Female_anim.Stop("Bg07_Female");
		com.Bg07_Student_anim.Stop("Bg07_Student");
	}
	
	/* スプライト色 制御関数 */
	
	public void ChangeColorSprt(tk2dSprite sprt, string color = "", float alpha = 65535f)
	{
		// 65535 keeps the current alpha. "red" at alpha 0.5 gives (1, 5/255, 50/255, 0.5). "dark"
		// subtracts 45/255 from the current channels, and an empty or unknown name gives opaque
		// white whatever alpha was passed.
		if(alpha == 65535f) alpha = sprt.color.a;
		
		switch(color)
		{
			case "red": sprt.color = new Color(255/255f, 5/255f, 50/255f, alpha);								break;	// 赤
			case "blue": sprt.color = new Color(5/255f, 60/255f, 255/255f, alpha);								break;	// 青
			case "yellow": sprt.color = new Color(255/255f, 240/255f, 5/255f, alpha);							break;	// 黄色
			case "green": sprt.color = new Color(5/255f, 255/255f, 50/255f, alpha);								break;	// 緑
			case "purple": sprt.color = new Color(140/255f, 5/255f, 255/255f, alpha);							break;	// 紫
			case "water": sprt.color = new Color(80/255f, 230/255f, 255/255f, alpha);							break;	// 水色
			case "pink": sprt.color = new Color(255/255f, 60/255f, 235/255f, alpha);							break;	// ピンク
			case "dark": sprt.color = new Color(sprt.color.r - 45/255f, sprt.color.g - 45/255f, sprt.color.b - 45/255f, alpha);	break;	// 濃い白
			default: sprt.color = new Color(1f, 1f, 1f, 1f);													break;	// 白
		}
	}
	
    /******************************
    *   ループ時の音のクロスフェード
    */
	private void LoopCrossFade()
	{
		if(com.pause) return;

		// Each time the total reaches 20.484 s the loop track is played again and the timer
		// restarts at 0, dropping any overshoot.
		com.timer += Time.deltaTime;		
		if(com.timer >= 20.484f)
		{
			AudioController.Play("yume_field_loop2");
			com.timer = 0f;
		}
	}
	#endregion
	
	#region 外部から参照されている関数の初期化処理
	/// <summary>
	/// Fills the serialized references by fixed scene names. ScreenSet has StageStat.Stage.MaxNum
	/// slots, and child i of StageBase goes into slot i only if its name contains "Bg". The child
	/// order must therefore match the stage state values, and there must be no more than MaxNum
	/// children.
	/// </summary>
	protected void InitizeCommon()
	{
		BM = GameObject.Find("BtnManager").GetComponent<BtnManager>();
		IM = GameObject.Find("ItemManager").GetComponent<ItemManager>();	// 呼出先の参照先をアタッチ時に指定
		CM = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
		SM = GameObject.Find("SerifuManager").GetComponent<SerifuManager>();
		Clear = GameObject.Find("ClearObj").GetComponent<ClearObj>();
		
		GameObject StageBase = GameObject.Find("StageBase");
		ScreenSet = new GameObject[StageStat.Stage.MaxNum];
		for(int i = 0; i < StageBase.transform.childCount; i++)
		{
			GameObject bgobj = StageBase.transform.GetChild(i).gameObject;
			if(bgobj.name.Contains("Bg"))
			{
				ScreenSet[i] = bgobj;
			}
		}
		
		NGUIRoot = GameObject.Find("NGUI Root");
		HM = NGUIRoot.transform.Find("HintView").gameObject.GetComponent<HintWebView>();
		tool.top = NGUIRoot.transform.Find("TopToolbar").gameObject;
		tool.bottom = NGUIRoot.transform.Find("BottomToolbar").gameObject;
		tool.top_base = NGUIRoot.transform.Find("TopToolbar/ToolbarBase").gameObject.GetComponent<UISprite>();
		tool.bottom_base = NGUIRoot.transform.Find("BottomToolbar/ToolbarBase").gameObject.GetComponent<UISprite>();
		menu.obj = NGUIRoot.transform.Find("Menu").gameObject;
		joint.obj = NGUIRoot.transform.Find("Joint").gameObject;
		
		tool.menu = tool.top.transform.Find("ToolbarBase/BtnMenu").gameObject.GetComponent<UISprite>();
		tool.move_base = tool.bottom.transform.Find("ToolbarBase/MainBottomBtn").gameObject;
		tool.move = new UISprite[2];
		tool.move[0] = tool.move_base.transform.Find("BtnLeft").gameObject.GetComponent<UISprite>();
		tool.move[1] = tool.move_base.transform.Find("BtnRight").gameObject.GetComponent<UISprite>();
		tool.btn_tap = tool.move_base.transform.Find("BtnTap").gameObject;
		tool.upscreen_close = tool.move_base.transform.Find("BtnClose").gameObject;
		tool.serifu_frame = tool.bottom.transform.Find("ToolbarBase/SerifuFrame").gameObject.GetComponent<UISprite>();
		tool.serifu_label = tool.serifu_frame.transform.Find("SerifuLabel").gameObject.GetComponent<UILabel>();
		tool.location = tool.top.transform.Find("ToolbarBase/LocationFrame/LocationName").gameObject.GetComponent<UISprite>();
		
		menu.close = menu.obj.transform.Find("MenuTopBase/MenuClose").gameObject.GetComponent<UISprite>();
		menu.MenuStNum01_sprt = menu.obj.transform.Find("MenuTopBase/MenuStage/StageNum/StageNum01").gameObject.GetComponent<UISprite>();
		menu.MenuStNum10_sprt = menu.obj.transform.Find("MenuTopBase/MenuStage/StageNum/StageNum10").gameObject.GetComponent<UISprite>();
		joint.JointStNum01_sprt = joint.obj.transform.Find("JointTopBase/JointStage/StageNum/StageNum01").gameObject.GetComponent<UISprite>();
		joint.JointStNum10_sprt = joint.obj.transform.Find("JointTopBase/JointStage/StageNum/StageNum10").gameObject.GetComponent<UISprite>();
		
		fade.sprt = GameObject.Find("FadeSprite").GetComponent<NGUIFade>();
		fade.tk2d_collider = GameObject.Find("Tk2d_Collider");
		
		// 背景オブジェの一括取得
    	com.Bg02_Faucet_anim = ScreenSet[StageStat.Stage.Bg02].transform.Find("Bg02_Faucet").gameObject.GetComponent<Animation>();
    	com.Bg02_Light_anim = ScreenSet[StageStat.Stage.Bg02].transform.Find("Bg02_Light").gameObject.GetComponent<Animation>();
    	
    	com.Bg03_Light_anim = ScreenSet[StageStat.Stage.Bg03].transform.Find("Bg03_Light").gameObject.GetComponent<Animation>();
    	com.Bg03_Nurse_anim = ScreenSet[StageStat.Stage.Bg03].transform.Find("Bg03_Nurse").gameObject.GetComponent<Animation>();
    	
    	com.Bg04_Moon_anim = ScreenSet[StageStat.Stage.Bg04].transform.Find("Bg04_Moon").gameObject.GetComponent<Animation>();
    	// The raised moon lives outside the Bg04 screen, so it is found by a scene-wide name
    	// lookup.
    	com.Bg04_Up_Moon_anim = GameObject.Find("Up_Moon").GetComponent<Animation>();
    	com.Bg04_Light_anim = ScreenSet[StageStat.Stage.Bg04].transform.Find("Bg04_Light").gameObject.GetComponent<tk2dSpriteAnimator>();
    	
    	com.Bg05_Butterfly_anim = ScreenSet[StageStat.Stage.Bg05].transform.Find("Bg05_Butterfly").gameObject.GetComponent<Animation>();
    	com.Bg05_Clock_anim = ScreenSet[StageStat.Stage.Bg05].transform.Find("Bg05_Clock").gameObject.GetComponent<Animation>();
    	com.Bg05_Light_anim = ScreenSet[StageStat.Stage.Bg05].transform.Find("Bg05_Light").gameObject.GetComponent<tk2dSpriteAnimator>();
    	
    	com.Bg06_Desk_anim = ScreenSet[StageStat.Stage.Bg06].transform.Find("Bg06_Desk").gameObject.GetComponent<Animation>();
    	com.Bg06_Student_anim = ScreenSet[StageStat.Stage.Bg06].transform.Find("Bg06_Student").gameObject.GetComponent<Animation>();
    	com.Bg06_Scissor02_anim = ScreenSet[StageStat.Stage.Bg06].transform.Find("Bg06_Scissor02").gameObject.GetComponent<Animation>();
    	com.Bg06_Female01_anim = ScreenSet[StageStat.Stage.Bg06].transform.Find("Bg06_Female01").gameObject.GetComponent<Animation>();
    	com.Bg06_Female02_anim = ScreenSet[StageStat.Stage.Bg06].transform.Find("Bg06_Female02").gameObject.GetComponent<Animation>();
    	
    	com.Bg07_BlackBoard_anim = ScreenSet[StageStat.Stage.Bg07].transform.Find("Bg07_BlackBoard").gameObject.GetComponent<Animation>();
    	com.Bg07_Student_anim = ScreenSet[StageStat.Stage.Bg07].transform.Find("Bg07_Student").gameObject.GetComponent<Animation>();
    	com.Bg07_Female_anim = ScreenSet[StageStat.Stage.Bg07].transform.Find("Bg07_Female").gameObject.GetComponent<Animation>();
    	
    	GameObject CommonBase = GameObject.Find("Common");
    	com.Bg23_Drip = CommonBase.transform.Find("Bg23_Drip").gameObject;
    	com.Bg23_Drip_anim = com.Bg23_Drip.GetComponent<Animation>();
    	
    	com.Clear_btn = CommonBase.transform.Find("Clear_Btn").gameObject;
    	com.Clear_anim = com.Clear_btn.GetComponent<Animation>();
    	
    	com.bed_cover = GameObject.Find("Bed_Cover").GetComponent<tk2dSprite>();
    	com.bg02_shelf_anim = GameObject.Find("Shelf_Top").GetComponent<Animation>();
    	
		// Car_Top hides and shows both sprites together.
		com.car_top = new tk2dSprite[2];
		com.car_top[0] = GameObject.Find("Car_Top01").GetComponent<tk2dSprite>();
		com.car_top[1] = GameObject.Find("Car_Top02").GetComponent<tk2dSprite>();
		com.shoes_top = GameObject.Find("ShoesCase_Top").GetComponent<tk2dSprite>();
		com.rack_top = GameObject.Find("Rack_Top").GetComponent<tk2dSprite>();
	}
	#endregion
	
	#endregion
	
}
