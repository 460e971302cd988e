// Stand-in for the in-house Appp (recommended-apps wall) wrapper ApppUtility: WallInit keeps the settings,
// WallShow prints only once it has been set up. Never reaches a network.
using StandIn;

public static class ApppUtility
{
	public static AdSetting.ApppInfo Info { get; private set; }

	public static void WallInit(AdSetting.ApppInfo info)
	{
		Info = info;
	}

	public static void WallShow()
	{
		if (Info == null)
			return;
		Engine.Print("[ad] appp wall shown");
	}
}
