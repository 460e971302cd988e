/*
 * Exposes a public PlayOpenSound method whose body is empty, so calling it has no effect.
 */
using UnityEngine;

public class OpenSound : MonoBehaviour {
		
	public void PlayOpenSound () {		
	}
	
}
