/*
 * Opens outside pages from the menu: a store review page, a mail draft for bug reports with an
 * escaped subject, and a promotion page. The review address comes from saved prefs, with a
 * default. Each entry point first sets the ad exclusion flag when ads are on.
 */
using UnityEngine;


public class Review : MonoBehaviour {
	
	//メールを受け取るアドレス
	public string email = "None";
	
	//メールの件名
	public string subject;
	string StorURL;
	string AsobiURL;
	int ReviewDispNum;														//// この数値が50を超えたらすげーな〜

	void Start () {
		ReviewDispNum = PlayerPrefs.GetInt("reviewdisp",0);
		StorURL = PlayerPrefs.GetString("reviewurl", "http://store.example/review");
		email = "support@mail.example";
		subject = "Yume：不具合報告";
		// EscapeURL turns spaces into +; they are rewritten to %20 for the mailto subject.
		subject = WWW.EscapeURL(subject).Replace("+","%20");
		subject += "ver101";
		AsobiURL = "http://apps.example/promo";								//// 大人気車いす108のURLをゲットした
	}
	
	public void PreReview() {												//// レビュー
		if(AdManager.IsAd)
			AdManager.IsExclusion = true;
		AudioController.Play("btn_menu");
		ReviewAction("Review");
	}
	
	public void PreReport() {												//// 不具合報告
		if(AdManager.IsAd)
			AdManager.IsExclusion = true;
		AudioController.Play("btn_menu");
		ReviewAction("Report");
	}
	
	public void PreAsobi() {												//// 大人気車いす108
		if(AdManager.IsAd)
			AdManager.IsExclusion = true;
		ReviewAction("Asobi");
	}
	
	void ReviewAction(string menu) {
		switch(menu)
		{
		case "Review":
			// Both branches open the same page; the only difference is that the first review marks
			// ReviewFin as 1.
			if(PlayerPrefs.GetInt ("ReviewFin") != 1) {
				PlayerPrefs.SetInt ("ReviewFin",1);
				Application.OpenURL(StorURL);
			}else if(PlayerPrefs.GetInt ("ReviewFin") == 1) {
				Application.OpenURL(StorURL);
			}
			break;
		case "Report":
			Application.OpenURL("mailto:" + email + "?subject=" + subject);
			break;
		case "Asobi":
			Application.OpenURL(AsobiURL);
			break;
		}
	}
}
