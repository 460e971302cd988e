/*
 * Runs the install check, then starts the fade one second later.
 */
using UnityEngine;

public class Loading : MonoBehaviour {

	public TweenAlpha fade;
	int cnt;

	void Start () {
		StartCoroutine(InstallCheck.IEexecution());
		Invoke("InvokeStart", 1.0f);
	}
	
	public void LoadingEvent()
	{
		// The first call reverses the fade after two seconds; any later call loads Title.
		if(cnt == 0){
			Invoke("InvokeEvent", 2.0f);
			cnt++;
		}else{
			Application.LoadLevel("Title");
		}
	}
	void InvokeEvent(){
		fade.PlayReverse();
	}
	void InvokeStart()
	{
		fade.enabled = true;
	}
}
