// Stand-in for the in-house web-view ad component AdWebViewBanner (a banner or a rectangle drawn in a web view):
// keeps its setting entry and whether it is shown, and prints each show/hide. Never reaches a network.
using StandIn;
using UnityEngine;

public class AdWebViewBanner : MonoBehaviour
{
	string kind = "banner";

	public AdSetting.WebView.BannerList Entry { get; private set; }
	public bool IsShown { get; private set; }

	public void BannerInit(AdSetting.WebView.BannerList banner)
	{
		kind = "banner";
		Entry = banner;
	}

	public void RectangleInit(AdSetting.WebView.BannerList banner)
	{
		kind = "rectangle";
		Entry = banner;
	}

	public void Show()
	{
		IsShown = true;
		Engine.Print("[ad] webview " + kind + " " + (Entry != null ? Entry.name : "") + " shown");
	}

	public void Hide()
	{
		IsShown = false;
		Engine.Print("[ad] webview " + kind + " " + (Entry != null ? Entry.name : "") + " hidden");
	}
}
