// Stand-in for the in-house web-view icon ad component AdWebViewIcon: keeps its setting entry and whether it
// is shown, and prints each show/hide. Never reaches a network.
using StandIn;
using UnityEngine;

public class AdWebViewIcon : MonoBehaviour
{
	public AdSetting.WebView.Icon Entry { get; private set; }
	public bool IsShown { get; private set; }

	public void Init(AdSetting.WebView.Icon icon)
	{
		Entry = icon;
	}

	public void Show()
	{
		IsShown = true;
		Engine.Print("[ad] webview icon " + (Entry != null ? Entry.name : "") + " shown");
	}

	public void Hide()
	{
		IsShown = false;
		Engine.Print("[ad] webview icon " + (Entry != null ? Entry.name : "") + " hidden");
	}
}
