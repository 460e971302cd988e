// Stand-in for the in-house i-mobile banner wrapper (ImobileAdBanner): keeps the banner entry it was given
// and whether it is shown, and prints each show/hide. Never reaches a network.
using StandIn;
using UnityEngine;

public class ImobileAdBanner : MonoBehaviour
{
	AdSetting.Imobile.BannerList banner;

	public bool IsShown { get; private set; }
	public string Name { get { return banner != null ? banner.name : ""; } }

	public void SetParams(AdSetting.Imobile setting, AdSetting.Imobile.BannerList banner)
	{
		this.banner = banner;
	}

	public void Show()
	{
		IsShown = true;
		Engine.Print("[ad] imobile banner " + Name + " shown");
	}

	public void Hide()
	{
		IsShown = false;
		Engine.Print("[ad] imobile banner " + Name + " hidden");
	}
}
