/*
 * Plays a timed interlude from one coroutine started in Start. It shows three figures 1.5 seconds
 * apart, plays the Interlude animation, then steps through flower images while revealing the body
 * objects. It then hides the figures and the frame, stops the music, flashes a last flower for
 * 0.05 seconds and loads st19. The waits add up to about 20.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class InterludeManager : GameManager {


	public GameObject female01;	
	public GameObject female02;	
	public GameObject female03;
	public GameObject body01;
	public GameObject body02;
	public GameObject body03;
	public GameObject flower01;
	public GameObject flower02;
	public GameObject flower03;
	public GameObject flower04;
	public GameObject	sceneframe;
	public Animation fade_anim;

	protected override void Start()
	{
		fade.sprt.UIFadeOff();
		StartCoroutine("_Start");
	}
	IEnumerator _Start(){
		AudioController.PlayMusic("yume_noise_loop");
		yield return new WaitForSeconds(2f);
		female01.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		female02.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		female03.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		AudioController.Play("st10_flower");
		fade_anim.Play("Interlude");
		yield return new WaitForSeconds(4f);
		AudioController.Play("st10_flower");
		flower01.SetActive(true);
		yield return new WaitForSeconds(2f);
		// Each flower is hidden as the next one shows, so only one of flower01 to flower03 is
		// visible at a time while the bodies build up.
		flower01.SetActive(false);
		flower02.SetActive(true);
		body01.SetActive(true);
		yield return new WaitForSeconds(2f);
		flower02.SetActive(false);
		flower03.SetActive(true);
		body02.SetActive(true);
		yield return new WaitForSeconds(2f);
		flower03.SetActive(false);
		body03.SetActive(true);
		yield return new WaitForSeconds(2f);
		female01.SetActive(false);
		female02.SetActive(false);
		female03.SetActive(false);
		sceneframe.SetActive(false);
		AudioController.StopMusic();
		yield return new WaitForSeconds(2f);
		flower04.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		flower04.SetActive(false);

		Application.LoadLevel("st19");
		StopCoroutine("_Start");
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
}
