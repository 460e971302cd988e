// AdManager's set-up and its Show/Hide paths on the ad stand-ins, built as the game gets it
// (Singleton<AdManager>.Instance in a blank scene, PlayerPrefs set first).
using System.Collections.Generic;
using NendUnityPlugin.AD;
using StandIn;
using UnityEngine;
using Xunit;

public class AdTests
{
	// A new world whose blank scene holds what BUILD puts there, with the PlayerPrefs strings set first.
	static AdManager Ads(System.Action build, params string[] prefs)
	{
		AdManager.IsExclusion = false;	// static: survives worlds, as in the game
		Play.Start("Blank", build ?? (() => { }), prefs);
		return Singleton<AdManager>.Instance;
	}

	static Transform Kid(AdManager ad, string name)
	{
		foreach (Transform t in ad.transform)
			if (t.name == name) return t;
		return null;
	}

	static List<string> Kids(AdManager ad)
	{
		var names = new List<string>();
		foreach (Transform t in ad.transform) names.Add(t.name);
		return names;
	}

	// The ads under AdManager that their stand-ins hold shown.
	static List<string> Up(AdManager ad)
	{
		var up = new List<string>();
		foreach (Transform t in ad.transform)
		{
			NendAdBanner n = t.GetComponent<NendAdBanner>();
			AdWebViewBanner w = t.GetComponent<AdWebViewBanner>();
			ImobileAdBanner i = t.GetComponent<ImobileAdBanner>();
			AdWebViewIcon c = t.GetComponent<AdWebViewIcon>();
			if ((n && n.Shown) || (w && w.IsShown) || (i && i.IsShown) || (c && c.IsShown)) up.Add(t.name);
		}
		return up;
	}

	[Fact]
	public void AdOffBuildsOnlyTheNendBannersWhateverBannerModeSays()
	{
		AdManager ad = Ads(null, "adenable", "adoff", "bannermode", "webview", "interstitialmode", "nend,goodad");
		Assert.False(AdManager.IsAd);
		Assert.Equal(new[] { "NendAdBanner00", "NendAdBanner01", "NendAdBanner02" }, Kids(ad));
		Assert.False(Play.Logged("[ad] nend interstitial load") || Play.Logged("[ad] goodad init"));
	}

	[Fact]
	public void InterstitialModeSetsEveryExactPiece()
	{
		AdManager ad = Ads(null, "interstitialmode", "nend,goodad");
		Assert.Equal(AdType.AdInterstitialType.Nend | AdType.AdInterstitialType.GoodAd, ad.InterstitialType);
		Assert.True(Play.Logged("[ad] nend interstitial load NEND_TEST_SPOT_ID") && Play.Logged("[ad] goodad init"));

		ad = Ads(null, "interstitialmode", "nend, imobile");
		Assert.Equal(AdType.AdInterstitialType.Nend, ad.InterstitialType);
		Assert.DoesNotContain("ImobileInterstitial", Kids(ad));
	}

	[Fact]
	public void BannersShowAndHideByTagOnTheChosenNetwork()
	{
		// bannermode -> the network whose banners are built; an unknown mode (letter case counts) falls back to nend
		foreach (string[] mode in new[] { new[] { "webview", "WebViewAdBanner" }, new[] { "imobile", "ImobileAdBanner" }, new[] { "Webview", "NendAdBanner" } })
		{
			AdManager ad = Ads(null, "bannermode", mode[0]);
			string b = mode[1];
			ad.BannerShow("下段バナー");
			Assert.Equal(new[] { b + "01" }, Up(ad));
			ad.BannerShow("");
			Assert.Equal(new[] { b + "00", b + "01", b + "02" }, Up(ad));
			ad.BannerHide("上段バナー");
			Assert.Equal(new[] { b + "01", b + "02" }, Up(ad));
			ad.BannerHide("");
			Assert.Empty(Up(ad));
		}
	}

	[Fact]
	public void RectanglesShowAndHideOnTheChosenNetwork()
	{
		foreach (string[] mode in new[] { new[] { "nend", "NendAdRectangle00" }, new[] { "webview", "WebViewAdRectangle00" }, new[] { "imobile", "ImobileAdRectangle00" } })
		{
			AdManager ad = Ads(null, "rectanglemode", mode[0]);
			ad.RectangleShow("上段バナー");
			Assert.Empty(Up(ad));
			ad.RectangleShow("レクタングル");
			Assert.Equal(new[] { mode[1] }, Up(ad));
			ad.RectangleHide("");
			Assert.Empty(Up(ad));
			ad.RectangleShow("");
			Assert.Equal(new[] { mode[1] }, Up(ad));
		}
	}

	[Fact]
	public void IconsShowAndHideWithAndWithoutTags()
	{
		AdManager ad = Ads(null);	// no iconadmode: WebView icons
		ad.IconShow("right1");
		Assert.Empty(Up(ad));
		ad.IconShow();
		Assert.Equal(new[] { "WebViewAdIcon00" }, Up(ad));
		ad.IconHide("right1", "left1");
		Assert.Empty(Up(ad));
		ad.IconShow("left1");
		Assert.Equal(new[] { "WebViewAdIcon00" }, Up(ad));
		ad.IconHide();
		Assert.Empty(Up(ad));
	}

	[Fact]
	public void InterstitialShowShowsTheChosenKind()
	{
		Ads(null).InterstitialShow();
		Assert.Equal(1, Play.Count("[ad] nend interstitial shown NEND_TEST_SPOT_ID"));
		Ads(null, "interstitialmode", "imobile").InterstitialShow();
		Assert.Equal(1, Play.Count("[ad] imobile interstitial shown"));
		Ads(null, "interstitialmode", "imobiletext").InterstitialShow();
		Assert.Equal(1, Play.Count("[ad] imobile textpopup shown"));
		Ads(null, "interstitialmode", "imobile,imobiletext").InterstitialShow();
		Assert.False(Play.Logged(" shown"));
	}

	[Fact]
	public void MoreAppShowShowsTheWallAndSkipsExactlyOneFullScreenShow()
	{
		AdManager ad = Ads(null, "interstitialmode", "nend,imobile");
		ad.MoreAppShow();
		Assert.True(Play.Logged("[ad] appp wall shown"));
		ad.InterstitialShow();	// nend is skipped, the i-mobile one still shows
		Assert.Equal(0, Play.Count("[ad] nend interstitial shown NEND_TEST_SPOT_ID"));
		Assert.Equal(1, Play.Count("[ad] imobile interstitial shown"));
		ad.InterstitialShow();
		Assert.Equal(1, Play.Count("[ad] nend interstitial shown NEND_TEST_SPOT_ID"));
		Assert.Equal(2, Play.Count("[ad] imobile interstitial shown"));

		Ads(null, "wallmode", "imobile").MoreAppShow();
		Assert.True(Play.Logged("[ad] imobile wall shown"));
		Assert.False(Play.Logged("[ad] appp wall shown"));
	}

	[Fact]
	public void GoodAdShowBeforeInitLogsAndShowsNothing()
	{
		Ads(null).GoodAdShow();
		Assert.True(Play.Logged("[log] GoodAdShow------>Not Init Err"));
		Assert.False(Play.Logged("[ad] goodad movie shown"));
	}

	[Fact]
	public void GoodAdMoviePausesAndResumesTheAudioAndRunsTheHooks()
	{
		AdManager ad = Ads(() => new GameObject("AudioController").AddComponent<AudioController>(), "interstitialmode", "goodad");
		ad.goodAdCallBack = new AdManager.GoodAdCallBack {
			playmovie = () => Engine.Print("hook play"),
			endedmovie = () => Engine.Print("hook ended"),
			failedad = () => Engine.Print("hook failed"),
		};
		ad.GoodAdShow();
		ad.gameObject.SendMessage("ReturnNoAd");	// as the plug-in reports a missing ad
		Assert.Equal(new[] { "[ad] goodad movie shown", "[log] GoodAd動画再生", "[audio] pause all", "hook play",
			"[log] GoodAd動画終了", "[audio] unpause all", "hook ended", "[warning] GoodAd広告の取得に失敗しました", "hook failed" },
			Engine.Log.GetRange(Engine.Log.IndexOf("[ad] goodad movie shown"), 9));
	}

	// A marker as a scene places one under AdManager: its renderer's bounds are centred on POS, SIZE big.
	static void Marker(GameObject ad, string basetag, Vector3 pos, Vector3 size)
	{
		var go = new GameObject("Marker" + basetag);
		go.transform.parent = ad.transform;
		go.transform.position = pos;
		go.transform.localScale = size;
		go.AddComponent<Renderer>();
		go.AddComponent<AdSpriteBase>().basetag = basetag;
	}

	static void Scene()
	{
		var ad = new GameObject("AdManager");
		var cam = new GameObject("Camera");
		cam.transform.parent = ad.transform;
		cam.AddComponent<Camera>();
		cam.AddComponent<tk2dCamera>();
		Marker(ad, "レクタングル", new Vector3(1f, 2f, 0f), new Vector3(2f, 1f, 1f));
		Marker(ad, "left1", new Vector3(-4f, 8f, 0f), new Vector3(1f, 1f, 1f));
		ad.AddComponent<AdManager>();
	}

	[Fact]
	public void MarginsComeFromTheMarkerUnderAdManager()
	{
		// on the stand-in's 1080x1920 screen, 100 px a unit from the centre: the rectangle's box is x 540..740, y 1110..1210
		AdManager ad = Ads(Scene);
		float r = DeviceInfo.DpiRatio;
		Assert.Equal(0.333f, r);	// the stand-in phone's 480 dpi
		var m = Kid(ad, "NendAdRectangle00").GetComponent<NendAdBanner>().Params.margin;
		Assert.Equal(new[] { 540 * r, 710 * r, 340 * r, 1110 * r }, new[] { m.left, m.top, m.right, m.bottom });
		// the WebView icon's box is x 90..190, y 1710..1810, in screen pixels
		var i = Kid(ad, "WebViewAdIcon00").GetComponent<AdWebViewIcon>().Entry.margin;
		Assert.Equal(new[] { 90, 110, 890, 1710 }, new[] { i.left, i.top, i.right, i.bottom });

		// the WebView CENTER rectangle is centred whatever the markers say
		ad = Ads(Scene, "rectanglemode", "webview");
		var w = Kid(ad, "WebViewAdRectangle00").GetComponent<AdWebViewBanner>().Entry.margin;
		int x = Mathf.CeilToInt(540 - 150 * DeviceInfo.WebDpiRatio), y = Mathf.CeilToInt(960 - 125 * DeviceInfo.WebDpiRatio);
		Assert.Equal(new[] { x, y, x, y }, new[] { w.left, w.top, w.right, w.bottom });
		Assert.False(DeviceInfo.IsTablet);
	}
}
