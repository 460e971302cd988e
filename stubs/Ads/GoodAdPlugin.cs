// Stands in for the GoodAd movie-ad plug-in: no movie; showing one prints it and calls the game back as a movie that plays to its end would.
using UnityEngine;

public class GoodAdPlugin : MonoBehaviour
{
	static GameObject target;	// receives the movie callbacks

	public static void Init(GameObject callbackTarget)
	{
		target = callbackTarget;
		StandIn.Engine.Print("[ad] goodad init");
	}

	// With no target (never set, or gone with its world) there is nobody to show the movie to.
	public static void GoodAdShow()
	{
		if (target == null) return;
		StandIn.Engine.Print("[ad] goodad movie shown");
		target.SendMessage("PlayGoodAdMovie");
		target.SendMessage("EndedGoodAdMovie");
	}
}
