/*
 * Plays the opening as a run of manga panels. Start clears the fade, shows the skip object when
 * op_saw was saved as ok, and runs Coma01, which saves that flag, opens the door and starts the
 * manga tween. PreEvent moves cnt from 0 to 3 and starts Coma02 to Coma05 in turn. Each of Coma02
 * to Coma04 stops the tween, plays its panel's sounds or animations, then retargets and restarts
 * it. Coma05 fades the sun in, plays the hand animation, fades the stage out and loads st01.
 * OpeningSkip loads st01 at once.
 */
using UnityEngine;
using System.Collections;

public class OpeningManager : GameManager {
	public TweenPosition door;
	public TweenPosition manga;
	public GameObject manga_obj;
	public GameObject opening_obj;
	public TweenAlpha chara;
	public Animation knife;
	public Animation yumeo;
	public TweenAlpha yumeo_twin;
	public UISprite car;
	public TweenScale car_twin;
	public GameObject skip_obj;
	public int cnt;

	public Animation sun_anim;
	public tk2dSprite sun_sprt;
	public Animation hand_anim;
	IEnumerator go_alpha255;

	protected override void Start()
	{
		fade.sprt.UIFadeOff();
		if(PlayerPrefs.GetString("op_saw", "off") == "ok"){
			skip_obj.SetActive(true);
		}
		StartCoroutine("Coma01");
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

	public void PreEvent(){
		if(cnt == 0){
			StartCoroutine("Coma02");
			cnt += 1;
		}else if(cnt == 1){
			StartCoroutine("Coma03");
			cnt += 1;
		}else if(cnt == 2){
			StartCoroutine("Coma04");
			cnt += 1;
		}else if(cnt == 3){
			StartCoroutine("Coma05");
		}
	}
	IEnumerator Coma01(){
		PlayerPrefs.SetString("op_saw", "ok");
		AudioController.PlayMusic("op_school");
		yield return new WaitForSeconds(3f);
		AudioController.Play("op_door");
		door.enabled = true;
		yield return new WaitForSeconds(2f);
		manga.enabled = true;
		StopCoroutine("Coma01");
	}
	IEnumerator Coma02(){
		AudioController.Play("op_lol");
		manga.enabled = false;
		chara.enabled = true;
		yield return new WaitForSeconds(1.5f);
		AudioController.Play("op_lol");
		yield return new WaitForSeconds(1.5f);
		knife.Play("Opening01");
		yield return new WaitForSeconds(3f);
		AudioController.StopMusic(3f);
		AudioController.PlayMusic("op_way");
		knife.Stop("Opening01");
		manga.from = new Vector3(-25f,-346f,0);
		manga.to = new Vector3(693f,-346f,0);
		manga.ResetToBeginning();
		manga.enabled = true;
		StopCoroutine("Coma02");
	}
	IEnumerator Coma03(){
		manga.enabled = false;
		yumeo_twin.enabled = true;
		yield return new WaitForSeconds(3f);
		yumeo.Play("Opening02");
		yield return new WaitForSeconds(4f);
		yumeo.Stop("Opening02");
		// duration is set here and again in Coma04 before the restart, so these slides run for 2
		// and then 1.5 seconds instead of the tween's configured time.
		manga.duration = 2f;
		manga.from = new Vector3(693f,-346f,0);
		manga.to = new Vector3(-566f,346f,0);
		manga.ResetToBeginning();
		manga.enabled = true;
		StopCoroutine("Coma03");
	}
	IEnumerator Coma04(){
		AudioController.Play("op_car");
		manga.enabled = false;
		car.enabled = true;
		car_twin.enabled = true;
		yield return new WaitForSeconds(2f);
		AudioController.StopMusic(3f);
		manga.duration = 1.5f;
		manga.from = new Vector3(-566f,346f,0);
		manga.to = new Vector3(114f,346f,0);
		manga.ResetToBeginning();
		manga.enabled = true;
		StopCoroutine("Coma04");
	}
	IEnumerator Coma05(){
		// The enumerator is held in a field so that the same instance can be run by StartCoroutine
		// and then handed to StopCoroutine.
		go_alpha255 = GoAlpha255(sun_sprt, 1.5f);
		opening_obj.SetActive(false);
		AudioController.Stop("op_car");
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(go_alpha255);
		StopCoroutine(go_alpha255);
		sun_anim.Play("Clear");
		yield return new WaitForSeconds(2f);
		hand_anim.Play("Openning03");
		yield return new WaitForSeconds(3.5f);
		// Sets the fade sprite to transparent white before StageFadeOut runs; LoadLevel waits
		// until that coroutine has finished.
		fade.sprt.fade_sprt.color = new Color(1,1,1,0);
		yield return StartCoroutine("StageFadeOut");
		Application.LoadLevel("st01");
		StopCoroutine("Coma05");
	}
	
	
	
	public void OpeningSkip(){
		StopCoroutine("Coma01");
		StopCoroutine("Coma02");
		StopCoroutine("Coma03");
		StopCoroutine("Coma04");
		StopCoroutine("Coma05");
		manga_obj.SetActive(false);
		Application.LoadLevel("st01");
		StopCoroutine("Coma05");
	}

}
