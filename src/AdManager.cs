/*
 * Chooses which ad network serves each kind of ad from PlayerPrefs strings, then builds one child
 * GameObject per configured ad and files it in a per-network dictionary keyed by the ad's setting
 * name. Init drives everything: it reads the ad-enable flag, takes the cameras from a tk2dCamera
 * child, loads the type choices and setting groups, and then runs the init method for each chosen
 * network. Rectangle and icon placements come from child AdSpriteBase markers whose basetag equals
 * the ad's name; their render bounds are turned into screen margins. The public Show and Hide
 * methods route by the chosen type and match entries by tag, where an empty tag means every entry.
 * Full-screen shows share the static IsExclusion flag, which MoreAppShow raises to swallow the
 * next one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NendUnityPlugin.AD;
using NendUnityPlugin.Common;
using System.Linq;


/// <summary>
/// 広告に関する全ての制御
/// </summary>
public class AdManager : Singleton<AdManager>
{
	/// <summary>
	/// 広告設定
	/// </summary>
	[SerializeField]
	private AdSetting setting = null;
	/// <summary>
	/// Setting groups copied from setting by AdSettingLoad. They stay unset until Init runs, so
	/// every network init method depends on that order.
	/// </summary>
	private AdSetting.Nend nenddata;
	private AdSetting.Imobile imobiledata;
	private AdSetting.WebView webviewdata;
	/// <summary>
	/// Records which full-screen ads finished setup. Each show method checks its bit, so a type
	/// chosen in PlayerPrefs but never set up does nothing.
	/// </summary>
	[Flags]
	private enum InterFlag
	{
		Nend = 1 << 0,
		Imobile = 1 << 4,
		ImobilePop = 1 << 8,
		GoodAd = 1 << 12,
	}
	/// <summary>
	/// Starts empty and gains bits only in the nend, i-mobile, text popup and GoodAd init methods;
	/// nothing in this class clears a bit.
	/// </summary>
	[EnumFlags]
	private InterFlag isinterinit = 0;
	private AdSetting.ApppInfo apppdata;
	/// <summary>
	/// Set first thing in Init, so Awake skips setup when Init was already called earlier.
	/// </summary>
	private bool isinit = false;

	/// <summary>
	/// Holds the nend interstitial key pair picked in NendInterstitialInit, so NendInterstitialShow
	/// shows the same spot ID that was loaded.
	/// </summary>
	private struct InterID
	{
		public string apiKey;
		public string spotID;
	}

	private InterID interid;

	public GoodAdCallBack goodAdCallBack;
	/// <summary>
	/// Optional hooks run by PlayGoodAdMovie, EndedGoodAdMovie and ReturnNoAd. Each is null-checked
	/// before use, so any of them can be left unset.
	/// </summary>
	public struct GoodAdCallBack
	{
		public System.Action playmovie;
		public System.Action endedmovie;
		public System.Action failedad;
	}

	public AdSetting AdSettings { get { return setting; } }
	public Camera AdCamera { get; private set; }
	public tk2dCamera Camera2D { get; private set; }
	/// <summary>
	/// Static, so other scripts can read it without the instance. It is true only when the saved
	/// adenable value is exactly adon, which is also the default when the key is missing.
	/// </summary>
	public static bool IsAd { get; private set; }

	public AdType.AdBannerType BannerType { get; private set; }
	public AdType.AdRectangleType RectangleType { get; private set; }
	/// <summary>
	/// Public and static, so any caller can set it. The next Nend, GoodAd or i-mobile full-screen
	/// show that reaches its exclusion check clears it and returns without showing.
	/// </summary>
	public static bool IsExclusion { get; set; }
	public AdType.AdIconType IconType { get; private set; }
	public AdType.AdWallType WallType { get; private set; }
	public AdType.AdInterstitialType InterstitialType { get; private set; }
	public AdType.AdMovieType MovieType { get; private set; }

	/// <summary>
	/// Nendバナー広告をキーで括っています。
	/// </summary>
	private Dictionary<string, NendAdBanner> nendbanner_list = new Dictionary<string, NendAdBanner>();
	/// <summary>
	/// Nendレクタングル広告をキーで括っています。
	/// </summary>
	private Dictionary<string, NendAdBanner> nendrectangle_list = new Dictionary<string, NendAdBanner>();
	/// <summary>
	/// Nendアイコン広告をキーで括っています。
	/// </summary>
	private Dictionary<string, NendAdIcon> nendicon_list = new Dictionary<string, NendAdIcon>();

	/// <summary>
	/// WebViewのバナー広告をキーで括っています。
	/// </summary>
	private Dictionary<string, AdWebViewBanner> webviewbanner_list = new Dictionary<string, AdWebViewBanner>();
	/// <summary>
	/// WebViewのレクタングル広告をキーで括っています。
	/// </summary>
	private Dictionary<string, AdWebViewBanner> webviewrectangle_list = new Dictionary<string, AdWebViewBanner>();
	/// <summary>
	/// WebViewのアイコン広告をキーで括っています。
	/// </summary>
	private Dictionary<string, AdWebViewIcon> webviewicon_list = new Dictionary<string, AdWebViewIcon>();

	/// <summary>
	/// Imobileのバナー広告をキーで括っています。
	/// </summary>
	private Dictionary<string, ImobileAdBanner> imobilebanner_list = new Dictionary<string, ImobileAdBanner>();
	/// <summary>
	/// Imobileのレクタングル広告をキーで括っています。
	/// </summary>
	private Dictionary<string, ImobileAdBanner> imobilerectangle_list = new Dictionary<string, ImobileAdBanner>();
	/// <summary>
	/// Full-screen i-mobile components, created only by their init methods. Each show method checks
	/// an init flag before touching them, because they stay null otherwise.
	/// </summary>
	private ImobileAdFullScreen inter;
	private ImobileAdFullScreen textpop;
	private ImobileAdFullScreen wall;
	private bool wallinit = false;

	/// <summary>
	/// Runs setup when the component wakes, unless some other script already called Init.
	/// </summary>
	private void Awake()
	{
		if (!isinit)
		{
			Init();
		}
	}

	/// <summary>
	/// Turns the saved mode strings into the type properties and copies the setting groups. AdInit
	/// branches on both, so this must run before it. Banner and rectangle modes default to nend
	/// when the key is missing. Icon and wall modes are read without a default, so a missing key
	/// falls into their switch defaults.
	/// </summary>
	void AdSettingLoad()
	{
		//バナーの種類確認
		string bannermode = PlayerPrefs.GetString("bannermode", "nend");
		BannerTypeCheck(bannermode);

		//レクタングルの種類確認
		string rectanglemode = PlayerPrefs.GetString("rectanglemode", "nend");
		RectangleTypeCheck(rectanglemode);

		//エンドページの種類確認
		string[] interstitialmode = PlayerPrefs.GetString("interstitialmode", "nend").Split(',');
		InterstitialTypeCheck(interstitialmode);

		string iconadmode = PlayerPrefs.GetString("iconadmode");
		IconTypeCheck(iconadmode);

		string wallmode = PlayerPrefs.GetString("wallmode");
		WallTypeCheck(wallmode);

		Debug.Log("WallType->" + WallType.ToString());

		// AdSettings returns the serialized setting field. If it is not assigned in the scene,
		// these property reads throw a NullReferenceException.
		nenddata = AdSettings.NendParams;
		imobiledata = AdSettings.ImobileParams;
		webviewdata = AdSettings.WebViewParams;

		apppdata = AdSettings.Appp;
	}

	/// <summary>
	/// Builds ads only for the network chosen for each kind. Banner, rectangle, icon and wall are
	/// single choices. Every interstitial flag that is set gets its own setup, so nend and GoodAd
	/// can both be ready at once.
	/// </summary>
	void AdInit()
	{
		//バナー広告初期化
		if (BannerType == AdType.AdBannerType.Nend)
		{
			NendBannerInit();
		}
		else if (BannerType == AdType.AdBannerType.WebView)
		{
			WebViewBannerInit();
		}
		else if (BannerType == AdType.AdBannerType.Imobile)
		{
			ImobileBannerInit();
		}

		//レクタングル広告初期化
		if (RectangleType == AdType.AdRectangleType.Nend)
		{
			NendRectangleInit();
		}
		else if (RectangleType == AdType.AdRectangleType.WebView)
		{
			WebViewRectangleInit();
		}
		else if (RectangleType == AdType.AdRectangleType.Imobile)
		{
			ImobileRectangleInit();
		}

		//エンドページ広告初期化
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.Nend))
		{
			NendInterstitialInit();
		}
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.GoodAd))
		{
			GoodAdInit();
		}

		if(InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile))
		{
			ImobileInterstitialInit();
		}
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText))
		{
			ImobileTextPopupInit();
		}

		//アイコンの初期化
		if (IconType == AdType.AdIconType.Nend)
		{
			NendIconInit();
		}
		else if (IconType == AdType.AdIconType.WebView)
		{
			WebViewIconInit();
		}

		//おすすめ広告の初期化
		if (WallType == AdType.AdWallType.App)
		{
			ApppInit();
		}
		else if (WallType == AdType.AdWallType.Imobile)
		{
			ImobileWallInit();
		}
	}

	/// <summary>
	/// Maps the saved string to BannerType. The string switch is case-sensitive, so anything other
	/// than exactly webview or imobile gives Nend, including a typo or different letter case.
	/// </summary>
	void BannerTypeCheck(string bannermode)
	{
		switch (bannermode)
		{
			case "nend":
				BannerType = AdType.AdBannerType.Nend;
				break;
			case "webview":
				BannerType = AdType.AdBannerType.WebView;
				break;
			case "imobile":
				BannerType = AdType.AdBannerType.Imobile;
				break;
			default:
				BannerType = AdType.AdBannerType.Nend;
				break;
		}
		Debug.Log("BannerType->" + BannerType.ToString());
	}

	/// <summary>
	/// Same mapping as BannerTypeCheck, with Nend again the fallback.
	/// </summary>
	void RectangleTypeCheck(string rectanglemode)
	{
		switch (rectanglemode)
		{
			case "nend":
				RectangleType = AdType.AdRectangleType.Nend;
				break;
			case "webview":
				RectangleType = AdType.AdRectangleType.WebView;
				break;
			case "imobile":
				RectangleType = AdType.AdRectangleType.Imobile;
				break;
			default:
				RectangleType = AdType.AdRectangleType.Nend;
				break;
		}
		Debug.Log("RectangleType->" + RectangleType.ToString());
	}

	/// <summary>
	/// Rebuilds the flags from zero, so a second call keeps none of the old choices. Each piece
	/// must match exactly: "nend,imobile" gives Nend|Imobile, but "nend, imobile" gives only Nend,
	/// because the second piece starts with a space. Unknown pieces are ignored, so the result can
	/// be 0, and then no full-screen ad is set up.
	/// </summary>
	void InterstitialTypeCheck(string[] interstitialmode)
	{
		InterstitialType = 0;
		for (int i = 0; i < interstitialmode.Length; i++)
		{
			if (interstitialmode[i] == "nend")
				InterstitialType |= AdType.AdInterstitialType.Nend;
			if (interstitialmode[i] == "goodad")
				InterstitialType |= AdType.AdInterstitialType.GoodAd;
			if (interstitialmode[i] == "imobile")
				InterstitialType |= AdType.AdInterstitialType.Imobile;
			if (interstitialmode[i] == "imobiletext")
				InterstitialType |= AdType.AdInterstitialType.ImobileText;
		}
		Debug.Log("InterstitialType->" + InterstitialType.ToString());
	}

	/// <summary>
	/// Unlike banners, the fallback here is WebView. Imobile can be chosen, but AdInit, IconShow
	/// and IconHide act only on Nend and WebView, so that choice builds and shows no icons.
	/// </summary>
	void IconTypeCheck(string iconmode)
	{
		switch (iconmode)
		{
			case "nend":
				IconType = AdType.AdIconType.Nend;
				break;
			case "webview":
				IconType = AdType.AdIconType.WebView;
				break;
			case "imobile":
				IconType = AdType.AdIconType.Imobile;
				break;
			default:
				IconType = AdType.AdIconType.WebView;
				break;
		}
	}

	/// <summary>
	/// "app", "appp" and every other value, including a missing setting, give App. An i-mobile wall
	/// needs the exact string imobile.
	/// </summary>
	void WallTypeCheck(string wallmode)
	{
		switch (wallmode)
		{
			case "app":
				WallType = AdType.AdWallType.App;
				break;
			case "appp":
				WallType = AdType.AdWallType.App;
				break;
			case "imobile":
				WallType = AdType.AdWallType.Imobile;
				break;
			default:
				WallType = AdType.AdWallType.App;
				break;
		}
	}

	#region Public_Show&Hide


	/// <summary>
	/// バナー広告の表示
	/// </summary>
	/// <param name="tag">バナー広告のタグ名</param>
	public void BannerShow(string tag = "")
	{
		// Routes to the network chosen at load time. The tag is compared with the setting names
		// used as dictionary keys, and an empty tag shows every banner of that network.
		if (BannerType == AdType.AdBannerType.Nend)
		{
			NendBannerShow(tag);
		}
		else if (BannerType == AdType.AdBannerType.WebView)
		{
			WebViewBannerShow(tag);
		}
		else if (BannerType == AdType.AdBannerType.Imobile)
		{
			ImobileBannerShow(tag);
		}
	}
	/// <summary>
	/// バナー広告の非表示
	/// </summary>
	/// <param name="tag">バナー広告のタグ名</param>
	public void BannerHide(string tag = "")
	{
		if (BannerType == AdType.AdBannerType.Nend)
		{
			NendBannerHide(tag);
		}
		else if (BannerType == AdType.AdBannerType.WebView)
		{
			WebViewBannerHide(tag);
		}
		else if (BannerType == AdType.AdBannerType.Imobile)
		{
			ImobileBannerHide(tag);
		}
	}


	/// <summary>
	/// レクタングル広告の表示
	/// </summary>
	/// <param name="tag">レクタングル広告のタグ名</param>
	public void RectangleShow(string tag = "")
	{
		// Same routing as BannerShow. For nend, this also shows rectangles whose margins were not
		// adjusted because they failed the gravity check.
		if (RectangleType == AdType.AdRectangleType.Nend)
		{
			NendRectangleShow(tag);
		}
		else if (RectangleType == AdType.AdRectangleType.WebView)
		{
			WebViewRectangleShow(tag);
		}
		else if (RectangleType == AdType.AdRectangleType.Imobile)
		{
			ImobileRectangleShow(tag);
		}
	}
	/// <summary>
	/// レクタングル広告の非表示
	/// </summary>
	/// <param name="tag">レクタングル広告のタグ名</param>
	public void RectangleHide(string tag = "")
	{
		if (RectangleType == AdType.AdRectangleType.Nend)
		{
			NendRectangleHide(tag);
		}
		else if (RectangleType == AdType.AdRectangleType.WebView)
		{
			WebViewRectangleHide(tag);
		}
		else if (RectangleType == AdType.AdRectangleType.Imobile)
		{
			ImobileRectangleHide(tag);
		}
	}


	/// <summary>
	/// インター広告の表示
	/// </summary>
	public void InterstitialShow()
	{
		// Each network clears IsExclusion on its own. After MoreAppShow, the first show to reach
		// its exclusion check is skipped and any later one in this call shows normally. A set
		// GoodAd flag is not acted on here; GoodAdShow is a separate public call.
		if (InterstitialType.HasFlag(AdType.AdInterstitialType.Nend))
			NendInterstitialShow();

		// The two i-mobile kinds exclude each other: if both Imobile and ImobileText are set,
		// neither is shown.
		if(InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile) && !InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText))
			ImobileInterstitialShow();

		if(!InterstitialType.HasFlag(AdType.AdInterstitialType.Imobile) && InterstitialType.HasFlag(AdType.AdInterstitialType.ImobileText))
			ImobileTextPopupShow();
	}

	/// <summary>
	/// アイコンの表示
	/// </summary>
	/// <param name="tag">"left1","right1"等</param>
	public void IconShow(params string[] tag)
	{
		// With no tags, an empty string is passed, which the per-network methods treat as every
		// icon. Otherwise each tag is shown in turn.
		if (IconType == AdType.AdIconType.Nend)
		{
			if (tag.Length == 0)
				NendIconShow(string.Empty);
			for (int i = 0; i < tag.Length; i++)
			{
				NendIconShow(tag[i]);
			}
		}
		else if (IconType == AdType.AdIconType.WebView)
		{
			if (tag.Length == 0)
				WebViewIconShow(string.Empty);
			for (int i = 0; i < tag.Length; i++)
			{
				WebViewIconShow(tag[i]);
			}
		}
	}

	/// <summary>
	/// アイコンの非表示
	/// </summary>
	/// <param name="tag">"left1","right1"等</param>
	public void IconHide(params string[] tag)
	{
		if (IconType == AdType.AdIconType.Nend)
		{
			if (tag.Length == 0)
				NendIconHide(string.Empty);
			for (int i = 0; i < tag.Length; i++)
			{
				NendIconHide(tag[i]);
			}
		}
		else if (IconType == AdType.AdIconType.WebView)
		{
			if (tag.Length == 0)
				WebViewIconHide(string.Empty);
			for (int i = 0; i < tag.Length; i++)
			{
				WebViewIconHide(tag[i]);
			}
		}
	}

	/// <summary>
	/// クロスプロモーション広告の表示
	/// </summary>
	public void MoreAppShow()
	{
		//インター広告は止める。
		IsExclusion = true;

		Debug.Log("AdManager->MoreAppShow");
		// The flag stays raised after the wall is shown, so the next Nend, GoodAd or i-mobile
		// full-screen show is skipped once.
		if (WallType == AdType.AdWallType.App)
		{
			ApppWallShow();
		}
		else if (WallType == AdType.AdWallType.Imobile)
		{
			ImobileWallShow();
		}
	}

	#region 動画広告

	/// <summary>
	/// Forwards endaction only when MovieType is Imobile; for any other value the call does
	/// nothing.
	/// </summary>
	public void MovieShow(Action endaction)
	{
		if (MovieType == AdType.AdMovieType.Imobile)
		{
			ImobileMovieShow(endaction);
		}
	}

	#endregion

	#endregion

	/// <summary>
	/// Needs a tk2dCamera on this object or a child, because the camera is fetched before any
	/// margins are computed. When ads are disabled, only the nend banners are built, whatever
	/// bannermode says. No rectangle, icon, full-screen or wall ads exist then, so their Show calls
	/// find empty dictionaries or unset flags.
	/// </summary>
	public void Init()
	{
		isinit = true;
		IsAd = (PlayerPrefs.GetString("adenable", "adon") == "adon");
		Debug.Log("IsAd---->" + IsAd);

		// GetComponentInChildren also checks this object itself. AdCamera taken from it is the
		// camera every margin projection below uses.
		Camera2D = this.transform.GetComponentInChildren<tk2dCamera>();
		AdCamera = Camera2D.camera;

		AdSettingLoad();

		if (!IsAd)
		{
			NendBannerInit();
		}
		else
		{
			AdInit();
		}
	}

	/// <summary>
	/// Makes one child per BannersList entry, named NendAdBanner00, NendAdBanner01 and so on by the
	/// d2 format. A repeated name still gets its object and handlers, but only the first is kept in
	/// nendbanner_list, so the later one can't be reached by tag.
	/// </summary>
	void NendBannerInit()
	{
		if (nenddata.BannersList.Count <= 0)
			return;
		for (int i = 0; i < nenddata.BannersList.Count; i++)
		{

			GameObject _adGo = new GameObject();
			_adGo.name = "NendAdBanner" + i.ToString("d2");
			_adGo.transform.parent = transform;
			_adGo.transform.position = Vector3.zero;
			NendAdBanner _adBanner = _adGo.AddComponent<NendAdBanner>();

			_adBanner.SetParams(nenddata.BannersList[i].パラメータ);
		
			// These handlers only write to the log; nothing else in this class reacts to banner
			// events.
			_adBanner.AdLoaded += OnFinishLoadBannerAd;
			_adBanner.AdReceived += OnReceiveBannerAd;
			_adBanner.AdFailedToReceive += OnFailToReceiveBannerAd;
			_adBanner.AdClicked += OnClickBannerAd;
			_adBanner.AdBacked += OnDismissScreen;

			if (!nendbanner_list.ContainsKey(nenddata.BannersList[i].name))
				nendbanner_list.Add(nenddata.BannersList[i].name, _adBanner);
		}
		Debug.Log("Nend------->Banner Init/" + nendbanner_list.Count);
	}

	#region Nendバナーコールバック

	public void OnFinishLoadBannerAd(object sender, EventArgs args)
	{
		Debug.Log("バナー広告のロードが完了しました。");
	}

	public void OnClickBannerAd(object sender, EventArgs args)
	{
		Debug.Log("バナー広告がクリックされました。");
	}

	public void OnReceiveBannerAd(object sender, EventArgs args)
	{
		Debug.Log("バナー広告の受信に成功しました。");
	}

	public void OnFailToReceiveBannerAd(object sender, NendAdErrorEventArgs args)
	{
		Debug.Log("バナー広告の受信に失敗しました。エラーメッセージ: " + args.Message);
	}
	
	public void OnDismissScreen(object sender, EventArgs args)
	{
		Debug.Log("バナー広告が画面上に復帰しました。");
	}

	#endregion

	/// <summary>
	/// Entries whose gravity bits come out below 64 keep their configured placement. For the
	/// others, a child marker whose basetag equals the entry name supplies margins, but only when
	/// adjustSize is on and the size is SIZE_300x250. Only the marker's first base object is used.
	/// Margins are screen-pixel distances from each screen edge, scaled by DeviceInfo.DpiRatio.
	/// </summary>
	void NendRectangleInit()
	{
		if (nenddata.RectangleList.Count <= 0)
			return;
		for (int i = 0; i < nenddata.RectangleList.Count; i++)
		{
			AdSetting.Nend.BannerList Banner = nenddata.RectangleList[i];

			// Entries below the threshold skip marker matching, but NendRectangleCreate still
			// creates them.
			if (Banner.パラメータ.gravity.GetBitGravity() < 64)
				continue;
			
			// Children are visited in name order. If several markers share the entry's basetag,
			// the last one visited wins, since each one overwrites the margins.
			foreach (Transform iter in transform.Cast<Transform>().OrderBy(t => t.name))
			{
				AdSpriteBase sprite = iter.GetComponent<AdSpriteBase>();
				if (sprite != null)
				{
					List<AdSpriteBase.BaseObj> baseObj = sprite.BaseObjList;

					if (sprite.basetag == Banner.name)
					{
						if (Banner.パラメータ.adjustSize && Banner.パラメータ.size == NendBannerParam.BannerSize.SIZE_300x250)
						{
							for (int j = 0; j < baseObj.Count && j < 1; j++)
							{
								//モデリングデータよりdpiを求めたらバナーのサイズが間違っていたので、OSより指定された値からdpiをもとめたうえ、
								//ワールド座標をスクリーン座標に変換しそれぞれのマージンを決定している
								Bounds bounds = baseObj[j].RenderBox;

						        // Each axis is projected separately and truncated to whole pixels
						        // before scaling. For example, on a 1080x1920 screen with DpiRatio
						        // 0.5, bounds that project to x 390..690 and y 710..1210 give left
						        // 195, top (1920-1210)*0.5 = 355, right (1080-690)*0.5 = 195 and
						        // bottom 355.
						        float left = (int)AdCamera.WorldToScreenPoint(Vector3.right * bounds.min.x).x * DeviceInfo.DpiRatio;
								float top = (Screen.height - (int)AdCamera.WorldToScreenPoint(Vector3.up * bounds.max.y).y) * DeviceInfo.DpiRatio;
								float right = (Screen.width - (int)AdCamera.WorldToScreenPoint(Vector3.right * bounds.max.x).x) * DeviceInfo.DpiRatio;
								float bottom = ((int)AdCamera.WorldToScreenPoint(Vector3.up * bounds.min.y).y) * DeviceInfo.DpiRatio;

								Banner.パラメータ.margin.left = left;
								Banner.パラメータ.margin.top = top;
								Banner.パラメータ.margin.right = right;
								Banner.パラメータ.margin.bottom = bottom;
							}
						}
					}
				}
			}
		}
		// Creation runs only after every entry has been processed, so SetParams sees the margins
		// written above.
		NendRectangleCreate();
	}

	/// <summary>
	/// Creates every RectangleList entry, including those skipped by the gravity check, named
	/// NendAdRectangle00 and up. When names repeat, only the first is kept in nendrectangle_list.
	/// </summary>
	void NendRectangleCreate()
	{
		for (int i = 0; i < nenddata.RectangleList.Count; i++)
		{
			AdSetting.Nend.BannerList Banner = nenddata.RectangleList[i];

			GameObject _adGo = new GameObject();
			_adGo.name = "NendAdRectangle" + i.ToString("d2");
			_adGo.transform.parent = transform;
			_adGo.transform.position = Vector3.zero;
			NendAdBanner _adBanner = _adGo.AddComponent<NendAdBanner>();
			_adBanner.SetParams(Banner.パラメータ);

			_adBanner.AdLoaded += OnFinishLoadRectangleAd;
			_adBanner.AdReceived += OnReceiveRectangleAd;
			_adBanner.AdFailedToReceive += OnFailToReceiveRectangleAd;
			_adBanner.AdClicked += OnClickRectangleAd;
			_adBanner.AdBacked += OnRectangleDismissScreen;

			if (!nendrectangle_list.ContainsKey(Banner.name))
				nendrectangle_list.Add(Banner.name, _adBanner);
		}
		Debug.Log("Nend------->Rectangle Init/" + nendrectangle_list.Count);
	}

	#region Nendレクタングルコールバック

	public void OnFinishLoadRectangleAd(object sender, EventArgs args)
	{
		Debug.Log("レクタングル広告のロードが完了しました。");
	}

	public void OnClickRectangleAd(object sender, EventArgs args)
	{
		Debug.Log("レクタングル広告がクリックされました。");
	}

	public void OnReceiveRectangleAd(object sender, EventArgs args)
	{
		Debug.Log("レクタングル広告の受信に成功しました。");
	}

	public void OnFailToReceiveRectangleAd(object sender, NendAdErrorEventArgs args)
	{
		Debug.Log("レクタングル広告の受信に失敗しました。エラーメッセージ: " + args.Message);
	}

	public void OnRectangleDismissScreen(object sender, EventArgs args)
	{
		Debug.Log("レクタングル広告が画面上に復帰しました。");
	}

	#endregion

	#region Nend_Show/Hide

	/// <summary>
	/// Nend専用バナー広告の表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void NendBannerShow(string tag = "")
	{
		// Matches the dictionary key exactly. An unknown tag matches nothing and is ignored
		// without a warning.
		foreach (var item in nendbanner_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Show();
		}
	}
	/// <summary>
	/// Nend専用バナー広告の非表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void NendBannerHide(string tag = "")
	{
		foreach (var item in nendbanner_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Hide();
		}
	}
	/// <summary>
	/// Nend専用レクタングル広告の表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void NendRectangleShow(string tag = "")
	{
		foreach (var item in nendrectangle_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Show();
		}
	}
	/// <summary>
	/// Nend専用レクタングル広告の非表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void NendRectangleHide(string tag = "")
	{
		foreach (var item in nendrectangle_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Hide();
		}
	}
	#endregion

	/// <summary>
	/// Stops early unless NendIconCheck passes. For each IconsList entry, a marker whose basetag
	/// matches lends up to six base objects, one per icon slot, capped by the slot count and by the
	/// marker's object count. Unlike the rectangle, right and bottom here are scaled screen
	/// coordinates, not distances from the right or bottom edge.
	/// </summary>
	void NendIconInit()
	{
		if(!NendIconCheck(nenddata.IconsList))
			return;
		
		float dpi = DeviceInfo.DpiRatio;
		if (nenddata.IconsList.Count > 0)
		{
			for (int i = 0; i < nenddata.IconsList.Count; i++)
			{
				AdSetting.Nend.IconList IconInfo = nenddata.IconsList[i];
				foreach (Transform iter in transform.Cast<Transform>().OrderBy(t => t.name))
				{
					AdSpriteBase sprite = iter.GetComponent<AdSpriteBase>();

					if (sprite != null)
					{
						// Pointinit runs on every marker, matching or not, before its BaseObjList
						// is read. It runs again for each IconsList entry.
						sprite.Pointinit(AdCamera);

						List<AdSpriteBase.BaseObj> baseObj = sprite.BaseObjList;

						if (sprite.basetag == IconInfo.name)
						{
							for (int j = 0; j < IconInfo.パラメータ.icon.Length && j < baseObj.Count && j < 6; j++)
							{
								//モデリングデータよりdpiを求めたらアイコンのサイズがバナーのサイズが間違っていたので、OSより指定された値からdpiをもとめたうえ、
								//ワールド座標をスクリーン座標に変換しそれぞれのマージンを決定している
								Bounds bounds = baseObj[j].RenderBox;

								float left = (int)AdCamera.WorldToScreenPoint(Vector3.right * bounds.min.x).x * dpi;
								float top = (Screen.height - (int)AdCamera.WorldToScreenPoint(Vector3.up * bounds.max.y).y) * dpi;
								// Because right and left are both scaled x positions, their
								// difference is the icon width. For example, x 100..260 with ratio
								// 0.5 gives left 50, right 130 and size 80.
								float right = (int)AdCamera.WorldToScreenPoint(Vector3.right * bounds.max.x).x * dpi;
								float bottom = (int)AdCamera.WorldToScreenPoint(Vector3.up * bounds.min.y).y * dpi;

								IconInfo.パラメータ.icon[j].margin.left = left;
								IconInfo.パラメータ.icon[j].margin.top = top;
								IconInfo.パラメータ.icon[j].margin.right = right;
								IconInfo.パラメータ.icon[j].margin.bottom = bottom;

								IconInfo.パラメータ.icon[j].size = (int)(right - left);

							}
						}
					}
				}
			}
			// Creation waits until every entry's slots are filled, so each NendAdIcon gets its
			// final margins and size.
			NendIconCreate();
		}
	}

	/// <summary>
	/// Names children NendAdIcon00 and up. When names repeat, only the first is kept in
	/// nendicon_list.
	/// </summary>
	void NendIconCreate()
	{
		for (int i = 0; i < nenddata.IconsList.Count; i++)
		{
			AdSetting.Nend.IconList IconInfo = nenddata.IconsList[i];
		
			GameObject _adGo = new GameObject();
			_adGo.name = "NendAdIcon" + i.ToString("d2");
			_adGo.transform.parent = transform;
			_adGo.transform.position = Vector3.zero;
			NendAdIcon _adIcon = _adGo.AddComponent<NendAdIcon>();

			_adIcon.SetParams(IconInfo.パラメータ);

			if (!nendicon_list.ContainsKey(IconInfo.name))
				nendicon_list.Add(IconInfo.name, _adIcon);
		}
		Debug.Log("Nend------->Icon Init/" + nendicon_list.Count);
	}

	/// <summary>
	/// Only the first entry's icon array is checked. An empty list stops icon setup silently; an
	/// empty first array stops it with a warning.
	/// </summary>
	bool NendIconCheck(List<AdSetting.Nend.IconList> icondata)
	{
		if(icondata.Count == 0)
			return false;
		if(icondata[0].パラメータ.icon.Length == 0)
		{
			Debug.LogWarning("AdManager------->Nendアイコンのパラメータで不足しているデータがあります！");
			return false;
		}
		return true;
	}

	#region Nend_Show/Hide

	/// <summary>
	/// Nendのアイコン広告の表示
	/// </summary>
	/// <param name="tag">Top/Left/Bottom/Right/タグ名</param>
	void NendIconShow(string tag = "")
	{
		foreach (var item in nendicon_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Show();
		}
	}

	/// <summary>
	/// Nendのアイコン広告の非表示
	/// </summary>
	/// <param name="tag">Top/Left/Bottom/Right/タグ名</param>
	void NendIconHide(string tag = "")
	{
		foreach (var item in nendicon_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Hide();
		}
	}
	#endregion

	/// <summary>
	/// Debug mode uses the test key and spot literals. Otherwise it uses the Android account's
	/// apiKey and spotID, the latter converted to a string. Load is requested at once, and the Nend
	/// bit is set right away, without waiting for a load result from the handlers below.
	/// </summary>
	void NendInterstitialInit()
	{
		NendInterParam _adb = nenddata.Interstitial;

		if(_adb.mode == NendInterParam.ModeType.Debug)
		{
			interid.apiKey = "NEND_TEST_API_KEY";
			interid.spotID = "NEND_TEST_SPOT_ID";
		}
		else
		{
			interid.apiKey = _adb.account.android.apiKey;
			interid.spotID = _adb.account.android.spotID.ToString();
		}
		
		NendAdInterstitial.Instance.Load(interid.apiKey, interid.spotID);
		Debug.Log("NendInter->spotID->" + interid.spotID);
		NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;
		NendAdInterstitial.Instance.AdShown += OnShowInterstitialAd;
		NendAdInterstitial.Instance.AdClicked += OnClickInterstitialAd;

		isinterinit |= InterFlag.Nend;
	}

	/// <summary>
	/// Nend専用エンドページ広告の表示
	/// </summary>
	public void NendInterstitialShow()
	{
		// The exclusion check comes before the init check, so IsExclusion is cleared here even
		// when the nend interstitial was never set up.
		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}
		
		if (!isinterinit.HasFlag(InterFlag.Nend))
		{
			Debug.LogWarning("AdManager----->NendInter Init Err");
			return;
		}
		Debug.Log("NendInter->spotID->" + interid.spotID);
		NendAdInterstitial.Instance.Show(interid.spotID);
	}

	#region Nendエンドページコールバック

	/// <summary>
	/// Only logs the outcome. A failed load is not retried here.
	/// </summary>
	public void OnFinishLoadInterstitialAd(object sender, NendAdInterstitialLoadEventArgs args)
	{

		switch (args.StatusCode)
		{
			case NendAdInterstitialStatusCode.SUCCESS:
				Debug.Log("広告のロード完了イベントを受け取りました。");

				break;
			case NendAdInterstitialStatusCode.INVALID_RESPONSE_TYPE:
				Debug.LogWarning("不正な広告タイプです。");
				break;

			case NendAdInterstitialStatusCode.FAILED_AD_REQUEST:
				Debug.LogWarning("抽選リクエストに失敗しました。");
				break;

			case NendAdInterstitialStatusCode.FAILED_AD_DOWNLOAD:
				Debug.LogWarning("広告のロードに失敗しました。");
				break;
		}
	}

	public void OnClickInterstitialAd(object sender, NendAdInterstitialClickEventArgs args)
	{
		Debug.Log("広告のクリックイベントを受け取りました。");
		var type = args.ClickType;
	}

	public void OnShowInterstitialAd(object sender, NendAdInterstitialShowEventArgs args)
	{
		Debug.Log("広告の表示イベントを受け取りました。");
		var result = args.ShowResult;
	}

	#endregion


	#region WebViewバナー

	/// <summary>
	/// Banners take their placement straight from the setting entry through BannerInit. No marker
	/// lookup happens, so unlike rectangles and icons they need no AdSpriteBase child.
	/// </summary>
	void WebViewBannerInit()
	{
		if (webviewdata.BannersList.Count <= 0)
			return;
		for (int i = 0; i < webviewdata.BannersList.Count; i++)
		{
			AdSetting.WebView.BannerList Banner = webviewdata.BannersList[i];

			GameObject _adGo = new GameObject();
			_adGo.name = "WebViewAdBanner" + i.ToString("d2");
			_adGo.transform.parent = transform;
			_adGo.transform.position = Vector3.zero;
			AdWebViewBanner _adBanner = _adGo.AddComponent<AdWebViewBanner>();
			_adBanner.BannerInit(Banner);

			if (!webviewbanner_list.ContainsKey(Banner.name))
				webviewbanner_list.Add(Banner.name, _adBanner);
		}
		Debug.Log("WebView------->Banner Init/" + webviewbanner_list.Count);
	}
	#endregion

	#region WebViewレクタングル



	/// <summary>
	/// Margins start at zero. CUSTOM takes them from the first base object of a marker whose
	/// basetag matches, CENTER centres a fixed-size box, and any other gravity passes zeros to
	/// SetMargin. Values are rounded up and scaled by DeviceInfo.WebDpiRatio, not DpiRatio.
	/// </summary>
	void WebViewRectangleInit()
	{
		if (webviewdata.RectangleList.Count <= 0)
			return;
		for (int i = 0; i < webviewdata.RectangleList.Count; i++)
		{
			AdSetting.WebView.BannerList Banner = webviewdata.RectangleList[i];
			int left = 0, top = 0, right = 0, bottom = 0;
			if (Banner.gravity == AdSetting.WebView.Gravity.CUSTOM)
			{
				foreach (Transform iter in transform.Cast<Transform>().OrderBy(t => t.name))
				{
					AdSpriteBase sprite = iter.GetComponent<AdSpriteBase>();

					if (sprite != null)
					{
						List<AdSpriteBase.BaseObj> baseObj = sprite.BaseObjList;

						if (sprite.basetag == Banner.name)
						{

							for (int j = 0; j < baseObj.Count && j < 1; j++)
							{
								Bounds bounds = baseObj[j].RenderBox;

								// Here the ratio is applied to the projected value before rounding
								// up. For top and right, that scaled value is subtracted from the
								// unscaled screen size.
								left = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * bounds.min.x).x * DeviceInfo.WebDpiRatio);
								top = Screen.height - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * bounds.max.y).y * DeviceInfo.WebDpiRatio);
								right = Screen.width - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * bounds.max.x).x * DeviceInfo.WebDpiRatio);
								bottom = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * bounds.min.y).y * DeviceInfo.WebDpiRatio);
							}
						}
					}
				}
			}
			else if (Banner.gravity == AdSetting.WebView.Gravity.CENTER)
			{
				// Example with a 1080x1920 screen and WebDpiRatio 2: left = ceil(540 - 300) = 240,
				// top = 1920 - ceil(960 + 250) = 710, right = 1080 - ceil(540 + 300) = 240, bottom
				// = ceil(960 - 250) = 710. Screen.width / 2 is integer division, so an odd width
				// drops half a pixel.
				left = Mathf.CeilToInt((Screen.width / 2) - (150 * DeviceInfo.WebDpiRatio));
				top = Screen.height - Mathf.CeilToInt((Screen.height / 2) + (125 * DeviceInfo.WebDpiRatio));
				right = Screen.width - Mathf.CeilToInt((Screen.width / 2) + (150 * DeviceInfo.WebDpiRatio));
				bottom = Mathf.CeilToInt((Screen.height / 2) - (125 * DeviceInfo.WebDpiRatio));
			}

			Banner.margin.SetMargin(left, top, right, bottom);
		}
		// Runs after every entry's margins are set, so RectangleInit receives the final values.
		WebViewRectangleCreate();
	}

	void WebViewRectangleCreate()
	{
		for (int i = 0; i < webviewdata.RectangleList.Count; i++)
		{
			AdSetting.WebView.BannerList Banner = webviewdata.RectangleList[i];

			GameObject _adGo = new GameObject();
			_adGo.name = "WebViewAdRectangle" + i.ToString("d2");
			_adGo.transform.parent = transform;
			_adGo.transform.position = Vector3.zero;
			AdWebViewBanner _adBanner = _adGo.AddComponent<AdWebViewBanner>();
			_adBanner.RectangleInit(Banner);


			if (!webviewrectangle_list.ContainsKey(Banner.name))
				webviewrectangle_list.Add(Banner.name, _adBanner);
		}
		Debug.Log("WebView------->Rectangle Init/" + webviewrectangle_list.Count);
	}


	#region WebView_Show/Hide

	/// <summary>
	/// システム専用バナー広告の表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void WebViewBannerShow(string tag = "")
	{
		foreach (var item in webviewbanner_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Show();
		}
	}
	/// <summary>
	/// システム専用バナー広告の非表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void WebViewBannerHide(string tag = "")
	{
		foreach (var item in webviewbanner_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Hide();
		}
	}
	/// <summary>
	/// システム専用レクタングル広告の表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void WebViewRectangleShow(string tag = "")
	{
		foreach (var item in webviewrectangle_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Show();
		}
	}
	/// <summary>
	/// システム専用レクタングル広告の非表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void WebViewRectangleHide(string tag = "")
	{
		foreach (var item in webviewrectangle_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Hide();
		}
	}
	#endregion
	#endregion

	/// <summary>
	/// Uses the same marker matching as the rectangles, but only the first base object per entry,
	/// with no dpi ratio applied. Top and right are distances from the top and right screen edges.
	/// An entry with no matching marker keeps whatever margin it already had.
	/// </summary>
	void WebViewIconInit()
	{
		if (webviewdata.IconList.Count > 0)
		{

			for (int i = 0; i < webviewdata.IconList.Count; i++)
			{
				AdSetting.WebView.Icon Icon = webviewdata.IconList[i];

				foreach (Transform iter in transform.Cast<Transform>().OrderBy(t => t.name))
				{
					AdSpriteBase sprite = iter.GetComponent<AdSpriteBase>();

					if (sprite != null)
					{
						sprite.Pointinit(AdCamera);
						
						List<AdSpriteBase.BaseObj> baseObj = sprite.BaseObjList;

						if (sprite.basetag == Icon.name)
						{

							for (int j = 0; j < baseObj.Count && j < 1; j++)
							{
								Bounds bounds = baseObj[j].RenderBox;

								// For example, on a 1080x1920 screen, bounds that project to x
								// 100.2..260 and y 1500..1700.4 give left 101, top 1920-1701 =
								// 219, right 1080-260 = 820 and bottom 1500.
								int left = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * bounds.min.x).x);
								int top = Screen.height - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * bounds.max.y).y);
								int right = Screen.width - Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.right * bounds.max.x).x);
								int bottom = Mathf.CeilToInt(AdCamera.WorldToScreenPoint(Vector3.up * bounds.min.y).y);

								Icon.margin.SetMargin(left, top, right, bottom);
							}
						}
					}
				}
			}
			WebViewIconCreate();
		}
	}

	/// <summary>
	/// Names children WebViewAdIcon00 and up. When names repeat, only the first is kept in
	/// webviewicon_list.
	/// </summary>
	void WebViewIconCreate()
	{
		for (int i = 0; i < webviewdata.IconList.Count; i++)
		{
			AdSetting.WebView.Icon Icon = webviewdata.IconList[i];

			GameObject _adGo = new GameObject();
			_adGo.name = "WebViewAdIcon" + i.ToString("d2");
			_adGo.transform.parent = transform;
			_adGo.transform.position = Vector3.zero;
			AdWebViewIcon _adIcon = _adGo.AddComponent<AdWebViewIcon>();
			_adIcon.Init(Icon);

			if (!webviewicon_list.ContainsKey(Icon.name))
				webviewicon_list.Add(Icon.name, _adIcon);

		}
		Debug.Log("WebView------->Icon Init/" + webviewicon_list.Count);
	}

	#region WebView_Show/Hide

	/// <summary>
	/// WebViewのアイコン広告の表示
	/// </summary>
	/// <param name="tag">Top/Left/Bottom/Right/タグ名</param>
	public void WebViewIconShow(string tag = "")
	{
		foreach (var item in webviewicon_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Show();
		}
	}
	/// <summary>
	/// WebViewのアイコン広告の非表示
	/// </summary>
	/// <param name="tag">Top/Left/Bottom/Right/タグ名</param>
	public void WebViewIconHide(string tag = "")
	{
		foreach (var item in webviewicon_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Hide();
		}
	}
	#endregion

	#region GoodAd関数
	/// <summary>
	/// Adds a GoodAdPlugin child and passes this GameObject to GoodAdPlugin.Init. The GoodAd bit is
	/// then set without waiting for any result.
	/// </summary>
	void GoodAdInit()
	{
		var goodad = new GameObject("GoodAd").AddComponent<GoodAdPlugin>();
		goodad.transform.parent = this.transform;
		goodad.transform.localPosition = Vector3.zero;

		GoodAdPlugin.Init(this.gameObject);

		isinterinit |= InterFlag.GoodAd;
	}

	/// <summary>
	/// Checks init before exclusion, so unlike NendInterstitialShow, it leaves IsExclusion raised
	/// when GoodAd was never set up.
	/// </summary>
	public void GoodAdShow()
	{
		if (!isinterinit.HasFlag(InterFlag.GoodAd))
		{
			Debug.Log("GoodAdShow------>Not Init Err");
			return;
		}
		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}
		GoodAdPlugin.GoodAdShow();
	}

	/// <summary>
	/// Pauses all audio only when an AudioController instance exists, then runs the optional
	/// playmovie hook. The audio stays paused until EndedGoodAdMovie unpauses it the same way.
	/// </summary>
	void PlayGoodAdMovie()
	{
		Debug.Log("GoodAd動画再生");

		if (SingletonMonoBehaviour<AudioController>.Instance != null)
		{
			AudioController.PauseAll(0); //BGM、SEを停止する。
		}

		if (goodAdCallBack.playmovie != null)
			goodAdCallBack.playmovie();
		
	}

	void EndedGoodAdMovie()
	{
		Debug.Log("GoodAd動画終了");

		if (SingletonMonoBehaviour<AudioController>.Instance != null)
		{
			AudioController.UnpauseAll(0); //一時停止していたBGM、SEを再開する。
		}

		if (goodAdCallBack.endedmovie != null)
			goodAdCallBack.endedmovie();
	}

	/// <summary>
	/// Only logs and runs failedad; audio is not touched on this path.
	/// </summary>
	void ReturnNoAd()
	{
		Debug.LogWarning("GoodAd広告の取得に失敗しました");

		if (goodAdCallBack.failedad != null)
			goodAdCallBack.failedad();
	}
	#endregion

	#region おすすめアプリ

	/// <summary>
	/// Takes the Appp settings copied in AdSettingLoad; reached only when WallType is App.
	/// </summary>
	void ApppInit()
	{
		ApppUtility.WallInit(apppdata);
	}

	void ApppWallShow()
	{
		ApppUtility.WallShow();
	}

	#endregion

	#region Imobile

	/// <summary>
	/// Imobileバナー広告
	/// </summary>

	void ImobileBannerInit()
	{
		// Passes the whole i-mobile group with each entry to SetParams. Naming and duplicate
		// handling follow the nend banners.
		if (imobiledata.BannersList.Count <= 0)
			return;
		for (int i = 0; i < imobiledata.BannersList.Count; i++)
		{

			ImobileAdBanner _adBanner = new GameObject().AddComponent<ImobileAdBanner>();
			_adBanner.name = "ImobileAdBanner" + i.ToString("d2");
			_adBanner.transform.parent = transform;
			_adBanner.transform.position = Vector3.zero;

			_adBanner.SetParams(imobiledata, imobiledata.BannersList[i]);

			if (!imobilebanner_list.ContainsKey(imobiledata.BannersList[i].name))
				imobilebanner_list.Add(imobiledata.BannersList[i].name, _adBanner);
		}
		Debug.Log("Imobile------->Banner Init/" + imobilebanner_list.Count);
	}

	/// <summary>
	/// システム専用バナー広告の表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void ImobileBannerShow(string tag = "")
	{
		foreach (var item in imobilebanner_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Show();
		}
	}

	/// <summary>
	/// システム専用バナー広告の非表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void ImobileBannerHide(string tag = "")
	{
		foreach (var item in imobilebanner_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Hide();
		}
	}

	/// <summary>
	/// i-mobile rectangles keep their configured placement as is; no marker lookup happens.
	/// </summary>
	void ImobileRectangleInit()
	{
		if (imobiledata.RectangleList.Count <= 0)
			return;
		ImobileRectangleCreate();
	}

	void ImobileRectangleCreate()
	{
		for (int i = 0; i < imobiledata.RectangleList.Count; i++)
		{
			AdSetting.Imobile.BannerList Banner = imobiledata.RectangleList[i];

			ImobileAdBanner _adBanner = new GameObject().AddComponent<ImobileAdBanner>();
			_adBanner.name = "ImobileAdRectangle" + i.ToString("d2");
			_adBanner.transform.parent = transform;
			_adBanner.transform.position = Vector3.zero;

			_adBanner.SetParams(imobiledata, Banner);

			if (!imobilerectangle_list.ContainsKey(Banner.name))
				imobilerectangle_list.Add(Banner.name, _adBanner);
		}
		Debug.Log("Imobile------->Rectangle Init/" + imobilerectangle_list.Count);
	}


	/// <summary>
	/// システム専用レクタングル広告の表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void ImobileRectangleShow(string tag = "")
	{
		foreach (var item in imobilerectangle_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Show();
		}
	}
	/// <summary>
	/// システム専用レクタングル広告の非表示
	/// </summary>
	/// <param name="tag">タグ名</param>
	public void ImobileRectangleHide(string tag = "")
	{
		foreach (var item in imobilerectangle_list)
		{
			if (item.Key == tag || string.IsNullOrEmpty(tag))
				item.Value.Hide();
		}
	}

	/// <summary>
	/// Imobile動画広告
	/// </summary>

	public void ImobileMovieShow(Action endaction)
	{
	}
	#endregion

	/// <summary>
	/// Creates a child at the parent's default position, configures it as an Interstitial from the
	/// shared i-mobile group, and marks the Imobile bit.
	/// </summary>
	public void ImobileInterstitialInit()
	{
		inter = new GameObject().AddComponent<ImobileAdFullScreen>();
		inter.name = "ImobileInterstitial";
		inter.transform.parent = transform;

		inter.SetParams(ImobileAdFullScreen.Type.Interstitial, imobiledata);

		isinterinit |= InterFlag.Imobile;
	}

	/// <summary>
	/// Imobile専用エンドページ広告の表示
	/// </summary>
	public void ImobileInterstitialShow()
	{
		// An unset bit means inter is still null, so this return keeps Show from being called on
		// nothing.
		if (!isinterinit.HasFlag(InterFlag.Imobile))
		{
			return;
		}
		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}
		inter.Show();
	}
	/// <summary>
	/// Tracked by wallinit rather than isinterinit, and ImobileWallShow ignores IsExclusion.
	/// </summary>
	public void ImobileWallInit()
	{
		wall = new GameObject().AddComponent<ImobileAdFullScreen>();
		wall.name = "ImobileWal";
		wall.transform.parent = transform;

		wall.SetParams(ImobileAdFullScreen.Type.Wall, imobiledata);

		wallinit = true;
	}

	/// <summary>
	/// Imobile専用クロプロ広告の表示
	/// </summary>
	public void ImobileWallShow()
	{
		if (!wallinit)
		{
			return;
		}
		wall.Show();
	}
	/// <summary>
	/// The text popup is shown only through InterstitialShow, and only when ImobileText is set
	/// without Imobile.
	/// </summary>
	public void ImobileTextPopupInit()
	{
		textpop = new GameObject().AddComponent<ImobileAdFullScreen>();
		textpop.name = "ImobileTextPopup";
		textpop.transform.parent = transform;

		textpop.SetParams(ImobileAdFullScreen.Type.TextPopup, imobiledata);

		isinterinit |= InterFlag.ImobilePop;
	}

	/// <summary>
	/// Imobile専用テキストポップアップ広告の表示
	/// </summary>
	public void ImobileTextPopupShow()
	{
		if (!isinterinit.HasFlag(InterFlag.ImobilePop))
		{
			return;
		}
		if (IsExclusion)
		{
			IsExclusion = false;
			return;
		}
		textpop.Show();
		
	}
}
