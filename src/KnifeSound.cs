/*
 * Exposes a single public method that plays the op_knife sound effect.
 */
using UnityEngine;

public class KnifeSound : MonoBehaviour {


	public void PlayKnifeSound(){
		AudioController.Play("op_knife");
	}


}
