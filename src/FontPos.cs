/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class FontPos : MonoBehaviour {
	
	void Start(){
	}
	
	void Update() {
	
	}
}
