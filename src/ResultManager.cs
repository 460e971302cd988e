/*
 * Clears the fade, plays the music and starts the title tween after 0.5 seconds; without ads it
 * also hides more_app and limits the button grid to two per line.
 */
using UnityEngine;

public class ResultManager : GameManager {

	public TweenPosition title;
	public GameObject more_app;
	public UIGrid button01_grid;
	public GameObject button01;
	public GameObject button02;

	protected override void Start()
	{
		fade.sprt.UIFadeOff();
		AudioController.PlayMusic("yume_main_loop");
		if(!AdManager.IsAd){
			more_app.SetActive(false);
			button01_grid.maxPerLine = 2;
		}
		Invoke("InvokeAction", 0.5f);
	}

	public void ButtonShow()
	{
		button01.SetActive(true);
		button02.SetActive(true);
	}
	void InvokeAction(){
		title.enabled = true;
	}
}
