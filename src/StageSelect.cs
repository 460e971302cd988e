/*
 * Stage select screen. Start hides the ad banners, unlocks stage 1, and unlocks each further stage
 * whose previous stage has a StageNo key saved, marking that previous stage as cleared. Each
 * GoStage handler plays a tap sound and runs FadeOutAnime with a scene name, which raises the fade
 * sprite's alpha and then loads that scene. GoHome returns to Title.
 */
using UnityEngine;
using System.Collections;

public class StageSelect : MonoBehaviour {
	
	/// <summary>
	/// StageObj, StageActive and StageActiveClear are indexed in parallel by stage number minus
	/// one, and each needs at least 25 entries for Start's loop.
	/// </summary>
	public GameObject[] StageObj;
	public UISprite[] StageActive;
	public UISprite[] StageActiveClear;
	int TagetStageNum;
	int StageCount;
	
	public UISprite Fade_SS;
	
	public GameObject Loding;
	
	void Start () {
		Singleton<AdManager>.Instance.NendBannerHide (string.Empty);
		Singleton<AdManager>.Instance.IconHide ();
		Singleton<AdManager>.Instance.RectangleHide (string.Empty);
		StageActive[0].spriteName = "select_open";
		StageObj[0].collider2D.enabled = true;
		AudioController.StopMusic();
		// A key StageNo(i+1) marks that stage cleared; for example StageNo3 sets
		// StageActiveClear[2] and opens index 3, which is stage 4. The i < 24 check keeps the last
		// stage from opening index 25.
		for(int i = 0; i < 25; i++){
			if(PlayerPrefs.HasKey("StageNo" + (i + 1))){
				StageActiveClear[i].enabled = true;
				if(i < 24){
					StageActive[i+1].spriteName = "select_open";
					StageObj[i+1].collider2D.enabled = true;
				}
			}
		}
	}
	public void GoHome()
	{
		Debug.Log ("Home");
		AudioController.Play("btn_tap");
		Application.LoadLevel("Title");
	}
	public void GoStage01()
	{
		AudioController.Play("btn_tap");
		// Stage 1 goes through the opening scene rather than a stage scene; the opening then loads
		// st01 itself.
		StartCoroutine (this.FadeOutAnime (0.5f, "opening"));

	}
	public void GoStage02()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St02"));
		
	}
	public void GoStage03()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St03"));
		
	}
	public void GoStage04()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St04"));
		
	}
	public void GoStage05()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St05"));
		
	}
	public void GoStage06()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St06"));
		
	}
	public void GoStage07()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St07"));
		
	}
	public void GoStage08()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St08"));
		
	}
	public void GoStage09()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St09"));
		
	}
	public void GoStage10()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St10"));
	}
	public void GoStage11()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St11"));
		
	}
	public void GoStage12()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St12"));
		
	}
	public void GoStage13()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St13"));
		
	}
	public void GoStage14()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St14"));
		
	}
	public void GoStage15()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St15"));
		
	}
	public void GoStage16()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St16"));
		
	}
	public void GoStage17()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St17"));
		
	}
	public void GoStage18()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St18"));
		
	}
	public void GoStage19()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St19"));
	}
	public void GoStage20()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St20"));
		
	}
	public void GoStage21()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St21"));
		
	}
	public void GoStage22()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St22"));
		
	}
	public void GoStage23()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St23"));
		
	}
	public void GoStage24()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St24"));
		
	}
	public void GoStage25()
	{
		AudioController.Play("btn_tap");
		StartCoroutine (this.FadeOutAnime (0.5f, "St25"));
		
	}
	
	/// <summary>
	/// aTime grows by half of deltaTime each frame, so with sec = 0.5 the alpha climbs from 0 to 1
	/// over about one second of game time before the scene loads.
	/// </summary>
	public IEnumerator FadeOutAnime(float sec, string st_num){
		float aTime = 0;
		Fade_SS.collider2D.enabled = true;
		while(aTime < sec){
			aTime += Time.deltaTime / 2;
			// Only alpha changes; the sprite keeps its RGB.
			Fade_SS.color = new Color (Fade_SS.color.r, Fade_SS.color.g, Fade_SS.color.b, aTime / sec);
			yield return 0;
		}
		Application.LoadLevel(st_num);
		yield return 0;
	}
}
