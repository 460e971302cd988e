/*
 * Plays the ending as a run of manga panels. Start shows the skip object when ed_saw was saved as
 * ok, fades the stage in, starts the music and runs GimmicComa01, which saves that flag and later
 * enables the manga tween. Each PreEvent call advances cnt and starts the next panel coroutine.
 * Each panel coroutine stops the tween, plays its panel's effect, then retargets and restarts it.
 * GimmicComa05, or OpeningSkip at any time, moves on to the result scene.
 */
using UnityEngine;
using System.Collections;

public class EndingManager : GameManager {

	public TweenPosition manga;
	public GameObject manga_obj;
	/// <summary>
	/// Counts PreEvent calls and stops at 3, so every call after the fourth starts GimmicComa05
	/// again.
	/// </summary>
	public int cnt;

	[System.Serializable]
	public struct Skip
	{
		public GameObject obj;
	}
	public Skip skip;

	[System.Serializable]
	public struct Coma01
	{
		public TweenAlpha chara01;
		public TweenAlpha chara02;

	}
	public Coma01 coma01;
	[System.Serializable]
	public struct Coma03
	{
		public TweenPosition hand;
	}
	public Coma03 coma03;
	[System.Serializable]
	public struct Coma04
	{
		public TweenAlpha smoke;
	}
	public Coma04 coma04;


	protected override void Start()
	{
		// GimmicComa01 writes this flag as soon as it starts, so the skip control shows from the
		// second viewing on.
		if(PlayerPrefs.GetString("ed_saw", "off") == "ok"){
			skip.obj.SetActive(true);
		}
		StartCoroutine("StageFadeIn");
		AudioController.PlayMusic("yume_field_loop");
		StartCoroutine("GimmicComa01");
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
			StartCoroutine("GimmicComa02");
			cnt += 1;
		}else if(cnt == 1){
			StartCoroutine("GimmicComa03");
			cnt += 1;
		}else if(cnt == 2){
			StartCoroutine("GimmicComa04");
			cnt += 1;
		}else if(cnt == 3){
			StartCoroutine("GimmicComa05");
		}
	}

	IEnumerator GimmicComa01(){
		PlayerPrefs.SetString("ed_saw", "ok");
		yield return new WaitForSeconds(3.5f);
		AudioController.Play("ed_foot");

		yield return new WaitForSeconds(4f);
		coma01.chara01.enabled = true;
		coma01.chara02.enabled = true;
		yield return new WaitForSeconds(3f);
		manga.enabled = true;
	}

	IEnumerator GimmicComa02(){
		manga.enabled = false;
		yield return new WaitForSeconds(2f);
		// from and to are set before ResetToBeginning so that the restarted tween begins at the
		// new point; this panel slides from (-696, 346) to (-24, -59).
		manga.from = new Vector3(-696f,346f,0);
		manga.to = new Vector3(-24f,-59f,0);
		manga.ResetToBeginning();
		manga.enabled = true;
		StopCoroutine("GimmicComa02");
	}
	IEnumerator GimmicComa03(){
		manga.enabled = false;
		coma03.hand.enabled = true;
		yield return new WaitForSeconds(8f);
		manga.from = new Vector3(-24f,-59f,0);
		manga.to = new Vector3(646f,-346f,0);
		manga.ResetToBeginning();
		manga.enabled = true;
		StopCoroutine("GimmicComa03");
	}
	IEnumerator GimmicComa04(){
		AudioController.Play("ed_fly");
		manga.enabled = false;
		coma04.smoke.enabled = true;
		yield return new WaitForSeconds(4f);
		manga.from = new Vector3(638f,-346f,0);
		manga.to = new Vector3(638f,346f,0);
		manga.ResetToBeginning();
		manga.enabled = true;
		StopCoroutine("GimmicComa04");
	}
	IEnumerator GimmicComa05(){
		manga.enabled =false;
		yield return new WaitForSeconds(4f);
		AudioController.StopMusic(2f);
		StartCoroutine("SceneMove", "result");
		StopCoroutine("GimmicComa05");
	}

	public void OpeningSkip(){
		StopCoroutine("GimmicComa01");
		StopCoroutine("GimmicComa02");
		StopCoroutine("GimmicComa03");
		StopCoroutine("GimmicComa04");
		StopCoroutine("GimmicComa05");
		manga_obj.SetActive(false);
		StartCoroutine("SceneMove", "result");
	}

}
