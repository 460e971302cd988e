/*
 * Title screen. Start clears the fade, shows the action package when it allows display, and starts
 * the title tween at once when ads are off; otherwise PreClose closes the package and starts it.
 * PreCharaFade fades the character in over one second with music, then disables the skip collider
 * and shows the buttons and the escape banner. TitleSkip jumps straight to that same end state.
 */
using UnityEngine;
using System.Collections;

public class TitleManager : GameManager {
	public ActPackage actpackage;
	public AdEscapeBaner escape;


	public TweenPosition title;
	public GameObject title_obj;
	public UI2DSprite chara;
	public GameObject button;
	public UISprite skip;
	IEnumerator go_alpha255;

	protected override void Start()
	{
		fade.sprt.UIFadeOff();
		if (actpackage.EnableDisplay ()) {
			actpackage.Display();
		}
		if(!AdManager.IsAd){
			title.enabled = true;
		}
	}
	
	protected override void UpScreenGimmic(string Name)
	{
		base.UpScreenGimmic(Name);
		
		switch(Name){
		case "XXX":
			break;
		}
	}
	
	protected override void BackBtnAction()
	{
		base.BackBtnAction();
	}

	public void PreClose()
	{
		AudioController.Play("title_hit");

		actpackage.Close();
		title.enabled = true;
	}
	
	public void TitleSkip()
	{
		skip.collider2D.enabled = false;
		StopCoroutine("CharaFade");
		AudioController.Stop("title_hit");
		title.enabled = false;
		ObjectPos(title_obj,65535,-506,65535);
		chara.color = new Color(1,1,1,1);
		button.SetActive(true);
		escape.Show();
		// The music is started only when it is not already playing, because CharaFade may already
		// have started it before it was stopped.
		if(!AudioController.IsPlaying("yume_main_loop")){
			AudioController.PlayMusic("yume_main_loop");
		}
	}
	public void PreCharaFade()
	{
		StartCoroutine("CharaFade");
	}
	IEnumerator CharaFade(){
		go_alpha255 = GoAlpha255(chara, 1f);
		AudioController.PlayMusic("yume_main_loop");
		yield return StartCoroutine(go_alpha255);
		yield return new WaitForSeconds(0.5f);
		skip.collider2D.enabled = false;
		button.SetActive(true);
		escape.Show();
		StopCoroutine("CharaFade");
	}
}
