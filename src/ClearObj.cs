/*
 * Clear-screen trigger: clicking or hovering its collider activates the Joint object under "NGUI
 * Root" and swaps banner ads for a rectangle ad. Awake caches Joint and, in stage scenes, the
 * stage number from the scene name; two coroutines fade a tk2dSprite's alpha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClearObj : MonoBehaviour {

	GameObject JointObj;
	GameObject NGUIRoot;
	
	string mode;
	int random;
	int revel;
	
	int StageNum;
	
	void Awake()
	{
		if(Application.loadedLevelName.Contains("st")){
			
			// Scene names containing "st" must have a number from the third character on, e.g.
			// "st12" gives 12; otherwise int.Parse throws.
			StageNum = int.Parse(Application.loadedLevelName.Substring(2));
		}
		
		
		NGUIRoot = GameObject.Find("NGUI Root");
		// Transform.Find also finds inactive children, so Joint can start disabled.
		JointObj = NGUIRoot.transform.Find("Joint").gameObject;
	}
	
	public void OnMouseDown()
	{
		
		// Three banners are hidden by key before Joint and the rectangle ad are shown.
		Singleton<AdManager>.Instance.BannerHide("下段バナー");
		Singleton<AdManager>.Instance.BannerHide("下段バナーUP");
		Singleton<AdManager>.Instance.BannerHide("上段バナー");

		JointObj.SetActive(true);
		if(AdManager.IsAd)
			Singleton<AdManager>.Instance.RectangleShow("");

	}
	
	/// <summary>
	/// Unity calls this every frame while the pointer is over the collider, so these calls repeat
	/// each frame; the rectangle check here reads PlayerPrefs "adenable" instead of AdManager.IsAd.
	/// </summary>
	public void OnMouseOver()
	{
		Singleton<AdManager>.Instance.NendBannerHide("");

		JointObj.SetActive(true);
		if(PlayerPrefs.GetString("adenable") == "adon")
			Singleton<AdManager>.Instance.RectangleShow("");
	}

	/// <summary>
	/// aTime grows by half the frame time, so the fade takes about 2×sec seconds; alpha is sec −
	/// aTime, e.g. sec 1 goes from 1 to 0.
	/// </summary>
	public IEnumerator GoAlpha0(tk2dSprite sprite, float sec, System.Action cb)
	{
		var aTime = 0.0f;
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, (sec - aTime));
			yield return 0;
		}
		if (cb != null) cb();
		yield return 0;
	}
	
	/// <summary>
	/// Alpha is aTime/sec, rising from 0 to 1 over about 2×sec seconds; cb runs once after the
	/// loop.
	/// </summary>
	public IEnumerator GoAlpha255(tk2dSprite sprite, float sec, System.Action cb)
	{
		var aTime = 0.0f;
		while (aTime < sec)
		{
			aTime += Time.deltaTime/2;
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b,  aTime / sec);
			yield return 0;
		}
		if (cb != null) cb();
		yield return 0;
	}

	void InvokeRectangle()
	{
		Singleton<AdManager>.Instance.RectangleShow("");
	}

}
