// Stand-in for the in-house house-ad banner AdEscapeBaner (spelling as the game writes it) on the title:
// keeps whether it is shown and prints each show. Never reaches a network.
using StandIn;
using UnityEngine;

public class AdEscapeBaner : MonoBehaviour
{
	public bool IsShown { get; private set; }

	public void Show()
	{
		IsShown = true;
		Engine.Print("[ad] escape banner shown");
	}
}
