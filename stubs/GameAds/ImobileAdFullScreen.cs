// Stand-in for the in-house i-mobile full-screen wrapper (ImobileAdFullScreen: interstitial, wall, text popup):
// keeps its kind, and prints each show. Never reaches a network.
using StandIn;
using UnityEngine;

public class ImobileAdFullScreen : MonoBehaviour
{
	public enum Type
	{
		Interstitial,
		Wall,
		TextPopup,
	}

	public Type AdKind { get; private set; }
	public int ShownCount { get; private set; }

	public void SetParams(Type type, AdSetting.Imobile setting)
	{
		AdKind = type;
	}

	public void Show()
	{
		ShownCount++;
		Engine.Print("[ad] imobile " + AdKind.ToString().ToLower() + " shown");
	}
}
