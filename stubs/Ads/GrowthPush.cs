// Stands in for the GrowthPush SDK: no network; it keeps the registration it is given and prints each call.
public static class GrowthPush
{
	public enum Environment { Development, Production }

	static int applicationId;	// 0 until Initialize

	public static void Initialize(int applicationId, string secret, Environment environment, bool debug, string senderId)
	{
		GrowthPush.applicationId = applicationId;
		StandIn.Engine.Print("[push] init " + applicationId + " " + environment);
	}

	// Calls before Initialize go nowhere.
	public static void TrackEvent(string name)
	{
		if (applicationId != 0) StandIn.Engine.Print("[push] event " + name);
	}

	public static void SetDeviceTags()
	{
		if (applicationId != 0) StandIn.Engine.Print("[push] device tags");
	}

	public static void ClearBadge()
	{
		if (applicationId != 0) StandIn.Engine.Print("[push] clear badge");
	}
}
