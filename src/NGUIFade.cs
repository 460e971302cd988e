/*
 * Toggles a full-screen fade sprite and its collider, and animates its alpha in coroutines that
 * callers yield on.
 */
using UnityEngine;
using System.Collections;

public class NGUIFade : MonoBehaviour {
	
	const float SCENE_TRANSITION_TIME = 2f;
	
	public UISprite fade_sprt;
	
	public void UIFadeOn() {
		fade_sprt.enabled = true;
		fade_sprt.collider2D.enabled = true;
	}
	
	public void UIFadeOff() {
		fade_sprt.enabled = false;
		fade_sprt.collider2D.enabled = false;
	}
	
	public IEnumerator UIFadeIn(float alpha,float sec) {
		float _Time = 0;
		while (_Time < sec) {
			// Time is scaled down by 2, so with sec 1 the fade takes about two seconds: alpha runs
			// from 1 down to 0 here, and from 0 up to 1 in UIFadeOut.
			_Time += Time.deltaTime/SCENE_TRANSITION_TIME;
			fade_sprt.color = new Color(fade_sprt.color.r, fade_sprt.color.g, fade_sprt.color.b,  sec -_Time);
			yield return 0;
		}
		yield return 0;	
	}
	
	public IEnumerator UIFadeOut(float alpha,float sec) {
		float _Time = 0;
		while (_Time < sec) {
			_Time += Time.deltaTime/SCENE_TRANSITION_TIME;
			fade_sprt.color = new Color(fade_sprt.color.r, fade_sprt.color.g, fade_sprt.color.b,  _Time/sec);
			yield return 0;
		}
		yield return 0;	
	}
}
