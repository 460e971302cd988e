// Stand-in for the in-house promotion popup ActPackage on the title: it has nothing to promote unless the host
// sets displayable, keeps whether it is shown, and prints each display/close. Never reaches a network.
using StandIn;
using UnityEngine;

public class ActPackage : MonoBehaviour
{
	public bool displayable = false;

	public bool IsShown { get; private set; }

	public bool EnableDisplay()
	{
		return displayable;
	}

	public void Display()
	{
		IsShown = true;
		Engine.Print("[ad] actpackage shown");
	}

	public void Close()
	{
		IsShown = false;
		Engine.Print("[ad] actpackage closed");
	}
}
